/*
 * Defines the argument objects for ClientSocketService's operations, one nested class per
 * operation, each built on ServiceHostOperationEventArgs with the calling method and the session
 * token passed to the base constructor. Most request inputs are copied from constructor parameters
 * into properties with private setters, so after construction only the class itself can change
 * them. Results such as lists, new IDs and amounts have public setters and no constructor assigns
 * them, so they stay null or zero until something sets them. Edit arguments carry both the new and
 * the original entity, and only the new one can be reassigned from outside. Three constructors
 * (device categories, device types, accesses) take no method and pass null to the base instead.
 */
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Minolin.CreditManagement.Service;
using Minolin.Activation.Helper;
using Minolin.CreditManagement.Service.Properties;
using Solmevel;
using Minolin.CreditManagement.Service.PlugIn;

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        public partial class OnLoginEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// UserName and Password have private setters, so only code inside OnLoginEventArgs can
            /// assign them; the class is partial, so that may be any of its declarations.
            /// </summary>
            public string UserName { get; private set; }
            /// <summary>
            /// The password is carried as raw bytes rather than a string, so comparing two values
            /// means comparing array contents, not references.
            /// </summary>
            public byte[] Password { get; private set; }
            /// <summary>
            /// Token and User have public setters and start null, so they serve as the login's
            /// outputs that a handler fills in.
            /// </summary>
            public byte[] Token { get; set; }
            public User User { get; set; }
        }

        public class OnLogoutEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Logout carries nothing beyond the method and token handed to the base constructor.
            /// </summary>
            public OnLogoutEventArgs(MethodBase method, byte[] token) : base(method, token) { }
        }
        public class OnGetIncompleteTrafficEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Both dates are nullable and stored unchanged; nothing here checks that FromDate is
            /// not after ToDate, so a reversed range reaches the consumer as given.
            /// </summary>
            public OnGetIncompleteTrafficEventArgs(MethodBase method, byte[] token, DateTime? fromDate, DateTime? toDate) : base(method, token)
            {
                FromDate = fromDate;
                ToDate = toDate;
            }

            public DateTime? FromDate { get; private set; }
            public DateTime? ToDate { get; private set; }
            /// <summary>
            /// Result list, null until assigned; a reader must tell null (never filled) apart from
            /// an empty list (filled, no matches).
            /// </summary>
            public List<IncompleteTrafficDataModel> incompleteTrafficList { get; set; }
        }

        public class OnRegisterExitTransactionEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// All four inputs are fixed at construction and there is no result property, so this
            /// operation reports nothing back through its arguments.
            /// </summary>
            public OnRegisterExitTransactionEventArgs(MethodBase method, byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime) : base(method, token)
            {
                CardSerialNumber = cardSerialNumber;
                RelayId = relayId;
                // RelayIndex is a byte here, so it ranges 0 to 255, while RelayId is a full int.
                RelayIndex = relayIndex;
                ExitDateTime = exitDateTime;
            }
            public string CardSerialNumber { get; private set; }
            public int RelayId { get; private set; }
            public byte RelayIndex { get; private set; }
            public DateTime ExitDateTime { get; private set; }
        }
        public class OnGetAllRelayDetailsEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetAllRelayDetailsEventArgs(MethodBase method, byte[] token) : base(method, token) { }
            /// <summary>
            /// Only output here; the request itself needs nothing but the method and token.
            /// </summary>
            public List<RelayDetailsDataModel> relayDetailsList { get; set; }
        }

        public class OnGetRelayDetailsByIdEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Although it is keyed by one relay ID, the result is a list, so a lookup can return
            /// zero, one or several entries.
            /// </summary>
            public OnGetRelayDetailsByIdEventArgs(MethodBase method, byte[] token, int relayId) : base(method, token) { RelayId = relayId; }
            public int RelayId { get; private set; }
            public List<RelayDetailsDataModel> relayDetailsList { get; set; }
        }

        public class OnAddRelayDetailEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddRelayDetailEventArgs(MethodBase method, byte[] token, RelayDetailsDataModel relayDetail) : base(method, token) { RelayDetail = relayDetail; }
            public RelayDetailsDataModel RelayDetail { get; private set; }
            /// <summary>
            /// Output with a public setter, 0 until assigned; it is an int, unlike the byte
            /// RelayIndex input of the exit-transaction arguments, so copying this value into that
            /// one needs an explicit cast and would wrap values above 255.
            /// </summary>
            public int RelayIndex { get; set; }
        }

        public class OnEditRelayDetailEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The edited and the original detail are kept side by side so a consumer can compare
            /// them field by field.
            /// </summary>
            public OnEditRelayDetailEventArgs(MethodBase method, byte[] token, RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail) : base(method, token)
            {
                RelayDetail = relayDetail;
                OriginalRelayDetail = originalRelayDetail;
            }
            /// <summary>
            /// RelayDetail can be replaced after construction, but OriginalRelayDetail cannot, so
            /// the baseline for comparison stays as the caller gave it.
            /// </summary>
            public RelayDetailsDataModel RelayDetail { get; set; }
            public RelayDetailsDataModel OriginalRelayDetail { get; private set; }
        }

        public class OnGetAllItemCardsEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetAllItemCardsEventArgs(MethodBase method, byte[] token) : base(method, token) { }
            /// <summary>
            /// Result list for the unfiltered card query, null until assigned.
            /// </summary>
            public List<ItemCardsDataModel> itemCardsList { get; set; }
        }

        public class OnGetItemCardsByRelayIdEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The property keeps the parameter's lower-case name, so the constructor needs this.
            /// to tell the property apart from the parameter.
            /// </summary>
            public OnGetItemCardsByRelayIdEventArgs(MethodBase method, byte[] token, int relayId) : base(method, token) { this.relayId = relayId; }
            public int relayId { get; private set; }
            public List<ItemCardsDataModel> itemCardsList { get; set; }
        }

        public class OnGetRelayInfoByDeviceTypeEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The same this.-qualified assignment is needed because the property and the parameter
            /// share the name deviceTypeId.
            /// </summary>
            public OnGetRelayInfoByDeviceTypeEventArgs(MethodBase method, byte[] token, int deviceTypeId) : base(method, token) { this.deviceTypeId = deviceTypeId; }
            public int deviceTypeId { get; private set; }
            public List<RelayInfoDataModel> relayInfoList { get; set; }
        }

        public class OnGetItemCardsByItemIdEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// itemId is again both a parameter and a property name, resolved by this.; without it
            /// the parameter would be assigned to itself and the property would stay 0.
            /// </summary>
            public OnGetItemCardsByItemIdEventArgs(MethodBase method, byte[] token, int itemId) : base(method, token) { this.itemId = itemId; }
            public int itemId { get; private set; }
            public List<ItemCardsDataModel> itemCardsList { get; set; }
        }

        public class OnGetItemsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Every filter accepts null. FromAmount/ToAmount and FromDuration/ToDuration share a
            /// type within each pair, so passing them in swapped order, for example (…, 500, 100,
            /// …), compiles silently and is stored as FromAmount 500, ToAmount 100.
            /// </summary>
            public OnGetItemsEventArgs(MethodBase method, byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status) : base(method, token)
            {
                Name = name;
                FromAmount = fromAmount;
                ToAmount = toAmount;
                FromDuration = fromDuration;
                ToDuration = toDuration;
                GroupID = groupID;
                Status = status;
            }
            public string Name { get; private set; }
            /// <summary>
            /// Amounts are long, so values beyond the int range fit without overflow.
            /// </summary>
            public long? FromAmount { get; private set; }
            public long? ToAmount { get; private set; }
            public TimeSpan? FromDuration { get; private set; }
            public TimeSpan? ToDuration { get; private set; }
            public int? GroupID { get; private set; }
            public bool? Status { get; private set; }
            /// <summary>
            /// Result list of matching items, null until assigned.
            /// </summary>
            public List<Item> Items { get; set; }
        }

        public class OnAddItemEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The item and its card list arrive together; the list is stored by reference, so
            /// later changes the caller makes to that list are visible through ItemCardsList.
            /// </summary>
            public OnAddItemEventArgs(MethodBase method, byte[] token, Item item, List<ItemCardsDataModel> itemCardsList) : base(method, token)
            {
                Item = item;
                ItemCardsList = itemCardsList;
            }
            public Item Item { get; private set; }
            /// <summary>
            /// Unlike Item, the card list has a public setter and can be swapped after
            /// construction.
            /// </summary>
            public List<ItemCardsDataModel> ItemCardsList { get; set; }
            /// <summary>
            /// Output ID for the newly added item, 0 until assigned, so a reader cannot tell an
            /// unset ID from a genuine 0 by value alone.
            /// </summary>
            public int ItemID { get; set; }
        }

        public class OnEditItemEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The parameter itemCardsList is stored in ItemCards, not in a property named after
            /// it; both card lists are fixed after construction while Item can still be replaced.
            /// </summary>
            public OnEditItemEventArgs(MethodBase method, byte[] token, Item item, Item originalItem, List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList) : base(method, token)
            {
                Item = item;
                OriginalItem = originalItem;
                ItemCards = itemCardsList;
                OriginalItemCards = originalItemCardsList;
            }
            public Item Item { get; set; }
            public Item OriginalItem { get; private set; }
            public List<ItemCardsDataModel> ItemCards { get; private set; }
            public List<ItemCardsDataModel> OriginalItemCards { get; private set; }
        }

        public class OnRemoveItemEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Item has a public setter, so the entity to remove can be replaced after the
            /// arguments are built.
            /// </summary>
            public OnRemoveItemEventArgs(MethodBase method, byte[] token, Item item) : base(method, token) { Item = item; }
            public Item Item { get; set; }
        }

        public class OnItemChangeStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Carries only the item ID and the target status; the whole item is not needed for a
            /// status change.
            /// </summary>
            public OnItemChangeStatusEventArgs(MethodBase method, byte[] token, int itemID, bool status) : base(method, token)
            {
                ItemID = itemID;
                Status = status;
            }
            public int ItemID { get; private set; }
            public bool Status { get; private set; }
        }

        public class OnSetItemsGroupEventArgs : ServiceHostOperationEventArgs
        {
            public OnSetItemsGroupEventArgs(MethodBase method, byte[] token, List<int> itemIDs, int? groupID) : base(method, token)
            {
                // The ID list is stored by reference and is not de-duplicated, so the same ID may
                // appear more than once.
                ItemIDs = itemIDs;
                GroupID = groupID;
            }
            public List<int> ItemIDs { get; private set; }
            /// <summary>
            /// GroupID is nullable and publicly settable here, whereas the card version of this
            /// operation fixes its GroupID at construction.
            /// </summary>
            public int? GroupID { get; set; }
        }

        public class OnGetGroupsEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetGroupsEventArgs(MethodBase method, byte[] token) : base(method, token) { }
            /// <summary>
            /// Result list of groups, null until assigned.
            /// </summary>
            public List<Group> Groups { get; set; }
        }

        public class OnAddGroupEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddGroupEventArgs(MethodBase method, byte[] token, Group group) : base(method, token) { Group = group; }
            public Group Group { get; private set; }
            /// <summary>
            /// Output ID for the new group, 0 until assigned.
            /// </summary>
            public int GroupID { get; set; }
        }

        public class OnEditGroupEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// New and original group are kept so they can be compared; only Group can be
            /// reassigned later.
            /// </summary>
            public OnEditGroupEventArgs(MethodBase method, byte[] token, Group group, Group originalGroup) : base(method, token)
            {
                Group = group;
                OriginalGroup = originalGroup;
            }
            public Group Group { get; set; }
            public Group OriginalGroup { get; private set; }
        }

        public class OnRemoveGroupEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveGroupEventArgs(MethodBase method, byte[] token, Group group) : base(method, token) { Group = group; }
            /// <summary>
            /// Group is publicly settable, as in the other removal arguments.
            /// </summary>
            public Group Group { get; set; }
        }

        public class OnGetGroupCardsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Looked up by group ID, but the result is a list of Card objects, not groups.
            /// </summary>
            public OnGetGroupCardsEventArgs(MethodBase method, byte[] token, int groupID) : base(method, token) { GroupID = groupID; }
            public int GroupID { get; private set; }
            public List<Card> Cards { get; set; }
        }
        public class OnGetGroupItemsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Same group key as the card lookup above, but the result is a list of Item objects.
            /// </summary>
            public OnGetGroupItemsEventArgs(MethodBase method, byte[] token, int groupID) : base(method, token) { GroupID = groupID; }
            public int GroupID { get; private set; }
            public List<Item> Items { get; set; }
        }

        public class OnGetDevicesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Parameter order is name, categoryID, typeID, ip, isLocalDevice; the body assigns
            /// TypeID before CategoryID, which has no effect because the assignments are
            /// independent.
            /// </summary>
            public OnGetDevicesEventArgs(MethodBase method, byte[] token, string name, byte? categoryID, int? typeID, string ip, bool? isLocalDevice) : base(method, token)
            {
                Name = name;
                TypeID = typeID;
                CategoryID = categoryID;
                IP = ip;
                IsLocalDevice = isLocalDevice;
            }
            public string Name { get; private set; }
            public int? TypeID { get; private set; }
            /// <summary>
            /// CategoryID is a byte? while TypeID is an int?, so a category filter is limited to 0
            /// to 255.
            /// </summary>
            public byte? CategoryID { get; private set; }
            public string IP { get; private set; }
            public bool? IsLocalDevice { get; private set; }
            public List<Device> Devices { get; set; }
        }

        public class OnAddDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The device and its relay details are supplied together; RelayDetailsList has a
            /// private setter here, unlike the card list on the item-add arguments.
            /// </summary>
            public OnAddDeviceEventArgs(MethodBase method, byte[] token, Device device, List<RelayDetailsDataModel> relayDetailsList) : base(method, token)
            {
                Device = device;
                RelayDetailsList = relayDetailsList;
            }
            public Device Device { get; private set; }
            public List<RelayDetailsDataModel> RelayDetailsList { get; private set; }
            /// <summary>
            /// Output ID for the new device, 0 until assigned.
            /// </summary>
            public int DeviceID { get; set; }
        }

        public class OnEditDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Holds new and original device plus new and original relay lists; only Device can be
            /// reassigned after construction.
            /// </summary>
            public OnEditDeviceEventArgs(MethodBase method, byte[] token, Device device, Device originalDevice, List<RelayDetailsDataModel> relayDetailsList, List<RelayDetailsDataModel> originalRelayDetailsList) : base(method, token)
            {
                Device = device;
                OriginalDevice = originalDevice;
                RelayDetailsList = relayDetailsList;
                OriginalRelayDetailsList = originalRelayDetailsList;
            }
            public Device Device { get; set; }
            public Device OriginalDevice { get; private set; }
            public List<RelayDetailsDataModel> RelayDetailsList { get; private set; }
            public List<RelayDetailsDataModel> OriginalRelayDetailsList { get; private set; }
        }

        public class OnRemoveDeviceEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Device is publicly settable, as in the other removal arguments.
            /// </summary>
            public OnRemoveDeviceEventArgs(MethodBase method, byte[] token, Device device) : base(method, token) { Device = device; }
            public Device Device { get; set; }
        }

        public class OnGetDeviceItemsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Returns items linked to one device; DeviceID is fixed at construction.
            /// </summary>
            public OnGetDeviceItemsEventArgs(MethodBase method, byte[] token, int deviceID) : base(method, token) { DeviceID = deviceID; }
            public int DeviceID { get; private set; }
            public List<Item> Items { get; set; }
        }
        public class OnGetDeviceCategoriesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// No MethodBase parameter exists; null is passed to the base as the method.
            /// </summary>
            public OnGetDeviceCategoriesEventArgs(byte[] token) : base(null, token) { }
            public List<DeviceCategory> DeviceCategories { get; set; }
        }

        public class OnGetDeviceTypesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Also passes a null method to the base; the nullable CategoryID accepts null as a
            /// filter value.
            /// </summary>
            public OnGetDeviceTypesEventArgs(byte[] token, byte? categoryID) : base(null, token) { CategoryID = categoryID; }
            public byte? CategoryID { get; private set; }
            public List<DeviceType> DeviceTypes { get; set; }
        }

        public class OnGetAccessesEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Third constructor that passes a null method to the base.
            /// </summary>
            public OnGetAccessesEventArgs(byte[] token) : base(null, token) { }
            public List<Access> Accesses { get; set; }
        }

        public class OnGetAccessTemplatesEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetAccessTemplatesEventArgs(MethodBase method, byte[] token) : base(method, token) { }
            /// <summary>
            /// Result list of access templates, null until assigned.
            /// </summary>
            public List<AccessTemplate> AccessTemplates { get; set; }
        }

        public class OnAddAccessTemplateEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddAccessTemplateEventArgs(MethodBase method, byte[] token, AccessTemplate accessTemplate) : base(method, token) { AccessTemplate = accessTemplate; }
            public AccessTemplate AccessTemplate { get; private set; }
            /// <summary>
            /// Output ID for the new template, 0 until assigned.
            /// </summary>
            public int AccessTemplateID { get; set; }
        }

        public class OnEditAccessTemplateEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// New and original template are kept for comparison; only AccessTemplate is
            /// reassignable.
            /// </summary>
            public OnEditAccessTemplateEventArgs(MethodBase method, byte[] token, AccessTemplate accessTemplate, AccessTemplate originalAccessTemplate) : base(method, token)
            {
                AccessTemplate = accessTemplate;
                OriginalAccessTemplate = originalAccessTemplate;
            }
            public AccessTemplate AccessTemplate { get; set; }
            public AccessTemplate OriginalAccessTemplate { get; private set; }
        }

        public class OnRemoveAccessTemplateEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveAccessTemplateEventArgs(MethodBase method, byte[] token, AccessTemplate accessTemplate) : base(method, token) { AccessTemplate = accessTemplate; }
            /// <summary>
            /// AccessTemplate is publicly settable, as in the other removal arguments.
            /// </summary>
            public AccessTemplate AccessTemplate { get; set; }
        }

        public class OnGetUsersEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Five nullable or string filters; AccessTemplateID and Status are nullable, so each
            /// accepts null.
            /// </summary>
            public OnGetUsersEventArgs(MethodBase method, byte[] token, string firstName, string lastName, string userName, int? accessTemplateID, bool? status) : base(method, token)
            {
                FirstName = firstName;
                LastName = lastName;
                UserName = userName;
                AccessTemplateID = accessTemplateID;
                Status = status;
            }
            public string FirstName { get; private set; }
            public string LastName { get; private set; }
            public string UserName { get; private set; }
            public int? AccessTemplateID { get; private set; }
            public bool? Status { get; private set; }
            /// <summary>
            /// Result list of users, null until assigned.
            /// </summary>
            public List<User> Users { get; set; }
        }

        public class OnAddUserEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddUserEventArgs(MethodBase method, byte[] token, User user) : base(method, token) { User = user; }
            public User User { get; private set; }
            /// <summary>
            /// Output ID for the new user, 0 until assigned.
            /// </summary>
            public int UserID { get; set; }
        }

        public class OnEditUserEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// New and original user are kept for comparison; only User can be reassigned.
            /// </summary>
            public OnEditUserEventArgs(MethodBase method, byte[] token, User user, User originalUser) : base(method, token)
            {
                User = user;
                OriginalUser = originalUser;
            }
            public User User { get; set; }
            public User OriginalUser { get; private set; }
        }

        public class OnRemoveUserEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveUserEventArgs(MethodBase method, byte[] token, User user) : base(method, token) { User = user; }
            /// <summary>
            /// User is publicly settable, as in the other removal arguments.
            /// </summary>
            public User User { get; set; }
        }

        public class OnUserChangeStatusEventArgs : ServiceHostOperationEventArgs
        {
            public OnUserChangeStatusEventArgs(MethodBase method, byte[] token, int userID, bool status) : base(method, token)
            {
                UserID = userID;
                Status = status;
            }
            public int UserID { get; private set; }
            /// <summary>
            /// Unlike the other change-status arguments, Status here has a public setter, so the
            /// requested value can be overwritten after construction.
            /// </summary>
            public bool Status { get; set; }
        }

        public class OnUserChangePasswordEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Both passwords are byte arrays and no user ID is passed, unlike the reset arguments
            /// below, which take one.
            /// </summary>
            public OnUserChangePasswordEventArgs(MethodBase method, byte[] token, byte[] oldPassword, byte[] newPassword) : base(method, token)
            {
                OldPassword = oldPassword;
                NewPassword = newPassword;
            }
            public byte[] OldPassword { get; private set; }
            public byte[] NewPassword { get; private set; }
        }

        public class OnUserResetPasswordEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Only the target user's ID is carried; no new password is supplied with a reset.
            /// </summary>
            public OnUserResetPasswordEventArgs(MethodBase method, byte[] token, int userID) : base(method, token) { UserID = userID; }
            public int UserID { get; private set; }
        }

        public class OnGetUserLastSettlementEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetUserLastSettlementEventArgs(MethodBase method, byte[] token, int userID) : base(method, token) { UserID = userID; }
            public int UserID { get; private set; }
            /// <summary>
            /// The property is named DateTime and typed DateTime?; null here is distinct from a
            /// real date, while RemainingAmount defaults to 0 and cannot show whether it was
            /// assigned.
            /// </summary>
            public DateTime? DateTime { get; set; }
            public long RemainingAmount { get; set; }
        }

        public class OnGetCashAmountEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetCashAmountEventArgs(MethodBase method, byte[] token, int userID, DateTime dateTime) : base(method, token)
            {
                // The property DateTime has type DateTime; C# allows a member to share its type's
                // name, and inside this class DateTime resolves to the property where a value is
                // expected.
                DateTime = dateTime;
                UserID = userID;
            }
            public int UserID { get; private set; }
            public DateTime DateTime { get; private set; }
            /// <summary>
            /// Output amount as a long, 0 until assigned.
            /// </summary>
            public long Amount { get; set; }
        }

        public class OnSetSettlementEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// User, amount and date are all fixed at construction; no result property exists, so
            /// this operation reports nothing back through its arguments.
            /// </summary>
            public OnSetSettlementEventArgs(MethodBase method, byte[] token, int userID, long amount, DateTime dateTime) : base(method, token)
            {
                UserID = userID;
                Amount = amount;
                DateTime = dateTime;
            }
            public int UserID { get; private set; }
            public long Amount { get; private set; }
            public DateTime DateTime { get; private set; }
        }

        public class OnRevokeSettlementEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Only the user ID is carried; no amount or date identifies which settlement is
            /// revoked.
            /// </summary>
            public OnRevokeSettlementEventArgs(MethodBase method, byte[] token, int userID) : base(method, token) { UserID = userID; }
            public int UserID { get; private set; }
        }

        public class OnLoadReportEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Conditions is a List&lt;object&gt;, so its entries carry no type information and are
            /// stored by reference as passed.
            /// </summary>
            public OnLoadReportEventArgs(MethodBase method, byte[] token, int reportID, List<object> conditions) : base(method, token)
            {
                ReportID = reportID;
                Conditions = conditions;
            }
            public int ReportID { get; private set; }
            /// <summary>
            /// Neither input can be changed after construction, and there is no result property.
            /// </summary>
            public List<object> Conditions { get; private set; }
        }

        public class OnGetCardsEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// The constructor's parameter order (cardID, serialNumber, groupID, status,
            /// isAssigned) differs from the order of the property declarations below; assignments
            /// are by name, so that does not matter.
            /// </summary>
            public OnGetCardsEventArgs(MethodBase method, byte[] token, int? cardID, string serialNumber, int? groupID, bool? status, bool? isAssigned) : base(method, token)
            {
                CardID = cardID;
                GroupID = groupID;
                Status = status;
                SerialNumber = serialNumber;
                IsAssigned = isAssigned;
            }
            public int? CardID { get; private set; }
            public int? GroupID { get; private set; }
            public bool? Status { get; private set; }
            public bool? IsAssigned { get; private set; }
            /// <summary>
            /// Result list of cards, declared between the filters but, like them, not set by the
            /// constructor; it is null until assigned.
            /// </summary>
            public List<Card> Cards { get; set; }
            public string SerialNumber { get; private set; }
        }

        public class OnAddCardEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddCardEventArgs(MethodBase method, byte[] token, Card card) : base(method, token) { Card = card; }
            public Card Card { get; private set; }
            /// <summary>
            /// Output ID for the new card, 0 until assigned.
            /// </summary>
            public int CardID { get; set; }
        }

        public class OnEditCardEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// New and original card are kept for comparison; only Card can be reassigned.
            /// </summary>
            public OnEditCardEventArgs(MethodBase method, byte[] token, Card card, Card originalCard) : base(method, token)
            {
                Card = card;
                OriginalCard = originalCard;
            }
            public Card Card { get; set; }
            public Card OriginalCard { get; private set; }
        }

        public class OnRemoveCardEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveCardEventArgs(MethodBase method, byte[] token, Card card) : base(method, token) { Card = card; }
            /// <summary>
            /// Card is publicly settable, as in the other removal arguments.
            /// </summary>
            public Card Card { get; set; }
        }

        public class OnCardChangeStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Carries only the card ID and the target status; both are fixed at construction.
            /// </summary>
            public OnCardChangeStatusEventArgs(MethodBase method, byte[] token, int cardID, bool status) : base(method, token)
            {
                CardID = cardID;
                Status = status;
            }
            public int CardID { get; private set; }
            public bool Status { get; private set; }
        }

        public class OnSetCardsGroupEventArgs : ServiceHostOperationEventArgs
        {
            public OnSetCardsGroupEventArgs(MethodBase method, byte[] token, List<int> cardIDs, int? groupID) : base(method, token)
            {
                CardIDs = cardIDs;
                GroupID = groupID;
            }
            public List<int> CardIDs { get; private set; }
            /// <summary>
            /// Unlike the item version, GroupID here has a private setter; null is an accepted
            /// value.
            /// </summary>
            public int? GroupID { get; private set; }
        }

        public class OnGetCustomersEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Seven filters, six strings plus a nullable status; any of them may be null.
            /// </summary>
            public OnGetCustomersEventArgs(MethodBase method, byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, bool? status) : base(method, token)
            {
                FirstName = firstName;
                LastName = lastName;
                SerialNumber = serialNumber;
                NationalCode = nationalCode;
                Phone = phone;
                CellPhone = cellPhone;
                Status = status;
            }

            public string FirstName { get; private set; }
            public string LastName { get; private set; }
            public string SerialNumber { get; private set; }
            public string NationalCode { get; private set; }
            public string Phone { get; private set; }
            public string CellPhone { get; private set; }
            public bool? Status { get; private set; }
            public List<Customer> Customers { get; set; }
            /// <summary>
            /// Two result lists are carried: the customers and a separate card list, both null
            /// until assigned.
            /// </summary>
            public List<Card> CustomerCardsList { get; set; }
        }
        public class OnGetCustomerWithCardIdEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Keyed by card ID; the result is a single Customer, null until assigned.
            /// </summary>
            public OnGetCustomerWithCardIdEventArgs(MethodBase method, byte[] token, int cardId) : base(method, token) { CardId = cardId; }
            public int CardId { get; private set; }
            public Customer Customer { get; set; }
        }

        public class OnAddCustomerEventArgs : ServiceHostOperationEventArgs
        {
            public OnAddCustomerEventArgs(MethodBase method, byte[] token, Customer customer) : base(method, token) { Customer = customer; }
            public Customer Customer { get; private set; }
            /// <summary>
            /// Output ID for the new customer, 0 until assigned.
            /// </summary>
            public int CustomerID { get; set; }
        }

        public class OnEditCustomerEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// New and original customer are kept for comparison; only Customer can be reassigned.
            /// </summary>
            public OnEditCustomerEventArgs(MethodBase method, byte[] token, Customer customer, Customer originalCustomer) : base(method, token)
            {
                Customer = customer;
                OriginalCustomer = originalCustomer;
            }
            public Customer Customer { get; set; }
            public Customer OriginalCustomer { get; private set; }
        }

        public class OnRemoveCustomerEventArgs : ServiceHostOperationEventArgs
        {
            public OnRemoveCustomerEventArgs(MethodBase method, byte[] token, Customer customer) : base(method, token) { Customer = customer; }
            /// <summary>
            /// Customer is publicly settable, as in the other removal arguments.
            /// </summary>
            public Customer Customer { get; set; }
        }

        public partial class OnCustomerChangeStatusEventArgs : ServiceHostOperationEventArgs
        {
            /// <summary>
            /// Besides the customer ID and target status, it takes isDeactiveCard, a third flag
            /// stored alongside them.
            /// </summary>
            public OnCustomerChangeStatusEventArgs(MethodBase method, byte[] token, int customerID, bool status, bool isDeactiveCard) : base(method, token)
            {
                CustomerID = customerID;
                Status = status;
                IsDeactiveCard = isDeactiveCard;
            }
            public int CustomerID { get; private set; }
            public bool Status { get; private set; }
        }

    }
}
