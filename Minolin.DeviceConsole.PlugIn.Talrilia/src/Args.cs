/*
 * Carries one device event's data to handlers of ISDK.OnlineEvent, which uses Args as its event
 * argument type: device address and port, device ID, enroll number, verify and in/out modes, log
 * time, link index and image bytes.
 */
using System;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    public class Args
    {
        /// <summary>
        /// Every property is set here and only here, because the setters are private. Image keeps
        /// the same array reference that was passed in, so later writes to that array show through
        /// this object.
        /// </summary>
        public Args(string DeviceIP, int DevicePort, int DeviceID, int SEnrollNumber, int VerifyMode, int InOutMode, DateTime LogDate, int linkindex, byte[] Image)
        {
            astrDeviceIP = DeviceIP;
            anDevicePort = DevicePort;
            vnDeviceID = DeviceID;
            anSEnrollNumber = SEnrollNumber;
            anVerifyMode = VerifyMode;
            anInOutMode = InOutMode;
            anLogDate = LogDate;
            this.linkindex = linkindex;
            this.Image = Image;
        }

        public string astrDeviceIP { get; private set; }
        public int anDevicePort { get; private set; }
        public int vnDeviceID { get; private set; }
        public int anSEnrollNumber { get; private set; }
        public int anVerifyMode { get; private set; }
        public int anInOutMode { get; private set; }
        public DateTime anLogDate { get; private set; }
        public int linkindex { get; private set; }
        public byte[] Image { get; private set; }
    }

}
