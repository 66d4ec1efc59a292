/*
 * Serves client socket requests against the credit database and the printer plugins. Each handler
 * passes a lambda to RunWithCheck together with its event arguments. The lambda gets a user ID,
 * writes results into those arguments or prints a receipt, and returns a Result code. Database
 * handlers open a table adapter connection in their own try block, run their queries, and close
 * the connection in a finally block. The activation handler stores abilities and limitations in
 * Program's shared state. Both group discount handlers read the WorkTimeConfiguration ability from
 * that state, and the print handlers pick a printer from prvPrinterPlugInInstances.
 */
using Solmevel;
using Solmevel.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.ServiceModel;
using Minolin.Activation.Helper;
using static Solmevel.ProgramHelper;
using Solmevel.PlugInManagement;
using System.Xml.Serialization;
using Solmevel.ServiceProcess;
using Solmevel.Threading;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.CreditManagement.Service.PlugIn;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        /// <summary>
        /// Hands the incomplete traffic list from IncompleteTrafficManager back through e. The
        /// lambda ignores the userID it receives and reports NoError once the list has been
        /// fetched.
        /// </summary>
        private void PrvClientSocketService_OnGetIncompleteTraffic(object sender, ClientSocketService.OnGetIncompleteTrafficEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetIncompleteTrafficEventArgs>(userID =>
            {
                e.incompleteTrafficList = IncompleteTrafficManager.GetIncompleteTraffic();
                return Result.NoError;
            }, e, true);
        }

        /// <summary>
        /// Asks the activation helper for abilities and limitations, keeps them in Program's shared
        /// state and copies them into e. Unlike every other handler in this class, it passes false
        /// as RunWithCheck's last argument.
        /// </summary>
        private void PrvClientSocketService_OnCheckActivation(object sender, ClientSocketService.OnCheckActivationEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnCheckActivationEventArgs>(n =>
            {
                byte[] retLimitations;
                // Program.Abilities is the out target, so the call writes the shared array itself
                // before the HResult is tested. The WorkTimeConfiguration checks in the group
                // discount handlers read this same array.
                if (ActivationHelper.GetAbilitiesLimitations(ProductID, (byte)8, out Program.Abilities, out retLimitations, Program.Logger) == HResult.Succeed)
                {
                    // Each successful check builds a new dictionary instead of adding to the old
                    // one, so repeated calls never hit Add's duplicate key exception.
                    Program.Limitations = new Dictionary<string, uint>();
                    // The limitations buffer is read as two 16-bit values in the machine's byte
                    // order: bytes 0–1 give UserCount and bytes 2–3 give DeviceCount. On
                    // little-endian hardware, {0x0A,0x00,0x05,0x00} gives UserCount 10 and
                    // DeviceCount 5. A buffer shorter than four bytes makes BitConverter throw.
                    Program.Limitations.Add("UserCount", BitConverter.ToUInt16(retLimitations, 0));
                    Program.Limitations.Add("DeviceCount", BitConverter.ToUInt16(retLimitations, 2));

                    e.Abilities = Program.Abilities;
                    e.Limitations = Program.Limitations;
                    return Result.NoError;
                }
                else
                    return Result.ActivationFailed;
            }, e, false);
        }

        /// <summary>
        /// Prints a receipt for a credit move from e.FromCardID to e.ToCardID on the printer chosen
        /// by e.PrinterID. The receipt shows the operator, both card serials, both customer names,
        /// the amount moved, and the destination card's transfer balance and expiry.
        /// </summary>
        private void prvClientSocketService_OnTransferTransactionPrint(object sender, ClientSocketService.OnTransferTransactionPrintEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnTransferTransactionPrintEventArgs>((int userID) =>
            {
                var printer = prvPrinterPlugInInstances[e.PrinterID];
                // The `as bool?` test yields null for a Tag that is null or not a boxed bool. Only
                // a Tag holding true counts as an installed printer; anything else returns
                // NoPrinterInstalled.
                if (printer.Tag as bool? == true)
                {
                    // The printer is checked before any database work, so a printer that does not
                    // answer IsAlive returns PrinterNotReady without a connection ever being
                    // opened.
                    if (printer.IsAlive())
                    {
                        var userTableAdapter = new UserTableAdapter();
                        var queriesTableAdapter = new QueriesTableAdapter();
                        var cardCreditDataTableAdapter = new CardCreditDataTableAdapter();
                        var settingTableAdapter = new SettingTableAdapter();
                        // The other three adapters are pointed at the user adapter's connection.
                        // One Open here and one Close in the finally block then cover every query
                        // in this receipt.
                        var connection = userTableAdapter.Connection;
                        queriesTableAdapter.Connection = connection;
                        cardCreditDataTableAdapter.Connection = connection;
                        settingTableAdapter.Connection = connection;

                        try
                        {
                            // Opening sits in its own try block, so a failure returns
                            // DatabaseConnctionFailed before the second try block starts. The
                            // finally that closes the connection therefore only runs once Open has
                            // succeeded.
                            connection.Open();
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("Cannot open connection", ex);
                            return Result.DatabaseConnctionFailed;
                        }

                        try
                        {
                            // Both names stay null unless the matching customer ID is found.
                            string fromCustomerName = null;
                            string toCustomerName = null;
                            var user = userTableAdapter.GetUser(userID).FirstOrDefault();
                            // The customer IDs come back nullable. A card with no customer gives
                            // null, and the name lookup below is skipped for it.
                            var fromCustomerID = queriesTableAdapter.GetCustomerIDByCardID(e.FromCardID);
                            var fromCardSerail = queriesTableAdapter.GetCardSerial(e.FromCardID);
                            var toCustomerID = queriesTableAdapter.GetCustomerIDByCardID(e.ToCardID);
                            var toCardSerail = queriesTableAdapter.GetCardSerial(e.ToCardID);
                            // Takes the first credit row of the destination card. Each DB-null
                            // date column becomes a null DateTime?, so the expiry sections can
                            // test for it with != null. If the card has no row, FirstOrDefault
                            // leaves cc null.
                            var cc = cardCreditDataTableAdapter.GetCardCreditData(e.ToCardID).Select(m => new CardCreditData()
                                {
                                    CreditAmount = m.CreditAmount,
                                    CreditExpireDate = m.IsCreditExpireDateNull() ? null : (DateTime?)m.CreditExpireDate,
                                    FirstCreditDate = m.IsFirstCreditDateNull() ? null : (DateTime?)m.FirstCreditDate,
                                    FirstGiftDate = m.IsFirstGiftDateNull() ? null : (DateTime?)m.FirstGiftDate,
                                    GiftCreditAmount = m.GiftCreditAmount,
                                    GiftExpireDate = m.IsGiftExpireDateNull() ? null : (DateTime?)m.GiftExpireDate,
                                    TransferCreditAmount = m.TransferCreditAmount,
                                    TransferExpireDate = m.IsTransferExpireDateNull() ? null : (DateTime?)m.TransferExpireDate
                                }).FirstOrDefault();

                            if (fromCustomerID != null)
                            {
                                // The cast unwraps the nullable ID, which the surrounding check
                                // guarantees holds a value.
                                fromCustomerName = queriesTableAdapter.GetCustomerFullName((int)fromCustomerID);
                            }
                            if (toCustomerID != null)
                            {
                                toCustomerName = queriesTableAdapter.GetCustomerFullName((int)toCustomerID);
                            }

                            ReportTemplate template = new ReportTemplate();

                            // Combines today's Shamsi date as dd/MM/yyyy with the current time in
                            // the custom pattern ss\:mm\:hh. The backslashes make the colons
                            // literal, and hh is the 12-hour hour, so at 14:05:09 the time part
                            // prints as 09:05:02.
                            template.Date = new ReportTemplate.ReportSection()
                            {
                                Title = ("تاریخ :"),
                                Value = (ShamsiDate.Today.ToString("dd/MM/yyyy",System.Globalization.CultureInfo.CurrentCulture) + " " + DateTime.Now.ToString(@"ss\:mm\:hh")),
                            };
                            var settingDataTable = settingTableAdapter.GetSettings();
                            // First throws if no setting row is named CompanyName. The catch below
                            // logs that exception and returns DatabaseFailed.
                            template.Title.Value = (settingDataTable.First(n => n.Name == nameof(Setting.CompanyName)).Value);
                            // The operator shown is the user found for the userID passed into this
                            // lambda, not a user named in the request.
                            template.UserFullName = new ReportTemplate.ReportSection()
                                {
                                    Title = ("اپراتور :"),
                                    Value = (user.FirstName + " " + user.LastName),
                                };
                            template.FromCard = new ReportTemplate.ReportSection()
                                {
                                    Title = ("از کارت :"),
                                    Value = (fromCardSerail),
                                };
                            template.ToCard = new ReportTemplate.ReportSection()
                                {
                                    Title = ("به کارت :"),
                                    Value = (toCardSerail),
                                };
                            // The shown value depends on the ID, not on the name. A null ID prints
                            // an empty string, and a found ID prints whatever GetCustomerFullName
                            // returned.
                            template.FromCustomer = new ReportTemplate.ReportSection()
                                {
                                    Title = ("از مشتری :"),
                                    Value = ((fromCustomerID != null) ? fromCustomerName : ""),
                                };
                            template.ToCustomer = new ReportTemplate.ReportSection()
                                {
                                    Title = ("به مشتری :"),
                                    Value = ((toCustomerID != null) ? toCustomerName : ""),
                                };
                            template.TransferAmount = new ReportTemplate.ReportSection()
                                {
                                    Title = "شارژ منتقل شده :",
                                    Value = e.TransferAmount.ToString(),
                                };
                            // The transfer balance and its expiry come from the destination card's
                            // credit row as read at print time, not from the request.
                            template.TransferCreditAmount = new ReportTemplate.ReportSection()
                                {
                                    Title = "انتقالی :",
                                    Value = cc.TransferCreditAmount.ToString(),
                                };
                            // A null expiry prints a fixed text in place of a date. Otherwise the
                            // Gregorian expiry is converted to a Shamsi date and followed by the
                            // same ss\:mm\:hh time pattern used for the print date.
                            template.TransferExpireDate = new ReportTemplate.ReportSection()
                                {
                                    Title = "انقضاء :",
                                    Value = cc.TransferExpireDate != null ? ShamsiDate.FromGregorian(cc.TransferExpireDate.Value).ToString("dd/MM/yyyy",System.Globalization.CultureInfo.CurrentCulture) + " " + ((DateTime)(cc.TransferExpireDate)).ToString(@"ss\:mm\:hh") : "بدون محدودیت زمانی",
                                };
                            // Printing sits inside the same try block as the queries, so an
                            // exception thrown by the printer is also logged and returned as
                            // DatabaseFailed.
                            printer.Print(template.GenerateTrasferReportString(false), true, false);

                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("OnChargeTransactionPrint", ex);
                            return Result.DatabaseFailed;
                        }
                        finally
                        {
                            // The finally block runs on success, on the DatabaseFailed return and
                            // on any exception, so the shared connection is closed whenever this
                            // lambda leaves after a successful Open.
                            connection.Close();
                        }

                        // Reached only when every query and the print call finished without
                        // throwing.
                        return Result.NoError;
                    }
                    else
                    {
                        return Result.PrinterNotReady;
                    }
                }
                else
                {
                    return Result.NoPrinterInstalled;
                }
            }, e, true);
        }

        /// <summary>
        /// Prints a charge receipt for e.CardID using the same printer checks and shared connection
        /// pattern as the transfer receipt. It shows the charge and gift amounts from the request,
        /// plus the card's main, gift and transfer balances, each with its expiry, read from the
        /// database.
        /// </summary>
        private void prvClientSocketService_OnChargeTransactionPrint(object sender, ClientSocketService.OnChargeTransactionPrintEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnChargeTransactionPrintEventArgs>((int userID) =>
            {
                var printer = prvPrinterPlugInInstances[e.PrinterID];
                if (printer.Tag as bool? == true)
                {
                    if (printer.IsAlive())
                    {

                        var userTableAdapter = new UserTableAdapter();
                        var queriesTableAdapter = new QueriesTableAdapter();
                        var cardCreditDataTableAdapter = new CardCreditDataTableAdapter();
                        var settingTableAdapter = new SettingTableAdapter();
                        var connection = userTableAdapter.Connection;
                        queriesTableAdapter.Connection = connection;
                        cardCreditDataTableAdapter.Connection = connection;
                        settingTableAdapter.Connection = connection;

                        try
                        {
                            connection.Open();
                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("Cannot open connection", ex);
                            return Result.DatabaseConnctionFailed;
                        }

                        try
                        {
                            var user = userTableAdapter.GetUser(userID).FirstOrDefault();
                            var fromCustomerID = queriesTableAdapter.GetCustomerIDByCardID(e.CardID);
                            var fromCardSerial = queriesTableAdapter.GetCardSerial(e.CardID);
                            // Uses the same projection as the transfer receipt, here for the
                            // charged card: DB-null dates become null, and a card with no row
                            // leaves cc null.
                            var cc = cardCreditDataTableAdapter.GetCardCreditData(e.CardID).Select(m => new CardCreditData()
                            {
                                CreditAmount = m.CreditAmount,
                                CreditExpireDate = m.IsCreditExpireDateNull() ? null : (DateTime?)m.CreditExpireDate,
                                FirstCreditDate = m.IsFirstCreditDateNull() ? null : (DateTime?)m.FirstCreditDate,
                                FirstGiftDate = m.IsFirstGiftDateNull() ? null : (DateTime?)m.FirstGiftDate,
                                GiftCreditAmount = m.GiftCreditAmount,
                                GiftExpireDate = m.IsGiftExpireDateNull() ? null : (DateTime?)m.GiftExpireDate,
                                TransferCreditAmount = m.TransferCreditAmount,
                                TransferExpireDate = m.IsTransferExpireDateNull() ? null : (DateTime?)m.TransferExpireDate
                            }).FirstOrDefault();

                            string customerName = null;
                            if (fromCustomerID != null)
                            {
                                // The name is fetched only for a found customer ID. A null ID
                                // keeps customerName null, and the customer section prints an
                                // empty string instead.
                                customerName = queriesTableAdapter.GetCustomerFullName((int)fromCustomerID);
                            }
                            Dictionary<string, string> retValues = new Dictionary<string, string>();
                            var v = retValues.ToArray();

                            ReportTemplate template = new ReportTemplate();
                            var settingDataTable = settingTableAdapter.GetSettings();
                            template.Title.Value = (settingDataTable.First(n => n.Name == nameof(Setting.CompanyName)).Value);
                            template.Date = new ReportTemplate.ReportSection()
                            {
                                Title = ("تاریخ :"),
                                Value = (ShamsiDate.Today.ToString("dd/MM/yyyy",System.Globalization.CultureInfo.CurrentCulture) + " " + DateTime.Now.ToString(@"ss\:mm\:hh")),
                            };
                            template.UserFullName = new ReportTemplate.ReportSection()
                            {
                                Title = ("اپراتور :"),
                                Value = user.FirstName + " " + user.LastName,
                            };
                            template.FromCard = new ReportTemplate.ReportSection()
                            {
                                Title = ("کارت :"),
                                Value = (fromCardSerial),
                            };
                            template.FromCustomer = new ReportTemplate.ReportSection()
                            {
                                Title = ("مشتری :"),
                                Value = ((fromCustomerID != null) ? customerName : ""),
                            };
                            template.ChargeAmount = new ReportTemplate.ReportSection()
                            {
                                Title = (" شارژ اصلی :"),
                                Value = (e.ChargeAmount.ToString()),
                            };
                            // A null GiftChargeAmount prints an empty string. Otherwise,
                            // concatenating the value onto "" gives its ToString text.
                            template.GiftChargeAmount = new ReportTemplate.ReportSection()
                            {
                                Title = ("شارژ هدیه :"),
                                Value = (e.GiftChargeAmount != null ? "" + e.GiftChargeAmount.ToString() : ""),
                            };
                            template.CreditAmount = new ReportTemplate.ReportSection()
                            {
                                Title = (" موجودی اصلی :"),
                                Value = (cc.CreditAmount.ToString()),
                            };
                            // Each of the three expiry sections follows the same rule: a null date
                            // prints fixed no-limit text, and any other date prints as a Shamsi
                            // date plus its ss\:mm\:hh time.
                            template.CreditExpireDate = new ReportTemplate.ReportSection()
                            {
                                Title = (" انقضا:"),
                                Value = cc.CreditExpireDate != null ? ShamsiDate.FromGregorian(cc.CreditExpireDate.Value).ToString("dd/MM/yyyy",System.Globalization.CultureInfo.CurrentCulture) + " " + ((DateTime)(cc.CreditExpireDate)).ToString(@"ss\:mm\:hh") : "بدون محدودیت زمانی",
                            };
                            template.GiftCreditAmount = new ReportTemplate.ReportSection()
                            {
                                Title = ("هدیه :"),
                                Value = (cc.GiftCreditAmount.ToString()),
                            };
                            template.GiftCreditExpireDate = new ReportTemplate.ReportSection()
                            {
                                Title = ("انقضا :"),
                                Value = cc.GiftExpireDate != null ? ShamsiDate.FromGregorian(cc.GiftExpireDate.Value).ToString("dd/MM/yyyy",System.Globalization.CultureInfo.CurrentCulture) + " " + ((DateTime)(cc.GiftExpireDate)).ToString(@"ss\:mm\:hh") : "بدون محدودیت زمانی",
                            };
                            template.TransferCreditAmount = new ReportTemplate.ReportSection()
                            {
                                Title = (" انتقالی :"),
                                Value = (cc.TransferCreditAmount.ToString()),
                            };
                            template.TransferExpireDate = new ReportTemplate.ReportSection()
                            {
                                Title = ("انقضا :"),
                                Value = cc.TransferExpireDate != null ? ShamsiDate.FromGregorian(cc.TransferExpireDate.Value).ToString("dd/MM/yyyy",System.Globalization.CultureInfo.CurrentCulture) + " " + ((DateTime)(cc.TransferExpireDate)).ToString(@"ss\:mm\:hh") : "بدون محدودیت زمانی",
                            };
                            // As in the transfer receipt, a printer exception lands in the catch
                            // below and is reported as DatabaseFailed rather than as a printer
                            // error.
                            printer.Print(template.GenerateChargeReportString(false), true, false);

                        }
                        catch (Exception ex)
                        {
                            Program.Logger.AddLog("OnChargeTransactionPrint", ex);
                            return Result.DatabaseFailed;
                        }
                        finally
                        {
                            connection.Close();
                        }

                        return Result.NoError;
                    }
                    else
                    {
                        return Result.PrinterNotReady;
                    }
                }
                else
                {
                    return Result.NoPrinterInstalled;
                }
            }, e, true);
        }

        /// <summary>
        /// Reads every card-group to item-group rule and returns them in e.GroupDiscounts as
        /// GroupDiscount objects.
        /// </summary>
        private void prvClientSocketService_OnGetGroupDiscounts(object sender, ClientSocketService.OnGetGroupDiscountsEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetGroupDiscountsEventArgs>((int userID) =>
            {
                var cardGroupToItemGroupTableAdapter = new CardGroupToItemGroupTableAdapter();
                var connection = cardGroupToItemGroupTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseConnctionFailed;
                }

                try
                {
                    // A schedule is deserialized only when the column is not null and the
                    // WorkTimeConfiguration ability is set; otherwise AdvancedScheduling is null.
                    // Discount keeps a null value and is otherwise rounded to four decimals, so
                    // 12.345678 becomes 12.3457. A null Count becomes 0 rather than null, while a
                    // null DiscountType stays null.
                    e.GroupDiscounts = cardGroupToItemGroupTableAdapter.GetCardGroupToItemGroup().Select(n=>new GroupDiscount()
                    {
                        AdvancedScheduling = ((n.IsScheduleNull()) ? null : Program.Abilities[(int)Abilities.WorkTimeConfiguration] ? n.Schedule.Deserialize<AdvancedScheduling>() : null),
                         CardGroupID = n.CardGroupID,
                         Discount = n.IsDiscountNull() ? (double?)null : Math.Round((double)n.Discount,4),
                          HasDiscount = n.HasDiscount,
                           HasCount = n.HasCount,
                           Count = n.IsCountNull() ? (ushort?)0 : (ushort)n.Count,
                            IsGranted = n.IsGranted,
                             ItemGroupID = n.ItemGroupID,
                              DiscountType = n.IsDiscountTypeNull()?(bool?)null:n.DiscountType
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetGroupDiscounts", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.NoError;
            }, e, true);
        }

        /// <summary>
        /// Replaces the whole card-group to item-group rule set with e.GroupDiscounts inside one
        /// database transaction.
        /// </summary>
        private void prvClientSocketService_OnSetGroupDiscount(object sender, ClientSocketService.OnSetGroupDiscountEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnSetGroupDiscountEventArgs>((int userID) =>
            {
                var cardGroupToItemGroupTableAdapter = new CardGroupToItemGroupTableAdapter();
                var connection = cardGroupToItemGroupTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseConnctionFailed;
                }
                // The ReadCommitted transaction is attached to the adapter, so DeleteAll and every
                // insert commit or roll back as one unit.
                var transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
                cardGroupToItemGroupTableAdapter.Transaction = transaction;

                try
                {
                    // Every existing rule is deleted first, so the list sent becomes the complete
                    // set. An empty list leaves the table empty after commit.
                    cardGroupToItemGroupTableAdapter.DeleteAll();

                    foreach (var setting in e.GroupDiscounts)
                    {
                        // A schedule is serialized only when one is given and
                        // WorkTimeConfiguration is set. With the ability off, null is written, so
                        // saving clears any stored schedule for that row.
                        var schedule = setting.AdvancedScheduling != null ? (Program.Abilities[(int)Abilities.WorkTimeConfiguration] ? setting.AdvancedScheduling.Serialize() : null) : null;
                        cardGroupToItemGroupTableAdapter.InsertCardAndItem(setting.CardGroupID,setting.ItemGroupID,setting.IsGranted,setting.Discount,schedule,setting.HasDiscount, (short)setting.Count, setting.HasCount,setting.DiscountType);
                    }
                    // Commit runs only after every insert succeeds. An exception anywhere, Commit
                    // included, goes to the catch block.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // Rolling back undoes the uncommitted DeleteAll and any inserts made so far,
                    // so the rules that existed before the call remain.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnSetGroupDiscount", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.NoError;
            }, e, true);
        }

        /// <summary>
        /// Returns the transactions of one user within one work shift as amount and type pairs in
        /// e.Items.
        /// </summary>
        private void prvClientSocketService_OnGetUserTransactionReport(object sender, ClientSocketService.OnGetUserTransactionReportEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetUserTransactionReportEventArgs>((int userID) =>
                {
                    var cardCreditTransactionReportTableAdapter = new CardCreditTransactionReportTableAdapter();
                    var connection = cardCreditTransactionReportTableAdapter.Connection;
                    try
                    {
                        connection.Open();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("Cannot open connection", ex);
                        return Result.DatabaseConnctionFailed;
                    }

                    try
                    {
                        // The user reported on is e.UserID from the request, not the userID passed
                        // to the lambda. Each TranType is cast straight to
                        // ClientSocket.TransactionType; C# enum casts do not check values, so a
                        // number with no matching member passes through as a raw value.
                        e.Items = cardCreditTransactionReportTableAdapter.GetUserTransactionReport((int)e.WorkShiftID, e.UserID).Select(m =>
                         new ClientSocket.UserTransactionReportItem()
                         {
                             Amount = m.TranAmount,
                             TransactionType = (ClientSocket.TransactionType)m.TranType,
                         }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetUserTransactionReport", ex);
                        return Result.DatabaseFailed;
                    }
                    finally
                    {
                        connection.Close();
                    }

                    return Result.NoError;
                }, e, true);
        }

        /// <summary>
        /// Returns the transactions of one card within one work shift as amount and type pairs,
        /// with the same connection handling as the user report.
        /// </summary>
        private void prvClientSocketService_OnGetCardTransactionReport(object sender, ClientSocketService.OnGetCardTransactionReportEventArgs e)
        {
            RunWithCheck<ClientSocketService.OnGetCardTransactionReportEventArgs>((int userID) =>
            {
                var cardCreditTransactionReportTableAdapter = new CardCreditTransactionReportTableAdapter();
                var connection = cardCreditTransactionReportTableAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.DatabaseConnctionFailed;
                }

                try
                {
                    // e.WorkShiftID and e.CardID are cast to int for the query. Rows map to
                    // CardTransactionReportItem exactly as the user report maps its rows.
                    e.Items = cardCreditTransactionReportTableAdapter.GetCardTransactionReport((int)e.WorkShiftID, (int)e.CardID).Select(m =>
                         new ClientSocket.CardTransactionReportItem()
                         {
                             Amount = m.TranAmount,
                             TransactionType = (ClientSocket.TransactionType)m.TranType,
                         }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCardTransactionReport", ex);
                    return Result.DatabaseFailed;
                }
                finally
                {
                    connection.Close();
                }

                return Result.NoError;
            }, e, true);
        }
    }
}
