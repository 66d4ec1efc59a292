/*
 * Helper routines for the credit service: picking the gift credit for a charge amount, finding a
 * card's most recent transaction, expiring lapsed balances, building the effective settings for a
 * card, writing log rows, and checking a caller's token and method access. Each helper that takes
 * an optional SqlTransaction points its table adapters at that transaction's connection, so its
 * reads and writes join the caller's unit of work; without one, the adapters use their own
 * connections. The Setting that PrivateGetExtentionSettings builds is the kind of object
 * GetGiftAmount reads. ValidateToken hands back a user ID of the same type that HasAccess and
 * AddLog take.
 */
namespace Minolin.CreditManagement.Service
{
    using Solmevel;
    using Minolin.CreditManagement.ClientSocket;
    using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    public partial class MinolinCreditManagementService : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Chooses the gift by the setting's GiftCreditSpecificationType. Special uses a tier
        /// table: the gift is the value of the largest key that does not exceed the amount. Period
        /// gives the fixed GiftCreditAmount while today lies in the gift date range. Any other type
        /// gives no gift (null).
        /// </summary>
        private void GetGiftAmount(Setting setting, long amount, out long? giftAmount, 
            SqlTransaction tr = null)
        {
            if (setting.GiftCreditSpecificationType == GiftCreditSpecificationType.Special)
            {
                if (setting.SpecialCreditGift != null && setting.SpecialCreditGift.Count > 0)
                {
                    // Last with a predicate throws InvalidOperationException when no key
                    // qualifies, so this check first sends amounts below every tier to the null
                    // branch. Example: tiers 100, 500 and 1000 with amount 50 give null.
                    if (setting.SpecialCreditGift.OrderBy(n => n.Key).Any(n => n.Key <= amount))
                    {
                        // Keys are sorted ascending, so Last picks the greatest key not above the
                        // amount. Example: tiers 100, 500 and 1000 with amount 700 select key 500
                        // and return its gift value.
                        var keyValuePair = setting.SpecialCreditGift.OrderBy(n => n.Key).Last(n => n.Key <= amount);
                       
                        giftAmount = keyValuePair.Value;
                    }
                    else
                    {
                        giftAmount = null;
                    }
                }
                else
                {
                    // With no in-memory tier table, the database query computes the gift from the
                    // amount instead. This also happens when a group override has set
                    // SpecialCreditGift to null or to an empty table.
                    var queriesTableAdapter = new QueriesTableAdapter();
                    if (tr != null)
                    {
                        queriesTableAdapter.Connection = tr.Connection;
                        queriesTableAdapter.Transaction = tr;
                    }
                    // A null database result stays null after the cast, which means no gift.
                    giftAmount = (long?)queriesTableAdapter.GetGiftChargeBaseOnChargeAmount(amount);
                    if (!giftAmount.HasValue)
                        giftAmount = null;
                }
            }
            else if (setting.GiftCreditSpecificationType == GiftCreditSpecificationType.Period)
            {
                var today = DateTime.Today;
                // Only dates are compared, and both ends count as inside the range: a start date
                // equal to today still grants the gift. Value throws InvalidOperationException if
                // either date is null.
                if (setting.GiftCreditStartDate.Value.Date > today || setting.GiftCreditEndDate.Value.Date < today)
                {
                    giftAmount = null;
                }
                else
                {
                    giftAmount = setting.GiftCreditAmount;
                }
            }
            else
            {
                // Covers None and every other specification type.
                giftAmount = null;
            }
        }
        /// <summary>
        /// برای پیدا کردن آخرین تاریخ تراکنش
        /// </summary>
        private Tuple<Transaction, DateTime> GetLastTransaction(int cardID,
            SqlTransaction tr = null, byte target = (byte)CreditType.Credit, DateTime? toDateTime = null)
        {
            // Five separate queries fetch the latest charge, item, refund, transfer and expiry
            // times for the card, each capped by toDateTime when one is given. The result pairs
            // the newest of these times with its transaction kind, or is null when the card has
            // none. target only filters the expiry query.
            var queriesTableAdapter = new QueriesTableAdapter();
            if (tr != null)
            {
                queriesTableAdapter.Connection = tr.Connection;
                queriesTableAdapter.Transaction = tr;
            }
            var lastCardChargeTransactionDateTime = queriesTableAdapter.GetLastCardChargeTransactionDateTime(cardID, toDateTime);
            var lastCardItemTransactionDateTime = queriesTableAdapter.GetLastCardItemTransactionDateTime(cardID, toDateTime);
            var lastCardRefundTransactionDateTime = queriesTableAdapter.GetLastCardRefundTransactionDateTime(cardID, toDateTime);
            var lastCardTransferDateTime = queriesTableAdapter.GetLastCardTransferDateTime(cardID, toDateTime);
            var lastCardExpireCardTransactionDateTime = queriesTableAdapter.GetLastCardExpireCardTransactionDateTime(cardID, target, toDateTime);
            List<Tuple<Transaction, DateTime>> list = new List<Tuple<Transaction, DateTime>>();
            if (lastCardChargeTransactionDateTime.HasValue)
                list.Add(Tuple.Create(Transaction.Charge, lastCardChargeTransactionDateTime.Value));
            if (lastCardItemTransactionDateTime.HasValue)
                list.Add(Tuple.Create(Transaction.Item, lastCardItemTransactionDateTime.Value));
            if (lastCardRefundTransactionDateTime.HasValue)
                list.Add(Tuple.Create(Transaction.Refund, lastCardRefundTransactionDateTime.Value));
            if (lastCardTransferDateTime.HasValue)
                list.Add(Tuple.Create(Transaction.Transfer, lastCardTransferDateTime.Value));
            if (lastCardExpireCardTransactionDateTime.HasValue)
                list.Add(Tuple.Create(Transaction.ExpireCredit, lastCardExpireCardTransactionDateTime.Value));
            if (list.Count == 0)
                return null;

            // On a tie the earliest entry in list order wins: Charge, Item, Refund, Transfer,
            // ExpireCredit. Example: a charge and a refund at the same instant return Charge.
            return list.First(n => n.Item2 == list.Max(m => m.Item2));
        }
        /// <summary>
        /// برای از بین بردن اعتبار منقظی اگر لازم بود
        /// </summary>
        private CardCreditData CardExpiration(int cardID, out bool isExpired, SqlTransaction tr = null, bool isResetToDefault = false)
        {
            // The card-data, query and expiry adapters join tr when one is given.
            // settingTableAdapter is left on its own connection.
            var cardCreditDataTableAdapter = new CardCreditDataTableAdapter();
            var queriesTableAdapter = new QueriesTableAdapter();
            var expireCardTransactionTableAdapter = new ExpireCardTransactionTableAdapter();
            var settingTableAdapter = new SettingTableAdapter();
            if (tr != null)
            {
                cardCreditDataTableAdapter.Connection = tr.Connection; cardCreditDataTableAdapter.Transaction = tr;
                queriesTableAdapter.Connection = tr.Connection; queriesTableAdapter.Transaction = tr;
                expireCardTransactionTableAdapter.Connection = tr.Connection; expireCardTransactionTableAdapter.Transaction = tr;
            }
            // First throws if the card has no credit-data row. Database nulls in the date columns
            // become null DateTime values.
            var cardCreditData = cardCreditDataTableAdapter.GetCardCreditData(cardID).Select(n => new CardCreditData
            {
                CreditAmount = n.CreditAmount,
                CreditExpireDate = n.IsCreditExpireDateNull() ? (DateTime?)null : n.CreditExpireDate,
                GiftCreditAmount = n.GiftCreditAmount,
                GiftExpireDate = n.IsGiftExpireDateNull() ? (DateTime?)null : n.GiftExpireDate,
                TransferCreditAmount = n.TransferCreditAmount,
                TransferExpireDate = n.IsTransferExpireDateNull() ? (DateTime?)null : n.TransferExpireDate,
                FirstCreditDate = n.IsFirstCreditDateNull() ? (DateTime?)null : n.FirstCreditDate,
                FirstGiftDate = n.IsFirstGiftDateNull() ? (DateTime?)null : n.FirstGiftDate
            }).First();
            // customerID may be null when no customer holds the card. Expiry rows are still
            // written with that value, and the reset branch skips unlinking.
            var customerID = queriesTableAdapter.GetCustomerIDByCardID(cardID);
            var extensionCreditAfterExpirationIsAllowed = false;
            // A missing or non-boolean setting value is logged, and the flag stays false, so zero
            // main credit then loses its expiry date.
            try
            {
                extensionCreditAfterExpirationIsAllowed = bool.Parse(settingTableAdapter.GetSettingByName("KeepTemporalCreditAfterCreditExpiration").ToString());
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog(nameof(CardExpiration), ex);
            }
            // isExpired reports only expiry of the main credit. Gift or transfer expiry leaves it
            // false.
            isExpired = false;
            if (!isResetToDefault)
            {
                // DateTime.Now includes the time of day, so a balance expires as soon as its
                // expiry moment has passed, not at the end of that day.
                var today = DateTime.Now;
                // With zero main credit, the expiry date is normally cleared. When the keep flag
                // is true, the date is kept instead. If that kept date is already past, the next
                // branch records an expiry of amount 0 and sets isExpired.
                if (cardCreditData.CreditAmount == 0 && !extensionCreditAfterExpirationIsAllowed)
                    cardCreditData.CreditExpireDate = null;
                else if (cardCreditData.CreditExpireDate != null && today > cardCreditData.CreditExpireDate)
                {
                    isExpired = true;
                    // The expiry transaction records the amount being removed before the balance
                    // is zeroed. That is why it runs before the assignments below.
                    expireCardTransactionTableAdapter.InsertExpireCardTransaction(today, cardID, cardCreditData.CreditAmount, customerID, (int)ExpireType.Credit);
                    cardCreditData.CreditAmount = 0;
                    cardCreditData.CreditExpireDate = null;
                }

                // Gift and transfer credit follow the same pattern as main credit, without the
                // keep flag: a zero balance clears its date, and a past date logs an expiry row
                // and zeroes the balance.
                if (cardCreditData.GiftCreditAmount == 0)
                    cardCreditData.GiftExpireDate = null;
                else if (cardCreditData.GiftExpireDate != null && today > cardCreditData.GiftExpireDate)
                {
                    expireCardTransactionTableAdapter.InsertExpireCardTransaction(today, cardID, cardCreditData.GiftCreditAmount, customerID, (int)ExpireType.GiftCredit);
                    cardCreditData.GiftCreditAmount = 0;
                    cardCreditData.GiftExpireDate = null;
                }

                if (cardCreditData.TransferCreditAmount == 0)
                    cardCreditData.TransferExpireDate = null;
                else if (cardCreditData.TransferExpireDate != null && today > cardCreditData.TransferExpireDate)
                {
                    expireCardTransactionTableAdapter.InsertExpireCardTransaction(today, cardID, cardCreditData.TransferCreditAmount, customerID, (int)ExpireType.TransferCredit);
                    cardCreditData.TransferCreditAmount = 0;
                    cardCreditData.TransferExpireDate = null;
                }
            }
            else
            {
                // A reset zeroes all three balances and clears every date, including the
                // first-credit and first-gift dates, without writing expiry transactions.
                cardCreditData.CreditAmount = 0;
                cardCreditData.GiftCreditAmount = 0;
                cardCreditData.TransferCreditAmount = 0;
                cardCreditData.GiftExpireDate = null;
                cardCreditData.TransferExpireDate = null;
                cardCreditData.CreditExpireDate = null;
                cardCreditData.FirstCreditDate = null;
                cardCreditData.FirstGiftDate = null;
                if (customerID != null)
                {
                    // Also unlinks the card from its customer, when one exists.
                    queriesTableAdapter.UpdateCustomerCardID(null, customerID.Value);
                }
            }

            // All eight values are written back whether or not they changed. The returned object
            // matches what was stored.
            cardCreditDataTableAdapter.UpdateCardCreditData(cardCreditData.GiftCreditAmount, cardCreditData.GiftExpireDate,
                cardCreditData.TransferCreditAmount, cardCreditData.TransferExpireDate, cardCreditData.CreditAmount, cardCreditData.CreditExpireDate,
                cardCreditData.FirstCreditDate, cardCreditData.FirstGiftDate, cardID);
            return cardCreditData;
        }
        /// <summary>
        /// برای استخراج تنظمیات خاص برای کارت مورد نظر
        /// </summary>
        private Setting PrivateGetExtentionSettings(int? cardID, SqlTransaction tr = null)
        {
            // The settings, query, gift-tier and validity-tier adapters all join tr when it is
            // given.
            var settingTableAdapter = new SettingTableAdapter();
            var queriesTableAdapter = new QueriesTableAdapter();
            var giftBasedOnChargeAmountTableAdapter = new GiftBasedOnChargeAmountTableAdapter();
            var validityTimeBasedOnChargeAmountTableAdapter = new ValidityTimeBasedOnChargeAmountTableAdapter();
            if (tr != null)
            {
                settingTableAdapter.Connection = tr.Connection;
                queriesTableAdapter.Connection = tr.Connection;
                validityTimeBasedOnChargeAmountTableAdapter.Connection = tr.Connection;
                giftBasedOnChargeAmountTableAdapter.Connection = tr.Connection;
                settingTableAdapter.Transaction = tr;
                queriesTableAdapter.Transaction = tr;
                giftBasedOnChargeAmountTableAdapter.Transaction = tr;
                validityTimeBasedOnChargeAmountTableAdapter.Transaction = tr;
            }

            // Every named setting row must exist and parse. First throws on a missing name, the
            // Parse calls throw on malformed text, and ToDictionary throws on duplicate MinValue
            // tiers. None of these is caught here, so the failure reaches the caller.
            var settings = settingTableAdapter.GetSettings();
            // The tier dictionaries are keyed by each row's MinValue, which GetGiftAmount compares
            // with the charge amount.
            var setting = new Setting
            {
                CreditExpirationSpecificationType = (CreditExpirationSpecificationType)Enum.Parse(typeof(CreditExpirationSpecificationType), settings.First(n => n.Name == "CreditExpirationSpecificationType").Value),
                CreditExpirationDays = int.Parse(settings.First(n => n.Name == "CreditExpirationDays").Value),
                CreditExpirationStart = (CreditExpirationStart)Enum.Parse(typeof(CreditExpirationStart), settings.First(n => n.Name == "CreditExpirationStart").Value),
                CreditUsePriority = (CreditUsePriority)Enum.Parse(typeof(CreditUsePriority), settings.First(n => n.Name == "CreditUsePriority").Value),
                ExtensionCreditAfterExpirationIsAllowed = bool.Parse(settings.First(n => n.Name == "ExtensionCreditAfterExpirationIsAllowed").Value),
                GiftCardExpirationSpecificationType = (GiftCardExpirationSpecificationType)Enum.Parse(typeof(GiftCardExpirationSpecificationType), settings.First(n => n.Name == "GiftCardExpirationSpecificationType").Value),
                GiftCardExpirationDays = int.Parse(settings.First(n => n.Name == "GiftCardExpirationDays").Value),
                GiftCreditSpecificationType = (GiftCreditSpecificationType)Enum.Parse(typeof(GiftCreditSpecificationType), settings.First(n => n.Name == "GiftCreditSpecificationType").Value),
                GiftCreditAmount = long.Parse(settings.First(n => n.Name == "GiftCreditAmount").Value),
                TransferCreditExpirationSpecificationType = (TransferCreditExpirationSpecificationType)Enum.Parse(typeof(TransferCreditExpirationSpecificationType), settings.First(n => n.Name == "TransferCreditExpirationSpecificationType").Value),
                TransferCreditExpirationDays = int.Parse(settings.First(n => n.Name == "TransferCreditExpirationDays").Value),
                SpecialCreditGift = giftBasedOnChargeAmountTableAdapter.GetGiftBasedOnChargeAmounts().ToDictionary(n => n.MinValue, n => n.GiftCharge),
                SpecialCreditExpiration = validityTimeBasedOnChargeAmountTableAdapter.GetValidityTimeBasedOnChargeAmounts().ToDictionary(n => n.MinValue, n => n.ValidityDuration),
                TransferLimitedToUnlimitedAllowed = bool.Parse(settings.First(n => n.Name == "TransferLimitedToUnlimitedAllowed").Value),
                GiftCreditStartDate = DateTime.Parse(settings.First(n => n.Name == "GiftCreditStartDate").Value),
                GiftCreditEndDate = DateTime.Parse(settings.First(n => n.Name == "GiftCreditEndDate").Value),
                DiscountPeriod = bool.Parse(settings.First(n=>n.Name == "DiscountPeriod").Value),
                DiscountStartDate = DateTime.Parse(settings.First(n => n.Name == "DiscountStartDate").Value),
                DiscountEndDate = DateTime.Parse(settings.First(n => n.Name == "DiscountEndDate").Value),
                DiscountPercent = float.Parse(settings.First(n => n.Name == "DiscountPercent").Value),
                IsBuffetPurchaseOnlyFromMainCredit = bool.Parse(settings.First(n=>n.Name== "IsBuffetPurchaseOnlyFromMainCredit").Value)
            };
            // Without a card ID, or when the card has no group or its group has no stored setting,
            // the global settings are returned unchanged.
            if (cardID.HasValue)
            {
                var groupID = queriesTableAdapter.GetCardGroupID(cardID.Value);
                if (groupID != null)
                {
                    var cg = queriesTableAdapter.GetGroupSetting(groupID.Value);
                    GroupSetting gs = null;
                    if (cg != null)
                    {
                        gs = cg.Deserialize<GroupSetting>();
                    }
                    if (gs != null)
                    {
                        // Each override family replaces its fields as a block, and only when the
                        // group's type is not None. Example: a group with gift type Period also
                        // replaces the tier table and the gift dates. A null tier table from the
                        // group then sends Special lookups to the database query in GetGiftAmount.
                        if (gs.GiftCreditSpecificationType != GiftCreditSpecificationType.None)
                        {
                            setting.GiftCreditSpecificationType = gs.GiftCreditSpecificationType;
                            setting.GiftCreditAmount = gs.GiftCreditAmount;
                            setting.SpecialCreditGift = gs.SpecialCreditGift;
                            setting.GiftCreditStartDate = gs.GiftCreditStartDate;
                            setting.GiftCreditEndDate = gs.GiftCreditEndDate;
                        }
                        if (gs.GiftCardExpirationSpecificationType != GiftCardExpirationSpecificationType.None)
                        {
                            setting.GiftCardExpirationSpecificationType = gs.GiftCardExpirationSpecificationType;
                            setting.GiftCardExpirationDays = gs.GiftCardExpirationDays;
                        }
                        // A credit expiration override brings its own validity tier table along
                        // with the day count.
                        if (gs.CreditExpirationSpecificationType != CreditExpirationSpecificationType.None)
                        {
                            setting.CreditExpirationSpecificationType = gs.CreditExpirationSpecificationType;
                            setting.CreditExpirationDays = gs.CreditExpirationDays;
                            setting.SpecialCreditExpiration = gs.SpecialCreditExpiration;
                        }
                    }
                }
            }

            return setting;
        }
        /// <summary>
        /// برای ثبت لاگ
        /// </summary>
        private void AddLog(int userID, Entity entity, Action action, string description,
            OperationContext context, SqlTransaction tr = null)
        {
            // The log row joins tr when one is given, so it is committed or rolled back with the
            // caller's work.
            var logTableAdapter = new LogTableAdapter();
            if (tr != null)
            {
                logTableAdapter.Connection = tr.Connection;
                logTableAdapter.Transaction = tr;
            }

            // The client address is read from the WCF remote-endpoint message property. The
            // context must carry that property, since Address is read from it without a null
            // check.
            RemoteEndpointMessageProperty messageProperties = context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            // The timestamp is local server time.
            logTableAdapter.InsertLog(userID, (int)entity, (int)action, DateTime.Now, messageProperties.Address, string.Empty, description);
        }
        /// <summary>
        /// برای بررسی تایید شده بودن کاربر
        /// </summary>
        private Result ValidateToken(byte[] token)
        {
            // Gives the same result codes as the overload below and discards the user ID.
            return ValidateToken(token, out int userID);
        }
        /// <summary>
        /// برای بررسی تایید شده بودن کاربر
        /// </summary>
        private Result ValidateToken(byte[] token, out int userID)
        {
            // The connection is opened explicitly and closed in finally. The query therefore runs
            // on this already-open connection, and failure to open is reported as
            // ConnectionFailed, not as an exception.
            UserTableAdapter userTableAdapter = new UserTableAdapter();
            var cn = userTableAdapter.Connection;
            try
            {
                cn.Open();
            }
            catch (Exception ex)
            {
                // Every path that does not succeed sets userID to -1.
                userID = -1;
                Program.Logger.AddLog("Cannot open connection", ex);
                return Result.ConnectionFailed;
            }

            if (cn.State == ConnectionState.Open)
            {
                try
                {
                    var sa = new SettingTableAdapter();
                    sa.Connection = cn;
                    // The first user whose token matches is taken. No match gives WrongAppkey,
                    // while an exception from the query is logged and gives Failed.
                    var result = userTableAdapter.GetUserByToken(token).FirstOrDefault();
                    if (result == null)
                    {
                        userID = -1;
                        return Result.WrongAppkey;
                    }
                    else
                    {
                        userID = result.ID;
                        return Result.Success;
                    }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog(nameof(ValidateToken), ex);
                    userID = -1;
                    return Result.Failed;
                }
                finally
                {
                    cn.Close();
                }
            }
            else
            {
                userID = -1;
                return Result.ConnectionFailed;
            }
        }
        /// <summary>
        /// برای بررسی اینکه کابر به این دسترسی دسترسی دارد یا نه
        /// </summary>
        private Result HasAccess(int id, int userID)
        {
            // User ID 1 is granted access to every method without a database lookup.
            if (userID == 1)
            {
                return Result.Success;
            }
            try
            {
                var methofAccessTableAdapter = new MethodAccessTableAdapter();
                // A positive count from UserHasAccess means access. Convert.ToInt32 turns a null
                // result into 0, so a missing row gives NoAccess.
                var i = Convert.ToInt32(methofAccessTableAdapter.UserHasAccess(id, userID));
                if (i > 0)
                {
                    return Result.Success;
                }
                else
                {
                    return Result.NoAccess;
                }
            }
            catch (Exception ex)
            {
                // Database errors are logged and reported as Failed, which callers can tell apart
                // from NoAccess.
                Program.Logger.AddLog("HasAccess error", ex);
                return Result.Failed;
            }

        }

    }
}
