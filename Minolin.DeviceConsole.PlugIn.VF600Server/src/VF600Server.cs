/*
 * Face-only plug-in built on ZKServer that reads a user's face template through the CZKEM object
 * and decodes it from Base64. Identification mapping and finger reading are left to ZKServer. The
 * bulk template read and the batch overrides are no-ops that report success.
 */
using Solmevel.PlugInManagement;
using zkemkeeper;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Data.SqlClient;

namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    [PlugIn("VF600Server")]
    [PluginID("71Y7lrfqYBA5NeYqgFRao4ADqq56Xgh9IatY6HwheA/kFWFhRhzWIqHpcDwREgWFC78nX5J8r9lkco0tJ4dmwF9ml6wzvhtPqEBGnoYU/dg/egZHgY4Jhjms8cfA9zxbTqEH7Df8+9bsXwRIGqfy7A==")]
    [Category(5, "ZK Compatible Vx7.0", DeviceIdentificationType.Face)]
    public class VF600Server : ZKServer
    {
        protected override string DeviceType
        {
            get
            {
                return "VF600Server";
            }
        }

        /// <summary>
        /// Unlike the other face readers, only GetLastError codes 0 and 1 are tolerated; any other
        /// code, -4993 included, returns null with Failed.
        /// </summary>
        protected override IdentificationInfo GetFaces(CZKEM zk, long userID, out Result result)
        {
            IdentificationInfo faceTmpInfo = null;
            // The SDK can rewrite the length it is given by ref, so a local copy keeps
            // BufferLenght unchanged.
            int bufferLenght = BufferLenght;
            SendMessage("GetFaces start", MessageType.Trace);
            string faceStr = string.Empty;
            byte[] faceTmpReaded = null;

            if (!zk.GetUserFaceStr(0, userID.ToString(), 50, ref faceStr, ref bufferLenght))
            {
                SendMessage("GetFaces GetUserFace false", MessageType.Trace);

                int errorCode = 0;
                zk.GetLastError(ref errorCode);

                if (errorCode != (int)ErrorCode.NoDataAvailable && errorCode != (int)ErrorCode.Sucesss)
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

            result = Result.Sucess;

            // No face, or an empty decode, gives null with Sucess.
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

        protected override void ReadAllFingerTemplate()
        {
        }

        /// <summary>
        /// Returns Sucess without a device call, as does EndBatchUpdate.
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
