namespace Minolin.Core.SDK.SMS;

/// <summary>
/// 3.3.9	AT+CSMP 	Set SMS Text Mode Parameters
/// AT+CSMP=[<fo> [,<vp> [,<pid> [,<dcs>]]]]
/// fo = First Octet
/// vp = Validity Period, Indicates valid time length of the message, whose unit is minute.
/// pid = Reference from to GSM 03.40 Protocol Identifier
/// dcs = Reference from  to  GSM 03.38 Data Coding Scheme
/// </summary>
public class SmsSettings
{
    private BitVector8 prvFirstByte;
    private DateTime? prvAbsoluteValidityPeriod;
    private TimeSpan? prvRelativeValidityPeriod;

    public SmsSettings()
    {
    }

    public SmsSettings(string text)
    {
        // Skips the 7-character response prefix before the comma-separated fields, so the text
        // must start with it; field 0 is the first octet, then validity period, protocol
        // identifier and coding scheme.
        string[] lstSetting = text.Substring(7).Split(',');
        prvFirstByte = (BitVector8)byte.Parse(lstSetting[0]);
        // The first octet must be parsed before this switch, because the validity period format is
        // read from its bits 3 and 4.
        switch (ValidityPeriodFormat)
        {
            case ValidityPeriodFormat.NotPresent:
                break;
            case ValidityPeriodFormat.Relative:
                prvRelativeValidityPeriod = Gsm7Utility.ToTimeSpanValidityPeriod(byte.Parse(lstSetting[1]));
                break;
            case ValidityPeriodFormat.Absolute:
                // An absolute validity period arrives as a quoted string, so the quotes are
                // stripped before conversion.
                prvAbsoluteValidityPeriod = Gsm7Utility.ToDateTimeValidityPeriod(lstSetting[1].Trim('"'));
                break;
            default:
                throw new NotSupportedException($"Validity period format '{ValidityPeriodFormat}' not supported");
        }
        ProtocolIdentifier = (ProtocolIdentifier)byte.Parse(lstSetting[2]);
        DataCodingScheme = new DataCodingScheme(byte.Parse(lstSetting[3]));
    }

    public SmsSettings(byte firstByte, byte? relativeValidityPeriod, DateTime? absoluteValidityPeriod, byte protocolIdentifier, byte dataCodingScheme)
    {
        // The first octet is assigned before this switch, because the validity period format is
        // read from its bits 3 and 4.
        prvFirstByte = (BitVector8)firstByte;
        switch (ValidityPeriodFormat)
        {
            case ValidityPeriodFormat.NotPresent:
                break;
            case ValidityPeriodFormat.Relative:
                prvRelativeValidityPeriod = Gsm7Utility.ToTimeSpanValidityPeriod((byte)relativeValidityPeriod);
                break;
            case ValidityPeriodFormat.Absolute:
                prvAbsoluteValidityPeriod = (DateTime)absoluteValidityPeriod;
                break;
            default:
                throw new NotSupportedException($"Validity period format '{ValidityPeriodFormat}' not supported");
        }
        ProtocolIdentifier = (ProtocolIdentifier)protocolIdentifier;
        DataCodingScheme = new DataCodingScheme(dataCodingScheme);
    }

    /// <summary>
    /// Reply request, OTA provisioning.
    /// </summary>
    public bool ReplyRequest
    {
        get
        {
        return prvFirstByte[7];
        }
        set
        {
            prvFirstByte[7] = value;
        }
    }

    /// <summary>
    /// Specifies that an hearder is included in User Data(TP-UD). 
    /// </summary>
    public bool HasUserDataHeader
    {
        get
        {
            return prvFirstByte[6];
        }
        set
        {
            prvFirstByte[6] = value;
        }
    }

    /// <summary>
    /// Request result of send delivery, OTA provisioning
    /// </summary>
    public bool StatusReportRequest
    {
        get
        {
            return prvFirstByte[5];
        }
        set
        {
            prvFirstByte[5] = value;
        }
    }

    /// <summary>
    /// Reject duplicated message.
    /// </summary>
    public bool RejectDuplicate
    {
        get
        {
            return prvFirstByte[2];
        }
        set
        {
            prvFirstByte[2] = value;
        }
    }

    public ValidityPeriodFormat ValidityPeriodFormat
    {
        get
        {
            // Bits 3 and 4 of the first octet hold the format; the setter is private so it changes
            // only through the validity period properties.
            return (ValidityPeriodFormat)prvFirstByte[3, 4];
        }
        private set
        {
            prvFirstByte[3, 4] = (byte)value;
        }
    }

    /// <summary>
    /// Type of message.
    /// </summary>
    public SmsType SmsType
    {
        get
        {
            return (SmsType)prvFirstByte[0, 1];
        }
        set
        {
            prvFirstByte[0, 1] = (byte)value;
        }
    }

    public DateTime? AbsoluteValidityPeriod
    {
        get
        {
            return prvAbsoluteValidityPeriod;
        }
        set
        {
            // Assigning a non-null value switches the format to Absolute; assigning null leaves
            // the format bits unchanged.
            if (value != null)
            {
                ValidityPeriodFormat = ValidityPeriodFormat.Absolute;
            }
            prvAbsoluteValidityPeriod = value;
        }
    }

    public TimeSpan? RelativeValidityPeriod
    {
        get
        {
            return prvRelativeValidityPeriod;
        }
        set
        {
            // Assigning a non-null value switches the format to Relative; assigning null leaves
            // the format bits unchanged.
            if (value != null)
            {
                ValidityPeriodFormat = ValidityPeriodFormat.Relative;
            }
            prvRelativeValidityPeriod = value;
        }
    }

    public ProtocolIdentifier ProtocolIdentifier { get; set; }

    public DataCodingScheme DataCodingScheme { get; set; }

    public override string ToString()
    {
        string vpValue;
        // The format bits select the absolute period; otherwise the relative period is given
        // when set, and an unset one leaves its field empty so the modem keeps its own.
        if (ValidityPeriodFormat == ValidityPeriodFormat.Absolute)
            vpValue = Gsm7Utility.ToStringValidityPeriod((DateTime)prvAbsoluteValidityPeriod);
        else
            vpValue = prvRelativeValidityPeriod == null ? "" : Gsm7Utility.ToByteValidityPeriod((TimeSpan)prvRelativeValidityPeriod).ToString();
        // Gives the four AT+CSMP fields in order: first octet, validity period, protocol
        // identifier and coding scheme.
        return $"{(byte)prvFirstByte},{vpValue},{(byte)ProtocolIdentifier},{DataCodingScheme.Value}";
    }
}
