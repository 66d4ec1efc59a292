/*
 * Handles a card swipe reported by a reader plug-in and reports the outcome through the event
 * args' Message and Result, along with database and device side effects. When the reader's Tag is
 * true, the swipe is only passed on to a registered application callback. Every other swipe runs
 * inside one SQL transaction that validates the card, picks the item wired to the reader, rejects
 * repeat swipes, and applies group rules, discounts and credit deductions. A card that already has
 * an entry time is checked out first, with time-based billing and locker release; when that exit
 * does not finish the swipe, the work is committed and the same swipe is processed again, on a
 * fresh connection, as an entry or purchase. Entering a time-based item only stamps the entry time
 * and may claim a locker. A per-use item is charged at once, writes an item transaction, and may
 * start a relay and print a receipt before the final commit.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.ServiceModel;
using System.Threading;
using System.Timers;
using Minolin.CreditManagement.ClientSocket;
using System.ServiceModel.Description;
using Minolin.CreditManagement.Service;
using System.Collections;
using Solmevel.ServiceProcess;
using Timer = System.Threading.Timer;
using Solmevel;
using Solmevel.Localization;
using Solmevel.PlugInManagement;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.CreditManagement.Service.PlugIn;
using System.Data.SqlClient;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {

        /// <summary>
        /// Every outcome is reported by setting arg.Message and, on some paths, arg.Result. Only
        /// the callback branch, relay failures and the success paths assign Result. The plain
        /// rejections below set only a message, so Result keeps whatever value it arrived with.
        /// </summary>
        void p_OnCardDrown(IReaderPlugIn sender, CardDrawnEventArgs arg)
        {
            Program.Logger.AddLog(string.Format("OnCardDrown: CardSerial: {0}", arg.CardSerial), LoggingLevel.Verbose);
            // This one timestamp is reused for duplicate checks, credit activation, entry stamps
            // and transaction times, so they all agree within a swipe. A few spots below read
            // DateTime.Now again instead.
            var now = DateTime.Now;

            // The pattern test matches only a boxed true. A Tag that is null, not a bool, or false
            // falls through to normal processing.
            if (sender.Tag as bool? == true)
            {
                // Locking the collection's SyncRoot serializes the lookup with any other code that
                // locks the same object. The lock is released before the asynchronous completion
                // runs.
                lock (((ICollection)prvApplicationCallbacks).SyncRoot)
                {
                    // Picks the first callback registered for this reader's DeviceID. When none
                    // matches, nothing is forwarded, but the message and Result=false below are
                    // still set.
                    var callback = prvApplicationCallbacks.FirstOrDefault(n => n.ReaderID == sender.DeviceID);
                    arg.Message = "موفق";
                    arg.Result = false;
                    // BeginCardDataReceived returns immediately. The lambda runs later, outside
                    // the lock, and gets callback.AppCallback back as AsyncState, which is how it
                    // reaches the right proxy to end the call.
                    if (callback != null)
                        callback.AppCallback.BeginCardDataReceived(arg.CardSerial, arg.CardDrawTypeCode, n =>
                        {
                            var appcallback = (IApplicationCallback)n.AsyncState;
                            try
                            {
                                // EndCardDataReceived completes the asynchronous call and rethrows
                                // any failure from it. Its return value is not used.
                                var result = appcallback.EndCardDataReceived(n);
                            }
                            catch (Exception ex)
                            {
                                // Failures are logged with the callback's address and swallowed,
                                // so an exception never escapes the completion thread.
                                Program.Logger.AddLog("CardReceived 1 Application: " + ((ApplicationCallback)appcallback).Address, ex, LoggingLevel.Verbose);
                            }
                        }, callback.AppCallback);
                }
                // Returning here skips all database work; no connection is opened for a forwarding
                // reader.
                return;
            }
            // Fresh table adapters are created for each swipe, so no adapter state carries over
            // between swipes.
            var item_tr_tableadapter = new ItemTransactionTableAdapter();
            var card_tableadapter = new CardTableAdapter();
            var card_credit_tableadapter = new CardCreditDataTableAdapter();
            var item_tableadapter = new ItemTableAdapter();
            var queries_tableadapter = new QueriesTableAdapter();
            var items_card_tableadapter = new ItemCardsTableAdapter();
            var relay_detail_tableadapter = new RelayDetailsTableAdapter();
            var setting_tableadapter = new SettingTableAdapter();
            // The connection is taken from the item-transaction adapter, and the adapters assigned
            // below are pointed at it and at its transaction. item_tableadapter and
            // setting_tableadapter are not attached here, so their reads run on their own
            // connections outside the transaction. The group-rule branches attach the setting
            // adapter later.
            var sqlconnection = item_tr_tableadapter.Connection;
            try
            {
                // If the connection cannot be opened, the swipe is dropped after logging, without
                // setting any message.
                sqlconnection.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex, Solmevel.LoggingLevel.Verbose);
                return;
            }
            // ReadCommitted transaction covering every write until a commit. Early returns that
            // only set a message never commit. Closing the connection in the finally block then
            // ends the transaction without keeping their writes.
            var sqltr = sqlconnection.BeginTransaction(IsolationLevel.ReadCommitted);
            item_tr_tableadapter.Transaction = sqltr;
            card_credit_tableadapter.Connection = sqlconnection;
            card_credit_tableadapter.Transaction = sqltr;
            card_tableadapter.Connection = sqlconnection;
            card_tableadapter.Transaction = sqltr;
            queries_tableadapter.Connection = sqlconnection;
            queries_tableadapter.Transaction = sqltr;
            items_card_tableadapter.Connection = sqlconnection;
            items_card_tableadapter.Transaction = sqltr;
            relay_detail_tableadapter.Connection = sqlconnection;
            relay_detail_tableadapter.Transaction = sqltr;
            try
            {
                // Looks up the card by serial number only; the other filters are null. Nullable
                // columns map to null properties, and if several rows match, the first one is
                // used.
                var card = card_tableadapter.GetFilteredCards(null, null, null, arg.CardSerial, null).Select(n => new Card { ID = n.ID, SerialNumber = n.SerialNumber, Status = n.Status, Group = n.IsGroupIDNull() ? null : new Group { ID = n.GroupID }, EntryDatetime = n.IsEntryDatetimeNull() ? new DateTime?() : n.EntryDatetime, ItemID = n.IsItemIDNull() ? new int?() : n.ItemID }).FirstOrDefault();
                // Unknown and inactive cards are rejected before anything is written.
                if (card == null)
                {
                    arg.Message = "کارت ثبت نشده است";
                    return;
                }
                else if (!card.Status)
                {
                    arg.Message = "کارت  مورد نظر غیر فعال است";
                    return;
                }


                // Loads the card's credit buckets inside the transaction and reports through
                // `expired` whether expiry applied. The trailing false is passed through
                // unchanged.
                card.CreditData = CardExpiration(card.ID, out bool expired, sqltr, false);

                if (expired)
                {
                    // On expiry the adjusted credit data is saved and committed even though the
                    // swipe is rejected, so the expiry result persists. The null-preserving
                    // ternaries pass each nullable date through as is.
                    card_credit_tableadapter.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate == null ? new DateTime?() : card.CreditData.GiftExpireDate, card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate == null ? new DateTime?() : card.CreditData.TransferExpireDate, card.CreditData.CreditAmount, card.CreditData.CreditExpireDate == null ? new DateTime?() : card.CreditData.CreditExpireDate, card.CreditData.FirstCreditDate == null ? new DateTime?() : card.CreditData.FirstCreditDate, card.CreditData.FirstGiftDate == null ? new DateTime?() : card.CreditData.FirstGiftDate, card.ID);
                    arg.Message = "اعتبار منقضی است";
                    sqltr.Commit();
                    return;
                }
                // Snapshot taken before any change. Each transaction row later records per-bucket
                // usage as before minus after; for example, main credit going from 10000 to 4000
                // is stored as 6000.
                var creditdata_before = card.CreditData.Clone();
                // A null discount means no rule has set one yet. The fallback blocks below test
                // HasValue before applying the global discount period.
                long? discount = null;
                long creditUsed = 0;
                Setting setting = null;
                // Loads every item attached to the swiping reader. Duration and StartDelay are
                // stored as seconds and converted to TimeSpan.
                var items = item_tableadapter.GetItemsByDeviceID(sender.DeviceID).Select(n => new Item
                {
                    ID = n.ID,
                    Amount = n.Amount,
                    Duration = n.IsDurationNull() ? null : (TimeSpan?)n.Duration.ToTimeSpan(Extention.Type.Second),
                    StartDelay = n.IsStartDelayNull() ? null : (TimeSpan?)n.StartDelay.ToTimeSpan(Extention.Type.Second),
                    Name = n.Name,
                    PrinterID = n.IsPrinterIDNull() ? null : (int?)n.PrinterID,
                    ReaderID = n.ReaderID,
                    RelayID = n.IsRelayIDNull() ? null : (int?)n.RelayID,
                    RelayIndex = n.IsRelayIndexNull() ? null : (byte?)n.RelayIndex,
                    Status = n.Status,
                    ReaderOutputCode = n.ReaderOutputCode,
                    Group = n.IsGroupIDNull() ? null : new Group() { ID = n.GroupID },
                    ItemType = n.ItemType,
                    MinimumCredit = n.IsMinimumCreditNull() ? null : (long?)n.MinimumCredit,
                    ItemHasWardrobe = n.IsItemHasWardrobeNull() ? null : (bool?)n.ItemHasWardrobe
                }).ToList();
                if (items.Count == 0)
                {
                    arg.Message = "آیتم ثبت نشده است";
                    return;
                }
                // An item with ReaderOutputCode 0 wins regardless of the draw type. With items
                // coded 0 and 2 and a draw code of 2, the code-0 item is still chosen; the
                // draw-type match is used only when no code-0 item exists.
                var item = items.FirstOrDefault(n => n.ReaderOutputCode == 0);

                if (item == null)
                    item = items.FirstOrDefault(n => n.ReaderOutputCode == arg.CardDrawTypeCode);

                if (item == null)
                {
                    arg.Message = "آیتم ثبت نشده است";
                    return;
                }
                else if (!item.Status)
                {
                    arg.Message = "آیتم مورد نظر غیر فعال است";
                    return;
                }
                // MinItemTransactionInterval is read as whole seconds. If the setting is missing
                // or not an integer, an exception is thrown, and the outer catch turns it into the
                // generic error message with a rollback.
                var settings = setting_tableadapter.GetSettings();
                var duplicate_interval = int.Parse(settings.First(n => n.Name == "MinItemTransactionInterval").Value);
                // A per-use item (ItemType false) is compared with the card's latest transaction
                // on the same item. A time-based item is compared with the card's recorded entry
                // time.
                if (!item.ItemType)
                {
                    // The result comes back through the out parameter. A value of 2000-01-01 is
                    // treated as "no earlier transaction", so the interval check is skipped.
                    GetLatestItemTransaction(card.ID, item.ID, out DateTime lastItemTrTime);
                    if (lastItemTrTime != DateTime.Parse("2000-01-01"))
                    {
                        // With an interval of 30 and a last transaction 12 seconds ago, 12 < 30
                        // and the swipe is rejected as a repeat.
                        if ((now - lastItemTrTime).TotalSeconds < duplicate_interval)
                        {
                            arg.Message = "تراکنش تکراری";
                            return;
                        }
                    }
                }
                else
                {
                    // For a time item, a card that entered less than the interval ago is rejected.
                    // This stops a double swipe from immediately checking the card out again.
                    if (card.EntryDatetime != null)
                    {
                        if ((now - card.EntryDatetime.Value).TotalSeconds < duplicate_interval)
                        {
                            arg.Message = "تراکنش تکراری";
                            return;
                        }
                    }
                }
                // A non-null FirstCreditDate means the credit's validity has not started yet. It
                // starts now: expiry becomes now plus the day count from the query (30 days gives
                // now + 30 days), and the marker is cleared. Gift credit is activated the same
                // way, but only inside this branch. A null query result makes .Value throw, which
                // reaches the outer catch. These changes exist only in memory until
                // UpdateCardCreditData runs.
                if (card.CreditData.FirstCreditDate != null)
                {
                    card.CreditData.CreditExpireDate = now.AddDays(queries_tableadapter.GetCardTotalValidDuration(card.CreditData.FirstCreditDate.Value, card.ID).Value);
                    card.CreditData.FirstCreditDate = null;
                    if (card.CreditData.FirstGiftDate != null)
                    {
                        card.CreditData.GiftExpireDate = now.AddDays(queries_tableadapter.GetCardTotalGiftValidDuration(card.CreditData.FirstGiftDate.Value, card.ID).Value);
                        card.CreditData.FirstGiftDate = null;
                    }

                }
                // Per-card settings; the discount-period fields and CreditUsePriority used below
                // come from this object.
                setting = PrivateGetExtentionSettings(card.ID, null);
                var discountPercent = (double)0;
                var discountValue = (double)0;
                var usedWorkingDay = 0;
                // usedWorkingTime carries the billed duration to the receipt printout.
                var usedWorkingTime = new TimeSpan();
                // Exit branch: the card has an open entry, so this swipe closes it first,
                // whichever item on the reader was swiped.
                if (card.EntryDatetime != null)
                {
                    var addCredit = false;
                    // This is the default billing cutoff, which also becomes the transaction
                    // timestamp; the branches below may move it.
                    var addCreditDateTimeNow = DateTime.Now;
                    var entryItem = item;
                    // The item recorded at entry is loaded when it differs from the swiped one.
                    // When they are the same, entryItem and item are the same object, so later
                    // changes to entryItem.Amount are also visible through item.
                    if (card.ItemID != item.ID || card.ItemID == null)
                    {
                        entryItem = item_tableadapter.GetItem(card.ItemID.Value).Select(n => new Item
                        {
                            ID = n.ID,
                            Amount = n.Amount,
                            Duration = n.IsDurationNull() ? null : (TimeSpan?)n.Duration.ToTimeSpan(Extention.Type.Second),
                            StartDelay = n.IsStartDelayNull() ? null : (TimeSpan?)n.StartDelay.ToTimeSpan(Extention.Type.Second),
                            Name = n.Name,
                            PrinterID = n.IsPrinterIDNull() ? null : (int?)n.PrinterID,
                            ReaderID = n.ReaderID,
                            RelayID = n.IsRelayIDNull() ? null : (int?)n.RelayID,
                            RelayIndex = n.IsRelayIndexNull() ? null : (byte?)n.RelayIndex,
                            Status = n.Status,
                            ReaderOutputCode = n.ReaderOutputCode,
                            Group = n.IsGroupIDNull() ? null : new Group() { ID = n.GroupID },
                            ItemType = n.ItemType,
                            MinimumCredit = n.IsMinimumCreditNull() ? null : (long?)n.MinimumCredit,
                            ItemHasWardrobe = n.IsItemHasWardrobeNull() ? null : (bool?)n.ItemHasWardrobe
                        }).FirstOrDefault();
                    }
                    // A group rule applies only when both the card and the entry item have a
                    // group. The first row returned for the pair is used.
                    var grouptogroup = card.Group != null && entryItem.Group != null
                        ? new CardGroupToItemGroupTableAdapter { Connection = sqlconnection, Transaction = sqltr }.GetUniqueCardToItem(card.Group.ID, entryItem.Group.ID).FirstOrDefault()
                        : null;
                    // With a rule, the billing cutoff follows the scheduled time window and the
                    // scheduled discount. Without a rule, the plain same-day handling in the else
                    // branch applies.
                    if (grouptogroup != null)
                    {
                        // These adapters are bound to the shared connection and transaction so
                        // their work commits or rolls back with the rest of the swipe.
                        var card2itemgrp_count_tableadapter = new CardGroupUsedCountTableAdapter();
                        var refund_tableadapter = new RefundTransactionTableAdapter();
                        card2itemgrp_count_tableadapter.Connection = sqlconnection;
                        card2itemgrp_count_tableadapter.Transaction = sqltr;

                        refund_tableadapter.Connection = sqlconnection;
                        refund_tableadapter.Transaction = sqltr;

                        setting_tableadapter.Connection = sqlconnection;
                        setting_tableadapter.Transaction = sqltr;

                        int? greater_than = 0;
                        double? advancegiftvalue = null;

                        // The stored schedule is used only when the rule has one and
                        // Program.Abilities[0] is true. Otherwise an empty AdvancedScheduling
                        // object is evaluated.
                        var advanced = grouptogroup.IsScheduleNull() ? new AdvancedScheduling() : Program.Abilities[0] ? grouptogroup.Schedule.Deserialize<AdvancedScheduling>() : new AdvancedScheduling();

                        // The scheduling start date and the three daily windows come from
                        // settings. Each lookup throws if its name is missing.
                        var discountSchduleDate = DateTime.Parse(settings.First(n => n.Name == "AdvancedSchedulingStartDate").Value);
                        var morinigStart = TimeSpan.Parse(settings.First(n => n.Name == "MorningFrom").Value);
                        var morinigEnd = TimeSpan.Parse(settings.First(n => n.Name == "MorningTo").Value);
                        var noonStart = TimeSpan.Parse(settings.First(n => n.Name == "NoonFrom").Value);
                        var noonEnd = TimeSpan.Parse(settings.First(n => n.Name == "NoonTo").Value);
                        var eveningStart = TimeSpan.Parse(settings.First(n => n.Name == "EveningFrom").Value);
                        var eveningEnd = TimeSpan.Parse(settings.First(n => n.Name == "EveningTo").Value);
                        // Keys 1, 2 and 3 are the morning, noon and evening windows handed to
                        // GetDiscount.
                        var dayInterval = new Dictionary<int, Tuple<TimeSpan, TimeSpan>>() {
                        { 1, new Tuple<TimeSpan, TimeSpan>(morinigStart,morinigEnd) },
                        { 2, new Tuple<TimeSpan, TimeSpan>(noonStart ,noonEnd) },
                        { 3, new Tuple<TimeSpan ,TimeSpan>(eveningStart, eveningEnd) } };

                        // The card's usage counter for this item group, or null when the card has
                        // never used the group.
                        var group_used = card2itemgrp_count_tableadapter.GetCardGroupUsedCount(card.ID, entryItem.Group.ID).FirstOrDefault();

                        // On exit, the schedule is evaluated against the entry time rather than
                        // now. The result says whether the schedule grants the visit,
                        // advancegiftvalue carries a scheduled discount, and title names the
                        // window that determines the cutoff.
                        var advancegift = advanced.GetDiscount(discountSchduleDate, card.EntryDatetime.Value, group_used == null || group_used.IsLastCountUpdateNull() ? new DateTime?() : group_used.LastCountUpdate, dayInterval, out advancegiftvalue, out greater_than, out bool IsAllowed, out string title);

                        // A scheduled discount value takes precedence over the rule's own
                        // discount.
                        if (advancegiftvalue != null)
                        {
                            discountValue = advancegiftvalue.Value;
                        }
                        else if (grouptogroup.HasDiscount)
                        {
                            discountPercent = grouptogroup.Discount;
                        }
                        // A scheduled value is always a percentage. The rule discount is a
                        // percentage when DiscountType is true and a fixed amount otherwise. The
                        // cast applies to the product before the integer division: Amount 12345 at
                        // 10 gives 123450 / 100 = 1234, and a fixed 3000 gives 3000.
                        if (!(discountValue == 0))
                        {
                            discount = (long)(entryItem.Amount * discountValue) / 100;
                        }
                        else if (!(discountPercent == 0))
                        {
                            if (grouptogroup.DiscountType)
                            { discount = (long)(entryItem.Amount * discountPercent) / 100; }
                            else
                            { discount = (long)discountPercent; }
                        }

                        // Fallback when no rule set a discount: the per-card discount period
                        // applies only while now lies strictly between its start and end dates.
                        // For example, 10 percent of 6000 gives 600; otherwise the discount is 0.
                        if (!discount.HasValue)
                        {
                            if (setting.DiscountPeriod && setting.DiscountStartDate < now && setting.DiscountEndDate > now)
                                discount = (long)(entryItem.Amount * setting.DiscountPercent) / 100;
                            else
                                discount = 0;

                        }

                        // The window title selects the cutoff time on the entry day. An entry at
                        // 09:10 under "AllMornings" with MorningTo at 12:00 gives a cutoff of
                        // 12:00 that day; "AllDay" and unknown titles use 23:59.
                        switch (title)
                        {
                            case "AllMornings":
                                addCreditDateTimeNow = new DateTime(card.EntryDatetime.Value.Year, card.EntryDatetime.Value.Month, card.EntryDatetime.Value.Date.Day, morinigEnd.Hours, morinigEnd.Minutes, morinigEnd.Seconds);
                                break;
                            case "AllNoons":
                                addCreditDateTimeNow = new DateTime(card.EntryDatetime.Value.Year, card.EntryDatetime.Value.Month, card.EntryDatetime.Value.Date.Day, noonEnd.Hours, noonEnd.Minutes, noonEnd.Seconds);
                                break;
                            case "AllEvenings":
                                addCreditDateTimeNow = new DateTime(card.EntryDatetime.Value.Year, card.EntryDatetime.Value.Month, card.EntryDatetime.Value.Date.Day, eveningEnd.Hours, eveningEnd.Minutes, eveningEnd.Seconds);
                                break;
                            case "AllDay":
                            default:
                                addCreditDateTimeNow = new DateTime(card.EntryDatetime.Value.Year, card.EntryDatetime.Value.Month, card.EntryDatetime.Value.Date.Day, 23, 59, 0);
                                break;
                        }

                        // The cutoff moves back to now only when the schedule grants the visit,
                        // the entry was today, and now is earlier than the window end. In every
                        // other case billing runs to the window end, and addCredit stays false.
                        if (entryItem.ItemType)
                        {
                            if (advancegift && card.EntryDatetime.Value.Date == DateTime.Now.Date)
                            {
                                if (now < addCreditDateTimeNow)
                                    addCreditDateTimeNow = now;
                                addCredit = true;
                            }
                            else
                            {
                                addCredit = false;
                            }
                            // Minutes are derived from the duration. Entry at 09:10 with a cutoff
                            // at 10:40 gives 0 days, 1 hour and 30 minutes, so usedWorkingDay = 0
                            // + 60 + 30 = 90.
                            var duration = addCreditDateTimeNow - card.EntryDatetime.Value;
                            usedWorkingTime = duration;
                            var usedHours = duration.Hours;
                            var usedMin = duration.Minutes;
                            usedWorkingDay = duration.Days * 24 + usedHours * 60 + usedMin;

                            // Amount acts as an hourly rate here: 90 minutes at 6000 gives 90 *
                            // 6000 / 60 = 9000. Amount is briefly set to this gross charge, and
                            // with a discount of 600 the amount to deduct becomes 8400. The
                            // discount was derived from Amount before this overwrite.
                            creditUsed = (usedWorkingDay * entryItem.Amount) / 60;
                            entryItem.Amount = creditUsed;
                            creditUsed = (long)entryItem.Amount - discount.Value;
                        }
                        else
                        {
                            // A per-use entry item is not charged on exit. Only addCredit is
                            // decided here, using the same schedule and same-day test.
                            if (advancegift && card.EntryDatetime.Value.Date == DateTime.Now.Date)
                            {
                                if (now < addCreditDateTimeNow)
                                    addCreditDateTimeNow = now;
                                addCredit = true;
                            }
                            else
                            {
                                addCredit = false;
                            }
                        }
                    }
                    else
                    {
                        // Without a group rule, only the per-card discount period can set a
                        // discount. It is taken from the swiped item's Amount.
                        if (!discount.HasValue)
                        {
                            if (setting.DiscountPeriod && setting.DiscountStartDate < now && setting.DiscountEndDate > now)
                                discount = (long)(item.Amount * setting.DiscountPercent) / 100;
                            else
                                discount = 0;

                        }
                        if (entryItem.ItemType)
                        {
                            // Same-day exit: billing runs to now, and addCredit ends the swipe
                            // after the commit.
                            if (card.EntryDatetime.Value.Date == DateTime.Now.Date)
                            {
                                addCreditDateTimeNow = now;
                                var duration = addCreditDateTimeNow - card.EntryDatetime.Value;
                                var usedHours = duration.Hours;
                                var usedMin = duration.Minutes;
                                usedWorkingTime = duration;
                                usedWorkingDay = duration.Days * 24 + usedHours * 60 + usedMin;

                                creditUsed = (usedWorkingDay * entryItem.Amount) / 60;
                                entryItem.Amount = creditUsed;
                                creditUsed = (long)entryItem.Amount - discount.Value;
                                addCredit = true;
                            }
                            else if (card.EntryDatetime.Value.Date < DateTime.Now.Date)
                            {
                                addCreditDateTimeNow = new DateTime(card.EntryDatetime.Value.Year, card.EntryDatetime.Value.Month, card.EntryDatetime.Value.Date.Day, 23, 59, 0);
                                var duration = addCreditDateTimeNow - card.EntryDatetime.Value;
                                var usedHours = duration.Hours;
                                var usedMin = duration.Minutes;
                                usedWorkingTime = duration;
                                usedWorkingDay = duration.Days * 24 + usedHours * 60 + usedMin;

                                creditUsed = (usedWorkingDay * entryItem.Amount) / 60;
                                entryItem.Amount = creditUsed;
                                creditUsed = (long)entryItem.Amount - discount.Value;
                                addCredit = false;
                            }
                        }
                        else
                        {
                            // A per-use entry item only decides whether the exit ends the swipe:
                            // it does when the entry was made today.
                            if (card.EntryDatetime.Value.Date == DateTime.Now.Date)
                            {
                                addCredit = true;

                            }
                            else
                            {
                                addCredit = false;
                            }
                        }
                    }
                    // A discount larger than the usage charge would go negative; for example, 500
                    // - 600 = -100 is clamped to 0.
                    if (creditUsed < 0)
                    {
                        creditUsed = 0;
                    }
                    // For time items, Amount now holds the net charge, which drives the deduction
                    // test below and the receipt's price.
                    if (entryItem.ItemType)
                        entryItem.Amount = creditUsed;
                    if (entryItem.ItemType && entryItem.Amount > 0)
                    {
                        // The three credit buckets are paired with their expiry dates to decide
                        // the order in which they are drawn down.
                        var demandSequence = new List<Tuple<DateTime?, CreditType>>();

                        demandSequence.Add(Tuple.Create(card.CreditData.CreditExpireDate, CreditType.MainCredit));
                        demandSequence.Add(Tuple.Create(card.CreditData.GiftExpireDate, CreditType.GiftCredit));
                        demandSequence.Add(Tuple.Create(card.CreditData.TransferExpireDate, CreditType.TransferCredit));
                        // OrderBy is stable, so the three sorts combine. Dated buckets come first,
                        // earliest expiry first, with ties in enum order; undated buckets come
                        // last, in enum order. For example, gift expiring before main with no
                        // transfer expiry gives gift, main, transfer. The other priority uses the
                        // enum's declared order only.
                        if (setting.CreditUsePriority == CreditUsePriority.Expiration)
                        {
                            demandSequence = demandSequence.OrderBy(n => n.Item2).ToList();
                            demandSequence = demandSequence.OrderBy(n => n.Item1).ToList();
                            demandSequence = demandSequence.OrderBy(n => !n.Item1.HasValue).ToList();
                        }
                        else
                        {
                            demandSequence = demandSequence.OrderBy(n => n.Item2).ToList();
                        }

                        var creditUseFinished = false;

                        // The setting's scalar value is converted to text and parsed, so anything
                        // other than True or False throws. When it is true, main credit keeps its
                        // expiry date after being emptied.
                        var basketCreditDatabaseSetting = bool.Parse(setting_tableadapter.GetSettingByName("KeepTemporalCreditAfterCreditExpiration").ToString());

                        // Each bucket either covers the remaining charge and ends the loop, or is
                        // drained to 0 and the remainder carries on. For example, 8400 against
                        // main 5000 and gift 10000 leaves main 0 and gift 6600.
                        foreach (var i in demandSequence)
                        {
                            switch (i.Item2)
                            {
                                case CreditType.MainCredit:
                                    if (card.CreditData.CreditAmount >= creditUsed)
                                    {
                                        card.CreditData.CreditAmount -= creditUsed;
                                        // Main credit loses its expiry date when emptied, unless
                                        // the keep setting is on. Gift and transfer buckets always
                                        // lose theirs when they reach 0.
                                        if (card.CreditData.CreditAmount == 0 && !basketCreditDatabaseSetting)
                                        {
                                            card.CreditData.CreditExpireDate = null;
                                        }

                                        creditUseFinished = true;
                                    }
                                    else
                                    {
                                        creditUsed -= card.CreditData.CreditAmount;
                                        card.CreditData.CreditAmount = 0;
                                        if (!basketCreditDatabaseSetting)
                                        {
                                            card.CreditData.CreditExpireDate = null;
                                        }
                                    }
                                    break;

                                case CreditType.GiftCredit:
                                    if (card.CreditData.GiftCreditAmount >= creditUsed)
                                    {
                                        card.CreditData.GiftCreditAmount -= creditUsed;
                                        if (card.CreditData.GiftCreditAmount == 0)
                                        {
                                            card.CreditData.GiftExpireDate = null;
                                        }

                                        creditUseFinished = true;
                                    }
                                    else
                                    {
                                        creditUsed -= card.CreditData.GiftCreditAmount;
                                        card.CreditData.GiftCreditAmount = 0;
                                        card.CreditData.GiftExpireDate = null;
                                    }
                                    break;

                                case CreditType.TransferCredit:
                                    if (card.CreditData.TransferCreditAmount >= creditUsed)
                                    {
                                        card.CreditData.TransferCreditAmount -= creditUsed;
                                        if (card.CreditData.TransferCreditAmount == 0)
                                        {
                                            card.CreditData.TransferExpireDate = null;
                                        }
                                        creditUseFinished = true;
                                    }
                                    else
                                    {
                                        creditUsed -= card.CreditData.TransferCreditAmount;
                                        card.CreditData.TransferCreditAmount = 0;
                                        card.CreditData.TransferExpireDate = null;
                                    }
                                    break;
                            }
                            if (creditUseFinished)
                                break;
                        }
                    }
                    // دستور آپدیت تاریخ ورود مرد که همیشه اجرا می شود
                    card_tableadapter.UpdateCardEntryDateTimeAndItemId(null, null, card.ID);

                    // A locker row marked public is released by writing a null card id while
                    // keeping its relay and index. A non-public locker stays bound to the card.
                    if (entryItem.ItemHasWardrobe == true)
                    {
                        var card_itemtype_items = items_card_tableadapter.GetItemCardByCardIdAndItemId(card.ID, entryItem.ID).Select(n => new ItemCardsDataModel() { CardID = n.CardID, RelayID = n.RelayID, RelayIndex = n.RelayIndex, ItemID = n.ItemID, ItemCardsId = n.ID, IsPublic = n.IsPublic }).FirstOrDefault();

                        if (card_itemtype_items.IsPublic)
                            items_card_tableadapter.UpdateItemCard(null, card_itemtype_items.RelayID, card_itemtype_items.RelayIndex, entryItem.ID, true, card_itemtype_items.ItemCardsId);
                    }

                    // Only a time entry item produces a transaction row and a credit update on
                    // exit. The row is stamped with the billing cutoff, not with now. discount is
                    // non-null here because both exit branches assign it.
                    if (entryItem.ItemType)
                    {
                        item_tr_tableadapter.InsertItemTransaction(addCreditDateTimeNow, entryItem.ID, card.ID, creditdata_before.CreditAmount - card.CreditData.CreditAmount, null,
                      creditdata_before.GiftCreditAmount - card.CreditData.GiftCreditAmount, creditdata_before.TransferCreditAmount - card.CreditData.TransferCreditAmount, creditdata_before.GiftExpireDate == null ? new DateTime?() : creditdata_before.GiftExpireDate, creditdata_before.CreditExpireDate == null ? new DateTime?() : creditdata_before.CreditExpireDate,
                      creditdata_before.FirstGiftDate == null ? new DateTime?() : creditdata_before.FirstGiftDate, creditdata_before.FirstCreditDate == null ? new DateTime?() : creditdata_before.FirstCreditDate, creditdata_before.TransferExpireDate == null ? new DateTime?() : creditdata_before.TransferExpireDate, discount.Value, null, null, null);

                        card_credit_tableadapter.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate == null ? new DateTime?() : card.CreditData.GiftExpireDate, card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate == null ? new DateTime?() : card.CreditData.TransferExpireDate, card.CreditData.CreditAmount, card.CreditData.CreditExpireDate == null ? new DateTime?() : card.CreditData.CreditExpireDate, card.CreditData.FirstCreditDate == null ? new DateTime?() : card.CreditData.FirstCreditDate, card.CreditData.FirstGiftDate == null ? new DateTime?() : card.CreditData.FirstGiftDate, card.ID);
                    }

                    // The exit is committed and its connection closed before any printing or
                    // second pass, so the checkout survives whatever happens afterwards.
                    sqltr.Commit();
                    sqlconnection.Close();

                    // When addCredit is set, the exit completes the swipe: the reader gets the
                    // remaining balance and expiry, and the method returns without a second pass.
                    if (addCredit)
                    {
                        var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount).ToString();
                        var initial_cr_exp_date = card.CreditData.CreditExpireDate == null ? "بدون محدودیت زمانی" : ShamsiDate.FromGregorian(card.CreditData.CreditExpireDate.Value).ToString();

                        // The total is shown with its digits reversed; for example, "12500"
                        // becomes "00521".
                        var cdate = final_credit.ToCharArray();
                        Array.Reverse(cdate);

                        // A date containing '/' is reversed character by character and re-joined
                        // with '-'. For example, "12/34/56" becomes "65/43/21", which becomes
                        // "65-43-21-".
                        if (initial_cr_exp_date.IndexOf('/') >= 0)
                        {
                            var cdate_arr = initial_cr_exp_date.ToCharArray();
                            Array.Reverse(cdate_arr);
                            initial_cr_exp_date = new string(cdate_arr);
                            var time_part = initial_cr_exp_date.Split('/');
                            initial_cr_exp_date = "";
                            for (int i = 0; i < time_part.Length; i++)
                            {
                                initial_cr_exp_date += time_part[i] + "-";
                            }
                        }
                        // This removes the trailing '-' added above. For a text without '/', such
                        // as the no-limit text, it removes the text's own last character.
                        initial_cr_exp_date = initial_cr_exp_date.Remove(initial_cr_exp_date.Length - 1, 1);
                        // The reversed total is right-aligned to 8 characters, followed by 9
                        // spaces and the expiry text.
                        arg.Message = string.Format("مانده -{0}اعتبار{1}{2}", new string(cdate).PadLeft(8, ' '), "".PadLeft(9, ' '), initial_cr_exp_date);

                        // A receipt is printed only when the swiped item names a printer whose
                        // plug-in is registered and alive. Otherwise printing is skipped without a
                        // message.
                        if (item.PrinterID != null)
                        {
                            if (prvPrinterPlugInInstances.ContainsKey(item.PrinterID.Value))
                            {
                                var machine = prvPrinterPlugInInstances[item.PrinterID.Value];
                                if (machine.IsAlive())
                                {
                                    var report = new Minolin.CreditManagement.Service.ReportTemplate();
                                    report.ItemName.Value = item.Name;
                                    if (item.ItemType)
                                    {
                                        report.ItemType.Value = "دارای محدوده زمانی";
                                        if (usedWorkingTime.TotalSeconds > 0)
                                        {
                                            // The format puts seconds first: 1 hour 30 minutes
                                            // prints as "00:30:01".
                                            report.ItemDuration.Value = usedWorkingTime.ToString(@"ss\:mm\:hh");
                                        }
                                    }
                                    else
                                    {
                                        report.ItemType.Value = "معمولی";
                                    }

                                    // When the swiped item is the entry item, this shows the net
                                    // time charge. Otherwise it shows the swiped item's configured
                                    // Amount.
                                    report.Price.Value = item.Amount.ToString();
                                    var settings1 = setting_tableadapter.GetSettings();
                                    report.Title.Value = settings1.First(n => n.Name == "CompanyName").Value;
                                    report.Date.Value = ShamsiDate.Today.ToString("dd/MM/yyyy", CultureInfo.CurrentCulture);
                                    report.Discount.Value = discount.ToString();
                                    report.ExpireDate.Value = card.CreditData.CreditExpireDate == null ? "بدون محدودیت زمانی" : ShamsiDate.FromGregorian(card.CreditData.CreditExpireDate.Value).ToString("dd/MM/yyyy", CultureInfo.CurrentCulture);
                                    report.RemainingCount.Value = "0";
                                    // Only the main credit bucket is printed as remaining credit.
                                    report.RemainingCredit.Value = card.CreditData.CreditAmount.ToString();
                                    report.UsedCount.Value = "0";

                                    machine.Print(report.GenerateReportString(false), true, false);
                                }
                            }
                        }
                        arg.Result = true;
                        return;
                    }

                    // Second pass. The first transaction is already committed and its connection
                    // closed, so new adapters, a new connection and a new transaction are built
                    // the same way as at the start of the swipe.
                    item_tr_tableadapter = new ItemTransactionTableAdapter();
                    card_tableadapter = new CardTableAdapter();
                    card_credit_tableadapter = new CardCreditDataTableAdapter();
                    item_tableadapter = new ItemTableAdapter();
                    queries_tableadapter = new QueriesTableAdapter();
                    items_card_tableadapter = new ItemCardsTableAdapter();
                    relay_detail_tableadapter = new RelayDetailsTableAdapter();
                    setting_tableadapter = new SettingTableAdapter();
                    sqlconnection = item_tr_tableadapter.Connection;
                    try
                    {
                        sqlconnection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex, Solmevel.LoggingLevel.Verbose);
                        return;
                    }
                    sqltr = sqlconnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    item_tr_tableadapter.Transaction = sqltr;
                    card_credit_tableadapter.Connection = sqlconnection;
                    card_credit_tableadapter.Transaction = sqltr;
                    card_tableadapter.Connection = sqlconnection;
                    card_tableadapter.Transaction = sqltr;
                    queries_tableadapter.Connection = sqlconnection;
                    queries_tableadapter.Transaction = sqltr;
                    items_card_tableadapter.Connection = sqlconnection;
                    items_card_tableadapter.Transaction = sqltr;
                    relay_detail_tableadapter.Connection = sqlconnection;
                    relay_detail_tableadapter.Transaction = sqltr;
                    // The card is re-read so that its cleared entry time and the saved credit are
                    // seen.
                    card = card_tableadapter.GetFilteredCards(null, null, null, arg.CardSerial, null).Select(n => new Card { ID = n.ID, SerialNumber = n.SerialNumber, Status = n.Status, Group = n.IsGroupIDNull() ? null : new Group { ID = n.GroupID }, EntryDatetime = n.IsEntryDatetimeNull() ? new DateTime?() : n.EntryDatetime, ItemID = n.IsItemIDNull() ? new int?() : n.ItemID }).FirstOrDefault();

                    // The expiry check and first-use activation are repeated against the fresh
                    // data, because the exit may have changed the buckets.
                    card.CreditData = CardExpiration(card.ID, out expired, sqltr, false);

                    if (expired)
                    {
                        card_credit_tableadapter.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate == null ? new DateTime?() : card.CreditData.GiftExpireDate, card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate == null ? new DateTime?() : card.CreditData.TransferExpireDate, card.CreditData.CreditAmount, card.CreditData.CreditExpireDate == null ? new DateTime?() : card.CreditData.CreditExpireDate, card.CreditData.FirstCreditDate == null ? new DateTime?() : card.CreditData.FirstCreditDate, card.CreditData.FirstGiftDate == null ? new DateTime?() : card.CreditData.FirstGiftDate, card.ID);
                        arg.Message = "اعتبار منقضی است";
                        sqltr.Commit();
                        return;
                    }
                    // The snapshot and discount are reset so the purchase records only its own
                    // usage. The settings, items and per-card setting loaded in the first pass are
                    // reused.
                    creditdata_before = card.CreditData.Clone();
                    discount = null;
                    creditUsed = 0;
                    if (card.CreditData.FirstCreditDate != null)
                    {
                        card.CreditData.CreditExpireDate = now.AddDays(queries_tableadapter.GetCardTotalValidDuration(card.CreditData.FirstCreditDate.Value, card.ID).Value);
                        card.CreditData.FirstCreditDate = null;
                        if (card.CreditData.FirstGiftDate != null)
                        {
                            card.CreditData.GiftExpireDate = now.AddDays(queries_tableadapter.GetCardTotalGiftValidDuration(card.CreditData.FirstGiftDate.Value, card.ID).Value);
                            card.CreditData.FirstGiftDate = null;
                        }

                    }
                    discountPercent = (double)0;
                    discountValue = (double)0;
                    usedWorkingDay = 0;
                }
                // Entry or purchase path: taken by per-use items, and by time items when the card
                // has no open entry.
                if (!item.ItemType || card.EntryDatetime == null)
                {
                    if (card.Group != null && item.Group != null)
                    {
                        if (!item.ItemType || (item.ItemType && card.EntryDatetime == null))
                        {
                            var tableadapter = new CardGroupToItemGroupTableAdapter();
                            tableadapter.Connection = sqlconnection;
                            tableadapter.Transaction = sqltr;
                            // Looks up the group rule for the card's group and the swiped item's
                            // group. Without a rule, only the global discount applies.
                            var grouptogroup = tableadapter.GetUniqueCardToItem(card.Group.ID, item.Group.ID).FirstOrDefault();
                            if (grouptogroup != null)
                            {
                                // A rule that exists but is not granted rejects the swipe.
                                if (!grouptogroup.IsGranted)
                                {
                                    arg.Message = "گروه کارت مجوز ندارد";
                                    return;
                                }
                                var card2itemgrp_count_tableadapter = new CardGroupUsedCountTableAdapter();
                                var refund_tableadapter = new RefundTransactionTableAdapter();
                                card2itemgrp_count_tableadapter.Connection = sqlconnection;
                                card2itemgrp_count_tableadapter.Transaction = sqltr;

                                refund_tableadapter.Connection = sqlconnection;
                                refund_tableadapter.Transaction = sqltr;

                                setting_tableadapter.Connection = sqlconnection;
                                setting_tableadapter.Transaction = sqltr;

                                // Working state for the usage count. Usedadvance is the count to
                                // store, and LastCountUpdate is the timestamp to store with it.
                                int? greater_than = 0;
                                double? advancegiftvalue = null;

                                short? Usedadvance = null;
                                bool furtherintime = false;
                                DateTime? LastCountUpdate = null;
                                var countExceeded = false;
                                var advanced = grouptogroup.IsScheduleNull() ? new AdvancedScheduling() : Program.Abilities[0] ? grouptogroup.Schedule.Deserialize<AdvancedScheduling>() : new AdvancedScheduling();
                                var discountSchduleDate = DateTime.Parse(settings.First(n => n.Name == "AdvancedSchedulingStartDate").Value);
                                var morinigStart = TimeSpan.Parse(settings.First(n => n.Name == "MorningFrom").Value);
                                var morinigEnd = TimeSpan.Parse(settings.First(n => n.Name == "MorningTo").Value);
                                var noonStart = TimeSpan.Parse(settings.First(n => n.Name == "NoonFrom").Value);
                                var noonEnd = TimeSpan.Parse(settings.First(n => n.Name == "NoonTo").Value);
                                var eveningStart = TimeSpan.Parse(settings.First(n => n.Name == "EveningFrom").Value);
                                var eveningEnd = TimeSpan.Parse(settings.First(n => n.Name == "EveningTo").Value);
                                var dayInterval = new Dictionary<int, Tuple<TimeSpan, TimeSpan>>() {
                                { 1, new Tuple<TimeSpan, TimeSpan>(morinigStart,morinigEnd) },
                                { 2, new Tuple<TimeSpan, TimeSpan>(noonStart ,noonEnd) },
                                { 3, new Tuple<TimeSpan ,TimeSpan>(eveningStart, eveningEnd) } };


                                var group_used = card2itemgrp_count_tableadapter.GetCardGroupUsedCount(card.ID, item.Group.ID).FirstOrDefault();

                                // On entry the schedule is evaluated at now. furtherintime, the
                                // fourth out value, is used below to restart the count at 1.
                                var advancegift = advanced.GetDiscount(discountSchduleDate, now, group_used == null || group_used.IsLastCountUpdateNull() ? new DateTime?() : group_used.LastCountUpdate, dayInterval, out advancegiftvalue, out greater_than, out furtherintime, out string title);

                                // Tentatively the next use number: the stored count plus 1, or 1
                                // for a first use.
                                if (group_used != null)
                                {
                                    Usedadvance = (short)(group_used.UsedCount + 1);
                                }
                                else
                                {
                                    Usedadvance = 1;
                                }

                                if (advancegift)
                                {
                                    // A rule with HasCount caps uses at Count. A refund after the
                                    // last count update restarts numbering at 1. With Count 3 and
                                    // a stored count of 3, Usedadvance 4 exceeds the cap. A Count
                                    // of 0 rejects every use.
                                    if (grouptogroup.HasCount)
                                    {
                                        var refund = refund_tableadapter.GetCardLastRefundTransaction(card.ID).FirstOrDefault();
                                        if (refund != null && group_used != null && !group_used.IsLastCountUpdateNull() && refund.DateTime > group_used.LastCountUpdate)
                                            Usedadvance = 1;

                                        if (group_used != null)
                                            if (grouptogroup.Count < Usedadvance)
                                                countExceeded = true;

                                        if (grouptogroup.Count == 0)
                                            countExceeded = true;

                                        LastCountUpdate = now;
                                    }
                                    else
                                    {
                                        // Without HasCount, greater_than from the schedule acts as
                                        // the cap. With greater_than 2 and a stored count of 2,
                                        // the swipe is rejected; with a stored count of 1, it
                                        // becomes 2. A null cap stores 0, and furtherintime
                                        // restarts at 1.
                                        if (group_used != null && !furtherintime)
                                        {
                                            if (greater_than != null)
                                            {
                                                if (greater_than > group_used.UsedCount)
                                                {
                                                    Usedadvance = (short)(group_used.UsedCount + 1);
                                                    LastCountUpdate = now;
                                                }
                                                else
                                                    countExceeded = true;
                                            }
                                            else
                                                Usedadvance = 0;
                                        }
                                        else if (furtherintime)
                                            Usedadvance = 1;

                                        // The count timestamp is refreshed whenever the schedule
                                        // returns a cap.
                                        if (greater_than != null)
                                        {
                                            LastCountUpdate = now;
                                        }
                                    }
                                    if (countExceeded)
                                    {
                                        arg.Message = "تعداد دفعات بیش از حد مجاز";
                                        return;
                                    }
                                    // A first use inserts a counter row of 1 only when a timestamp
                                    // was set. Otherwise the stored count and timestamp are
                                    // overwritten. These writes stay inside the transaction, so a
                                    // later rejection that never commits does not keep them.
                                    if (group_used == null)
                                    {
                                        if (LastCountUpdate != null)
                                            card2itemgrp_count_tableadapter.Insert(card.ID, item.Group.ID, 1, LastCountUpdate);
                                    }
                                    else
                                        card2itemgrp_count_tableadapter.UpdateUserCount(Usedadvance.Value, LastCountUpdate, card.ID, item.Group.ID);
                                }
                                else
                                {
                                    // The schedule refused the visit at this time.
                                    arg.Message = "شما مجاز نمی باشید";
                                    return;
                                }
                                // Same discount rules as on exit, applied to the swiped item's
                                // Amount.
                                if (advancegiftvalue != null)
                                {
                                    discountValue = advancegiftvalue.Value;
                                }
                                else if (grouptogroup.HasDiscount)
                                {
                                    discountPercent = grouptogroup.Discount;
                                }
                                if (!(discountValue == 0))
                                {
                                    discount = (long)(item.Amount * discountValue) / 100;
                                }
                                else if (!(discountPercent == 0))
                                {
                                    if (grouptogroup.DiscountType)
                                    { discount = (long)(item.Amount * discountPercent) / 100; }
                                    else
                                    { discount = (long)discountPercent; }
                                }
                            }
                        }
                    }
                    // Fallback to the per-card discount period, as on exit, so discount is always
                    // set before pricing.
                    if (!discount.HasValue)
                    {
                        if (setting.DiscountPeriod && setting.DiscountStartDate < now && setting.DiscountEndDate > now)
                            discount = (long)(item.Amount * setting.DiscountPercent) / 100;
                        else
                            discount = 0;

                    }
                }
                // Entering a time item: nothing is charged now; the charge is calculated on exit
                // from the recorded entry time.
                if (item.ItemType && card.EntryDatetime == null)
                {
                    var credit = card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount;
                    // A null MinimumCredit makes the lifted comparison false, so the minimum check
                    // passes. A total of 3000 against a minimum of 5000 is rejected.
                    if (credit < item.MinimumCredit)
                    {
                        arg.Message = "مبلغ اعتبار کافی نیست";
                        return;
                    }
                    if (item.ItemHasWardrobe == true)
                    {
                        // First looks for a locker already bound to this card for the item.
                        var card_itemtype_items = items_card_tableadapter.GetItemCardByCardIdAndItemId(card.ID, item.ID).Select(n => new ItemCardsDataModel() { CardID = n.IsCardIDNull() ? new int?() : n.CardID, RelayID = n.RelayID, RelayIndex = n.RelayIndex, ItemID = n.ItemID, ItemCardsId = n.ID, IsPublic = n.IsPublic }).FirstOrDefault();
                        if (card_itemtype_items == null)
                        {
                            // Otherwise the first free locker row is claimed.
                            card_itemtype_items = items_card_tableadapter.GetFreeItemCardRows(item.ID).Select(n => new ItemCardsDataModel() { CardID = n.IsCardIDNull() ? new int?() : n.CardID, RelayID = n.RelayID, RelayIndex = n.RelayIndex, ItemID = n.ItemID, ItemCardsId = n.ID, IsPublic = n.IsPublic }).FirstOrDefault();
                            if (card_itemtype_items != null)
                            {
                                // The entry stamp and the locker binding are written together. If
                                // either fails, the whole transaction is rolled back and the swipe
                                // ends.
                                try
                                {
                                    card_tableadapter.UpdateCardEntryDateTimeAndItemId(new DateTime?(now), new int?(item.ID), card.ID);
                                    items_card_tableadapter.UpdateItemCard(card.ID, card_itemtype_items.RelayID, card_itemtype_items.RelayIndex, item.ID, true, card_itemtype_items.ItemCardsId);
                                }
                                catch (Exception uex)
                                {
                                    Program.Logger.AddLog("itemcardUpdate", uex, LoggingLevel.Verbose);
                                    sqltr.Rollback();
                                    return;
                                }
                                // The message shows the locker's alias or, when none is set, its
                                // relay index, padded to 4, then 10 spaces and the reversed credit
                                // total.
                                var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount).ToString();
                                var relayRow = relay_detail_tableadapter.GetRelayDetailByRelayIdAndRelayIndex(card_itemtype_items.RelayID, card_itemtype_items.RelayIndex).FirstOrDefault();
                                var relayNote = relayRow.IsAliasNull() ? relayRow.RelayIndex.ToString() : relayRow.Alias;
                                var cdate = final_credit.ToCharArray();
                                Array.Reverse(cdate);
                                arg.Message = string.Format("شماره کمد -{0}مانده{1}{2}"
                                                            , relayNote.PadLeft(4, ' ')
                                                            , "".PadLeft(10, ' ')
                                                            , new string(cdate));
                            }
                            else
                            {
                                // No free locker: the transaction is rolled back and the swipe is
                                // refused.
                                arg.Message = "هیچ رله خالی پیدا نشد";
                                sqltr.Rollback();
                                return;
                            }
                        }
                        else
                        {
                            // The card already holds a locker, so only the entry time is stamped.
                            // This message pads the locker to 2 characters and uses 8 spaces.
                            card_tableadapter.UpdateCardEntryDateTimeAndItemId(new DateTime?(now), new int?(item.ID), card.ID);
                            var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount).ToString();
                            var relayRow = relay_detail_tableadapter.GetRelayDetailByRelayIdAndRelayIndex(card_itemtype_items.RelayID, card_itemtype_items.RelayIndex).FirstOrDefault();
                            var relayNote = relayRow.IsAliasNull() ? relayRow.RelayIndex.ToString() : relayRow.Alias;
                            var cdate = final_credit.ToCharArray();
                            Array.Reverse(cdate);
                            arg.Message = string.Format("شماره کمد -{0}مانده{1}{2}"
                                                        , relayNote.PadLeft(2, ' ')
                                                        , "".PadLeft(8, ' ')
                                                        , new string(cdate));
                        }
                        // The relay is driven only when its plug-in is registered. A dead device,
                        // a refused start or an exception rolls back the entry and the locker
                        // binding. Without a registered plug-in, the entry is still committed.
                        if (prvRelayPlugInInstances.ContainsKey(card_itemtype_items.RelayID))
                        {
                            var machine = prvRelayPlugInInstances[card_itemtype_items.RelayID];
                            if (!machine.IsAlive())
                            {
                                arg.Result = false;
                                arg.Message = "رله متصل نمی باشد";

                                sqltr.Rollback();
                                return;
                            }
                            try
                            {
                                if (!machine.StartRelay(card_itemtype_items.RelayIndex, item.Duration.Value, item.StartDelay.HasValue ? item.StartDelay.Value : TimeSpan.Zero))
                                {
                                    arg.Result = false;
                                    arg.Message = "رله مشغول می باشد";
                                    sqltr.Rollback();

                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                sqltr.Rollback();
                                Program.Logger.AddLog("OnCardDrown", ex, LoggingLevel.Verbose);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Without a locker, entry only stamps the time; the message reuses the
                        // balance and reversed-expiry format from the exit path.
                        card_tableadapter.UpdateCardEntryDateTimeAndItemId(new DateTime?(now), new int?(item.ID), card.ID);
                        var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount).ToString();
                        var initial_cr_exp_date = card.CreditData.CreditExpireDate == null ? "بدون محدودیت زمانی" : ShamsiDate.FromGregorian(card.CreditData.CreditExpireDate.Value).ToString();

                        var cdate = final_credit.ToCharArray();
                        Array.Reverse(cdate);

                        if (initial_cr_exp_date.IndexOf('/') >= 0)
                        {
                            var cdate_arr = initial_cr_exp_date.ToCharArray();
                            Array.Reverse(cdate_arr);
                            initial_cr_exp_date = new string(cdate_arr);
                            var time_part = initial_cr_exp_date.Split('/');
                            initial_cr_exp_date = "";
                            for (int i = 0; i < time_part.Length; i++)
                            {
                                initial_cr_exp_date += time_part[i] + "-";
                            }
                        }
                        initial_cr_exp_date = initial_cr_exp_date.Remove(initial_cr_exp_date.Length - 1, 1);
                        arg.Message = string.Format("مانده -{0}اعتبار{1}{2}", new string(cdate).PadLeft(8, ' '), "".PadLeft(9, ' '), initial_cr_exp_date);
                    }
                    // Result is set before the commit. A time entry changes no credit buckets.
                    arg.Result = true;
                    sqltr.Commit();
                    return;
                }
                // Purchase price: 20000 minus a discount of 2000 gives 18000, with negative
                // results clamped to 0.
                creditUsed = item.Amount - discount.Value;
                if (creditUsed < 0)
                {
                    creditUsed = 0;
                }
                // item.Amount now holds the net price, which the deduction test and the receipt's
                // price use.
                item.Amount = creditUsed;
                // The purchase is refused unless the three buckets together cover the price; for
                // example, a total of 15000 against 18000 is rejected before anything is deducted.
                if (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount < creditUsed)
                {
                    arg.Message = "مبلغ اعتبار کافی نیست";
                    return;
                }
                // A free purchase skips deduction but still goes on to the transaction row and the
                // devices.
                if (item.Amount > 0)
                {
                    var demandSequence = new List<Tuple<DateTime?, CreditType>>();

                    demandSequence.Add(Tuple.Create(card.CreditData.CreditExpireDate, CreditType.MainCredit));
                    demandSequence.Add(Tuple.Create(card.CreditData.GiftExpireDate, CreditType.GiftCredit));
                    demandSequence.Add(Tuple.Create(card.CreditData.TransferExpireDate, CreditType.TransferCredit));
                    // Same ordering rules as on exit: earliest expiry first with undated buckets
                    // last, or enum order otherwise.
                    if (setting.CreditUsePriority == CreditUsePriority.Expiration)
                    {
                        demandSequence = demandSequence.OrderBy(n => n.Item2).ToList();
                        demandSequence = demandSequence.OrderBy(n => n.Item1).ToList();
                        demandSequence = demandSequence.OrderBy(n => !n.Item1.HasValue).ToList();
                    }
                    else
                    {
                        demandSequence = demandSequence.OrderBy(n => n.Item2).ToList();
                    }

                    var creditUseFinished = false;

                    // As on exit, a true value keeps main credit's expiry after it is emptied.
                    var basketCreditDatabaseSetting = bool.Parse(setting_tableadapter.GetSettingByName("KeepTemporalCreditAfterCreditExpiration").ToString());

                    // With the total already checked, the buckets are drained in order until one
                    // covers the remaining charge.
                    foreach (var i in demandSequence)
                    {
                        switch (i.Item2)
                        {
                            case CreditType.MainCredit:
                                if (card.CreditData.CreditAmount >= creditUsed)
                                {
                                    card.CreditData.CreditAmount -= creditUsed;
                                    if (card.CreditData.CreditAmount == 0 && !basketCreditDatabaseSetting)
                                    {
                                        card.CreditData.CreditExpireDate = null;
                                    }

                                    creditUseFinished = true;
                                }
                                else
                                {
                                    creditUsed -= card.CreditData.CreditAmount;
                                    card.CreditData.CreditAmount = 0;
                                    if (!basketCreditDatabaseSetting)
                                    {
                                        card.CreditData.CreditExpireDate = null;
                                    }
                                }
                                    
                                break;

                            case CreditType.GiftCredit:
                                if (card.CreditData.GiftCreditAmount >= creditUsed)
                                {
                                    card.CreditData.GiftCreditAmount -= creditUsed;
                                    if (card.CreditData.GiftCreditAmount == 0)
                                    {
                                        card.CreditData.GiftExpireDate = null;
                                    }

                                    creditUseFinished = true;
                                }
                                else
                                {
                                    creditUsed -= card.CreditData.GiftCreditAmount;
                                    card.CreditData.GiftCreditAmount = 0;
                                    card.CreditData.GiftExpireDate = null;
                                }
                                    
                                break;

                            case CreditType.TransferCredit:
                                if (card.CreditData.TransferCreditAmount >= creditUsed)
                                {
                                    card.CreditData.TransferCreditAmount -= creditUsed;
                                    if (card.CreditData.TransferCreditAmount == 0)
                                    {
                                        card.CreditData.TransferExpireDate = null;
                                    }
                                    creditUseFinished = true;
                                }
                                else
                                {
                                    creditUsed -= card.CreditData.TransferCreditAmount;
                                    card.CreditData.TransferCreditAmount = 0;
                                    card.CreditData.TransferExpireDate = null;
                                }
                                
                                break;
                        }
                        if (creditUseFinished)
                            break;
                    }
                }

                // Per-use item: the lines below deliver it by picking a relay, writing the
                // transaction and saving the credit.
                if (!item.ItemType)
                {
                    // row_index and commandByte hold the locker's relay id and index. Zero means
                    // no locker was chosen, and the item's own relay is used instead.
                    var row_index = 0;
                    byte commandByte = 0;
                    // Claiming a locker also stamps the card's entry time. The card's next swipe
                    // therefore goes through the exit branch, which can release a public locker.
                    if (item.ItemHasWardrobe == true)
                    {
                        /// اگر آیتم به کمد نیاز دارد بایستی این شرط بررسی شود

                        var card_itemtype_items = items_card_tableadapter.GetItemCardByCardIdAndItemId(card.ID, item.ID).Select(n => new ItemCardsDataModel() { CardID = n.IsCardIDNull() ? new int?() : n.CardID, RelayID = n.RelayID, RelayIndex = n.RelayIndex, ItemID = n.ItemID, ItemCardsId = n.ID, IsPublic = n.IsPublic }).FirstOrDefault();
                        if (card_itemtype_items == null)
                        {

                            var free_item_type_rows = items_card_tableadapter.GetFreeItemCardRows(item.ID).Select(n => new ItemCardsDataModel() { CardID = n.IsCardIDNull() ? new int?() : n.CardID, RelayID = n.RelayID, RelayIndex = n.RelayIndex, ItemID = n.ItemID, ItemCardsId = n.ID, IsPublic = n.IsPublic }).FirstOrDefault();
                            if (free_item_type_rows != null)
                            {
                                try
                                {
                                    // Here the locker row is written before the entry stamp.
                                    // Either failure rolls back the purchase, including the
                                    // unsaved deductions.
                                    items_card_tableadapter.UpdateItemCard(card.ID, free_item_type_rows.RelayID, free_item_type_rows.RelayIndex, item.ID, true, free_item_type_rows.ItemCardsId);
                                    card_tableadapter.UpdateCardEntryDateTimeAndItemId(new DateTime?(now), new int?(item.ID), card.ID);
                                }
                                catch (Exception uex)
                                {
                                    sqltr.Rollback();
                                    Program.Logger.AddLog("itemcardUpdate", uex, LoggingLevel.Verbose);

                                    return;
                                }
                                row_index = free_item_type_rows.RelayID;
                                commandByte = free_item_type_rows.RelayIndex;
                                var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount).ToString();
                                var relayRow = relay_detail_tableadapter.GetRelayDetailByRelayIdAndRelayIndex(free_item_type_rows.RelayID, free_item_type_rows.RelayIndex).FirstOrDefault();
                                var relayNote = relayRow.IsAliasNull() ? relayRow.RelayIndex.ToString() : relayRow.Alias;
                                var cdate = final_credit.ToCharArray();
                                Array.Reverse(cdate);
                                arg.Message = string.Format("شماره کمد -{0}مانده{1}{2}"
                                                            , relayNote.PadLeft(4, ' ')
                                                            , "".PadLeft(10, ' ')
                                                            , new string(cdate));
                            }
                            else
                            {
                                // Without a free locker, the purchase is refused and rolled back.
                                arg.Message = "هیچ رله خالی پیدا نشد";
                                sqltr.Rollback();
                                return;
                            }
                        }
                        else
                        {
                            // Reuses the card's existing locker; its relay id and index are still
                            // taken for the relay start below.
                            card_tableadapter.UpdateCardEntryDateTimeAndItemId(new DateTime?(now), new int?(item.ID), card.ID);
                            var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount).ToString();
                            var relayRow = relay_detail_tableadapter.GetRelayDetailByRelayIdAndRelayIndex(card_itemtype_items.RelayID, card_itemtype_items.RelayIndex).FirstOrDefault();
                            var relayNote = relayRow.IsAliasNull() ? relayRow.RelayIndex.ToString() : relayRow.Alias;
                            var cdate = final_credit.ToCharArray();
                            Array.Reverse(cdate);
                            row_index = card_itemtype_items.RelayID;
                            commandByte = card_itemtype_items.RelayIndex;
                            arg.Message = string.Format("شماره کمد -{0}مانده{1}{2}"
                                                        , relayNote.PadLeft(4, ' ')
                                                        , "".PadLeft(10, ' ')
                                                        , new string(cdate));
                        }
                    }
                    else
                    {
                        // Without a locker, the message shows the remaining balance and the
                        // reversed expiry, as on the other paths.
                        var final_credit = (card.CreditData.CreditAmount + card.CreditData.GiftCreditAmount + card.CreditData.TransferCreditAmount);
                        var initial_cr_exp_date = card.CreditData.CreditExpireDate == null ? "بدون محدودیت زمانی" : ShamsiDate.FromGregorian(card.CreditData.CreditExpireDate.Value).ToString();

                        var cdate = final_credit.ToString().ToCharArray();
                        Array.Reverse(cdate);

                        initial_cr_exp_date = initial_cr_exp_date.ToString();
                        if (initial_cr_exp_date.IndexOf('/') >= 0)
                        {
                            var cdate_arr = initial_cr_exp_date.ToCharArray();
                            Array.Reverse(cdate_arr);
                            initial_cr_exp_date = new string(cdate_arr);
                            var time_part = initial_cr_exp_date.Split('/');
                            initial_cr_exp_date = "";
                            for (int i = 0; i < time_part.Length; i++)
                            {
                                initial_cr_exp_date += time_part[i] + "-";
                            }
                        }
                        initial_cr_exp_date = initial_cr_exp_date.Remove(initial_cr_exp_date.Length - 1, 1);
                        arg.Message = string.Format("مانده -{0}اعتبار{1}{2}", new string(cdate).PadLeft(8, ' '), "".PadLeft(9, ' '), initial_cr_exp_date);
                    }

                    // The transaction row is stamped with now and stores per-bucket usage as
                    // snapshot minus current, together with the discount.
                    item_tr_tableadapter.InsertItemTransaction(now, item.ID, card.ID, creditdata_before.CreditAmount - card.CreditData.CreditAmount, null,
                  creditdata_before.GiftCreditAmount - card.CreditData.GiftCreditAmount, creditdata_before.TransferCreditAmount - card.CreditData.TransferCreditAmount, creditdata_before.GiftExpireDate == null ? new DateTime?() : creditdata_before.GiftExpireDate, creditdata_before.CreditExpireDate == null ? new DateTime?() : creditdata_before.CreditExpireDate,
                  creditdata_before.FirstGiftDate == null ? new DateTime?() : creditdata_before.FirstGiftDate, creditdata_before.FirstCreditDate == null ? new DateTime?() : creditdata_before.FirstCreditDate, creditdata_before.TransferExpireDate == null ? new DateTime?() : creditdata_before.TransferExpireDate, discount.Value, null, null, null);

                    // Saves the drawn-down buckets and any activated expiry dates.
                    card_credit_tableadapter.UpdateCardCreditData(card.CreditData.GiftCreditAmount, card.CreditData.GiftExpireDate == null ? new DateTime?() : card.CreditData.GiftExpireDate, card.CreditData.TransferCreditAmount, card.CreditData.TransferExpireDate == null ? new DateTime?() : card.CreditData.TransferExpireDate, card.CreditData.CreditAmount, card.CreditData.CreditExpireDate == null ? new DateTime?() : card.CreditData.CreditExpireDate, card.CreditData.FirstCreditDate == null ? new DateTime?() : card.CreditData.FirstCreditDate, card.CreditData.FirstGiftDate == null ? new DateTime?() : card.CreditData.FirstGiftDate, card.ID);

                    // The locker's relay is started with the item's Duration and its StartDelay,
                    // or zero when none is set. A dead device, a refused start or an exception
                    // rolls back the purchase.
                    if (row_index != 0) // یعنی کمد همراه خریداری شده
                    {
                        if (prvRelayPlugInInstances.ContainsKey(row_index))
                        {
                            var machine = prvRelayPlugInInstances[row_index];
                            if (!machine.IsAlive())
                            {
                                arg.Result = false;
                                arg.Message = "رله متصل نمی باشد";

                                sqltr.Rollback();
                                return;
                            }
                            try
                            {
                                if (!machine.StartRelay(commandByte, item.Duration.Value, item.StartDelay.HasValue ? item.StartDelay.Value : TimeSpan.Zero))
                                {
                                    arg.Result = false;
                                    arg.Message = "رله مشغول می باشد";
                                    sqltr.Rollback();

                                    return;
                                }
                            }
                            catch (Exception ex)
                            {
                                sqltr.Rollback();
                                Program.Logger.AddLog("OnCardDrown", ex, LoggingLevel.Verbose);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Without a locker, the item's own relay and index are used when it has
                        // one registered. Failures roll back just as for a locker.
                        if (item.RelayID != null) // این یعنی رله خاص آیتم در نظر گرفته شده
                            if (prvRelayPlugInInstances.ContainsKey(item.RelayID.Value))
                            {
                                var machine = prvRelayPlugInInstances[item.RelayID.Value];
                                if (!machine.IsAlive())
                                {
                                    arg.Result = false;
                                    arg.Message = "رله متصل نمی باشد";

                                    sqltr.Rollback();
                                    return;
                                }
                                try
                                {
                                    if (!machine.StartRelay(item.RelayIndex.Value, item.Duration.Value, item.StartDelay.HasValue ? item.StartDelay.Value : TimeSpan.Zero))
                                    {
                                        arg.Result = false;
                                        arg.Message = "رله مشغول می باشد";

                                        sqltr.Rollback();
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    sqltr.Rollback();
                                    Program.Logger.AddLog("OnCardDrown", ex, LoggingLevel.Verbose);
                                    return;
                                }
                            }
                    }
                }
                // The receipt is printed before the commit. An exception while printing reaches
                // the outer catch and rolls the purchase back, even though the relay may already
                // have started.
                if (item.PrinterID != null)
                {
                    if (prvPrinterPlugInInstances.ContainsKey(item.PrinterID.Value))
                    {
                        var machine = prvPrinterPlugInInstances[item.PrinterID.Value];
                        if (machine.IsAlive())
                        {
                            var report = new Minolin.CreditManagement.Service.ReportTemplate();
                            report.ItemName.Value = item.Name;
                            if (item.ItemType)
                            {
                                report.ItemType.Value = "دارای محدوده زمانی";
                                if (usedWorkingTime.TotalSeconds > 0)
                                {
                                    report.ItemDuration.Value = usedWorkingTime.ToString(@"ss\:mm\:hh");
                                }
                            }
                            else
                            {
                                report.ItemType.Value = "معمولی";
                            }

                            report.Price.Value = item.Amount.ToString();
                            var settings1 = setting_tableadapter.GetSettings();
                            report.Title.Value = settings1.First(n => n.Name == "CompanyName").Value;
                            report.Date.Value = ShamsiDate.Today.ToString("dd/MM/yyyy", CultureInfo.CurrentCulture);
                            report.Discount.Value = discount.ToString();
                            report.ExpireDate.Value = card.CreditData.CreditExpireDate == null ? "بدون محدودیت زمانی" : ShamsiDate.FromGregorian(card.CreditData.CreditExpireDate.Value).ToString("dd/MM/yyyy", CultureInfo.CurrentCulture);
                            report.RemainingCount.Value = "0";
                            report.RemainingCredit.Value = card.CreditData.CreditAmount.ToString();
                            report.UsedCount.Value = "0";

                            machine.Print(report.GenerateReportString(false), true, false);
                        }
                    }
                }
                // A successful purchase sets Result and then commits everything in this
                // transaction.
                arg.Result = true;
                sqltr.Commit();
            }
            catch (Exception ex)
            {
                arg.Message = "خطا";
                // SqlTransaction.Connection becomes null once the transaction is committed or
                // rolled back. The check skips a second rollback, for example when the exception
                // comes after the exit commit.
                if (sqltr.Connection != null)
                    sqltr.Rollback();
                Program.Logger.AddLog("OnCardDrown", ex, LoggingLevel.Verbose);
                return;
            }
            finally
            {
                // This closes whichever connection sqlconnection refers to at this point, which is
                // the second-pass connection after a reopen. Closing an already closed connection
                // does nothing.
                sqlconnection.Close();
            }
        }
    }
}
