/*
 * Part of a Windows service that starts by calling PrepareService and stops by shutting down its
 * reader, printer and relay plug-in instances. RunWithCheck guards each client operation: it
 * validates the caller's token and method access, runs the operation with the resolved user id,
 * and writes the outcome into the event arguments. GenerateToken makes random session tokens, and
 * GetLatestItemTransaction finds the newest transaction time for a card and item.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System;
using System.ServiceProcess;
using System.Text;
using Solmevel;
using Minolin.Framework;
using Minolin.Activation.Helper;
using Minolin.CreditManagement.Service.PlugIn;
using Minolin.CreditManagement.Service.ServiceDataSetTableAdapters;
using Minolin.CreditManagement.Service.ReportDataSetTableAdapters;
using Result = Minolin.CreditManagement.ClientSocket.Result;
using Solmevel.PlugInManagement;
using ServiceDataSet = Minolin.CreditManagement.Service.ServiceDataSet;
using SettingRow = Minolin.CreditManagement.Service.ServiceDataSet.SettingRow;
using Transaction = Minolin.CreditManagement.ClientSocket.Transaction;
using UserTransactionType = Minolin.CreditManagement.ClientSocket.UserTransactionType;
using CreditType = Minolin.CreditManagement.ClientSocket.CreditType;
using ItemCardsDataModel = Minolin.CreditManagement.ClientSocket.ItemCardsDataModel;
using RelayInfoDataModel = Minolin.CreditManagement.ClientSocket.RelayInfoDataModel;
using RelayDetailsDataModel = Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel;
using Minolin.CreditManagement.ClientSocket;
using System.Security.Cryptography;
using System.Security.Policy;
using Minolin.Presentation;
using Solmevel.ServiceProcess;
using System.ServiceModel.Channels;

namespace Minolin.CreditManagement.Service
{
    public partial class MinolinCreditManagementService : ServiceBase
    {
        private static readonly int PrinterCategoryID = 1;
        private static readonly int ReaderCategoryID = 2;
        private static readonly int RelayCategoryID = 3;
        /// <summary>
        /// Resolved once when the type initializes, as a PlugIns folder under the service's base
        /// directory.
        /// </summary>
        private static readonly string PlugInPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlugIns");
        private static bool PrvProductIsNotActivated = true;

        private byte[] GenerateToken()
        {
            // Token is 64 bits from a cryptographic random source.
            var token = new byte[8];
            // A new generator is created and disposed on each call.
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(token);
            return token;
        }

        /// <summary>
        /// The operation never throws its status back; callers read success or failure from
        /// arg.ReturnValue.
        /// </summary>
        private void RunWithCheck<T>(Func<int, Result> action, T arg, bool checkToken = true)
            where T : ServiceHostOperationEventArgs
        {
            // Stays 0 when checkToken is false, so unchecked actions receive user id 0.
            int userId = 0;
            Result result = Result.Successful;

            if (checkToken)
            {
                if (arg.Token != null)
                {
                    result = ValidateToken(arg.Token, out userId);
                    // Operations without a MethodID only need a valid token; no access check is
                    // made.
                    if (result == Result.Successful && arg.MethodID.HasValue)
                        result = HasAccess(arg.MethodID.Value, userId);
                }
                else
                {
                    result = Result.NotLoggedInError;
                }
            }

            // On any failed check the action is skipped and that failure becomes the return value.
            if (result == Result.Successful)
                result = action(userId);

            arg.ReturnValue = result;
        }

        private void GetLatestItemTransaction(int cardID, int itemID, out DateTime transactionDateTime)
        {
            ItemTransactionTableAdapter itemTransactionTableAdapter = new ItemTransactionTableAdapter();

            // A fixed fallback that stays in place when no rows exist or the query fails.
            transactionDateTime = DateTime.Parse("2000-01-01");

            try
            {
                List<ServiceDataSet.ItemTransactionRow> itemTransaction = itemTransactionTableAdapter.GetItemTransactionByCardAndItemID(cardID, itemID).ToList();

                // The Count check ensures FirstOrDefault below returns a row, never null.
                if (itemTransaction.Count > 0)
                    transactionDateTime = itemTransaction.OrderByDescending(n => n.DateTime).FirstOrDefault().DateTime;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the caller gets the fallback time.
                Program.Logger.AddLog("GetLatestItemTransaction", ex);

            }
        }

        private void PrivateStop()
        {
            // Readers are disconnected before disposal; printers and relays are only disposed.
            foreach (var reader in prvReaderPlugInInstances)
            {
                reader.Value.Disconnect();
                reader.Value.Dispose();
            }

            foreach (var printer in prvPrinterPlugInInstances)
                printer.Value.Dispose();

            foreach (var relay in prvRelayPlugInInstances)
                relay.Value.Dispose();
        }

        protected override void OnStart(string[] args)
        {
            PrepareService();
        }

        protected override void OnStop()
        {
            PrivateStop();
        }
    }
}
