/*
 * Handles a card's exit event. Inside one SQL transaction it loads the card, its credit balances
 * and the item the card entered. It prices the time spent at the item's Amount per 60 minutes and
 * takes off a discount, which comes from a card-group schedule, a group-to-item setting or a
 * period setting. It then draws the remaining charge from main, gift and transfer credit in a
 * chosen order. Before committing it clears the card's entry, updates a public item card and, for
 * credit items, logs the usage and saves the balances. Every table adapter shares one connection
 * and one transaction, so the writes are committed together or the catch rolls them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.ServiceProcess;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.Presentation.Controls;
using Solmevel.ServiceModel;
using System.ServiceModel;
using System.Configuration.Install;
using Minolin.CreditManagement.ClientSocket;
using System.IO;
using System.Net.NetworkInformation;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
            /// <summary>
            /// The lambda passed to RunWithCheck returns a Result. That is Ok on success,
            /// RequestTimeExpired when the exit time precedes the entry, UnhanldedDatabaseException
            /// when the connection cannot open, and DatabaseIssue for any exception after that.
            /// </summary>
            private void PrvClientSocketService_OnRegisterExitTransaction(object sender, ClientSocketService.OnRegisterExitTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // The exit time comes from the event, not the clock. The negative-time check, the
                // minute count and the discount period test all use this reported time.
                var currentTime = e.ExitDateTime;
                var cardTableAdapter = new ItemCardsTableAdapter();
                var itemCardsTableAdapter = new CardTableAdapter();
                var cardCreditAdapter = new CardCreditDataTableAdapter();
                var groupAdapter = new GroupTableAdapter();
                var customerAdapter = new CustomerTableAdapter();
                var itemTableAdapter = new ItemTableAdapter();
                var itemTransactionTableAdapter = new ItemTransactionTableAdapter();
                var queriesTableAdapter = new QueriesTableAdapter();
                // The shared connection belongs to the CardTableAdapter held in
                // itemCardsTableAdapter. That is why this adapter gets a Transaction below but no
                // Connection assignment.
                var sqlConnection = itemCardsTableAdapter.Connection;
                //Start of transaction;
                SqlTransaction transaction = null;
                try
                {
                    sqlConnection.Open();
                }
                catch (Exception ex)
                {
                    // This failure returns before the try/finally, so there is no transaction to
                    // roll back and no open connection to close.
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.UnhanldedDatabaseException;
                }
                try
                {
                    // ReadCommitted lets this exit see only committed balances and entry times
                    // from other sessions while its own writes stay pending until Commit.
                    transaction = sqlConnection.BeginTransaction(IsolationLevel.ReadCommitted);

                    // Each adapter must use the shared connection. Otherwise its reads and writes
                    // would run outside the transaction and would not be rolled back with the
                    // rest.
                    cardCreditAdapter.Connection = sqlConnection;
                    groupAdapter.Connection = sqlConnection;
                    customerAdapter.Connection = sqlConnection;
                    cardTableAdapter.Connection = sqlConnection;
                    itemTableAdapter.Connection = sqlConnection;
                    itemTransactionTableAdapter.Connection = sqlConnection;
                    queriesTableAdapter.Connection = sqlConnection;

                    // Once the connection has a pending local transaction, a command on it that
                    // lacks that transaction fails in ADO.NET, so every adapter gets it.
                    itemCardsTableAdapter.Transaction= transaction;
                    itemTransactionTableAdapter.Transaction = transaction;
                    cardCreditAdapter.Transaction = transaction;
                    cardTableAdapter.Transaction = transaction;
                    queriesTableAdapter.Transaction = transaction;
                    groupAdapter.Transaction = transaction;
                    customerAdapter.Transaction = transaction;
                    itemTableAdapter.Transaction = transaction;

                    //BEGIN
                    var card = itemCardsTableAdapter.GetFilteredCards(null, null, null, e.CardSerialNumber, null).Select(n => 
                    new Card
                    {
                        Group = n.IsGroupIDNull() ? null : groupAdapter.GetGroup(n.GroupID).Select(m => new Group 
                        {
                            ID = m.ID,
                            Name = m.Name,
                            Target = m.Target
                        }).First(),
                        ID = n.ID,
                        SerialNumber = n.SerialNumber,
                        Status = n.Status,
                        CustomerFullName = customerAdapter.GetCustomerFullName(n.ID),
                        EntryDatetime = n.IsEntryDatetimeNull() ? (DateTime?)null : n.EntryDatetime,
                        ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID,
                        CreditData = cardCreditAdapter.GetCardCreditData(n.ID).Select(m => new CardCreditData
                        {
                            CreditAmount = m.CreditAmount,
                            CreditExpireDate = m.IsCreditExpireDateNull() ? (DateTime?)null : m.CreditExpireDate,
                            FirstCreditDate = m.IsFirstCreditDateNull() ? (DateTime?)null : m.FirstCreditDate,
                            FirstGiftDate = m.IsFirstGiftDateNull() ? (DateTime?)null : m.FirstGiftDate,
                            GiftCreditAmount = m.GiftCreditAmount,
                            GiftExpireDate = m.IsGiftExpireDateNull() ? (DateTime?)null : m.GiftExpireDate,
                            TransferCreditAmount = m.TransferCreditAmount,
                            TransferExpireDate = m.IsTransferExpireDateNull() ? (DateTime?)null : m.TransferExpireDate
                        }).FirstOrDefault()
                    }).FirstOrDefault();

                    // A negative span means the stored entry time is later than the exit time. If
                    // the card has no entry time, elapsed is null and the check passes. But
                    // EntryDatetime.Value further down then throws, which ends in a rollback and
                    // DatabaseIssue. The same happens when no card matches the serial number,
                    // because card is null here.
                    var elapsed = currentTime - card.EntryDatetime;
                    if (elapsed.HasValue && elapsed.Value.TotalSeconds < 0)
                    {
                        // No writes have happened yet, so returning without Commit leaves the
                        // database unchanged. The finally still closes the connection.
                        return Result.RequestTimeExpired;
                    }

                    // The card's item-card row for the relay and index named in the event. It is
                    // only used near the end to update the row when it is public.
                    var itemCard = cardTableAdapter.GetFilteredItemCard(card.ID, e.RelayId, e.RelayIndex).Select(n => new ItemCardsDataModel
                    {
                        CardID = n.CardID,
                        RelayID = n.RelayID,
                        RelayIndex = n.RelayIndex,
                        ItemID = n.ItemID,
                        ItemCardsId=n.ID,
                        IsPublic = n.IsPublic
                    }).FirstOrDefault();

                    // This is a snapshot of the balances before any deduction. The transaction log
                    // later records the amount used per credit type as snapshot minus final
                    // balance.
                    var firstCardCreditData = card.CreditData.Clone();

                    // Null means no discount has been chosen yet. The group rules below may set
                    // it, and otherwise the period rule or zero fills it in.
                    long? discountAmount = null;

                    // creditLeft first holds the time charge, then the charge after discount.
                    // During the deduction loop it holds the part still to be drawn.
                    long creditLeft = 0;                   


                    // These settings supply the period discount and the credit-use priority read
                    // further down.
                    var extentionSettings = PrivateGetExtentionSettings(card.ID, null);
                    
                    // card.ItemID.Value throws when the card is not on an item, and a null item
                    // throws at the charge calculation. Both end in a rollback and DatabaseIssue.
                    var item = itemTableAdapter.GetItem(card.ItemID.Value).Select(n => new Item()
                    {
                        ID=n.ID,
                        Amount= n.Amount,
                        Duration = n.IsDurationNull() ? (TimeSpan?)null : n.Duration.ToTimeSpan(Extention.Type.Second),
                        StartDelay = n.IsStartDelayNull() ? (TimeSpan?)null : n.StartDelay.ToTimeSpan(Extention.Type.Second),
                        Name = n.Name,
                        PrinterID = n.IsPrinterIDNull() ? (int?)null : n.PrinterID,
                        ReaderID = n.ReaderID,
                        RelayID = n.IsRelayIDNull() ? (int?)null : n.RelayID,
                        RelayIndex = n.IsRelayIndexNull() ? (byte?)null : n.RelayIndex,
                        Status = n.Status,
                        ReaderOutputCode = n.ReaderOutputCode,
                        Group = n.IsGroupIDNull() ? null : new Group { ID = n.GroupID },
                        ItemType = n.ItemType,
                        MinimumCredit = n.IsMinimumCreditNull() ? (long?)null : n.MinimumCredit,
                        ItemHasWardrobe = n.IsItemHasWardrobeNull() ? (bool?)null : n.ItemHasWardrobe
                    }).FirstOrDefault();

                    int degree = 0;
                    double tmpDiscountPercent = 0;
                    double discountPercent = 0;
                    //Calculete entry duration credit
                    int hours = 0;
                    int minutes = 0;
                    int days = 0;
                    // Days, hours and minutes are read separately and recombined into whole
                    // minutes, so leftover seconds are dropped. For example, 1 day 2 h 30 min 45 s
                    // gives 1440 + 120 + 30 = 1590 minutes.
                    TimeSpan difference = currentTime - card.EntryDatetime.Value;
                    hours = difference.Hours;
                    minutes = difference.Minutes;
                    days = difference.Days;
                    // degree is the whole-minute duration. It is also written to the transaction
                    // log.
                    degree = (days * 24 * 60) + (hours * 60) + minutes;
                    // Amount is treated as a price per 60 minutes, using integer division. For
                    // example, 90 minutes at Amount 1000 gives 90000 / 60 = 1500, and 59 seconds
                    // gives 0.
                    creditLeft = ((degree * item.Amount) / 60);
                    // From here on item.Amount holds the time charge, not the item's price.
                    // Discounts and the logged charge are based on it.
                    item.Amount = creditLeft;

                    // Group discounts apply only when both the card and the item belong to a
                    // group. The item's Group carries just its ID.
                    if(card.Group != null && item.Group != null)
                    {
                        var cdtiAdapter = new CardGroupToItemGroupTableAdapter();
                        cdtiAdapter.Connection = sqlConnection;
                        cdtiAdapter.Transaction = transaction;

                        // Without a card-group to item-group row, no group discount is set and the
                        // period rule below decides.
                        var cardGroupToItemGroup = cdtiAdapter.GetUniqueCardToItem(card.Group.ID, item.Group.ID).FirstOrDefault();
                        if(cardGroupToItemGroup != null)
                        {
                            var cardGroupUsageCountAdapter = new CardGroupUsedCountTableAdapter();
                            var settingTableAdapter = new SettingTableAdapter();
                            var refundTransactionAdapter = new RefundTransactionTableAdapter();
                            cardGroupUsageCountAdapter.Connection = sqlConnection;
                            cardGroupUsageCountAdapter.Transaction = transaction;
                            refundTransactionAdapter.Connection = sqlConnection;
                            refundTransactionAdapter.Transaction = transaction;
                            settingTableAdapter.Connection = sqlConnection;
                            settingTableAdapter.Transaction = transaction;

                            int? discountWeight = 0;
                            double? discountAmounttemp = null;
                            bool needsUpdate;
                            // A stored schedule is deserialized only when Program.Abilities[0] is
                            // true. Otherwise, or when no schedule is stored, an empty
                            // AdvancedScheduling is used.
                            var schedule = cardGroupToItemGroup.IsScheduleNull() ? new AdvancedScheduling() : Program.Abilities[0] ? cardGroupToItemGroup.Schedule.Deserialize<AdvancedScheduling>() : new AdvancedScheduling();
                            //---------------------------------------------
                            var setting = settingTableAdapter.GetSettings();
                            // Each setting is found by name with First and then parsed. A missing
                            // row or unparsable value throws, which rolls back the whole exit.
                            DateTime advancedSchedulingStartDate = DateTime.Parse(setting.Where(n => n.Name == "AdvancedSchedulingStartDate").First().Value);
                            TimeSpan morningFrom = TimeSpan.Parse(setting.Where(n => n.Name == "MorningFrom").First().Value);
                            TimeSpan morningTo = TimeSpan.Parse(setting.Where(n => n.Name == "MorningTo").First().Value);
                            TimeSpan noonFrom = TimeSpan.Parse(setting.Where(n => n.Name == "NoonFrom").First().Value);
                            TimeSpan noonTo = TimeSpan.Parse(setting.Where(n => n.Name == "NoonTo").First().Value);
                            TimeSpan eveningFrom = TimeSpan.Parse(setting.Where(n => n.Name == "EveningFrom").First().Value);
                            TimeSpan eveningTo = TimeSpan.Parse(setting.Where(n => n.Name == "EveningTo").First().Value);
                            // Keys 1, 2 and 3 map the morning, noon and evening time ranges passed
                            // to GetDiscount.
                            var doDayNightTimes = new Dictionary<int, Tuple<TimeSpan, TimeSpan>>();
                            doDayNightTimes.Add(1, new Tuple<TimeSpan, TimeSpan>(morningFrom, morningTo));
                            doDayNightTimes.Add(2, new Tuple<TimeSpan, TimeSpan>(noonFrom, noonTo));
                            doDayNightTimes.Add(3, new Tuple<TimeSpan, TimeSpan>(eveningFrom, eveningTo));
                            //---------------------------------------------
                            var cardGroupUsageCount = cardGroupUsageCountAdapter.GetCardGroupUsedCount(card.ID, item.Group.ID).FirstOrDefault();

                            // The last count update is null when the card has no usage row for
                            // this item group or that row's field is null. Of the outputs, only
                            // discountAmounttemp is used below.
                            schedule.GetDiscount(advancedSchedulingStartDate, card.EntryDatetime.Value, cardGroupUsageCount == null || cardGroupUsageCount.IsLastCountUpdateNull()? (DateTime?) null: cardGroupUsageCount.LastCountUpdate, doDayNightTimes, out discountAmounttemp,out discountWeight, out needsUpdate,out var discountGeneratedReason);


                            // If the schedule returns a value of 0, the group-to-item discount is
                            // skipped because of the else-if. discountAmount then stays null, and
                            // the period discount below can apply.
                            if (discountAmounttemp.HasValue)
                            {
                                discountPercent = discountAmounttemp.Value;
                            }
                            else if (cardGroupToItemGroup.HasDiscount)
                            {
                                tmpDiscountPercent = cardGroupToItemGroup.Discount;
                            }
                            // A schedule percentage wins over the group-to-item discount. Both are
                            // taken from item.Amount, which already holds the time charge for the
                            // whole minutes used, not the hourly rate.
                            if (discountPercent != 0)
                                discountAmount = (long)(item.Amount * discountPercent) / 100L;
                            else if (tmpDiscountPercent != 0)
                            {
                                // DiscountType true treats Discount as a percentage of the time
                                // charge; false uses it as a fixed amount.
                                if (cardGroupToItemGroup.DiscountType)
                                {
                                    // The fraction is truncated to long before the integer
                                    // division. For example, a charge of 1500 at 12.5% gives 18750
                                    // / 100 = 187.
                                    discountAmount = (long)(item.Amount * tmpDiscountPercent) / 100L;
                                }
                                else
                                {
                                    // A fixed discount is truncated toward zero. It can exceed the
                                    // charge, and the clamp below then brings the result to 0.
                                    discountAmount = (long)tmpDiscountPercent;
                                }
                            }
                        }
                    }                   

                    if (discountAmount == null)
                    {
                        // The period discount needs DiscountPeriod enabled and the exit time
                        // strictly between the start and end dates. Exits exactly on either
                        // boundary get no discount.
                        if (extentionSettings.DiscountPeriod && extentionSettings.DiscountStartDate < currentTime && extentionSettings.DiscountEndDate > currentTime)
                        {
                            discountAmount = ((long)(item.Amount * extentionSettings.DiscountPercent) / 100L);
                        }
                        else
                        {
                            discountAmount = 0;
                        }
                    }

                    // Subtracting the discount can go negative with a fixed amount, so the charge
                    // is clamped at 0. item.Amount keeps the discounted charge.
                    creditLeft = (item.Amount - discountAmount.Value);
                    if (creditLeft < 0)
                        creditLeft = 0;
                    item.Amount = creditLeft;

                    // When all three balances together cannot cover the charge, they are all
                    // zeroed for every item type. Expiry dates are not cleared in this branch. The
                    // zeroed balances are only saved below when ItemType is true.
                    if (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount < creditLeft)
                    {
                        //We'll take every type of credit that's left from this card, because this negative credit thig has to have a end point
                        card.CreditData.CreditAmount = card.CreditData.GiftCreditAmount = card.CreditData.TransferCreditAmount = 0;
                    }
                    else if (item.ItemType == true)//Only decrease if credits if it's a credit item
                    {
                        // Each entry pairs a balance's expiry date with its credit type. The sort
                        // order of this list decides which balance is drawn first.
                        var cardCreditExpireDates = new List<Tuple<DateTime?, CreditType>>();
                        cardCreditExpireDates.Add(Tuple.Create(card.CreditData.CreditExpireDate, CreditType.MainCredit));
                        cardCreditExpireDates.Add(Tuple.Create(card.CreditData.GiftExpireDate, CreditType.GiftCredit));
                        cardCreditExpireDates.Add(Tuple.Create(card.CreditData.TransferExpireDate, CreditType.TransferCredit));

                        #region Important code here, Credit usage is sorted by it's expiration date
                        // FromSoonestToLast puts dated balances first, ordered by earliest expiry,
                        // because false sorts before true. Balances with no expiry come last, and
                        // ties fall back to CreditType ordering. Any other priority uses
                        // CreditType ordering alone.
                        if (extentionSettings.CreditUsePriority == CreditUsePriority.FromSoonestToLast)
                        {
                            cardCreditExpireDates = cardCreditExpireDates
                            .OrderBy(n => !n.Item1.HasValue)
                            .ThenBy(n => n.Item1)
                            .ThenBy(n => n.Item2)
                            .ToList();
                        }
                        else
                        {
                            cardCreditExpireDates = cardCreditExpireDates
                            .OrderBy(n => n.Item2)
                            .ToList();
                        }
                        #endregion
                        // The total was checked above to cover the charge, so the loop always ends
                        // by setting ends. It never runs out of balances with charge still left.
                        bool ends = false;
                        foreach (var item1 in cardCreditExpireDates)
                        {
                            switch (item1.Item2)
                            {
                                case CreditType.MainCredit:
                                    // If this balance covers the rest, it is reduced and the loop
                                    // stops. Otherwise it is emptied and the remainder carries on
                                    // to the next type. For example, a charge of 1500 with gift
                                    // 1000 first and main 2000 leaves gift 0 and main 1500.
                                    if (card.CreditData.CreditAmount >= creditLeft)
                                    {
                                        card.CreditData.CreditAmount -= creditLeft;
                                        // An emptied balance loses its expiry date. With a charge
                                        // of 0, the first balance in order also loses its date if
                                        // it was already 0.
                                        if (card.CreditData.CreditAmount == 0)
                                            card.CreditData.CreditExpireDate = null;
                                        ends = true;
                                    }
                                    else
                                    {
                                        creditLeft -= card.CreditData.CreditAmount;
                                        card.CreditData.CreditAmount = 0;
                                        card.CreditData.CreditExpireDate = null;
                                    }
                                    break;
                                case CreditType.GiftCredit:
                                    if (card.CreditData.GiftCreditAmount >= creditLeft)
                                    {
                                        card.CreditData.GiftCreditAmount -= creditLeft;
                                        if (card.CreditData.GiftCreditAmount == 0)
                                            card.CreditData.GiftExpireDate = null;
                                        ends = true;
                                    }
                                    else
                                    {
                                        creditLeft -= card.CreditData.GiftCreditAmount;
                                        card.CreditData.GiftCreditAmount = 0;
                                        card.CreditData.GiftExpireDate = null;
                                    }
                                    break;
                                case CreditType.TransferCredit:
                                    if (card.CreditData.TransferCreditAmount >= creditLeft)
                                    {
                                        card.CreditData.TransferCreditAmount -= creditLeft;
                                        if (card.CreditData.TransferCreditAmount == 0)
                                            card.CreditData.TransferExpireDate = null;
                                        ends = true;
                                    }
                                    else
                                    {
                                        creditLeft -= card.CreditData.TransferCreditAmount;
                                        card.CreditData.TransferCreditAmount = 0;
                                        card.CreditData.TransferExpireDate = null;
                                    }
                                    break;
                            }
                            if (ends)
                                break;
                        }
                    }

                    //The card has to go back and wait for the next entrance
                    itemCardsTableAdapter.UpdateCardEntryDateTimeAndItemId(null, null, card.ID);

                    // Only public item cards are rewritten, with a null first argument, the same
                    // relay and index, and this exit's item ID. This happens for every item type,
                    // just after the card's entry time and item are cleared.
                    if (itemCard != null && itemCard.IsPublic) cardTableAdapter.UpdateItemCard(null, itemCard.RelayID, itemCard.RelayIndex, item.ID, true, itemCard.ItemCardsId);

                    //Log the credit usage
                    if (item.ItemType == true)
                    {
                        // Per-type usage is snapshot minus final balance. The original expiry and
                        // first dates, the discount, the whole-minute duration and the entry time
                        // are logged with it.
                        itemTransactionTableAdapter.InsertItemTransaction(currentTime, item.ID, card.ID, (firstCardCreditData.CreditAmount - card.CreditData.CreditAmount), null
                            , (firstCardCreditData.GiftCreditAmount - card.CreditData.GiftCreditAmount), (firstCardCreditData.TransferCreditAmount - card.CreditData.TransferCreditAmount),
                            firstCardCreditData.GiftExpireDate, firstCardCreditData.CreditExpireDate
                            , firstCardCreditData.FirstGiftDate, firstCardCreditData.FirstCreditDate, firstCardCreditData.TransferExpireDate
                            , discountAmount.Value
                            , degree
                            , card.EntryDatetime
                            , null);

                        // Writes the deducted balances and any cleared expiry dates. The first
                        // credit and gift dates are passed through unchanged.
                        cardCreditAdapter.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate, card.CreditData.TransferCreditAmount,
                            card.CreditData.TransferExpireDate, card.CreditData.CreditAmount, card.CreditData.CreditExpireDate, card.CreditData.FirstCreditDate,
                            card.CreditData.FirstGiftDate, card.ID);
                    }
                    // Nothing is committed until every read and write above has succeeded. This
                    // includes clearing the card's entry, so a failure leaves the card still
                    // marked as entered.
                    transaction.Commit();
                    return Result.Ok;
                    //END
                }
                catch (Exception ex)
                {
                    // Any exception after the connection opens ends here. Every pending write,
                    // including the cleared entry time, is rolled back.
                    transaction.Rollback();
                    Program.Logger.AddLog("Database Error", ex);
                    return Result.DatabaseIssue;
                }
                finally
                {
                    // Runs on every path after the connection opened, including the early
                    // RequestTimeExpired return.
                    sqlConnection.Close();
                }
            }, e, true);
        }

    }
}
