/*
 * Turns raw SDK values into the plugin's own display text and enums, through extension methods on
 * int and BackupNumberType. Each method is a single switch with a fallback result, so unrecognised
 * input never throws. The methods keep no state, share nothing and can be called in any order.
 */
using Minolin.DeviceConsole.PlugIn.TalriliaDFace.SDK;
using Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace
{
    /// <summary>
    /// Extension class, so call sites read as code.ToErrorString() or id.IdentificationType() on
    /// the SDK value itself.
    /// </summary>
    static class ConvertValues
    {
        /// <summary>
        /// Maps an SDK return code to display text. -1 and any code not listed fall to the default
        /// text.
        /// </summary>
        public static string ToErrorString(this int Error)
        {
            // Only 1 yields "Success"; 0 and every listed negative code yield a failure text, for
            // example -12 gives "Data Double". -13 sits between listed codes but is not a case, so
            // it also gets the default text.
            switch (Error)
            {
                case 1:
                    return "Success";
                case 0:
                    return "Not Supported";
                case -2:
                    return "Com Port Error";
                case -3:
                    return "Write Fail";
                case -4:
                    return "Read Fail";
                case -5:
                    return "Invalid Param";
                case -6:
                    return "None Carry out";
                case -7:
                    return "Log End";
                case -8:
                    return "Log End None";
                case -9:
                    return "Memory";
                case -10:
                    return "Mistake Password";
                case -11:
                    return "Memory Over";
                case -12:
                    return "Data Double";
                case -14:
                    return "Manage Rover";
                case -15:
                    return "FP Data Version";
                // Any positive code other than 1 lands here as well, for example 2 gives "SDK Un
                // handled Error".
                default:
                    return "SDK Un handled Error";
            }
        }
        /// <summary>
        /// Groups the SDK backup numbers into identification types. Palm vein, vein and photo slots
        /// map to Unknown.
        /// </summary>
        public static DeviceIdentificationType IdentificationType(this BackupNumberType ID)
        {
            // Matched cases return from inside the switch; anything unmatched drops out of it to
            // the final return below.
            switch (ID)
            {
                // All ten finger slots, 0 to 9, collapse to one Fingerprint type, so the slot
                // number is not carried into the result.
                case BackupNumberType.Finger_0:
                case BackupNumberType.Finger_1:
                case BackupNumberType.Finger_2:
                case BackupNumberType.Finger_3:
                case BackupNumberType.Finger_4:
                case BackupNumberType.Finger_5:
                case BackupNumberType.Finger_6:
                case BackupNumberType.Finger_7:
                case BackupNumberType.Finger_8:
                case BackupNumberType.Finger_9:
                    return DeviceIdentificationType.Fingerprint;
                case BackupNumberType.Password:
                    return DeviceIdentificationType.Password;
                case BackupNumberType.Card:
                    return DeviceIdentificationType.Card;
                // The two face members both give Face, so callers cannot tell them apart from the
                // result.
                case BackupNumberType.FACE:
                case BackupNumberType.NewVertionFACE:
                    return DeviceIdentificationType.Face;
            }
            // Reached by any value without a case, including an integer cast to BackupNumberType
            // that matches no defined member.
            return DeviceIdentificationType.Unknown;
        }

        /// <summary>
        /// Maps the SDK in/out event code; codes 4 and 5 both count as meal, and 3 and 6 as work.
        /// </summary>
        public static TrafficType ToTrafficType(this int wEvent)
        {
            // Example: 5 gives Meal and 7 gives Unknown. Any negative code also has no case and
            // gives Unknown.
            switch (wEvent)
            {
                case 0:
                    return TrafficType.IN;
                case 1:
                    return TrafficType.OUT;
                case 2:
                    return TrafficType.In_Move;
                case 4:
                case 5:
                    return TrafficType.Meal;
                case 3:
                case 6:
                    return TrafficType.Work;
                default:
                    return TrafficType.Unknown;
            }
        }

        /// <summary>
        /// The mode is taken modulo 64, so a value carrying the 64 flag maps like its base mode,
        /// for example 84 gives 20, which is Face.
        /// </summary>
        public static IdentificationMode ToIdentificationMode(this int wEvent)
        {
            // Values 18 and 19, and anything past 25 after the modulo, reach the default and give
            // Unknown.
            switch ((VerifyMode)(wEvent % 64))
            {
                // C# % keeps the sign of the left operand, so a negative wEvent stays negative,
                // for example -44 % 64 is -44. It is not folded into 0 to 63 the way 84 is.
                case VerifyMode.Finger:
                    return IdentificationMode.Fingerprint;
                case VerifyMode.Password:
                    return IdentificationMode.Password;
                case VerifyMode.Card:
                    return IdentificationMode.Card;
                // Each numbered variant maps to the same mode as its base member, so the returned
                // mode does not say which variant the device sent.
                case VerifyMode.FingerAndPassword:
                case VerifyMode.FingerAndPassword2:
                    return IdentificationMode.PasswordAndFingerprint;
                case VerifyMode.FingerAndCard:
                case VerifyMode.FingerAndCard2:
                    return IdentificationMode.CardAndFingerprint;
                case VerifyMode.PasswordAndCard:
                    return IdentificationMode.PasswordAndCard;
                // These nine members return Unknown, which is the same result the default branch
                // gives.
                case VerifyMode.Uknown2:
                case VerifyMode.Uknown3:
                case VerifyMode.Uknown4:
                case VerifyMode.Uknown5:
                case VerifyMode.Uknown6:
                case VerifyMode.Uknown7:
                case VerifyMode.Uknown8:
                case VerifyMode.Uknown9:
                case VerifyMode.Uknown10:
                    return IdentificationMode.Unknown;
                case VerifyMode.Face:
                    return IdentificationMode.Face;
                // FaceAndCard2 and FaceAndPassword2 follow the same collapsing rule as the finger
                // pairs above.
                case VerifyMode.FaceAndCard:
                case VerifyMode.FaceAndCard2:
                    return IdentificationMode.CardAndFace;
                case VerifyMode.FaceAndPassword:
                case VerifyMode.FaceAndPassword2:
                    return IdentificationMode.PasswordAndFace;
                // FaceAndFinger has no second variant in this switch.
                case VerifyMode.FaceAndFinger:
                    return IdentificationMode.FingerprintAndFace;
                default:
                    return IdentificationMode.Unknown;
            }
        }
    }
}
