/*
 * Forwards the card, group, customer, report, settlement, settings and refund operations of
 * IClientSocket to the WCF channel held by the base client, offering up to four call shapes per
 * operation. The plain method calls the channel and waits; the Begin/End pair exposes the
 * channel's asynchronous pattern directly; the Async method hands a begin delegate, an end
 * delegate, a completed event, a user state and the input arguments to the base class's
 * InvokeAsync. In each Async method the begin delegate reads the inputs back by position from an
 * object array, and the end delegate returns the Result first with any out or ref values after it.
 * Beyond the events, this part of the class keeps no state of its own.
 */
namespace Minolin.CreditManagement.ClientSocket {
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket {
        
        /// <summary>
        /// The channel is called directly and its Result is returned unchanged, so the calling
        /// thread waits for the reply and any exception the channel throws reaches the caller
        /// uncaught.
        /// </summary>
        public Result RevokeSettlement(byte[] token, int userID) {
            return base.Channel.RevokeSettlement(token, userID);
        }
        
        /// <summary>
        /// Does not return the outcome. RevokeSettlementCompleted is handed to InvokeAsync as the
        /// completion event, and userState (null by default) goes with it so a caller can tell
        /// overlapping calls apart.
        /// </summary>
        public void RevokeSettlementAsync(byte[] token, int userID, object userState = null) {
            // The trailing arguments token and userID are given to InvokeAsync in the same order
            // the begin delegate reads them back, a[0] then a[1]. Reordering one side without the
            // other makes a cast throw InvalidCastException, or sends a value to the wrong
            // parameter when both have the same type.
            this.InvokeAsync<RevokeSettlementCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // Unboxing with (int) needs the boxed value to be exactly an int, which
                        // holds because userID is declared int. b and c are the callback and state
                        // supplied by the base class and are passed through untouched.
                        return base.Channel.BeginRevokeSettlement(((byte[])(a[0])), ((int)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // EndRevokeSettlement has no out parameter, so the array returned to
                        // InvokeAsync holds only the Result.
                        Result a = base.Channel.EndRevokeSettlement(n);
                        return new object[] {
							a};
                    }), RevokeSettlementCompleted, userState, token, userID);
        }
        
        /// <summary>
        /// For callers that manage the IAsyncResult themselves, the channel's begin call is exposed
        /// unchanged, with callback and asyncState forwarded as given.
        /// </summary>
        public System.IAsyncResult BeginRevokeSettlement(byte[] token, int userID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRevokeSettlement(token, userID, callback, asyncState);
        }
        
        /// <summary>
        /// Expects the IAsyncResult returned by BeginRevokeSettlement. Nothing here checks which
        /// operation it came from; the value goes straight to the channel.
        /// </summary>
        public Result EndRevokeSettlement(System.IAsyncResult result) {
            return base.Channel.EndRevokeSettlement(result);
        }

        /// <summary>
        /// LoadReportAsync passes the current value of this event to InvokeAsync at call time.
        /// Handlers attached after that call starts are not included for it, and null is passed if
        /// no handler is attached.
        /// </summary>
        public event System.EventHandler<LoadReportCompletedEventArgs> LoadReportCompleted;
        
        /// <summary>
        /// conditions is an untyped list of objects sent as given together with reportID. Nothing
        /// here checks its count or the types of its elements.
        /// </summary>
        public Result LoadReport(byte[] token, int reportID, System.Collections.Generic.List<object> conditions) {
            return base.Channel.LoadReport(token, reportID, conditions);
        }
        
