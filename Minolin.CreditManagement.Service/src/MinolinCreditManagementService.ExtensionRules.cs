/*
 * Works out how a credit top-up and any gift credit that comes with it change a card's expiry
 * data, and then records the top-up. The two check methods read the card's stored balance, expiry
 * date and first-credit date and pick one of four cases from them. They return a checkResult code
 * together with the validity duration, expiry date and first-credit date to apply.
 * PrivateCardCreditExtention takes those values, inserts the charge row and an optional gift row,
 * rewrites the card's balance row and writes a log entry. Each method accepts an optional
 * SqlTransaction: when one is given, the adapters join it and the caller owns the connection;
 * otherwise the method opens and closes its own. Day counts come from GetExtentionValidDuration
 * and GetGiftValidDuration, which read either an amount-keyed table or a fixed number of days from
 * the settings.
 */
using Minolin.CreditManagement.ClientSocket;
using Minolin.Form.Activation.Socket;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Minolin.CreditManagement.Service.PlugIn;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Decides what charging amount onto the card would do to its normal-credit expiry. The out
        /// values only mean something when the result is OK. checkResult is 0 for a plain charge
        /// and 1–6 for the special cases set in the branches below.
        /// </summary>
        Result PrivateCheckCardCreditExtention(int cardID, long amount, out byte checkResult, out int? validDuration, out DateTime? creditExpirationDate, out DateTime? firstCreditDate, System.Data.SqlClient.SqlTransaction tr = null)
        {
            // 255 stays in place on every early return (unknown or rejected card, undefined
            // validity, connection or internal error), so no branch has picked a case.
            checkResult = 255;

            creditExpirationDate = null;
            firstCreditDate = null;
            validDuration = null;

            ServiceDataSetTableAdapters.CardCreditDataTableAdapter ta = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
            ServiceDataSetTableAdapters.QueriesTableAdapter queryTa = new ServiceDataSetTableAdapters.QueriesTableAdapter();
            ServiceDataSetTableAdapters.SettingTableAdapter settingTa = new ServiceDataSetTableAdapters.SettingTableAdapter();

            // Captured before any rebinding, so the finally block closes exactly the connection
            // this method opened when there is no caller transaction.
            System.Data.SqlClient.SqlConnection sqlConnection = ta.Connection;

            // Without a caller transaction the method owns the connection and closes it in
            // finally. With one, ta and queryTa are rebound to tr's connection and transaction,
            // and that connection is left open for the caller.
            if (tr == null)
            {
                try
                {
                    sqlConnection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    // A connection that cannot be opened is reported as FreeLimit, not
                    // InternalError, so callers see that code for this failure.
                    return ClientSocket.Result.FreeLimit;
                }
            }
            else
            {
                ta.Connection = tr.Connection;
                queryTa.Connection = tr.Connection;

                ta.Transaction = tr;
                queryTa.Transaction = tr;
            }

            try
            {
                // A null status means no such card, and false means the card exists but is
                // disabled. The two cases get different results.
                bool? cardStatus = queryTa.GetCardStatus(cardID);
                if (!cardStatus.HasValue)
                {
                    return ClientSocket.Result.CardNotFound;
                }
                if (!cardStatus.Value)
                {
                    return ClientSocket.Result.RejectedCard;
                }

                bool isCreditExpired;
                // CardExpiration supplies the current credit amount, expiry date and first-credit
                // date that choose one of the four branches below.
                CardCreditData cardCreditData = CardExpiration(cardID, out isCreditExpired, tr, false);
                Setting extentionSetting = PrivateGetExtentionSettings(cardID, tr);

                // bool.Parse accepts only "True" or "False" in any letter case. Any other stored
                // value throws, and the catch below turns that into InternalError.
                bool extensionCreditAfterExpirationIsAllowed =
                    bool.Parse(settingTa.GetSettingByName("ExtensionCreditAfterExpirationIsAllowed").ToString());

                // Case one: the balance is empty and extending after expiry is not allowed, so the
                // card is treated as fresh and only this charge's validity counts. The result is
                // always checkResult 0.
                if (cardCreditData.CreditAmount == 0 && !extensionCreditAfterExpirationIsAllowed)
                {
                    // With NotSupported there is no expiry tracking, so the duration and both
                    // dates are reported as null.
                    if (extentionSetting.CreditExpirationSpecificationType == CreditExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 0;
                        firstCreditDate = null;
                        creditExpirationDate = null;
                        validDuration = null;
                    }
                    else
                    {
                        int? chargeValidDuration = null;
                        // Returns false only for the ChargeValue rule when no threshold or lookup
                        // row covers amount. That case is reported as ChargeValidityNotDefined.
                        if (!GetExtentionValidDuration(extentionSetting, amount, out chargeValidDuration, tr))
                        {
                            return ClientSocket.Result.ChargeValidityNotDefined;
                        }

                        checkResult = 0;
                        validDuration = chargeValidDuration;
                        // With a FirstCredit start no expiry date is fixed yet: the first-credit
                        // date is stamped now and the duration is stored. Otherwise the expiry is
                        // now plus the duration, for example 30 days from the 1st of a month gives
                        // the 31st.
                        if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                        {
                            firstCreditDate = DateTime.Now;
                            creditExpirationDate = null;
                        }
                        else
                        {
                            firstCreditDate = null;
                            creditExpirationDate = DateTime.Now.AddDays(chargeValidDuration.Value);
                        }
                    }
                }
                else if (cardCreditData.CreditExpireDate == null && cardCreditData.FirstCreditDate == null)
                {
                    if (extentionSetting.CreditExpirationSpecificationType == CreditExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 0;
                        firstCreditDate = null;
                        creditExpirationDate = null;
                        validDuration = null;
                    }
                    else
                    {
                        int? chargeValidDuration = null;
                        if (!GetExtentionValidDuration(extentionSetting, amount, out chargeValidDuration, tr))
                        {
                            return ClientSocket.Result.ChargeValidityNotDefined;
                        }

                        // The duration is looked up for the total after the charge, for example a
                        // balance of 50,000 plus a charge of 100,000 is looked up as 150,000. The
                        // return value is not checked here; the call above on amount alone is the
                        // one that gates ChargeValidityNotDefined.
                        int? transactionValidDuration = null;
                        GetExtentionValidDuration(extentionSetting, amount + cardCreditData.CreditAmount, out transactionValidDuration, tr);

                        validDuration = transactionValidDuration;
                        // Code 1 means the period starts from the first credit, stamped now. Code
                        // 2 means a fixed expiry is set from today using the combined duration.
                        if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                        {
                            checkResult = 1;
                            firstCreditDate = DateTime.Now;
                            creditExpirationDate = null;
                        }
                        else
                        {
                            checkResult = 2;
                            firstCreditDate = null;
                            creditExpirationDate = DateTime.Now.AddDays(transactionValidDuration.Value);
                        }
                    }
                }
                else if (cardCreditData.CreditExpireDate == null && cardCreditData.FirstCreditDate != null)
                {
                    if (extentionSetting.CreditExpirationSpecificationType == CreditExpirationSpecificationType.NotSupported)
                    {
                        // Code 3 tells the caller the card has a first-credit date while expiry
                        // tracking is switched off.
                        checkResult = 3;
                        firstCreditDate = null;
                        creditExpirationDate = null;
                        validDuration = null;
                    }
                    else
                    {
                        int? chargeValidDuration = null;
                        if (!GetExtentionValidDuration(extentionSetting, amount, out chargeValidDuration, tr))
                        {
                            return ClientSocket.Result.ChargeValidityNotDefined;
                        }

                        validDuration = chargeValidDuration;
                        if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                        {
                            // Keeps the stored first-credit date, so the validity period keeps
                            // running from the original start rather than restarting now.
                            checkResult = 0;
                            firstCreditDate = cardCreditData.FirstCreditDate;
                            creditExpirationDate = null;
                        }
                        else
                        {
                            // The expiry becomes now plus this charge's days plus the validity
                            // already accumulated since the first-credit date, for example 30 + 60
                            // gives 90 days from today. A null total makes .Value throw, which
                            // ends in InternalError.
                            int? cardTotalValidDuration = queryTa.GetCardTotalValidDuration(cardCreditData.FirstCreditDate.Value, cardID);

                            checkResult = 4;
                            firstCreditDate = null;
                            creditExpirationDate = DateTime.Now.AddDays(chargeValidDuration.Value + cardTotalValidDuration.Value);
                        }
                    }
                }
                else
                {
                    // Case four: the card already has an expiry date, so the new duration extends
                    // that date instead of starting from now.
                    int? transactionValidDuration = null;
                    if (!GetExtentionValidDuration(extentionSetting, amount, out transactionValidDuration, tr))
                    {
                        return ClientSocket.Result.ChargeValidityNotDefined;
                    }

                    // Under NotSupported the helper returns true with a null duration, so this
                    // check can only fail for the ChargeValue rule. The duration is then cleared
                    // again in the NotSupported branch.
                    validDuration = transactionValidDuration;
                    if (extentionSetting.CreditExpirationSpecificationType == CreditExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 5;
                        firstCreditDate = null;
                        creditExpirationDate = null;
                        validDuration = null;
                    }
                    else
                    {
                        checkResult = 0;
                        firstCreditDate = null;
                        // Extends the stored date, for example an expiry of 10 March plus 30 days
                        // gives 9 April.
                        creditExpirationDate = cardCreditData.CreditExpireDate.Value.AddDays(transactionValidDuration.Value);
                        // The later of the last refund and the last normal-credit expiry marks the
                        // start of the current credit period. Item transactions are counted from
                        // that point.
                        DateTime? lastCardRefundTransactionDateTime =
                            queryTa.GetLastCardRefundTransactionDateTime(cardID, null);

                        DateTime? lastExpireDateTime =
                            queryTa.GetLastCardExpireCardTransactionDateTime(cardID, (byte)ClientSocket.CreditType.Normal, null);

                        DateTime? from;
                        if (lastCardRefundTransactionDateTime != null && lastExpireDateTime != null)
                        {
                            // Math.Max on the tick counts picks the later of the two moments. A
                            // DateTime built from ticks has an Unspecified Kind.
                            from = new DateTime(Math.Max(lastExpireDateTime.Value.Ticks, lastCardRefundTransactionDateTime.Value.Ticks));
                        }
                        else if (lastExpireDateTime != null)
                        {
                            from = lastExpireDateTime.Value;
                        }
                        else
                        {
                            // Stays null when the card has neither a refund nor an expiry event,
                            // and the count query then receives null as its start.
                            from = lastCardRefundTransactionDateTime;
                        }

                        // No item transactions since the period start means the credit has not
                        // been used. With a FirstCredit start the fixed expiry is dropped and the
                        // period restarts now under code 6.
                        if (queryTa.GetCardItemTransactionCount(cardID, from) == 0)
                        {
                            if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                            {
                                checkResult = 6;
                                firstCreditDate = DateTime.Now;
                                creditExpirationDate = null;
                                // Adds the days left on the old expiry, for example 30 new days
                                // with the old expiry 10 days away gives 40. The int cast
                                // truncates toward zero, so 9.8 days counts as 9, and an expiry
                                // already in the past subtracts days.
                                validDuration = transactionValidDuration.Value + (int)(cardCreditData.CreditExpireDate.Value - DateTime.Now).TotalDays;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including bool.Parse failures and .Value on a null, is logged and
                // mapped to InternalError. The out values keep whatever was assigned before the
                // throw.
                Program.Logger.AddLog("OnCheckCardCreditExtention", ex);
                return ClientSocket.Result.InternalError;
            }
            finally
            {
                // Closes only the connection opened by this method; a caller's transaction
                // connection stays open.
                if (tr == null)
                {
                    sqlConnection.Close();
                }
            }

            return ClientSocket.Result.OK;
        }

        /// <summary>
        /// Gift-credit counterpart of the check above: it decides the gift amount for creditAmount
        /// and the gift expiry fields from the gift balance, GiftExpireDate and FirstGiftDate,
        /// using the same four cases and codes 0–6, plus 7 when the charge earns no gift. Unlike
        /// the credit check, it does not test card status, and a missing gift validity yields null
        /// dates instead of an error.
        /// </summary>
        Result PrivateCheckGiftCardCreditExtention(int cardID, long creditAmount, out byte checkResult, out long? giftAmount, out int? giftValidDuration, out DateTime? giftExpirationDate, out DateTime? firstGiftDate, System.Data.SqlClient.SqlTransaction tr = null)
        {
            checkResult = 255;
            giftAmount = null;
            giftValidDuration = null;
            giftExpirationDate = null;
            firstGiftDate = null;

            ServiceDataSetTableAdapters.QueriesTableAdapter queryTa = new ServiceDataSetTableAdapters.QueriesTableAdapter();
            ServiceDataSetTableAdapters.CardCreditDataTableAdapter cardCreditDataTa = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();

            // Here the owned connection is taken from queryTa, so that adapter's connection is the
            // one opened and closed.
            System.Data.SqlClient.SqlConnection sqlConnection = queryTa.Connection;

            if (tr == null)
            {
                try
                {
                    sqlConnection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return ClientSocket.Result.FreeLimit;
                }
            }
            else
            {
                cardCreditDataTa.Connection = tr.Connection;
                queryTa.Connection = tr.Connection;
                cardCreditDataTa.Transaction = tr;
                queryTa.Transaction = tr;
            }

            try
            {
                Setting extentionSetting = PrivateGetExtentionSettings(cardID, tr);

                // With gifts switched off the result is code 0 with giftAmount null, and
                // PrivateCardCreditExtention then leaves every gift field of the card unchanged.
                if (extentionSetting.GiftCreditSpecificationType == GiftCreditSpecificationType.NotSupported)
                {
                    checkResult = 0;
                    return ClientSocket.Result.OK;
                }

                // A null giftAmount means this charge earns no gift; code 7 reports that and no
                // gift dates are computed.
                GetGiftAmount(extentionSetting, creditAmount, out giftAmount, tr);
                if (giftAmount == null)
                {
                    checkResult = 7;
                    return ClientSocket.Result.OK;
                }

                // First() throws if the card has no credit-data row, which the catch turns into
                // InternalError.
                ServiceDataSet.CardCreditDataRow cardCreditData = cardCreditDataTa.GetCardCreditData(cardID).First();
                // The start rule for gifts is read from CreditExpirationStart, the same setting
                // the normal-credit check uses.
                if (cardCreditData.GiftCreditAmount == 0)
                {
                    if (extentionSetting.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 0;
                        firstGiftDate = null;
                        giftExpirationDate = null;
                        giftValidDuration = null;
                    }
                    else
                    {
                        int? chargeValidDuration = null;
                        // The gift duration is based on the charged creditAmount, not on the gift
                        // amount. A null duration is allowed and simply leaves the expiry null.
                        GetGiftValidDuration(extentionSetting, creditAmount, out chargeValidDuration, tr);

                        checkResult = 0;
                        giftValidDuration = chargeValidDuration;
                        if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                        {
                            firstGiftDate = DateTime.Now;
                            giftExpirationDate = null;
                        }
                        else
                        {
                            firstGiftDate = null;
                            if (chargeValidDuration != null)
                            {
                                giftExpirationDate = DateTime.Now.AddDays(chargeValidDuration.Value);
                            }
                            else
                            {
                                giftExpirationDate = null;
                            }
                        }
                    }
                }
                else if (cardCreditData.IsGiftExpireDateNull() && cardCreditData.IsFirstGiftDateNull())
                {
                    if (extentionSetting.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 0;
                        firstGiftDate = null;
                        giftExpirationDate = null;
                        giftValidDuration = null;
                    }
                    else
                    {
                        int? chargeValidDuration = null;
                        // Looked up on the charge plus the existing gift balance, for example a
                        // charge of 100,000 with a gift balance of 20,000 is looked up as 120,000.
                        GetGiftValidDuration(extentionSetting, creditAmount + cardCreditData.GiftCreditAmount, out chargeValidDuration, tr);

                        giftValidDuration = chargeValidDuration;
                        if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                        {
                            checkResult = 1;
                            firstGiftDate = DateTime.Now;
                            giftExpirationDate = null;
                        }
                        else
                        {
                            checkResult = 2;
                            firstGiftDate = null;
                            if (chargeValidDuration.HasValue)
                            {
                                giftExpirationDate = DateTime.Now.AddDays(chargeValidDuration.Value);
                            }
                            else
                            {
                                giftExpirationDate = null;
                            }
                        }
                    }
                }
                else if (cardCreditData.IsGiftExpireDateNull() && !cardCreditData.IsFirstGiftDateNull())
                {
                    if (extentionSetting.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 3;
                        firstGiftDate = null;
                        giftExpirationDate = null;
                        giftValidDuration = null;
                    }
                    else
                    {
                        int? chargeValidDuration = null;
                        GetGiftValidDuration(extentionSetting, creditAmount + cardCreditData.GiftCreditAmount, out chargeValidDuration, tr);

                        giftValidDuration = chargeValidDuration;

                        if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                        {
                            checkResult = 0;
                            firstGiftDate = cardCreditData.FirstGiftDate;
                            giftExpirationDate = null;
                        }
                        else
                        {
                            // Total gift validity already accumulated since the first gift date.
                            // It is added to this charge's days, so it must be non-null whenever
                            // chargeValidDuration has a value.
                            int? cardTotalGiftValidDuration = queryTa.GetCardTotalGiftValidDuration(cardCreditData.FirstGiftDate, cardID);
                            checkResult = 4;
                            firstGiftDate = null;
                            if (chargeValidDuration.HasValue)
                            {
                                giftExpirationDate = DateTime.Now.AddDays(chargeValidDuration.Value + cardTotalGiftValidDuration.Value);
                            }
                            else
                            {
                                giftExpirationDate = null;
                            }
                        }
                    }
                }
                else
                {
                    // Case four for gifts: the stored gift expiry date is extended. The duration
                    // is computed before the NotSupported test and cleared again if that test
                    // matches.
                    int? chargeValidDuration = null;
                    GetGiftValidDuration(extentionSetting, creditAmount + cardCreditData.GiftCreditAmount, out chargeValidDuration, tr);

                    giftValidDuration = chargeValidDuration;
                    if (extentionSetting.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.NotSupported)
                    {
                        checkResult = 5;
                        firstGiftDate = null;
                        giftExpirationDate = null;
                        giftValidDuration = null;
                    }
                    else
                    {
                        checkResult = 0;
                        firstGiftDate = null;
                        if (chargeValidDuration.HasValue)
                        {
                            // This branch is reached only when IsGiftExpireDateNull is false, so
                            // the typed row property can be read directly.
                            giftExpirationDate = cardCreditData.GiftExpireDate.AddDays(chargeValidDuration.Value);
                        }
                        else
                        {
                            giftExpirationDate = null;
                        }
                        DateTime? lastCardRefundTransactionDateTime =
                                queryTa.GetLastCardRefundTransactionDateTime(cardID, null);
                        // Uses the gift credit type, so only gift expiries, not normal-credit
                        // ones, bound the current gift period.
                        DateTime? lastExpireDateTime =
                            queryTa.GetLastCardExpireCardTransactionDateTime(cardID, (byte)ClientSocket.CreditType.Gift, null);

                        DateTime? from;
                        if (lastCardRefundTransactionDateTime != null && lastExpireDateTime != null)
                        {
                            from = new DateTime(Math.Max(lastExpireDateTime.Value.Ticks, lastCardRefundTransactionDateTime.Value.Ticks));
                        }
                        else if (lastExpireDateTime != null)
                        {
                            from = lastExpireDateTime.Value;
                        }
                        else
                        {
                            from = lastCardRefundTransactionDateTime;
                        }

                        // No item transactions since the period start means the gift credit is
                        // unused. With a FirstCredit start the gift period restarts now under code
                        // 6.
                        if (queryTa.GetCardItemTransactionCount(cardID, from) == 0)
                        {
                            if (extentionSetting.CreditExpirationStart == CreditExpirationStart.FirstCredit)
                            {
                                checkResult = 6;
                                firstGiftDate = DateTime.Now;
                                giftExpirationDate = null;
                                // Adds the days left on the old gift expiry, for example 20 days
                                // plus 5 remaining gives 25. The cast truncates any fractional
                                // day.
                                giftValidDuration = chargeValidDuration.Value + (int)(cardCreditData.GiftExpireDate - DateTime.Now).TotalDays;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("OnCheckGiftCardCreditExtention", ex);
                return ClientSocket.Result.InternalError;
            }
            finally
            {
                if (tr == null)
                {
                    sqlConnection.Close();
                }
            }

            return ClientSocket.Result.OK;
        }

        /// <summary>
        /// Applies a charge using values produced by the check methods. It inserts a charge row
        /// stamped with the card's previous expiry and first-credit dates, inserts a gift row when
        /// giftAmount is set, rewrites the card's balances and dates, and logs the action. All of
        /// it runs in one transaction, either the caller's or its own.
        /// </summary>
        Result PrivateCardCreditExtention(int userID, int cardID, long amount, long? giftAmount, int? creditValidDuration, int? giftValidDuration, DateTime? creditExpirationDate, DateTime? giftExpirationDate, DateTime? firstCreditDate, DateTime? firstGiftDate, System.Data.SqlClient.SqlTransaction tr = null)
        {
            ServiceDataSetTableAdapters.ChargeTransactionTableAdapter ta = new ServiceDataSetTableAdapters.ChargeTransactionTableAdapter();
            ServiceDataSetTableAdapters.QueriesTableAdapter queriesTA = new ServiceDataSetTableAdapters.QueriesTableAdapter();
            ServiceDataSetTableAdapters.CardCreditDataTableAdapter cardCreditDataTA = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
            ServiceDataSetTableAdapters.GiftCreditTransactionTableAdapter giftChargeTransactionTA = new ServiceDataSetTableAdapters.GiftCreditTransactionTableAdapter();

            System.Data.SqlClient.SqlConnection sqlConnection = ta.Connection;

            // Decides who owns the transaction: only a locally begun one is committed, rolled back
            // and closed here.
            bool isLocalTransaction = tr == null;
            try
            {
                if (isLocalTransaction)
                    sqlConnection.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                return ClientSocket.Result.FreeLimit;
            }

            // With a caller's transaction, sqlConnection is switched to tr's connection so that
            // every adapter below runs on it.
            if (isLocalTransaction)
                tr = sqlConnection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
            else
                sqlConnection = tr.Connection;

            // All four adapters must share one connection and transaction so that the inserts, the
            // update and the log commit or roll back together.
            ta.Connection = sqlConnection;
            ta.Transaction = tr;
            queriesTA.Connection = sqlConnection;
            queriesTA.Transaction = tr;
            cardCreditDataTA.Connection = sqlConnection;
            cardCreditDataTA.Transaction = tr;
            giftChargeTransactionTA.Connection = sqlConnection;
            giftChargeTransactionTA.Transaction = tr;

            try
            {
                // Read before the update so that the transaction rows record the card's prior
                // expiry and first-credit values.
                ServiceDataSet.CardCreditDataRow cardCreditData = cardCreditDataTA.GetCardCreditData(cardID).First();
                int? customerID = queriesTA.GetCustomerIDByCardID(cardID);
                string cardSerial = queriesTA.GetCardSerial(cardID);

                // One timestamp is shared by the charge row and the gift row.
                var now = DateTime.Now;
                // The int? to short? cast keeps only 16 bits unless overflow checking is enabled,
                // so durations above 32,767 days would not keep their value.
                ta.InsertChargeTransaction(cardID,
                                           now,
                                           amount,
                                           userID,
                                           (short?)creditValidDuration,
                                           customerID,
                                           cardCreditData.IsCreditExpireDateNull() ? null : (DateTime?)cardCreditData.CreditExpireDate,
                                           cardCreditData.IsFirstCreditDateNull() ? null : (DateTime?)cardCreditData.FirstCreditDate);

                // A gift row is written only when the check produced a gift amount.
                if (giftAmount != null)
                {
                    giftChargeTransactionTA.InsertGiftChargeTransaction(now,
                                                                        giftAmount.Value,
                                                                        (short?)giftValidDuration,
                                                                        cardID,
                                                                        customerID,
                                                                        cardCreditData.IsGiftExpireDateNull() ? null : (DateTime?)cardCreditData.GiftExpireDate,
                                                                        cardCreditData.IsFirstGiftDateNull() ? null : (DateTime?)cardCreditData.FirstGiftDate);
                }

                // If there is no gift, the gift balance, gift expiry and first-gift date keep their
                // current values.
                // Transfer credit is always written back unchanged. The credit expiry and
                // first-credit date are replaced by the passed values, including null.
                cardCreditDataTA.UpdateCardCreditData(giftAmount == null ? cardCreditData.GiftCreditAmount : cardCreditData.GiftCreditAmount + giftAmount.Value,
                                                      giftAmount == null ? (cardCreditData.IsGiftExpireDateNull() ? null : (DateTime?)cardCreditData.GiftExpireDate) : giftExpirationDate,
                                                      cardCreditData.TransferCreditAmount,
                                                      cardCreditData.IsTransferExpireDateNull() ? null : (DateTime?)cardCreditData.TransferExpireDate,
                                                      cardCreditData.CreditAmount + amount,
                                                      creditExpirationDate,
                                                      firstCreditDate,
                                                      giftAmount == null ? (cardCreditData.IsFirstGiftDateNull() ? null : (DateTime?)cardCreditData.FirstGiftDate) : firstGiftDate,
                                                      cardID);

                // The log text includes the customer's name only when the card is linked to a
                // customer; both branches record the card serial and the amount.
                if (customerID != null)
                {
                    String customerName = queriesTA.GetCustomerFullName(customerID.Value);
                    AddLog(userID,
                           Entity.Charge,
                           Action.Add,
                           string.Format("کارت با سریال {0} متعلق به مشتری {1} به مبلغ {2} شارژ شد",
                                         cardSerial,
                                         customerName,
                                         amount),
                           prvClientSocketService.OperationContext,
                           tr);
                }
                else
                {
                    AddLog(userID,
                           Entity.Charge,
                           Action.Add,
                           string.Format("کارت با سریال {0} به مبلغ {1} شارژ شد",
                                         cardSerial,
                                         amount),
                           prvClientSocketService.OperationContext,
                           tr);
                }

                // Only a locally begun transaction is committed here; a caller's transaction is
                // left for the caller to commit.
                if (isLocalTransaction)
                    tr.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only its own transaction. With a caller's transaction the exception
                // is still swallowed and InternalError is returned, so the caller must decide
                // whether to roll back.
                if (isLocalTransaction)
                    tr.Rollback();

                Program.Logger.AddLog("OnCardCreditExtention", ex);
                return ClientSocket.Result.InternalError;
            }
            finally
            {
                if (isLocalTransaction)
                    sqlConnection.Close();
            }

            return ClientSocket.Result.OK;
        }

        /// <summary>
        /// Resolves the validity days for a charged amount. Under ChargeValue it reads the
        /// settings' threshold table if it is non-empty and otherwise queries the database. Under
        /// CreditExpireDays it returns the fixed day count. Any other type returns true with a null
        /// duration. It returns false only when ChargeValue finds nothing.
        /// </summary>
        private bool GetExtentionValidDuration(Setting setting, long amount, out int? validDuration, System.Data.SqlClient.SqlTransaction tr = null)
        {
            validDuration = null;

            if (setting.CreditExpirationSpecificationType == CreditExpirationSpecificationType.ChargeValue)
            {
                if (setting.SpecialCreditExpiration != null && setting.SpecialCreditExpiration.Count > 0)
                {
                    // Picks the entry with the largest key not above amount. For example, with
                    // {0:30, 100000:60, 500000:180}, an amount of 250000 gives 60 days, and an
                    // amount below the smallest key returns false.
                    if (setting.SpecialCreditExpiration.OrderBy(n => n.Key).Any(n => n.Key <= amount))
                    {
                        // Sorting ascending and taking Last gives the highest qualifying
                        // threshold. The Any check above ensures Last has a match and does not
                        // throw.
                        KeyValuePair<long, int>? item = setting.SpecialCreditExpiration.OrderBy(n => n.Key).Last(n => n.Key <= amount);
                        validDuration = item.Value.Value;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // The new adapter joins the caller's transaction when one is given; otherwise
                    // it uses its own connection.
                    ServiceDataSetTableAdapters.QueriesTableAdapter ta = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                    if (tr != null)
                    {
                        ta.Connection = tr.Connection;
                        ta.Transaction = tr;
                    }
                    validDuration = ta.GetValidityTimeBaseOnChargeDuration(amount);
                    if (validDuration == null)
                    {
                        return false;
                    }
                }
            }
            else if (setting.CreditExpirationSpecificationType == CreditExpirationSpecificationType.CreditExpireDays)
            {
                validDuration = setting.CreditExpirationDays;
            }

            return true;
        }

        /// <summary>
        /// Gift validity: GiftCreditExpirationSpecification reuses the normal-credit rule and
        /// thresholds on amount and ignores its success flag, so an undefined value comes back as
        /// null. GiftCreditExpireDays gives the fixed gift day count, and any other type gives
        /// null.
        /// </summary>
        private void GetGiftValidDuration(Setting setting, long amount, out int? validDuration, System.Data.SqlClient.SqlTransaction tr = null)
        {
            if (setting.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.GiftCreditExpirationSpecification)
            {
                GetExtentionValidDuration(setting, amount, out validDuration, tr);
            }
            else if (setting.GiftCardExpirationSpecificationType == GiftCardExpirationSpecificationType.GiftCreditExpireDays)
            {
                validDuration = setting.GiftCardExpirationDays;
            }
            else
            {
                validDuration = null;
            }
        }
    }
}
