/*
 * Sorts law IDs into daily or hourly missions and vacations. The constructor builds four ID sets
 * from GlobalData.DefaultLaws. Each Is method then checks an ID against fixed IDs, a derived set,
 * or both. The constructor reads GlobalData.DefaultLaws, so that collection must be set before an
 * instance is made.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Minolin.Time.Silverlight.General.GeneralServiceReference;

namespace Minolin.Time.Silverlight.General
{
    public class LawUtility
    {
        public readonly IEnumerable<int> DailyVacation;
        public readonly IEnumerable<int> HourlyVacation;
        public readonly IEnumerable<int> DailyMissions;
        public readonly IEnumerable<int> HourlyMissions;

        public LawUtility()
        {
            // The mission sets are lazy queries, not lists. Each Contains call runs them again
            // against GlobalData.DefaultLaws as it is at that moment.
            DailyMissions = GlobalData.DefaultLaws.Where(n => n.ParentID == 340).Select(n => n.LawID);
            HourlyMissions = GlobalData.DefaultLaws.Where(n => n.ParentID == 319).Select(n => n.LawID);


            // Top-level, non-systemic laws are the vacation candidates. Each one is joined to its
            // child laws, those whose ParentID equals its LawID. The cast lets the int key match
            // the nullable ParentID.
            var vacations = GlobalData.DefaultLaws.Where(n => n.ParentID == null && !n.IsSystemic);
            // A vacation counts as daily if any child has UnitTypeID 3 or 12. Its ID appears once
            // for each such child, which Contains tolerates. ToList fixes the result at
            // construction.
            DailyVacation = vacations.Join(GlobalData.DefaultLaws, n => (int?)n.LawID, m => m.ParentID, (n, m) => new { List = n, Laws = m })
                .Where(n => n.Laws.UnitTypeID == 3 || n.Laws.UnitTypeID == 12).Select(m => m.List.LawID).ToList();

            // A vacation counts as hourly if any child has UnitTypeID below 3. A vacation with
            // children of both kinds lands in both lists.
            HourlyVacation = vacations.Join(GlobalData.DefaultLaws, n => (int?)n.LawID, m => m.ParentID, (n, m) => new { List = n, Laws = m })
                .Where(n => n.Laws.UnitTypeID < 3).Select(m => m.List.LawID).ToList();
        }

        public bool IsDailyMission(int id) { return id == 320 || DailyMissions.Contains(id); }

        public bool IsHourlyMission(int id) { return id == 300 || HourlyMissions.Contains(id); }

        public bool IsHourlyVacation(int id) { return id == 30 || id == 83 || HourlyVacation.Contains(id); }

        /// <summary>
        /// Fixed IDs are combined with the derived list. For example, IsDailyVacation(50) is true
        /// whatever the lists hold, while IsRightfulDailyVacation(50) is true only if 50 is in
        /// DailyVacation.
        /// </summary>
        public bool IsDailyVacation(int id) { return id == 10 || id == 50 || id == 60 || id == 80 || DailyVacation.Contains(id); }

        public bool IsRightfulDailyVacation(int id) { return id == 10 || DailyVacation.Contains(id); }

        public bool IsRightfulHourlyVacation(int id) { return id == 30 || HourlyVacation.Contains(id); }

        public bool IsMedicalDailyVacation(int id) { return id == 50; }

        public bool IsMedicalHourlyVacation(int id) { return id == 53; }

        public bool IsNoSalaryDailyVacation(int id) { return id == 60; }

        public bool IsLactatingVacation(int id) { return id == 83; }

        public bool IsMissionRestVacation(int id) { return id == 70; }

        public bool IsParturtionVacation(int id) { return id == 80; }
    }
}
