using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using Minolin.CreditManagement;

namespace Minolin.CreditManagement.ClientSocket
{
    /// <summary>
    /// Changing this namespace or the interface name changes the contract's wire identity, so
    /// clients built against the old values stop matching the service.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/creditManagement/client")]
    public interface IClientSocket
    {
        #region Authenticate
        /// <summary>
        /// Login and Logout carry no MethodID, unlike most operations here. Every other operation
        /// takes the token returned here as its first argument.
        /// </summary>
        [OperationContract]
        Result Login(string userName, byte[] password, out byte[] token, out User user);
        /// <summary>
        /// In the begin/end form, the Begin method takes only the in parameters, and the outs move
        /// to the End method. WCF pairs Begin/End with the sync method by name, so renaming one
        /// side without the other breaks the contract.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLogin(string userName, byte[] password, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Out parameters come before the IAsyncResult, in the same order as in the sync signature.
        /// Both rules are required for WCF to match this End method to BeginLogin.
        /// </summary>
        Result EndLogin(out byte[] token, out User user, IAsyncResult result);

        /// <summary>
        /// After logout, the token is expected to be passed no further, so the client should drop
        /// it whatever the result.
        /// </summary>
        [OperationContract]
        Result Logout(byte[] token);
        /// <summary>
        /// Shares its operation with Logout. The Begin form is only the client-side shape of the
        /// same call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLogout(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// End methods carry no OperationContract attribute because WCF takes the operation from
        /// the Begin method.
        /// </summary>
        Result EndLogout(IAsyncResult result);
        #endregion

        #region Gate

        /// <summary>
        /// Both dates are nullable. This is one of several operations that share MethodID 1.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result GetIncompleteTraffic(byte[] token, DateTime? fromDate, DateTime? toDate, out List<IncompleteTrafficDataModel> incompleteTrafficList);
        /// <summary>
        /// Takes the same filter arguments as GetIncompleteTraffic, without the out list.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetIncompleteTraffic(byte[] token, DateTime? fromDate, DateTime? toDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The list arrives only through this out parameter, once the async call completes.
        /// </summary>
        Result EndGetIncompleteTraffic(out List<IncompleteTrafficDataModel> incompleteTrafficList, IAsyncResult result);

        #endregion

        #region Gate

        /// <summary>
        /// Takes the relay id and the relay index as separate values, an int and a byte. By the
        /// module note below, they correspond to DeviceTypeID and ValueID.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result RegisterExitTransaction(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime);
        /// <summary>
        /// The argument order must stay identical to RegisterExitTransaction, followed by callback
        /// and state.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRegisterExitTransaction(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result, because the sync form has no out or ref parameters.
        /// </summary>
        Result EndRegisterExitTransaction(IAsyncResult result);

        #endregion

        #region RelayDetails
        
        // In this module "ValueID" means "RelayIndex". and "DeviceTypeID" means "RelayID".

        /// <summary>
        /// This method returns all existing relay details.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetAllRelayDetails(byte[] token, out List<RelayDetailsDataModel> relayDetailsList);
        /// <summary>
        /// Async form of GetAllRelayDetails. The list is delivered in the End call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllRelayDetails(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The list is produced only here, when the operation completes.
        /// </summary>
        Result EndGetAllRelayDetails(out List<RelayDetailsDataModel> relayDetailsList, IAsyncResult result);

        /// <summary>
        /// This method returns all existing relay details on a specified relay.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        /// <param name="relayId">Relay id to get its relays.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetRelayDetailsById(byte[] token, int relayId, out List<RelayDetailsDataModel> relayDetailsList);
        /// <summary>
        /// Async form of GetRelayDetailsById. The relayId is passed in Begin, and the list comes
        /// back in End.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetRelayDetailsById(byte[] token, int relayId, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The out list follows the same order rule as the other End methods, before the
        /// IAsyncResult.
        /// </summary>
        Result EndGetRelayDetailsById(out List<RelayDetailsDataModel> relayDetailsList, IAsyncResult result);

        /// <summary>
        /// This method adds a new relay details to specified relay id.
        /// </summary>
        /// <param name="token">Current user's token</param>
        /// <param name="relayDetail">Instance of RelayDetailModel class contains all relay details except its ValueId and DeviceTypeId.</param>
        [OperationContract]
        [MethodID(3)]
        Result AddRelayDetail(byte[] token, RelayDetailsDataModel relayDetail, out int relayIndex);
        /// <summary>
        /// The new index is not an argument here. The server assigns it, and it returns from
        /// EndAddRelayDetail.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddRelayDetail(byte[] token, RelayDetailsDataModel relayDetail, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The relay index the server assigned is returned here. The relayDetail passed in is not
        /// updated.
        /// </summary>
        Result EndAddRelayDetail(out int relayIndex, IAsyncResult result);

        /// <summary>
        /// This method modifies already exists relay detail.
        /// </summary>
        /// <param name="token">Current user's token</param>
        /// <param name="relayDetail">Instance of RelayDetailModel class contains all relay details except its ValueId and DeviceTypeId.</param>
        /// <param name="originalRelayDetail">Instance of RelayDetailModel class contains the original relay details before edited.</param>
        [OperationContract]
        [MethodID(3)]
        Result EditRelayDetail(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail);
        /// <summary>
        /// A ref parameter is sent in the request and sent back in the reply. It therefore appears
        /// in both the Begin and End signatures.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditRelayDetail(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's relayDetail is replaced with the server's returned copy. The original
        /// detail is input only and is not returned.
        /// </summary>
        Result EndEditRelayDetail(ref RelayDetailsDataModel relayDetail, IAsyncResult result);

        #endregion

        #region ItemCards
        /// <summary>
        /// This method returns all existing item cards.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetAllItemCards(byte[] token, out List<ItemCardsDataModel> itemCardsList);
        /// <summary>
        /// Async form of GetAllItemCards.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllItemCards(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The item card list is delivered here.
        /// </summary>
        Result EndGetAllItemCards(out List<ItemCardsDataModel> itemCardsList, IAsyncResult result);

        /// <summary>
        /// This method returns all existing item cards on a specified relay.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        /// <param name="relayId">Relay id to get its relays.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetItemCardsByRelayId(byte[] token, int relayId, out List<ItemCardsDataModel> itemCardsList);
        /// <summary>
        /// Async form of GetItemCardsByRelayId.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetItemCardsByRelayId(byte[] token, int relayId, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The filtered list is delivered here.
        /// </summary>
        Result EndGetItemCardsByRelayId(out List<ItemCardsDataModel> itemCardsList, IAsyncResult result);

        /// <summary>
        /// This method gets relay infos giving its device type.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetRelayInfoByDeviceType(byte[] token, int deviceTypeId, out List<RelayInfoDataModel> relayInfoList);
        /// <summary>
        /// Async form of GetRelayInfoByDeviceType. Per the module note, the deviceTypeId
        /// corresponds to a relay id.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetRelayInfoByDeviceType(byte[] token, int deviceTypeId, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns relay info models, not item cards, unlike the neighbouring operations.
        /// </summary>
        Result EndGetRelayInfoByDeviceType(out List<RelayInfoDataModel> relayInfoList, IAsyncResult result);

