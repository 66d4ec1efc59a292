/*
 * Classifies integer law ids as daily or hourly missions and vacations. It combines fixed ids
 * checked in code with id sets that the constructor loads once from the law table adapter for a
 * LawType. The loaded collections are readonly and filled only in the constructor, so an instance
 * never sees later table changes. The shared Instance uses Ordinary. Two static helpers instead
 * build CustomRequestType rows, daily rows first and hourly rows after.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Minolin.Time.Process
{
    public class LawUtility
    {
        public readonly Dictionary<int, byte> DailyVacation;
        public readonly Dictionary<int, byte> HourlyVacation;
        public readonly List<int> DailyMissions;
        public readonly List<int> HourlyMissions;

        public static List<CustomRequestType> GetOtherVacation()
        {
            ProcessDataSetTableAdapters.LawTableAdapter lawTableAdapter = new ProcessDataSetTableAdapters.LawTableAdapter();
            // These queries pass 0 rather than a LawType value. IsWork is false when the Caption
            // text contains "false"; hourly rows leave IsDaily and IsWork at false.
            var dailySelect = lawTableAdapter.GetDailyVacation(0).Select(n => new CustomRequestType() { ID = n.LawID, Name = n.LawName, IsDaily = true, IsWork = !n.Caption.Contains("false") });
            var hourlySelect = lawTableAdapter.GetHourlyVacation(0).Select(n => new CustomRequestType() { ID = n.LawID, Name = n.LawName });
            List<CustomRequestType> result = new List<CustomRequestType>();
            result.AddRange(dailySelect);
            result.AddRange(hourlySelect);
            return result;
        }

        public static List<CustomRequestType> GetOtherMission()
        {
            ProcessDataSetTableAdapters.LawTableAdapter lawTableAdapter = new ProcessDataSetTableAdapters.LawTableAdapter();
            var dailySelect = lawTableAdapter.GetDailyMission(0).Select(n => new CustomRequestType() { ID = n.LawID, Name = n.LawName, IsDaily = true });
            var hourlySelect = lawTableAdapter.GetHourlyMission(0).Select(n => new CustomRequestType() { ID = n.LawID, Name = n.LawName });
            List<CustomRequestType> result = new List<CustomRequestType>();
            result.AddRange(dailySelect);
            result.AddRange(hourlySelect);
            return result;
        }

        /// <summary>
        /// Four separate queries, each through the same adapter with the law type cast to byte.
        /// </summary>
        public LawUtility(LawType lawType = LawType.Ordinary)
        {
            ProcessDataSetTableAdapters.LawTableAdapter lawTableAdapter = new ProcessDataSetTableAdapters.LawTableAdapter();

            DailyMissions = lawTableAdapter.GetDailyMission((byte)lawType).Select(n => n.LawID).ToList();
            HourlyMissions = lawTableAdapter.GetHourlyMission((byte)lawType).Select(n => n.LawID).ToList();

            // ToDictionary throws ArgumentException if a query returns the same LawID twice. Only
            // the keys are read by the methods here, not the byte values.
            DailyVacation = lawTableAdapter.GetDailyVacation((byte)lawType).ToDictionary(n => n.LawID, n => (byte)n.Child);
            HourlyVacation = lawTableAdapter.GetHourlyVacation((byte)lawType).ToDictionary(n => n.LawID, n => (byte)n.Child);
        }

        /// <summary>
        /// The fixed id 320 counts as a daily mission even when it is absent from the loaded list;
        /// the two methods below test each half separately.
        /// </summary>
        public bool IsDailyMission(int id) => id == 320 || DailyMissions.Contains(id);

        public bool IsNormalDailyMission(int id) => id == 320;

        public bool IsOtherDailyMision(int id) => DailyMissions.Contains(id);

        /// <summary>
        /// Same split as daily missions, with 300 as the fixed id.
        /// </summary>
        public bool IsHourlyMission(int id) => id == 300 || HourlyMissions.Contains(id);

        public bool IsNormalHourlyMission(int id) => id == 300;

        public bool IsOtherHourlyMission(int id) => HourlyMissions.Contains(id);

        /// <summary>
        /// The four fixed ids each have their own predicate below. Any other id is an hourly
        /// vacation only if it is a key loaded by the constructor.
        /// </summary>
        public bool IsHourlyVacation(int id)
        {
            switch (id)
            {
                case 30:
                case 61:
                case 83:
                case 70:
                    return true;
            }
            return HourlyVacation.ContainsKey(id);
        }


        /// <summary>
        /// Same pattern as hourly vacations, with 10, 50, 60 and 80 as the fixed ids.
        /// </summary>
        public bool IsDailyVacation(int id)
        {
            switch (id)
            {
                case 10:
                case 50:
                case 60:
                case 80:
                    return true;
            }
            return DailyVacation.ContainsKey(id);
        }

        /// <summary>
        /// Created during type initialization, which runs the constructor's database queries; an
        /// exception there surfaces as TypeInitializationException.
        /// </summary>
        public static readonly LawUtility Instance = new LawUtility(LawType.Ordinary);


        /// <summary>
        /// Checks only the loaded ids, so the fixed ids return false here unless the table also
        /// lists them.
        /// </summary>
        public bool IsOtherDailyVacation(int id) => DailyVacation.ContainsKey(id);

        public bool IsRightfulDailyVacation(int id) => id == 10;

        public bool IsOtherHourlyVacation(int id) => HourlyVacation.ContainsKey(id);

        public bool IsRightfulHourlyVacation(int id) => id == 30;

        public bool IsMedicalDailyVacation(int id) => id == 50;

        public bool IsNoSalaryDailyVacation(int id) => id == 60;

        public bool IsNoSalaryHourlyVacation(int id) => id == 61;

        public bool IsLactatingVacation(int id) => id == 83;

        public bool IsMissionRestVacation(int id) => id == 70;

        public bool IsParturtionVacation(int id) => id == 80;

        public bool IsOverRequest(int id) => id == 100;
    }

    /// <summary>
    /// Row type returned by GetOtherVacation and GetOtherMission.
    /// </summary>
    public class CustomRequestType
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool IsDaily { get; set; }
        public bool IsWork { get; set; }
    }
}
