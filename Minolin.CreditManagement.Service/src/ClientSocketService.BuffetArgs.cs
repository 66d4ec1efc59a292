/*
 * Defines event argument types for the client socket service's buffet operations. Each one hands
 * the reflected calling method and a token to a shared base class, which turns the method into a
 * numeric method ID. The base class's static constructor maps each ClientSocketService method that
 * implements IClientSocket to the MethodIDAttribute declared on the matching interface method.
 * Subclasses add their operation's inputs, and the report arguments also carry a settable output
 * list.
 */
using System;
using System.Data.SqlClient;
using System.Reflection;
using System.ServiceModel;
using Solmevel.PlugInManagement;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Minolin.Activation.Helper;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service.PlugIn;
using Minolin.CreditManagement.Service.Properties;

namespace Minolin.CreditManagement.Service
{
    public partial class ClientSocketService : WcfSingletonService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        public class OnBuffetPurchaseTransactionPrintEventArgs : ServiceHostOperationEventArgs
        {
            public OnBuffetPurchaseTransactionPrintEventArgs(MethodBase method, byte[] token, int cardId, int printerId, int? customerId)
                : base(method, token)
            {
                this.cardId = cardId;
                this.PrinterId = printerId;
                this.CustomerId = customerId;
            }

            public int cardId { get; private set; }

            public int PrinterId { get; private set; }

            public int? CustomerId { get; private set; }
        }

        public class OnGetBuffetItemTransactionReportEventArgs : ServiceHostOperationEventArgs
        {
            public OnGetBuffetItemTransactionReportEventArgs(MethodBase method, byte[] token, DateTime? fromDate, DateTime? toDate)
                : base(method, token)
            {
                this.FromDate = fromDate;
                this.ToDate = toDate;
            }

            public DateTime? FromDate { get; private set; }

            public DateTime? ToDate { get; private set; }

            /// <summary>
            /// The constructor never sets this, so it stays null until it is assigned after
            /// construction.
            /// </summary>
            public System.Collections.Generic.List<ItemTransactionDenotativeReport> ItemTransactions { get; set; }
        }

		public class OnCheckBuffetLicenseEventArgs : ServiceHostOperationEventArgs
		{
            public OnCheckBuffetLicenseEventArgs(MethodBase method, byte[] token)
                : base(method, token)
            {
            }
		}
    }

	public class ServiceHostOperationEventArgs : HostOperationEventArgs
	{
		#region Private Properties
		/// <summary>
		/// Keyed by the ClientSocketService implementation methods, not the interface methods, so a
		/// lookup matches only when given the concrete service method.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<System.Reflection.MethodBase, int> MethodInfoes;
		#endregion

		#region Public Properties
		public int? MethodID { get; private set; }

		public byte[] Token { get; private set; }

		public Result ReturnValue { get; set; }
		#endregion

		#region Ctor
		static ServiceHostOperationEventArgs()
		{
			// The interface map pairs InterfaceMethods[i] with TargetMethods[i] by index, which
			// lets the attribute read from the interface side be stored against the implementing
			// method.
			var InterfaceMappingObject = typeof(ClientSocketService).GetInterfaceMap(typeof(IClientSocket));
			MethodInfoes = new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, int>();
			for (int i = 0; i < InterfaceMappingObject.TargetMethods.Length; i++)
			{
				var InterfaceMethodCustomAttributes = InterfaceMappingObject.InterfaceMethods[i].GetCustomAttributes(typeof(MethodIDAttribute), true);
				// Interface methods without a MethodIDAttribute get no entry; when there are
				// several, only the first attribute's ID is used.
				if(InterfaceMethodCustomAttributes.Length > 0)
				{
					MethodInfoes.Add(InterfaceMappingObject.TargetMethods[i], (InterfaceMethodCustomAttributes[0] as MethodIDAttribute).ID);
				}
			}
		}

        public ServiceHostOperationEventArgs(MethodBase method, byte[] token)
		{
			this.Token = token;
			// MethodID stays null when the method is null or is not a mapped IClientSocket
			// implementation.
			if (method != null) if (MethodInfoes.ContainsKey(method))
			{
				this.MethodID =  MethodInfoes[method];
			}
            this.Token = token;
		}
		#endregion

	}
}
