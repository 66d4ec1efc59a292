/*
 * Three client-socket event handlers answer read requests for settings, refund transactions and
 * items from the database. Each handler passes a lambda to RunWithCheck together with the event
 * args and true, and the lambda returns a Result code. Inside, the handler opens its table
 * adapter's connection, queries, and maps rows into ClientSocket types assigned to properties of
 * the event args. A failed open returns LockedOrNotExists, any later exception returns
 * DatabaseError, and the connection is closed in a finally block. Query results reach the
 * requester only through the event args.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {

        #region EventHandlers

        /// <summary>
        /// Builds a ClientSocket.Setting from the name/value rows of the settings table plus two
        /// tables keyed by charge amount. Each value is found by name with First, so a missing name
        /// throws InvalidOperationException; that, like any parse failure, is caught below and
        /// becomes DatabaseError, leaving e.Setting partly filled.
        /// </summary>
        private void prvClientSocketService_OnGetSettings(object sender, ClientSocketService.OnGetSettingsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.SettingTableAdapter Ta = new ServiceDataSetTableAdapters.SettingTableAdapter();
                ServiceDataSetTableAdapters.GiftBasedOnChargeAmountTableAdapter Ta2 =
                    new ServiceDataSetTableAdapters.GiftBasedOnChargeAmountTableAdapter();
                ServiceDataSetTableAdapters.ValidityTimeBasedOnChargeAmountTableAdapter Ta3 =
                    new ServiceDataSetTableAdapters.ValidityTimeBasedOnChargeAmountTableAdapter();
                var Con = Ta.Connection;
                try
                {
                    // A failure to open is reported as LockedOrNotExists, a different code from
                    // the DatabaseError returned for failures after the connection is open.
                    Con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.LockedOrNotExists;
                }

                try
                {
                    // Each row carries a Name and a string Value. Every setting below is fetched
                    // by a separate First scan over this table and converted to its target type.
                    var Dt = Ta.GetSettings();
#pragma warning disable CA1308
                    e.Setting = new ClientSocket.Setting();
                    // Enum.Parse accepts either a member name or a numeric string and is
                    // case-sensitive; a numeric string that matches no defined member is still
                    // accepted as that number.
                    e.Setting.CreditExpirationSpecificationType = (ClientSocket.CreditExpirationSpecificationType)Enum.Parse(
                       typeof(ClientSocket.CreditExpirationSpecificationType),
                       Dt.First(n => n.Name == "CreditExpirationSpecificationType").Value);

                    // int.Parse uses the current culture and throws on empty text, so every
                    // non-optional key must hold a value.
                    e.Setting.CreditExpirationDays = int.Parse(Dt.First(n => n.Name == "CreditExpirationDays").Value);

                    e.Setting.CreditExpirationStart = (ClientSocket.CreditExpirationStart)Enum.Parse(
                       typeof(ClientSocket.CreditExpirationStart),
                       Dt.First(n => n.Name == "CreditExpirationStart").Value);

                    e.Setting.CreditUsePriority = (ClientSocket.CreditUsePriority)Enum.Parse(
                       typeof(ClientSocket.CreditUsePriority),
                       Dt.First(n => n.Name == "CreditUsePriority").Value);

                    // float.Parse follows the service's current culture, so the decimal separator
                    // in the stored text must match it; for example, "12.5" and "12,5" are read
                    // differently depending on locale.
                    e.Setting.DiscountPercent = float.Parse(Dt.First(n => n.Name == "DiscountPercent").Value);

                    // With a null provider, ParseExact uses the current culture, and the "/" in
                    // "yyyy/MM/dd" stands for that culture's date separator, so the stored text
                    // must use that separator.
                    e.Setting.DiscountEndDate = DateTime.ParseExact(Dt.First(n => n.Name == "DiscountEndDate").Value, "yyyy/MM/dd", null);

                    e.Setting.DiscountPeriod = bool.Parse(Dt.First(n => n.Name == "DiscountPeriod").Value);

                    e.Setting.DiscountStartDate = DateTime.ParseExact(Dt.First(n => n.Name == "DiscountStartDate").Value, "yyyy/MM/dd", null);

                    e.Setting.ExtensionCreditAfterExpirationIsAllowed = bool.Parse(Dt.First(n => n.Name == "ExtensionCreditAfterExpirationIsAllowed").Value);

                    e.Setting.GiftCardExpirationSpecificationType = (ClientSocket.GiftCardExpirationSpecificationType)Enum.Parse(
                       typeof(ClientSocket.GiftCardExpirationSpecificationType),
                       Dt.First(n => n.Name == "GiftCardExpirationSpecificationType").Value);

                    e.Setting.GiftCardExpirationDays = int.Parse(Dt.First(n => n.Name == "GiftCardExpirationDays").Value);

                    e.Setting.GiftCreditSpecificationType = (ClientSocket.GiftCreditSpecificationType)Enum.Parse(
                       typeof(ClientSocket.GiftCreditSpecificationType),
                       Dt.First(n => n.Name == "GiftCreditSpecificationType").Value);

                    e.Setting.GiftCreditAmount = long.Parse(Dt.First(n => n.Name == "GiftCreditAmount").Value);

                    e.Setting.ReturnCardCreditIsAllowed = bool.Parse(Dt.First(n => n.Name == "ReturnCardCreditIsAllowed").Value);

                    e.Setting.TransferCreditExpirationSpecificationType = (ClientSocket.TransferCreditExpirationSpecificationType)Enum.Parse(
                       typeof(ClientSocket.TransferCreditExpirationSpecificationType),
                       Dt.First(n => n.Name == "TransferCreditExpirationSpecificationType").Value);

                    e.Setting.TransferCreditExpirationDays = int.Parse(Dt.First(n => n.Name == "TransferCreditExpirationDays").Value);

                    // byte.Parse throws OverflowException for values above 255 or below 0.
                    e.Setting.MaxWrongPasswordCount = byte.Parse(Dt.First(n => n.Name == "MaxWrongPasswordCount").Value);

                    // TimeSpan.Parse reads forms such as "hh:mm:ss" or "d.hh:mm:ss"; for example,
                    // "00:15:00" is 15 minutes, while a bare "15" is read as 15 days.
                    e.Setting.UserLockDuration = TimeSpan.Parse(Dt.First(n => n.Name == "UserLockDuration").Value);

                    e.Setting.ResetFailCountDuration = TimeSpan.Parse(Dt.First(n => n.Name == "ResetFailCountDuration").Value);

                    // ToDictionary throws ArgumentException when two rows share a MinValue, and
                    // that is reported as DatabaseError as well. These two queries run inside the
                    // same try block as the settings parsing.
                    e.Setting.SpecialCreditGift = Ta2.GetGiftBasedOnChargeAmounts().ToDictionary(n => n.MinValue, n => n.GiftCharge);
                    e.Setting.SpecialCreditExpiration = Ta3.GetValidityTimeBasedOnChargeAmounts().ToDictionary(n => n.MinValue, n => n.ValidityDuration);
                    e.Setting.TransferLimitedToUnlimitedAllowed = bool.Parse(Dt.First(n => n.Name == "TransferLimitedToUnlimitedAllowed").Value);

                    // The six period bounds are stored as read; nothing here checks that a From
                    // value precedes its To value.
                    e.Setting.MorningFrom = TimeSpan.Parse(Dt.First(n => n.Name == "MorningFrom").Value);
                    e.Setting.MorningTo = TimeSpan.Parse(Dt.First(n => n.Name == "MorningTo").Value);
                    e.Setting.NoonFrom = TimeSpan.Parse(Dt.First(n => n.Name == "NoonFrom").Value);
                    e.Setting.NoonTo = TimeSpan.Parse(Dt.First(n => n.Name == "NoonTo").Value);
                    e.Setting.EveningFrom = TimeSpan.Parse(Dt.First(n => n.Name == "EveningFrom").Value);
                    e.Setting.EveningTo = TimeSpan.Parse(Dt.First(n => n.Name == "EveningTo").Value);
                    e.Setting.AdvancedSchedulingStartDate = DateTime.ParseExact(Dt.First(n => n.Name == "AdvancedSchedulingStartDate").Value, "yyyy/MM/dd", null);
                    e.Setting.MinItemTransactionInterval = int.Parse(Dt.First(n => n.Name == "MinItemTransactionInterval").Value);

                    e.Setting.KeepTemporalCreditAfterCreditExpiration = bool.Parse(Dt.First(n => n.Name == "KeepTemporalCreditAfterCreditExpiration").Value);
                    e.Setting.IsBuffetPurchaseOnlyFromMainCredit = bool.Parse(Dt.First(n => n.Name == "IsBuffetPurchaseOnlyFromMainCredit").Value);

                    e.Setting.CompanyName = Dt.First(n => n.Name == "CompanyName").Value;
                    // GiftCreditEndDate and GiftCreditStartDate are optional. A null or empty
                    // value skips parsing and leaves the property at its default on the new
                    // Setting, unlike every other date key, which must parse.
                    var Temp = Dt.First(n => n.Name == "GiftCreditEndDate").Value;
                    if (!string.IsNullOrEmpty(Temp))
                    {
                        e.Setting.GiftCreditEndDate = DateTime.ParseExact(Temp, "yyyy/MM/dd", null);
                    }
                    Temp = Dt.First(n => n.Name == "GiftCreditStartDate").Value;
                    if (!string.IsNullOrEmpty(Temp))
                    {
                        e.Setting.GiftCreditStartDate = DateTime.ParseExact(Temp, "yyyy/MM/dd", null);
                    }
#pragma warning restore CA1308 // Normalize strings to uppercase
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetSettings", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    // Runs whether the try block finished normally or returned DatabaseError.
                    Con.Close();
                }
                return Result.Succefull;
            }, e, true);
        }

        /// <summary>
        /// Returns refunds filtered by amount range, date range, user name, customer name and card
        /// ID, mapping each row to a ClientSocket.RefundTransaction.
        /// </summary>
        private void prvClientSocketService_OnGetRefundTransaction(object sender, ClientSocketService.OnGetRefundTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.RefundListTableAdapter Ta = new ServiceDataSetTableAdapters.RefundListTableAdapter();
                var Con = Ta.Connection;
                try
                {
                    Con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.LockedOrNotExists;
                }

                try
                {
                    // The upper date bound sent to the query is ToDateTime plus one day. For
                    // example, midnight at the start of a day becomes midnight at the start of the
                    // next, and a null bound stays null through the ?. operator. Nullable columns
                    // are checked with the Is...Null methods because typed row accessors throw on
                    // DBNull. ToList runs the query here, inside the try block and while the
                    // connection is open.
                    e.RefundTransactions = Ta.GetFilteredRefundTransactions(e.FromAmount, e.ToAmount, e.FromDateTime, e.ToDateTime?.AddDays(1), e.UserFullName, e.CustomerFullName, e.CardID)
                        .Select(n => new ClientSocket.RefundTransaction
                        {
                            CardSerialNumber = n.SerialNumber,
                            CreditAmount = n.CreditAmount,
                            CreditExpireDate = n.IsCreditExpireDateNull() ? null : (DateTime?)n.CreditExpireDate,
                            CustomerFullName = n.IsCustomerFullNameNull() ? null : n.CustomerFullName,
                            DateTime = n.DateTime,
                            FirstCreditDate = n.IsFirstCreditDateNull() ? null : (DateTime?)n.FirstCreditDate,
                            FirstGiftDate = n.IsFirstGiftDateNull() ? null : (DateTime?)n.FirstGiftDate,
                            GiftCreditAmount = n.GiftCreditAmount,
                            GiftExpireDate = n.IsGiftExpireDateNull() ? null : (DateTime?)n.GiftExpireDate,
                            ID = n.ID,
                            TransferCreditAmount = n.TransferCreditAmount,
                            TransferExpireDate = n.IsTransferExpireDateNull() ? null : (DateTime?)n.TransferExpireDate,
                            UserFullName = n.IsUserFullNameNull() ? null : n.UserFullName

                        }).ToList();
                }
                catch (Exception ex)
                {
                    // Query and mapping failures are logged under this handler's name and turned
                    // into DatabaseError.
                    Program.Logger.AddLog("OnGetRefundTransaction", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    Con.Close();
                }
                return Result.Succefull;
            }, e, true);
        }

        /// <summary>
        /// Returns items filtered by name, amount range, duration range, status and group, mapping
        /// each row to a ClientSocket.Item.
        /// </summary>
        private void prvClientSocketService_OnGetItems(object sender, ClientSocketService.OnGetItemsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.ItemListTableAdapter Ta = new ServiceDataSetTableAdapters.ItemListTableAdapter();
                var Con = Ta.Connection;
                try
                {
                    Con.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex);
                    return Result.LockedOrNotExists;
                }
                try
                {
                    // The duration filters go through ToShort with the Second unit, and the same
                    // unit is used by ToTimeSpan for Duration and StartDelay when rows are read
                    // back. A null Description becomes an empty string rather than null. Group is
                    // null when GroupID is null; otherwise it is built from GroupID and GroupName.
                    e.Items = Ta.GetItems(e.Name, e.FromAmount, e.ToAmount, e.FromDuration?.ToShort(Extention.Type.Second),
                        e.ToDuration?.ToShort(Extention.Type.Second), e.Status, e.GroupID).
                    Select(n => new ClientSocket.Item
                    {
                        Amount = n.Amount,
                        AuthenticationTypeName = n.IsDescriptionNull() ? string.Empty : n.Description,
                        ReaderName = n.ReaderName,
                        Duration = n.IsDurationNull() ? null : (TimeSpan?)n.Duration.ToTimeSpan(Extention.Type.Second),
                        Group = n.IsGroupIDNull() ? null : new ClientSocket.Group
                        {
                            ID = n.GroupID,
                            Name = n.GroupName
                        },
                        Name = n.ItemName,
                        PrinterName = n.IsPrinterNameNull() ? null : n.PrinterName,
                        RelayName = n.IsRelayNameNull() ? null : n.RelayName,
                        Status = n.Status,

                        ID = n.ID,
                        ReaderID = n.ReaderID,
                        RelayID = n.IsRelayIDNull() ? null : (int?)n.RelayID,
                        PrinterID = n.IsPrinterIDNull() ? null : (int?)n.PrinterID,
                        ReaderOutputCode = n.ReaderOutputCode,
                        RelayIndex = n.IsRelayIndexNull() ? null : (byte?)n.RelayIndex,
                        StartDelay = n.IsStartDelayNull() ? null : (TimeSpan?)n.StartDelay.ToTimeSpan(Extention.Type.Second),
                        ItemType = n.ItemType,
                        ExitReaderID = n.IsExitReaderIDNull() ? null : (int?)n.ExitReaderID,
                        MinimumCredit = n.IsMinimumCreditNull() ? null : (long?)n.MinimumCredit,
                        ItemHasWardrobe = n.IsItemHasWardrobeNull() ? null : (bool?)n.ItemHasWardrobe,
                    }).ToList();
                }
                catch (Exception ex)
                {
                    // Unlike the other handlers, the log text is a fixed "Database Error" rather
                    // than the handler name; the result is still DatabaseError.
                    Program.Logger.AddLog("Database Error", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    // Runs on both the success and the failure path, after the return value has
                    // been chosen.
                    Con.Close();
                }
                return Result.Succefull;
            }, e, true);
        }
        #endregion
    }
}
