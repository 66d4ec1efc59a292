/*
 * Parses a command-result report: the stream is read as ASCII text made of key=value pieces joined
 * by '&', and keys are matched case-insensitively. For example "ID=17&Return=0&CMD=CHECK" gives
 * UniqueID 17, ReturnValue 0 and AdditionalData "CHECK".
 */
using System;
using System.IO;
using System.Text;
namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public class CommandResultEventArgs : EventArgs
    {
        public CommandResultEventArgs(String serialNumber, Stream rawData)
        {
            SerialNumber = serialNumber;

            StreamReader str = new StreamReader(rawData, Encoding.ASCII);
            String content = str.ReadToEnd();
            String[] fields = content.Split('&');
            foreach (String data in fields)
            {
                int x = data.IndexOf('=');
                // Pieces without '=' are skipped; only the first '=' splits, so a value keeps any
                // later '=' signs.
                if (x == -1) continue;

                String key = data.Substring(0, x);
                String value = data.Substring(x + 1);

                if (key.ToLower() == "id")
                {
                    // A non-numeric or negative ID makes uint.Parse throw, which fails the
                    // constructor; a key that never appears leaves its property at 0 or null.
                    UniqueID = uint.Parse(value);
                }
                else if (key.ToLower() == "return")
                {
                    ReturnValue = int.Parse(value);
                }
                else if (key.ToLower() == "cmd")
                {
                    AdditionalData = value;
                }
            }
        }

        public string SerialNumber
        {
            get;
            private set;
        }

        public uint UniqueID
        {
            get;
            private set;
        }

        public Int32 ReturnValue
        {
            get;
            private set;
        }

        public string AdditionalData
        {
            get;
            private set;
        }
    }

}