        /// <summary>
        /// Three inputs follow userState in the InvokeAsync call: token, reportID and conditions,
        /// matching indexes 0 to 2 in the begin delegate.
        /// </summary>
        public void LoadReportAsync(byte[] token, int reportID, System.Collections.Generic.List<object> conditions, object userState = null) {
            this.InvokeAsync<LoadReportCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // A null conditions list survives the cast, since casting null to a
                        // reference type yields null instead of throwing.
                        return base.Channel.BeginLoadReport(((byte[])(a[0])), ((int)(a[1])), ((System.Collections.Generic.List<object>)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // EndLoadReport has no out parameter, so only the Result is packed for the
                        // completed event.
                        Result a = base.Channel.EndLoadReport(n);
                        return new object[] {
							a};
                    }), LoadReportCompleted, userState, token, reportID, conditions);
        }
        
        /// <summary>
        /// Forwards the begin call with the same three inputs as LoadReport, plus the callback and
        /// state.
        /// </summary>
        public System.IAsyncResult BeginLoadReport(byte[] token, int reportID, System.Collections.Generic.List<object> conditions, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadReport(token, reportID, conditions, callback, asyncState);
        }
        
        /// <summary>
        /// Takes the IAsyncResult from BeginLoadReport and returns the Result the channel produces
        /// for it.
        /// </summary>
        public Result EndLoadReport(System.IAsyncResult result) {
            return base.Channel.EndLoadReport(result);
        }

        /// <summary>
        /// GetCardsAsync passes the value this event holds at call time to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetCardsCompletedEventArgs> GetCardsCompleted;

        /// <summary>
        /// Every filter here is nullable but must be passed explicitly, whereas GetCardsAsync lets
        /// callers omit them. The matching cards come back through the out list alongside the
        /// Result.
        /// </summary>
        public Result GetCards(byte[] token, System.Nullable<int> cardID, string serialNumber, System.Nullable<int> groupID, System.Nullable<bool> status, System.Nullable<bool> isAssigned, out System.Collections.Generic.List<Card> cards) {
            return base.Channel.GetCards(token, cardID, serialNumber, groupID, status, isAssigned, out cards);
        }

        /// <summary>
        /// All five filters default to null, so GetCardsAsync(token) sends only the token with
        /// every filter null. userState sits after the filters, so it can only be given
        /// positionally once every filter has been supplied; otherwise use a named argument.
        /// </summary>
        public void GetCardsAsync(byte[] token, System.Nullable<int> cardID = null, string serialNumber = null, System.Nullable<int> groupID = null, System.Nullable<bool> status = null, System.Nullable<bool> isAssigned = null, object userState = null) {
            this.InvokeAsync<GetCardsCompletedEventArgs>(
            new Solmevel.ServiceModel.BeginOperationDelegate(
            delegate (object[] a, System.AsyncCallback b, object c) {
                // Nullable values box either as null or as the underlying value. For example,
                // cardID = 7 boxes an int 7 and (System.Nullable<int>)a[1] yields 7, while cardID
                // = null stores null and the cast yields a null int? without throwing.
                return base.Channel.BeginGetCards(((byte[])(a[0])), ((System.Nullable<int>)(a[1])), ((string)(a[2])), ((System.Nullable<int>)(a[3])), ((System.Nullable<bool>)(a[4])), ((System.Nullable<bool>)(a[5])), b, c);
            }), 
            new Solmevel.ServiceModel.EndOperationDelegate(
            delegate (System.IAsyncResult n) {
                // In the WCF asynchronous pattern, out parameters come before the IAsyncResult on
                // the End method, so the list variable is declared first and filled by
                // EndGetCards.
                System.Collections.Generic.List<Card> a;
                Result b = base.Channel.EndGetCards(out a, n);
                // Result goes first and the card list second. Every Async method in this file that
                // returns extra values puts the Result at index 0 and the extra values after it.
                return new object[] {
                b ,
                a};
            }), GetCardsCompleted, userState, token, cardID, serialNumber, groupID, status, isAssigned);
        }

        /// <summary>
        /// Starts the card query with the same five filters as GetCards; the out list is not part
        /// of the begin call.
        /// </summary>
        public System.IAsyncResult BeginGetCards(byte[] token, System.Nullable<int> cardID, string serialNumber, System.Nullable<int> groupID, System.Nullable<bool> status, System.Nullable<bool> isAssigned, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCards(token, cardID, serialNumber, groupID, status, isAssigned, callback, asyncState);
        }
        
        /// <summary>
        /// The out list is filled only here, at the end of the operation begun by BeginGetCards.
        /// </summary>
        public Result EndGetCards(out System.Collections.Generic.List<Card> cards, System.IAsyncResult result) {
                        return base.Channel.EndGetCards(out cards, result);
            
        }
        
        /// <summary>
        /// AddCardAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<AddCardCompletedEventArgs> AddCardCompleted;
        
        /// <summary>
        /// card is only sent. The identifier for the new card comes from the channel through
        /// cardID, next to the Result.
        /// </summary>
        public Result AddCard(byte[] token, Card card, out int cardID) {
            return base.Channel.AddCard(token, card, out cardID);
        }
        
        /// <summary>
        /// Only token and card are forwarded as inputs. The identifier is an output, so it appears
        /// in the end delegate instead of in the argument list.
        /// </summary>
        public void AddCardAsync(byte[] token, Card card, object userState = null) {
            this.InvokeAsync<AddCardCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // The second element is cast back to Card; a null card stays null through
                        // the cast.
                        return base.Channel.BeginAddCard(((byte[])(a[0])), ((Card)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The out int is boxed into the results array as an int, so whatever reads
                        // element 1 must unbox it as int.
                        int a;
                        Result b = base.Channel.EndAddCard(out a, n);
                        return new object[] {
							b,
							a};
                    }), AddCardCompleted, userState, token, card);
        }
        
        /// <summary>
        /// The begin call carries only the inputs; cardID is returned later by EndAddCard.
        /// </summary>
        public System.IAsyncResult BeginAddCard(byte[] token, Card card, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCard(token, card, callback, asyncState);
        }
        
        /// <summary>
        /// The identifier assigned to the new card becomes available only here.
        /// </summary>
        public Result EndAddCard(out int cardID, System.IAsyncResult result) {
                        return base.Channel.EndAddCard(out cardID, result);
            
        }
        
        /// <summary>
        /// EditCardAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<EditCardCompletedEventArgs> EditCardCompleted;
        
        /// <summary>
        /// card is passed by ref: after the call, the caller's variable holds whatever card the
        /// channel returned, while originalCard is only sent.
        /// </summary>
        public Result EditCard(byte[] token, ref Card card, Card originalCard) {
            return base.Channel.EditCard(token, ref card, originalCard);
        }
        
        /// <summary>
        /// Although card is declared ref, this method only reads it and never changes the caller's
        /// variable. The card returned by the service is delivered as the second element of the
        /// results instead.
        /// </summary>
        public void EditCardAsync(byte[] token, ref Card card, Card originalCard, object userState = null) {
            this.InvokeAsync<EditCardCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // A ref argument must be a variable, not a cast array element, so the
                        // boxed card is first copied into a local. Whatever BeginEditCard leaves
                        // in editedCard is not used afterwards.
                        var editedCard = ((Card)(a[1]));
                        return base.Channel.BeginEditCard(((byte[])(a[0])), ref editedCard, ((Card)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The local starts as null because a ref argument must be definitely
                        // assigned before the call. EndEditCard then overwrites it with the card
                        // from the reply.
                        Card editedCard = null;
                        Result b = base.Channel.EndEditCard(ref editedCard, n);
                        // Returns the Result first and the returned card second, the same order
                        // used by every edit and remove method in this file.
                        return new object[] {
							b,
                            editedCard};
                    }), EditCardCompleted, userState, token, card, originalCard);
        }
        
        /// <summary>
        /// card is by ref on the begin call as well, following the WCF asynchronous pattern in
        /// which ref values are sent by Begin and returned by End.
        /// </summary>
        public System.IAsyncResult BeginEditCard(byte[] token, ref Card card, Card originalCard, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditCard(token, ref card, originalCard, callback, asyncState);
        }
        
        /// <summary>
        /// The card returned by the service arrives here, through ref card, and not through
        /// BeginEditCard.
        /// </summary>
        public Result EndEditCard(ref Card card, System.IAsyncResult result) {
             return base.Channel.EndEditCard(ref card, result);
        }
        
        /// <summary>
        /// RemoveCardAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<RemoveCardCompletedEventArgs> RemoveCardCompleted;
        
        /// <summary>
        /// The card to remove is passed by ref, so the caller's variable may be replaced by the
        /// card the channel returns.
        /// </summary>
        public Result RemoveCard(byte[] token, ref Card card) {
            return base.Channel.RemoveCard(token, ref card);
        }
        
        /// <summary>
        /// As in EditCardAsync, the ref card is only read. The card returned by the service is the
        /// second element of the results, and the caller's variable keeps its old reference.
        /// </summary>
        public void RemoveCardAsync(byte[] token, ref Card card, object userState = null) {
            this.InvokeAsync<RemoveCardCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // The card is copied into a local so it can be passed by ref to
                        // BeginRemoveCard.
                        var removedCard = ((Card)(a[1]));
                        return base.Channel.BeginRemoveCard(((byte[])(a[0])), ref removedCard, b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // Starting as null satisfies definite assignment for the ref argument;
                        // EndRemoveCard supplies the returned card.
                        Card removedCard = null;
                        Result b = base.Channel.EndRemoveCard(ref removedCard, n);
                        return new object[] {
							b,removedCard};
                    }), RemoveCardCompleted, userState, token, card);
        }
        
        /// <summary>
        /// Sends the card by ref to the begin call; the returned card comes back only through
        /// EndRemoveCard.
        /// </summary>
        public System.IAsyncResult BeginRemoveCard(byte[] token, ref Card card, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveCard(token, ref card, callback, asyncState);
        }
        
        /// <summary>
        /// The caller's card variable is updated here with the card the channel returns for this
        /// operation.
        /// </summary>
        public Result EndRemoveCard(ref Card card, System.IAsyncResult result) {
                        return base.Channel.EndRemoveCard(ref card, result);
            
        }
        
        /// <summary>
        /// CardChangeStatusAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<CardChangeStatusCompletedEventArgs> CardChangeStatusCompleted;
        
        /// <summary>
        /// Sends one card identifier and the new bool status; only a Result comes back.
        /// </summary>
        public Result CardChangeStatus(byte[] token, int cardID, bool status) {
            return base.Channel.CardChangeStatus(token, cardID, status);
        }
        
        /// <summary>
        /// The arguments travel in the order token, cardID, status and are read back as a[0] to
        /// a[2].
        /// </summary>
        public void CardChangeStatusAsync(byte[] token, int cardID, bool status, object userState = null) {
            this.InvokeAsync<CardChangeStatusCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // (int) and (bool) unbox exactly the types declared on the parameters, so
                        // changing either parameter's type also requires changing the matching
                        // cast.
                        return base.Channel.BeginCardChangeStatus(((byte[])(a[0])), ((int)(a[1])), ((bool)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        Result a = base.Channel.EndCardChangeStatus(n);
                        return new object[] {
							a};
                    }), CardChangeStatusCompleted, userState, token, cardID, status);
        }
        
        public System.IAsyncResult BeginCardChangeStatus(byte[] token, int cardID, bool status, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCardChangeStatus(token, cardID, status, callback, asyncState);
        }
        
        public Result EndCardChangeStatus(System.IAsyncResult result) {
            return base.Channel.EndCardChangeStatus(result);
        }
        
        /// <summary>
        /// SetCardsGroupAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<SetCardsGroupCompletedEventArgs> SetCardsGroupCompleted;
        
        /// <summary>
        /// Sends a list of card identifiers and one groupID in a single call. groupID is nullable,
        /// so null is also a value that can be sent.
        /// </summary>
        public Result SetCardsGroup(byte[] token, System.Collections.Generic.List<int> cardIDs, System.Nullable<int> groupID) {
            return base.Channel.SetCardsGroup(token, cardIDs, groupID);
        }
        
        /// <summary>
        /// token, cardIDs and groupID follow userState and map to a[0], a[1] and a[2].
        /// </summary>
        public void SetCardsGroupAsync(byte[] token, System.Collections.Generic.List<int> cardIDs, System.Nullable<int> groupID, object userState = null) {
            this.InvokeAsync<SetCardsGroupCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // Casting a boxed null back to System.Nullable<int> yields a null int?
                        // instead of throwing, so a null groupID reaches BeginSetCardsGroup as
                        // null.
                        return base.Channel.BeginSetCardsGroup(((byte[])(a[0])), ((System.Collections.Generic.List<int>)(a[1])), ((System.Nullable<int>)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        Result a = base.Channel.EndSetCardsGroup(n);
                        return new object[] {
							a};
                    }), SetCardsGroupCompleted, userState, token, cardIDs, groupID);
        }
        
        /// <summary>
        /// Forwards the list and nullable group to the channel's begin call unchanged.
        /// </summary>
        public System.IAsyncResult BeginSetCardsGroup(byte[] token, System.Collections.Generic.List<int> cardIDs, System.Nullable<int> groupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCardsGroup(token, cardIDs, groupID, callback, asyncState);
        }
        
        public Result EndSetCardsGroup(System.IAsyncResult result) {
            return base.Channel.EndSetCardsGroup(result);
        }
        
        /// <summary>
        /// AddGroupAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<AddGroupCompletedEventArgs> AddGroupCompleted;
        
        /// <summary>
        /// Same shape as AddCard: the group is sent, and the identifier the channel returns comes
        /// back through groupID.
        /// </summary>
        public Result AddGroup(byte[] token, Group group, out int groupID) {
            return base.Channel.AddGroup(token, group, out groupID);
        }
        
        /// <summary>
        /// The group identifier is not an input, so only token and group are passed to InvokeAsync.
        /// </summary>
        public void AddGroupAsync(byte[] token, Group group, object userState = null) {
            this.InvokeAsync<AddGroupCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginAddGroup(((byte[])(a[0])), ((Group)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The group identifier is boxed as an int at index 1, after the Result.
                        int a;
                        Result b = base.Channel.EndAddGroup(out a, n);
                        return new object[] {
							b,
							a};
                    }), AddGroupCompleted, userState, token, group);
        }
        
        public System.IAsyncResult BeginAddGroup(byte[] token, Group group, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddGroup(token, group, callback, asyncState);
        }
        
        /// <summary>
        /// groupID is filled only when the operation is ended.
        /// </summary>
        public Result EndAddGroup(out int groupID, System.IAsyncResult result) {
            return base.Channel.EndAddGroup(out groupID, result);
        }
        
        /// <summary>
        /// EditGroupAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<EditGroupCompletedEventArgs> EditGroupCompleted;
        
        /// <summary>
        /// group is by ref and may be replaced by the group the channel returns; originalGroup is
        /// only sent.
        /// </summary>
        public Result EditGroup(byte[] token, ref Group group, Group originalGroup) {
            return base.Channel.EditGroup(token, ref group, originalGroup);
        }
        
        /// <summary>
        /// The ref group is only read here, and the returned group arrives as the second element of
        /// the results.
        /// </summary>
        public void EditGroupAsync(byte[] token, ref Group group, Group originalGroup, object userState = null) {
            this.InvokeAsync<EditGroupCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // The group is copied into a local because an array element cast cannot be
                        // passed by ref.
                        var editedGroup = ((Group)(a[1]));
                        return base.Channel.BeginEditGroup(((byte[])(a[0])), ref editedGroup, ((Group)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // Null is assigned only to satisfy definite assignment before the ref
                        // call; EndEditGroup fills the value.
                        Group editedGroup = null;
                        Result b = base.Channel.EndEditGroup(ref editedGroup, n);
                        return new object[] {
							b,
                            editedGroup};
                    }), EditGroupCompleted, userState, token, group, originalGroup);
        }
        
        /// <summary>
        /// Sends group by ref and originalGroup by value to the channel's begin call.
        /// </summary>
        public System.IAsyncResult BeginEditGroup(byte[] token, ref Group group, Group originalGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditGroup(token, ref group, originalGroup, callback, asyncState);
        }
        
        /// <summary>
        /// The edited group returned by the service is written back through ref group here.
        /// </summary>
        public Result EndEditGroup(ref Group group, System.IAsyncResult result) {
                        return base.Channel.EndEditGroup(ref group, result);
            
        }
        
        /// <summary>
        /// RemoveGroupAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<RemoveGroupCompletedEventArgs> RemoveGroupCompleted;
        
        /// <summary>
        /// The caller's group variable may be replaced by the group the channel returns.
        /// </summary>
        public Result RemoveGroup(byte[] token, ref Group group) {
            return base.Channel.RemoveGroup(token, ref group);
        }
        
        /// <summary>
        /// The ref group is read but never written; the returned group is the second element of the
        /// results.
        /// </summary>
        public void RemoveGroupAsync(byte[] token, ref Group group, object userState = null) {
            this.InvokeAsync<RemoveGroupCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // The local copy exists only so the group can be passed by ref to
                        // BeginRemoveGroup.
                        var removedGroup = ((Group)(a[1]));
                        return base.Channel.BeginRemoveGroup(((byte[])(a[0])), ref removedGroup, b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // Starts as null for definite assignment; EndRemoveGroup replaces it.
                        Group removedGroup = null;
                        Result b = base.Channel.EndRemoveGroup(ref removedGroup, n);
                        return new object[] {
							b,
                            removedGroup};
                    }), RemoveGroupCompleted, userState, token, group);
        }
        
        /// <summary>
        /// Sends group by ref; the returned group comes back through EndRemoveGroup.
        /// </summary>
        public System.IAsyncResult BeginRemoveGroup(byte[] token, ref Group group, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveGroup(token, ref group, callback, asyncState);
        }
        
        public Result EndRemoveGroup(ref Group group, System.IAsyncResult result) {
            return base.Channel.EndRemoveGroup(ref group, result);
        }
        
        /// <summary>
        /// GetGroupCardsAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetGroupCardsCompletedEventArgs> GetGroupCardsCompleted;
        
        /// <summary>
        /// Unlike the filters of GetCards, groupID is not nullable here. The group's cards are
        /// returned through the out list.
        /// </summary>
        public Result GetGroupCards(byte[] token, int groupID, out System.Collections.Generic.List<Card> cards) {
            return base.Channel.GetGroupCards(token, groupID, out cards);
        }
        
        /// <summary>
        /// Only token and groupID are inputs; the card list is returned through the end delegate.
        /// </summary>
        public void GetGroupCardsAsync(byte[] token, int groupID, object userState = null) {
            this.InvokeAsync<GetGroupCardsCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginGetGroupCards(((byte[])(a[0])), ((int)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The list is filled by EndGetGroupCards and placed after the Result.
                        System.Collections.Generic.List<Card> a;
                        Result b = base.Channel.EndGetGroupCards(out a, n);
                        return new object[] {
							b,
							a};
                    }), GetGroupCardsCompleted, userState, token, groupID);
        }

        /// <summary>
        /// Starts the group card query with only the token and group identifier.
        /// </summary>
        public System.IAsyncResult BeginGetGroupCards(byte[] token, int groupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroupCards(token, groupID, callback, asyncState);
        }
        
        /// <summary>
        /// The out list is filled here, when the operation is ended.
        /// </summary>
        public Result EndGetGroupCards(out System.Collections.Generic.List<Card> cards, System.IAsyncResult result) {
            return base.Channel.EndGetGroupCards(out cards, result);
        }
        
        /// <summary>
        /// GetGroupItemsAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetGroupItemsCompletedEventArgs> GetGroupItemsCompleted;
        
        /// <summary>
        /// Returns Item objects, not Card objects, for the given group through the out list.
        /// </summary>
        public Result GetGroupItems(byte[] token, int groupID, out System.Collections.Generic.List<Item> items) {
            return base.Channel.GetGroupItems(token, groupID, out items);
        }
        
        /// <summary>
        /// Same two inputs as GetGroupCardsAsync; the list is delivered through the results array.
        /// </summary>
        public void GetGroupItemsAsync(byte[] token, int groupID, object userState = null) {
            this.InvokeAsync<GetGroupItemsCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginGetGroupItems(((byte[])(a[0])), ((int)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The Item list becomes element 1 of the results, after the Result.
                        System.Collections.Generic.List<Item> a;
                        Result b = base.Channel.EndGetGroupItems(out a, n);
                        return new object[] {
							b,
							a};
                    }), GetGroupItemsCompleted, userState, token, groupID);
        }
        
        /// <summary>
        /// Starts the group item query with the token and group identifier.
        /// </summary>
        public System.IAsyncResult BeginGetGroupItems(byte[] token, int groupID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroupItems(token, groupID, callback, asyncState);
        }
        
        /// <summary>
        /// The Item list is filled only here, when the operation is ended.
        /// </summary>
        public Result EndGetGroupItems(out System.Collections.Generic.List<Item> items, System.IAsyncResult result) {
            return base.Channel.EndGetGroupItems(out items, result);
        }
        
        /// <summary>
        /// GetCustomersAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetCustomersCompletedEventArgs> GetCustomersCompleted;
        
        /// <summary>
        /// Sends seven search values, six strings and a nullable status, and gets two lists back:
        /// customers and customerCardsList.
        /// </summary>
        public Result GetCustomers(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, System.Nullable<bool> status, out System.Collections.Generic.List<Customer> customers, out System.Collections.Generic.List<Card> customerCardsList) {
            return base.Channel.GetCustomers(token, firstName, lastName, serialNumber, nationalCode, phone, cellPhone, status, out customers, out customerCardsList);
        }
        
        /// <summary>
        /// Unlike GetCardsAsync, none of the search values has a default, so all must be given;
        /// only userState is optional.
        /// </summary>
        public void GetCustomersAsync(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, System.Nullable<bool> status, object userState = null) {
            this.InvokeAsync<GetCustomersCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // Indexes 1 to 6 are all strings, read back in the order firstName,
                        // lastName, serialNumber, nationalCode, phone, cellPhone. Because they
                        // share one type, swapping two in either list would not throw but would
                        // send values under the wrong names.
                        return base.Channel.BeginGetCustomers(((byte[])(a[0])), ((string)(a[1])), ((string)(a[2])), ((string)(a[3])), ((string)(a[4])), ((string)(a[5])), ((string)(a[6])), ((System.Nullable<bool>)(a[7])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // Both out lists are declared before the End call, which fills them.
                        System.Collections.Generic.List<Customer> a;
                        System.Collections.Generic.List<Card> cardsList;
                        // EndGetCustomers takes both out lists before the IAsyncResult, in the
                        // same order as the synchronous method's outputs.
                        Result b = base.Channel.EndGetCustomers(out a, out cardsList, n);
                        // This is the only three-element results array in the file: Result, then
                        // customers, then the card list.
                        return new object[] {
							b,
							a,
							cardsList};
                    }), GetCustomersCompleted, userState, token, firstName, lastName, serialNumber, nationalCode, phone, cellPhone, status);
        }
        
        public System.IAsyncResult BeginGetCustomers(byte[] token, string firstName, string lastName, string serialNumber, string nationalCode, string phone, string cellPhone, System.Nullable<bool> status, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomers(token, firstName, lastName, serialNumber, nationalCode, phone, cellPhone, status, callback, asyncState);
        }
        
        /// <summary>
        /// Both lists are filled only here, at the end of the operation.
        /// </summary>
        public Result EndGetCustomers(out System.Collections.Generic.List<Customer> customers, out System.Collections.Generic.List<Card> customerCardsList, System.IAsyncResult result) {
            return base.Channel.EndGetCustomers(out customers, out customerCardsList, result);
        }
        
        /// <summary>
        /// GetCustomerWithCardIdAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetCustomerWithCardIdCompletedEventArgs> GetCustomerWithCardIdCompleted;
        
        /// <summary>
        /// Looks up one customer by card identifier; the customer arrives through the out
        /// parameter.
        /// </summary>
        public Result GetCustomerWithCardId(byte[] token, int cardId, out Customer customer) {
            return base.Channel.GetCustomerWithCardId(token, cardId, out customer);
        }
        
        public void GetCustomerWithCardIdAsync(byte[] token, int cardId, object userState = null) {
            this.InvokeAsync<GetCustomerWithCardIdCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginGetCustomerWithCardId(((byte[])(a[0])), ((int)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The customer returned by EndGetCustomerWithCardId is placed after the
                        // Result.
                        Customer a;
                        Result b = base.Channel.EndGetCustomerWithCardId(out a, n);
                        return new object[] {
							b,
							a};
                    }), GetCustomerWithCardIdCompleted, userState, token, cardId);
        }
        
        public System.IAsyncResult BeginGetCustomerWithCardId(byte[] token, int cardId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCustomerWithCardId(token, cardId, callback, asyncState);
        }
        
        /// <summary>
        /// The customer is available only after the matching begin call's IAsyncResult is ended
        /// here.
        /// </summary>
        public Result EndGetCustomerWithCardId(out Customer customer, System.IAsyncResult result) {
            return base.Channel.EndGetCustomerWithCardId(out customer, result);
        }
        
        /// <summary>
        /// AddCustomerAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<AddCustomerCompletedEventArgs> AddCustomerCompleted;
        
        /// <summary>
        /// The customer is sent, and the identifier the channel returns comes back through
        /// customerID.
        /// </summary>
        public Result AddCustomer(byte[] token, Customer customer, out int customerID) {
            return base.Channel.AddCustomer(token, customer, out customerID);
        }
        
        public void AddCustomerAsync(byte[] token, Customer customer, object userState = null) {
            this.InvokeAsync<AddCustomerCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginAddCustomer(((byte[])(a[0])), ((Customer)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The customer identifier is boxed as an int at index 1 of the results.
                        int a;
                        Result b = base.Channel.EndAddCustomer(out a, n);
                        return new object[] {
							b,
							a};
                    }), AddCustomerCompleted, userState, token, customer);
        }
        
        public System.IAsyncResult BeginAddCustomer(byte[] token, Customer customer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddCustomer(token, customer, callback, asyncState);
        }
        
        public Result EndAddCustomer(out int customerID, System.IAsyncResult result) {
            return base.Channel.EndAddCustomer(out customerID, result);
        }
        
        /// <summary>
        /// EditCustomerAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<EditCustomerCompletedEventArgs> EditCustomerCompleted;
        
        /// <summary>
        /// customer is by ref and may be replaced by the returned customer; originalCustomer is
        /// only sent.
        /// </summary>
        public Result EditCustomer(byte[] token, ref Customer customer, Customer originalCustomer) {
            return base.Channel.EditCustomer(token, ref customer, originalCustomer);
        }
        
        /// <summary>
        /// The ref customer is only read. The customer returned by the service is the second
        /// element of the results, not written back to the caller's variable.
        /// </summary>
        public void EditCustomerAsync(byte[] token, ref Customer customer, Customer originalCustomer, object userState = null) {
            this.InvokeAsync<EditCustomerCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // The customer is copied into a local so it can be passed by ref.
                        var editedCustomer = ((Customer)(a[1]));
                        return base.Channel.BeginEditCustomer(((byte[])(a[0])), ref editedCustomer, ((Customer)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // Null satisfies definite assignment; EndEditCustomer fills in the
                        // returned customer.
                        Customer editedCustomer = null;
                        Result b = base.Channel.EndEditCustomer(ref editedCustomer, n);
                        return new object[] {
							b,
                            editedCustomer};
                    }), EditCustomerCompleted, userState, token, customer, originalCustomer);
        }
        
        public System.IAsyncResult BeginEditCustomer(byte[] token, ref Customer customer, Customer originalCustomer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditCustomer(token, ref customer, originalCustomer, callback, asyncState);
        }
        
        public Result EndEditCustomer(ref Customer customer, System.IAsyncResult result) {
            return base.Channel.EndEditCustomer(ref customer, result);
        }
        
        /// <summary>
        /// RemoveCustomerAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<RemoveCustomerCompletedEventArgs> RemoveCustomerCompleted;
        
        /// <summary>
        /// The caller's customer variable may be replaced by the customer the channel returns.
        /// </summary>
        public Result RemoveCustomer(byte[] token, ref Customer customer) {
            return base.Channel.RemoveCustomer(token, ref customer);
        }
        
        /// <summary>
        /// The ref customer is read but not written; the returned customer is element 1 of the
        /// results.
        /// </summary>
        public void RemoveCustomerAsync(byte[] token, ref Customer customer, object userState = null) {
            this.InvokeAsync<RemoveCustomerCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // The local copy exists only to pass the customer by ref to
                        // BeginRemoveCustomer.
                        var removedCustomer = ((Customer)(a[1]));
                        return base.Channel.BeginRemoveCustomer(((byte[])(a[0])), ref removedCustomer, b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // Starts as null for definite assignment; EndRemoveCustomer supplies the
                        // value.
                        Customer removedCustomer = null;
                        Result b = base.Channel.EndRemoveCustomer(ref removedCustomer, n);
                        return new object[] {
							b,
                            removedCustomer};
                    }), RemoveCustomerCompleted, userState, token, customer);
        }
        
        public System.IAsyncResult BeginRemoveCustomer(byte[] token, ref Customer customer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveCustomer(token, ref customer, callback, asyncState);
        }
        
        public Result EndRemoveCustomer(ref Customer customer, System.IAsyncResult result) {
            return base.Channel.EndRemoveCustomer(ref customer, result);
        }
        
        /// <summary>
        /// CustomerChangeStatusAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<CustomerChangeStatusCompletedEventArgs> CustomerChangeStatusCompleted;
        
        /// <summary>
        /// Sends two flags with the customer identifier, status and isDeactiveCard, both passed
        /// unchanged to the channel.
        /// </summary>
        public Result CustomerChangeStatus(byte[] token, int customerID, bool status, bool isDeactiveCard) {
            return base.Channel.CustomerChangeStatus(token, customerID, status, isDeactiveCard);
        }
        
        /// <summary>
        /// The four arguments after userState map to a[0] to a[3]. status and isDeactiveCard are
        /// both bool, so swapping them in either list would not throw but would exchange their
        /// meanings.
        /// </summary>
        public void CustomerChangeStatusAsync(byte[] token, int customerID, bool status, bool isDeactiveCard, object userState = null) {
            this.InvokeAsync<CustomerChangeStatusCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginCustomerChangeStatus(((byte[])(a[0])), ((int)(a[1])), ((bool)(a[2])), ((bool)(a[3])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        Result a = base.Channel.EndCustomerChangeStatus(n);
                        return new object[] {
							a};
                    }), CustomerChangeStatusCompleted, userState, token, customerID, status, isDeactiveCard);
        }
        
        public System.IAsyncResult BeginCustomerChangeStatus(byte[] token, int customerID, bool status, bool isDeactiveCard, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCustomerChangeStatus(token, customerID, status, isDeactiveCard, callback, asyncState);
        }
        
        public Result EndCustomerChangeStatus(System.IAsyncResult result) {
            return base.Channel.EndCustomerChangeStatus(result);
        }
        
        /// <summary>
        /// CustomerChangeCardAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<CustomerChangeCardCompletedEventArgs> CustomerChangeCardCompleted;
        
        /// <summary>
        /// Sends a customer identifier and a card identifier. The outcome is reported both as a
        /// Result and as a ChangeCardResult out value.
        /// </summary>
        public Result CustomerChangeCard(byte[] token, int customerID, int cardID, out ChangeCardResult changeCardResult) {
            return base.Channel.CustomerChangeCard(token, customerID, cardID, out changeCardResult);
        }
        
        public void CustomerChangeCardAsync(byte[] token, int customerID, int cardID, object userState = null) {
            this.InvokeAsync<CustomerChangeCardCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // customerID and cardID are both int and are read as a[1] then a[2];
                        // swapping them would not throw.
                        return base.Channel.BeginCustomerChangeCard(((byte[])(a[0])), ((int)(a[1])), ((int)(a[2])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // The ChangeCardResult from EndCustomerChangeCard is placed after the
                        // Result.
                        ChangeCardResult a;
                        Result b = base.Channel.EndCustomerChangeCard(out a, n);
                        return new object[] {
							b,
							a};
                    }), CustomerChangeCardCompleted, userState, token, customerID, cardID);
        }
        
        public System.IAsyncResult BeginCustomerChangeCard(byte[] token, int customerID, int cardID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCustomerChangeCard(token, customerID, cardID, callback, asyncState);
        }
        
        public Result EndCustomerChangeCard(out ChangeCardResult changeCardResult, System.IAsyncResult result) {
            return base.Channel.EndCustomerChangeCard(out changeCardResult, result);
        }

        /// <summary>
        /// GetSettingsAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<GetSettingsCompletedEventArgs> GetSettingsCompleted;

        /// <summary>
        /// Only the token is sent; the settings come back through the out parameter.
        /// </summary>
        public Result GetSettings(byte[] token, out Setting setting)
        {
            return base.Channel.GetSettings(token, out setting);
        }

        /// <summary>
        /// The only input is the token, so InvokeAsync receives a single trailing argument.
        /// </summary>
        public void GetSettingsAsync(byte[] token, object userState = null)
        {
            this.InvokeAsync<GetSettingsCompletedEventArgs>(
                    new Solmevel.ServiceModel.BeginOperationDelegate(
                        delegate (object[] a, System.AsyncCallback b, object c) {
                            // With a single input, the begin delegate reads only a[0].
                            return base.Channel.BeginGetSettings(((byte[])(a[0])), b, c);
                        }),
                    new Solmevel.ServiceModel.EndOperationDelegate(
                        delegate (System.IAsyncResult n) {
                            // The Setting from EndGetSettings becomes element 1 of the results.
                            Setting a;
                            Result b = base.Channel.EndGetSettings(out a, n);
                            return new object[] {
                                    b,
                                    a};
                        }), GetSettingsCompleted, userState, token);
        }
        
        public System.IAsyncResult BeginGetSettings(byte[] token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetSettings(token, callback, asyncState);
        }
        
        public Result EndGetSettings(out Setting setting, System.IAsyncResult result)
        {
            return base.Channel.EndGetSettings(out setting, result);
        }
        
        /// <summary>
        /// SetSettingsAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<SetSettingsCompletedEventArgs> SetSettingsCompleted;
        
        /// <summary>
        /// Sends the whole Setting object and returns only a Result.
        /// </summary>
        public Result SetSettings(byte[] token, Setting setting) {
            return base.Channel.SetSettings(token, setting);
        }
        
        public void SetSettingsAsync(byte[] token, Setting setting, object userState = null) {
            this.InvokeAsync<SetSettingsCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        return base.Channel.BeginSetSettings(((byte[])(a[0])), ((Setting)(a[1])), b, c);
                    }), 
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        Result a = base.Channel.EndSetSettings(n);
                        return new object[] {
							a};
                    }), SetSettingsCompleted, userState, token, setting);
        }
        
        public System.IAsyncResult BeginSetSettings(byte[] token, Setting setting, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSettings(token, setting, callback, asyncState);
        }
        
        public Result EndSetSettings(System.IAsyncResult result) {
            return base.Channel.EndSetSettings(result);
        }

        /// <summary>
        /// RefundCardAsync passes this event's current value to InvokeAsync.
        /// </summary>
        public event System.EventHandler<RefundCardCompletedEventArgs> RefundCardCompleted;

        /// <summary>
        /// amount is a long passed to the channel without any range check here, so zero or negative
        /// values reach the service unchanged.
        /// </summary>
        public Result RefundCard(byte[] token, int cardID, long amount) {
            return base.Channel.RefundCard(token, cardID, amount);
        }

        /// <summary>
        /// The outcome is handed to InvokeAsync through RefundCardCompleted, with the Result as the
        /// only element of the results.
        /// </summary>
        public void RefundCardAsync(byte[] token, int cardID, long amount, object userState = null)
        {
            this.InvokeAsync<RefundCardCompletedEventArgs>(
                new Solmevel.ServiceModel.BeginOperationDelegate(
                    delegate (object[] a, System.AsyncCallback b, object c) {
                        // (long)a[2] succeeds because amount is declared long and is therefore
                        // boxed as a long. For example, an int literal 1500 is converted to long
                        // 1500 at the call before boxing, so the unbox still works.
                        return base.Channel.BeginRefundCard(((byte[])(a[0])), ((int)(a[1])), ((long)(a[2])), b, c);
                    }),
                new Solmevel.ServiceModel.EndOperationDelegate(
                    delegate (System.IAsyncResult n) {
                        // EndRefundCard returns only a Result, which is packed alone.
                        Result a = base.Channel.EndRefundCard(n);
                        return new object[] {
							a};
                    }), RefundCardCompleted, userState, token, cardID, amount);
        }
    }
}
