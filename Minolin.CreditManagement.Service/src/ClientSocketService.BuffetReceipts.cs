/*
 * Serves four buffet operations of the IClientSocket contract (purchase lookup by serial number,
 * purchase printing, item transaction report and license check) by raising a matching event rather
 * than doing the work itself. Each call packs its inputs into event args and invokes the
 * subscribed handlers synchronously. It then returns the result code and any out data the handlers
 * left on those args. When no handler is attached, it nulls the outputs and reports a lost server
 * connection. Each event stores its handlers in a private delegate field through explicit add and
 * remove accessors, and the interface method reads that field directly.
 */
#region

using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;

#endregion

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket,
            BasicHttpBinding>,
        IClientSocket
    {
        #region ClientSocket Members

        #region GetBuffetPurchaseTransactionsBySerialNumber
        /// <summary>
        /// Holds the combined handlers; it stays null until something subscribes, and the interface
        /// method treats null as having no server behind it.
        /// </summary>
        private EventHandler<OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs>
            prvOnGetBuffetPurchaseTransactionsBySerialNumber;
        public event EventHandler<OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs>
                OnGetBuffetPurchaseTransactionsBySerialNumber
        {
            add
            {
                prvOnGetBuffetPurchaseTransactionsBySerialNumber +=
                    value;
            }
            remove
            {
                prvOnGetBuffetPurchaseTransactionsBySerialNumber -=
                    value;
            }
        }
        Result IClientSocket.GetBuffetPurchaseTransactionsBySerialNumber(byte[] token,
            string serialNumber,
            out BuffetPurchaseFactor buffetPurchaseFactor,
            out List<BuffetPurchaseDetail> buffetPurchaseDetailsList)
        {
            // The delegate is copied to a local before the null check so that a handler removed
            // between the check and the call cannot leave a null invocation.
            var e =
                prvOnGetBuffetPurchaseTransactionsBySerialNumber;
            if (e != null)
            {
                // The reflection info of this explicit interface method travels with the args, so
                // a handler can see which contract operation raised the event.
                var args = new OnGetBuffetPurchaseTransactionsBySerialNumberEventArgs
                    (MethodBase.GetCurrentMethod(),
                        token, serialNumber);
                // With several subscribers, all of them run in turn on the same args object, so
                // the outputs read next are whatever the last writer left there.
                e(this, args);
                buffetPurchaseFactor = args.BuffetPurchaseFactor;
                buffetPurchaseDetailsList =
                    args.BuffetPurchaseDetailsList;
                return args.ReturnValue;
            }
            // Out parameters must be assigned on every path, so the callers get null data
            // alongside the disconnection result.
            buffetPurchaseFactor = null;
            buffetPurchaseDetailsList = null;
            return Result.ConnectionWithServerWasDisconnected;
        }
        #endregion
        #region BuffetPurchaseTransactionPrint
        private EventHandler<OnBuffetPurchaseTransactionPrintEventArgs>
            prvOnBuffetPurchaseTransactionPrint;
        public event EventHandler<OnBuffetPurchaseTransactionPrintEventArgs>
                OnBuffetPurchaseTransactionPrint
        {
            add
            {
                prvOnBuffetPurchaseTransactionPrint +=
                    value;
            }
            remove
            {
                prvOnBuffetPurchaseTransactionPrint -=
                    value;
            }
        }
        /// <summary>
        /// No out data: the caller learns the outcome only from the returned Result, which a
        /// handler has to set on the args.
        /// </summary>
        Result IClientSocket.BuffetPurchaseTransactionPrint(byte[] token,
            int cardId,
            int printerId,
            int? customerId)
        {
            var e =
                prvOnBuffetPurchaseTransactionPrint;
            if (e != null)
            {
                // The optional customer id is passed through unchanged, including null.
                var args = new OnBuffetPurchaseTransactionPrintEventArgs
                    (MethodBase.GetCurrentMethod(),
                        token, cardId, printerId, customerId);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.ConnectionWithServerWasDisconnected;
        }
        #endregion
        #region GetBuffetItemTransactionReport
        private EventHandler<OnGetBuffetItemTransactionReportEventArgs>
            prvOnGetBuffetItemTransactionReport;
        public event EventHandler<OnGetBuffetItemTransactionReportEventArgs>
                OnGetBuffetItemTransactionReport
        {
            add
            {
                prvOnGetBuffetItemTransactionReport +=
                    value;
            }
            remove
            {
                prvOnGetBuffetItemTransactionReport -=
                    value;
            }
        }
        /// <summary>
        /// Both date bounds are nullable and are handed to the handler as they are; this method
        /// does not check that fromDate precedes toDate.
        /// </summary>
        Result IClientSocket.GetBuffetItemTransactionReport(byte[] token,
            DateTime? fromDate,
            DateTime? toDate,
            out List<ItemTransactionDenotativeReport> itemTransactions)
        {
            var e =
                prvOnGetBuffetItemTransactionReport;
            if (e != null)
            {
                var args = new OnGetBuffetItemTransactionReportEventArgs
                    (MethodBase.GetCurrentMethod(),
                        token, fromDate, toDate);
                e(this, args);
                itemTransactions = args.ItemTransactions;
                return args.ReturnValue;
            }
            // The report list is null rather than empty when nobody handled the request.
            itemTransactions = null;
            return Result.ConnectionWithServerWasDisconnected;
        }
        #endregion
        #region CheckBuffetLicense
        private EventHandler<OnCheckBuffetLicenseEventArgs>
            prvOnCheckBuffetLicense;
        public event EventHandler<OnCheckBuffetLicenseEventArgs>
                OnCheckBuffetLicense
        {
            add
            {
                prvOnCheckBuffetLicense +=
                    value;
            }
            remove
            {
                prvOnCheckBuffetLicense -=
                    value;
            }
        }
        /// <summary>
        /// Only the token goes to the handler, and the answer comes back as the Result alone.
        /// </summary>
        Result IClientSocket.CheckBuffetLicense(byte[] token)
        {
            var e =
                prvOnCheckBuffetLicense;
            if (e != null)
            {
                var args = new OnCheckBuffetLicenseEventArgs
                    (MethodBase.GetCurrentMethod(),
                        token);
                e(this, args);
                return args.ReturnValue;
            }
            // The same fallback code as the other operations, so an unlicensed state and a missing
            // handler look different only if a handler sets another value.
            return Result.ConnectionWithServerWasDisconnected;
        }
        #endregion

        #endregion
    }
}
