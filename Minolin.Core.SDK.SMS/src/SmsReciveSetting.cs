/*
 * Converts between a CNMI response line and five typed settings, and formats those settings back
 * as a CNMI set command. Parse takes the response form with ':', while ToString writes the '='
 * form, so its output does not parse back.
 */
using System;
using System.Text.RegularExpressions;

namespace Minolin.Core.SDK.SMS
{
    public class SmsReciveSetting
    {
        #region Fileds
        /// <summary>
        /// Each field must be a single digit and the line must end after the fifth field.
        /// Whitespace is allowed after every comma but before only the first. Example: "+CNMI:
        /// 2,1,0,0,0" matches.
        /// </summary>
        static readonly Regex CnmiRegex = new Regex("^\\+CNMI\\s*:\\s*(?<mode>\\d)\\s*,\\s*(?<mt>\\d),\\s*(?<bm>\\d),\\s*(?<ds>\\d),\\s*(?<bfr>\\d)$", RegexOptions.IgnoreCase);
        #endregion

        #region Constructor
        public SmsReciveSetting() { } 
        #endregion

        #region Methods
        public static SmsReciveSetting Parse(string result)
        {
            #region Validate
            if (CnmiRegex.IsMatch(result))
            {
                var s = new SmsReciveSetting();
                var m = CnmiRegex.Match(result);
                s.IndicationMode = (SmsIndicationMode)byte.Parse(m.Groups["mode"].Value);
                s.DeliveryStorePalicy = (SmsDeliveryStorePalicy)byte.Parse(m.Groups["mt"].Value);
                // Any nonzero digit becomes true, so 1 and 2 both read as enabled.
                s.CMBStorePalicy = Convert.ToBoolean(byte.Parse(m.Groups["bm"].Value));
                s.StatusReportPalicy = Convert.ToBoolean(byte.Parse(m.Groups["ds"].Value));
                s.ReceiveUnreadBuffer = Convert.ToBoolean(byte.Parse(m.Groups["bfr"].Value));
                return s;
            }
            // Input that does not match, including trailing text or two-digit fields, throws
            // FormatException; a null string makes Regex throw ArgumentNullException instead.
            throw new FormatException("Invalid Data Exception");
            #endregion
        }
        /// <summary>
        /// Receive Indication Mode and Palicy
        /// </summary>
        public SmsIndicationMode IndicationMode { get; set; }
        /// <summary>
        /// Delivery Indication Palicy
        /// </summary>
        public SmsDeliveryStorePalicy DeliveryStorePalicy { get; set; }
        /// <summary>
        /// CBM Indication Palicy
        /// </summary>
        public bool CMBStorePalicy { get; set; }
        /// <summary>
        /// StatusReport Indication Palicy
        /// </summary>
        public bool StatusReportPalicy { get; set; }
        /// <summary>
        /// Receive Unread Buffer Palicy
        /// </summary>
        public bool ReceiveUnreadBuffer { get; set; }
        public override string ToString()
        {
            // Enabled is always written as 2, so a parsed 1 comes back out as 2.
            int cbm = CMBStorePalicy ? 2 : 0;
            int ds = StatusReportPalicy ? 1 : 0;
            int bfr = ReceiveUnreadBuffer ? 1 : 0;
            return $"+CNMI={(byte)IndicationMode},{(byte)DeliveryStorePalicy},{cbm},{ds},{bfr}";
        } 
        #endregion
    }
}
