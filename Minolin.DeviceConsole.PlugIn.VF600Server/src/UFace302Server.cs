/*
 * Plug-in for a device type registered in both a fingerprint and a face category, built on
 * ZKServer. It maps identification codes 0 to 3 to IdentificationMode. Through the CZKEM object it
 * reads a user's fingerprint templates into one packed array and a user's face template as raw
 * bytes. Both readers treat codes 1, 0 and -4993 from GetLastError as no data rather than as
 * failure. Bulk template reading and batch updates are no-ops that report success.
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
    [PlugIn("UFace302Server")]
    [PluginID("ArJr4uu8gGHCINAPzLS34X0gbeUTCPwIi12vtFImMN4Q0hydeyhYz9GYXGkJV+3sSzXFFbK6ZCLcWZO/qNOYF/Ey9j+GhE8hK4lh0PCM3j3fGiUbARAfqGfGLgNLTxE62QUGTk+J1yrgwH7CEfNXamH9pVUC/EO9")]
    [Category(8, "ZK Compatible Vx10.0", DeviceIdentificationType.Fingerprint)]
    [Category(5, "ZK Compatible Vx7.0", DeviceIdentificationType.Face)]
    public class UFace302Server : ZKServer
    {
        protected override string DeviceType
        {
            get
            {
                return "UFace302Server";
            }
        }

        /// <summary>
        /// Adds code 3 for FpAndCard; for example, 2 gives CardOrFp and 7 falls back to Normal.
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
        /// Returns null with Failed on an error it does not tolerate and null with Sucess when
        /// nothing was stored. Otherwise it returns a Fingerprint IdentificationInfo whose data is
        /// the packed stream.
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
                // Entries are a 4-byte length followed by the bytes, so a reader can walk them
                // without separators; two templates of 500 and 520 bytes give 1028 bytes.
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
                        // A successful call with zero length or an empty string is skipped, so it
                        // neither writes an entry nor sets hasFP.
                        if (tmpLength != 0 && !string.IsNullOrEmpty(fPTmpReaded))
                        {
                            byte[] tmpBinary = Convert.FromBase64String(fPTmpReaded);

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
                        // -4993 is accepted alongside 1 and 0, so that code moves on to the next
                        // index instead of failing.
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
        /// Reads one face template. Returns null with Failed on an error it does not tolerate, null
        /// with Sucess when there is none, or otherwise a Face IdentificationInfo with the decoded
        /// bytes.
        /// </summary>
        protected override IdentificationInfo GetFaces(CZKEM zk, long userID, out Result result)
        {
            IdentificationInfo faceTmpInfo = null;
            // A local copy of BufferLenght is passed by ref, so whatever the SDK writes back does
            // not change the shared value.
            int bufferLenght = BufferLenght;
            SendMessage("GetFaces start", MessageType.Trace);
            string faceStr = string.Empty;
            byte[] faceTmpReaded = null;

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

            // Also reached after a tolerated error, in which case faceTmpReaded stays null.
            SendMessage("GetFaces GetUserFace true", MessageType.Trace);

            result = Result.Sucess;

            // An empty decoded array is treated the same as no face.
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
        /// Does nothing, so the base bulk read is not run through this call.
        /// </summary>
        protected override void ReadAllFingerTemplate()
        {
        }

        /// <summary>
        /// Reports Sucess without touching the device, so callers that wrap writes with
        /// StartBatchUpdate and EndBatchUpdate cannot fail here.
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
