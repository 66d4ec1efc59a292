/*
 * Extension methods that turn raw integer codes into values the console can use. ToErrorString
 * gives a readable message for an error code, and TAI calls it with the value that GetLastError
 * fills in. IdentificationType maps a backup number to a DeviceIdentificationType. Both are plain
 * switches with a default branch, so any int, including negative ones, returns a value without
 * throwing.
 */
using Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    static class ConvertValues
    {
        /// <summary>
        /// Codes 0 to 8 each have a fixed text, and every other value falls to the default text.
        /// For example, an error of 2 reads "Write Fail", while -1 or 9 reads "SDK Un handled
        /// Error".
        /// </summary>
        public static string ToErrorString(this int Error)
        {
            switch (Error)
            {
                case 0:
                    return "Success";
                case 1:
                    return "Com Port Error";
                case 2:
                    return "Write Fail";
                case 3:
                    return "Read Fail";
                case 4:
                    return "Invalid Param";
                case 5:
                    return "None Carry out";
                case 6:
                    return "Log End";
                case 7:
                    return "Memory";
                case 8:
                    return "multi User";
                default:
                    return "SDK Un handled Error";
            }
        }
        
        /// <summary>
        /// Several terminal backup numbers share one console type. 0 to 9 map to Finger, 10 to
        /// Password, 11 to Card, and 20 to 27 plus 50 map to Face.
        /// </summary>
        public static DeviceIdentificationType IdentificationType(this int ID)
        {
            // Cases 12 to 19 are listed one by one, but they give the same result as the default
            // branch. So do 28 to 49, any value above 50 and any negative value. For example, 25
            // returns Face and 30 returns UnKnowen.
            switch (ID)
            {

                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    return DeviceIdentificationType.Finger;
                case 10:
                    return DeviceIdentificationType.Password;
                case 11:
                    return DeviceIdentificationType.Card;
                case 12:
                    return DeviceIdentificationType.UnKnowen;
                case 13:
                    return DeviceIdentificationType.UnKnowen;
                case 14:
                    return DeviceIdentificationType.UnKnowen;
                case 15:
                    return DeviceIdentificationType.UnKnowen;
                case 16:
                    return DeviceIdentificationType.UnKnowen;
                case 17:
                    return DeviceIdentificationType.UnKnowen;
                case 18:
                    return DeviceIdentificationType.UnKnowen;
                case 19:
                    return DeviceIdentificationType.UnKnowen;
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                // 50 stands apart from the 20 to 27 run, yet it falls through to the same Face
                // result.
                case 50:

                    return DeviceIdentificationType.Face;
                default:
                    return DeviceIdentificationType.UnKnowen;
            }
        }
    }
}