        /// <summary>
        /// This method gets all item card for desired item
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetItemCardsByItemId(byte[] token, int itemId, out List<ItemCardsDataModel> itemCardsList);
        /// <summary>
        /// Async form of GetItemCardsByItemId.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetItemCardsByItemId(byte[] token, int itemId, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The item cards for the requested item are delivered here.
        /// </summary>
        Result EndGetItemCardsByItemId(out List<ItemCardsDataModel> itemCardsList, IAsyncResult result);

        #endregion

        #region Driver
        /// <summary>
        /// This method returns all items fit to some special conditions. If any parameter be null, the condition related to it does not check.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        /// <param name="name">Name of item to search.</param>
        /// <param name="status">Status of item to search.</param>
        [OperationContract]
        [MethodID(1)]
        Result GetItems(byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status, out List<Item> items);

        /// <summary>
        /// Takes all eight filter arguments of GetItems, in the same order. A null in any of them
        /// disables that condition on the server.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetItems(byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns items matching every non-null filter.
        /// </summary>
        Result EndGetItems(out List<Item> items, IAsyncResult result);


        /// <summary>
        /// This method add an item but does not set items groups (use SetItemsGroup operation to set items groups).
        /// </summary>
        [OperationContract]
        [MethodID(2)]
        Result AddItem(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, out int itemID);
        /// <summary>
        /// The item and its card list travel in one call. Groups are not set here; SetItemsGroup
        /// sets them.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddItem(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new item id is returned. The Item object passed in is not sent back.
        /// </summary>
        Result EndAddItem(out int itemID, IAsyncResult result);

        /// <summary>
        /// This method edit an item and its item cards.
        /// </summary>
        [OperationContract]
        [MethodID(3)]
        Result EditItem(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList);
        /// <summary>
        /// Two ref arguments, the item and its card list, both go to the server and both are
        /// returned. The originals are input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditItem(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Both ref arguments are refreshed from the reply, in the same order as in EditItem.
        /// </summary>
        Result EndEditItem(ref Item item, ref List<ItemCardsDataModel> itemCardsList, IAsyncResult result);

        /// <summary>
        /// This method remove an item but does not remove any thing about it (items groups, users permissions,...).
        /// </summary>
        [OperationContract]
        [MethodID(4)]
        Result RemoveItem(byte[] token, ref Item item);
        /// <summary>
        /// The item is ref, so the server's version of it comes back even on removal.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveItem(byte[] token, ref Item item, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's item is replaced by the returned copy.
        /// </summary>
        Result EndRemoveItem(ref Item item, IAsyncResult result);

        /// <summary>
        /// This method enables/disables an existing item.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(5)]
        Result ItemChangeStatus(byte[] token, int itemID, bool status);
        /// <summary>
        /// Async form of ItemChangeStatus. Only ids and the flag are sent, not a full Item.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginItemChangeStatus(byte[] token, int itemID, bool status, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndItemChangeStatus(IAsyncResult result);

        /// <summary>
        /// This method set the item group for multiple items. If groupID is null, the groups for items going to remove.
        /// </summary>
        [OperationContract]
        [MethodID(6)]
        Result SetItemsGroup(byte[] token, List<int> itemIDs, int? groupID);
        /// <summary>
        /// A null groupID clears the group of every listed item. An empty list gives the server
        /// nothing to change.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetItemsGroup(byte[] token, List<int> itemIDs, int? groupID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result, so the caller has to reload the items to see their groups.
        /// </summary>
        Result EndSetItemsGroup(IAsyncResult result);

        #endregion

        #region Device
        /// <summary>
        /// This method returns all devices fit to some special conditions. If any parameter be null, the condition related to it does not check.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(7)]
        Result GetDevices(byte[] token, string name, byte? categoryID, int? typeID, string ip, bool? isLocalDevice, out List<Device> devices);
        /// <summary>
        /// The category is a byte and the type is an int, matching the id types in DeviceCategory
        /// and DeviceType queries. All filters are optional.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDevices(byte[] token, string name, byte? categoryID, int? typeID, string ip, bool? isLocalDevice, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The devices matching every non-null filter are returned here.
        /// </summary>
        Result EndGetDevices(out List<Device> devices, IAsyncResult result);
        /// <summary>
        /// This method adds a device with its relay details.
        /// </summary>
        [OperationContract]
        [MethodID(8)]
        Result AddDevice(byte[] token, Device device, List<RelayDetailsDataModel> relayDetailsList, out int deviceID);
        /// <summary>
        /// The device and its relay details are sent together. The device id comes back from
        /// EndAddDevice.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddDevice(byte[] token, Device device, List<RelayDetailsDataModel> relayDetailsList, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new device id is returned.
        /// </summary>
        Result EndAddDevice(out int deviceID, IAsyncResult result);

        /// <summary>
        /// This method edits a device and its relay details.
        /// </summary>
        [OperationContract]
        [MethodID(9)]
        Result EditDevice(byte[] token, ref Device device, Device originalDevice, ref List<RelayDetailsDataModel> relayDetailsList, List<RelayDetailsDataModel> originalRelayDetailsList);
        /// <summary>
        /// Both the device and its relay detail list are ref, so both are replaced by the server's
        /// copies. The original arguments are input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditDevice(byte[] token, ref Device device, Device originalDevice, ref List<RelayDetailsDataModel> relayDetailsList, List<RelayDetailsDataModel> originalRelayDetailsList, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The ref arguments are in the same order as in EditDevice: device first, then relay
        /// details.
        /// </summary>
        Result EndEditDevice(ref Device device, ref List<RelayDetailsDataModel> relayDetailsList, IAsyncResult result);

        /// <summary>
        /// This method removes a device.
        /// </summary>
        [OperationContract]
        [MethodID(10)]
        Result RemoveDevice(byte[] token, ref Device device);
        /// <summary>
        /// Async form of RemoveDevice. The device is ref and comes back in End.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveDevice(byte[] token, ref Device device, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's device is replaced by the returned copy.
        /// </summary>
        Result EndRemoveDevice(ref Device device, IAsyncResult result);

        /// <summary>
        /// This method returns the items of a device.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        [OperationContract]
        [MethodID(51)]
        Result GetDeviceItems(byte[] token, int deviceID, out List<Item> items);
        /// <summary>
        /// Async form of GetDeviceItems. Returns Item objects, not item cards.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceItems(byte[] token, int deviceID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The items of the requested device are returned here.
        /// </summary>
        Result EndGetDeviceItems(out List<Item> items, IAsyncResult result);

        /// <summary>
        /// Has no MethodID, like the other lookup lists in this region.
        /// </summary>
        [OperationContract]
        Result GetDeviceCategories(byte[] token, out List<DeviceCategory> deviceCategories);
        /// <summary>
        /// Async form of GetDeviceCategories.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceCategories(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The category list is delivered here.
        /// </summary>
        Result EndGetDeviceCategories(out List<DeviceCategory> deviceCategories, IAsyncResult result);

        /// <summary>
        /// A null categoryID leaves the type list unfiltered by category. The parameter is a byte,
        /// like the category id in GetDevices.
        /// </summary>
        [OperationContract]
        Result GetDeviceTypes(byte[] token, byte? categoryID, out List<DeviceType> deviceTypes);
        /// <summary>
        /// Async form of GetDeviceTypes.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetDeviceTypes(byte[] token, byte? categoryID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The device type list is delivered here.
        /// </summary>
        Result EndGetDeviceTypes(out List<DeviceType> deviceTypes, IAsyncResult result);

