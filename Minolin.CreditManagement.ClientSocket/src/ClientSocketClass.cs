/*
 * Exposes a remote service through WCF over BasicHttpBinding. Each operation can be called three
 * ways: as a blocking call, as an event-based Async call, or as a Begin/End pair, and all three
 * forward to Channel. The Async forms pack their arguments into an object array and pass
 * InvokeAsync four things: a begin delegate that reads that array by position, an end delegate
 * that packs the Result and any outputs into a new array, the matching Completed event, and the
 * caller's userState. The class keeps no fields beyond its events. Every operation after Login
 * takes a byte[] token as its first argument.
 */
using Solmevel.ServiceModel;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Minolin.CreditManagement.ClientSocket
{
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Adds no setup of its own: the address, a fixed true argument and the options all go
        /// straight to the WcfClientBase constructor.
        /// </summary>
        public ClientSocketClass(string address, BindingOptionsClass options)
            : base(address, true, options)
        {
        }
        /// <summary>
        /// LoginAsync reads this event field when it calls InvokeAsync and passes the delegate it
        /// holds at that moment, so only handlers attached before LoginAsync is called are included
        /// for that call; the same holds for every Completed event below.
        /// </summary>
        public event EventHandler<LoginCompletedEventArgs> LoginCompleted;
        /// <summary>
        /// Blocks until the reply arrives, fills token and user from it, and returns the service's
        /// Result unchanged.
        /// </summary>
        public Result Login(string userName, byte[] password, out byte[] token, out User user)
        {
            return Channel.Login(userName, password, out token, out user);
        }
        /// <summary>
        /// Returns without waiting for the reply; the outcome goes to InvokeAsync together with
        /// LoginCompleted, and userState is passed through to it unchanged.
        /// </summary>
        public void LoginAsync(string userName, byte[] password, object userState = null)
        {
            // a is the argument array built at the end of this call, and b and c are the callback
            // and state that BeginLogin receives. The casts read a by position, so index 0 must
            // hold the user name and index 1 the password; swapping the array entries without
            // swapping the casts throws InvalidCastException.
            InvokeAsync<LoginCompletedEventArgs>((a, b, c) => Channel.BeginLogin((string)a[0], (byte[])a[1], b, c),
                n =>
                {
                    // Locals are needed because out arguments must be variables; EndLogin assigns
                    // both before it returns.
                    byte[] token;
                    User user;
                    var r = Channel.EndLogin(out token, out user, n);
                    // The Result sits at index 0, followed by the outputs in the order EndLogin
                    // declares them, so anything that reads this array by index depends on that
                    // order.
                    return new object[] { r, token, user };
                },
                LoginCompleted, userState, new object[] { userName, password });
        }
        /// <summary>
        /// Starts the call and returns at once. callback and asyncState go to the channel
        /// untouched, and the token and user can only be obtained from EndLogin.
        /// </summary>
        public IAsyncResult BeginLogin(string userName, byte[] password, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginLogin(userName, password, callback, asyncState);
        }
        /// <summary>
        /// Needs the IAsyncResult that BeginLogin returned; under the Begin/End pattern it waits
        /// for the call to finish and then fills token and user.
        /// </summary>
        public Result EndLogin(out byte[] token, out User user, IAsyncResult result)
        {
            return Channel.EndLogin(out token, out user, result);
        }
        public event EventHandler<LogoutCompletedEventArgs> LogoutCompleted;
        public Result Logout(byte[] token)
        {
            return Channel.Logout(token);
        }
        /// <summary>
        /// Only the token is sent, so the argument array has one element and the end delegate
        /// returns a one-element array holding just the Result.
        /// </summary>
        public void LogoutAsync(byte[] token, object userState = null)
        {
            InvokeAsync<LogoutCompletedEventArgs>((a, b, c) => Channel.BeginLogout((byte[])a[0], b, c),
                n =>
                {
                    var r = Channel.EndLogout(n);
                    return new object[] { r };
                },
                LogoutCompleted, userState, new object[] { token });
        }
        public IAsyncResult BeginLogout(byte[] token, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginLogout(token, callback, asyncState);
        }
        public Result EndLogout(IAsyncResult result)
        {
            return Channel.EndLogout(result);
        }
        public event EventHandler<GetIncompleteTrafficCompletedEventArgs> GetIncompleteTrafficCompleted;
        /// <summary>
        /// Both bounds are nullable and are forwarded exactly as given, so null reaches the service
        /// as null.
        /// </summary>
        public Result GetIncompleteTraffic(byte[] token, DateTime? fromDate, DateTime? toDate, out List<IncompleteTrafficDataModel> incompleteTrafficList)
        {
            return Channel.GetIncompleteTraffic(token, fromDate, toDate, out incompleteTrafficList);
        }
        public void GetIncompleteTrafficAsync(byte[] token, DateTime? fromDate, DateTime? toDate, object userState = null)
        {
            // The dates are boxed into the array. A null DateTime? boxes as a null reference, and
            // (DateTime?) turns that back into null, so passing fromDate = null and toDate = a
            // date keeps the first open and the second set when the delegate reads them.
            InvokeAsync<GetIncompleteTrafficCompletedEventArgs>((a, b, c) => Channel.BeginGetIncompleteTraffic((byte[])a[0], (DateTime?)a[1], (DateTime?)a[2], b, c),
                n =>
                {
                    // Assigned by EndGetIncompleteTraffic and then placed after the Result in the
                    // returned array.
                    List<IncompleteTrafficDataModel> incompleteTrafficList;
                    var r = Channel.EndGetIncompleteTraffic(out incompleteTrafficList, n);
                    return new object[] { r, incompleteTrafficList };
                },
                GetIncompleteTrafficCompleted, userState, new object[] { token, fromDate, toDate });
        }
        public IAsyncResult BeginGetIncompleteTraffic(byte[] token, DateTime? fromDate, DateTime? toDate, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetIncompleteTraffic(token, fromDate, toDate, callback, asyncState);
        }
        public Result EndGetIncompleteTraffic(out List<IncompleteTrafficDataModel> incompleteTrafficList, IAsyncResult result)
        {
            return Channel.EndGetIncompleteTraffic(out incompleteTrafficList, result);
        }
        public event EventHandler<RegisterExitTransactionCompletedEventArgs> RegisterExitTransactionCompleted;
        /// <summary>
        /// Sends the card serial, the relay id, the relay index and the exit time; the reply holds
        /// only a Result.
        /// </summary>
        public Result RegisterExitTransaction(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime)
        {
            return Channel.RegisterExitTransaction(token, cardSerialNumber, relayId, relayIndex, exitDateTime);
        }
        public void RegisterExitTransactionAsync(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime, object userState = null)
        {
            // Unboxing needs the exact boxed type. relayIndex is boxed as a byte, so (byte)a[3]
            // succeeds; an int in that slot would throw even if its value fitted. For example,
            // {token, serial, 7, (byte)2, exitDateTime} reads back as relayId 7 and relayIndex 2.
            InvokeAsync<RegisterExitTransactionCompletedEventArgs>((a, b, c) => Channel.BeginRegisterExitTransaction((byte[])a[0], (string)a[1], (int)a[2], (byte)a[3], (DateTime)a[4], b, c),
                n =>
                {
                    // This operation has no outputs, so the array carries only the Result.
                    var r = Channel.EndRegisterExitTransaction(n);
                    return new object[] { r };
                },
                RegisterExitTransactionCompleted, userState, new object[] { token, cardSerialNumber, relayId, relayIndex, exitDateTime });
        }
        public IAsyncResult BeginRegisterExitTransaction(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginRegisterExitTransaction(token, cardSerialNumber, relayId, relayIndex, exitDateTime, callback, asyncState);
        }
        public Result EndRegisterExitTransaction(IAsyncResult result)
        {
            return Channel.EndRegisterExitTransaction(result);
        }
        public event EventHandler<GetAllRelayDetailsCompletedEventArgs> GetAllRelayDetailsCompleted;
        /// <summary>
        /// Takes only the token and returns the service's full relay list through relayDetailsList.
        /// </summary>
        public Result GetAllRelayDetails(byte[] token, out List<RelayDetailsDataModel> relayDetailsList)
        {
            return Channel.GetAllRelayDetails(token, out relayDetailsList);
        }
        public void GetAllRelayDetailsAsync(byte[] token, object userState = null)
        {
            // The argument array holds only the token, at index 0.
            InvokeAsync<GetAllRelayDetailsCompletedEventArgs>((a, b, c) => Channel.BeginGetAllRelayDetails((byte[])a[0], b, c),
                n =>
                {
                    List<RelayDetailsDataModel> relayDetailsList;
                    // relayDetailsList is assigned by EndGetAllRelayDetails and placed after the
                    // Result.
                    var r = Channel.EndGetAllRelayDetails(out relayDetailsList, n);
                    return new object[] { r, relayDetailsList };
                },
                GetAllRelayDetailsCompleted, userState, new object[] { token });
        }
        public IAsyncResult BeginGetAllRelayDetails(byte[] token, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetAllRelayDetails(token, callback, asyncState);
        }
        public Result EndGetAllRelayDetails(out List<RelayDetailsDataModel> relayDetailsList, IAsyncResult result)
        {
            return Channel.EndGetAllRelayDetails(out relayDetailsList, result);
        }
        public event EventHandler<GetRelayDetailsByIdCompletedEventArgs> GetRelayDetailsByIdCompleted;
        /// <summary>
        /// Filters by a single relayId yet still returns a list; how many entries come back is
        /// decided by the service.
        /// </summary>
        public Result GetRelayDetailsById(byte[] token, int relayId, out List<RelayDetailsDataModel> relayDetailsList)
        {
            return Channel.GetRelayDetailsById(token, relayId, out relayDetailsList);
        }
        public void GetRelayDetailsByIdAsync(byte[] token, int relayId, object userState = null)
        {
            // relayId is boxed as an int and read back with (int)a[1], so the array order token,
            // relayId must stay in step with the casts.
            InvokeAsync<GetRelayDetailsByIdCompletedEventArgs>((a, b, c) => Channel.BeginGetRelayDetailsById((byte[])a[0], (int)a[1], b, c),
                n =>
                {
                    List<RelayDetailsDataModel> relayDetailsList;
                    var r = Channel.EndGetRelayDetailsById(out relayDetailsList, n);
                    return new object[] { r, relayDetailsList };
                },
                GetRelayDetailsByIdCompleted, userState, new object[] { token, relayId });
        }
        public IAsyncResult BeginGetRelayDetailsById(byte[] token, int relayId, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetRelayDetailsById(token, relayId, callback, asyncState);
        }
        public Result EndGetRelayDetailsById(out List<RelayDetailsDataModel> relayDetailsList, IAsyncResult result)
        {
            return Channel.EndGetRelayDetailsById(out relayDetailsList, result);
        }
        public event EventHandler<AddRelayDetailCompletedEventArgs> AddRelayDetailCompleted;
        /// <summary>
        /// Sends the new relay model; the service reports a relayIndex back through the out
        /// parameter.
        /// </summary>
        public Result AddRelayDetail(byte[] token, RelayDetailsDataModel relayDetail, out int relayIndex)
        {
            return Channel.AddRelayDetail(token, relayDetail, out relayIndex);
        }
        public void AddRelayDetailAsync(byte[] token, RelayDetailsDataModel relayDetail, object userState = null)
        {
            InvokeAsync<AddRelayDetailCompletedEventArgs>((a, b, c) => Channel.BeginAddRelayDetail((byte[])a[0], (RelayDetailsDataModel)a[1], b, c),
                n =>
                {
                    int relayIndex;
                    // relayIndex is an int here; it is boxed into the second slot, after the
                    // Result.
                    var r = Channel.EndAddRelayDetail(out relayIndex, n);
                    return new object[] { r, relayIndex };
                },
                AddRelayDetailCompleted, userState, new object[] { token, relayDetail });
        }
        public IAsyncResult BeginAddRelayDetail(byte[] token, RelayDetailsDataModel relayDetail, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginAddRelayDetail(token, relayDetail, callback, asyncState);
        }
        public Result EndAddRelayDetail(out int relayIndex, IAsyncResult result)
        {
            return Channel.EndAddRelayDetail(out relayIndex, result);
        }
        public event EventHandler<EditRelayDetailsEventArgs> EditRelayDetailsCompleted;
        /// <summary>
        /// relayDetail is passed by ref, so the model the service sends back replaces the caller's
        /// variable, while originalRelayDetail is sent unchanged alongside it.
        /// </summary>
        public Result EditRelayDetail(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail)
        {
            return Channel.EditRelayDetail(token, ref relayDetail, originalRelayDetail);
        }
        /// <summary>
        /// Here ref only lets the caller's variable be read: its current reference goes into the
        /// argument array and this method never assigns it. The edited model therefore reaches the
        /// caller only through EditRelayDetailsCompleted.
        /// </summary>
        public void EditRelayDetailAsync(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail, object userState = null)
        {
            InvokeAsync<EditRelayDetailsEventArgs>(
                (a, b, c) =>
                {
                    // A cast expression cannot be passed by ref, so the array slot is first copied
                    // into a local. Anything BeginEditRelayDetail writes back to that local is not
                    // kept.
                    var relayDetailValue = (RelayDetailsDataModel)a[1];
                    return Channel.BeginEditRelayDetail((byte[])a[0], ref relayDetailValue, (RelayDetailsDataModel)a[2], b, c);
                },
                n =>
                {
                    // Starts as null because a ref argument must be definitely assigned first;
                    // EndEditRelayDetail then sets it to the edited model.
                    RelayDetailsDataModel editedRelayDetail = null;
                    var r = Channel.EndEditRelayDetail(ref editedRelayDetail, n);
                    // The returned array is the Result followed by the edited model.
                    return new object[] { r, editedRelayDetail };
                },
                EditRelayDetailsCompleted, userState, new object[] { token, relayDetail, originalRelayDetail });
        }
        /// <summary>
        /// The ref parameter passes the model in and is forwarded by ref to the channel; the edited
        /// copy is read later through EndEditRelayDetail.
        /// </summary>
        public IAsyncResult BeginEditRelayDetail(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginEditRelayDetail(token, ref relayDetail, originalRelayDetail, callback, asyncState);
        }
        /// <summary>
        /// relayDetail receives the edited model when the call completes; pass the IAsyncResult
        /// that BeginEditRelayDetail returned.
        /// </summary>
        public Result EndEditRelayDetail(ref RelayDetailsDataModel relayDetail, IAsyncResult result)
        {
            return Channel.EndEditRelayDetail(ref relayDetail, result);
        }
        public event EventHandler<GetAllItemCardsCompletedEventArgs> GetAllItemCardsCompleted;
        /// <summary>
        /// Takes only the token and returns every item card the service sends in itemCardsList.
        /// </summary>
        public Result GetAllItemCards(byte[] token, out List<ItemCardsDataModel> itemCardsList)
        {
            return Channel.GetAllItemCards(token, out itemCardsList);
        }
        public void GetAllItemCardsAsync(byte[] token, object userState = null)
        {
            // The array holds only the token, so the begin delegate reads just a[0].
            InvokeAsync<GetAllItemCardsCompletedEventArgs>((a, b, c) => Channel.BeginGetAllItemCards((byte[])a[0], b, c),
                n =>
                {
                    List<ItemCardsDataModel> itemCardsList;
                    // EndGetAllItemCards assigns itemCardsList, which is placed after the Result.
                    var r = Channel.EndGetAllItemCards(out itemCardsList, n);
                    return new object[] { r, itemCardsList };
                },
                GetAllItemCardsCompleted, userState, new object[] { token });
        }
        public IAsyncResult BeginGetAllItemCards(byte[] token, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetAllItemCards(token, callback, asyncState);
        }
        public Result EndGetAllItemCards(out List<ItemCardsDataModel> itemCardsList, IAsyncResult result)
        {
            return Channel.EndGetAllItemCards(out itemCardsList, result);
        }
        public event EventHandler<GetItemCardsByRelayIdCompletedEventArgs> GetItemCardsByRelayIdCompleted;
        /// <summary>
        /// Same output shape as GetAllItemCards, narrowed to one relayId.
        /// </summary>
        public Result GetItemCardsByRelayId(byte[] token, int relayId, out List<ItemCardsDataModel> itemCardsList)
        {
            return Channel.GetItemCardsByRelayId(token, relayId, out itemCardsList);
        }
        public void GetItemCardsByRelayIdAsync(byte[] token, int relayId, object userState = null)
        {
            // relayId is unboxed with (int)a[1], so it must be boxed as an int in the array passed
            // at the end of this call.
            InvokeAsync<GetItemCardsByRelayIdCompletedEventArgs>((a, b, c) => Channel.BeginGetItemCardsByRelayId((byte[])a[0], (int)a[1], b, c),
                n =>
                {
                    List<ItemCardsDataModel> itemCardsList;
                    var r = Channel.EndGetItemCardsByRelayId(out itemCardsList, n);
                    return new object[] { r, itemCardsList };
                },
                GetItemCardsByRelayIdCompleted, userState, new object[] { token, relayId });
        }
        public IAsyncResult BeginGetItemCardsByRelayId(byte[] token, int relayId, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetItemCardsByRelayId(token, relayId, callback, asyncState);
        }
        public Result EndGetItemCardsByRelayId(out List<ItemCardsDataModel> itemCardsList, IAsyncResult result)
        {
            return Channel.EndGetItemCardsByRelayId(out itemCardsList, result);
        }
        public event EventHandler<GetRelayInfoByDeviceTypeCompletedEventArgs> GetRelayInfoByDeviceTypeCompleted;
        /// <summary>
        /// Returns RelayInfoDataModel entries rather than RelayDetailsDataModel, filtered by
        /// deviceTypeId.
        /// </summary>
        public Result GetRelayInfoByDeviceType(byte[] token, int deviceTypeId, out List<RelayInfoDataModel> relayInfoList)
        {
            return Channel.GetRelayInfoByDeviceType(token, deviceTypeId, out relayInfoList);
        }
        public void GetRelayInfoByDeviceTypeAsync(byte[] token, int deviceTypeId, object userState = null)
        {
            // deviceTypeId sits at index 1 and is read back with (int)a[1].
            InvokeAsync<GetRelayInfoByDeviceTypeCompletedEventArgs>((a, b, c) => Channel.BeginGetRelayInfoByDeviceType((byte[])a[0], (int)a[1], b, c),
                n =>
                {
                    List<RelayInfoDataModel> relayInfoList;
                    var r = Channel.EndGetRelayInfoByDeviceType(out relayInfoList, n);
                    return new object[] { r, relayInfoList };
                },
                GetRelayInfoByDeviceTypeCompleted, userState, new object[] { token, deviceTypeId });
        }
        public IAsyncResult BeginGetRelayInfoByDeviceType(byte[] token, int deviceTypeId, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetRelayInfoByDeviceType(token, deviceTypeId, callback, asyncState);
        }
        public Result EndGetRelayInfoByDeviceType(out List<RelayInfoDataModel> relayInfoList, IAsyncResult result)
        {
            return Channel.EndGetRelayInfoByDeviceType(out relayInfoList, result);
        }
        public event EventHandler<GetItemCardsByItemIdCompletedEventArgs> GetItemCardsByItemIdCompleted;
        /// <summary>
        /// Same shape as GetItemCardsByRelayId, but keyed by itemId.
        /// </summary>
        public Result GetItemCardsByItemId(byte[] token, int itemId, out List<ItemCardsDataModel> itemCardsList)
        {
            return Channel.GetItemCardsByItemId(token, itemId, out itemCardsList);
        }
        public void GetItemCardsByItemIdAsync(byte[] token, int itemId, object userState = null)
        {
            // itemId is boxed as an int at index 1 and unboxed with (int)a[1].
            InvokeAsync<GetItemCardsByItemIdCompletedEventArgs>((a, b, c) => Channel.BeginGetItemCardsByItemId((byte[])a[0], (int)a[1], b, c),
                n =>
                {
                    List<ItemCardsDataModel> itemCardsList;
                    var r = Channel.EndGetItemCardsByItemId(out itemCardsList, n);
                    return new object[] { r, itemCardsList };
                },
                GetItemCardsByItemIdCompleted, userState, new object[] { token, itemId });
        }
        public IAsyncResult BeginGetItemCardsByItemId(byte[] token, int itemId, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetItemCardsByItemId(token, itemId, callback, asyncState);
        }
        public Result EndGetItemCardsByItemId(out List<ItemCardsDataModel> itemCardsList, IAsyncResult result)
        {
            return Channel.EndGetItemCardsByItemId(out itemCardsList, result);
        }
        public event EventHandler<GetItemsCompletedEventArgs> GetItemsCompleted;
        /// <summary>
        /// Every filter is forwarded as given, and the matching items come back through items.
        /// </summary>
        public Result GetItems(byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status, out List<Item> items)
        {
            return Channel.GetItems(token, name, fromAmount, toAmount, fromDuration, toDuration, groupID, status, out items);
        }
        /// <summary>
        /// Unlike the blocking form, every filter here defaults to null, so callers can name only
        /// the filters they need; the meaning of a null filter is decided by the service.
        /// </summary>
        public void GetItemsAsync(byte[] token, string name = null, long? fromAmount = null, long? toAmount = null, TimeSpan? fromDuration = null, TimeSpan? toDuration = null, int? groupID = null, bool? status = null, object userState = null)
        {
            // Eight slots are unpacked. The nullable casts accept boxed nulls, so
            // GetItemsAsync(token, groupID: 3) packs {token, null, null, null, null, null, 3,
            // null}; (int?)a[6] yields 3 and the other filters yield null.
            InvokeAsync<GetItemsCompletedEventArgs>((a, b, c) => Channel.BeginGetItems((byte[])a[0], (string)a[1], (long?)a[2], (long?)a[3], (TimeSpan?)a[4], (TimeSpan?)a[5], (int?)a[6], (bool?)a[7], b, c),
                n =>
                {
                    List<Item> items;
                    // items is assigned by EndGetItems and follows the Result in the returned
                    // array.
                    var r = Channel.EndGetItems(out items, n);
                    return new object[] { r, items };
                },
                GetItemsCompleted, userState, new object[] { token, name, fromAmount, toAmount, fromDuration, toDuration, groupID, status });
        }
        public IAsyncResult BeginGetItems(byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetItems(token, name, fromAmount, toAmount, fromDuration, toDuration, groupID, status, callback, asyncState);
        }
        public Result EndGetItems(out List<Item> items, IAsyncResult result)
        {
            return Channel.EndGetItems(out items, result);
        }
        public event EventHandler<AddItemCompletedEventArgs> AddItemCompleted;
        /// <summary>
        /// Sends the item together with its card list in one call; the new itemID comes back
        /// through the out parameter.
        /// </summary>
        public Result AddItem(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, out int itemID)
        {
            return Channel.AddItem(token, item, itemCardsList, out itemID);
        }
        public void AddItemAsync(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, object userState = null)
        {
            // Index 1 holds the Item and index 2 the card list; the begin delegate's casts rely on
            // that order.
            InvokeAsync<AddItemCompletedEventArgs>((a, b, c) => Channel.BeginAddItem((byte[])a[0], (Item)a[1], (List<ItemCardsDataModel>)a[2], b, c),
                n =>
                {
                    int itemID;
                    // itemID is boxed after the Result in the returned array.
                    var r = Channel.EndAddItem(out itemID, n);
                    return new object[] { r, itemID };
                },
                AddItemCompleted, userState, new object[] { token, item, itemCardsList });
        }
        public IAsyncResult BeginAddItem(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginAddItem(token, item, itemCardsList, callback, asyncState);
        }
        public Result EndAddItem(out int itemID, IAsyncResult result)
        {
            return Channel.EndAddItem(out itemID, result);
        }
        public event EventHandler<EditItemCompletedEventArgs> EditItemCompleted;
        /// <summary>
        /// Both item and itemCardsList are passed by ref, so the service's versions replace the
        /// caller's variables, while the original item and original card list are sent unchanged
        /// alongside them.
        /// </summary>
        public Result EditItem(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList)
        {
            return Channel.EditItem(token, ref item, originalItem, ref itemCardsList, originalItemCardsList);
        }
        /// <summary>
        /// As with EditRelayDetailAsync, the ref parameters are only read here and never assigned,
        /// so the edited item and cards reach the caller through EditItemCompleted.
        /// </summary>
        public void EditItemAsync(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList, object userState = null)
        {
            InvokeAsync<EditItemCompletedEventArgs>(
                (a, b, c) =>
                {
                    // Both ref slots, index 1 and index 3, are copied into locals because a cast
                    // expression cannot be passed by ref.
                    var itemValue = (Item)a[1];
                    var itemCardsValue = (List<ItemCardsDataModel>)a[3];
                    return Channel.BeginEditItem((byte[])a[0], ref itemValue, (Item)a[2], ref itemCardsValue, (List<ItemCardsDataModel>)a[4], b, c);
                },
                n =>
                {
                    // Both outputs start as null so they are definitely assigned before being
                    // passed by ref.
                    Item editedItem = null;
                    List<ItemCardsDataModel> itemCards = null;
                    var r = Channel.EndEditItem(ref editedItem, ref itemCards, n);
                    // The order is the Result, then the edited item, then its card list, matching
                    // EndEditItem's parameter order.
                    return new object[] { r, editedItem, itemCards };
                },
                EditItemCompleted, userState, new object[] { token, item, originalItem, itemCardsList, originalItemCardsList });
        }
        public IAsyncResult BeginEditItem(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginEditItem(token, ref item, originalItem, ref itemCardsList, originalItemCardsList, callback, asyncState);
        }
        /// <summary>
        /// Needs the IAsyncResult returned by BeginEditItem; item and itemCards receive the edited
        /// values.
        /// </summary>
        public Result EndEditItem(ref Item item, ref List<ItemCardsDataModel> itemCards, IAsyncResult result)
        {
            return Channel.EndEditItem(ref item, ref itemCards, result);
        }
        public event EventHandler<RemoveItemCompletedEventArgs> RemoveItemCompleted;
        /// <summary>
        /// item is passed by ref, so the caller's variable holds whatever the service sends back
        /// for the removed item.
        /// </summary>
        public Result RemoveItem(byte[] token, ref Item item)
        {
            return Channel.RemoveItem(token, ref item);
        }
        /// <summary>
        /// item is only read here: its reference goes into the array, and the result arrives
        /// through RemoveItemCompleted.
        /// </summary>
        public void RemoveItemAsync(byte[] token, ref Item item, object userState = null)
        {
            InvokeAsync<RemoveItemCompletedEventArgs>(
                (a, b, c) =>
                {
                    // Copied into a local because the cast result cannot be passed by ref.
                    var itemValue = (Item)a[1];
                    return Channel.BeginRemoveItem((byte[])a[0], ref itemValue, b, c);
                },
                n =>
                {
                    // Starts as null so it can be passed by ref; EndRemoveItem sets it, and it
                    // follows the Result in the array.
                    Item removedItem = null;
                    var r = Channel.EndRemoveItem(ref removedItem, n);
                    return new object[] { r, removedItem };
                },
                RemoveItemCompleted, userState, new object[] { token, item });
        }
        public IAsyncResult BeginRemoveItem(byte[] token, ref Item item, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginRemoveItem(token, ref item, callback, asyncState);
        }
        public Result EndRemoveItem(ref Item item, IAsyncResult result)
        {
            return Channel.EndRemoveItem(ref item, result);
        }
        public event EventHandler<ItemChangeStatusCompletedEventArgs> ItemChangeStatusCompleted;
        /// <summary>
        /// Sends one itemID and the new status; the reply holds only a Result.
        /// </summary>
        public Result ItemChangeStatus(byte[] token, int itemID, bool status)
        {
            return Channel.ItemChangeStatus(token, itemID, status);
        }
        public void ItemChangeStatusAsync(byte[] token, int itemID, bool status, object userState = null)
        {
            // status is boxed as a bool and unboxed with (bool)a[2], after itemID at index 1.
            InvokeAsync<ItemChangeStatusCompletedEventArgs>((a, b, c) => Channel.BeginItemChangeStatus((byte[])a[0], (int)a[1], (bool)a[2], b, c),
                n =>
                {
                    var r = Channel.EndItemChangeStatus(n);
                    return new object[] { r };
                },
                ItemChangeStatusCompleted, userState, new object[] { token, itemID, status });
        }
        public IAsyncResult BeginItemChangeStatus(byte[] token, int itemID, bool status, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginItemChangeStatus(token, itemID, status, callback, asyncState);
        }
        public Result EndItemChangeStatus(IAsyncResult result)
        {
            return Channel.EndItemChangeStatus(result);
        }
        public event EventHandler<GetGroupsCompletedEventArgs> GetGroupsCompleted;
        /// <summary>
        /// Takes only the token and returns the groups through the out list.
        /// </summary>
        public Result GetGroups(byte[] token, out List<Group> groups)
        {
            return Channel.GetGroups(token, out groups);
        }
        public void GetGroupsAsync(byte[] token, object userState = null)
        {
            // The array holds only the token, at index 0.
            InvokeAsync<GetGroupsCompletedEventArgs>((a, b, c) => Channel.BeginGetGroups((byte[])a[0], b, c),
                n =>
                {
                    List<Group> groups;
                    var r = Channel.EndGetGroups(out groups, n);
                    return new object[] { r, groups };
                },
                GetGroupsCompleted, userState, new object[] { token });
        }
        public IAsyncResult BeginGetGroups(byte[] token, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetGroups(token, callback, asyncState);
        }
        public Result EndGetGroups(out List<Group> groups, IAsyncResult result)
        {
            return Channel.EndGetGroups(out groups, result);
        }
        public event EventHandler<SetItemsGroupCompletedEventArgs> SetItemsGroupCompleted;
        /// <summary>
        /// groupID is nullable and is forwarded as given along with the id list.
        /// </summary>
        public Result SetItemsGroup(byte[] token, List<int> itemIDs, int? groupID)
        {
            return Channel.SetItemsGroup(token, itemIDs, groupID);
        }
        public void SetItemsGroupAsync(byte[] token, List<int> itemIDs, int? groupID, object userState = null)
        {
            // A null groupID boxes as a null reference and comes back as null through (int?)a[2];
            // the id list is read from index 1.
            InvokeAsync<SetItemsGroupCompletedEventArgs>((a, b, c) => Channel.BeginSetItemsGroup((byte[])a[0], (List<int>)a[1], (int?)a[2], b, c),
                n =>
                {
                    var r = Channel.EndSetItemsGroup(n);
                    return new object[] { r };
                },
                SetItemsGroupCompleted, userState, new object[] { token, itemIDs, groupID });
        }
        public IAsyncResult BeginSetItemsGroup(byte[] token, List<int> itemIDs, int? groupID, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSetItemsGroup(token, itemIDs, groupID, callback, asyncState);
        }
        public Result EndSetItemsGroup(IAsyncResult result)
        {
            return Channel.EndSetItemsGroup(result);
        }
        public event EventHandler<GetDevicesCompletedEventArgs> GetDevicesCompleted;
        /// <summary>
        /// The filters mix nullable bytes, ints and bools with strings; each is forwarded as given.
        /// </summary>
        public Result GetDevices(byte[] token, string name, byte? categoryID, int? typeID, string ip, bool? isLocalDevice, out List<Device> devices)
        {
            return Channel.GetDevices(token, name, categoryID, typeID, ip, isLocalDevice, out devices);
        }
        /// <summary>
        /// All filters default to null, as in GetItemsAsync; what a null filter means is decided by
        /// the service.
        /// </summary>
        public void GetDevicesAsync(byte[] token, string name = null, byte? categoryID = null, int? typeID = null, string ip = null, bool? isLocalDevice = null, object userState = null)
        {
            // Each nullable slot must be boxed as its exact underlying type. A byte? categoryID of
            // 4 boxes as a byte and reads back through (byte?)a[2] as 4, and ip is a string at
            // index 4.
            InvokeAsync<GetDevicesCompletedEventArgs>((a, b, c) => Channel.BeginGetDevices((byte[])a[0], (string)a[1], (byte?)a[2], (int?)a[3], (string)a[4], (bool?)a[5], b, c),
                n =>
                {
                    List<Device> devices;
                    // devices is assigned by EndGetDevices and placed after the Result.
                    var r = Channel.EndGetDevices(out devices, n);
                    return new object[] { r, devices };
                },
                GetDevicesCompleted, userState, new object[] { token, name, categoryID, typeID, ip, isLocalDevice });
        }
    }
}
