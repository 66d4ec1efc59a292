/*
 * Wraps one SMS first octet in a BitVector8 and exposes its bit fields as properties. Which fields
 * apply depends on the two-bit Type and on prvIsSms. Each property checks both: when the
 * combination does not apply, its getter returns null and its setter does nothing. Several
 * properties share bit positions, such as index 5 for ReportIndication and ReportRequest, but for
 * any Type and flag at most one property reads a given bit. A null passed to a bool? setter writes
 * false.
 */
namespace Minolin.Core.SDK.SMS
{
    public class SmsFirstOctet
    {
        #region Constructor
        public SmsFirstOctet(byte firstOctet, bool isSms)
        {
            // The flag is set only here and has no setter, so it fixes for the object's lifetime
            // which layout the properties follow.
            prvFirstOctet = (BitVector8)firstOctet; prvIsSms = isSms;
        } 
        #endregion

        #region Properties
        /// <summary>
        /// Changing Type leaves the other bits as they are, and they are then read under the new
        /// type's rules. Example: with isSms true and Type DeliverOrReport, MoreMessagestoSend and
        /// ReportIndication return bits, while RejectDuplicates, LoopPrevention, ValidityPeriod,
        /// ReportRequest, ReportQualifier and ReplyPath return null.
        /// </summary>
        public SmsType Type { get => (SmsType)prvFirstOctet[0, 1]; set => prvFirstOctet[0, 1] = (byte)value; }
        public bool? MoreMessagestoSend
        {
            get
            {
                #region Validate
                if (Type != SmsType.DeliverOrReport) return null;
                if (!prvIsSms) return null;
                #endregion

                return prvFirstOctet[2];
            }
            set
            {
                #region Validate
                if (Type != SmsType.DeliverOrReport) return;
                if (!prvIsSms) return;
                #endregion

                prvFirstOctet[2] = value.GetValueOrDefault();
            }
        }
        public bool? RejectDuplicates
        {
            get
            {
                #region Validate
                if (Type != SmsType.DeliverOrReport) return null;
                if (prvIsSms) return null;
                #endregion

                return prvFirstOctet[4];
            }
            set
            {
                #region Validate
                if (Type != SmsType.DeliverOrReport) return;
                if (prvIsSms) return;
                #endregion

                prvFirstOctet[4] = value.GetValueOrDefault();
            }
        }
        public bool? LoopPrevention
        {
            get
            {
                #region Validate
                if (Type != SmsType.DeliverOrReport && Type != SmsType.CommandOrStatusReport) return null;
                if (prvIsSms) return null;
                #endregion

                return prvFirstOctet[3];
            }
            set
            {
                #region Validate
                if (Type != SmsType.DeliverOrReport && Type != SmsType.CommandOrStatusReport) return;
                if (prvIsSms) return;
                #endregion

                prvFirstOctet[3] = value.GetValueOrDefault();
            }
        }
        public ValidityPeriodFormat? ValidityPeriod
        {
            get
            {
                #region Validate
                if (!prvIsSms) return null;
                if (Type != SmsType.SubmitOrReport) return null;
                #endregion

                // Reads the two-bit field at indices 3–4 and casts it to the four-member enum.
                byte vpf = prvFirstOctet[3, 4];
                return (ValidityPeriodFormat)vpf;
            }
            set
            {
                #region Validate
                if (!prvIsSms) return;
                if (Type != SmsType.SubmitOrReport) return;
                #endregion

                // Unlike the bool setters, a null value here throws InvalidOperationException from
                // Nullable.Value.
                prvFirstOctet[3, 4] = (byte)value!.Value;
            }
        }
        public bool? ReportIndication
        {
            get
            {
                #region Validate
                if (!prvIsSms) return null;
                if (Type != SmsType.DeliverOrReport) return null;
                #endregion

                return prvFirstOctet[5];
            }
            set
            {
                #region Validate
                if (!prvIsSms) return;
                if (Type != SmsType.DeliverOrReport) return;
                #endregion

                prvFirstOctet[5] = value.GetValueOrDefault();
            }
        }
        public bool? ReportRequest
        {
            get
            {
                #region Validate
                if (!prvIsSms) return null;
                if (Type != SmsType.CommandOrStatusReport && Type != SmsType.SubmitOrReport) return null;
                #endregion

                return prvFirstOctet[5];
            }
            set
            {
                #region Validate
                if (!prvIsSms) return;
                if (Type != SmsType.CommandOrStatusReport && Type != SmsType.SubmitOrReport) return;
                #endregion

                prvFirstOctet[5] = value.GetValueOrDefault();
            }
        }
        public bool? ReportQualifier
        {
            get
            {
                #region Validate
                if (prvIsSms) return null;
                if (Type != SmsType.CommandOrStatusReport) return null;
                #endregion

                return prvFirstOctet[6];
            }
            set
            {
                #region Validate
                if (prvIsSms) return;
                if (Type != SmsType.CommandOrStatusReport) return;
                #endregion

                prvFirstOctet[6] = value.GetValueOrDefault();
            }
        }
        public bool? ReplyPath
        {
            get
            {
                #region Validate
                // Bit 7 is the only field allowed under both flag values, each with a different
                // Type.
                if (!prvIsSms && Type == SmsType.DeliverOrReport) return prvFirstOctet[7];
                if (prvIsSms && Type == SmsType.SubmitOrReport) return prvFirstOctet[7];
                return null;
                #endregion
            }
            set
            {
                #region Validate
                if (!prvIsSms && Type == SmsType.DeliverOrReport) { prvFirstOctet[7] = value.GetValueOrDefault(); return; }
                if (prvIsSms && Type == SmsType.SubmitOrReport) { prvFirstOctet[7] = value.GetValueOrDefault(); }
                #endregion
            }
        } 
        #endregion

        #region Fields
        /// <summary>
        /// Holds the whole octet; every property reads and writes it in place.
        /// </summary>
        private BitVector8 prvFirstOctet;
        /// <summary>
        /// True selects the layout used by MoreMessagestoSend, ValidityPeriod, ReportIndication and
        /// ReportRequest; false selects the one used by RejectDuplicates, LoopPrevention and
        /// ReportQualifier.
        /// </summary>
        private bool prvIsSms;
        #endregion
    }
}