        /// <summary>
        /// Has no MethodID.
        /// </summary>
        [OperationContract]
        Result GetAccesses(byte[] token, out List<Access> accesses);
        /// <summary>
        /// Async form of GetAccesses.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAccesses(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The access list is delivered here.
        /// </summary>
        Result EndGetAccesses(out List<Access> accesses, IAsyncResult result);

        #endregion

        #region AccessTemplate
        /// <summary>
        /// This method returns all access templates.
        /// </summary>
        [OperationContract]
        [MethodID(11)]
        Result GetAccessTemplates(byte[] token, out List<AccessTemplate> accessTemplates);
        /// <summary>
        /// Async form of GetAccessTemplates.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAccessTemplates(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The access template list is delivered here.
        /// </summary>
        Result EndGetAccessTemplates(out List<AccessTemplate> accessTemplates, IAsyncResult result);

        /// <summary>
        /// This method adds a new access template.
        /// </summary>
        [OperationContract]
        [MethodID(12)]
        Result AddAccessTemplate(byte[] token, AccessTemplate accessTemplate, out int accessTemplateID);
        /// <summary>
        /// Async form of AddAccessTemplate. The id returns in End.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddAccessTemplate(byte[] token, AccessTemplate accessTemplate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new template id is returned.
        /// </summary>
        Result EndAddAccessTemplate(out int accessTemplateID, IAsyncResult result);

        /// <summary>
        /// This method edits an existing access template.
        /// </summary>
        [OperationContract]
        [MethodID(13)]
        Result EditAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, AccessTemplate originalAccessTemplate);
        /// <summary>
        /// The edited template is ref and is returned. The original is sent alongside it as input
        /// only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, AccessTemplate originalAccessTemplate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's template is replaced by the server's copy.
        /// </summary>
        Result EndEditAccessTemplate(ref AccessTemplate accessTemplate, IAsyncResult result);

        /// <summary>
        /// This method removes an existing access template.
        /// </summary>
        [OperationContract]
        [MethodID(14)]
        Result RemoveAccessTemplate(byte[] token, ref AccessTemplate accessTemplate);
        /// <summary>
        /// Async form of RemoveAccessTemplate.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The template is ref, so it comes back from the server.
        /// </summary>
        Result EndRemoveAccessTemplate(ref AccessTemplate accessTemplate, IAsyncResult result);
        #endregion

        #region User
        /// <summary>
        /// This method returns all users fit to some special conditions. If any parameter be null, the condition related to it does not check.
        /// </summary>
        [OperationContract]
        [MethodID(15)]
        Result GetUsers(byte[] token, string firstName, string lastName, string userName, int? accessTemplateID, bool? status, out List<User> users);
        /// <summary>
        /// Takes the same five filters as GetUsers. Nulls disable their conditions.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetUsers(byte[] token, string firstName, string lastName, string userName, int? accessTemplateID, bool? status, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The matching users are returned here.
        /// </summary>
        Result EndGetUsers(out List<User> users, IAsyncResult result);

        /// <summary>
        /// This method adds a new user.
        /// </summary>
        [OperationContract]
        [MethodID(16)]
        Result AddUser(byte[] token, User user, out int userID);
        /// <summary>
        /// Async form of AddUser.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddUser(byte[] token, User user, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new user id is returned.
        /// </summary>
        Result EndAddUser(out int userID, IAsyncResult result);

        /// <summary>
        /// This method edits an existing user.
        /// </summary>
        [OperationContract]
        [MethodID(17)]
        Result EditUser(byte[] token, ref User user, User originalUser);
        /// <summary>
        /// The edited user is ref. The original user is input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditUser(byte[] token, ref User user, User originalUser, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's user object is replaced by the returned copy.
        /// </summary>
        Result EndEditUser(ref User user, IAsyncResult result);

        /// <summary>
        /// This method removes an existing user.
        /// </summary>
        [OperationContract]
        [MethodID(18)]
        Result RemoveUser(byte[] token, ref User user);
        /// <summary>
        /// Async form of RemoveUser.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveUser(byte[] token, ref User user, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The user is ref, so it is returned from the server.
        /// </summary>
        Result EndRemoveUser(ref User user, IAsyncResult result);

        /// <summary>
        /// This method changes the status of an existing user.
        /// </summary>
        [OperationContract]
        [MethodID(19)]
        Result UserChangeStatus(byte[] token, int userID, bool status);
        /// <summary>
        /// Only the id and flag are sent, not a full User.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUserChangeStatus(byte[] token, int userID, bool status, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndUserChangeStatus(IAsyncResult result);

        /// <summary>
        /// This method changes the password of the current user.
        /// </summary>
        [OperationContract]
        [MethodID(53)]
        Result UserChangePassword(byte[] token, byte[] oldPassword, byte[] newPassword);
        /// <summary>
        /// Passwords travel as byte arrays here, as in Login.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUserChangePassword(byte[] token, byte[] oldPassword, byte[] newPassword, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndUserChangePassword(IAsyncResult result);

        /// <summary>
        /// Unlike UserChangePassword, this takes a target userID rather than acting on the token's
        /// own user. No password bytes are sent.
        /// </summary>
        [OperationContract]
        [MethodID(54)]
        Result UserResetPassword(byte[] token, int userID);
        /// <summary>
        /// Async form of UserResetPassword.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUserResetPassword(byte[] token, int userID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndUserResetPassword(IAsyncResult result);

        /// <summary>
        /// The settlement date is nullable, so a user with no settlement can be reported as null.
        /// The remaining amount is always set.
        /// </summary>
        [OperationContract]
        [MethodID(58)]
        Result GetUserLastSettlement(byte[] token, int userID, out DateTime? dateTime, out long remainingAmount);
        /// <summary>
        /// Async form of GetUserLastSettlement.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetUserLastSettlement(byte[] token, int userID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The outs keep the sync order: date first, then remaining amount.
        /// </summary>
        Result EndGetUserLastSettlement(out DateTime? dateTime, out long remainingAmount, IAsyncResult result);

        /// <summary>
        /// This method gets the total of credit of a user (and its sub users if available) from the last settlement.
        /// </summary>
        [OperationContract]
        [MethodID(20)]
        Result GetCashAmount(byte[] token, int userID, DateTime dateTime, out long amount);
        /// <summary>
        /// Async form of GetCashAmount. The dateTime is required here, not nullable.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCashAmount(byte[] token, int userID, DateTime dateTime, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The amount is a long, like every money value in this contract.
        /// </summary>
        Result EndGetCashAmount(out long amount, IAsyncResult result);

        /// <summary>
        /// This method adds a new user settlement in the system. 
        /// </summary>
        /// <param name="token">Current user token.</param>
        /// <param name="userID">The user id that takes the settlement.</param>
        /// <param name="amount">The amount to settlement.</param>
        /// <param name="dateTime">Date and time of settlement.</param>
        [OperationContract]
        [MethodID(21)]
        Result SetSettlement(byte[] token, int userID, long amount, DateTime dateTime);
        /// <summary>
        /// The amount and dateTime are passed exactly as the sync form takes them.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetSettlement(byte[] token, int userID, long amount, DateTime dateTime, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndSetSettlement(IAsyncResult result);

