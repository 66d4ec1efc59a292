/*
 * Exposes the IClientSocket contract as a WCF service over BasicHttpBinding and turns each
 * incoming operation into a .NET event, so the operations here hold no business logic themselves.
 * Each operation follows one path: check whether its private handler delegate has subscribers,
 * pack the call's arguments into an event-args object, and invoke the handlers synchronously. It
 * then copies results from that same object into the out or ref parameters and returns its
 * ReturnValue. With no subscriber it returns Result.InternalError, sets any out values to null or
 * -1 and leaves ref parameters untouched, so handlers must be attached through the public events
 * before clients call in.
 */
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Forwards the endpoint address and both option objects unchanged to the base service and
        /// sets up nothing else, so every handler field starts out null and each operation answers
        /// Result.InternalError until its event gets a subscriber.
        /// </summary>
        public ClientSocketService(string address, BindingOptionsClass bindingOptions, ServiceOptionsClass serviceOptions) : base(address, bindingOptions, serviceOptions) { }

        #region OnLogin

        /// <summary>
        /// Backing delegate for OnLogin; the custom accessors below combine into and remove from
        /// this field, and Login reads the field directly rather than going through the event.
        /// </summary>
        private EventHandler<OnLoginEventArgs> prvOnLogin;
        /// <summary>
        /// Only add and remove are exposed, so outside code can subscribe or unsubscribe but cannot
        /// raise the event or read the handler list; raising is left to this class.
        /// </summary>
        public event EventHandler<OnLoginEventArgs> OnLogin
        {
            add { prvOnLogin += value; }
            remove { prvOnLogin -= value; }
        }

        /// <summary>
        /// Authenticates a client by delegating to OnLogin handlers, with the password bytes passed
        /// straight to the event-args constructor. Unlike the other operations, its event args are
        /// built only from userName and password, without the MethodBase of the current method. The
        /// token and user the handlers write are what the client receives.
        /// </summary>
        Result IClientSocket.Login(string userName, byte[] password, out byte[] token, out User user)
        {
            // A null delegate means nobody subscribed; checking first avoids the
            // NullReferenceException that invoking a null delegate would throw.
            if (prvOnLogin != null)
            {
                OnLoginEventArgs eventArgs = new OnLoginEventArgs(userName, password);
                // A multicast delegate runs every subscriber in subscription order on the same
                // eventArgs instance, so if two handlers both set Token, the client gets the value
                // from the one added last. An exception thrown by a handler skips the remaining
                // handlers and leaves this method before the outputs are assigned.
                prvOnLogin(this, eventArgs);

                token = eventArgs.Token;
                user = eventArgs.User;

                return eventArgs.ReturnValue;
            }

            // Out parameters must be assigned on every path, so the no-subscriber branch gives
            // both null; callers should check the Result before using them.
            token = null;
            user = null;

            return Result.InternalError;
        }
        #endregion OnLogin

        #region OnLogout
        /// <summary>
        /// Holds OnLogout subscribers; Logout reads this field directly.
        /// </summary>
        private EventHandler<OnLogoutEventArgs> prvOnLogout;
        public event EventHandler<OnLogoutEventArgs> OnLogout
        {
            add { prvOnLogout += value; }
            remove { prvOnLogout -= value; }
        }
        /// <summary>
        /// Ends a session identified by token, and the only output is the Result the handlers put
        /// on the args. For example, a Logout that arrives before any OnLogout handler is attached
        /// reports Result.InternalError.
        /// </summary>
        Result IClientSocket.Logout(byte[] token)
        {
            if (prvOnLogout != null)
            {
                // MethodInfo.GetCurrentMethod() resolves at run time to the MethodBase of this
                // explicit implementation, IClientSocket.Logout, and goes into the args together
                // with the token; every operation below passes it the same way.
                OnLogoutEventArgs eventArgs = new OnLogoutEventArgs(MethodInfo.GetCurrentMethod(), token);
                prvOnLogout(this, eventArgs);
                return eventArgs.ReturnValue;
            }

            return Result.InternalError;
        }
        #endregion OnLogout
        #region OnGetIncompleteTraffic
        private EventHandler<OnGetIncompleteTrafficEventArgs> prvOnGetIncompleteTraffic;
        public event EventHandler<OnGetIncompleteTrafficEventArgs> OnGetIncompleteTraffic
        {
            add { prvOnGetIncompleteTraffic += value; }
            remove { prvOnGetIncompleteTraffic -= value; }
        }
        /// <summary>
        /// Fetches incomplete traffic records for an optional date range. Both bounds are nullable
        /// and passed through untouched, so what a null bound means is decided by the handler.
        /// </summary>
        Result IClientSocket.GetIncompleteTraffic(byte[] token, DateTime? fromDate, DateTime? toDate, out List<IncompleteTrafficDataModel> incompleteTrafficList)
        {
            if (prvOnGetIncompleteTraffic != null)
            {
                OnGetIncompleteTrafficEventArgs eventArgs = new OnGetIncompleteTrafficEventArgs(MethodInfo.GetCurrentMethod(), token, fromDate, toDate);
                prvOnGetIncompleteTraffic(this, eventArgs);
                // The list handed back is whatever reference the handlers left in the args field
                // incompleteTrafficList; nothing here copies or checks it.
                incompleteTrafficList = eventArgs.incompleteTrafficList;

                return eventArgs.ReturnValue;
            }
            incompleteTrafficList = null;

            return Result.InternalError;
        }
        #endregion OnGetIncompleteTraffic
        #region OnRegisterExitTransaction
        private EventHandler<OnRegisterExitTransactionEventArgs> prvOnRegisterExitTransaction;
        public event EventHandler<OnRegisterExitTransactionEventArgs> OnRegisterExitTransaction
        {
            add { prvOnRegisterExitTransaction += value; }
            remove { prvOnRegisterExitTransaction -= value; }
        }
        /// <summary>
        /// Records an exit for a card at a relay, identified by relayId plus relayIndex, at the
        /// given exitDateTime. Nothing flows back but the Result, so any failure detail has to be
        /// carried by ReturnValue.
        /// </summary>
        Result IClientSocket.RegisterExitTransaction(byte[] token, string cardSerialNumber, int relayId, byte relayIndex, DateTime exitDateTime)
        {
            if (prvOnRegisterExitTransaction != null)
            {
                OnRegisterExitTransactionEventArgs eventArgs = new OnRegisterExitTransactionEventArgs(MethodInfo.GetCurrentMethod(), token, cardSerialNumber, relayId, relayIndex, exitDateTime);
                prvOnRegisterExitTransaction(this, eventArgs);

                return eventArgs.ReturnValue;
            }

            return Result.InternalError;
        }
        #endregion OnRegisterExitTransaction
        #region OnGetAllRelayDetails
        private EventHandler<OnGetAllRelayDetailsEventArgs> prvOnGetAllRelayDetails;
        public event EventHandler<OnGetAllRelayDetailsEventArgs> OnGetAllRelayDetails
        {
            add { prvOnGetAllRelayDetails += value; }
            remove { prvOnGetAllRelayDetails -= value; }
        }

        /// <summary>
        /// Returns the relay details the handlers supply. GetRelayDetailsById below follows the
        /// identical path, adding relayId to the args.
        /// </summary>
        Result IClientSocket.GetAllRelayDetails(byte[] token, out List<RelayDetailsDataModel> relayDetailsList)
        {
            if (prvOnGetAllRelayDetails != null)
            {
                OnGetAllRelayDetailsEventArgs eventArgs = new OnGetAllRelayDetailsEventArgs(MethodInfo.GetCurrentMethod(), token);
                prvOnGetAllRelayDetails(this, eventArgs);
                relayDetailsList = eventArgs.relayDetailsList;

                return eventArgs.ReturnValue;
            }

            relayDetailsList = null;

            return Result.InternalError;
        }
        #endregion OnGetAllRelayDetails
        #region OnGetRelayDetailsById
        private EventHandler<OnGetRelayDetailsByIdEventArgs> prvOnGetRelayDetailsById;
        public event EventHandler<OnGetRelayDetailsByIdEventArgs> OnGetRelayDetailsById
        {
            add { prvOnGetRelayDetailsById += value; }
            remove { prvOnGetRelayDetailsById -= value; }
        }
        /// <summary>
        /// The relayId goes to the handlers without any range or existence test here, so an unknown
        /// id yields whatever list and Result the handler chooses, and the output is still a list
        /// rather than a single record.
        /// </summary>
        Result IClientSocket.GetRelayDetailsById(byte[] token, int relayId, out List<RelayDetailsDataModel> relayDetailsList)
        {
            if (prvOnGetRelayDetailsById != null)
            {
                OnGetRelayDetailsByIdEventArgs eventArgs = new OnGetRelayDetailsByIdEventArgs(MethodInfo.GetCurrentMethod(), token, relayId);
                prvOnGetRelayDetailsById(this, eventArgs);
                relayDetailsList = eventArgs.relayDetailsList;

                return eventArgs.ReturnValue;
            }

            relayDetailsList = null;

            return Result.InternalError;
        }
        #endregion OnGetRelayDetailsById
        #region OnAddRelayDetail
        private EventHandler<OnAddRelayDetailEventArgs> prvOnAddRelayDetail;
        public event EventHandler<OnAddRelayDetailEventArgs> OnAddRelayDetail
        {
            add { prvOnAddRelayDetail += value; }
            remove { prvOnAddRelayDetail -= value; }
        }
        /// <summary>
        /// Creates a relay detail and hands the caller the index the handlers set in RelayIndex on
        /// the args.
        /// </summary>
        Result IClientSocket.AddRelayDetail(byte[] token, RelayDetailsDataModel relayDetail, out int relayIndex)
        {
            if (prvOnAddRelayDetail != null)
            {
                OnAddRelayDetailEventArgs eventArgs = new OnAddRelayDetailEventArgs(MethodInfo.GetCurrentMethod(), token, relayDetail);
                prvOnAddRelayDetail(this, eventArgs);
                relayIndex = eventArgs.RelayIndex;

                return eventArgs.ReturnValue;
            }
            // -1 marks that no index was assigned: with no OnAddRelayDetail subscriber a call
            // returns Result.InternalError with relayIndex -1, and callers must not use that value
            // as a real index.
            relayIndex = -1;

            return Result.InternalError;
        }
        #endregion OnAddRelayDetail
        #region OnEditRelayDetail
        private EventHandler<OnEditRelayDetailEventArgs> prvOnEditRelayDetail;
        public event EventHandler<OnEditRelayDetailEventArgs> OnEditRelayDetail
        {
            add { prvOnEditRelayDetail += value; }
            remove { prvOnEditRelayDetail -= value; }
        }
        /// <summary>
        /// Edits a relay detail given both the edited copy and the original one, and both reach the
        /// handlers. The ref parameter is then overwritten from RelayDetail on the args, so the
        /// caller receives whatever version the handlers leave there.
        /// </summary>
        Result IClientSocket.EditRelayDetail(byte[] token, ref RelayDetailsDataModel relayDetail, RelayDetailsDataModel originalRelayDetail)
        {
            if (prvOnEditRelayDetail != null)
            {
                OnEditRelayDetailEventArgs eventArgs = new OnEditRelayDetailEventArgs(MethodInfo.GetCurrentMethod(), token, relayDetail, originalRelayDetail);
                prvOnEditRelayDetail(this, eventArgs);
                relayDetail = eventArgs.RelayDetail;

                return eventArgs.ReturnValue;
            }

            // Here the ref relayDetail stays exactly as the caller sent it, because a ref
            // parameter needs no assignment; only Result.InternalError shows that no handler ran.
            return Result.InternalError;
        }
        #endregion OnEditRelayDetail
        #region OnGetAllItemCards
        private EventHandler<OnGetAllItemCardsEventArgs> prvOnGetAllItemCards;
        public event EventHandler<OnGetAllItemCardsEventArgs> OnGetAllItemCards
        {
            add { prvOnGetAllItemCards += value; }
            remove { prvOnGetAllItemCards -= value; }
        }

        /// <summary>
        /// Lists all item cards. GetItemCardsByRelayId and GetItemCardsByItemId below share this
        /// output type and path, differing only in the id they add to the args.
        /// </summary>
        Result IClientSocket.GetAllItemCards(byte[] token, out List<ItemCardsDataModel> itemCardsList)
        {
            if (prvOnGetAllItemCards != null)
            {
                OnGetAllItemCardsEventArgs eventArgs = new OnGetAllItemCardsEventArgs(MethodInfo.GetCurrentMethod(), token);
                prvOnGetAllItemCards(this, eventArgs);
                itemCardsList = eventArgs.itemCardsList;

                return eventArgs.ReturnValue;
            }

            itemCardsList = null;

            return Result.InternalError;
        }
        #endregion OnGetAllItemCards
        #region OnGetItemCardsByRelayId
        private EventHandler<OnGetItemCardsByRelayIdEventArgs> prvOnGetItemCardsByRelayId;
        public event EventHandler<OnGetItemCardsByRelayIdEventArgs> OnGetItemCardsByRelayId
        {
            add { prvOnGetItemCardsByRelayId += value; }
            remove { prvOnGetItemCardsByRelayId -= value; }
        }
        /// <summary>
        /// Filters item cards by relayId; with no subscriber the list comes back null alongside
        /// Result.InternalError.
        /// </summary>
        Result IClientSocket.GetItemCardsByRelayId(byte[] token, int relayId, out List<ItemCardsDataModel> itemCardsList)
        {
            if (prvOnGetItemCardsByRelayId != null)
            {
                OnGetItemCardsByRelayIdEventArgs eventArgs = new OnGetItemCardsByRelayIdEventArgs(MethodInfo.GetCurrentMethod(), token, relayId);
                prvOnGetItemCardsByRelayId(this, eventArgs);
                itemCardsList = eventArgs.itemCardsList;

                return eventArgs.ReturnValue;
            }

            itemCardsList = null;

            return Result.InternalError;
        }
        #endregion OnGetItemCardsByRelayId
        #region OnGetRelayInfoByDeviceType
        private EventHandler<OnGetRelayInfoByDeviceTypeEventArgs> prvOnGetRelayInfoByDeviceType;
        public event EventHandler<OnGetRelayInfoByDeviceTypeEventArgs> OnGetRelayInfoByDeviceType
        {
            add { prvOnGetRelayInfoByDeviceType += value; }
            remove { prvOnGetRelayInfoByDeviceType -= value; }
        }
        /// <summary>
        /// Looks up relay info filtered by deviceTypeId. The output type is RelayInfoDataModel, not
        /// the RelayDetailsDataModel used by the relay detail operations.
        /// </summary>
        Result IClientSocket.GetRelayInfoByDeviceType(byte[] token, int deviceTypeId, out List<RelayInfoDataModel> relayInfoList)
        {
            if (prvOnGetRelayInfoByDeviceType != null)
            {
                OnGetRelayInfoByDeviceTypeEventArgs eventArgs = new OnGetRelayInfoByDeviceTypeEventArgs(MethodInfo.GetCurrentMethod(), token, deviceTypeId);
                prvOnGetRelayInfoByDeviceType(this, eventArgs);
                relayInfoList = eventArgs.relayInfoList;

                return eventArgs.ReturnValue;
            }

            relayInfoList = null;

            return Result.InternalError;
        }
        #endregion OnGetRelayInfoByDeviceType
        #region OnGetItemCardsByItemId
        private EventHandler<OnGetItemCardsByItemIdEventArgs> prvOnGetItemCardsByItemId;
        public event EventHandler<OnGetItemCardsByItemIdEventArgs> OnGetItemCardsByItemId
        {
            add { prvOnGetItemCardsByItemId += value; }
            remove { prvOnGetItemCardsByItemId -= value; }
        }
        /// <summary>
        /// Filters item cards by itemId instead of relayId, and is otherwise the same as
        /// GetItemCardsByRelayId, including the null list when nothing is subscribed.
        /// </summary>
        Result IClientSocket.GetItemCardsByItemId(byte[] token, int itemId, out List<ItemCardsDataModel> itemCardsList)
        {
            if (prvOnGetItemCardsByItemId != null)
            {
                OnGetItemCardsByItemIdEventArgs eventArgs = new OnGetItemCardsByItemIdEventArgs(MethodInfo.GetCurrentMethod(), token, itemId);
                prvOnGetItemCardsByItemId(this, eventArgs);
                itemCardsList = eventArgs.itemCardsList;

                return eventArgs.ReturnValue;
            }

            itemCardsList = null;

            return Result.InternalError;
        }
        #endregion OnGetItemCardsByItemId
        #region OnGetItems
        private EventHandler<OnGetItemsEventArgs> prvOnGetItems;
        public event EventHandler<OnGetItemsEventArgs> OnGetItems
        {
            add { prvOnGetItems += value; }
            remove { prvOnGetItems -= value; }
        }
        /// <summary>
        /// Searches items with optional filters: a name, nullable ranges on amount (long) and
        /// duration (TimeSpan), a group id and a status flag. All filters are forwarded in the
        /// order received, and each null is left to the handlers to interpret.
        /// </summary>
        Result IClientSocket.GetItems(byte[] token, string name, long? fromAmount, long? toAmount, TimeSpan? fromDuration, TimeSpan? toDuration, int? groupID, bool? status, out List<Item> items)
        {
            if (prvOnGetItems != null)
            {
                OnGetItemsEventArgs eventArgs = new OnGetItemsEventArgs(MethodInfo.GetCurrentMethod(), token, name, fromAmount, toAmount, fromDuration, toDuration, groupID, status);
                prvOnGetItems(this, eventArgs);

                // The result comes from the Items property, whereas several lists above are read
                // from lowercase fields on their args.
                items = eventArgs.Items;

                return eventArgs.ReturnValue;
            }

            items = null;

            return Result.InternalError;
        }
        #endregion OnGetItems
        #region OnAddItem
        private EventHandler<OnAddItemEventArgs> prvOnAddItem;
        public event EventHandler<OnAddItemEventArgs> OnAddItem
        {
            add { prvOnAddItem += value; }
            remove { prvOnAddItem -= value; }
        }
        /// <summary>
        /// Adds an item together with its card assignments in one call and returns the new item's
        /// id from ItemID on the args. With no subscriber, itemID is -1, as in AddRelayDetail.
        /// </summary>
        Result IClientSocket.AddItem(byte[] token, Item item, List<ItemCardsDataModel> itemCardsList, out int itemID)
        {
            if (prvOnAddItem != null)
            {
                OnAddItemEventArgs eventArgs = new OnAddItemEventArgs(MethodInfo.GetCurrentMethod(), token, item, itemCardsList);
                prvOnAddItem(this, eventArgs);
                itemID = eventArgs.ItemID;

                return eventArgs.ReturnValue;
            }
            itemID = -1;

            return Result.InternalError;
        }
        #endregion OnAddItem
        #region OnEditItem
        private EventHandler<OnEditItemEventArgs> prvOnEditItem;
        public event EventHandler<OnEditItemEventArgs> OnEditItem
        {
            add { prvOnEditItem += value; }
            remove { prvOnEditItem -= value; }
        }
        /// <summary>
        /// Edits an item and its card list in one call, each sent with its original copy. Both ref
        /// parameters are replaced after the handlers run, Item into item and ItemCards into
        /// itemCardsList, so the client receives the handlers' version of both; without a
        /// subscriber, both keep the caller's values.
        /// </summary>
        Result IClientSocket.EditItem(byte[] token, ref Item item, Item originalItem, ref List<ItemCardsDataModel> itemCardsList, List<ItemCardsDataModel> originalItemCardsList)
        {
            if (prvOnEditItem != null)
            {
                OnEditItemEventArgs eventArgs = new OnEditItemEventArgs(MethodInfo.GetCurrentMethod(), token, item, originalItem, itemCardsList, originalItemCardsList);
                prvOnEditItem(this, eventArgs);
                item = eventArgs.Item;
                itemCardsList = eventArgs.ItemCards;

                return eventArgs.ReturnValue;
            }

            return Result.InternalError;
        }
        #endregion OnEditItem
        #region OnRemoveItem
        private EventHandler<OnRemoveItemEventArgs> prvOnRemoveItem;
        public event EventHandler<OnRemoveItemEventArgs> OnRemoveItem
        {
            add { prvOnRemoveItem += value; }
            remove { prvOnRemoveItem -= value; }
        }
        /// <summary>
        /// Removes an item that is passed whole by ref rather than by id. After the handlers run,
        /// eventArgs.Item is written back, so the caller sees the handlers' version of the removed
        /// item.
        /// </summary>
        Result IClientSocket.RemoveItem(byte[] token, ref Item item)
        {
            if (prvOnRemoveItem != null)
            {
                OnRemoveItemEventArgs eventArgs = new OnRemoveItemEventArgs(MethodInfo.GetCurrentMethod(), token, item);
                prvOnRemoveItem(this, eventArgs);
                item = eventArgs.Item;

                return eventArgs.ReturnValue;
            }

            return Result.InternalError;
        }
        #endregion OnRemoveItem
        #region OnItemChangeStatus
        private EventHandler<OnItemChangeStatusEventArgs> prvOnItemChangeStatus;
        public event EventHandler<OnItemChangeStatusEventArgs> OnItemChangeStatus
        {
            add { prvOnItemChangeStatus += value; }
            remove { prvOnItemChangeStatus -= value; }
        }
        /// <summary>
        /// Sets an item's status flag by id. Like RegisterExitTransaction it returns only a Result,
        /// so the client learns nothing of the item's new state beyond that code.
        /// </summary>
        Result IClientSocket.ItemChangeStatus(byte[] token, int itemID, bool status)
        {
            if (prvOnItemChangeStatus != null)
            {
                OnItemChangeStatusEventArgs eventArgs = new OnItemChangeStatusEventArgs(MethodInfo.GetCurrentMethod(), token, itemID, status);
                prvOnItemChangeStatus(this, eventArgs);

                return eventArgs.ReturnValue;
            }

            return Result.InternalError;
        }
        #endregion OnItemChangeStatus

        /// <summary>
        /// Delegate fields named in the same pattern as those above, one per further operation,
        /// covering groups, devices, accesses and access templates, users, settlements, cards,
        /// customers, settings, transfers and refunds, reports, printing, activation and buffet
        /// purchases. Like the fields above, each is null until a handler is combined into it.
        /// </summary>
        private EventHandler<OnSetItemsGroupEventArgs> prvOnSetItemsGroup;
        private EventHandler<OnGetGroupsEventArgs> prvOnGetGroups;
        private EventHandler<OnAddGroupEventArgs> prvOnAddGroup;
        private EventHandler<OnEditGroupEventArgs> prvOnEditGroup;
        private EventHandler<OnRemoveGroupEventArgs> prvOnRemoveGroup;
        private EventHandler<OnGetGroupCardsEventArgs> prvOnGetGroupCards;
        private EventHandler<OnGetGroupItemsEventArgs> prvOnGetGroupItems;
        private EventHandler<OnGetDevicesEventArgs> prvOnGetDevices;
        private EventHandler<OnAddDeviceEventArgs> prvOnAddDevice;
        private EventHandler<OnEditDeviceEventArgs> prvOnEditDevice;
        private EventHandler<OnRemoveDeviceEventArgs> prvOnRemoveDevice;
        private EventHandler<OnGetDeviceItemsEventArgs> prvOnGetDeviceItems;
        private EventHandler<OnGetDeviceCategoriesEventArgs> prvOnGetDeviceCategories;
        private EventHandler<OnGetDeviceTypesEventArgs> prvOnGetDeviceTypes;
        private EventHandler<OnGetAccessesEventArgs> prvOnGetAccesses;
        private EventHandler<OnGetAccessTemplatesEventArgs> prvOnGetAccessTemplates;
        private EventHandler<OnAddAccessTemplateEventArgs> prvOnAddAccessTemplate;
        private EventHandler<OnEditAccessTemplateEventArgs> prvOnEditAccessTemplate;
        private EventHandler<OnRemoveAccessTemplateEventArgs> prvOnRemoveAccessTemplate;
        private EventHandler<OnGetUsersEventArgs> prvOnGetUsers;
        private EventHandler<OnAddUserEventArgs> prvOnAddUser;
        private EventHandler<OnEditUserEventArgs> prvOnEditUser;
        private EventHandler<OnRemoveUserEventArgs> prvOnRemoveUser;
        private EventHandler<OnUserChangeStatusEventArgs> prvOnUserChangeStatus;
        private EventHandler<OnUserChangePasswordEventArgs> prvOnUserChangePassword;
        private EventHandler<OnUserResetPasswordEventArgs> prvOnUserResetPassword;
        private EventHandler<OnGetUserLastSettlementEventArgs> prvOnGetUserLastSettlement;
        private EventHandler<OnGetCashAmountEventArgs> prvOnGetCashAmount;
        private EventHandler<OnSetSettlementEventArgs> prvOnSetSettlement;
        private EventHandler<OnRevokeSettlementEventArgs> prvOnRevokeSettlement;
        private EventHandler<OnLoadReportEventArgs> prvOnLoadReport;
        private EventHandler<OnGetCardsEventArgs> prvOnGetCards;
        private EventHandler<OnAddCardEventArgs> prvOnAddCard;
        private EventHandler<OnEditCardEventArgs> prvOnEditCard;
        private EventHandler<OnRemoveCardEventArgs> prvOnRemoveCard;
        private EventHandler<OnCardChangeStatusEventArgs> prvOnCardChangeStatus;
        private EventHandler<OnSetCardsGroupEventArgs> prvOnSetCardsGroup;
        private EventHandler<OnGetCustomersEventArgs> prvOnGetCustomers;
        private EventHandler<OnGetCustomerWithCardIdEventArgs> prvOnGetCustomerWithCardId;
        private EventHandler<OnAddCustomerEventArgs> prvOnAddCustomer;
        private EventHandler<OnEditCustomerEventArgs> prvOnEditCustomer;
        private EventHandler<OnRemoveCustomerEventArgs> prvOnRemoveCustomer;
        private EventHandler<OnCustomerChangeStatusEventArgs> prvOnCustomerChangeStatus;
        private EventHandler<OnCustomerChangeCardEventArgs> prvOnCustomerChangeCard;
        private EventHandler<OnGetSettingsEventArgs> prvOnGetSettings;
        private EventHandler<OnSetSettingsEventArgs> prvOnSetSettings;
        private EventHandler<OnRefundCardEventArgs> prvOnRefundCard;
        private EventHandler<OnCreditTransferEventArgs> prvOnCreditTransfer;
        private EventHandler<OnCardValidityExtentionEventArgs> prvOnCardValidityExtention;
        private EventHandler<OnCardCreditExtentionEventArgs> prvOnCardCreditExtention;
        private EventHandler<OnCheckCardCreditExtentionEventArgs> prvOnCheckCardCreditExtention;
        private EventHandler<OnCheckGiftCardCreditExtentionEventArgs> prvOnCheckGiftCardCreditExtention;
        private EventHandler<OnCheckCreditTransferEventArgs> prvOnCheckCreditTransfer;
        private EventHandler<OnRevokeRefundEventArgs> prvOnRevokeRefund;
        private EventHandler<OnRevokeCreditTransferEventArgs> prvOnRevokeCreditTransfer;
        private EventHandler<OnRevokeCreditExtentionEventArgs> prvOnRevokeCreditExtention;
        private EventHandler<OnRevokeItemTransactionEventArgs> prvOnRevokeItemTransaction;
        private EventHandler<OnGetLastItemTransactionEventArgs> prvOnGetLastItemTransaction;
        private EventHandler<OnGetRefundTransactionEventArgs> prvOnGetRefundTransaction;
        private EventHandler<OnGetTransferTransactionEventArgs> prvOnGetTransferTransaction;
        private EventHandler<OnGetChargeTransactionEventArgs> prvOnGetChargeTransaction;
        private EventHandler<OnSetCallBackEventArgs> prvOnSetCallBack;
        private EventHandler<OnGetLogsEventArgs> prvOnGetLogs;
        private EventHandler<OnUpdateUserCheckInEventArgs> prvOnUpdateUserCheckIn;
        private EventHandler<OnGetCardTransactionReportEventArgs> prvOnGetCardTransactionReport;
        private EventHandler<OnGetCardTransactionDetailedReportEventArgs> prvOnGetCardTransactionDetailedReport;
        private EventHandler<OnGetUserTransactionReportEventArgs> prvOnGetUserTransactionReport;
        private EventHandler<OnGetItemTransactionReportEventArgs> prvOnGetItemTransactionReport;
        private EventHandler<OnGetItemTransactionDetailedReportEventArgs> prvOnGetItemTransactionDetailedReport;
        private EventHandler<OnGetCardTransactionAggregateReportEventArgs> prvOnGetCardTransactionAggregateReport;
        private EventHandler<OnGetUserTransactionAggregateReportEventArgs> prvOnGetUserTransactionAggregateReport;
        private EventHandler<OnGetItemTransactionAggregateReportEventArgs> prvOnGetItemTransactionAggregateReport;
        private EventHandler<OnGetGroupDiscountsEventArgs> prvOnGetGroupDiscounts;
        private EventHandler<OnSetGroupDiscountEventArgs> prvOnSetGroupDiscount;
        private EventHandler<OnChargeTransactionPrintEventArgs> prvOnChargeTransactionPrint;
        private EventHandler<OnTransferTransactionPrintEventArgs> prvOnTransferTransactionPrint;
        private EventHandler<OnCheckActivationEventArgs> prvOnCheckActivation;
        private EventHandler<OnGetBuffetItemsEventArgs> prvOnGetBuffetItems;
        private EventHandler<OnAddBuffetItemEventArgs> prvOnAddBuffetItem;
        private EventHandler<OnEditBuffetItemEventArgs> prvOnEditBuffetItem;
        private EventHandler<OnDeleteBuffetItemEventArgs> prvOnDeleteBuffetItem;
        private EventHandler<OnInsertBuffetPurchaseTransactionEventArgs> prvOnInsertBuffetPurchaseTransaction;
        private EventHandler<OnEditBuffetPurchaseTransactionEventArgs> prvOnEditBuffetPurchaseTransaction;
        private EventHandler<OnGetBuffetPurchaseTransactionsEventArgs> prvOnGetBuffetPurchaseTransactions;
        private EventHandler<OnGetPurchaseTransactionDetailsListEventArgs> prvOnGetPurchaseTransactionDetailsList;
        private EventHandler<OnDeletePurchaseTransactionEventArgs> prvOnDeletePurchaseTransaction;
    }
}
