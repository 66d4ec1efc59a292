using System;
using System.IO;
using System.Linq;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.ZK
{
    #region UFace302
    [global::Solmevel.PlugInManagement.PlugIn("UFace302")]
    [global::Minolin.DeviceConsole.Service.PlugIn.PluginID("e7uQI0bcv6ccESwzdAk3aGrU7IGd74uzGyqKZLvWHfCXmXfBLQV+5jUxTbjC2hIbyKJ+gaUlchq85YdLuyqRq7rZ2qM0QYsR6d2xUo6Jdn5CpSuO3lo3VjTI4seDmKzN9Rfclp9bfdQ=")]
    [global::Minolin.DeviceConsole.Service.PlugIn.Category(DeviceType.BiometricFace, "ZK Compatible Vx7.0", DeviceIdentificationType.PassportCardFace)]
    [global::Minolin.DeviceConsole.Service.PlugIn.Category(DeviceType.BiometricFinger, "ZK Compatible Vx10.0", DeviceIdentificationType.FingerPrint)]
    public class UFace302 : global::Minolin.DeviceConsole.PlugIn.ZK.BaseDevice
    {
        protected override IdentificationInfo GetFingers(zkemkeeper.CZKEM zk, Int64 userID, out Result result)
        {
            Int32 fingerDataValidity = 0;
            string fingerData = string.Empty;
            bool existing = false;
            IdentificationInfo fingerTemplate = null;

            SendMessage("GetFingers start", MessageType.Debug);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(memoryStream);

                for (int fingerIndex = 0; fingerIndex < 10; fingerIndex++)
                {
                    SendMessage(string.Format("GetFingers fingerIdex:{0} GetUserTmpExStr", fingerIndex), MessageType.Debug);

                    Int32 fingreFlag;

                    if (zk.GetUserTmpExStr(0 /*machineID*/, userID.ToString(), fingerIndex, out fingreFlag, out fingerData, out fingerDataValidity))
                    {
                        SendMessage("GetFingers GetUserTmpExStr true", MessageType.Debug);

                        if ((fingerDataValidity != 0) && (!string.IsNullOrEmpty(fingerData)))
                        {
                            byte[] tempu = Convert.FromBase64String(fingerData);
                            writer.Write(tempu.Length);
                            writer.Write(tempu);
                            existing = true;
                        }
                    }
                    else
                    {
                        SendMessage("GetFingers GetUserTmpExStr false", MessageType.Debug);

                        Int32 errorCode = 0;
                        zk.GetLastError(ref errorCode);
                        if (errorCode != 0 && errorCode != 1 && errorCode != -4993 && errorCode != -2)
                        {
                            SendMessage("Step 8: " + errorCode.ToString(), MessageType.Error);
                            result = Result.Faild;
                            return null;
                        }
                    }
                }
                result = Result.Success;
                if (existing)
                {
                    fingerTemplate = new IdentificationInfo();
                    fingerTemplate.IdentificationType = DeviceIdentificationType.FingerPrint;
                    fingerTemplate.IdentificationData = memoryStream.ToArray();
                }
            }
            SendMessage("GetFingers end", MessageType.Debug);
            return fingerTemplate;
        }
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
                if (errorCode != 0 && errorCode != 1 && errorCode != -4993 && errorCode != -2)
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
