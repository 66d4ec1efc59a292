/*
 * Holds device settings as a set of optional values. Every numeric setting is an int?, text
 * settings are strings and network addresses are IPWelnebex objects, so any one of them can be
 * left unset.
 */
namespace Minolin.Sdk.Welnebex
{
    public class SettingInfo
    {
        /// <summary>
        /// Because these properties are nullable, null stays distinct from 0, and reading .Value on
        /// an unset property throws InvalidOperationException.
        /// </summary>
        public int? DeviceID { get; set; }
        public int? Language { get; set; }
        public int? Managers { get; set; }
        public int? VerifyMode { get; set; }
        public int? Volume { get; set; }
        public int? DateFormat { get; set; }
        public int? TimeFormat { get; set; }
        public int? ShowAvatar { get; set; }
        public int? UseqrCode { get; set; }
        public int? ScreenSaver { get; set; }
        public int? ShowResultTime { get; set; }
        public int? SleepTime { get; set; }
        public int? WakeUpType { get; set; }
        public int? FillLight { get; set; }
        public int? StrangerPhoto { get; set; }
        public int? StrangerLock { get; set; }
        public int? GlogWarn { get; set; }
        public int? SlogWarn { get; set; }
        public int? ReverifyTime { get; set; }
        public int? LogPhoto { get; set; }
        public int? TTSVoice { get; set; }

        public int? MultiFaces { get; set; }

        public int? DisableMenu { get; set; }
        public int? DefaultShift { get; set; }
        public int? SaturDayAtten { get; set; }
        public int? AunDayAtten { get; set; }

        public int? AllowLateTime { get; set; }
        public int? AllowEarlyTime { get; set; }
        public int? AutoSign { get; set; }
        public string ExcelPassword { get; set; }
        public int? QuestionNaire { get; set; }
        public int? BellCount { get; set; }
        public int? BellOutPut { get; set; }
        public int? ExposureValue { get; set; }
        public int? LiveThreshold { get; set; }
        public int? MaskThreshold { get; set; }
        public int? LiveDetect { get; set; }
        public int? FaceThreshold { get; set; }
        public int? Distance { get; set; }
        public int? FingerThreshold { get; set; }
        public int? FpPerUser { get; set; }
        public int? UserCom { get; set; }
        public int? ComBaudRate { get; set; }
        /// <summary>
        /// Each address field can be built from dotted text, a packed 32-bit value or four octets,
        /// and reads back through ToString or IPAddress. A null reference means that address is not
        /// set.
        /// </summary>
        public IPWelnebex NetIpAddress { get; set; }
        public IPWelnebex NetMask { get; set; }
        public IPWelnebex NetGateway { get; set; }
        public int? NetDHCP { get; set; }
        public int? ComPassword { get; set; }
        public int? NetPort { get; set; }
        /// <summary>
        /// The wireless block repeats the wired DHCP, address, mask and gateway fields under Wlan
        /// names, and adds the network SSID and password as strings.
        /// </summary>
        public int? UseWlan { get; set; }
        public int? WlanDHCP { get; set; }
        public IPWelnebex WlanIpAddress { get; set; }
        public IPWelnebex WlanMask { get; set; }
        public IPWelnebex WlanGateway { get; set; }
        /// <summary>
        /// WlanSSID, WlanPassword and gprsapn are the only free-text fields in the network group,
        /// and here an empty string and null are different values.
        /// </summary>
        public string WlanSSID { get; set; }
        public string WlanPassword { get; set; }
        public string gprsapn { get; set; }
        /// <summary>
        /// ServerIp and DNSIp use the same IPWelnebex type, while DomainName and DNSName hold plain
        /// text.
        /// </summary>
        public IPWelnebex ServerIp { get; set; }
        public int? ServerPort { get; set; }
        public int? GPSDuration { get; set; }
        public int? ServerTimeOut { get; set; }
        public int? ServerAddUser { get; set; }
        public int? UseBS { get; set; }
        public string DomainName { get; set; }
        public int? UseDomainName { get; set; }
        public IPWelnebex DNSIp { get; set; }
        public string DNSName { get; set; }
        public int? ServerVerify { get; set; }
        /// <summary>
        /// The door, Wiegand and temperature settings below are all int?, so each one stays unset
        /// until it is assigned.
        /// </summary>
        public int? DoorOpenTime { get; set; }
        public int? DoorAensor { get; set; }
        public int? DoorAlarmTime { get; set; }
        public int? DoorFireAlarm { get; set; }
        public int? DoorInterLock { get; set; }
        public int? DoorMutiOpen { get; set; }
        public int? DoorTryCount { get; set; }
        public int? DoorTamper { get; set; }
        public int? DoorAntipassback { get; set; }
        public int? DoorMultiusers { get; set; }
        /// <summary>
        /// This class applies no range check to these codes, so any int can be stored, including a
        /// negative one.
        /// </summary>
        public int? WiegandMode { get; set; }
        public int? WiegandBit { get; set; }
        public int? WiegandInput { get; set; }
        public int? WearMask { get; set; }
        public int? TempTest { get; set; }
        public int? TempStranger { get; set; }
        public int? TempCalibrate { get; set; }
        public int? TempPositive { get; set; }
        public int? TempAlarm { get; set; }
        public int? TempFahren { get; set; }
        public int? TempVoice { get; set; }
    }


}
