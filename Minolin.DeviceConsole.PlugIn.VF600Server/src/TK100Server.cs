/*
 * Plug-in for one fingerprint device type, built on ZKServer. It turns the device's identification
 * code into an IdentificationMode. It also reads a user's fingerprint templates through the CZKEM
 * object into one packed byte array. Template reading and batch updates keep the ZKServer
 * behaviour through overrides that only call base.
 */
using Solmevel.PlugInManagement;
using zkemkeeper;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.IO;
using System.Data.SqlClient;
using System.Linq;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    [PlugIn("TK100Server")]
    [PluginID("OEMOg6mVw0ETb8dk4f/WHcS4O8SYXtAwQv+L4pavc5pAdNZsgq/RIYLSDZmHN3NO5wq+Ix8hhUvsqPdCWrFqUHp0xMrsjmHWa1Z6Esd4Vco615OHC3k2YokO4wVyXae0Ojsk3k3SpNYCGrRJgEbgZg==")]
    [Category(8, "ZK Compatible Vx10.0", DeviceIdentificationType.Fingerprint)]
    public class TK100Server : ZKServer
    {
        protected override string DeviceType
        {
            get
            {
                return "TK100Server";
            }
        }

        /// <summary>
        /// Codes 0, 1 and 2 give FpOnly, CardOnly and CardOrFp; any other value, 3 included, gives
        /// Normal.
        /// </summary>
        protected override IdentificationMode ConvertIdentificationType(int identificationType)
        {
            switch (identificationType)
            {
                // only fp
                case 0:
                    return IdentificationMode.FpOnly;
                // only card
                case 1:
                    return IdentificationMode.CardOnly;
                // card or fp
                case 2:
                    return IdentificationMode.CardOrFp;
                default:
                    return IdentificationMode.Normal;
            }
        }

        /// <summary>
        /// Asks for templates at indexes 0 to 9. Returns null with Failed on the first unexpected
        /// error, null with Sucess when no template was found, or otherwise a Fingerprint
        /// IdentificationInfo holding the stream.
        /// </summary>
        protected override IdentificationInfo GetFingers(CZKEM zk, long userID, out Result result)
        {
            int tmpLength = 0;
            string fPTmpReaded = string.Empty;
            bool hasFP = false;
            IdentificationInfo fingerInfo = null;
            SendMessage("GetFingers start", MessageType.Trace);

            using (MemoryStream ws = new MemoryStream())
            {
                // Each entry goes in as a 4-byte little-endian length followed by the template
                // bytes; a 600-byte template adds 604 bytes.
                BinaryWriter bw = new BinaryWriter(ws);

                for (int fingerIdex = 0; fingerIdex < 10; fingerIdex++)
                {
                    SendMessage(string.Format("GetFingers fingerIdex:{0} GetUserTmpExStr",
                    fingerIdex), MessageType.Trace);

                    int flag;

                    if (zk.GetUserTmpExStr(0, userID.ToString(), fingerIdex,
                        out flag, out fPTmpReaded, out tmpLength))
                    {
                        SendMessage("GetFingers GetUserTmpExStr true", MessageType.Trace);
                        // The returned text is Base64 and is decoded before writing; any
                        // successful read sets hasFP.
                        byte[] tmpBinary = Convert.FromBase64String(fPTmpReaded);

                        bw.Write(tmpBinary.Length);
                        bw.Write(tmpBinary);

                        hasFP = true;
                    }
                    else
                    {
                        SendMessage("GetFingers GetUserTmpExStr false", MessageType.Trace);
                        int error = 0;
                        zk.GetLastError(ref error);
                        // Codes 1 and 0 count as no template at this index and the loop goes on;
                        // any other code abandons the whole read.
                        if (error != (int)ErrorCode.Sucesss && error != (int)ErrorCode.NoDataAvailable)
                        {
                            SendMessage("Step 8: " + error, MessageType.Warning);
                            result = Result.Failed;
                            return null;
                        }
                    }
                }

                result = Result.Sucess;

                if (hasFP)
                {
                    fingerInfo = new IdentificationInfo();
                    fingerInfo.IdentificationType = DeviceIdentificationType.Fingerprint;
                    // ToArray is taken inside the using block, before the stream is disposed.
                    fingerInfo.IdentificationData = ws.ToArray();
                }
            }

            SendMessage("GetFingers end", MessageType.Trace);
            return fingerInfo;
        }

        protected override void ReadAllFingerTemplate()
        {
            base.ReadAllFingerTemplate();
        }

        protected override Result StartBatchUpdate()
        {
            return base.StartBatchUpdate();
        }

        protected override Result EndBatchUpdate()
        {
            return base.EndBatchUpdate();
        }
    }
}
