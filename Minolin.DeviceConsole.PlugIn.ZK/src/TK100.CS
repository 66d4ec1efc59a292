using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.IO;
using System.Linq;

namespace Minolin.DeviceConsole.PlugIn.ZK
{
    #region TK100
    [global::Solmevel.PlugInManagement.PlugIn("TK100")]
    [global::Minolin.DeviceConsole.Service.PlugIn.PluginID("e7uQI0bcv6ccESwzdAk3aGrU7IGd74uzaigTGg7JhtT6nq6iq7bM9P9MQtaXBAd28iW/rf1ene+rV2n3ymkCl0LghUOKGpHsKQ8zZOW/GMU0yOLHg5iszfUX3JafW33U")]
    [global::Minolin.DeviceConsole.Service.PlugIn.Category(DeviceType.BiometricFinger, "ZK Compatible Vx10.0", DeviceIdentificationType.FingerPrint)]
    public class TK100 : global::Minolin.DeviceConsole.PlugIn.ZK.BaseDevice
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

                        byte[] tempu = Convert.FromBase64String(fingerData);
                        writer.Write(tempu.Length);
                        writer.Write(tempu);
                        existing = true;
                    }
                    else
                    {
                        SendMessage("GetFingers GetUserTmpExStr false", MessageType.Debug);

                        Int32 errorCode = 0;
                        zk.GetLastError(ref errorCode);
                        if (errorCode != 0 && errorCode != 1 && errorCode != -2)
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
    #endregion
}
