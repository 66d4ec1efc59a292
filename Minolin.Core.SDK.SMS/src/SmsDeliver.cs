/*
 * Loads a deliver PDU after the common header in this order: originating address, protocol
 * identifier, coding scheme, timestamp, user data length, an optional user data header, then the
 * message text decoded by the character set. Header elements are kept by identifier for
 * ConcatRefNumber.
 */
namespace Minolin.Core.SDK.SMS;

public class SmsDeliver : SmsBase
{
    private readonly Dictionary<byte, byte[]> prvUserDataHeader;

    public SmsDeliver()
    {
        prvUserDataHeader = new Dictionary<byte, byte[]>();
        OriginatingAddress = new PersonAddress();
        Type = SmsType.DeliverOrReport;
    }


    public bool StatusReportIndication => PduType[5];
    /// <summary>
    /// Bit 2 set means no more messages are waiting, so the flag is inverted.
    /// </summary>
    public bool MoreMessageToSend => !PduType[2];

    public bool LoopPrevention => PduType[3];

    public bool ReplyPath => PduType[7];

    public PersonAddress OriginatingAddress { get; }

    public DataCodingScheme DataCodingScheme { get; set; }

    public DateTime TimeStamp { get; private set; }

    public string Message { get; private set; }

    public uint? ConcatRefNumber
    {
        get
        {
            if (prvUserDataHeader.TryGetValue(0, out var data))
            {
                // The reference number is the element's first byte (0 to 255); an empty element
                // gives 0.
                return data.Length > 0 ? data[0] : 0u;
            }

            return null;
        }
    }


    public override void Load(GsmStringReader dataReader)
    {
        base.Load(dataReader);
        OriginatingAddress.Load(dataReader);
        ProtocolIdentifier = (ProtocolIdentifier)dataReader.ReadByte();
        DataCodingScheme = new DataCodingScheme(dataReader.ReadByte());
        TimeStamp = dataReader.ReadTimeStamp();
        var length = dataReader.ReadByte();
        var headerOffset = 0;
        //Reading user data header
        if (UserDataHeaderIndicator)
        {
            var udhLength = dataReader.ReadByte();

            prvUserDataHeader.Clear();
            for (var i = 0; i < udhLength;)
            {
                var udhIndex = dataReader.ReadByte();
                var udhLen = dataReader.ReadByte();
                var udhData = dataReader.ReadBytes(udhLen, false);
                prvUserDataHeader.Add(udhIndex, udhData);
                // Each element takes its identifier byte, its length byte and its data, hence the
                // extra 2; a repeated identifier makes Dictionary.Add throw.
                i += udhLen + 2;
            }

            // Fill bits move the first septet of text onto a 7-bit boundary after the header and
            // its length byte: a 5-byte header gives 48 bits, 48 % 7 = 6, so 1 fill bit.
            headerOffset = ((udhLength + 1) * 8) % 7;
            if (headerOffset > 0)
                headerOffset = 7 - headerOffset;
        }


        switch (DataCodingScheme.Encoding)
        {
            case CharSet.Gsm7:
                Message = dataReader.ReadGsm7Encoded((byte)headerOffset);
                break;
            case CharSet.Gsm8:
                // Gsm8 and Reserved leave Message as it was, which is null on a new instance.
                break;
            case CharSet.Ucs2:
                Message = dataReader.ReadUcs2Encoded();
                break;
            case CharSet.Reserved:
                break;
        }
    }
}
