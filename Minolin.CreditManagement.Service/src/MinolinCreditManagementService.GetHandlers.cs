/*
 * Serves the read requests of the client socket service by querying the database through typed
 * table adapters and filling each request's event arguments with client-side objects. Each handler
 * hands a lambda to RunWithCheck together with the event arguments and true, and the lambda
 * returns a Result code: DataBaseConnectionProblem when the connection cannot be opened, Error
 * when a query or mapping throws, otherwise Successful. Most handlers open one connection, run
 * their queries, and close that connection in a finally block. Related rows such as groups, device
 * types, credit data and customer names are looked up per row inside the projections, so one
 * request can issue many queries.
 */
using Solmevel;
using static Solmevel.ProgramHelper;
using Minolin.Form.Activation.Socket;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Threading;
namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        #region Get Handlers
        /// <summary>
        /// Fills e.Groups with every group row, turning the stored setting text into a GroupSetting
        /// object or leaving it null.
        /// </summary>
        private void prvClientSocketService_OnGetGroups(object sender, ClientSocketService.OnGetGroupsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // A new adapter is made for each request, so no adapter or connection is shared
                // between concurrent socket requests.
                ServiceDataSetTableAdapters.GroupTableAdapter adapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                try
                {
                    // Opening the connection explicitly keeps it open across the query, and the
                    // finally block below closes it again.
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Error);
                    // Returning early here means e.Groups is never assigned when the database is
                    // unreachable.
                    return Minolin.CreditManagement.ClientSocket.Result.DataBaseConnectionProblem;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        // ToList forces the query and every Deserialize call to run inside this
                        // try block, so a setting that fails to deserialize is reported as Error
                        // instead of failing later in the caller.
                        e.Groups = adapter.GetGroups().Select(n => new Minolin.CreditManagement.ClientSocket.Group()
                          {
                              ID = n.ID,
                              Name = n.Name,
                              Target = n.Target,
                              Settings = n.IsSettingNull() ? null : n.Setting.Deserialize<Minolin.CreditManagement.ClientSocket.GroupSetting>()
                          }).ToList();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetGroups", ex, LoggingLevel.Error);
                        return Minolin.CreditManagement.ClientSocket.Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Minolin.CreditManagement.ClientSocket.Result.Successful;
            }, e, true);
        }
        /// <summary>
        /// Fills e.Devices from the filtered device query, attaches each device's type and
        /// supported outputs, and then pings every device in parallel to set IsConnected.
        /// </summary>
        private void prvClientSocketService_OnGetDevices(object sender, ClientSocketService.OnGetDevicesEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.DeviceTableAdapter deviceAdapter = new ServiceDataSetTableAdapters.DeviceTableAdapter();
                ServiceDataSetTableAdapters.DeviceTypeTableAdapter deviceTypeAdapter = new ServiceDataSetTableAdapters.DeviceTypeTableAdapter();
                ServiceDataSetTableAdapters.SupportedOutputTableAdapter supportedAdapter = new ServiceDataSetTableAdapters.SupportedOutputTableAdapter();
                // Only the device adapter's connection is opened here, while the type and output
                // adapters keep their own connections.
                System.Data.SqlClient.SqlConnection connection = deviceAdapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.DataBaseConnectionProblem;
                }
                if (connection.State == ConnectionState.Open)
                {
                    try
                    {
                        // First throws when a device's type ID has no matching type row, and the
                        // catch below turns that into Result.Error for the whole request.
                        e.Devices = deviceAdapter.GetFilteredDevices(e.Name, e.IP, e.TypeID, e.CategoryID, e.IsLocalDevice).Select(n => new Minolin.CreditManagement.ClientSocket.Device()
                        {
                            DeviceType = deviceTypeAdapter.GetDeviceType(n.DeviceTypeID).Select(m => new Minolin.CreditManagement.ClientSocket.DeviceType()
                            {
                                ID = m.ID,
                                Name = m.Name,
                                PlugInKey = m.PlugInKey,
                                CategoryID = m.DeviceCategoryID,
                                SupportedOutputs = supportedAdapter.GetDeviceTypeSupportedOutputs(m.ID).Select(k => new Minolin.CreditManagement.ClientSocket.SupportedOutput()
                                {
                                    Description = k.Description,
                                    OutputCode = k.OutputCode
                                }).ToList()
                            }).First(),
                            ID = n.ID,
                            IP = IPv4.Parse(n.IP),
                            Name = n.Name,
                            Port = n.Port,
                            IsLocalDevice = n.IsLocalDevice
                        }).ToList();

                        // The countdown starts at the number of devices and each work item signals
                        // once, so Wait returns only after every ping has finished; with zero
                        // devices the event is already set and Wait returns at once.
                        CountdownEvent countdown = new CountdownEvent(e.Devices.Count);
                        foreach (var device in e.Devices)
                        {
                            // The lambda captures the foreach variable, which C# 5 and later give
                            // a fresh copy on each pass, so each work item pings its own device.
                            ThreadPool.QueueUserWorkItem(n =>
                            {
                                Ping ping = new Ping();
                                try
                                {
                                    // A 1000 ms timeout per ping keeps the total wait near one
                                    // second, because the pings run at the same time instead of
                                    // one after another.
                                    var reply = ping.Send(device.IP.ToString(), 1000);
                                    // IsConnected is only ever set to true, so an unreachable
                                    // device or a timeout leaves it at its default value.
                                    if (reply.Status == IPStatus.Success)
                                        device.IsConnected = true;
                                }
                                catch (Exception ex)
                                {
                                    // Ping errors are logged and ignored so that execution still
                                    // reaches Signal; otherwise the countdown would never reach
                                    // zero and Wait would block forever.
                                    Program.Logger.AddLog("OnGetDevices Ping", ex, LoggingLevel.Error);
                                }
                                countdown.Signal();
                            });
                        }
                        countdown.Wait();
                    }
                    catch (Exception ex)
                    {
                        Program.Logger.AddLog("OnGetDevices", ex, LoggingLevel.Error);
                        return Minolin.CreditManagement.ClientSocket.Result.Error;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
                return Minolin.CreditManagement.ClientSocket.Result.Successful;
            }, e, true);
        }
        /// <summary>
        /// Fills e.Customers from the filtered customer query and e.CustomerCardsList with the
        /// card, group and credit data for each customer who has a card.
        /// </summary>
        private void prvClientSocketService_OnGetCustomers(object sender, ClientSocketService.OnGetCustomersEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.CustomerTableAdapter adapter = new ServiceDataSetTableAdapters.CustomerTableAdapter();
                ServiceDataSetTableAdapters.CardTableAdapter cardAdapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                ServiceDataSetTableAdapters.CardCreditDataTableAdapter cardDataAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                ServiceDataSetTableAdapters.GroupTableAdapter groupAdapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                // The card, credit and group adapters are given the customer adapter's connection,
                // so the single Open below serves every query in the loop.
                cardDataAdapter.Connection = connection;
                groupAdapter.Connection = connection;
                cardAdapter.Connection = connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.DataBaseConnectionProblem;
                }
                try
                {
                    // Nullable columns are checked with the IsXxxNull methods because reading a
                    // null column directly on a typed row throws.
                    e.Customers = adapter.GetFilteredCustomers(e.FirstName, e.LastName, e.NationalCode, e.SerialNumber, e.CellPhone, e.Phone, e.Status).Select(n => new Minolin.CreditManagement.ClientSocket.Customer
                    {
                        CardID = n.IsCardIDNull() ? (int?)null : n.CardID,
                        CellPhone = n.IsCellPhoneNull() ? null : n.CellPhone,
                        FirstName = n.IsFirstNameNull() ? null : n.FirstName,
                        ID = n.ID,
                        LastName = n.IsLastNameNull() ? null : n.LastName,
                        NationalCode = n.IsNationalCodeNull() ? null : n.NationalCode,
                        Phone = n.IsPhoneNull() ? null : n.Phone,
                        Status = n.Status,
                        SerialNumber = n.IsSerialNumberNull() ? null : n.SerialNumber
                    }).ToList();


                    // After ToList this check is always true, so the card list is created even
                    // when no customers match.
                    if (e.Customers != null)
                    {
                        e.CustomerCardsList = new List<ClientSocket.Card>();
                        foreach (var customer in e.Customers)
                        {
                            // A null CardID and a CardID of 0 are both treated as "no card" and
                            // add nothing to the list.
                            if (customer.CardID.HasValue && customer.CardID.Value != 0)
                            {
                                // GetFilteredCards is called with only the card ID set;
                                // FirstOrDefault adds null to the list when no card row matches
                                // that ID.
                                var card = cardAdapter.GetFilteredCards(customer.CardID, null, null, null, null).Select(n => new ClientSocket.Card()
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
                                    CustomerFullName = customer.FirstName + " " + customer.LastName,
                                    EntryDatetime = n.IsEntryDatetimeNull() ? (DateTime?)null : n.EntryDatetime,
                                    ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID,
                                    CreditData = cardDataAdapter.GetCardCreditData(n.ID).Select(m => new Minolin.CreditManagement.ClientSocket.CardCreditData()
                                    {
                                        CreditAmount = m.CreditAmount,
                                        CreditExpireDate = m.IsCreditExpireDateNull() ? (DateTime?)null : m.CreditExpireDate,
                                        FirstCreditDate = m.IsFirstCreditDateNull() ? (DateTime?)null : m.FirstCreditDate,
                                        FirstGiftDate = m.IsFirstGiftDateNull() ? (DateTime?)null : m.FirstGiftDate,
                                        GiftCreditAmount = m.GiftCreditAmount,
                                        GiftExpireDate = m.IsGiftExpireDateNull() ? (DateTime?)null : m.GiftExpireDate,
                                        TransferCreditAmount = m.TransferCreditAmount,
                                        TransferExpireDate = m.IsTransferExpireDateNull() ? (DateTime?)null : m.TransferExpireDate,
                                    }).FirstOrDefault()
                                }).FirstOrDefault();
                                // Cards are added only for customers who have a card, so the
                                // positions in this list do not line up with e.Customers.
                                e.CustomerCardsList.Add(card);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCustomers", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.Error;
                }
                finally
                {
                    connection.Close();
                }
                return Minolin.CreditManagement.ClientSocket.Result.Successful;
            }, e, true);
        }
        /// <summary>
        /// Fills e.ChargeTransactions from the filtered charge query, with the optional amount,
        /// date, name and card filters passed through.
        /// </summary>
        private void prvClientSocketService_OnGetChargeTransaction(object sender, ClientSocketService.OnGetChargeTransactionEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.ChargeListTableAdapter adapter = new ServiceDataSetTableAdapters.ChargeListTableAdapter();
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.DataBaseConnectionProblem;
                }
                try
                {
                    // A non-null ToDateTime is moved forward by one day, so an upper bound of day
                    // 10 at midnight becomes day 11 at midnight and the bound reaches past the end
                    // of day 10; a null ToDateTime stays null.
                    e.ChargeTransactions = adapter.GetFilteredChargeTransactions(e.FromAmount, e.ToAmount, e.FromDateTime, e.ToDateTime == null ? e.ToDateTime : e.ToDateTime.Value.AddDays(1), e.UserFullName, e.CustomerFullName, e.CardID).Select(n => new Minolin.CreditManagement.ClientSocket.ChargeTransaction
                        {
                            Amount = n.Amount,
                            CardID = n.CardID,
                            CardSerialNumber = n.SerialNumber,
                            CustomerFullName = n.IsCustomerFullNameNull() ? null : n.CustomerFullName,
                            DateTime = n.DateTime,
                            ID = n.ID,
                            UserFullName = n.IsUserFullNameNull() ? null : n.UserFullName,
                            ValidDuration = n.IsValidDurationNull() ? (TimeSpan?)null : n.ValidDuration.ToTimeSpan(Extention.Type.Day),
                        }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetChargeTransaction", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.Error;
                }
                finally
                {
                    connection.Close();
                }
                return Minolin.CreditManagement.ClientSocket.Result.Successful;
            }, e, true);
        }
        /// <summary>
        /// Sets e.Amount to the cash total for e.UserID from that user's latest settlement date up
        /// to one day after e.DateTime.
        /// </summary>
        private void prvClientSocketService_OnGetCashAmount(object sender, ClientSocketService.OnGetCashAmountEventArgs e)
        {
            RunWithCheck(userID =>
            {
                // No connection is opened here; each Queries call is left to manage its own
                // connection, which is why the finally block is empty.
                ServiceDataSetTableAdapters.QueriesTableAdapter adapter = new ServiceDataSetTableAdapters.QueriesTableAdapter();
                try
                {
                    // The user ID comes from the event arguments, not from the userID that
                    // RunWithCheck passes to the lambda.
                    var settlementDate = adapter.GetUserMaxSettlementDate(e.UserID);
                    // For a DateTime of day 10 this variable holds day 11, so the range passed to
                    // GetCashAmount runs from the settlement date to day 11.
                    var yasterday = e.DateTime.AddDays(1);
                    // Convert.ToInt64 turns a null scalar into 0, while a DBNull value throws and
                    // is reported as Result.Error.
                    e.Amount = Convert.ToInt64(adapter.GetCashAmount(settlementDate, yasterday, e.UserID));
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCashAmount", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.Error;
                }
                finally
                {
                }
                return Minolin.CreditManagement.ClientSocket.Result.Successful;
            }, e, true);
        }
        /// <summary>
        /// Fills e.Cards from the filtered card query, and looks up each card's group, customer
        /// full name and first credit data row.
        /// </summary>
        private void prvClientSocketService_OnGetCards(object sender, ClientSocketService.OnGetCardsEventArgs e)
        {
            RunWithCheck(userID =>
            {
                ServiceDataSetTableAdapters.CardTableAdapter adapter = new ServiceDataSetTableAdapters.CardTableAdapter();
                ServiceDataSetTableAdapters.CardCreditDataTableAdapter cardDataAdapter = new ServiceDataSetTableAdapters.CardCreditDataTableAdapter();
                ServiceDataSetTableAdapters.GroupTableAdapter groupAdapter = new ServiceDataSetTableAdapters.GroupTableAdapter();
                ServiceDataSetTableAdapters.CustomerTableAdapter customerAdapter = new ServiceDataSetTableAdapters.CustomerTableAdapter();
                // The other three adapters share the card adapter's connection, so every per-card
                // lookup runs on the one connection opened below.
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                cardDataAdapter.Connection = connection;
                groupAdapter.Connection = connection;
                customerAdapter.Connection = connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Cannot open connection", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.DataBaseConnectionProblem;
                }
                try
                {
                    // Each card row leads to as many as three more queries, one each for group,
                    // name and credit data, so a list of N cards costs about 3N+1 round trips.
                    e.Cards = adapter.GetFilteredCards(e.CardID, e.Status, e.GroupID, e.SerialNumber, e.IsAssigned).Select(n => new Minolin.CreditManagement.ClientSocket.Card()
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
                        CustomerFullName = customerAdapter.GetCustomerFullName(n.ID),
                        EntryDatetime = n.IsEntryDatetimeNull() ? (DateTime?)null : n.EntryDatetime,
                        ItemID = n.IsItemIDNull() ? (int?)null : n.ItemID,
                        CreditData = cardDataAdapter.GetCardCreditData(n.ID).Select(m => new Minolin.CreditManagement.ClientSocket.CardCreditData()
                        {
                            CreditAmount = m.CreditAmount,
                            CreditExpireDate = m.IsCreditExpireDateNull() ? (DateTime?)null : m.CreditExpireDate,
                            FirstCreditDate = m.IsFirstCreditDateNull() ? (DateTime?)null : m.FirstCreditDate,
                            FirstGiftDate = m.IsFirstGiftDateNull() ? (DateTime?)null : m.FirstGiftDate,
                            GiftCreditAmount = m.GiftCreditAmount,
                            GiftExpireDate = m.IsGiftExpireDateNull() ? (DateTime?)null : m.GiftExpireDate,
                            TransferCreditAmount = m.TransferCreditAmount,
                            TransferExpireDate = m.IsTransferExpireDateNull() ? (DateTime?)null : m.TransferExpireDate,
                        }).FirstOrDefault()
                    }).ToList();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetCards", ex, LoggingLevel.Error);
                    return Minolin.CreditManagement.ClientSocket.Result.Error;
                }
                finally
                {
                    connection.Close();
                }
                return Minolin.CreditManagement.ClientSocket.Result.Successful;
            }, e, true);
        }
        #endregion
    }
}
