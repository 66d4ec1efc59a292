// Stand-in for the helpers and settings holders of the maker's Tiara/Titan terminal API
// (MinolinTiara.Api): epoch time conversion, reader names, the server settings and the check of
// a terminal's user name and password.
using System;
using System.Linq;
using MinolinTiara.Api.Definition;

namespace MinolinTiara.Api.Helpers
{
    public static class StaticHelpers
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        public static long GetEpochTime(this DateTime date)
        {
            return (long)(date - Epoch).TotalSeconds;
        }

        public static DateTime GetDateTimeFromEpoch(this long seconds)
        {
            return Epoch.AddSeconds(seconds);
        }

        /// <summary>The terminal keeps local time, so the zone names it and changes nothing.</summary>
        public static DateTime GetDateTimeFromEpoch(long seconds, string timeZone)
        {
            return GetDateTimeFromEpoch(seconds);
        }

        /// <summary>The names of the readers set in the flags, comma separated.</summary>
        public static string GetDeviceNames(this long devices)
        {
            var names = Enum.GetValues(typeof(VerificationDevices)).Cast<VerificationDevices>().Where(n => n != VerificationDevices.Unknown && ((VerificationDevices)devices & n) == n);
            return names.Any() ? string.Join(",", names) : VerificationDevices.Unknown.ToString();
        }
    }
}

namespace MinolinTiara.Api.Models
{
    /// <summary>The server's settings; Port is the one the terminals connect to.</summary>
    public class TiaraSettings
    {
        public static TiaraSettings Instance { get; } = new TiaraSettings();
        public ushort Port { get; set; }
    }

    /// <summary>Checks the user name and password a terminal connects with.</summary>
    public class TiaraUacManager
    {
        public Func<string, string, bool> UserAuth { get; set; }
    }
}
