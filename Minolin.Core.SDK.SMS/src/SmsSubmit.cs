/*
 * Models an outgoing SMS-SUBMIT PDU: first-octet flags read through PduType, the destination,
 * coding and validity fields, the message text, and a user data header kept as a dictionary from
 * element id to bytes. Save writes the fields after base.Save in PDU order: reference,
 * destination, protocol id, coding scheme, validity, length, header, text. Load reads them back in
 * the same order, so the two must change together. The validity period and the header are handled
 * only when ValidityPeriodFormat and UserDataHeaderIndicator call for them, and the header's size
 * sets the fill bits that align GSM 7-bit text.
 */
using System;
using System.Linq;

namespace Minolin.Core.SDK.SMS
{
    public class SmsSubmit : SmsBase
    {
        #region Properties
        public static SmsSubmit SmsForSendPersian
        {
            get
            {
                // A new instance is built on every access, so changes to one result don't carry
                // over to the next; only the coding scheme differs from a plain constructor call.
                SmsSubmit result = new SmsSubmit
                {
                    DataCodingScheme = DataCodingScheme.Ucs2,
                };
                return result;
            }
        }
        public SmsSubmit()
        {
            prvUserDataHeader = new System.Collections.Generic.Dictionary<byte, byte[]>();
            DestinationAddress = new PersonAddress();
            // Sets the type bits so a fresh instance is a submit; DestinationAddress is created
            // once here and has no setter.
            Type = SmsType.SubmitOrReport;
        }
        /// <summary>
        /// Get or Set Reject Duplicate Palicy
        /// </summary>
        public bool RejectDuplicate { get => PduType[2]; set => PduType[2] = value; }
        /// <summary>
        /// Get or Set Status Report Request Palicy
        /// </summary>
        public bool StatusReportRequest { get => PduType[5]; set => PduType[5] = value; }
        /// <summary>
        /// Get or Set Validity Period Format
        /// </summary>
        public ValidityPeriodFormat ValidityPeriodFormat
        {
            get
            {
                // Indices 3–4 of the first octet; Save and Load use this value to decide whether a
                // period byte, a timestamp or nothing is present.
                byte result = PduType[3, 4];
                return (ValidityPeriodFormat)result;
            }
            set { PduType[3, 4] = (byte)value; }
        }
        /// <summary>
        /// Get or Set Reply Path Palicy
        /// </summary>
        public bool ReplyPath { get => PduType[7]; set => PduType[7] = value; }
        public byte MessageReference { get; set; }
        public PersonAddress DestinationAddress { get; }
        public DataCodingScheme DataCodingScheme { get; set; }
        /// <summary>
        /// Used by Save only when ValidityPeriodFormat is Relative, and then it must be set; Load
        /// fills it from the period byte.
        /// </summary>
        public TimeSpan? RelativeValidityPeriod { get; set; }
        /// <summary>
        /// Used only for the Absolute format, where a null value makes Save throw
        /// InvalidOperationException.
        /// </summary>
        public DateTime? AbsoluteValidityPeriod { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Concatenated Message Reference Number
        /// </summary>
        public uint? ConcatRefNumber
        {
            get
            {
                #region Validate
                // The value lives in header element 0 as three big-endian bytes; without that
                // element the property is null.
                if (!prvUserDataHeader.TryGetValue(0, out byte[] Data)) return null;
                #endregion

                // Example: bytes 1, 17 and 112 give 112 + 17×256 + 1×65536 = 70000.
                return (uint)(Data[2] + Data[1] * 0x100 + Data[0] * 0x10000);
            }
            set
            {
                if (value.HasValue)
                {
                    if (prvUserDataHeader.ContainsKey(0))
                    {
                        // Splits the value into three bytes, high byte first: 70000 gives
                        // 70000/65536 = 1, and the remainder 4464 splits into 17 and 112. Only
                        // values below 16777216 fit in the three bytes.
                        ushort LessThan65536 = (ushort)(value.Value % 65536);
                        prvUserDataHeader[0][0] = (byte)(value.Value / 65536);
                        prvUserDataHeader[0][1] = (byte)(LessThan65536 / 0x100);
                        prvUserDataHeader[0][2] = (byte)(LessThan65536 % 0x100);
                    }
                    else
                    {
                        byte[] Data = new byte[3];
                        ushort LessThan65536 = (ushort)(value.Value % 65536);
                        Data[0] = (byte)(value.Value / 65536);
                        Data[1] = (byte)(LessThan65536 / 0x100);
                        Data[2] = (byte)(LessThan65536 % 0x100);
                        prvUserDataHeader.Add(0, Data);
                    }
                }
                else
                {
                    if (prvUserDataHeader.ContainsKey(0))
                    {
                        // Setting null removes the element, so Save writes no entry for it.
                        prvUserDataHeader.Remove(0);
                    }
                }
            }
        } 
        #endregion

        #region Methods
        public override void Save(GsmStringWriter dataWriter)
        {
            #region Save MessageReference
            // The base class writes its part first; every following write depends on this order
            // matching Load.
            base.Save(dataWriter);
            dataWriter.WriteByte(MessageReference);
            #endregion

            #region Save DestinationAddress
            DestinationAddress.Save(dataWriter);
            #endregion

            #region Save Protocol Identifier & Data Coding Scheme
            dataWriter.WriteByte((byte)ProtocolIdentifier);
            dataWriter.WriteByte(DataCodingScheme.Value);
            #endregion

            #region Save Validity Period
            // NotPresent and Enhanced write nothing here.
            switch (ValidityPeriodFormat)
            {
                case ValidityPeriodFormat.Relative:
                    dataWriter.WriteByte(Gsm7Utility.ToByteValidityPeriod(RelativeValidityPeriod!.Value));
                    break;
                case ValidityPeriodFormat.Absolute:
                    dataWriter.WriteTiemStamp(AbsoluteValidityPeriod.Value);
                    break;
            }
            #endregion

            #region Save Message Length
            int Length = 0, FillBitsLength = 0, UserDataHeaderIndicatorLength = 0;
            if (UserDataHeaderIndicator && prvUserDataHeader.Count > 0)
            {
                // Each element costs an id byte and a length byte plus its data, so one 3-byte
                // element gives 2 + 3 = 5. Length then adds 1 for the header length byte itself.
                UserDataHeaderIndicatorLength = prvUserDataHeader.Count * 2 + prvUserDataHeader.Sum(n => n.Value.Length);
                Length = UserDataHeaderIndicatorLength + 1;
                // Fill bits pad the header to a septet boundary for 7-bit text: 6 bytes are 48
                // bits, 48 % 7 = 6, so 7 − 6 = 1 fill bit makes 49 bits, or seven septets. A
                // remainder of 0 needs no fill bits.
                FillBitsLength = (Length * 8) % 7;
                if (FillBitsLength > 0)
                {
                    FillBitsLength = 7 - FillBitsLength;
                }
            }
            switch (DataCodingScheme.Encoding)
            {
                case CharSet.Gsm7:
                    Length += Gsm7Utility.GetByteCount(Message, FillBitsLength);
                    // The limit is 160 for GSM 7-bit and 140 for the byte-counted encodings. The
                    // exception is thrown after the earlier fields have already gone to
                    // dataWriter.
                    if (Length > 160) throw new ArgumentOutOfRangeException("length");
                    break;
                case CharSet.Gsm8:
                    Length += System.Text.Encoding.UTF8.GetByteCount(Message);
                    if (Length > 140) throw new ArgumentOutOfRangeException("length");
                    break;
                case CharSet.Ucs2:
                    Length += System.Text.Encoding.BigEndianUnicode.GetByteCount(Message);
                    if (Length > 140) throw new ArgumentOutOfRangeException("length");
                    break;
                default:
                    // For the Reserved encoding Save stops here, after the validity period,
                    // writing no length, header or text.
                    return;
            }
            dataWriter.WriteByte((byte)Length);
            #endregion

            #region Save UserDataHeader
            // Uses the same condition as the length step, so the written length and header agree.
            if (UserDataHeaderIndicator && prvUserDataHeader.Count > 0)
            {
                dataWriter.WriteByte((byte)UserDataHeaderIndicatorLength);
                foreach (var item in prvUserDataHeader)
                {
                    dataWriter
                        .WriteByte(item.Key)
                        .WriteByte((byte)item.Value.Length)
                        .WriteBytes(item.Value, false);
                }
            }
            #endregion

            #region Save Message
            switch (DataCodingScheme.Encoding)
            {
                case CharSet.Gsm7:
                    // The fill bit count from the header step is passed on so the text starts on a
                    // septet boundary.
                    dataWriter.WriteGsm7Encoding(Message, (byte)FillBitsLength);
                    break;
                case CharSet.Gsm8:
                    dataWriter.WriteGsm8Encoding(Message);
                    break;
                case CharSet.Ucs2:
                    dataWriter.WriteUcs2Encoding(Message);
                    break;
            }
            #endregion
        }
        public override void Load(GsmStringReader dataReader)
        {
            #region Load Message Reference
            base.Load(dataReader);
            MessageReference = dataReader.ReadByte();
            #endregion

            #region Load Destination Address
            DestinationAddress.Load(dataReader);
            #endregion

            #region Load Protocol Identifier & Data Coding Scheme
            ProtocolIdentifier = (ProtocolIdentifier)dataReader.ReadByte();
            // The whole coding scheme is replaced with a new one built from the byte just read.
            DataCodingScheme = new DataCodingScheme(dataReader.ReadByte());
            #endregion

            #region Load Validity Period
            // Decided by the validity period bits in PduType as they stand after base.Load.
            switch (ValidityPeriodFormat)
            {
                case ValidityPeriodFormat.Relative:
                    byte rvp = dataReader.ReadByte();
                    // Relative byte ranges: 0–143 count 5-minute steps (143 gives 720 min = 12 h),
                    // 144–167 count half hours above 12 h (167 gives 24 h), 168–196 count days
                    // (168 gives 2 days, 196 gives 30), and 197–255 count weeks (197 gives 5
                    // weeks).
                    if (rvp < 144)
                    {
                        RelativeValidityPeriod = TimeSpan.FromMinutes((rvp + 1) * 5);
                    }
                    else if (rvp < 168)
                    {
                        RelativeValidityPeriod = TimeSpan.FromHours(12 + (rvp - 143) / 2.00);
                    }
                    else if (rvp < 197)
                    {
                        RelativeValidityPeriod = TimeSpan.FromDays(rvp - 166);
                    }
                    else
                    {
                        RelativeValidityPeriod = TimeSpan.FromDays((rvp - 192) * 7);
                    }
                    break;
                case ValidityPeriodFormat.Absolute:
                    AbsoluteValidityPeriod = dataReader.ReadTimeStamp();
                    break;
            }
            #endregion

            #region Load Message Length
            byte Length = dataReader.ReadByte();
            int FillBitsLength = 0;
            #endregion

            #region Load UserDataHeader
            if (UserDataHeaderIndicator)
            {
                byte l = dataReader.ReadByte();
                // Old entries are cleared first so that none survive from an earlier load.
                prvUserDataHeader.Clear();
                for (int i = 0; i < l;)
                {
                    byte key = dataReader.ReadByte();
                    byte dataLength = dataReader.ReadByte();
                    byte[] Data = dataReader.ReadBytes(dataLength, false);
                    prvUserDataHeader.Add(key, Data);
                    // Each element consumes its id byte, its length byte and its data, so i
                    // advances by dataLength + 2 until it reaches l. A repeated element id throws
                    // ArgumentException from Dictionary.Add.
                    i += dataLength + 2;
                }
                // Same fill-bit rule as Save, so text written after a header reads back aligned.
                FillBitsLength = ((l + 1) * 8) % 7;
                if (FillBitsLength > 0)
                {
                    FillBitsLength = 7 - FillBitsLength;
                }
            }
            #endregion

            #region Load Message
            switch (DataCodingScheme.Encoding)
            {
                case CharSet.Gsm7:
                    Message = dataReader.ReadGsm7Encoded((byte)FillBitsLength);
                    break;
                case CharSet.Gsm8:
                    Message = dataReader.ReadGsm8Encoded();
                    break;
                case CharSet.Ucs2:
                    Message = dataReader.ReadUcs2Encoded();
                    break;
            }
            #endregion
        }
        #endregion

        #region Fileds
        /// <summary>
        /// Maps element id to data bytes; the reference is read-only, but ConcatRefNumber and Load
        /// change its entries.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<byte, byte[]> prvUserDataHeader;
        #endregion
    }
}
