/*
 * Socket event handlers for card credit work and user creation, all part of the service's partial
 * class. Each handler runs its body as a lambda passed to RunWithCheck together with the event
 * args. The lambda receives a userID, returns a Result code, and hands any output back through
 * fields on the event args. The handlers build typed table adapters and share the first adapter's
 * SqlConnection. They open it, do the work, and close it in a finally block. Handlers that write
 * run inside one ReadCommitted transaction, record an audit entry through AddLog before
 * committing, and roll back on any exception.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Minolin.CreditManagement.Service.PlugIn;
using Minolin.Framework;
using Minolin.Presentation.Controls;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Controls;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Extends the expiry date of a card's credit to e.DateTime. If the credit had already been
        /// expired, the expired amount is given back to the card. After the commit, e.NewCreditData
        /// holds a fresh copy of the card's credit row.
        /// </summary>
        void prvClientSocketService_OnCardValidityExtention(object sender, ClientSocketService.OnCardValidityExtentionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                #region Adapters

                // Only the first three adapters are later bound to the shared connection and
                // transaction. The setting adapter keeps its own connection, so its query runs
                // outside this transaction.
                ServiceDataSetTableAdapters.CardCreditDataTableAdapter prvCardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                ServiceDataSetTableAdapters.QueriesTableAdapter prvQueriesTableAdapter = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                ServiceDataSetTableAdapters.ExpireCardTransactionTableAdapter prvExpireCardTransactionAdapter = new ServiceDataSetTableAdapters.ExpireCardTransactionTableAdapter();
                ServiceDataSetTableAdapters.SettingTableAdapter prvSettingTableAdapter = new ServiceDataSetTableAdapters.SettingTableAdapter();

                #endregion

                // The other adapters are pointed at this connection once the transaction starts,
                // so every write below goes through one connection.
                SqlConnection prvConnection = prvCardCreditDataTableAdapter.Connection;

                try
                {
                    prvConnection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                    // The connection could not be opened, so the handler stops here and no
                    // transaction is ever started.
                    return Result.NotConnected;
                }

                CardCreditData prvCreditData = null;
                try
                {
                    bool b;
                    // CardExpiration is called before the transaction begins. Its boolean out
                    // value is discarded, and only the returned credit data is used by the
                    // settings branch further down.
                    prvCreditData = CardExpiration(e.CardID, out b);
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnCardValidityExtention", ex, LoggingLevel.Critical);
                    // A failure inside CardExpiration ends the handler with OperationUnSuccessful
                    // before any transaction exists.
                    return Result.OperationUnSuccessful;
                }

                // Begins a single ReadCommitted transaction. It covers the amount restore, the
                // deletion of the expire record, the new expiry date and the audit log, so that
                // they commit or fail together.
                SqlTransaction prvSqlLocalTransaction = prvConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                // The card credit adapter already owns the connection and only needs the
                // transaction. The queries adapter and the expire adapter need both the connection
                // and the transaction.
                prvCardCreditDataTableAdapter.Transaction = prvSqlLocalTransaction;
                prvQueriesTableAdapter.Connection = prvConnection;
                prvExpireCardTransactionAdapter.Connection = prvConnection;
                prvQueriesTableAdapter.Transaction = prvSqlLocalTransaction;
                prvExpireCardTransactionAdapter.Transaction = prvSqlLocalTransaction;

                try
                {
                    //----------------------------------Check for card verification status------------------
                    bool? lStatus = prvCardCreditDataTableAdapter.GetCardStatus(e.CardID);
                    // Only an explicit false is rejected. A null status does not match this test,
                    // so processing goes on.
                    if (lStatus == false)
                    {
                        return Result.CardNotVerified;
                    }
                    //------------------------------------------Check for any expiration during prohibition of crediting-----------------

                    DateTime? lLastExpireCardTransactionDateTime = prvQueriesTableAdapter.
                                                                   GetLastCardExpireCardTransactionDateTime(e.CardID, (byte)CreditType.Credit);
                    // A stored credit-type expire record means the credit was already expired.
                    // That expiration is undone instead of consulting the setting in the else
                    // branch.
                    if (lLastExpireCardTransactionDateTime != null)
                    {
                        // Item2 of the returned tuple is the time of the card's most recent
                        // credit-type transaction. It is compared against the time of the
                        // expiration.
                        Tuple<Transaction, DateTime> lLastTransactionData = GetLastTransaction(e.CardID, prvSqlLocalTransaction, (byte)CreditType.Credit, null);

                        // A credit transaction newer than the expiration means the expiration can
                        // no longer be reversed in a consistent way. Example: expiration at 10:00
                        // and last credit at 11:00 gives QueryTimeConflict. A last credit at 09:00
                        // lets the expiration be undone.
                        if (lLastTransactionData.Item2 > lLastExpireCardTransactionDateTime.Value)
                        {
                            return Result.QueryTimeConflict;
                        }
                        // Fetches the expire row recorded at exactly that time. First() throws
                        // when no row matches, and the catch then rolls back and returns
                        // OperationUnSuccessful.
                        ServiceDataSet.ExpireCardTransactionRow lExpireCardTransaction = prvExpireCardTransactionAdapter.
                                                                                                       GetCardExpireTransactionByDateTime(
                                                                                                       lLastExpireCardTransactionDateTime.Value,
                                                                                                       e.CardID).First();

                        // + Amount of a expire operation that is created at new time 
                        prvCardCreditDataTableAdapter.UpdateCardCreditAmount(lExpireCardTransaction.Amount,
                                                                             e.CardID);


                        // The expire record is deleted after its amount has been added back.
                        // Inside the transaction this stops the same expiration from being
                        // reversed twice.
                        prvExpireCardTransactionAdapter.DeleteCardExpireTransaction(lExpireCardTransaction.ID);

                    }
                    else
                    {
                        // The setting is read as text and parsed with bool.Parse. Any value other
                        // than a true or false spelling throws, and the catch turns that into
                        // OperationUnSuccessful.
                        bool lExtentionAfterExpirationIsAllowed = bool.Parse(prvSettingTableAdapter.GetSettingByName("ExtensionCreditAfterExpirationIsAllowed").ToString());
                        if (!lExtentionAfterExpirationIsAllowed)
                        {
                            // This check runs only when extension after expiration is disallowed.
                            // Zero credit means there is nothing to extend. A null expiry date
                            // means the credit is unlimited and is refused. Any other case falls
                            // through to the date update.
                            if (prvCreditData.CreditAmount == 0)
                                return Result.ValidityExtentionNotNeeded;
                            else if (prvCreditData.CreditExpireDate == null)
                                /*{ 
                                    بدون محدودیت است که تمدید اعتبار بعد از انقضا مجاز نیست، بسیار بعید است که این حالت پیش بیاد چرا که در تابع مربوطه بررسی شده تعداد اعتبار صفره و تایم اکسپایرش بسیار بعید هست نال باشه
                                */
                                return Result.UnlimitedCreditValidityExtentionNotAllowed;
                        }

                    }
                    //-------------------------------EDIT CARD CREDIT-----------------
                    prvCardCreditDataTableAdapter.UpdateCardCreditExpireDate(e.DateTime, e.CardID);
                    //------------------------------------------------------------    
                                        
                    string lCardSerialNumber = prvCardCreditDataTableAdapter.GetCardSerialNumber(e.CardID);

                    //--------------------------------------------------------REGISTR SYSTEM LOG--------------------
                    AddLog(userID,
                            Entity.Card,
                            Action.ValidityExtention,
                            string.Format("کارت با سریال {0} به تاریخ {1} تمدید شد", lCardSerialNumber, Solmevel.Localization.ShamsiDate.FromGregorian(e.DateTime).ToString()),
                            prvClientSocketService.OperationContext,
                            prvSqlLocalTransaction);

                    // The commit happens before the credit data is read back, so e.NewCreditData
                    // reflects the committed state.
                    prvSqlLocalTransaction.Commit();
                    //----------------------Find Last Credit Information----------------
                    e.NewCreditData = prvCardCreditDataTableAdapter.GetCardCreditData(e.CardID).Select(
                                              m => new CardCreditData()
                                              {
                                                  CreditAmount = m.CreditAmount,
                                                  CreditExpireDate = m.IsCreditExpireDateNull() ? null : (DateTime?)m.CreditExpireDate,
                                                  FirstCreditDate = m.IsFirstCreditDateNull() ? null : (DateTime?)m.FirstCreditDate,
                                                  FirstGiftDate = m.IsFirstGiftDateNull()? null : (DateTime?)m.FirstGiftDate,
                                                  GiftCreditAmount = m.GiftCreditAmount,
                                                  GiftExpireDate = m.IsGiftExpireDateNull() ? null : (DateTime?)m.GiftExpireDate,
                                                  TransferCreditAmount = m.TransferCreditAmount,
                                                  TransferExpireDate = m.IsTransferExpireDateNull() ? null : (DateTime?)m.TransferExpireDate
                                              }).FirstOrDefault();

                }
                catch (Exception ex)
                {
                    // Undoes every write made in this transaction, including a restored amount and
                    // a deleted expire record.
                    prvSqlLocalTransaction.Rollback();

                    Program.Logger.AddLog("OnCardValidityExtention", ex, LoggingLevel.Critical);
                    return Result.OperationUnSuccessful;
                }
                finally
                {
                    // Closes the connection on every exit from the try, including the early
                    // returns for CardNotVerified and QueryTimeConflict. Closing a SqlConnection
                    // rolls back any transaction still pending on it.
                    prvConnection.Close();
                }

                // Reached only when the try block completed without returning early, that is,
                // after the commit.
                return Result.Successful;
            },
            e);
        }

        /// <summary>
        /// Delegates the gift credit check to PrivateCheckGiftCardCreditExtention. It copies the
        /// outputs to e only when the check returns Successful, and any other Result is passed back
        /// unchanged.
        /// </summary>
        void prvClientSocketService_OnCheckGiftCardCreditExtention(object sender, ClientSocketService.OnCheckGiftCardCreditExtentionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // These start values never reach e. C# requires the out parameters to be assigned
                // by the called method before it returns.
                byte lCheckResult = 0xFF;
                long? lGiftAmount = null;
                int? lGiftValidDuration = null;
                DateTime? lGiftExpirationDate = null;
                DateTime? lFirstGiftDate = null;

                // All five outputs come back as out parameters. The returned Result decides
                // whether they are published.
                Result lResult = PrivateCheckGiftCardCreditExtention(e.CardID, e.CreditAmount, out lCheckResult, out lGiftAmount, out lGiftValidDuration, out lGiftExpirationDate, out lFirstGiftDate);


                //----------
                if (lResult == Result.Successful)
                {
                    e.CheckResult = lCheckResult;

                    e.GiftAmount = lGiftAmount;
                    e.GiftExpirationDate = lGiftExpirationDate;
                    e.GiftValidDuration = lGiftValidDuration;
                    e.FirstGiftDate = lFirstGiftDate;
                }

                return lResult;
            },
            e);
        }

        /// <summary>
        /// Runs PrivateCheckCardCreditExtention and publishes its outputs on success. It then reads
        /// the card's current credit row into e.NewCreditData.
        /// </summary>
        void prvClientSocketService_OnCheckCardCreditExtention(object sender, ClientSocketService.OnCheckCardCreditExtentionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                #region Adapters

                // The adapter is created up front, but its connection is opened only after a
                // successful check.
                ServiceDataSetTableAdapters.CardCreditDataTableAdapter prvCardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();

                #endregion

                SqlConnection prvConnection = prvCardCreditDataTableAdapter.Connection;

                byte lCheckResult;
                DateTime? lCreditExpirationDate;
                DateTime? lFirstCreditDate;
                int? lValidDuration;

                // The check runs on whatever connections it uses itself. Nothing here is opened
                // until it returns.
                Result lResult = PrivateCheckCardCreditExtention(e.CardID, e.Amount, out lCheckResult, out lValidDuration, out lCreditExpirationDate, out lFirstCreditDate);


                //----------
                if (lResult == Result.Successful)
                {
                    // The check outputs are copied before the read-back. If the read then fails, e
                    // still carries them even though NotConnected is returned.
                    e.CheckResult = lCheckResult;
                    e.CreditExpirationDate = lCreditExpirationDate;
                    e.FirstCreditDate = lFirstCreditDate;
                    e.ValidDuration = lValidDuration;
                    try
                    {
                        prvConnection.Open();


                        // The typed row's nullable date columns are tested with the IsXNull
                        // methods before access, because reading a null column directly from a
                        // typed DataRow throws. FirstOrDefault leaves NewCreditData null when the
                        // card has no row.
                        e.NewCreditData = prvCardCreditDataTableAdapter.GetCardCreditData(e.CardID).Select(
                                              m => new CardCreditData()
                                              {
                                                  CreditAmount = m.CreditAmount,
                                                  CreditExpireDate = m.IsCreditExpireDateNull() ? (DateTime?)null : m.CreditExpireDate,
                                                  FirstCreditDate = m.IsFirstCreditDateNull() ? (DateTime?)null : m.FirstCreditDate,
                                                  FirstGiftDate = m.IsFirstGiftDateNull() ? (DateTime?)null : m.FirstGiftDate,
                                                  GiftCreditAmount = m.GiftCreditAmount,
                                                  GiftExpireDate = m.IsGiftExpireDateNull() ? (DateTime?)null : m.GiftExpireDate,
                                                  TransferCreditAmount = m.TransferCreditAmount,
                                                  TransferExpireDate = m.IsTransferExpireDateNull() ? (DateTime?)null : m.TransferExpireDate
                                              }).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnCheckCardCreditExtention Exception", ex, LoggingLevel.Critical);
                        // A failed read-back is reported as NotConnected, which replaces the
                        // Successful result from the check.
                        return Result.NotConnected;
                    }
                    finally
                    {
                        prvConnection.Close();
                    }
                }


                return lResult;
            },
            e);
        }

        /// <summary>
        /// Decides whether e.Amount can move from the source card to the destination card and what
        /// expiry date the transferred credit would get. It only reads data, so no transaction is
        /// used. Outcomes are accumulated in e.CheckResult by OR-ing codes into it.
        /// </summary>
        void prvClientSocketService_OnCheckCreditTransfer(object sender, ClientSocketService.OnCheckCreditTransferEventArgs e)
        {
            RunWithCheck(userID =>
            {
                #region Adapters

                ServiceDataSetTableAdapters.CardCreditDataTableAdapter prvCardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                ServiceDataSetTableAdapters.QueriesTableAdapter prvQueriesTableAdapter = new ServiceDataSetTableAdapters.QueriesTableAdapter();

                #endregion

                SqlConnection prvConnection = prvCardCreditDataTableAdapter.Connection;

                try
                {
                    prvConnection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                    // Without a connection nothing can be checked, so the handler returns before
                    // touching e.CheckResult.
                    return Result.NotConnected;
                }

                try
                {
                    //----------------------------------Check for card existence and its verification status------------------
                    bool? lSorceCardStatus = prvCardCreditDataTableAdapter.GetCardStatus(e.SourceCardID);
                    // A null status ends the handler with the CardStatus result. An explicit false
                    // is reported through CheckResult instead.
                    if (lSorceCardStatus == null)
                    {
                        return Result.CardStatus;
                    }

                    if (lSorceCardStatus == false)
                    {
                        // An unverified source card returns Successful with CheckResult set to 1,
                        // and no amounts or dates are examined.
                        e.CheckResult = 1;
                        return Result.Successful;
                    }

                    bool? lDestinationCardStatus = prvCardCreditDataTableAdapter.GetCardStatus(e.DestinationCardID);
                    if (lDestinationCardStatus == null)
                    {
                        return Result.CardStatus;
                    }

                    if (lDestinationCardStatus == false)
                    {
                        // An unverified destination card is reported the same way, with
                        // CheckResult set to 2.
                        e.CheckResult = 2;
                        return Result.Successful;
                    }
                    //-----------------------

                    bool b;
                    // Both cards pass through CardExpiration before their amounts and dates are
                    // compared. The shared out flag b is ignored for both calls.
                    CardCreditData lSorceCardCreditData = CardExpiration(e.SourceCardID, out b);
                    CardCreditData lDestinationCardCreditData = CardExpiration(e.DestinationCardID, out b);

                    DateTime? lTransferExpireDate = null;
                    //-------------------------

                    if (lSorceCardCreditData.CreditAmount < e.Amount)
                    {
                        // Codes are OR-ed onto whatever value e.CheckResult held on entry.
                        // Example: an insufficient amount (3) followed by the limited-origin case
                        // (8) and a destination with no transfer date (5) gives 3|8 = 11, then
                        // 11|5 = 15.
                        e.CheckResult |= 3;
                    }

                    //-----------------------
                    Setting lSetting = PrivateGetExtentionSettings(null, null);

                    // Three policies decide the transfer expiry date: the source card's own
                    // expiry, a fixed number of days from the settings, or any other value, which
                    // falls to the final else and uses the destination card's expiry.
                    if (lSetting.TransferCreditExpirationSpecificationType == TransferCreditExpirationSpecificationType.OriginExpiration)
                    {
                        //{ تاریخ تمدید نشده
                        if (lSorceCardCreditData.CreditExpireDate == null)
                        {
                            //{ تاریخ نا محدود
                            if (lSorceCardCreditData.FirstCreditDate == null)
                            {
                                // The source credit is unlimited. A destination that already has a
                                // transfer date gets code 6, and the computed transfer date stays
                                // null.
                                if (lDestinationCardCreditData.TransferExpireDate != null)
                                {
                                    e.CheckResult |= 6;
                                }
                                //{ درست نیست چرا که تاریخ اعتبار نا محدود است
                                lTransferExpireDate = null;
                            }
                            //{ تاریخ محدود
                            else
                            {
                                // The source has a first credit date but no expiry. The source's
                                // total valid duration, counted from its first credit date, is
                                // added to now or to the destination's transfer date.
                                e.CheckResult |= 8;

                                // .Value throws if the query returns null. That exception is
                                // caught below and becomes OperationUnSuccessful.
                                int lSorceCardTotalValidDuration = prvQueriesTableAdapter.GetCardTotalValidDuration(lSorceCardCreditData.FirstCreditDate.Value, e.SourceCardID).Value;
                                if (lDestinationCardCreditData.TransferExpireDate == null)
                                {
                                    e.CheckResult |= 5;
                                    // Example: a total duration of 30 days with no destination
                                    // transfer date gives a transfer expiry 30 days from now.
                                    lTransferExpireDate = (DateTime.Now.AddDays(lSorceCardTotalValidDuration));
                                }
                                else
                                    lTransferExpireDate = (lDestinationCardCreditData.TransferExpireDate.Value.AddDays(lSorceCardTotalValidDuration));
                            }
                        }
                        //{ تاریخ تمدید شده
                        else
                        {
                            //{ تاریخ تمدید کارت مبدأ درست می شود
                            if (lDestinationCardCreditData.TransferExpireDate == null)
                            {
                                e.CheckResult |= 5;
                                // The destination has no transfer date of its own, so it inherits
                                // the source's expiry date directly, and code 5 is added.
                                lTransferExpireDate = lSorceCardCreditData.CreditExpireDate;
                            }
                            else
                                lTransferExpireDate = lDestinationCardCreditData.TransferExpireDate.Value + (lSorceCardCreditData.CreditExpireDate.Value - DateTime.Now);
                        }
                    }
                    //{ اعمال تاریخ تعیین شده در تنظیمات پایه
                    else if (lSetting.TransferCreditExpirationSpecificationType == TransferCreditExpirationSpecificationType.SpecificDays)
                    {
                        // Under the fixed-days policy, the days from the settings are counted from
                        // now when the destination has no transfer date, and from that date when
                        // it has one.
                        if (lDestinationCardCreditData.TransferExpireDate == null)
                        {
                            e.CheckResult |= 5;
                            lTransferExpireDate = (DateTime.Now.AddDays(lSetting.TransferCreditExpirationDays));
                        }
                        else
                            lTransferExpireDate = (lDestinationCardCreditData.TransferExpireDate.Value.
                                                                                         AddDays(lSetting.TransferCreditExpirationDays));
                    }
                    //{ اعمال تاریخ خود کارت
                    else
                    {
                        // When the destination has its own credit expiry, the time left on it is
                        // added to the destination's transfer date, or to now if there is none.
                        // Example: no transfer date and expiry in 15 days gives a result equal to
                        // the destination's expiry date.
                        if (lDestinationCardCreditData.CreditExpireDate != null)
                        {
                            if (lDestinationCardCreditData.TransferExpireDate == null)
                                e.CheckResult |= 5;
                            lTransferExpireDate = (lDestinationCardCreditData.TransferExpireDate ?? DateTime.Now)
                                                 + (lDestinationCardCreditData.CreditExpireDate.Value - DateTime.Now);
                        }
                        else
                        {
                            // The destination is unlimited and the source is unlimited too, so no
                            // transfer expiry date is needed.
                            if (lSorceCardCreditData.CreditExpireDate == null)
                            {
                                lTransferExpireDate = null;
                            }
                            else
                            {
                                // A limited source moving into an unlimited destination is allowed
                                // only by this setting. Code 7 marks the allowed case, and the
                                // transferred credit then carries no expiry.
                                if (lSetting.TransferLimitedToUnlimitedAllowed == true)
                                {
                                    e.CheckResult |= 7;
                                    lTransferExpireDate = null;
                                }
                                else
                                {
                                    // The transfer is not allowed here, so the computed date is
                                    // still null at this point. The handler returns code 4 early
                                    // and skips the final date selection below.
                                    e.TransferExpireDate = lTransferExpireDate;
                                    e.CheckResult |= 4;
                                    return Result.Successful;

                                }
                            }
                        }
                    }
                    //{ اگر مبلغ صفر باشد تاریخ انتقال(همان تمدید) ایجاد می شود
                    if (lSorceCardCreditData.TransferCreditAmount == 0)
                    {
                        // With no transfer credit on the source, the computed date is published as
                        // it stands, even when it is null.
                        e.TransferExpireDate = lTransferExpireDate;
                    }
                    else
                    {
                        // When no date was computed, the destination keeps its current transfer
                        // date, or null if it has none.
                        if (lTransferExpireDate == null)
                        {
                            if (lDestinationCardCreditData.TransferExpireDate == null)
                                e.TransferExpireDate = null; //{ اگر از مبدأ نشود تاریخ تمدیدرا ست کرد و مقصد نیاز به تمدید داشت: مقصد دیگر تاریخ تمدید ندارد
                            else//{ اگر از مبدأ نشود تاریخ تمدیدرا ست کرد و  مقصد تاریخ آن تعیین شده بود: مقصد همان تاریخ فعلی باقی می ماند
                                e.TransferExpireDate = lDestinationCardCreditData.TransferExpireDate;
                        }
                        else
                            e.TransferExpireDate = lTransferExpireDate; // اگر تا تایم انقضا از مبدأ داریم که تاریخ تمدیدش هم این است
                    }

                }
                catch (Exception ex)
                {
                    // Any failure, such as a missing credit row or a null duration, is logged and
                    // reported as OperationUnSuccessful.
                    Program.Logger.AddLog("OnCheckCreditTransfer", ex, LoggingLevel.Critical);
                    return Result.OperationUnSuccessful;
                }
                finally
                {
                    prvConnection.Close();
                }

                return Result.Successful;
            },
            e);
        }

        /// <summary>
        /// Applies a credit and gift extension through PrivateCardCreditExtention, using the
        /// amounts, durations and dates carried on e. On success it reads the updated credit row
        /// back into e.NewCreditData.
        /// </summary>
        void prvClientSocketService_OnCardCreditExtention(object sender, ClientSocketService.OnCardCreditExtentionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                #region Adapters

                ServiceDataSetTableAdapters.CardCreditDataTableAdapter prvCardCreditDataTableAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();

                #endregion
                
                SqlConnection prvConnection = prvCardCreditDataTableAdapter.Connection;

                // All writes happen inside PrivateCardCreditExtention, which also receives the
                // userID. This handler only opens a connection afterwards, to read the result.
                Result lResult = PrivateCardCreditExtention(userID, e.CardID, e.Amount, e.GiftAmount, e.CreditValidDuration, e.GiftValidDuration, e.CreditExpirationDate, e.GiftExpirationDate, e.FirstCreditDate, e.FirstGiftDate);

                if (lResult == Result.Successful)
                {
                    try
                    {
                        prvConnection.Open();

                        e.NewCreditData = prvCardCreditDataTableAdapter.GetCardCreditData(e.CardID).Select(
                                              m => new CardCreditData()
                                              {
                                                  CreditAmount = m.CreditAmount,
                                                  CreditExpireDate = m.IsCreditExpireDateNull() ? (DateTime?)null : m.CreditExpireDate,
                                                  FirstCreditDate = m.IsFirstCreditDateNull() ? (DateTime?)null : m.FirstCreditDate,
                                                  FirstGiftDate = m.IsFirstGiftDateNull() ? (DateTime?)null : m.FirstGiftDate,
                                                  GiftCreditAmount = m.GiftCreditAmount,
                                                  GiftExpireDate = m.IsGiftExpireDateNull() ? (DateTime?)null : m.GiftExpireDate,
                                                  TransferCreditAmount = m.TransferCreditAmount,
                                                  TransferExpireDate = m.IsTransferExpireDateNull() ? (DateTime?)null : m.TransferExpireDate
                                              }).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnCheckCardCreditExtention Exception", ex, LoggingLevel.Critical);
                        // A failure while reading back the credit data turns a Successful
                        // extension into NotConnected, although the extension itself was already
                        // applied.
                        return Result.NotConnected;
                    }
                    finally
                    {
                        prvConnection.Close();
                    }
                }


                return lResult;
            },
           e);
        }

        /// <summary>
        /// Creates a user inside one transaction. It enforces the licensed user limit and unique
        /// user names, stores the new ID in e.UserID, and writes an audit log entry before
        /// committing.
        /// </summary>
        private void prvClientSocketService_OnAddUser(object sender, ClientSocketService.OnAddUserEventArgs e)
        {
            RunWithCheck(userID =>
            {
                #region Adapters

                ServiceDataSetTableAdapters.UserTableAdapter prvUserTableAdapter = new ServiceDataSetTableAdapters.UserTableAdapter();

                #endregion

                SqlConnection prvConnection = prvUserTableAdapter.Connection;

                try
                {
                    prvConnection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Critical);
                    return Result.NotConnected;
                }

                // The count, the duplicate check, the insert and the audit log all share this
                // transaction. A limit or duplicate return before Commit leaves it pending until
                // the connection is closed in finally.
                SqlTransaction prvSqlLocalTransaction = prvConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                prvUserTableAdapter.Transaction = prvSqlLocalTransaction;

                try
                {
                    // Example: with a UserCount limit of 5 and five existing users, 5 >= 5 refuses
                    // the sixth user with ExceedingLimits.
                    if (Convert.ToInt32(prvUserTableAdapter.GetUserCount()) >= Program.Limitations["UserCount"])
                    {
                        return Result.ExceedingLimits;
                    }

                    // The null second argument is passed to GetDuplicateUser together with the
                    // user name. A null or zero result fails the > 0 test and counts as no
                    // duplicate.
                    int? lUserID = prvUserTableAdapter.GetDuplicateUser(e.User.UserName, null);
                    if (lUserID > 0)
                    {
                        return Result.DuplicateUserName;
                    }
                    // Reading e.User.AccessTemplate.ID throws if AccessTemplate is null. The catch
                    // then rolls back and returns OperationUnSuccessful.
                    e.UserID = Convert.ToInt32(prvUserTableAdapter.InsertUser(e.User.UserName, e.User.Password, e.User.FirstName, e.User.LastName, e.User.Status, e.User.AccessTemplate.ID));

                    // The audit text takes the form "FirstName LastName-UserName". It is written
                    // in the same transaction, so it commits only together with the insert.
                    AddLog(userID,
                        Entity.User,
                        Action.Add,
                        String.Format("{0} {1}-{2}", e.User.FirstName, e.User.LastName, e.User.UserName),
                        prvClientSocketService.OperationContext,
                        prvSqlLocalTransaction);

                    prvSqlLocalTransaction.Commit();

                }
                catch (Exception ex)
                {
                    // Rolls back the insert and the audit entry together, so a partly added user
                    // is never committed.
                    prvSqlLocalTransaction.Rollback();

                    Program.Logger.AddLog("OnAddUser", ex, LoggingLevel.Critical);
                    return Result.OperationUnSuccessful;
                }
                finally
                {
                    prvConnection.Close();
                }

                return Result.Successful;
            },
            e);
        }
    }
}