        /// <summary>
        /// This method revokes a user settlement from the system
        /// </summary>
        /// <param name="token">Current user token.</param>
        /// <param name="userID">The user id that takes the settlement.</param>
        [OperationContract]
        [MethodID(22)]
        Result RevokeSettlement(byte[] token, int userID);
        /// <summary>
        /// Takes only the userID. No settlement id or date is passed.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRevokeSettlement(byte[] token, int userID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndRevokeSettlement(IAsyncResult result);

        #endregion

        #region Report

        /// <summary>
        /// This method loads a designed report by its id with the given conditions.
        /// </summary>
        [OperationContract]
        [MethodID(23)]
        Result LoadReport(byte[] token, int reportID, List<object> conditions);
        /// <summary>
        /// The conditions are a List&lt;object&gt;. Each element must be a type the data contract
        /// serializer knows, or serialization fails.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLoadReport(byte[] token, int reportID, List<object> conditions, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The report itself is not returned through this contract. Only the Result comes back.
        /// </summary>
        Result EndLoadReport(IAsyncResult result);
        #endregion

        #region Card

        /// <summary>
        /// This method gets all existing cards. If any parameter be null, the condition related to it does not check.
        /// </summary>
        [OperationContract]
        [MethodID(24)]
        Result GetCards(byte[] token, int? cardID, string serialNumber, int? groupID, bool? status, bool? isAssigned, out List<Card> cards);
        /// <summary>
        /// cardID and serialNumber are both optional filters. Null disables each one.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCards(byte[] token, int? cardID, string serialNumber, int? groupID, bool? status, bool? isAssigned, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The matching cards are returned here.
        /// </summary>
        Result EndGetCards(out List<Card> cards, IAsyncResult result);

        /// <summary>
        /// This method adds a new card.
        /// </summary>
        /// <param name="card">All card fields must have value except groupID.</param>
        [OperationContract]
        [MethodID(25)]
        Result AddCard(byte[] token, Card card, out int cardID);
        /// <summary>
        /// Async form of AddCard.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddCard(byte[] token, Card card, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new card id is returned.
        /// </summary>
        Result EndAddCard(out int cardID, IAsyncResult result);

        /// <summary>
        /// This method edits an existing card
        /// </summary>
        /// <param name="card">All card fields of this argument must have value expect groupID. In NET-4 platform, if cardNumber be empty string or "0", it will change to null automatically, but in platorms earlier than 4 this property do not change.</param>
        /// <param name="originalCard">All card fields of this argument must have value(if fields of original card have any value, exp null SerialNumber of originalCard) expect groupID.</param>
        [OperationContract]
        [MethodID(26)]
        Result EditCard(byte[] token, ref Card card, Card originalCard);
        /// <summary>
        /// The card is ref and is returned, so any server-side normalisation reaches the caller.
        /// The original card is input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditCard(byte[] token, ref Card card, Card originalCard, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's card is replaced by the server's copy.
        /// </summary>
        Result EndEditCard(ref Card card, IAsyncResult result);

        /// <summary>
        /// This method removes an existing card.
        /// </summary>
        [OperationContract]
        [MethodID(27)]
        Result RemoveCard(byte[] token, ref Card card);
        /// <summary>
        /// Async form of RemoveCard.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveCard(byte[] token, ref Card card, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The card is ref and is returned.
        /// </summary>
        Result EndRemoveCard(ref Card card, IAsyncResult result);

        /// <summary>
        /// This method changes the status of a card.
        /// </summary>
        [OperationContract]
        [MethodID(28)]
        Result CardChangeStatus(byte[] token, int cardID, bool status);
        /// <summary>
        /// Only the id and the flag are sent.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCardChangeStatus(byte[] token, int cardID, bool status, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndCardChangeStatus(IAsyncResult result);

        /// <summary>
        /// This method sets a new group for each specified card.
        /// </summary>
        [OperationContract]
        [MethodID(29)]
        Result SetCardsGroup(byte[] token, List<int> cardIDs, int? groupID);
        /// <summary>
        /// The groupID is nullable, as in SetItemsGroup.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetCardsGroup(byte[] token, List<int> cardIDs, int? groupID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndSetCardsGroup(IAsyncResult result);

        #endregion

        #region Group

        /// <summary>
        /// This method gets list of all groups
        /// </summary>
        [OperationContract]
        [MethodID(30)]
        Result GetGroups(byte[] token, out List<Group> groups);
        /// <summary>
        /// Async form of GetGroups.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGroups(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The group list is delivered here.
        /// </summary>
        Result EndGetGroups(out List<Group> groups, IAsyncResult result);

        /// <summary>
        /// This method adds a group.
        /// </summary>
        [OperationContract]
        [MethodID(31)]
        Result AddGroup(byte[] token, Group group, out int groupID);
        /// <summary>
        /// Async form of AddGroup.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddGroup(byte[] token, Group group, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new group id is returned.
        /// </summary>
        Result EndAddGroup(out int groupID, IAsyncResult result);

        /// <summary>
        /// This method edits a group.
        /// </summary>
        [OperationContract]
        [MethodID(32)]
        Result EditGroup(byte[] token, ref Group group, Group originalGroup);
        /// <summary>
        /// The edited group is ref. The original group is input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditGroup(byte[] token, ref Group group, Group originalGroup, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's group is replaced by the returned copy.
        /// </summary>
        Result EndEditGroup(ref Group group, IAsyncResult result);

        /// <summary>
        /// This method removes a group.
        /// </summary>
        [OperationContract]
        [MethodID(33)]
        Result RemoveGroup(byte[] token, ref Group group);
        /// <summary>
        /// Async form of RemoveGroup.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveGroup(byte[] token, ref Group group, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The group is ref and is returned.
        /// </summary>
        Result EndRemoveGroup(ref Group group, IAsyncResult result);

        /// <summary>
        /// The groupID is required here. Unlike the filters, it is not nullable.
        /// </summary>
        [OperationContract]
        [MethodID(55)]
        Result GetGroupCards(byte[] token, int groupID, out List<Card> cards);
        /// <summary>
        /// Async form of GetGroupCards.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGroupCards(byte[] token, int groupID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The cards of the group are returned here.
        /// </summary>
        Result EndGetGroupCards(out List<Card> cards, IAsyncResult result);

        /// <summary>
        /// The groupID is required.
        /// </summary>
        [OperationContract]
        [MethodID(56)]
        Result GetGroupItems(byte[] token, int groupID, out List<Item> items);
        /// <summary>
        /// Async form of GetGroupItems.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGroupItems(byte[] token, int groupID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The items of the group are returned here.
        /// </summary>
        Result EndGetGroupItems(out List<Item> items, IAsyncResult result);

        #endregion

        #region Customer

        /// <summary>
        /// This method gets all existing customers. If any parameter be null, the condition related to it does not check.
        /// </summary>
        [OperationContract]
        [MethodID(34)]
        Result GetCustomers(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, bool? status, out List<Customer> customers, out List<Card> customerCardsList);
        /// <summary>
        /// The seven filters come in the same order as in GetCustomers, and nulls disable them.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCustomers(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, bool? status, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Two lists are returned: customers and their cards, in the sync order.
        /// </summary>
        Result EndGetCustomers(out List<Customer> customers, out List<Card> customerCardsList, IAsyncResult result);

