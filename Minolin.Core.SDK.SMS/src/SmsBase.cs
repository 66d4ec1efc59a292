/*
 * Holds the fields common to SMS PDUs, the service center address and the PDU type byte, and reads
 * or writes them in that order ahead of whatever subclasses add. Parse reads these fields once to
 * learn the message type from bits 0–1, resets the reader and loads the whole PDU again into the
 * matching subclass. The storage status decides between a submit report and a submit.
 */
namespace Minolin.Core.SDK.SMS;

public class SmsBase
{
    protected BitVector8 PduType;


    protected SmsBase()
    {
        ServiceCenter = new SmscAddress();
    }


    public int Index { get; set; }

    public MessageStatus Status { get; set; }

    public virtual SmsType Type
    {
        get => (SmsType)PduType[0, 1];
        protected set => PduType[0, 1] = (byte)value;
    }

    public SmscAddress ServiceCenter { get; }

    public bool UserDataHeaderIndicator
    {
        get => PduType[6];
        set => PduType[6] = value;
    }

    public ProtocolIdentifier ProtocolIdentifier { get; set; }


    public virtual void Save(GsmStringWriter dataWriter)
    {
        ServiceCenter.Save(dataWriter);
        dataWriter.WriteByte(PduType);
    }


    public virtual void Load(GsmStringReader dataReader)
    {
        ServiceCenter.Load(dataReader);
        PduType = dataReader.ReadByte();
    }

    public static SmsBase Parse(string data, MessageStatus status)
    {
        var reader = new GsmStringReader(data);
        var sms = new SmsBase();
        sms.Load(reader);
        var mt = sms.Type;
        // Rewinds to the start, so the chosen subclass reads the service center and PDU type again
        // as part of its own Load.
        reader.Reset();

        switch (mt)
        {
            case SmsType.DeliverOrReport:
                sms = new SmsDeliver();
                sms.Load(reader);
                break;
            case SmsType.SubmitOrReport:
                if (status == MessageStatus.ReceivedRead || status == MessageStatus.ReceivedUnread)
                {
                    sms = new SmsSubmitReport();
                    sms.Load(reader);
                }
                else
                {
                    sms = new SmsSubmit();
                    sms.Load(reader);
                }

                break;
            case SmsType.CommandOrStatusReport:
                // Command or status report PDUs, like any other type, produce null, so callers
                // must check the result.
                if (status == MessageStatus.ReceivedRead || status == MessageStatus.ReceivedUnread)
                {
                    sms = null;
                }
                else
                {
                    sms = null;
                }

                break;
            default:
                sms = null;
                break;
        }

        return sms;
    }
}
