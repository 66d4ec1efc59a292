using Solmevel;
using Solmevel.ServiceProcess;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Linq;
using System.Net.Sockets;
using System.ServiceProcess;
using Minolin.CreditManagement.Service.ReportDataSetTableAdapters;
using Minolin.Framework;
using static System.Net.Mime.MediaTypeNames;
using Minolin.CreditManagement.ClientSocket;
using System.Data;
using Result = Minolin.CreditManagement.ClientSocket.Result;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Fills e.CardTransactions with one report entry per card transaction that matches the
        /// optional type, date range and card. If the connection cannot be opened, it returns
        /// DatabaseConnectionFailed and leaves the list unset.
        /// </summary>
        private Result OnGetCardTransactionReport(object sender, ClientSocketService.OnGetCardTransactionReportEventArgs e)
        {
            ReportDataSetTableAdapters.CardTransactionDenotativeReportTableAdapter cardTransactionAdapter = new ReportDataSetTableAdapters.CardTransactionDenotativeReportTableAdapter();

            var db = cardTransactionAdapter.Connection;

            try
            {
                db.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                // This return comes before the inner try, so no Close is needed here; the
                // connection never opened.
                return Result.DatabaseConnectionFailed;
            }

            {
                try
                {
                    // The upper date bound is moved one day later, so a ToDate of day D is sent as
                    // midnight of day D+1. The time of day in ToDate is kept. A null ToDate stays
                    // null, and a null TransactionType goes through as a null byte.
                    e.CardTransactions = cardTransactionAdapter.GetCardTransactionDenotative(e.TransactionType.HasValue ? (byte)e.TransactionType.Value : (byte?)null, e.FromDate, e.ToDate.HasValue ? e.ToDate.Value.AddDays(1) : (DateTime?)null, e.CardID).Select(n =>
                    {
                        var rp = new CardTransactionDenotativeReport()
                        {
                            CodeTransaction = n.ID,
                            Amount = n.IsAmountNull() ? (long?)null : n.Amount,
                            DateTime = n.IsDateTimeNull() ? (DateTime?)null : n.DateTime,
                            FirstName = n.IsFirstNameNull() ? null : n.FirstName,
                            LastName = n.IsLastNameNull() ? null : n.LastName,
                            FormCard = n.IsFromCardNull() ? null : n.FromCard,
                            ToCard = n.IsToCardNull() ? null : n.ToCard,
                            ItemName = n.IsItemNull() ? (n.IsBuffetPurchaseFactorIDNull() ? null : "بوفه") : n.Item,
                            ValidDuration = n.IsValidDurationNull() ? (short?)null : n.ValidDuration,
                            TransactionType = (CardTransactionType)n.TransactionType,
                            ReferenceTransaction = n.IsRegardingNull() ? (int?)null : n.Regarding,
                            BuffetPurchaseFactorID = n.IsBuffetPurchaseFactorIDNull() ? (int?)null :n.BuffetPurchaseFactorID
                        };

                        // ToList runs the query while the connection is still open, before the
                        // finally block closes it.
                        return rp;
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCardTransactionReport", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    // This runs on both the success path and the DatabaseError return, so the
                    // connection is never left open after the query step.
                    db.Close();
                }
            }

            return Result.Success;
        }

        /// <summary>
        /// This is the per-user version of the card report. It fills e.UserTransactions under the
        /// same open, query and close pattern and uses the same result codes.
        /// </summary>
        private Result OnGetUserTransactionReport(object sender, ClientSocketService.OnGetUserTransactionReportEventArgs e)
        {
            ReportDataSetTableAdapters.UserTransactionDenotativeReportTableAdapter userTransactionAdapter = new ReportDataSetTableAdapters.UserTransactionDenotativeReportTableAdapter();

            var db = userTransactionAdapter.Connection;

            try
            {
                db.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                return Result.DatabaseConnectionFailed;
            }

            {
                try
                {
                    // Casting to nullable values lets an absent ToDate or TransactionType pass
                    // through as null. A present ToDate is moved one day later, the same as in the
                    // card report.
                    e.UserTransactions = userTransactionAdapter.GetUserTransactionDenotative(e.UserID, e.FromDate, ((DateTime?)e.ToDate)?.AddDays(1), (byte?)e.TransactionType).Select(n =>
                    {
                        var rp = new UserTransactionDenotativeReport()
                        {
                            CodeTransaction = n.IsIDNull() ? (int?)null : n.ID,
                            Amount = n.IsAmountNull() ? (long?)null : n.Amount,
                            DateTime = n.IsDateTimeNull() ? (DateTime?)null : n.DateTime,
                            FromFirstName = n.IsFromFirstNameNull() ? null : n.FromFirstName,
                            FromLastName = n.IsFromLastNameNull() ? null : n.FromLastName,
                            ToFirstName = n.IsToFirstNameNull() ? null : n.ToFirstName,
                            ToLastName = n.IsToLastNameNull() ? null : n.ToLastName,
                            FormCard = n.IsFromCardNull() ? null : n.FromCard,
                            ToCard = n.IsToCardNull() ? null : n.ToCard,
                            ValidDuration = n.IsValidDurationNull() ? (short?)null : n.ValidDuration,
                            TransactionType = (UserTransactionType)n.TransactionType,
                            ReferenceTransaction = n.IsRegardingNull() ? (int?)null : n.Regarding
                        };
                        return rp;
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetUserTransactionReport", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    db.Close();
                }
            }

            return Result.Success;
        }

#if false // Other versions: the wired incomplete-traffic handler is .TransactionPrint's (IncompleteTrafficManager), and .AggregateReports holds the aggregate reports as 039's contract asks them (dates, group, type), where these filter by a user the contract does not send.
        /// <summary>
        /// Lists the cards returned by GetCardsWithEntryDateTime. The list can be narrowed by entry
        /// date and is returned with each card's relay and item name in e.incompleteTrafficList.
        /// </summary>
        private Result OnGetIncompleteTraffic(object sender, ClientSocketService.OnGetIncompleteTrafficEventArgs e)
        {
            var cardAdapter = new CardTableAdapter();
            var cardDataAdapter = new CardCreditDataTableAdapter();
            var groupAdapter = new GroupTableAdapter();
            var customerAdapter = new CustomerTableAdapter();
            var itemCardsAdapter = new ItemCardsTableAdapter();
            var itemAdapter = new ItemTableAdapter();

            var db = cardAdapter.Connection;

            // Every adapter is pointed at the one connection opened below. The lookups made inside
            // the loops then run on that open connection and are all closed by the single Close in
            // finally.
            cardDataAdapter.Connection = db;
            groupAdapter.Connection = db;
            customerAdapter.Connection = db;
            itemCardsAdapter.Connection = db;
            itemAdapter.Connection = db;

            try
            {
                db.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                return Result.DatabaseConnectionFailed;
            }

            {
                try
                {
                    var list = cardAdapter.GetCardsWithEntryDateTime().Select(n => new Card()
                    {
                        Group = n.IsGroupIDNull() ? null : groupAdapter.GetGroup(n.GroupID).Select(m => new Minolin.CreditManagement.ClientSocket.Group()
                        {
                            ID = m.ID,
                            Name = m.Name,
                            Target = m.Target,
                        }).First(),
                        ID = n.ID,
                        SerialNumber = n.SerialNumber,
                        Status = n.Status,
                        EntryDatetime = n.IsEntryDatetimeNull() ? (DateTime?)null : n.EntryDatetime,
                        CustomerFullName = customerAdapter.GetCustomerFullName(n.ID),
                        ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID,
                        CreditData = cardDataAdapter.GetCardCreditData(n.ID).Select(m => new CardCreditData()
                        {
                            CreditAmount = m.CreditAmount,
                            CreditExpireDate = m.IsCreditExpireDateNull() ? (DateTime?)null : m.CreditExpireDate,
                            FirstCreditDate = m.IsFirstCreditDateNull() ? (DateTime?)null : m.FirstCreditDate,
                            FirstGiftDate = m.IsFirstGiftDateNull() ? (DateTime?)null : m.FirstGiftDate,
                            GiftCreditAmount = m.GiftCreditAmount,
                            GiftExpireDate = m.IsGiftExpireDateNull() ? (DateTime?)null : m.GiftExpireDate,
                            TransferCreditAmount = m.TransferCreditAmount,
                            TransferExpireDate = m.IsTransferExpireDateNull() ? (DateTime?)null : m.TransferExpireDate,
                        }).FirstOrDefault(),
                    }).ToList();
                    // The list is created before filtering, so a report with no matching cards
                    // still returns an empty list rather than null.
                    e.incompleteTrafficList = new List<IncompleteTrafficDataModel>();

                    // Only the Date part is compared, and both bounds are inclusive. A card that
                    // entered at any time on ToDate is therefore kept. There is no day shift here,
                    // unlike the transaction reports.
                    if (e.FromDate != null)
                    {
                        list = list.Where(n => n.EntryDatetime.Value.Date >= e.FromDate.Value.Date).ToList();

                        if (e.ToDate != null)
                            list = list.Where(n => n.EntryDatetime.Value.Date <= e.ToDate.Value.Date).ToList();
                    }
                    else
                    {
                        // With no FromDate, only the upper bound applies. With neither bound,
                        // every card from the query is kept.
                        if (e.ToDate != null)
                            list = list.Where(n => n.EntryDatetime.Value.Date <= e.ToDate.Value.Date).ToList();
                    }

                    foreach (var item in list)
                    {
                        // Only the first item-card row for the card is used. If a relay field is
                        // null, it becomes 0.
                        var itemCardModel = itemCardsAdapter.GetItemCardByCardId(item.ID)
                            .Select(x => new ItemCardsDataModel
                            {
                                RelayID = x.IsRelayIDNull() ? (ushort)0 : x.RelayID,
                                RelayIndex = x.IsRelayIndexNull() ? (byte)0 : x.RelayIndex,
                            }).FirstOrDefault();
                        var itemName = item.ItemID.HasValue ? itemAdapter.GetItem(item.ItemID.Value).FirstOrDefault()?.Name : null;

                        // A card with no item-card row is still listed, with RelayId and
                        // RelayIndex set to 0.
                        e.incompleteTrafficList.Add(new IncompleteTrafficDataModel
                        {
                            CardData = item,
                            RelayId = itemCardModel != null ? itemCardModel.RelayID : (ushort)0,
                            RelayIndex = itemCardModel != null ? itemCardModel.RelayIndex : (byte)0,
                            ItemName = itemName
                        });
                    }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Database Error", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    db.Close();
                }
            }

            return Result.Success;
        }

        /// <summary>
        /// Aggregate user report filtered by transaction type and user. The two last query
        /// arguments are always null here, so no date range reaches the query from this handler.
        /// </summary>
        private Result OnGetUserTransactionAggregateReport(object sender, ClientSocketService.OnGetUserTransactionAggregateReportEventArgs e)
        {
            ReportDataSetTableAdapters.UserTransactionAggregateReportTableAdapter userTransactionAdapter = new ReportDataSetTableAdapters.UserTransactionAggregateReportTableAdapter();

            var db = userTransactionAdapter.Connection;

            try
            {
                db.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                return Result.DatabaseConnectionFailed;
            }

            {
                try
                {
                    e.UserTransactions = userTransactionAdapter.GetUserTransactionAggregate((byte?)e.TransactionType, e.UserID, null, null).Select(n => new UserTransactionAggregateReport()
                    {
                        FirstName = n.IsFirstNameNull() ? null : n.FirstName,
                        LastName = n.IsLastNameNull() ? null : n.LastName,
                        TransactionType = (UserTransactionType)n.TransactionType,
                        Amount = n.IsAmountNull() ? (long?)null : n.Amount,
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetUserTransactionAggregateReport", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    db.Close();
                }
            }

            return Result.Success;
        }

        /// <summary>
        /// Aggregate card report filtered by transaction type and user. A null SerialNumber becomes
        /// a null string instead of throwing from the typed row accessor.
        /// </summary>
        private Result OnGetCardTransactionAggregateReport(object sender, ClientSocketService.OnGetCardTransactionAggregateReportEventArgs e)
        {
            ReportDataSetTableAdapters.CradTransactionAggregateReportsTableAdapter cardTransactionCancelAdapter = new ReportDataSetTableAdapters.CradTransactionAggregateReportsTableAdapter();

            var db = cardTransactionCancelAdapter.Connection;

            try
            {
                db.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Cannot open connection", ex);
                return Result.DatabaseConnectionFailed;
            }

            {
                try
                {
                    e.CardTransactions = cardTransactionCancelAdapter.GetCardTransactionAggregate((byte?)e.TransactionType, e.UserID).Select(n => new CardTransactionAggregateReport()
                    {
                        FirstName = n.IsFirstNameNull() ? null : n.FirstName,
                        LastName = n.IsLastNameNull() ? null : n.LastName,
                        TransactionType = (CardTransactionType)n.TransactionType,
                        Amount = n.IsAmountNull() ? (long?)null : n.Amount,
                        SerialNumber = n.IsSerialNumberNull() ? (string)null : n.SerialNumber,
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCardTransactionAggregateReport", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    db.Close();
                }
            }

            return Result.Success;
        }
#endif
    }
}