        /// <summary>
        /// This method gets the customer associated with specified card.
        /// </summary>
        [OperationContract]
        [MethodID(34)]
        Result GetCustomerWithCardId(byte[] token, int cardId, out Customer customer);
        /// <summary>
        /// Shares MethodID 34 with GetCustomers.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCustomerWithCardId(byte[] token, int cardId, AsyncCallback callback, object asyncState);
        /// <summary>
        /// A single customer is returned, not a list.
        /// </summary>
        Result EndGetCustomerWithCardId(out Customer customer, IAsyncResult result);

        /// <summary>
        /// This method adds a new customer.
        /// </summary>
        [OperationContract]
        [MethodID(35)]
        Result AddCustomer(byte[] token, Customer customer, out int customerID);
        /// <summary>
        /// Async form of AddCustomer.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddCustomer(byte[] token, Customer customer, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Only the new customer id is returned.
        /// </summary>
        Result EndAddCustomer(out int customerID, IAsyncResult result);

        /// <summary>
        /// This method edits an existing customer.
        /// </summary>
        [OperationContract]
        [MethodID(36)]
        Result EditCustomer(byte[] token, ref Customer customer, Customer originalCustomer);
        /// <summary>
        /// The edited customer is ref. The original customer is input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditCustomer(byte[] token, ref Customer customer, Customer originalCustomer, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's customer is replaced by the returned copy.
        /// </summary>
        Result EndEditCustomer(ref Customer customer, IAsyncResult result);

        /// <summary>
        /// This method removes an existing customer.
        /// </summary>
        [OperationContract]
        [MethodID(37)]
        Result RemoveCustomer(byte[] token, ref Customer customer);
        /// <summary>
        /// Async form of RemoveCustomer.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveCustomer(byte[] token, ref Customer customer, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The customer is ref and is returned.
        /// </summary>
        Result EndRemoveCustomer(ref Customer customer, IAsyncResult result);


        /// <summary>
        /// This method changes status of a spesified customer.
        /// </summary>
        /// <param name="isDeactiveCard">If set this parameter to true, associated card of customer activity of it deactive.</param>
        [OperationContract]
        [MethodID(57)]
        Result CustomerChangeStatus(byte[] token, int customerID, bool status, bool isDeactiveCard);
        /// <summary>
        /// isDeactiveCard is passed alongside the customer status flag.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCustomerChangeStatus(byte[] token, int customerID, bool status, bool isDeactiveCard, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndCustomerChangeStatus(IAsyncResult result);

        /// <summary>
        /// The outcome detail of the card change comes back as a ChangeCardResult, separate from
        /// the Result.
        /// </summary>
        [OperationContract]
        [MethodID(60)]
        Result CustomerChangeCard(byte[] token, int customerID, int cardID, out ChangeCardResult changeCardResult);
        /// <summary>
        /// Async form of CustomerChangeCard.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCustomerChangeCard(byte[] token, int customerID, int cardID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The ChangeCardResult is delivered here.
        /// </summary>
        Result EndCustomerChangeCard(out ChangeCardResult changeCardResult, IAsyncResult result);

        #endregion

        #region Settings

        /// <summary>
        /// This method gets settings of system
        /// </summary>
        [OperationContract]
        [MethodID(38)]
        Result GetSettings(byte[] token, out Setting setting);
        /// <summary>
        /// Async form of GetSettings.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetSettings(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// A single Setting object is returned.
        /// </summary>
        Result EndGetSettings(out Setting setting, IAsyncResult result);

        /// <summary>
        /// This method sets settings of system
        /// </summary>
        [OperationContract]
        [MethodID(39)]
        Result SetSettings(byte[] token, Setting setting);
        /// <summary>
        /// The whole Setting object is sent in one call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetSettings(byte[] token, Setting setting, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndSetSettings(IAsyncResult result);
        #endregion

        #region CreditManagement

        /// <summary>
        /// This method returns remaining amount in the card.
        /// </summary>
        [OperationContract]
        [MethodID(40)]
        Result RefundCard(byte[] token, int cardID, long amount);
        /// <summary>
        /// The amount is a long, like all money values here.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRefundCard(byte[] token, int cardID, long amount, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndRefundCard(IAsyncResult result);

        /// <summary>
        /// This method transfers credit between two cards.
        /// </summary>
        [OperationContract]
        [MethodID(41)]
        Result CreditTransfer(byte[] token, int sourceCardID, int destinationCardID, long amount, DateTime? transferExpireDate);
        /// <summary>
        /// transferExpireDate is optional. CheckCreditTransfer reports a value for it before the
        /// transfer is made.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCreditTransfer(byte[] token, int sourceCardID, int destinationCardID, long amount, DateTime? transferExpireDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndCreditTransfer(IAsyncResult result);

        /// <summary>
        /// This method extends the validity of a card.
        /// </summary>
        [OperationContract]
        [MethodID(42)]
        Result CardValidityExtention(byte[] token, int cardID, DateTime dateTime, out CardCreditData newCreditData);
        /// <summary>
        /// Async form of CardValidityExtention.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCardValidityExtention(byte[] token, int cardID, DateTime dateTime, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The card's new credit data is returned here.
        /// </summary>
        Result EndCardValidityExtention(out CardCreditData newCreditData, IAsyncResult result);

        /// <summary>
        /// This method extends the amount of a card.
        /// </summary>
        [OperationContract]
        [MethodID(43)]
        Result CardCreditExtention(byte[] token, int cardID, long amount, long? giftAmount, int? creditValidDuration, int? giftValidDuration, DateTime? creditExpirationDate, DateTime? giftExpirationDate, DateTime? firstCreditDate, DateTime? firstGiftDate, out CardCreditData newCreditData);
        /// <summary>
        /// Ten inputs follow the token and cardID. Only the amount is required; every gift and date
        /// value is nullable.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCardCreditExtention(byte[] token, int cardID, long amount, long? giftAmount, int? creditValidDuration, int? giftValidDuration, DateTime? creditExpirationDate, DateTime? giftExpirationDate, DateTime? firstCreditDate, DateTime? firstGiftDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The card's new credit data after the charge is returned here.
        /// </summary>
        Result EndCardCreditExtention(out CardCreditData newCreditData, IAsyncResult result);

        /// <summary>
        /// This method checks the credit extention of a specified card.
        /// </summary>
        [OperationContract]
        [MethodID(43)]
        Result CheckCardCreditExtention(byte[] token, int cardID, long amount, out byte checkResult, out int? validDuration, out DateTime? creditExpirationDate, out DateTime? firstCreditDate, out CardCreditData newCreditData);
        /// <summary>
        /// Shares MethodID 43 with CardCreditExtention. The out values it reports match inputs that
        /// CardCreditExtention accepts.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckCardCreditExtention(byte[] token, int cardID, long amount, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The checkResult is a byte code. It is followed by the duration, expiry, first credit
        /// date and credit data, in that order.
        /// </summary>
        Result EndCheckCardCreditExtention(out byte checkResult, out int? validDuration, out DateTime? creditExpirationDate, out DateTime? firstCreditDate, out CardCreditData newCreditData, IAsyncResult result);

