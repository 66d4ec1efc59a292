/*
 * Plug-in for another device type with a fingerprint and a face category, built on ZKServer; its
 * reading code matches the other face-capable server. Identification codes 0 to 3 become
 * IdentificationMode values. Fingerprint templates for indexes 0 to 9 are packed into one array,
 * and the face template is decoded from Base64. After a failed read, GetLastError codes 1, 0 and
 * -4993 are taken as absence of data. The bulk read and batch overrides do no device work and
 * always return Sucess.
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
    [PlugIn("UFaceServer")]
    [PluginID("OEMOg6mVw0ETb8dk4f/WHcS4O8SYXtAwQv+L4pavc5q/ICW9BZXYg9Yw/nJQspyY5wq+Ix8hhUvsqPdCWrFqUHp0xMrsjmHWa1Z6Esd4Vco615OHC3k2YokO4wVyXae0Ojsk3k3SpNYCGrRJgEbgZg==")]
    [Category(8, "ZK Compatible Vx10.0", DeviceIdentificationType.Fingerprint)]
    [Category(5, "ZK Compatible Vx7.0", DeviceIdentificationType.Face)]
    public class UFaceServer : ZKServer
    {
        protected override string DeviceType
        {
            get
            {
                return "UFaceServer";
            }
        }

        /// <summary>
        /// 0, 1, 2 and 3 map to FpOnly, CardOnly, CardOrFp and FpAndCard; anything else, such as
        /// -1, maps to Normal.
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
                case 3:
                    return IdentificationMode.FpAndCard;
                default:
                    return IdentificationMode.Normal;
            }
        }

        /// <summary>
        /// The out result is set on every return path: Failed on the first error it does not
        /// tolerate, Sucess otherwise. Null is returned when no template was kept.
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
                BinaryWriter bw = new BinaryWriter(ws);

                // Indexes run 0 to 9 and each is queried separately, so one missing template does
                // not stop the rest.
                for (int fingerIdex = 0; fingerIdex < 10; fingerIdex++)
                {
                    SendMessage(string.Format("GetFingers fingerIdex:{0} GetUserTmpExStr",
                    fingerIdex), MessageType.Trace);

                    int flag;

                    if (zk.GetUserTmpExStr(0, userID.ToString(), fingerIdex,
                        out flag, out fPTmpReaded, out tmpLength))
                    {
                        SendMessage("GetFingers GetUserTmpExStr true", MessageType.Trace);
                        // Zero length or an empty string after a true return is ignored rather
                        // than decoded.
                        if (tmpLength != 0 && !string.IsNullOrEmpty(fPTmpReaded))
                        {
                            byte[] tmpBinary = Convert.FromBase64String(fPTmpReaded);

                            // The length prefix comes first: BinaryWriter writes the int as 4
                            // bytes, then the template bytes follow.
                            bw.Write(tmpBinary.Length);
                            bw.Write(tmpBinary);

                            hasFP = true;
                        }
                    }
                    else
                    {
                        SendMessage("GetFingers GetUserTmpExStr false", MessageType.Trace);
                        int error = 0;
                        zk.GetLastError(ref error);
                        // Any code other than 1, 0 or -4993 ends the read at once and drops what
                        // was already written.
                        if (error != (int)ErrorCode.Sucesss &&
                            error != (int)ErrorCode.NoDataAvailable &&
                            error != -4993)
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
                    fingerInfo.IdentificationData = ws.ToArray();
                }
            }

            SendMessage("GetFingers end", MessageType.Trace);
            return fingerInfo;
        }

        /// <summary>
        /// Uses a per-call copy of BufferLenght and decodes the face string on success. It reports
        /// Failed only for codes outside 1, 0 and -4993.
        /// </summary>
        protected override IdentificationInfo GetFaces(CZKEM zk, long userID, out Result result)
        {
            IdentificationInfo faceTmpInfo = null;
            int bufferLenght = BufferLenght;
            SendMessage("GetFaces start", MessageType.Trace);
            string faceStr = string.Empty;
            byte[] faceTmpReaded = null;

            // The user ID is sent as its decimal string, as in GetFingers.
            if (!zk.GetUserFaceStr(0, userID.ToString(), 50, ref faceStr, ref bufferLenght))
            {
                SendMessage("GetFaces GetUserFace false", MessageType.Trace);

                int errorCode = 0;
                zk.GetLastError(ref errorCode);

                if (errorCode != (int)ErrorCode.Sucesss &&
                    errorCode != (int)ErrorCode.NoDataAvailable &&
                    errorCode != -4993)
                {
                    SendMessage("Step 4: " + errorCode, MessageType.Warning);
                    result = Result.Failed;
                    return null;
                }
            }
            else
            {
                faceTmpReaded = Convert.FromBase64String(faceStr);
            }

            SendMessage("GetFaces GetUserFace true", MessageType.Trace);

            // Sucess is set whether a face was read or the error was tolerated.
            result = Result.Sucess;

            if (faceTmpReaded != null && faceTmpReaded.Length > 0)
            {
                faceTmpInfo = new IdentificationInfo()
                {
                    IdentificationType = DeviceIdentificationType.Face,
                    IdentificationData = faceTmpReaded
                };
            }

            SendMessage("GetFaces end", MessageType.Trace);
            return faceTmpInfo;
        }

        /// <summary>
        /// Leaves the bulk template read empty, so no base work runs through this call.
        /// </summary>
        protected override void ReadAllFingerTemplate()
        {
        }

        /// <summary>
        /// The start and end of a batch both return Sucess at once, with no device call.
        /// </summary>
        protected override Result StartBatchUpdate()
        {
            return Result.Sucess;
        }

        protected override Result EndBatchUpdate()
        {
            return Result.Sucess;
        }
    }
}
