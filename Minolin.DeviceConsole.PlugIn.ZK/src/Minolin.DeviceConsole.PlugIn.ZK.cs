/*
 * Translates attendance punch codes and verification methods reported by a device, either as raw
 * integers or as PushSDK enums, into the plug-in service's TrafficType and IdentificationMode
 * values. Every switch ends in a discard arm, so unrecognised input returns a default instead of
 * throwing. It also provides helpers that add or clear bits in a State value, and a holder that
 * pairs an operation Result with an output value.
 */
namespace Minolin.DeviceConsole.PlugIn.ZK
{
    using PushSDK;
    using Service.PlugIn;
    using Result = Service.PlugIn.Result;

    public static class Convertors
    {
        /// <summary>
        /// Raw device code overload: only 0 to 5 and 99 have their own arms, and any other number,
        /// including a negative one, takes the discard arm.
        /// </summary>
        public static TrafficType TrafficType(this int deviceTraffictype)
        {
            return deviceTraffictype switch
            {
                0 => Service.PlugIn.TrafficType.CheckIn,
                1 => Service.PlugIn.TrafficType.CheckOut,
                2 => Service.PlugIn.TrafficType.BreakCheckOut,
                3 => Service.PlugIn.TrafficType.MealCheckOut,
                4 => Service.PlugIn.TrafficType.WorkOT,
                5 => Service.PlugIn.TrafficType.HomeOT,
                99 => Service.PlugIn.TrafficType.MealCheckIn,
                _ => Service.PlugIn.TrafficType.MealCheckOut
            };
        }

        /// <summary>
        /// Same translation for the SDK's AttendanceType enum; an undefined value cast to the enum
        /// still returns a result rather than throwing.
        /// </summary>
        public static TrafficType TrafficType(this AttendanceType deviceTraffictype)
        {
            return deviceTraffictype switch
            {
                AttendanceType.ClockIn => Service.PlugIn.TrafficType.CheckIn,
                AttendanceType.ClockOut => Service.PlugIn.TrafficType.CheckOut,
                AttendanceType.BreakOut => Service.PlugIn.TrafficType.BreakCheckOut,
                AttendanceType.BreakIn => Service.PlugIn.TrafficType.MealCheckOut,
                AttendanceType.OTin => Service.PlugIn.TrafficType.WorkOT,
                AttendanceType.OTout => Service.PlugIn.TrafficType.HomeOT,
                AttendanceType.MealStart => Service.PlugIn.TrafficType.MealCheckIn,
                AttendanceType.MealEnd => Service.PlugIn.TrafficType.MealCheckOut,
                _ => Service.PlugIn.TrafficType.MealCheckIn
            };
        }

        public static IdentificationMode IdentificationType(this int identificationType)
        {
            // Codes 0 and 4 are password and card, as in VerificationMode. Every unlisted code
            // becomes Password rather than raising an error.
            return identificationType switch
            {
                0 => IdentificationMode.Password,
                1 => IdentificationMode.FingerPrint,
                2 => IdentificationMode.Pin,
                4 => IdentificationMode.Card,
                15 => IdentificationMode.Face,
                _ => IdentificationMode.Password
            };
        }

        /// <summary>
        /// Only four modes are matched here; every other VerificationMode value maps to Password.
        /// </summary>
        public static IdentificationMode IdentificationType(this VerificationMode identificationType)
        {
            return identificationType switch
            {
                VerificationMode.Password => IdentificationMode.Password,
                VerificationMode.Fingerprint => IdentificationMode.FingerPrint,
                VerificationMode.Card => IdentificationMode.Card,
                VerificationMode.Face => IdentificationMode.Face,
                _ => IdentificationMode.Password
            };
        }
    }

    public static class Extentions
    {
        internal static State Set(this State state, State add)
        {
            // Bitwise OR, so adding a flag that is already set leaves the state unchanged; for
            // example 0b0100 with 0b0001 gives 0b0101.
            return add | state;
        }

        internal static State Not(this State state, State remove)
        {
            // Inverts the flags to remove and ANDs them with the state, clearing only those bits;
            // for example state 0b0110 without 0b0010 gives 0b11111101 & 0b0110 = 0b0100.
            return (State)((byte)((byte)~(byte)remove & (byte)state));
        }
    }

    /// <summary>
    /// Lets a call report both its Result and a value of type TOut through one return object.
    /// </summary>
    public class RunActionOut<TOut>
    {
        public Result Result { get; set; }

        public TOut OutValue { get; set; }
    }
}
