/*
 * Parses one traffic record from a Syrilin device, a line of quoted, comma-separated fields, with
 * a shared regular expression, and exposes the fields as typed properties. The match is made once,
 * in the constructor, and each property parses its group again on every read. A record that did
 * not match therefore has empty groups: properties that need a number or a date throw, while the
 * optional ones return null or false. Mark reports the record's UNIC identifier and marked flag
 * through one reused MarkData object.
 */
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    public class TTraffic
    {
        private static Regex sSyrilinTrafficFormat;
        private static CultureInfo sCulture;

        static TTraffic()
        {
            // Field order: an optional "UNIC=<digits>", then user id, time, date, two hex fields
            // for traffic type and mode, then an optional device IP and an optional marked or
            // unmarked. The pattern is not anchored, so a match can start anywhere in the input,
            // and IgnoreCase lets the hex digits and the marked keyword appear in either case.
            sSyrilinTrafficFormat = new Regex(@"(""UNIC=(?<TrafficID>\d*)"",)?""(?<UserID>\d+)"",""(?<Time>[\d:]+)"",""(?<Date>[\d/]+)"",""(?<TrfficType>[\dABCDEF]+)"",""(?<TrafficMode>[\dABCDEF]+)""(,""(?<DeviceIP>[\d\.]+)"")?(,""(?<IsMarked>marked|unmarked)"")?", RegexOptions.IgnoreCase);
            // Date and time are parsed with the English culture, so the result does not depend on
            // the machine's regional settings.
            sCulture = new CultureInfo("en");
        }

        private Match prvMatch;
        private MarkData prvMark;

        public TTraffic(string TrafficData)
        {
            // A failed match is stored too; its groups then read as empty strings.
            prvMatch = sSyrilinTrafficFormat.Match(TrafficData);

            prvMark = new MarkData();
        }

        public long? TrafficID
        {
            get
            {
                // Returns null when the UNIC field is missing or has no digits. The digits are
                // parsed as a 32-bit unsigned value, so anything above 4294967295 throws
                // OverflowException.
                if (string.IsNullOrEmpty(prvMatch.Groups["TrafficID"].Value))
                {
                    return null;
                }
                else
                {
                    return (long)UInt32.Parse(prvMatch.Groups["TrafficID"].Value);
                }
            }
        }
        public long UserID
        {
            get
            {
                return Int64.Parse(prvMatch.Groups["UserID"].Value);
            }
        }
        public DateTime DateTime
        {
            get
            {
                // The date and time groups are joined with a space and parsed as one value.
                return DateTime.Parse(prvMatch.Groups["Date"].Value + " " + prvMatch.Groups["Time"].Value, sCulture);
            }
        }
        public TrafficType TType
        {
            get
            {
                // The type field is read as hexadecimal: "ED" becomes 0xED, which maps to Enter,
                // and codes not listed also fall back to Enter. More than two significant hex
                // digits overflow a byte and throw.
                byte type = byte.Parse(prvMatch.Groups["TrfficType"].Value, NumberStyles.HexNumber);

                switch (type)
                {
                    case 0xED:
                        return TrafficType.Enter;
                    case 0xE2:
                        return TrafficType.Exit;
                    case 0xEB:
                        return TrafficType.ForceRandomEnter;
                    case 0xCA:
                        return TrafficType.FreeEnter;
                    case 0xC5:
                    case 0xC6:
                    case 0xC7:
                    case 0xC8:
                    case 0xCC:
                    case 0xCF:
                    case 0xE7:
                    case 0xE8:
                    case 0xE9:
                        return TrafficType.Access;
                    case 0xC1:
                    case 0xC2:
                    case 0xC3:
                    case 0xC4:
                    case 0xE4:
                    case 0xE5:
                    case 0xE6:
                    case 0xEC:
                    case 0xEF:
                        return TrafficType.Failure;
                    default:
                        return TrafficType.Enter;
                }
            }
        }
        public IdentificationMode IdentificationMode
        {
            get
            {
                return GetMode(prvMatch.Groups["TrafficMode"].Value);
            }
        }
        public string DeviceIP
        {
            get
            {
                string ip = prvMatch.Groups["DeviceIP"].Value;

                if (string.IsNullOrEmpty(ip))
                {
                    return null;
                }
                else
                {
                    return ip;
                }
            }
        }
        public bool IsMark
        {
            get
            {
                string mark = prvMatch.Groups["IsMarked"].Value;
                if (!string.IsNullOrEmpty(mark) && mark == "marked")
                {
                    return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Each read rewrites the same MarkData instance from this record instead of creating a new
        /// one.
        /// </summary>
        public MarkData Mark
        {
            get
            {
                prvMark.UNIC = TrafficID;
                prvMark.Marked = IsMark;
                return prvMark;
            }
        }

        /// <summary>
        /// The input is parsed as hexadecimal, while the case labels are decimal. For example, "20"
        /// gives 32 (FingerPrint), "0A" gives 10 (CardWithPassword), "28" gives 40
        /// (CardWithFingerPrintWithPassword), and both "02" and "10" give Card. Any other value
        /// returns Password.
        /// </summary>
        public static IdentificationMode GetMode(string input)
        {
            switch (int.Parse(input, NumberStyles.HexNumber))
            {
                case 2:
                case 16:
                    return IdentificationMode.Card;
                case 8:
                    return IdentificationMode.Password;
                case 10:
                    return IdentificationMode.CardWithPassword;
                case 32:
                    return IdentificationMode.FingerPrint;
                case 34:
                    return IdentificationMode.CardWithFingerPrint;
                case 40:
                    return IdentificationMode.CardWithFingerPrintWithPassword;
                default:
                    return IdentificationMode.Password;
            }
        }
    }
}
