/*
 * Implements the activation service contract locally: native checks for serials, registry records
 * for activated products, and the remote client for activation codes. CreateRegistry writes the
 * record that ActivationHelper later finds and decodes. Only the synchronous methods work; every
 * Begin and End method throws NotSupportedException.
 */
using Solmevel.ServiceModel;
using Microsoft.Win32;
using Minolin.Client.Definition;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Minolin.Activation.Helper
{
    public class MinolinActivationService : IMinolinActivationService
    {
        /// <summary>
        /// One client per service object, used for every GetActivationCode call.
        /// </summary>
        private MinolinActivationClient prvClient = new MinolinActivationClient();
        [DllImport("SystemClient.dll")]
        private static extern uint CheckSerial([In, MarshalAs(UnmanagedType.LPStr)] string code, byte length);
        [DllImport("SystemClient.dll")]
        private static extern uint GetSNo2([In, MarshalAs(UnmanagedType.LPStr)] string code, StringBuilder serial);

        /// <summary>
        /// Validates serial three with the native check and abilitiesLength; on success it creates
        /// or opens the subkey named by serial one and stores the application directory as Path and
        /// serial three as Serial, the value GetAbilitiesLimitations later decodes. A rejected
        /// serial gives InvalidSerial; any exception, such as lacking write access to the local
        /// machine hive, gives InternalError.
        /// </summary>
        public Result CreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength)
        {
            try
            {
                var _Result = CheckSerial(serialNoThree, abilitiesLength);
                if (_Result == 0)
                {
                    using (var _Minolin = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Calvitro"))
                    {
                        using (var _Serial = _Minolin.CreateSubKey(serialNoOne))
                        {
                            _Serial.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
                            _Serial.SetValue("Serial", serialNoThree);
                        }
                    }
                    return Result.Succeed;
                }
                return Result.InvalidSerial;
            }
            catch { return Result.InternalError; }
        }
        public IAsyncResult BeginCreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }
        public Result EndCreateRegistry(IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public Result GetActivationCode(string serial, out string code)
        {
            return prvClient.GetActivationCode(serial, out code);
        }
        public IAsyncResult BeginGetActivationCode(string serial, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }
        public Result EndGetActivationCode(out string code, IAsyncResult result)
        {
            throw new NotSupportedException();
        }


        public Result GetSerialNoTwo(string serialOne, out string serialTwo)
        {
            // The native call writes into a buffer of capacity 21; its text is read only on a zero
            // return, and otherwise serialTwo is null.
            var _Result = new StringBuilder(21);
            var _Value = GetSNo2(serialOne, _Result);
            if (_Value == 0)
            {
                serialTwo = _Result.ToString();
                return Result.Succeed;
            }
            serialTwo = null;
            return Result.InvalidSerial;
        }
        public IAsyncResult BeginGetSerialNoTwo(string serialOne, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }
        public Result EndGetSerialNoTwo(out string serialTwo, IAsyncResult result)
        {
            throw new NotSupportedException();
        }
    }
}
