/*
 * Completion event-argument types for the buffet operations of the ClientSocketClass service
 * client. Each override of SetValues receives the operation's raw results array and casts its
 * slots into typed properties: in every override slot 0 is the Result status and later slots hold
 * the payload, such as lists of purchase factors or details. The cast order must match the order
 * in which the operation returns its outputs; a different type or a shorter array throws on the
 * cast or index.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using Solmevel.ServiceModel;

namespace Minolin.CreditManagement.ClientSocket
{
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        public partial class EditBuffetPurchaseTransactionCompletedEventArgs : OperationCompletedEventArgs
        {

            public EditBuffetPurchaseTransactionCompletedEventArgs() { }
        }
        public class GetBuffetPurchaseTransactionsCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<BuffetPurchaseFactor> PurchaseTransactionList { get; private set; }
            public Result Result { get; set; }

            /// <summary>
            /// Two slots: status first, then the list of purchase factors.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                // A null slot casts to a null list without error, so the list is only meaningful
                // once Result has been checked.
                PurchaseTransactionList = (List<BuffetPurchaseFactor>)results[1];
            }
            public GetBuffetPurchaseTransactionsCompletedEventArgs() { }
        }
        public class GetPurchaseTransactionDetailsListCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<BuffetPurchaseDetail> PurchaseDetailsList { get; private set; }
            public Result Result { get; set; }

            /// <summary>
            /// Same layout as the factor list above: status in slot 0, detail list in slot 1.
            /// </summary>
            protected override void SetValues(object[] results) {
                Result = (Result)results[0];
                PurchaseDetailsList = (List<BuffetPurchaseDetail>)results[1];
            }
            public GetPurchaseTransactionDetailsListCompletedEventArgs() { }

        }
        public class DeletePurchaseTransactionCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }
            protected override void SetValues(object[] results)
            {
                // Only the status slot is read; any further results are ignored.
                Result = (Result)results[0];
            }
            public DeletePurchaseTransactionCompletedEventArgs() { }
        }

        public class GetBuffetPurchaseTransactionsBySerialNumberCompletedEventArgs : OperationCompletedEventArgs
        {
            public BuffetPurchaseFactor BuffetPurchaseFactor { get; private set; }
            public List<BuffetPurchaseDetail> BuffetPurchaseDetailsList { get; private set; }
            /// <summary>
            /// Named ReturnedValue here, unlike the Result property of the other argument classes.
            /// </summary>
            public Result ReturnedValue { get; set; }

            /// <summary>
            /// Three slots: status, one purchase factor, then that factor's detail list.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                ReturnedValue = (Result)results[0];
                BuffetPurchaseFactor = (BuffetPurchaseFactor)results[1];
                BuffetPurchaseDetailsList = (List<BuffetPurchaseDetail>)results[2];
            }
            public GetBuffetPurchaseTransactionsBySerialNumberCompletedEventArgs() { }
        }

        public class BuffetPurchaseTransactionPrintCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }
            protected override void SetValues(object[] results)
            {
                // Single-slot reply carrying only the status.
                Result = (Result)results[0];
            }

            public BuffetPurchaseTransactionPrintCompletedEventArgs() { }
        }
        public class GetBuffetItemTransactionReportCompletedEventArgs : OperationCompletedEventArgs
        {
            public List<ItemTransactionDenotativeReport> ItemTransactions { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                // Status in slot 0, item transaction report rows in slot 1.
                Result = (Result)results[0];
                ItemTransactions = (List<ItemTransactionDenotativeReport>)results[1];
            }
            public GetBuffetItemTransactionReportCompletedEventArgs() { }
        }
        public class CheckBuffetLicenseCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                // Single-slot reply carrying only the status.
                Result = (Result)results[0];
            }
            public CheckBuffetLicenseCompletedEventArgs() { }
        }
    }
}