        /// <summary>
        /// This method checks the gift credit extention of a specified card.
        /// </summary>
        [OperationContract]
        [MethodID(43)]
        Result CheckGiftCardCreditExtention(byte[] token, int cardID, long creditAmount, out byte checkResult, out long? giftAmount, out int? giftValidDuration, out DateTime? giftExpirationDate, out DateTime? firstGiftDate);
        /// <summary>
        /// Also uses MethodID 43. Only the credit amount goes in, and the gift values come out.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckGiftCardCreditExtention(byte[] token, int cardID, long creditAmount, AsyncCallback callback, object asyncState);
        /// <summary>
        /// All the gift outs are nullable.
        /// </summary>
        Result EndCheckGiftCardCreditExtention(out byte checkResult, out long? giftAmount, out int? giftValidDuration, out DateTime? giftExpirationDate, out DateTime? firstGiftDate, IAsyncResult result);

        /// <summary>
        /// This method checks the posiblity of credit transfer between two cards.
        /// </summary>
        [OperationContract]
        [MethodID(41)]
        Result CheckCreditTransfer(byte[] token, int sourceCardID, int DestinationCardID, long amount, out byte checkResult, out DateTime? transferExpireDate);
        /// <summary>
        /// Shares MethodID 41 with CreditTransfer.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckCreditTransfer(byte[] token, int sourceCardID, int DestinationCardID, long amount, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The checkResult and the suggested expiry date are delivered here.
        /// </summary>
        Result EndCheckCreditTransfer(out byte checkResult, out DateTime? transferExpireDate, IAsyncResult result);
        #endregion

        #region Transaction
        /// <summary>
        /// This method revokes last card refund.
        /// </summary>
        /// <param name="state">If the state be true the refund be there is cancel else the refund revoked.</param>
        [OperationContract]
        [MethodID(44)]
        Result RevokeRefund(byte[] token, int transactionID, out byte state);
        /// <summary>
        /// Only the transactionID is sent. The state comes back as a byte out value.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRevokeRefund(byte[] token, int transactionID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The state is delivered here.
        /// </summary>
        Result EndRevokeRefund(out byte state, IAsyncResult result);

        /// <summary>
        /// This method revokes last card credit transfer.
        /// </summary>
        /// <param name="token">Current user's token.</param>
        /// <param name="transactionID">ID of transaction.</param>
        [OperationContract]
        [MethodID(45)]
        Result RevokeCreditTransfer(byte[] token, int transactionID);
        /// <summary>
        /// Async form of RevokeCreditTransfer.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRevokeCreditTransfer(byte[] token, int transactionID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndRevokeCreditTransfer(IAsyncResult result);

        /// <summary>
        /// This method revokes last card credit extention.
        /// </summary>
        [OperationContract]
        [MethodID(46)]
        Result RevokeCreditExtention(byte[] token, int transactionID);
        /// <summary>
        /// Async form of RevokeCreditExtention.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRevokeCreditExtention(byte[] token, int transactionID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndRevokeCreditExtention(IAsyncResult result);

        /// <summary>
        /// Takes a transaction id, which can be obtained from GetLastItemTransaction.
        /// </summary>
        [OperationContract]
        [MethodID(61)]
        Result RevokeItemTransaction(byte[] token, int tansactionID);
        /// <summary>
        /// Async form of RevokeItemTransaction.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRevokeItemTransaction(byte[] token, int tansactionID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndRevokeItemTransaction(IAsyncResult result);

        /// <summary>
        /// Every out value is nullable, so a card with no item transaction can be reported as all
        /// nulls.
        /// </summary>
        [OperationContract]
        [MethodID(62)]
        Result GetLastItemTransaction(byte[] token, int cardID, out DateTime? transactionDateTime, out int? transactionID, out string itemName, out long? amount);
        /// <summary>
        /// Async form of GetLastItemTransaction.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLastItemTransaction(byte[] token, int cardID, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The outs come in the same order as the sync form: date, id, name, amount.
        /// </summary>
        Result EndGetLastItemTransaction(out DateTime? transactionDateTime, out int? transactionID, out string itemName, out long? amount, IAsyncResult result);

