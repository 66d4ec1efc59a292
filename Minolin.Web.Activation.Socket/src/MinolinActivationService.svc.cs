/*
 * WCF service offering the same serial operations as the activation page: deriving serial two,
 * checking serial three and writing the HKLM activation record, and relaying activation-code
 * requests to the remote service through MinolinActivationClient. PerCall instancing creates a new
 * service object, and with it a new client, for each call. A zero result from the native
 * SystemClient.dll calls means success and is mapped to Result values. Only the synchronous
 * operations work; every Begin/End member of the contract throws NotSupportedException.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using Microsoft.Win32;
using Minolin.Client.Definition;

namespace Minolin.Web.Activation.Socket
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class MinolinActivationService : IMinolinActivationService
    {
        internal static readonly Solmevel.Logger Logger = new Solmevel.Logger("Application");

        [DllImport("SystemClient.dll", EntryPoint = "CheckSerial", CharSet = CharSet.Ansi)]
        private static extern uint CheckSerial([In, MarshalAs(UnmanagedType.LPStr)] string code, byte length);

        [DllImport("SystemClient.dll", EntryPoint = "GetSNo2", CharSet = CharSet.Ansi)]
        private static extern uint GetSNo2([In, MarshalAs(UnmanagedType.LPStr)] string code, StringBuilder serial);

        /// <summary>
        /// Created with each service instance, so under PerCall each request gets its own client
        /// bound to the configured address.
        /// </summary>
        MinolinActivationClient prvClient = new MinolinActivationClient();

        /// <summary>
        /// Pure relay: the caller's serial, the remote Result and the code pass through unchanged.
        /// </summary>
        public Minolin.Client.Definition.Result GetActivationCode(string serial, out string code)
        {
            return prvClient.GetActivationCode(serial, out code);
        }

        /// <summary>
        /// Follows the same check-and-write steps as Activator.ActivateSerial but reports the
        /// outcome as a Result code: Ok, WrongSerialNoThree for a non-zero CheckSerial code (logged
        /// in hex), or ServiceError for any exception, such as missing registry write rights.
        /// serialNoOne names the subkey exactly as given, while the page strips dashes before
        /// naming its subkeys.
        /// </summary>
        public Minolin.Client.Definition.Result CreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength)
        {
            try
            {
                UInt32 hresult = CheckSerial(serialNoThree, abilitiesLength);
                if (hresult == 0)
                {
                    using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Calvitro"))
                    {
                        using (RegistryKey subKey = regKey.CreateSubKey(serialNoOne))
                        {
                            subKey.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
                            subKey.SetValue("Serial", serialNoThree);
                        }
                    }
                    return Minolin.Client.Definition.Result.Ok;
                }
                Logger.AddLog("Check Serial Hresult : " + hresult.ToString("X"), Solmevel.LoggingLevel.Error);
                return Minolin.Client.Definition.Result.WrongSerialNoThree;
            }
            catch (Exception ex)
            {
                Logger.AddLog("Check Serial Error", ex, Solmevel.LoggingLevel.Error);
                return Minolin.Client.Definition.Result.ServiceError;
            }
        }

        /// <summary>
        /// Unlike the page's verify step, serial one goes to GetSNo2 as given and serial two comes
        /// back without dash grouping; a non-zero code yields a null serial and WrongSerialNoOne.
        /// </summary>
        public Minolin.Client.Definition.Result GetSerialNoTwo(string serialOne, out string serialTwo)
        {
            StringBuilder s2 = new StringBuilder(21);
            uint hresult = GetSNo2(serialOne, s2);
            if (hresult == 0)
            {
                serialTwo = s2.ToString();
                return Minolin.Client.Definition.Result.Ok;
            }
            else
            {
                serialTwo = null;
                Logger.AddLog("Get second serial error hresult : " + hresult.ToString("X"), Solmevel.LoggingLevel.Error);
                return Minolin.Client.Definition.Result.WrongSerialNoOne;
            }
        }

        /// <summary>
        /// All six asynchronous Begin/End members throw, so clients must call the synchronous
        /// operations.
        /// </summary>
        IAsyncResult IMinolinActivationService.BeginCreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IMinolinActivationService.BeginGetActivationCode(string serial, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        IAsyncResult IMinolinActivationService.BeginGetSerialNoTwo(string serialOne, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        Result IMinolinActivationService.EndCreateRegistry(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        Result IMinolinActivationService.EndGetActivationCode(out string code, IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        Result IMinolinActivationService.EndGetSerialNoTwo(out string serialTwo, IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
