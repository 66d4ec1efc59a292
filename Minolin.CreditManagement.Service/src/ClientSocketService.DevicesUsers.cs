/*
 * Routes each client call on the IClientSocket service contract to whichever code has subscribed
 * to the matching public event. Every operation follows the same sequence. If the event has no
 * handler, the method sets any out values to a fallback and returns Result.Failed. Otherwise it
 * packs the inputs into an event-args object and raises the event synchronously. It then copies
 * the handlers' output fields back into the out or ref parameters and returns the ReturnValue the
 * handlers left on the args. The args object is the only state shared between this class and its
 * handlers, so handlers must write every result onto it before returning.
 */
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding> , IClientSocket
    {
        #region SetItemsGroup
        /// <summary>
        /// Handlers attached here do the real work for SetItemsGroup; this class only forwards the
        /// call and returns what the handlers report.
        /// </summary>
        public event EventHandler<OnSetItemsGroupEventArgs> OnSetItemsGroup;
        /// <summary>
        /// The explicit interface implementation means this method can be called only through an
        /// IClientSocket reference, not through a ClientSocketService reference.
        /// </summary>
        Result IClientSocket.SetItemsGroup(byte[] token, List<int> itemIDs, int? groupID)
        {
            // With no subscriber the event field is null, so raising it would throw; returning
            // Failed gives the caller a normal result instead.
            if (OnSetItemsGroup is null)
                return Result.Failed;

            // GetCurrentMethod yields the reflection object for this very method, so handlers can
            // tell which operation raised the args; token, itemIDs and a possibly null groupID are
            // handed on unchanged.
            OnSetItemsGroupEventArgs e = new OnSetItemsGroupEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, itemIDs, groupID);
            // Every subscribed handler runs in turn on this thread and sees the same args object.
            // If one handler throws, the exception reaches the caller and the remaining handlers
            // do not run.
            OnSetItemsGroup(this, e);
            // With several handlers, whichever one wrote ReturnValue last decides the result.
            return e.ReturnValue;
        }
        #endregion
        #region GetGroups
        public event EventHandler<OnGetGroupsEventArgs> OnGetGroups;
        Result IClientSocket.GetGroups(byte[] token, out List<Group> groups)
        {
            // An out parameter must be assigned on every path before returning, so the no-handler
            // path sets groups explicitly.
            if (OnGetGroups is null)
            {
                // Null here marks that no handler ran; callers should check the returned Result
                // before using the list.
                groups = null;
                return Result.Failed;
            }

            OnGetGroupsEventArgs e = new OnGetGroupsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token);
            OnGetGroups(this, e);
            // The list is read only after all handlers have finished, so it is whatever the last
            // writer left in e.Groups.
            groups = e.Groups;
            return e.ReturnValue;
        }
        #endregion
        #region AddGroup
        public event EventHandler<OnAddGroupEventArgs> OnAddGroup;
        Result IClientSocket.AddGroup(byte[] token, Group group, out int groupID)
        {
            if (OnAddGroup is null)
            {
                // With no handler, groupID is -1 and the result is Failed. A caller that skips the
                // Result check would see -1 as the ID.
                groupID = -1;
                return Result.Failed;
            }

            OnAddGroupEventArgs e = new OnAddGroupEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, group);
            OnAddGroup(this, e);
            // The new group's ID exists only if a handler set e.GroupID; the method reads it back
            // after the event returns.
            groupID = e.GroupID;
            return e.ReturnValue;
        }
        #endregion
        #region EditGroup
        public event EventHandler<OnEditGroupEventArgs> OnEditGroup;
        /// <summary>
        /// The group goes in by ref together with its original copy, so a handler can compare the
        /// edited and original values. The caller's variable is then replaced with the handler's
        /// version.
        /// </summary>
        Result IClientSocket.EditGroup(byte[] token, ref Group group, Group originalGroup)
        {
            if (OnEditGroup is null)
                return Result.Failed;

            // Both the edited group and the original are passed to the handler; no comparison
            // happens here.
            OnEditGroupEventArgs e = new OnEditGroupEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, group, originalGroup);
            OnEditGroup(this, e);
            // Because group is a ref parameter, the caller ends up holding whatever object or
            // value the handler left in e.Group, which may differ from what was sent.
            group = e.Group;
            return e.ReturnValue;
        }
        #endregion
        #region RemoveGroup
        public event EventHandler<OnRemoveGroupEventArgs> OnRemoveGroup;
        /// <summary>
        /// Removal also takes the group by ref, so the caller receives the handler's final view of
        /// the removed group.
        /// </summary>
        Result IClientSocket.RemoveGroup(byte[] token, ref Group group)
        {
            if (OnRemoveGroup is null)
                return Result.Failed;

            OnRemoveGroupEventArgs e = new OnRemoveGroupEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, group);
            OnRemoveGroup(this, e);
            // Without a handler, the early return leaves the caller's group untouched; only this
            // path overwrites it.
            group = e.Group;
            return e.ReturnValue;
        }
        #endregion
        #region GetGroupCards
        public event EventHandler<OnGetGroupCardsEventArgs> OnGetGroupCards;
        /// <summary>
        /// The list of cards for one group comes from e.Cards, or is null when no handler is
        /// attached.
        /// </summary>
        Result IClientSocket.GetGroupCards(byte[] token, int groupID, out List<Card> cards)
        {
            if (OnGetGroupCards is null)
            {
                cards = null;
                return Result.Failed;
            }

            OnGetGroupCardsEventArgs e = new OnGetGroupCardsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, groupID);
            OnGetGroupCards(this, e);
            // Cards are read after the handlers run, so a handler that never sets e.Cards leaves
            // whatever the args object holds by default.
            cards = e.Cards;
            return e.ReturnValue;
        }
        #endregion
        #region GetGroupItems
        public event EventHandler<OnGetGroupItemsEventArgs> OnGetGroupItems;
        /// <summary>
        /// The lookup has the same shape as GetGroupCards but returns items for groupID.
        /// </summary>
        Result IClientSocket.GetGroupItems(byte[] token, int groupID, out List<Item> items)
        {
            if (OnGetGroupItems is null)
            {
                items = null;
                return Result.Failed;
            }

            OnGetGroupItemsEventArgs e = new OnGetGroupItemsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, groupID);
            OnGetGroupItems(this, e);
            items = e.Items;
            return e.ReturnValue;
        }
        #endregion
        #region GetDevices
        public event EventHandler<OnGetDevicesEventArgs> OnGetDevices;
        /// <summary>
        /// Every filter argument is nullable or a reference, and each one reaches the handler
        /// unchanged. How a null filter is read is decided entirely by the handler.
        /// </summary>
        Result IClientSocket.GetDevices(byte[] token, string name, byte? categoryID, int? typeID, string ip, bool? isLocalDevice, out List<Device> devices)
        {
            if (OnGetDevices is null)
            {
                devices = null;
                return Result.Failed;
            }

            // The six filter values go into the args in the same order as the parameters.
            OnGetDevicesEventArgs e = new OnGetDevicesEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, name, categoryID, typeID, ip, isLocalDevice);
            OnGetDevices(this, e);
            devices = e.Devices;
            return e.ReturnValue;
        }
        #endregion
        #region AddDevice
        public event EventHandler<OnAddDeviceEventArgs> OnAddDevice;
        /// <summary>
        /// The device and its relay details list travel together in one args object, so a handler
        /// can store both in one step.
        /// </summary>
        Result IClientSocket.AddDevice(byte[] token, Device device, List<RelayDetailsDataModel> relayDetailsList, out int deviceID)
        {
            if (OnAddDevice is null)
            {
                // The -1 fallback matches the one used by AddGroup, AddAccessTemplate and AddUser
                // when no handler is attached.
                deviceID = -1;
                return Result.Failed;
            }

            OnAddDeviceEventArgs e = new OnAddDeviceEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, device, relayDetailsList);
            OnAddDevice(this, e);
            // deviceID is read from the args only after every handler has run.
            deviceID = e.DeviceID;
            return e.ReturnValue;
        }
        #endregion
        #region EditDevice
        public event EventHandler<OnEditDeviceEventArgs> OnEditDevice;
        /// <summary>
        /// Two ref parameters mean the caller gets back both the device and the relay details list
        /// as the handler left them. The two original values are passed alongside so the handler
        /// can compare old and new.
        /// </summary>
        Result IClientSocket.EditDevice(byte[] token, ref Device device, Device originalDevice, ref List<RelayDetailsDataModel> relayDetailsList, List<RelayDetailsDataModel> originalRelayDetailsList)
        {
            if (OnEditDevice is null)
                return Result.Failed;

            OnEditDeviceEventArgs e = new OnEditDeviceEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, device, originalDevice, relayDetailsList, originalRelayDetailsList);
            OnEditDevice(this, e);
            // Device and relay list are written back in sequence; both reflect the args after the
            // event has finished.
            device = e.Device;
            // If a handler replaces e.RelayDetailsList, the caller's list reference is swapped for
            // the new one.
            relayDetailsList = e.RelayDetailsList;
            return e.ReturnValue;
        }
        #endregion
        #region RemoveDevice
        public event EventHandler<OnRemoveDeviceEventArgs> OnRemoveDevice;
        /// <summary>
        /// The device is returned by ref, so after a successful call the caller holds the handler's
        /// final copy.
        /// </summary>
        Result IClientSocket.RemoveDevice(byte[] token, ref Device device)
        {
            if (OnRemoveDevice is null)
                return Result.Failed;

            OnRemoveDeviceEventArgs e = new OnRemoveDeviceEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, device);
            OnRemoveDevice(this, e);
            device = e.Device;
            return e.ReturnValue;
        }
        #endregion
        #region GetDeviceItems
        public event EventHandler<OnGetDeviceItemsEventArgs> OnGetDeviceItems;
        /// <summary>
        /// Items are looked up by deviceID; the no-handler path returns null items with Failed.
        /// </summary>
        Result IClientSocket.GetDeviceItems(byte[] token, int deviceID, out List<Item> items)
        {
            if (OnGetDeviceItems is null)
            {
                items = null;
                return Result.Failed;
            }

            OnGetDeviceItemsEventArgs e = new OnGetDeviceItemsEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, deviceID);
            OnGetDeviceItems(this, e);
            items = e.Items;
            return e.ReturnValue;
        }
        #endregion
        #region GetDeviceCategories

        public event EventHandler<OnGetDeviceCategoriesEventArgs> OnGetDeviceCategories;
        /// <summary>
        /// This lookup has no filter argument; the list comes entirely from the handler.
        /// </summary>
        Result IClientSocket.GetDeviceCategories(byte[] token, out List<DeviceCategory> deviceCategories)
        {
            if(OnGetDeviceCategories is null)
            {
                deviceCategories = null;
                return Result.Failed;
            }

            // Unlike most operations here, this args object is built from the token alone with no
            // MethodInfo, so handlers get no reflection object for the call.
            OnGetDeviceCategoriesEventArgs e = new OnGetDeviceCategoriesEventArgs(token);
            OnGetDeviceCategories(this, e);
            deviceCategories = e.DeviceCategories;
            return e.ReturnValue;
        }
        #endregion
        #region GetDeviceTypes
        public event EventHandler<OnGetDeviceTypesEventArgs> OnGetDeviceTypes;
        /// <summary>
        /// A null categoryID is passed straight through; whether it means all categories is up to
        /// the handler.
        /// </summary>
        Result IClientSocket.GetDeviceTypes(byte[] token, byte? categoryID, out List<DeviceType> deviceTypes)
        {
            if (OnGetDeviceTypes is null)
            {
                deviceTypes = null;
                return Result.Failed;
            }

            // The args are built without the current MethodInfo, the same way as
            // GetDeviceCategories.
            OnGetDeviceTypesEventArgs e = new OnGetDeviceTypesEventArgs(token, categoryID);
            OnGetDeviceTypes(this, e);
            deviceTypes = e.DeviceTypes;
            return e.ReturnValue;
        }
        #endregion
        #region GetAccesses
        public event EventHandler<OnGetAccessesEventArgs> OnGetAccesses;
        /// <summary>
        /// The accesses list is filled only by a handler; no filtering happens here.
        /// </summary>
        Result IClientSocket.GetAccesses(byte[] token, out List<Access> accesses)
        {
            if (OnGetAccesses is null)
            {
                accesses = null;
                return Result.Failed;
            }

            // The args carry only the token, with no MethodInfo, matching the device category and
            // type lookups.
            OnGetAccessesEventArgs e = new OnGetAccessesEventArgs(token);
            OnGetAccesses(this, e);
            accesses = e.Accesses;
            return e.ReturnValue;
        }
        #endregion
        #region GetAccessTemplates
        public event EventHandler<OnGetAccessTemplatesEventArgs> OnGetAccessTemplates;
        /// <summary>
        /// Access templates are listed with no filter, and the MethodInfo is included in the args.
        /// </summary>
        Result IClientSocket.GetAccessTemplates(byte[] token, out List<AccessTemplate> accessTemplates)
        {
            if (OnGetAccessTemplates is null)
            {
                accessTemplates = null;
                return Result.Failed;
            }

            OnGetAccessTemplatesEventArgs e = new OnGetAccessTemplatesEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token);
            OnGetAccessTemplates(this, e);
            accessTemplates = e.AccessTemplates;
            return e.ReturnValue;
        }
        #endregion
        #region AddAccessTemplate
        public event EventHandler<OnAddAccessTemplateEventArgs> OnAddAccessTemplate;
        /// <summary>
        /// Adding a template follows the AddGroup pattern: input by value, new ID through an out
        /// parameter.
        /// </summary>
        Result IClientSocket.AddAccessTemplate(byte[] token, AccessTemplate accessTemplate, out int accessTemplateID)
        {
            if (OnAddAccessTemplate is null)
            {
                // The fallback ID is -1 when no handler exists.
                accessTemplateID = -1;
                return Result.Failed;
            }

            OnAddAccessTemplateEventArgs e = new OnAddAccessTemplateEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, accessTemplate);
            OnAddAccessTemplate(this, e);
            accessTemplateID = e.AccessTemplateID;
            return e.ReturnValue;
        }
        #endregion
        #region EditAccessTemplate
        public event EventHandler<OnEditAccessTemplateEventArgs> OnEditAccessTemplate;
        /// <summary>
        /// The edited template goes in and comes back by ref, with the original passed in for
        /// comparison.
        /// </summary>
        Result IClientSocket.EditAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, AccessTemplate originalAccessTemplate)
        {
            if (OnEditAccessTemplate is null)
                return Result.Failed;

            OnEditAccessTemplateEventArgs e = new OnEditAccessTemplateEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, accessTemplate, originalAccessTemplate);
            OnEditAccessTemplate(this, e);
            // The caller's template is replaced by the handler's version only when a handler ran.
            accessTemplate = e.AccessTemplate;
            return e.ReturnValue;
        }
        #endregion
        #region RemoveAccessTemplate
        public event EventHandler<OnRemoveAccessTemplateEventArgs> OnRemoveAccessTemplate;
        /// <summary>
        /// The template is returned by ref so the caller sees the handler's final state of the
        /// removed template.
        /// </summary>
        Result IClientSocket.RemoveAccessTemplate(byte[] token, ref AccessTemplate accessTemplate)
        {
            if (OnRemoveAccessTemplate is null)
                return Result.Failed;

            OnRemoveAccessTemplateEventArgs e = new OnRemoveAccessTemplateEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, accessTemplate);
            OnRemoveAccessTemplate(this, e);
            accessTemplate = e.AccessTemplate;
            return e.ReturnValue;
        }
        #endregion
        #region GetUsers
        public event EventHandler<OnGetUsersEventArgs> OnGetUsers;
        /// <summary>
        /// All five filters are nullable or references; status is a bool? so a handler can tell an
        /// unset filter from true or false.
        /// </summary>
        Result IClientSocket.GetUsers(byte[] token, string firstName, string lastName, string userName, int? accessTemplateID, bool? status, out List<User> users)
        {
            if (OnGetUsers is null)
            {
                users = null;
                return Result.Failed;
            }

            // The filters go into the args in parameter order, with the token first.
            OnGetUsersEventArgs e = new OnGetUsersEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, firstName, lastName, userName, accessTemplateID, status);
            OnGetUsers(this, e);
            users = e.Users;
            return e.ReturnValue;
        }
        #endregion
        #region AddUser
        public event EventHandler<OnAddUserEventArgs> OnAddUser;
        /// <summary>
        /// A new user's ID comes back through userID, set from e.UserID after the handlers finish.
        /// </summary>
        Result IClientSocket.AddUser(byte[] token, User user, out int userID)
        {
            if (OnAddUser is null)
            {
                // As with the other add operations, -1 is the fallback ID when nothing is
                // subscribed.
                userID = -1;
                return Result.Failed;
            }

            OnAddUserEventArgs e = new OnAddUserEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, user);
            OnAddUser(this, e);
            userID = e.UserID;
            return e.ReturnValue;
        }
        #endregion
        #region EditUser
        public event EventHandler<OnEditUserEventArgs> OnEditUser;
        /// <summary>
        /// Editing a user uses the same ref-plus-original pattern as groups, devices and templates.
        /// </summary>
        Result IClientSocket.EditUser(byte[] token, ref User user, User originalUser)
        {
            if (OnEditUser is null)
                return Result.Failed;

            OnEditUserEventArgs e = new OnEditUserEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, user, originalUser);
            OnEditUser(this, e);
            // The caller's user variable takes the handler's value, so changes a handler makes are
            // visible to the caller.
            user = e.User;
            return e.ReturnValue;
        }
        #endregion
        #region RemoveUser
        public event EventHandler<OnRemoveUserEventArgs> OnRemoveUser;
        /// <summary>
        /// Removal returns the user by ref, so the caller receives the handler's final copy.
        /// </summary>
        Result IClientSocket.RemoveUser(byte[] token, ref User user)
        {
            if (OnRemoveUser is null)
                return Result.Failed;

            OnRemoveUserEventArgs e = new OnRemoveUserEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, user);
            OnRemoveUser(this, e);
            user = e.User;
            return e.ReturnValue;
        }
        #endregion
        #region UserChangeStatus
        public event EventHandler<OnUserChangeStatusEventArgs> OnUserChangeStatus;
        /// <summary>
        /// Only a Result comes back; any change to the user is visible solely through the handler's
        /// own effects.
        /// </summary>
        Result IClientSocket.UserChangeStatus(byte[] token, int userID, bool status)
        {
            if (OnUserChangeStatus is null)
                return Result.Failed;

            OnUserChangeStatusEventArgs e = new OnUserChangeStatusEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID, status);
            OnUserChangeStatus(this, e);
            // There are no out values to copy, so the returned Result is the only output.
            return e.ReturnValue;
        }
        #endregion
        #region UserChangePassword
        public event EventHandler<OnUserChangePasswordEventArgs> OnUserChangePassword;
        /// <summary>
        /// Old and new passwords arrive as byte arrays and are handed to the handler without any
        /// check here. The token, not a userID, is the only input that can identify whose password
        /// changes.
        /// </summary>
        Result IClientSocket.UserChangePassword(byte[] token, byte[] oldPassword, byte[] newPassword)
        {
            if (OnUserChangePassword is null)
                return Result.Failed;

            // The three arrays are passed into the args as received.
            OnUserChangePasswordEventArgs e = new OnUserChangePasswordEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, oldPassword, newPassword);
            OnUserChangePassword(this, e);
            return e.ReturnValue;
        }
        #endregion
        #region UserResetPassword
        public event EventHandler<OnUserResetPasswordEventArgs> OnUserResetPassword;
        /// <summary>
        /// The reset is keyed by userID alone; whatever the handler does with it is reported only
        /// through the Result.
        /// </summary>
        Result IClientSocket.UserResetPassword(byte[] token, int userID)
        {
            if (OnUserResetPassword is null)
                return Result.Failed;

            OnUserResetPasswordEventArgs e = new OnUserResetPasswordEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID);
            OnUserResetPassword(this, e);
            return e.ReturnValue;
        }
        #endregion
        #region GetUserLastSettlement
        public event EventHandler<OnGetUserLastSettlementEventArgs> OnGetUserLastSettlement;
        /// <summary>
        /// This method has two out values, so the no-handler path must assign both before
        /// returning.
        /// </summary>
        Result IClientSocket.GetUserLastSettlement(byte[] token, int userID, out DateTime? dateTime, out long remainingAmount)
        {
            if (OnGetUserLastSettlement is null)
            {
                // A null dateTime together with Failed tells the caller that no settlement date
                // was produced.
                dateTime = null;
                // Here the fallback amount is 0, while GetCashAmount falls back to -1, so callers
                // must judge success by the Result and not by the amount.
                remainingAmount = 0;
                return Result.Failed;
            }

            OnGetUserLastSettlementEventArgs e = new OnGetUserLastSettlementEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID);
            OnGetUserLastSettlement(this, e);
            dateTime = e.DateTime;
            // Both outputs are copied from the args only after all handlers have run.
            remainingAmount = e.RemainingAmount;
            return e.ReturnValue;
        }
        #endregion
        #region GetCashAmount
        public event EventHandler<OnGetCashAmountEventArgs> OnGetCashAmount;
        /// <summary>
        /// The amount is computed by the handler from userID and dateTime; this method only relays
        /// it.
        /// </summary>
        Result IClientSocket.GetCashAmount(byte[] token, int userID, DateTime dateTime, out long amount)
        {
            if (OnGetCashAmount is null)
            {
                // -1 is the fallback amount when no handler is attached.
                amount = -1;
                return Result.Failed;
            }

            OnGetCashAmountEventArgs e = new OnGetCashAmountEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID, dateTime);
            OnGetCashAmount(this, e);
            amount = e.Amount;
            return e.ReturnValue;
        }
        #endregion
        #region SetSettlement
        public event EventHandler<OnSetSettlementEventArgs> OnSetSettlement;
        /// <summary>
        /// Settlement data (user, amount, date) is passed one way to the handler, and only the
        /// Result returns.
        /// </summary>
        Result IClientSocket.SetSettlement(byte[] token, int userID, long amount, DateTime dateTime)
        {
            if (OnSetSettlement is null)
                return Result.Failed;

            // The args take the values in parameter order: userID, amount, dateTime.
            OnSetSettlementEventArgs e = new OnSetSettlementEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID, amount, dateTime);
            OnSetSettlement(this, e);
            return e.ReturnValue;
        }
        #endregion
        #region RevokeSettlement
        public event EventHandler<OnRevokeSettlementEventArgs> OnRevokeSettlement;
        /// <summary>
        /// Revoking is keyed by userID alone, and the outcome is known only through the Result.
        /// </summary>
        Result IClientSocket.RevokeSettlement(byte[] token, int userID)
        {
            if (OnRevokeSettlement is null)
                return Result.Failed;

            OnRevokeSettlementEventArgs e = new OnRevokeSettlementEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, userID);
            OnRevokeSettlement(this, e);
            return e.ReturnValue;
        }
        #endregion
        #region LoadReport
        public event EventHandler<OnLoadReportEventArgs> OnLoadReport;
        /// <summary>
        /// The conditions list is typed as object, so the handler must know what each entry holds
        /// and in what order; nothing is checked here.
        /// </summary>
        Result IClientSocket.LoadReport(byte[] token, int reportID, List<object> conditions)
        {
            if (OnLoadReport is null)
                return Result.Failed;

            // reportID and conditions reach the handler unchanged, and no report data is returned
            // through parameters.
            OnLoadReportEventArgs e = new OnLoadReportEventArgs(System.Reflection.MethodInfo.GetCurrentMethod(), token, reportID, conditions);
            OnLoadReport(this, e);
            return e.ReturnValue;
        }
        #endregion
        #region GetCards
        public event EventHandler<OnGetCardsEventArgs> OnGetCards;
        #endregion
    }
}
