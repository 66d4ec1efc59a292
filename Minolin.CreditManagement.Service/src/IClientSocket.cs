// The server-side form of 039's IClientSocket: the same contract name, namespace, operations and
// MethodIDs, with only the synchronous operations (the Begin/End pairs are the client's shape of
// the same operations). ClientSocketService implements this one.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.Service
{
    /// <summary>
    /// WCF takes the contract name and namespace from this attribute and builds each default
    /// operation action from them plus the method name, so changing either value, renaming a method
    /// or renaming a parameter (parameter names become message element names) changes the wire
    /// format that callers must match. Every operation returns a Result; any other output travels
    /// back through out or ref parameters in the reply message.
    /// </summary>
    [ServiceContract(Name = "IClientSocket", Namespace = "http://www.vendor.example/creditManagement/client")]
    public interface IClientSocket
    {
        #region Authenticate
        /// <summary>
        /// Login and the two operations CheckActivation and SetCallBack are the only ones without a
        /// token; every other operation takes the byte-array token as its first argument. The
        /// password is sent as bytes, and token and user come back as out values.
        /// </summary>
        [OperationContract]
        Result Login(string userName, byte[] password, out byte[] token, out User user);
        /// <summary>
        /// Login, Logout, GetDeviceCategories, GetDeviceTypes, GetAccesses, SetCallBack,
        /// UpdateUserCheckIn and CheckActivation carry no MethodID attribute; every other operation
        /// here has one.
        /// </summary>
        [OperationContract]
        Result Logout(byte[] token);
        #endregion
        #region Gate
        /// <summary>
        /// Both dates are nullable, so either can be sent as null. The list exists only in the
        /// reply as an out value.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result GetIncompleteTraffic(byte[] token, DateTime? fromDate, DateTime? toDate, out List<IncompleteTrafficDataModel> incompleteTrafficList);
        #endregion
        #region Gate
        /// <summary>
        /// This sits in a second region also named Gate and, like GetIncompleteTraffic, carries
        /// MethodID 1. relayIndex is a byte here, so a caller's value must fit 0 to 255, although
        /// AddRelayDetail hands back its relayIndex as an int.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result RegisterExitTransaction(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime);
        #endregion
        #region RelayDetails
        [OperationContract]
        [MethodID(1)]
        Result GetAllRelayDetails(byte[] token, out List<RelayDetailsDataModel> relayDetailsList);
        /// <summary>
        /// A single relay id still yields a list through the out parameter, so callers read the
        /// list even when they expect one record.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result GetRelayDetailsById(byte[] token, int relayId, out List<RelayDetailsDataModel> relayDetailsList);
        /// <summary>
        /// AddRelayDetail and EditRelayDetail carry MethodID 3, the same value EditItem uses.
        /// </summary>
        [OperationContract]
        [MethodID(3)]
        Result AddRelayDetail(byte[] token, RelayDetailsDataModel relayDetail, out int relayIndex);
        /// <summary>
        /// The edited record is passed by ref, so WCF sends it in the request and replaces the
        /// caller's copy with the reply's value; the original record travels alongside as a
        /// separate plain argument. EditItem, EditDevice, EditAccessTemplate, EditUser, EditCard,
        /// EditGroup, EditCustomer, EditBuffetItem and EditBuffetPurchaseTransaction follow the
        /// same pairing.
        /// </summary>
        [OperationContract]
        [MethodID(3)]
        Result EditRelayDetail(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail);
        #endregion
        #region ItemCards
        [OperationContract]
        [MethodID(1)]
        Result GetAllItemCards(byte[] token, out List<ItemCardsDataModel> itemCardsList);
        [OperationContract]
        [MethodID(1)]
        Result GetItemCardsByRelayId(byte[] token, int relayId, out List<ItemCardsDataModel> itemCardsList);
        /// <summary>
        /// Filters by device type id and returns RelayInfoDataModel rather than item cards,
        /// although it sits in the ItemCards region.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result GetRelayInfoByDeviceType(byte[] token, int deviceTypeId, out List<RelayInfoDataModel> relayInfoList);
        [OperationContract]
        [MethodID(1)]
        Result GetItemCardsByItemId(byte[] token, int itemId, out List<ItemCardsDataModel> itemCardsList);
        #endregion
        #region Driver
        /// <summary>
        /// Every filter is either a string or nullable, so each can be sent as null; amounts are
        /// long and durations are TimeSpan.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result GetItems(byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status, out List<Item> items);
        /// <summary>
        /// The item and its card list are sent together in one call, and the new item's ID comes
        /// back as an out value.
        /// </summary>
        [OperationContract]
        [MethodID(2)]
        Result AddItem(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, out int itemID);
        /// <summary>
        /// Both the item and its card list are ref, so both may be replaced from the reply; each
        /// has its original sent beside it.
        /// </summary>
        [OperationContract]
        [MethodID(3)]
        Result EditItem(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList);
        /// <summary>
        /// The item is passed by ref rather than by ID, so the reply can overwrite the caller's
        /// object. RemoveDevice, RemoveAccessTemplate, RemoveUser, RemoveCard, RemoveGroup and
        /// RemoveCustomer take their record the same way, while DeleteBuffetItem and
        /// DeletePurchaseTransaction take an int id.
        /// </summary>
        [OperationContract]
        [MethodID(4)]
        Result RemoveItem(byte[] token, ref Item item);
        [OperationContract]
        [MethodID(5)]
        Result ItemChangeStatus(byte[] token, int itemID, bool status);
        /// <summary>
        /// One groupID applies to the whole ID list; it is nullable, so null can be sent.
        /// SetCardsGroup has the same shape for cards.
        /// </summary>
        [OperationContract]
        [MethodID(6)]
        Result SetItemsGroup(byte[] token, List<int> itemIDs, int? groupID);
        #endregion
        #region Device
        /// <summary>
        /// categoryID is a byte? here and in GetDeviceTypes, while typeID is an int?, so the two
        /// filters have different ranges.
        /// </summary>
        [OperationContract]
        [MethodID(7)]
        Result GetDevices(byte[] token, string name, byte? categoryID, int? typeID, string ip, bool? isLocalDevice, out List<Device> devices);
        /// <summary>
        /// Like AddItem, the device and its child list go in one call and the new ID is returned as
        /// an out value.
        /// </summary>
        [OperationContract]
        [MethodID(8)]
        Result AddDevice(byte[] token, Device device, List<RelayDetailsDataModel> relayDetailsList, out int deviceID);
        [OperationContract]
        [MethodID(9)]
        Result EditDevice(byte[] token, ref Device device, Device originalDevice, ref List<RelayDetailsDataModel> relayDetailsList, List<RelayDetailsDataModel> originalRelayDetailsList);
        [OperationContract]
        [MethodID(10)]
        Result RemoveDevice(byte[] token, ref Device device);
        /// <summary>
        /// MethodID values are not in declaration order; this one is 51 while its neighbours run 7
        /// to 10.
        /// </summary>
        [OperationContract]
        [MethodID(51)]
        Result GetDeviceItems(byte[] token, int deviceID, out List<Item> items);
        [OperationContract]
        Result GetDeviceCategories(byte[] token, out List<DeviceCategory> deviceCategories);
        [OperationContract]
        Result GetDeviceTypes(byte[] token, byte? categoryID, out List<DeviceType> deviceTypes);
        [OperationContract]
        Result GetAccesses(byte[] token, out List<Access> accesses);
        #endregion
        #region AccessTemplate
        /// <summary>
        /// The four access template operations carry MethodID 11 to 14, one value each.
        /// </summary>
        [OperationContract]
        [MethodID(11)]
        Result GetAccessTemplates(byte[] token, out List<AccessTemplate> accessTemplates);
        [OperationContract]
        [MethodID(12)]
        Result AddAccessTemplate(byte[] token, AccessTemplate accessTemplate, out int accessTemplateID);
        [OperationContract]
        [MethodID(13)]
        Result EditAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, AccessTemplate originalAccessTemplate);
        [OperationContract]
        [MethodID(14)]
        Result RemoveAccessTemplate(byte[] token, ref AccessTemplate accessTemplate);
        #endregion
        #region User
        /// <summary>
        /// accessTemplateID ties the user filter to the IDs that GetAccessTemplates and
        /// AddAccessTemplate hand out.
        /// </summary>
        [OperationContract]
        [MethodID(15)]
        Result GetUsers(byte[] token, string firstName, string lastName, string userName, int? accessTemplateID, bool? status, out List<User> users);
        [OperationContract]
        [MethodID(16)]
        Result AddUser(byte[] token, User user, out int userID);
        [OperationContract]
        [MethodID(17)]
        Result EditUser(byte[] token, ref User user, User originalUser);
        [OperationContract]
        [MethodID(18)]
        Result RemoveUser(byte[] token, ref User user);
        [OperationContract]
        [MethodID(19)]
        Result UserChangeStatus(byte[] token, int userID, bool status);
        /// <summary>
        /// Old and new passwords are byte arrays, as in Login, and no user ID is passed, unlike
        /// UserResetPassword, which takes only a user ID.
        /// </summary>
        [OperationContract]
        [MethodID(53)]
        Result UserChangePassword(byte[] token, byte[] oldPassword, byte[] newPassword);
        [OperationContract]
        [MethodID(54)]
        Result UserResetPassword(byte[] token, int userID);
        /// <summary>
        /// The settlement date is nullable, so the reply can carry null for it alongside a long
        /// remaining amount.
        /// </summary>
        [OperationContract]
        [MethodID(58)]
        Result GetUserLastSettlement(byte[] token, int userID, out DateTime? dateTime, out long remainingAmount);
        [OperationContract]
        [MethodID(20)]
        Result GetCashAmount(byte[] token, int userID, DateTime dateTime, out long amount);
        [OperationContract]
        [MethodID(21)]
        Result SetSettlement(byte[] token, int userID, long amount, DateTime dateTime);
        /// <summary>
        /// Revoking takes only the user ID, with no settlement or transaction ID.
        /// </summary>
        [OperationContract]
        [MethodID(22)]
        Result RevokeSettlement(byte[] token, int userID);
        #endregion
        #region Report
        /// <summary>
        /// conditions is a list of object, so WCF's serializer must know each element's runtime
        /// type (a primitive or a declared known type) or the call fails while serializing. The
        /// operation returns only a Result.
        /// </summary>
        [OperationContract]
        [MethodID(23)]
        Result LoadReport(byte[] token, int reportID, List<object> conditions);
        #endregion
        #region Card
        [OperationContract]
        [MethodID(24)]
        Result GetCards(byte[] token, int? cardID, string serialNumber, int? groupID, bool? status, bool? isAssigned, out List<Card> cards);
        [OperationContract]
        [MethodID(25)]
        Result AddCard(byte[] token, Card card, out int cardID);
        [OperationContract]
        [MethodID(26)]
        Result EditCard(byte[] token, ref Card card, Card originalCard);
        [OperationContract]
        [MethodID(27)]
        Result RemoveCard(byte[] token, ref Card card);
        [OperationContract]
        [MethodID(28)]
        Result CardChangeStatus(byte[] token, int cardID, bool status);
        [OperationContract]
        [MethodID(29)]
        Result SetCardsGroup(byte[] token, List<int> cardIDs, int? groupID);
        #endregion
        #region Group
        [OperationContract]
        [MethodID(30)]
        Result GetGroups(byte[] token, out List<Group> groups);
        [OperationContract]
        [MethodID(31)]
        Result AddGroup(byte[] token, Group group, out int groupID);
        [OperationContract]
        [MethodID(32)]
        Result EditGroup(byte[] token, ref Group group, Group originalGroup);
        [OperationContract]
        [MethodID(33)]
        Result RemoveGroup(byte[] token, ref Group group);
        [OperationContract]
        [MethodID(55)]
        Result GetGroupCards(byte[] token, int groupID, out List<Card> cards);
        [OperationContract]
        [MethodID(56)]
        Result GetGroupItems(byte[] token, int groupID, out List<Item> items);
        #endregion
        #region Customer
        /// <summary>
        /// Two lists come back together, customers and their cards. GetCustomerWithCardId carries
        /// the same MethodID 34.
        /// </summary>
        [OperationContract]
        [MethodID(34)]
        Result GetCustomers(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, bool? status, out List<Customer> customers, out List<Card> customerCardsList);
        [OperationContract]
        [MethodID(34)]
        Result GetCustomerWithCardId(byte[] token, int cardId, out Customer customer);
        [OperationContract]
        [MethodID(35)]
        Result AddCustomer(byte[] token, Customer customer, out int customerID);
        [OperationContract]
        [MethodID(36)]
        Result EditCustomer(byte[] token, ref Customer customer, Customer originalCustomer);
        [OperationContract]
        [MethodID(37)]
        Result RemoveCustomer(byte[] token, ref Customer customer);
        /// <summary>
        /// Besides the status, isDeactiveCard is a separate flag sent with the same call.
        /// </summary>
        [OperationContract]
        [MethodID(57)]
        Result CustomerChangeStatus(byte[] token, int customerID, bool status, bool isDeactiveCard);
        /// <summary>
        /// The outcome detail comes back as a ChangeCardResult out value beside the Result.
        /// </summary>
        [OperationContract]
        [MethodID(60)]
        Result CustomerChangeCard(byte[] token, int customerID, int cardID, out ChangeCardResult changeCardResult);
        #endregion
        #region Settings
        /// <summary>
        /// GetSettings and SetSettings exchange one whole Setting object, with MethodID 38 and 39.
        /// </summary>
        [OperationContract]
        [MethodID(38)]
        Result GetSettings(byte[] token, out Setting setting);
        [OperationContract]
        [MethodID(39)]
        Result SetSettings(byte[] token, Setting setting);
        #endregion
        #region CreditManagement
        /// <summary>
        /// Money amounts are long throughout the credit operations, as in the transaction filters
        /// below.
        /// </summary>
        [OperationContract]
        [MethodID(40)]
        Result RefundCard(byte[] token, int cardID, long amount);
        [OperationContract]
        [MethodID(41)]
        Result CreditTransfer(byte[] token, int sourceCardID, int destinationCardID, long amount, DateTime? transferExpireDate);
        [OperationContract]
        [MethodID(42)]
        Result CardValidityExtention(byte[] token, int cardID, DateTime dateTime, out CardCreditData newCreditData);
        /// <summary>
        /// Credit and gift each have an amount, a valid duration, an expiration date and a first
        /// date; only amount is required, the rest are nullable.
        /// </summary>
        [OperationContract]
        [MethodID(43)]
        Result CardCreditExtention(byte[] token, int cardID, long amount, long? giftAmount, int? creditValidDuration, int? giftValidDuration, DateTime? creditExpirationDate, DateTime? giftExpirationDate, DateTime? firstCreditDate, DateTime? firstGiftDate, out CardCreditData newCreditData);
        /// <summary>
        /// Shares MethodID 43 with CardCreditExtention and CheckGiftCardCreditExtention. Its out
        /// values validDuration, creditExpirationDate and firstCreditDate have the same types as
        /// CardCreditExtention's credit inputs, and checkResult is a byte.
        /// </summary>
        [OperationContract]
        [MethodID(43)]
        Result CheckCardCreditExtention(byte[] token, int cardID, long amount, out byte checkResult, out int? validDuration, out DateTime? creditExpirationDate, out DateTime? firstCreditDate, out CardCreditData newCreditData);
        [OperationContract]
        [MethodID(43)]
        Result CheckGiftCardCreditExtention(byte[] token, int cardID, long creditAmount, out byte checkResult, out long? giftAmount, out int? giftValidDuration, out DateTime? giftExpirationDate, out DateTime? firstGiftDate);
        /// <summary>
        /// Shares MethodID 41 with CreditTransfer, and its out transferExpireDate has the same
        /// DateTime? type as CreditTransfer's last argument.
        /// </summary>
        [OperationContract]
        [MethodID(41)]
        Result CheckCreditTransfer(byte[] token, int sourceCardID, int DestinationCardID, long amount, out byte checkResult, out DateTime? transferExpireDate);
        #endregion
        #region Transaction
        /// <summary>
        /// Only RevokeRefund returns an extra byte state; the other revoke operations return just a
        /// Result.
        /// </summary>
        [OperationContract]
        [MethodID(44)]
        Result RevokeRefund(byte[] token, int transactionID, out byte state);
        [OperationContract]
        [MethodID(45)]
        Result RevokeCreditTransfer(byte[] token, int transactionID);
        [OperationContract]
        [MethodID(46)]
        Result RevokeCreditExtention(byte[] token, int transactionID);
        [OperationContract]
        [MethodID(61)]
        Result RevokeItemTransaction(byte[] token, int tansactionID);
        /// <summary>
        /// Every out value is nullable, so the reply can carry nulls in all four.
        /// </summary>
        [OperationContract]
        [MethodID(62)]
        Result GetLastItemTransaction(byte[] token, int cardID, out DateTime? transactionDateTime, out int? transactionID, out string itemName, out long? amount);
        [OperationContract]
        [MethodID(47)]
        Result GetRefundTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<RefundTransaction> refundTransactions);
        [OperationContract]
        [MethodID(48)]
        Result GetTransferTransaction(byte[] token, int? sourceCardID, int? destinationCardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<CreditTransferTransaction> creditTransferTransactions);
        [OperationContract]
        [MethodID(49)]
        Result GetChargeTransaction(byte[] token, int? cardID, DateTime? fromDateTime, DateTime? toDateTime, long? fromAmount, long? toAmount, string customerFullName, string userFullName, out List<ChargeTransaction> chargeTransactions);
        /// <summary>
        /// Takes no token; readerID is nullable and address is a plain string.
        /// </summary>
        [OperationContract]
        Result SetCallBack(int? readerID, string address);
        #endregion
        #region Log
        [OperationContract]
        [MethodID(59)]
        Result GetLogs(byte[] token, int? userID, int? actionID, int? entityID, DateTime? fromDateTime, DateTime? toDateTime, out List<Log> logs);
        /// <summary>
        /// The token is the only argument.
        /// </summary>
        [OperationContract]
        Result UpdateUserCheckIn(byte[] token);
        #endregion
        #region New Reports
        /// <summary>
        /// The denotative and detailed card reports share MethodID 63, and the two item reports
        /// below share 65.
        /// </summary>
        [OperationContract]
        [MethodID(63)]
        Result GetCardTransactionReport(byte[] token, int cardID, DateTime? formDate, DateTime? toDate, CardTransactionType? transactionType, out List<CardTransactionDenotativeReport> cardTransactions);
        [OperationContract]
        [MethodID(63)]
        Result GetCardTransactionDetailedReport(byte[] token, int cardID, int itemID, DateTime? formDate, DateTime? toDate, out List<CardTransactionDetailedDenotativeReport> cardTransactions);
        [OperationContract]
        [MethodID(64)]
        Result GetUserTransactionReport(byte[] token, int userID, DateTime? formDate, DateTime? toDate, UserTransactionType? transactionType, out List<UserTransactionDenotativeReport> cardTransactions);
        [OperationContract]
        [MethodID(65)]
        Result GetItemTransactionReport(byte[] token, int itemID, DateTime? formDate, DateTime? toDate, out List<ItemTransactionDenotativeReport> itemTransactions);
        [OperationContract]
        [MethodID(65)]
        Result GetItemTransactionDetailedReport(byte[] token, int itemID, DateTime? formDate, DateTime? toDate, out List<ItemTransactionDetailedDenotativeReport> itemTransactions);
        /// <summary>
        /// groupID is nullable here, unlike the single cardID or itemID the per-entity reports
        /// require.
        /// </summary>
        [OperationContract]
        [MethodID(66)]
        Result GetCardTransactionAggregateReport(byte[] token, int? groupID, DateTime? formDate, DateTime? toDate, CardTransactionType? transactionType, out List<CardTransactionAggregateReport> cardTransactionAggregates);
        [OperationContract]
        [MethodID(67)]
        Result GetUserTransactionAggregateReport(byte[] token, DateTime? formDate, DateTime? toDate, UserTransactionType? transactionType, out List<UserTransactionAggregateReport> userTransactions);
        [OperationContract]
        [MethodID(68)]
        Result GetItemTransactionAggregateReport(byte[] token, int? groupID, DateTime? formDate, DateTime? toDate, out List<ItemTransactionAggregateReport> itemTransactions);
        #endregion
        #region Group Discount
        /// <summary>
        /// GetGroupDiscounts and SetGroupDiscount exchange the whole list in one call, with no
        /// per-item operations.
        /// </summary>
        [OperationContract]
        [MethodID(69)]
        Result GetGroupDiscounts(byte[] token, out List<GroupDiscount> groupDiscount);
        [OperationContract]
        [MethodID(70)]
        Result SetGroupDiscount(byte[] token, List<GroupDiscount> groupDiscounts);
        #endregion
        #region Remote Chargeing
        /// <summary>
        /// The gift amount is nullable, while the charge amount is required; both are long.
        /// </summary>
        [OperationContract]
        [MethodID(71)]
        Result ChargeTransactionPrint(byte[] token, int printerID, int cardID, long chargeAmount, long? giftChargeAmount);
        [OperationContract]
        [MethodID(72)]
        Result TransferTransactionPrint(byte[] token, int printerID, int formCardID, int toCardID, long trasferAmount);
        #endregion
        #region Check activation
        /// <summary>
        /// Takes no token and returns an array of flags and a dictionary of uint limits keyed by
        /// string.
        /// </summary>
        [OperationContract]
        Result CheckActivation(out bool[] abilities, out Dictionary<string, uint> limitations);
        #endregion
        #region Buffet
        /// <summary>
        /// Every buffet operation carries MethodID 906 except CheckBuffetLicense, which uses 1.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetItems(byte[] token, string name, out List<BuffetItem> buffetItems);
        /// <summary>
        /// Neither adding a buffet item nor inserting a purchase returns a new ID, unlike AddItem
        /// and the other Add operations.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result AddBuffetItem(byte[] token, BuffetItem buffetItem);
        [OperationContract]
        [MethodID(906)]
        Result EditBuffetItem(byte[] token, ref BuffetItem buffetItem, BuffetItem originalBuffetItem);
        [OperationContract]
        [MethodID(906)]
        Result DeleteBuffetItem(byte[] token, int id);
        [OperationContract]
        [MethodID(906)]
        Result InsertBuffetPurchaseTransaction(byte[] token, BuffetPurchaseFactor buffetPurchaseFactor, List<BuffetPurchaseDetail> purchaseDetailsList);
        /// <summary>
        /// Both the factor and its detail list are ref, so both can be replaced from the reply;
        /// only the factor's original is sent alongside.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result EditBuffetPurchaseTransaction(byte[] token, ref BuffetPurchaseFactor buffetPurchaseFactor, ref List<BuffetPurchaseDetail> editedPurchaseDetailsList, BuffetPurchaseFactor originalBuffetPurchaseTransaction);
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetPurchaseTransactions(byte[] token, string customerFirstName, string customerLastName, int? cardId, DateTime? fromDateTime, DateTime? toDateTime, out List<BuffetPurchaseFactor> purchaseTransactionList);
        [OperationContract]
        [MethodID(906)]
        Result GetPurchaseTransactionDetailsList(byte[] token, int id, out List<BuffetPurchaseDetail> purchaseDetailsList);
        [OperationContract]
        [MethodID(906)]
        Result DeletePurchaseTransaction(byte[] token, int id);
        /// <summary>
        /// One serial number lookup returns the factor and its detail list together as out values.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetPurchaseTransactionsBySerialNumber(byte[] token, string serialNumber, out BuffetPurchaseFactor buffetPurchaseFactor, out List<BuffetPurchaseDetail> buffetPurchaseDetailsList);
        [OperationContract]
        [MethodID(906)]
        Result BuffetPurchaseTransactionPrint(byte[] token, int cardId, int printerId, int? customerId);
        /// <summary>
        /// Reuses ItemTransactionDenotativeReport, the type GetItemTransactionReport returns, but
        /// takes no item ID.
        /// </summary>
        [OperationContract]
        [MethodID(906)]
        Result GetBuffetItemTransactionReport(byte[] token, DateTime? formDate, DateTime? toDate, out List<ItemTransactionDenotativeReport> itemTransactions);
        /// <summary>
        /// Takes only the token and returns a Result with no out value.
        /// </summary>
        [OperationContract]
        [MethodID(1)]
        Result CheckBuffetLicense(byte[] token);
        #endregion
    }
}