        /// <summary>
        /// This method gets card refund transactions informations. If any parameter be null, the condition related to it does not check.
        /// </summary>
        [OperationContract]
        [MethodID(47)]
        Result GetRefundTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<RefundTransaction> refundTransactions);
        /// <summary>
        /// Takes the eight filters of GetRefundTransaction. Nulls disable them.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetRefundTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The refund transactions are returned here.
        /// </summary>
        Result EndGetRefundTransaction(out List<RefundTransaction> refundTransactions, IAsyncResult result);

        /// <summary>
        /// This method gets card CreditTransfer transactions informations. If any parameter be null, the condition related to it does not check.
        /// </summary>
        [OperationContract]
        [MethodID(48)]
        Result GetTransferTransaction(byte[] token, int? sourceCardID, int? destinationCardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<CreditTransferTransaction> creditTransferTransactions);
        /// <summary>
        /// Takes the nine filters, in the same order as the sync form.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetTransferTransaction(byte[] token, int? sourceCardID, int? destinationCardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The transfer transactions are returned here.
        /// </summary>
        Result EndGetTransferTransaction(out List<CreditTransferTransaction> creditTransferTransactions, IAsyncResult result);

        /// <summary>
        /// This method gets card credit extention transactions informations. If any parameter be null, the condition related to it does not check.
        /// </summary>
        [OperationContract]
        [MethodID(49)]
        Result GetChargeTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<ChargeTransaction> chargeTransactions);
        /// <summary>
        /// Takes the eight filters of GetChargeTransaction.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetChargeTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The charge transactions are returned here.
        /// </summary>
        Result EndGetChargeTransaction(out List<ChargeTransaction> chargeTransactions, IAsyncResult result);

        /// <summary>
        /// Takes no token and has no MethodID. readerID is nullable.
        /// </summary>
        [OperationContract]
        Result SetCallBack(int? readerID, string address);
        /// <summary>
        /// Async form of SetCallBack.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetCallBack(int? readerID, string address, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndSetCallBack(IAsyncResult result);
        #endregion

        #region Log
        /// <summary>
        /// This method gets system logs.
        /// </summary>
        [OperationContract]
        [MethodID(59)]
        Result GetLogs(byte[] token, int? userID, int? actionID, int? entityID, DateTime? fromDateTime, DateTime? toDateTime, out List<Log> logs);
        /// <summary>
        /// Takes the five optional filters of GetLogs.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetLogs(byte[] token, int? userID, int? actionID, int? entityID, DateTime? fromDateTime, DateTime? toDateTime, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The logs are returned here.
        /// </summary>
        Result EndGetLogs(out List<Log> logs, IAsyncResult result);

        /// <summary>
        /// This method updates check in of user using program.
        /// </summary>
        [OperationContract]
        Result UpdateUserCheckIn(byte[] token);
        /// <summary>
        /// Has no MethodID. Only the token is sent.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUpdateUserCheckIn(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndUpdateUserCheckIn(IAsyncResult result);
        #endregion

        #region New Reports

        /// <summary>
        /// This method returns card transaction detailed report for each card specified transaction type)
        /// </summary>
        /// <param name="cardID">if is set 0, for each card in system is done this report.</param>
        [OperationContract]
        [MethodID(63)]
        Result GetCardTransactionReport(byte[] token, int cardID, DateTime? formDate, DateTime? toDate, CardTransactionType? transactionType, out List<CardTransactionDenotativeReport> cardTransactions);
        /// <summary>
        /// A cardID of 0 runs the report across all cards, according to the sync doc.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCardTransactionReport(byte[] token, int cardID, DateTime? formDate, DateTime? toDate, CardTransactionType? transactionType, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The report rows are delivered here.
        /// </summary>
        Result EndGetCardTransactionReport(out List<CardTransactionDenotativeReport> cardTransactions, IAsyncResult result);


        /// <summary>
        /// Shares MethodID 63 with GetCardTransactionReport. Both cardID and itemID are required
        /// ints.
        /// </summary>
        [OperationContract]
        [MethodID(63)]
        Result GetCardTransactionDetailedReport(byte[] token, int cardID, int itemID, DateTime? formDate, DateTime? toDate, out List<CardTransactionDetailedDenotativeReport> cardTransactions);
        /// <summary>
        /// Async form of GetCardTransactionDetailedReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCardTransactionDetailedReport(byte[] token, int cardID, int itemID, DateTime? formDate, DateTime? toDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The detailed rows are delivered here.
        /// </summary>
        Result EndGetCardTransactionDetailedReport(out List<CardTransactionDetailedDenotativeReport> cardTransactions, IAsyncResult result);


        /// <summary>
        /// The out list is named cardTransactions here and in the End method, as in the service's
        /// contract: WCF binds the reply part by that name.
        /// </summary>
        [OperationContract]
        [MethodID(64)]
        Result GetUserTransactionReport(byte[] token, int userID, DateTime? formDate, DateTime? toDate, UserTransactionType? transactionType, out List<UserTransactionDenotativeReport> cardTransactions);
        /// <summary>
        /// Async form of GetUserTransactionReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetUserTransactionReport(byte[] token, int userID, DateTime? formDate, DateTime? toDate, UserTransactionType? transactionType, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The user report rows are delivered here.
        /// </summary>
        Result EndGetUserTransactionReport(out List<UserTransactionDenotativeReport> cardTransactions, IAsyncResult result);

        /// <summary>
        /// The itemID is required.
        /// </summary>
        [OperationContract]
        [MethodID(65)]
        Result GetItemTransactionReport(byte[] token, int itemID, DateTime? formDate, DateTime? toDate, out List<ItemTransactionDenotativeReport> itemTransactions);
        /// <summary>
        /// Async form of GetItemTransactionReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetItemTransactionReport(byte[] token, int itemID, DateTime? formDate, DateTime? toDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The item report rows are delivered here.
        /// </summary>
        Result EndGetItemTransactionReport(out List<ItemTransactionDenotativeReport> itemTransactions, IAsyncResult result);


        /// <summary>
        /// Shares MethodID 65 with GetItemTransactionReport but returns detailed rows.
        /// </summary>
        [OperationContract]
        [MethodID(65)]
        Result GetItemTransactionDetailedReport(byte[] token, int itemID, DateTime? formDate, DateTime? toDate, out List<ItemTransactionDetailedDenotativeReport> itemTransactions);
        /// <summary>
        /// Async form of GetItemTransactionDetailedReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetItemTransactionDetailedReport(byte[] token, int itemID, DateTime? formDate, DateTime? toDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The detailed item rows are delivered here.
        /// </summary>
        Result EndGetItemTransactionDetailedReport(out List<ItemTransactionDetailedDenotativeReport> itemTransactions, IAsyncResult result);

        /// <summary>
        /// This method returns card transaction aggregate report (get summery of all cards transactions with specified transaction type)
        /// </summary>
        /// <param name="groupID">Optional!</param>
        [OperationContract]
        [MethodID(66)]
        Result GetCardTransactionAggregateReport(byte[] token, int? groupID, DateTime? formDate, DateTime? toDate, CardTransactionType? transactionType, out List<CardTransactionAggregateReport> cardTransactionAggregates);
        /// <summary>
        /// The groupID is nullable and optional.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetCardTransactionAggregateReport(byte[] token, int? groupID, DateTime? formDate, DateTime? toDate, CardTransactionType? transactionType, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The aggregate rows are delivered here.
        /// </summary>
        Result EndGetCardTransactionAggregateReport(out List<CardTransactionAggregateReport> cardTransactionAggregates, IAsyncResult result);

        /// <summary>
        /// Takes no user or group filter. Only the date range and type are passed.
        /// </summary>
        [OperationContract]
        [MethodID(67)]
        Result GetUserTransactionAggregateReport(byte[] token, DateTime? formDate, DateTime? toDate, UserTransactionType? transactionType, out List<UserTransactionAggregateReport> userTransactions);
        /// <summary>
        /// Async form of GetUserTransactionAggregateReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetUserTransactionAggregateReport(byte[] token, DateTime? formDate, DateTime? toDate, UserTransactionType? transactionType, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The aggregate rows are delivered here.
        /// </summary>
        Result EndGetUserTransactionAggregateReport(out List<UserTransactionAggregateReport> userTransactions, IAsyncResult result);

        /// <summary>
        /// The groupID is nullable.
        /// </summary>
        [OperationContract]
        [MethodID(68)]
        Result GetItemTransactionAggregateReport(byte[] token, int? groupID, DateTime? formDate, DateTime? toDate, out List<ItemTransactionAggregateReport> itemTransactions);
        /// <summary>
        /// Async form of GetItemTransactionAggregateReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetItemTransactionAggregateReport(byte[] token, int? groupID, DateTime? formDate, DateTime? toDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The aggregate rows are delivered here.
        /// </summary>
        Result EndGetItemTransactionAggregateReport(out List<ItemTransactionAggregateReport> itemTransactions, IAsyncResult result);

        #endregion

        #region Group Discount
        /// <summary>
        /// This method gets the list of group discounts.
        /// </summary>
        [OperationContract]
        [MethodID(69)]
        Result GetGroupDiscounts(byte[] token, out List<GroupDiscount> groupDiscount);
        /// <summary>
        /// Async form of GetGroupDiscounts.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetGroupDiscounts(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The discount list is delivered here.
        /// </summary>
        Result EndGetGroupDiscounts(out List<GroupDiscount> groupDiscount, IAsyncResult result);

        /// <summary>
        /// This method sets the group discounts.
        /// </summary>
        [OperationContract]
        [MethodID(70)]
        Result SetGroupDiscount(byte[] token, List<GroupDiscount> groupDiscounts);
        /// <summary>
        /// The whole list is sent in one call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetGroupDiscount(byte[] token, List<GroupDiscount> groupDiscounts, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndSetGroupDiscount(IAsyncResult result);
        #endregion

        #region Remote Chargeing
        /// <summary>
        /// This method prints a charge transaction on a specified printer.
        /// </summary>
        [OperationContract]
        [MethodID(71)]
        Result ChargeTransactionPrint(byte[] token, int printerID, int cardID, long chargeAmount, long? giftChargeAmount);
        /// <summary>
        /// The giftChargeAmount is nullable, while the charge amount is required.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginChargeTransactionPrint(byte[] token, int printerID, int cardID, long chargeAmount, long? giftChargeAmount, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndChargeTransactionPrint(IAsyncResult result);

        /// <summary>
        /// This method prints a transfer transaction on a specified printer.
        /// </summary>
        [OperationContract]
        [MethodID(72)]
        Result TransferTransactionPrint(byte[] token, int printerID, int formCardID, int toCardID, long trasferAmount);
        /// <summary>
        /// The argument order matches TransferTransactionPrint: printer, from card, to card,
        /// amount.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginTransferTransactionPrint(byte[] token, int printerID, int formCardID, int toCardID, long trasferAmount, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndTransferTransactionPrint(IAsyncResult result);

        #endregion

        #region Check activation

        /// <summary>
        /// This method checks for the abilities and limitations. 
        /// </summary>
        [OperationContract]
        Result CheckActivation(out bool[] abilities, out Dictionary<string, uint> limitations);
        /// <summary>
        /// Takes no token and has no MethodID, so it can be called before Login.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckActivation(AsyncCallback callback, object asyncState);
        /// <summary>
        /// Abilities come back as a bool array and limitations as name-to-uint pairs.
        /// </summary>
        Result EndCheckActivation(out bool[] abilities, out Dictionary<string, uint> limitations, IAsyncResult result);

        #endregion

        #region Buffet

        /// <summary>
        /// This method gets buffet items
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetItems(byte[] token, string name, out List<BuffetItem> buffetItems);
        /// <summary>
        /// The buffet operations all carry MethodID 906.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBuffetItems(byte[] token, string name, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The buffet items are delivered here.
        /// </summary>
        Result EndGetBuffetItems(out List<BuffetItem> buffetItems, IAsyncResult result);

        /// <summary>
        /// This method adds a new buffet item.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result AddBuffetItem(byte[] token, BuffetItem buffetItem);
        /// <summary>
        /// Unlike the other Add operations, no new id is returned.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddBuffetItem(byte[] token, BuffetItem buffetItem, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndAddBuffetItem(IAsyncResult result);

        /// <summary>
        /// This method edits buffet item.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result EditBuffetItem(byte[] token, ref BuffetItem buffetItem, BuffetItem originalBuffetItem);
        /// <summary>
        /// The edited buffet item is ref. The original is input only.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditBuffetItem(byte[] token, ref BuffetItem buffetItem, BuffetItem originalBuffetItem, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The caller's buffet item is replaced by the returned copy.
        /// </summary>
        Result EndEditBuffetItem(ref BuffetItem buffetItem, IAsyncResult result);

        /// <summary>
        /// This method deletes buffet item.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result DeleteBuffetItem(byte[] token, int id);
        /// <summary>
        /// Deletes by id alone, not by a ref object.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDeleteBuffetItem(byte[] token, int id, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndDeleteBuffetItem(IAsyncResult result);

        /// <summary>
        /// The factor and its detail lines are sent together in one call.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result InsertBuffetPurchaseTransaction(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList);
        /// <summary>
        /// Async form of InsertBuffetPurchaseTransaction.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginInsertBuffetPurchaseTransaction(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndInsertBuffetPurchaseTransaction(IAsyncResult result);

        /// <summary>
        /// Both the factor and the edited detail list are ref and are returned. The original factor
        /// is input only.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result EditBuffetPurchaseTransaction(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor,
            ref List<BuffetPurchaseDetail> editedPurchaseDetailsList,
            BuffetPurchaseFactor originalBuffetPurchaseTransaction);
        /// <summary>
        /// The ref arguments are in the same order as in the sync form.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginEditBuffetPurchaseTransaction(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor,
                ref List<BuffetPurchaseDetail> editedPurchaseDetailsList,
                 BuffetPurchaseFactor originalBuffetPurchaseTransaction, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Both ref arguments are refreshed from the reply.
        /// </summary>
        Result EndEditBuffetPurchaseTransaction(ref BuffetPurchaseFactor buffetPurchaseFactor,
                ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, IAsyncResult result);

        /// <summary>
        /// Takes optional name, card and date filters.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetPurchaseTransactions(byte[] token, string customerFirstName, string customerLastName, int? cardId, 
                                             DateTime? fromDateTime, DateTime? toDateTime, out List<BuffetPurchaseFactor> purchaseTransactionList);
        /// <summary>
        /// Async form of GetBuffetPurchaseTransactions.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBuffetPurchaseTransactions(byte[] token, string customerFirstName, string customerLastName, int? cardId, DateTime? fromDateTime, DateTime? toDateTime, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The factors are returned here without their details. GetPurchaseTransactionDetailsList
        /// loads the details.
        /// </summary>
        Result EndGetBuffetPurchaseTransactions(out List<BuffetPurchaseFactor> purchaseTransactionList, IAsyncResult result);

        /// <summary>
        /// The id is a factor id.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetPurchaseTransactionDetailsList(byte[] token, int id, out List<BuffetPurchaseDetail> purchaseDetailsList);
        /// <summary>
        /// Async form of GetPurchaseTransactionDetailsList.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetPurchaseTransactionDetailsList(byte[] token, int id, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The detail lines are delivered here.
        /// </summary>
        Result EndGetPurchaseTransactionDetailsList(out List<BuffetPurchaseDetail> purchaseDetailsList, IAsyncResult result);

        /// <summary>
        /// Deletes by factor id.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result DeletePurchaseTransaction(byte[] token, int id);
        /// <summary>
        /// Async form of DeletePurchaseTransaction.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDeletePurchaseTransaction(byte[] token, int id, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndDeletePurchaseTransaction(IAsyncResult result);

        /// <summary>
        /// Returns one factor plus its details in a single call, looked up by card serial number.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetPurchaseTransactionsBySerialNumber(byte[] token, string serialNumber, out BuffetPurchaseFactor buffetPurchaseFactor,
                                            out List<BuffetPurchaseDetail> buffetPurchaseDetailsList);       
        /// <summary>
        /// Async form of GetBuffetPurchaseTransactionsBySerialNumber.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBuffetPurchaseTransactionsBySerialNumber(byte[] token, string serialNumber, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The factor comes first, then its details, as in the sync form.
        /// </summary>
        Result EndGetBuffetPurchaseTransactionsBySerialNumber(out BuffetPurchaseFactor buffetPurchaseFactor,
                                        out List<BuffetPurchaseDetail> buffetPurchaseDetailsList, IAsyncResult result);

        /// <summary>
        /// The customerId is nullable, while the card and printer are required.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result BuffetPurchaseTransactionPrint(byte[] token, int cardId, int printerId, int? customerId);
        /// <summary>
        /// Async form of BuffetPurchaseTransactionPrint.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginBuffetPurchaseTransactionPrint(byte[] token, int cardId, int printerId, int? customerId, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndBuffetPurchaseTransactionPrint(IAsyncResult result);

        /// <summary>
        /// This method returns buffet item transaction report
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetItemTransactionReport(byte[] token, DateTime? formDate, DateTime? toDate, 
                                                out List<ItemTransactionDenotativeReport> itemTransactions);
        /// <summary>
        /// Reuses the item report row type, ItemTransactionDenotativeReport.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetBuffetItemTransactionReport(byte[] token, DateTime? formDate, DateTime? toDate, AsyncCallback callback, object asyncState);
        /// <summary>
        /// The buffet report rows are delivered here.
        /// </summary>
        Result EndGetBuffetItemTransactionReport(out List<ItemTransactionDenotativeReport> itemTransactions, IAsyncResult result);


        /// <summary>
        ///check Buffet License
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result CheckBuffetLicense(byte[] token);
        /// <summary>
        /// Uses MethodID 1, unlike the other buffet operations, which use 906.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCheckBuffetLicense(byte[] token, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Returns only the Result.
        /// </summary>
        Result EndCheckBuffetLicense(IAsyncResult result);

        #endregion
    }
}
