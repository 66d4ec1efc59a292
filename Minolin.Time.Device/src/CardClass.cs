/*
 * Reads and changes access cards in a database through typed table adapters, and turns the rows
 * into the plain result classes declared at the end. The read methods choose a query, map nullable
 * columns to defaults, and return a one-item list holding a sentinel id if anything throws. Each
 * of the four write methods takes the shared static lock, opens the card adapter's connection, and
 * runs its checks, its writes and an audit log entry in one ReadCommitted transaction. They
 * release the lock once the writes are done, before logging and committing. A connection that
 * fails to open leaves only the error Utility put into the Result.
 */
using Minolin.Time.Device.CardDataSetTableAdapters;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Minolin.Time.Device
{
    public static class CardClass
    {
        /// <summary>
        /// The single lock shared by AddCard, EditCard, RemoveCard and EditCardStatus, so the
        /// duplicate and unreturned-card checks and the writes that follow them never interleave
        /// between threads in this process.
        /// </summary>
        private volatile static object CardAsync = new object();

        /// <summary>
        /// Returns one entry per card status with its count, visible to the actor according to
        /// their role. Statuses 1 to 4 are always present: one missing from the query is appended
        /// with a count of 0, after the queried rows. For example, rows {1:5, 3:2} become [1:5,
        /// 3:2, 2:0, 4:0]. If anything throws, the list holds only status 255 and callers must
        /// check for it.
        /// </summary>
        public static List<CardStatus> GetCardInfos(int actorID)
        {
            List<CardStatus> result;
            try
            {
                var roleID = UserUtil.GetRoleIDByUserID(actorID, null);
                // Starts as an empty table, so a role matching no case below yields just the four
                // padded statuses with zero counts.
                var acTable = new CardDataSet.CardStatusDataTable();
                switch (roleID)
                {
                    case (byte)UserRole.NormalUser:
                    case (byte)UserRole.Operator:
                    case (byte)UserRole.TeamLeader:
                        // These three roles share a query that is also filtered by the actor's id.
                        // Only the chief supervisor query takes no actor id.
                        acTable = new CardStatusTableAdapter().GetCardStatusesByNotRoleID4(actorID);
                        break;
                    case (byte)UserRole.ChiefSupervisor:
                        acTable = new CardStatusTableAdapter().GetCardStatuses();
                        break;
                }

                // A null count becomes 0 so that queried and padded entries look the same to
                // callers.
                result = acTable.Select(
                    n => new CardStatus
                    {
                        CardStatusID = n.CardStatusID,
                        StatusCount = n.IsStatusCountNull() ? 0 : n.StatusCount
                    }).ToList();

                if (result.FirstOrDefault(n => n.CardStatusID == 1) == null)
                    result.Add(new CardStatus { CardStatusID = 1 });

                if (result.FirstOrDefault(n => n.CardStatusID == 2) == null)
                    result.Add(new CardStatus { CardStatusID = 2 });

                if (result.FirstOrDefault(n => n.CardStatusID == 3) == null)
                    result.Add(new CardStatus { CardStatusID = 3 });

                if (result.FirstOrDefault(n => n.CardStatusID == 4) == null)
                    result.Add(new CardStatus { CardStatusID = 4 });
            }
            catch
            {
                result = new List<CardStatus>();
                result.Add(new CardStatus { CardStatusID = 255 });
            }
            return result;
        }

        /// <summary>
        /// Lists the cards with the given status, filtered by role like GetCardInfos, with today's
        /// date passed to both queries. Null name and personnel code columns become empty strings,
        /// and a null user id stays null, so a card without a holder has UserID == null. On failure
        /// it returns a single card with CardID -1.
        /// </summary>
        public static List<Card> GetCards(byte statusID, int actorID)
        {
            List<Card> result;
            try
            {
                var roleID = UserUtil.GetRoleIDByUserID(actorID, null);
                // Left empty for roles outside the cases below, which then get an empty list, not
                // the -1 sentinel.
                var acTable = new CardDataSet.CardDataTable();
                switch (roleID)
                {
                    case (byte)UserRole.NormalUser:
                    case (byte)UserRole.Operator:
                    case (byte)UserRole.TeamLeader:
                        acTable = new CardTableAdapter().GetCardsByNotRoleID4(statusID, actorID, DateTime.Today);
                        break;
                    case (byte)UserRole.ChiefSupervisor:
                        acTable = new CardTableAdapter().GetCards(statusID, DateTime.Today);
                        break;
                }

                result = acTable.Select(n =>
                        new Card
                        {
                            CardID = n.CardID,
                            CardLabel = n.CardLabel,
                            CardSerial = n.CardSerial,
                            CardStatusID = n.CardStatusID,
                            CardTypeID = n.CardTypeID,
                            FirstName = n.IsFirstNameNull() ? string.Empty : n.FirstName,
                            LastName = n.IsLastNameNull() ? string.Empty : n.LastName,
                            OrganizationID = n.OrganizationID,
                            PersonelCode = n.IsPersonelCodeNull() ? string.Empty : n.PersonelCode,
                            UserID = n.IsUserIDNull() ? (int?)null : n.UserID
                        }).ToList();
            }
            catch
            {
                result = new List<Card>();
                result.Add(new Card { CardID = -1 });
            }
            return result;
        }

        /// <summary>
        /// Inserts a card and, when UserID is set, an assignment to that user starting today with
        /// no expiry. It refuses a serial already used in the organization, and a user who still
        /// holds a card. On success result.Value is the new id as a string, and card.CardID is
        /// overwritten with it.
        /// </summary>
        public static Result AddCard(Card card, int actorID)
        {
            // Tracks whether this call still holds the lock, so the outer finally releases it only
            // when the early release inside the transaction was not reached, and never exits
            // twice.
            bool lockActive = false;
            Result result = new Result();
            CardTableAdapter tableAdapter = new CardTableAdapter();
            var cn = tableAdapter.Connection;
            // The lock is taken before the try, so the finally can never run Monitor.Exit for a
            // lock that was not entered.
            Monitor.Enter(CardAsync); lockActive = true;
            try
            {
            try
            { cn.Open(); }
            catch (Exception ex)
            { Utility.SetResultByException(result, Entity.Card, ex); }
            // Open fails only inside the try above, so if the state is not Open the result already
            // carries the error and all database work is skipped.
            if (cn.State == System.Data.ConnectionState.Open)
            {
                var trans = cn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    CardAssignTableAdapter assignTableAdapter = new CardAssignTableAdapter();
                    // The assignment adapter shares the card adapter's connection and transaction,
                    // so the card row and its assignment commit or roll back together.
                    assignTableAdapter.Connection = cn;
                    tableAdapter.Transaction = assignTableAdapter.Transaction = trans;


                    // Passing null as the excluded card id checks the serial against every card in
                    // the organization, and the user's cards against every card. EditCard passes
                    // the card's own id so the card does not count as its own duplicate, nor as a
                    // card its holder has not returned.
                    if (tableAdapter.GetCardDuplicate(card.CardSerial, card.OrganizationID, null).Value > 0)
                    {
                        // The checks run in order, and the first failing check sets the error
                        // type. IsSucceeded is left false and the transaction is closed with the
                        // connection without a commit.
                        result.ErrorType = Framework.ErrorType.CardIsDuplicate;
                    }
                    else if (card.UserID.HasValue && Convert.ToInt32(assignTableAdapter.GetUserCountValidCards(card.UserID.Value, DateTime.Today, null)) > 0)
                    {
                        result.ErrorType = Framework.ErrorType.UserHasNotReturnedCard;
                    }
                    else
                    {
                        // InsertCard's return value is taken as the new card id, and the
                        // assignment row below depends on it.
                        card.CardID = Convert.ToInt32(tableAdapter.InsertCard(card.CardSerial, card.CardTypeID, card.CardStatusID, card.CardLabel, card.OrganizationID));
                        if (card.UserID.HasValue)
                            assignTableAdapter.InsertCardAssign(card.CardID, card.UserID.Value, DateTime.Today, null);

                        // The lock is released here, after both inserts and before logging and
                        // committing. It is not held while the log entry is written.
                        Monitor.Exit(CardAsync); lockActive = false;

                        // The log entry is written inside the same transaction, so a rollback also
                        // removes it.
                        LogClass.AddLog(actorID, LogAction.ADD, Entity.Card, card.CardID, trans);


                        trans.Commit();
                        result.Value = card.CardID.ToString();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    // After a rollback, the error log entry is written without the transaction, so
                    // it is kept even though the card changes are undone.
                    trans.Rollback();
                    bool isSendLog;
                    Utility.SetResultByException(result, Entity.Card, ex, out isSendLog);
                    if (isSendLog)
                        LogClass.AddLog(actorID, LogAction.DatabaseOperationError, Entity.Card, null);
                }
                finally { cn.Close(); }
            }
            }
            finally
            {
            // This exit covers every path that did not reach the early release: the connection
            // failed to open, a duplicate or unreturned card was found, or an exception was thrown.
            if (lockActive)
                Monitor.Exit(CardAsync);
            }

            return result;
        }

        /// <summary>
        /// Updates a card's serial, type, label and status. When UserID is set, it either reopens
        /// that user's assignment of the card or creates a new one dated today. It returns the same
        /// duplicate and unreturned-card errors as AddCard, and on success it sets no value.
        /// </summary>
        public static Result EditCard(Card card, int actorID)
        {
            bool lockActive = false;
            Result result = new Result();
            CardTableAdapter tableAdapter = new CardTableAdapter();
            var cn = tableAdapter.Connection;
            Monitor.Enter(CardAsync); lockActive = true;
            try
            {
            try
            { cn.Open(); }
            catch (Exception ex)
            { Utility.SetResultByException(result, Entity.Card, ex); }
            if (cn.State == System.Data.ConnectionState.Open)
            {
                var trans = cn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    CardAssignTableAdapter assignTableAdapter = new CardAssignTableAdapter();
                    assignTableAdapter.Connection = cn;
                    tableAdapter.Transaction = assignTableAdapter.Transaction = trans;

                    // The card's own id is passed as the excluded id, so an unchanged serial does
                    // not count as a duplicate of itself.
                    if (tableAdapter.GetCardDuplicate(card.CardSerial, card.OrganizationID, card.CardID).Value > 0)
                    {
                        result.ErrorType = Framework.ErrorType.CardIsDuplicate;

                    }
                    else if (card.UserID.HasValue && Convert.ToInt32(assignTableAdapter.GetUserCountValidCards(card.UserID.Value, DateTime.Today, card.CardID)) > 0)
                    {
                        result.ErrorType = Framework.ErrorType.UserHasNotReturnedCard;
                    }
                    else
                    {
                        // The argument order here differs from InsertCard: label comes before
                        // status, and the card id comes last.
                        tableAdapter.UpdateCard(card.CardSerial, card.CardTypeID, card.CardLabel, card.CardStatusID, card.CardID);
                        if (card.UserID.HasValue)
                        {
                            //بازپس گیری امروزی کارت
                            if (assignTableAdapter.UpdateUserCardExpireDateToNULL(card.CardID, card.UserID.Value, DateTime.Today) == 0)
                            {
                                //واگذاری کارت
                                assignTableAdapter.InsertCardAssign(card.CardID, card.UserID.Value, DateTime.Today, null);
                            }
                        }
                        // Released at the same point as in AddCard: after the writes, before the
                        // log and commit.
                        Monitor.Exit(CardAsync); lockActive = false;
                        LogClass.AddLog(actorID, LogAction.EDIT, Entity.Card, card.CardID, trans);
                        trans.Commit();
                        result.IsSucceeded = true;
                    }
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    bool isSendLog;
                    Utility.SetResultByException(result, Entity.Card, ex, out isSendLog);
                    if (isSendLog)
                        LogClass.AddLog(actorID, LogAction.EditWithoutSave, Entity.Card, card.CardID);
                }
                finally { cn.Close(); }
            }
            }
            finally
            {
            if (lockActive)
                Monitor.Exit(CardAsync);
            }

            return result;
        }

        /// <summary>
        /// Deletes a card by id under the lock and transaction, then logs the delete in the same
        /// transaction. Only the card adapter is used here, and no assignment rows are written by
        /// this method. A delete that throws is rolled back and may be logged as DeletWithoutSave.
        /// </summary>
        public static Result RemoveCard(int cardID, int actorID)
        {
            bool lockActive = false;
            Result result = new Result();
            CardTableAdapter tableAdapter = new CardTableAdapter();
            var cn = tableAdapter.Connection;
            Monitor.Enter(CardAsync); lockActive = true;
            try
            {
            try
            { cn.Open(); }
            catch (Exception ex)
            { Utility.SetResultByException(result, Entity.Card, ex); }
            if (cn.State == System.Data.ConnectionState.Open)
            {
                var trans = cn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    tableAdapter.Transaction = trans;
                    tableAdapter.DeleteCard(cardID);
                    Monitor.Exit(CardAsync); lockActive = false;
                    LogClass.AddLog(actorID, LogAction.DELETE, Entity.Card, cardID, trans);

                    trans.Commit();
                    result.IsSucceeded = true;
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    bool isSendLog;
                    Utility.SetResultByException(result, Entity.Card, ex, out isSendLog);
                    if (isSendLog)
                        LogClass.AddLog(actorID, LogAction.DeletWithoutSave, Entity.Card, cardID);
                }
                finally { cn.Close(); }
            }
            }
            finally
            {
            if (lockActive)
                Monitor.Exit(CardAsync);
            }

            return result;
        }

        /// <summary>
        /// Lists the free cards of an organization for today, passing userID through to the query
        /// unchanged, null included. On failure the list holds a single item with CardID -1.
        /// </summary>
        public static List<CardInfo> GetFreeCards(byte organizationID, int? userID)
        {
            List<CardInfo> result;
            try
            {
                result = new CardDataSetTableAdapters.CardInfoTableAdapter()
                    .GetFreeCards(organizationID, DateTime.Today, userID)
                    .Select(n => new CardInfo
                    {
                        CardID = n.CardID,
                        CardLabel = n.CardLabel,
                        OrganizationID = n.OrganizationID
                    })
                    .ToList();
            }
            catch
            {
                result = new List<CardInfo>();
                result.Add(new CardInfo { CardID = -1 });
            }
            return result;
        }

        /// <summary>
        /// Searches cards by personnel code, label or serial, filtered by the optional status and
        /// type and by the organization. Label and serial share one query: the keyword goes into
        /// the label slot or the serial slot, and the other slot gets null.
        /// </summary>
        public static List<CardSearch> AdvancedSearchCard(CardSearchParameter parameter, string keyWord, byte? cardTypeID, byte? CardStatusID, byte organization)
        {
            List<CardSearch> result;
            try
            {
                // A parameter value matching no case leaves this null. The Select below then
                // throws, and the catch returns the -1 sentinel.
                CardDataSet.SearchCardDataTable acTable = null;
                switch (parameter)
                {
                    case CardSearchParameter.ByPersonnelCode:
                        acTable = new SearchCardTableAdapter().GetAdvancedSearchByPersonelCode(CardStatusID, cardTypeID, keyWord, organization);
                        break;
                    case CardSearchParameter.ByCardLabel:
                        acTable = new SearchCardTableAdapter().GetAdvancedSearchByCard(null, keyWord, CardStatusID, cardTypeID, organization);
                        break;
                    case CardSearchParameter.ByCardSerial:
                        acTable = new SearchCardTableAdapter().GetAdvancedSearchByCard(keyWord, null, CardStatusID, cardTypeID, organization);
                        break;
                }
                result = acTable.Select(n => new CardSearch { CardID = n.CardID, CardLabel = n.CardLabel, CardSerial = n.CardSerial, CardStatusID = n.CardStatusID, CardTypeID = n.CardTypeID }).ToList();

            }
            catch
            {
                result = new List<CardSearch>();
                result.Add(new CardSearch { CardID = -1 });
            }
            return result;
        }

        /// <summary>
        /// Returns the assignment history of one card, with each holder's name, personnel code and
        /// office. A null expire date stays null. On failure the list holds a single item with
        /// UserID -1, because CardAssign has no CardID to mark.
        /// </summary>
        public static List<CardAssign> GetCardAssigns(int cardID)
        {
            List<CardAssign> result;
            try
            {
                result = new CardAssignTableAdapter().GetCardAssigns(cardID)
                    .Select(n => new CardAssign
                    {
                        AssignDate = n.AssignDate,
                        ExpireDate = n.IsExpireDateNull() ? (DateTime?)null : n.ExpireDate,
                        FirstName = n.FirstName,
                        LastName = n.LastName,
                        OfficeID = n.OfficeID,
                        PersonelCode = n.PersonelCode,
                        UserID = n.UserID
                    })
                    .ToList();
            }
            catch
            {
                result = new List<CardAssign>();
                result.Add(new CardAssign { UserID = -1 });
            }
            return result;
        }

        /// <summary>
        /// Sets a card's status under the lock and transaction. The previous status is supplied by
        /// the caller and is not read from the database, so whether the expire-date step runs
        /// depends only on that argument.
        /// </summary>
        public static Result EditCardStatus(int cardID, byte statusID, byte oldStatusID, int actorID)
        {
            bool lockActive = false;
            Result result = new Result();
            CardTableAdapter tableAdapter = new CardTableAdapter();
            var cn = tableAdapter.Connection;
            Monitor.Enter(CardAsync); lockActive = true;
            try
            {
            try
            { cn.Open(); }
            catch (Exception ex)
            { Utility.SetResultByException(result, Entity.Card, ex); }
            if (cn.State == System.Data.ConnectionState.Open)
            {
                var trans = cn.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                try
                {
                    CardAssignTableAdapter assignTableAdapter = new CardAssignTableAdapter();
                    assignTableAdapter.Connection = cn;
                    tableAdapter.Transaction = assignTableAdapter.Transaction = trans;

                    //اگر وضعیت قبلی واگذار شده (کامل) باشد تاریخ انقضا وارد شود
                    if (oldStatusID == 2)//2(واگذار شده کامل)
                    {
                        // The expire date is set to today before the status changes. Both writes
                        // share the transaction, so a failure in either one undoes both.
                        assignTableAdapter.UpdateExpireDate(DateTime.Today, cardID);
                    }
                    tableAdapter.UpdateCardStatus(statusID, cardID);
                    // Released after both writes and before logging and committing, as in the
                    // other write methods.
                    Monitor.Exit(CardAsync); lockActive = false;
                    LogClass.AddLog(actorID, LogAction.EDIT, Entity.Card, cardID, trans);

                    trans.Commit();
                    result.IsSucceeded = true;
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    bool isSendLog;
                    Utility.SetResultByException(result, Entity.Card, ex, out isSendLog);
                    if (isSendLog)
                        LogClass.AddLog(actorID, LogAction.EditWithoutSave, Entity.Card, cardID);
                }
                finally { cn.Close(); }
            }
            }
            finally
            {
            if (lockActive)
                Monitor.Exit(CardAsync);
            }

            return result;
        }
    }

    /// <summary>
    /// One status with the number of cards in it. StatusCount is 0 for a null count and for the
    /// statuses padded in by GetCardInfos.
    /// </summary>
    public class CardStatus
    {
        public byte CardStatusID { get; set; }
        public int StatusCount { get; set; }
    }

    /// <summary>
    /// Base for Card and CardSearch. GetFreeCards returns it directly, with only these three fields
    /// filled.
    /// </summary>
    public class CardInfo
    {
        public int CardID { get; set; }
        public string CardLabel { get; set; }
        public byte OrganizationID { get; set; }
    }

    /// <summary>
    /// The full card row used by GetCards, AddCard and EditCard. UserID null means the card has no
    /// holder. In the write methods a non-null UserID means the card is assigned to that user.
    /// </summary>
    public class Card : CardInfo
    {
        public int? UserID { get; set; }
        public byte CardTypeID { get; set; }
        public string CardSerial { get; set; }
        public byte CardStatusID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PersonelCode { get; set; }
    }

    /// <summary>
    /// One assignment period of a card to a user. ExpireDate is null when the row's expire date
    /// column is null.
    /// </summary>
    public class CardAssign
    {
        public string PersonelCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int UserID { get; set; }
        public int OfficeID { get; set; }
        public DateTime AssignDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }

    /// <summary>
    /// A search hit. It carries no holder details, unlike Card.
    /// </summary>
    public class CardSearch : CardInfo
    {
        public string CardSerial { get; set; }
        public byte CardStatusID { get; set; }
        public byte CardTypeID { get; set; }
    }

}
