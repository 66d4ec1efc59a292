/*
 * Holds process-wide static settings and lists with no initializers, so every field stays null or
 * zero until other code assigns it; nothing here locks or validates them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Minolin.Time.General
{
    public static class GlobalData
    {
        public static bool[] ProductAbilities;
        public static Dictionary<string, uint> ProductLimitations;
        public static CultureInfo[] Cultures;
        /// <summary>
        /// Each entry pairs two strings with a byte, and the two mission lists share this shape.
        /// </summary>
        public static List<Tuple<string, string, byte>> OtherVacations;
        public static List<Tuple<string, string, byte>> OtherDailyMissions;
        public static List<Tuple<string, string, byte>> OtherHourlyMissions;
        public static Tuple<string, string> Mission;
        public static TimeSpan TokenTimeout;
        [SuppressMessage("Performance", "CA1819:Properties should not return arrays")]
        public static byte[] BNazanin;
    }
}
