using System;
using System.Linq;
using System.Text;

namespace VelteVia
{
    /// <summary>
    /// A user as the terminal stores it and as a server-mode answer describes it. On the wire:
    /// PersonnelID, RFID and FPID as 8 bytes big-endian each, the authentication mode, a byte of
    /// flags (admin, inactive, then the six special options), a byte of relays (1, 2, static 1,
    /// static 2, internal, dynamic), the password length and bytes, then the name.
    /// </summary>
    public class clsUserInfo
    {
        public long PersonnelID;
        public string Name;
        public bool IsAdmin;
        public bool InActive;
        public CUDP.AuthenticationMode AuthenticationMode;
        public long RFID = -1;
        public string sRFID;
        public long FPID;
        public byte[] Password = new byte[0];
        public bool SpecialOpIsActive, SpecialOpIn, SpecialOpOut, SpecialOpLateService, SpecialOpMission, SpecialOpLeave;
        public bool Relay1, Relay2, StaticRelay1, StaticRelay2, InternalRelay, DynamicRelay;

        private static byte Bits(params bool[] bits) => (byte)bits.Select((b, i) => b ? 1 << i : 0).Sum();
        private static byte[] Long(long value) => Enumerable.Range(0, 8).Select(i => (byte)((ulong)value >> (56 - 8 * i))).ToArray();
        private static long Long(byte[] data, int index) => data.Skip(index).Take(8).Aggregate(0L, (n, b) => n * 256 + b);

        internal byte[] GetBytes(Encoding encoding)
        {
            return Long(PersonnelID).Concat(Long(RFID)).Concat(Long(FPID))
                .Concat(new[] { (byte)AuthenticationMode,
                    Bits(IsAdmin, InActive, SpecialOpIsActive, SpecialOpIn, SpecialOpOut, SpecialOpLateService, SpecialOpMission, SpecialOpLeave),
                    Bits(Relay1, Relay2, StaticRelay1, StaticRelay2, InternalRelay, DynamicRelay),
                    (byte)Password.Length })
                .Concat(Password).Concat(encoding.GetBytes(Name ?? "")).ToArray();
        }

        internal void SetFromBytes(byte[] data, Encoding encoding)
        {
            PersonnelID = Long(data, 0);
            RFID = Long(data, 8);
            FPID = Long(data, 16);
            AuthenticationMode = (CUDP.AuthenticationMode)data[24];
            bool Bit(int index, int bit) => (data[index] & (1 << bit)) != 0;
            IsAdmin = Bit(25, 0); InActive = Bit(25, 1); SpecialOpIsActive = Bit(25, 2); SpecialOpIn = Bit(25, 3);
            SpecialOpOut = Bit(25, 4); SpecialOpLateService = Bit(25, 5); SpecialOpMission = Bit(25, 6); SpecialOpLeave = Bit(25, 7);
            Relay1 = Bit(26, 0); Relay2 = Bit(26, 1); StaticRelay1 = Bit(26, 2); StaticRelay2 = Bit(26, 3); InternalRelay = Bit(26, 4); DynamicRelay = Bit(26, 5);
            Password = data.Skip(28).Take(data[27]).ToArray();
            Name = encoding.GetString(data, 28 + data[27], data.Length - 28 - data[27]);
        }
    }

    /// <summary>
    /// A message shown to every user; sent as active, repeat, show on hour change, speed and the
    /// seconds between shows (two bytes big-endian), then the text.
    /// </summary>
    public class clsGroupMessage
    {
        public bool IsActive;
        public string Message;
        public byte Repeat;
        public bool ShowOnHourChange;
        public byte Speed;
        public int TimeIntervalBetweenShowsInSeconds;

        internal byte[] GetBytes(Encoding encoding)
            => new[] { (byte)(IsActive ? 1 : 0), Repeat, (byte)(ShowOnHourChange ? 1 : 0), Speed,
                (byte)(TimeIntervalBetweenShowsInSeconds / 256), (byte)(TimeIntervalBetweenShowsInSeconds % 256) }
                .Concat(encoding.GetBytes(Message ?? "")).ToArray();
    }

    /// <summary>
    /// Where and how the terminal reads a Mifare card; the value of the MifareCard settings.
    /// Layout: capacity, auth type, sector, block, key type, data start, data length, format and
    /// the 6-byte key written in KeyValue as hex.
    /// </summary>
    public class clsMifareLayout
    {
        public CUDP.MifareCapacity Capacity { get; set; }
        public CUDP.MifareAuthType AuthType { get; set; }
        public byte Sector { get; set; }
        public byte Block { get; set; }
        public CUDP.MifareKeyType KeyType { get; set; }
        public byte DataStartIndex { get; set; }
        public byte DataLength { get; set; }
        public CUDP.MifareFormat Format { get; set; }
        public string KeyValue { get; set; } = "FFFFFFFFFFFF";

        public byte[] GetByteArray()
        {
            var key = Enumerable.Range(0, 6).Select(i => Convert.ToByte(KeyValue.PadRight(12, '0').Substring(i * 2, 2), 16));
            return new[] { (byte)Capacity, (byte)AuthType, Sector, Block, (byte)KeyType, DataStartIndex, DataLength, (byte)Format }.Concat(key).ToArray();
        }

        /// <summary>
        /// Reads a layout; missing bytes, as in the one-byte value of a failed read, read as 0.
        /// </summary>
        public void SetFromByteArray(byte[] data)
        {
            byte At(int index) => index < data.Length ? data[index] : (byte)0;
            Capacity = (CUDP.MifareCapacity)At(0);
            AuthType = (CUDP.MifareAuthType)At(1);
            Sector = At(2);
            Block = At(3);
            KeyType = (CUDP.MifareKeyType)At(4);
            DataStartIndex = At(5);
            DataLength = At(6);
            Format = (CUDP.MifareFormat)At(7);
            KeyValue = string.Concat(Enumerable.Range(8, 6).Select(n => At(n).ToString("X2")));
        }
    }
}
