using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System;

namespace Minolin.DeviceConsole.PlugIn.ZK
{
    #region VF600
    [global::Solmevel.PlugInManagement.PlugIn("VF600")]
    [global::Minolin.DeviceConsole.Service.PlugIn.PluginID("e7uQI0bcv6ccESwzdAk3aGrU7IGd74uzhz351HWXZjgQytrosXmwTP9MQtaXBAd28iW/rf1ene+rV2n3ymkCl0LghUOKGpHsKQ8zZOW/GMU0yOLHg5iszfUX3JafW33U")]
    [global::Minolin.DeviceConsole.Service.PlugIn.Category(DeviceType.BiometricFace, "ZK Compatible Vx7.0", DeviceIdentificationType.PassportCardFace)]
    public class VF600 : global::Minolin.DeviceConsole.PlugIn.ZK.BaseDevice
    {
        protected override IdentificationInfo GetFaces(zkemkeeper.CZKEM zk, Int64 userID, out Result result)
        {
            IdentificationInfo faceTemplate = null;
            int length = BufferLenght;

            SendMessage("GetFaces start", MessageType.Debug);
            string faceTemplateString = string.Empty;
            byte[] faceTemplateBytes = null;

            if (!zk.GetUserFaceStr(0, userID.ToString(), 50, ref faceTemplateString, ref length))
            {
                SendMessage("GetFaces GetUserFace false", MessageType.Debug);

                Int32 errorCode = 0;
                zk.GetLastError(ref errorCode);
                if (errorCode != 0 && errorCode != 1)
                {
                    SendMessage("Step 4: " + errorCode.ToString(), MessageType.Error);
                    result = Result.Faild;
                    return null;
                }
            }
            else
            {
                faceTemplateBytes = Convert.FromBase64String(faceTemplateString);
            }
            SendMessage("GetFaces GetUserFace true", MessageType.Debug);

            result = Result.Success;

            if ((faceTemplateBytes != null) && (faceTemplateBytes.Length > 0))
            {
                faceTemplate = new IdentificationInfo();
                faceTemplate.IdentificationType = DeviceIdentificationType.PassportCardFace;
                faceTemplate.IdentificationData = faceTemplateBytes;
            }
            SendMessage("GetFaces end", MessageType.Debug);
            return faceTemplate;
        }
        protected override void ReadAllFingerTemplate()
        {
        }

        protected override Result StartBatchUpdate()
        {
            return Result.Success;
        }

        protected override Result EndBatchUpdate()
        {
            return Result.Success;
        }
    }
    #endregion
}
