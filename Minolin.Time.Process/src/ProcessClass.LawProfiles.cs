/*
 * Splits a user's work-group periods into sub-periods with fixed law values, expands those law
 * profiles into daily special-time windows, ranks request items and cuts a shift into presence
 * intervals between traffic records. ProcessLaws reads law values through the table adapters and
 * layers user and work group profile changes onto them in date order. Each LawProfile it emits
 * holds a parsed Detail dictionary keyed by LawID. ProcessSpecialTimes and ProcessTraffics read
 * fixed keys from that dictionary, so they depend on ProcessLaws having filled those keys with the
 * expected boxed types.
 */
using Minolin.Time.Process.ProcessDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Minolin.Time.Process
{
    public static partial class ProcessClass
    {
        /// <summary>
        /// Returns the periods of every work group, concatenated in the order of workGroups. Within
        /// a group, each period closes at the next profile start or end date. Law values change
        /// only between periods, and a period's values are read from mutable LawEntity objects.
        /// Throws InvalidOperationException for a work group without an ID, and whenever the law
        /// lists cannot be aligned.
        /// </summary>
        public static List<LawProfile> ProcessLaws(int userID, List<ProcessedWorkGroup> workGroups, LawUtility lawUtility,
            Settings settings)
        {
            var userProfileTableAdapter = new UserProfileTableAdapter();
            var lastLawProfileDetailTableAdapter = new LastLawProfileDetailTableAdapter();
            var lawProfiles = new List<LawProfile>();
            // These three locals are declared once but rebuilt for each work group, so nothing
            // carries over from one group to the next.
            List<LawEntity> defaultLaws = null;
            List<LawEntity> laws = null;
            Dictionary<int, Tuple<LawEntity, LawEntity, LawEntity, LawEntity>> missions = null;
            foreach (var item in workGroups)
            {
                var processedLaws = new List<LawProfile>();
                if (item.WorkGroupID.HasValue)
                {
                    // The base values come from the last law profile of the work group as of
                    // ProcessedStart. The profile changes below are layered onto these values.
                    var lastLaws = lastLawProfileDetailTableAdapter.GetLastLawProfile(item.WorkGroupID.Value, item.ProcessedStart);
                    defaultLaws = lastLaws.Select(n => new LawEntity { LawID = n.LawID, Value = n.Value, ControlTypeID = n.ControlTypeID }).ToList();
                    missions = new Dictionary<int, Tuple<LawEntity, LawEntity, LawEntity, LawEntity>>();
                    if (lawUtility.HourlyMissions.Count == 0)
                    {
                        // With no hourly missions, laws is the very list built from defaultLaws,
                        // so later value changes act on those objects.
                        laws = defaultLaws;
                    }
                    else
                    {
                        laws = new List<LawEntity>();

                        // Splits defaultLaws in one pass. Each hourly-mission law stays in laws,
                        // and the four entries that follow it go into missions instead. This only
                        // works if every mission ID occurs in defaultLaws in the same order as
                        // HourlyMissions, with four entries after it.
                        var en = defaultLaws.GetEnumerator();
                        en.MoveNext();
                        foreach (var m in lawUtility.HourlyMissions)
                        {
                            while (en.Current.LawID != m)
                            {
                                laws.Add(en.Current);
                                en.MoveNext();
                            }
                            laws.Add(en.Current);
                            en.MoveNext();
                            // Example: if HourlyMissions is [70], the entries after law 70 (say
                            // laws 71 to 74) become Item1 to Item4 of missions[70] and are left
                            // out of laws.
                            var e1 = en.Current;
                            en.MoveNext();
                            var e2 = en.Current;
                            en.MoveNext();
                            var e3 = en.Current;
                            en.MoveNext();
                            var e4 = en.Current;
                            missions.Add(m, Tuple.Create(e1, e2, e3, e4));

                        }
                        // Whatever follows the last mission's four coefficients is copied to laws
                        // unchanged.
                        while (en.MoveNext())
                        {
                            laws.Add(en.Current);
                        }
                    }

                    // The start and end dates of these user and work group profile rows become the
                    // split points of the group's periods.
                    var userProfiles = userProfileTableAdapter.GetUserProfile(userID, item.ProcessedEnd, item.ProcessedStart);

                    var workGroupProfiles = userProfileTableAdapter.GetWorkGroupProfile(item.WorkGroupID.Value,
                        item.ProcessedStart, item.ProcessedEnd);
                    DateTime? lastStart = null;
                    // An open end date counts as ProcessedEnd, and dates outside the group's range
                    // are dropped. Example: range 1st to 10th with one user profile starting on
                    // the 5th and no end gives [5th, 10th].
                    var changedDates = userProfiles
                        .Union(workGroupProfiles)
                        .SelectMany(n => new[] { n.StartDate, n.IsEndDateNull() ? item.ProcessedEnd : n.EndDate })
                        .Where(n => n >= item.ProcessedStart && n <= item.ProcessedEnd)
                        .Distinct()
                        .OrderBy(n => n)
                        .ToList();

                    if (changedDates.Count > 0)
                    {
                        // Both enumerators stay open into the date loop below, which consumes the
                        // profiles that start inside the range.
                        var workGroupEnumerator = userProfiles.GetEnumerator();
                        var hasNextWorkGroup = workGroupEnumerator.MoveNext();

                        var workGroupProfileEnumerator = workGroupProfiles.GetEnumerator();
                        var hasNextWorkGroupProfile = workGroupProfileEnumerator.MoveNext();

                        // Applies every user profile that starts before ProcessedStart, so that
                        // its values are in place when the first period is read.
                        for (; hasNextWorkGroup; hasNextWorkGroup = workGroupEnumerator.MoveNext())
                        {
                            // Breaking here leaves the enumerator on the first profile that starts
                            // inside the range, with hasNextWorkGroup still true. The date loop
                            // picks it up when t reaches its StartDate. This depends on the rows
                            // coming in start-date order.
                            if (workGroupEnumerator.Current.StartDate >= item.ProcessedStart)
                            {
                                break;
                            }
                            var current = workGroupEnumerator.Current;
                            var profileLaws = lastLawProfileDetailTableAdapter.GetLawProfileByUserProfileID(current.ProfileID);

                            // A merge walk over the profile's laws (m) and the working laws (n).
                            // Both are expected to be in ascending LawID order.
                            var m = profileLaws.GetEnumerator();
                            var n = laws.GetEnumerator();
                            while (m.MoveNext() && n.MoveNext())
                            {
                                // A profile law whose ID is a mission ID plus 1 to 4 is a mission
                                // coefficient, and it updates the matching tuple item. For
                                // example, mission 70 and law 72 update Item2. Such laws are
                                // absent from laws, so they must be caught before the alignment
                                // below.
                                if (missions.ContainsKey(m.Current.LawID - 1))
                                {
                                    missions[m.Current.LawID - 1].Item1.SetHPValue(m.Current.Value, current.IsEndDateNull() ? (DateTime?)null : current.EndDate);
                                    m.MoveNext();
                                    continue;
                                }
                                if (missions.ContainsKey(m.Current.LawID - 2))
                                {
                                    missions[m.Current.LawID - 2].Item2.SetHPValue(m.Current.Value, current.IsEndDateNull() ? (DateTime?)null : current.EndDate);
                                    m.MoveNext();
                                    continue;
                                }
                                if (missions.ContainsKey(m.Current.LawID - 3))
                                {
                                    missions[m.Current.LawID - 3].Item3.SetHPValue(m.Current.Value, current.IsEndDateNull() ? (DateTime?)null : current.EndDate);
                                    m.MoveNext();
                                    continue;
                                }
                                if (missions.ContainsKey(m.Current.LawID - 4))
                                {
                                    missions[m.Current.LawID - 4].Item4.SetHPValue(m.Current.Value, current.IsEndDateNull() ? (DateTime?)null : current.EndDate);
                                    m.MoveNext();
                                    continue;
                                }


                                // Moves n forward until it reaches m's LawID, then moves m forward
                                // until it reaches n's. Running out of either list throws
                                // InvalidOperationException.
                                while (n.Current.LawID < m.Current.LawID)
                                {
                                    if (n.MoveNext() == false)
                                    {
                                        throw new InvalidOperationException();
                                    }
                                }
                                while (m.Current.LawID < n.Current.LawID)
                                {
                                    if (m.MoveNext() == false)
                                    {
                                        throw new InvalidOperationException();
                                    }
                                }
                                // Passes the profile's end date, or null when the profile has no
                                // end date, together with the value.
                                n.Current.SetHPValue(m.Current.Value, current.IsEndDateNull() ? (DateTime?)null : current.EndDate);
                            }
                        }

                        // Each date closes the period that began at lastStart. Values are read
                        // before the profiles starting at t are applied, so a period reflects the
                        // state before its closing date.
                        foreach (var t in changedDates)
                        {
                            if (lastStart != null)
                            {
                                var law = new LawProfile
                                {
                                    ProcessedStart = lastStart.Value,
                                    ProcessedEnd = t
                                };
                                // Detail maps each LawID to settings.Parse of the value read at
                                // the period start, parsed by its ControlTypeID.
                                law.Detail = laws.ToDictionary(n => n.LawID, n => settings.Parse(n.GetValue(law.ProcessedStart), n.ControlTypeID, null));
                                // Each hourly mission gets its four coefficients, parsed the same
                                // way and cast to float.
                                law.HourlyMissionsCoef = lawUtility.HourlyMissions
                                    .ToDictionary(n => n, n => Tuple.Create(
                                        (float)settings.Parse(missions[n].Item1.GetValue(law.ProcessedStart), missions[n].Item1.ControlTypeID, null),
                                        (float)settings.Parse(missions[n].Item2.GetValue(law.ProcessedStart), missions[n].Item2.ControlTypeID, null),
                                        (float)settings.Parse(missions[n].Item3.GetValue(law.ProcessedStart), missions[n].Item3.ControlTypeID, null),
                                        (float)settings.Parse(missions[n].Item4.GetValue(law.ProcessedStart), missions[n].Item4.ControlTypeID, null)));
                                processedLaws.Add(law);
                            }
                            else if (t > item.ProcessedStart)
                            {
                                var law = new LawProfile
                                {
                                    ProcessedStart = item.ProcessedStart,
                                    ProcessedEnd = t
                                };

                                // This first period passes the entity itself as the third Parse
                                // argument, where the other periods pass null.
                                law.Detail = laws.ToDictionary(n => n.LawID, n => settings.Parse(n.GetValue(law.ProcessedStart), n.ControlTypeID, n));
                                law.HourlyMissionsCoef = lawUtility.HourlyMissions
                                    .ToDictionary(n => n, n => Tuple.Create(
                                        (float)settings.Parse(missions[n].Item1.GetValue(law.ProcessedStart), missions[n].Item1.ControlTypeID, null),
                                        (float)settings.Parse(missions[n].Item2.GetValue(law.ProcessedStart), missions[n].Item2.ControlTypeID, null),
                                        (float)settings.Parse(missions[n].Item3.GetValue(law.ProcessedStart), missions[n].Item3.ControlTypeID, null),
                                        (float)settings.Parse(missions[n].Item4.GetValue(law.ProcessedStart), missions[n].Item4.ControlTypeID, null)));
                                processedLaws.Add(law);
                            }
                            // A work group profile starting exactly at t is applied here. Only one
                            // such profile is consumed per date.
                            if (hasNextWorkGroupProfile && workGroupProfileEnumerator.Current.StartDate == t)
                            {
                                var profileLaws = lastLawProfileDetailTableAdapter.GetLawProfileByWorkGroupProfileID(workGroupProfileEnumerator.Current.ProfileID);
                                var m = profileLaws.GetEnumerator();
                                var n = laws.GetEnumerator();
                                while (m.MoveNext() && n.MoveNext())
                                {
                                    if (missions.ContainsKey(m.Current.LawID - 1))
                                    {
                                        // Work group profile values replace Value directly rather
                                        // than going through SetHPValue, so no end date is
                                        // attached.
                                        missions[m.Current.LawID - 1].Item1.Value = m.Current.Value;
                                        m.MoveNext();
                                        continue;
                                    }
                                    if (missions.ContainsKey(m.Current.LawID - 2))
                                    {
                                        missions[m.Current.LawID - 2].Item2.Value = m.Current.Value;
                                        m.MoveNext();
                                        continue;
                                    }
                                    if (missions.ContainsKey(m.Current.LawID - 3))
                                    {
                                        missions[m.Current.LawID - 3].Item3.Value = m.Current.Value;
                                        m.MoveNext();
                                        continue;
                                    }
                                    if (missions.ContainsKey(m.Current.LawID - 4))
                                    {
                                        missions[m.Current.LawID - 4].Item4.Value = m.Current.Value;
                                        m.MoveNext();
                                        continue;
                                    }

                                    while (n.Current.LawID < m.Current.LawID)
                                    {
                                        if (n.MoveNext() == false)
                                        {
                                            throw new InvalidOperationException();
                                        }
                                    }
                                    while (m.Current.LawID < n.Current.LawID)
                                    {
                                        if (m.MoveNext() == false)
                                        {
                                            throw new InvalidOperationException();
                                        }
                                    }
                                    n.Current.Value = m.Current.Value;
                                }
                                hasNextWorkGroupProfile = workGroupProfileEnumerator.MoveNext();
                            }
                            // The user profile is applied after the work group profile at the same
                            // date, so for a law set by both, the user value is applied last.
                            if (hasNextWorkGroup && workGroupEnumerator.Current.StartDate == t)
                            {
                                var profileLaws = lastLawProfileDetailTableAdapter.GetLawProfileByUserProfileID(workGroupEnumerator.Current.ProfileID);
                                var m = profileLaws.GetEnumerator();
                                var n = laws.GetEnumerator();
                                while (m.MoveNext() && n.MoveNext())
                                {
                                    if (missions.ContainsKey(m.Current.LawID - 1))
                                    {
                                        missions[m.Current.LawID - 1].Item1.SetHPValue(m.Current.Value, workGroupEnumerator.Current.IsEndDateNull() ? (DateTime?)null : workGroupEnumerator.Current.EndDate);
                                        m.MoveNext();
                                        continue;
                                    }
                                    if (missions.ContainsKey(m.Current.LawID - 2))
                                    {
                                        missions[m.Current.LawID - 2].Item2.SetHPValue(m.Current.Value, workGroupEnumerator.Current.IsEndDateNull() ? (DateTime?)null : workGroupEnumerator.Current.EndDate);
                                        m.MoveNext();
                                        continue;
                                    }
                                    if (missions.ContainsKey(m.Current.LawID - 3))
                                    {
                                        missions[m.Current.LawID - 3].Item3.SetHPValue(m.Current.Value, workGroupEnumerator.Current.IsEndDateNull() ? (DateTime?)null : workGroupEnumerator.Current.EndDate);
                                        m.MoveNext();
                                        continue;
                                    }
                                    if (missions.ContainsKey(m.Current.LawID - 4))
                                    {
                                        missions[m.Current.LawID - 4].Item4.SetHPValue(m.Current.Value, workGroupEnumerator.Current.IsEndDateNull() ? (DateTime?)null : workGroupEnumerator.Current.EndDate);
                                        m.MoveNext();
                                        continue;
                                    }


                                    while (n.Current.LawID < m.Current.LawID)
                                    {
                                        if (n.MoveNext() == false)
                                        {
                                            throw new InvalidOperationException();
                                        }
                                    }
                                    while (m.Current.LawID < n.Current.LawID)
                                    {
                                        if (m.MoveNext() == false)
                                        {
                                            throw new InvalidOperationException();
                                        }
                                    }
                                    n.Current.SetHPValue(m.Current.Value, workGroupEnumerator.Current.IsEndDateNull() ? (DateTime?)null : workGroupEnumerator.Current.EndDate);
                                }
                                // Moves on to the next user profile. It is applied only if its
                                // StartDate equals a later split date.
                                hasNextWorkGroup = workGroupEnumerator.MoveNext();
                            }

                            lastStart = t;
                        }
                    }
                    else
                    {
                        // With no split dates, the whole group range becomes the single tail
                        // period below.
                        lastStart = item.ProcessedStart;
                    }

                    // Covers the stretch from the last split date to ProcessedEnd. In the
                    // 1st-to-10th example, the last date is the 10th, so no tail is added.
                    if (lastStart.Value < item.ProcessedEnd)
                    {
                        var law = new LawProfile
                        {
                            ProcessedStart = lastStart.Value,
                            ProcessedEnd = item.ProcessedEnd
                        };
                        // Unlike the periods above, the tail reads values at ProcessedEnd rather
                        // than at its start.
                        law.Detail = laws.ToDictionary(n => n.LawID, n => settings.Parse(n.GetValue(law.ProcessedEnd), n.ControlTypeID, null));
                        law.HourlyMissionsCoef = lawUtility.HourlyMissions
                            .ToDictionary(n => n, n => Tuple.Create(
                                (float)settings.Parse(missions[n].Item1.GetValue(law.ProcessedEnd), missions[n].Item1.ControlTypeID, null),
                                (float)settings.Parse(missions[n].Item2.GetValue(law.ProcessedEnd), missions[n].Item2.ControlTypeID, null),
                                (float)settings.Parse(missions[n].Item3.GetValue(law.ProcessedEnd), missions[n].Item3.ControlTypeID, null),
                                (float)settings.Parse(missions[n].Item4.GetValue(law.ProcessedEnd), missions[n].Item4.ControlTypeID, null)));
                        processedLaws.Add(law);
                    }
                }
                else
                {
                    // Every processed work group must carry a WorkGroupID.
                    throw new InvalidOperationException("No workgroup");
                }
                // The group's periods are appended only after the whole group is processed, so an
                // exception leaves none of its periods in the result.
                lawProfiles.AddRange(processedLaws);
            }

            return lawProfiles;
        }

        /// <summary>
        /// Expands each law profile into time windows for every day of its range. The base window,
        /// LawID 400, is timed by Detail[401] and Detail[402]. Windows 410, 420 and 430 are added
        /// when their flag is set, timed by the following two keys. A missing key throws
        /// KeyNotFoundException, and a value of another type throws InvalidCastException.
        /// </summary>
        public static List<SpecialTimeItem> ProcessSpecialTimes(List<LawProfile> lawProfiles)
        {
            var specialTimes = new List<SpecialTimeItem>();
            var list = new List<SpecialTimeEntity>();
            SpecialTimeItem item = null;
            foreach (var lp in lawProfiles)
            {
                // The window list is rebuilt for each profile, since flags and times can differ
                // between periods.
                list.Clear();
                list.Add(new SpecialTimeEntity { ID = 1, LawID = 400, Start = (TimeSpan)lp.Detail[401], End = (TimeSpan)lp.Detail[402] });

                if ((bool)lp.Detail[410])
                {
                    list.Add(new SpecialTimeEntity { ID = 2, LawID = 410, Start = (TimeSpan)lp.Detail[411], End = (TimeSpan)lp.Detail[412] });
                }
                if ((bool)lp.Detail[420])
                {
                    list.Add(new SpecialTimeEntity { ID = 3, LawID = 420, Start = (TimeSpan)lp.Detail[421], End = (TimeSpan)lp.Detail[422] });
                }
                if ((bool)lp.Detail[430])
                {
                    list.Add(new SpecialTimeEntity { ID = 4, LawID = 430, Start = (TimeSpan)lp.Detail[431], End = (TimeSpan)lp.Detail[432] });
                }
                // Steps through each day from ProcessedStart while before ProcessedEnd, so a range
                // of 3 days yields windows for 3 days.
                for (var st = lp.ProcessedStart; st < lp.ProcessedEnd; st = st.AddDays(1))
                {
                    // With only the base window, each day gets one whole-day item and the 401/402
                    // times are not used.
                    if (list.Count == 1)
                    {
                        item = new SpecialTimeItem { ID = 1, LawID = 400, Start = st, End = st.AddDays(1) };
                        specialTimes.Add(item);
                        continue;
                    }
                    // Windows are processed in order of start time, so a day's items are appended
                    // in that order.
                    foreach (var l in list.OrderBy(n => n.Start))
                    {
                        // A start later than the end means the window wraps past midnight. It
                        // yields a morning piece from midnight to End, if End is above zero, and
                        // an evening piece from Start to the next midnight.
                        if (l.Start > l.End)
                        {
                            if (l.End > TimeSpan.Zero)
                            {
                                item = new SpecialTimeItem { ID = l.ID, LawID = l.LawID, Start = st, End = st.Add(l.End) };
                                // Example: windows A 08:00 to 16:00 and B 22:00 to 06:00 with C
                                // items already in the list. A is added at index C. B's morning
                                // piece is inserted at (C + 1) - 2 + 1 = C, before A, and its
                                // evening piece is appended after A.
                                specialTimes.Insert(specialTimes.Count - list.Count + 1, item);
                            }

                            item = new SpecialTimeItem { ID = l.ID, LawID = l.LawID, Start = st.Add(l.Start), End = st.AddDays(1) };
                            specialTimes.Add(item);

                            continue;
                        }
                        if (l.Start < l.End)
                        {
                            item = new SpecialTimeItem { ID = l.ID, LawID = l.LawID, Start = st.Add(l.Start), End = st.Add(l.End) };
                            specialTimes.Add(item);
                            continue;
                        }
                        {
                            // Equal start and end times give a whole-day item.
                            item = new SpecialTimeItem { ID = l.ID, LawID = l.LawID, Start = st, End = st.AddDays(1) };
                            specialTimes.Add(item);
                            continue;
                        }
                    }
                }
            }
            return specialTimes;
        }

        /// <summary>
        /// Assigns a Rank to each request item from its type and subtype, using the utility's
        /// classification. The first matching check wins. Items that match no case keep their
        /// current Rank.
        /// </summary>
        private static void SetRank(this ProcessedRequest item, LawUtility utility)
        {
            foreach (var ri in item.Items)
            {
                // Overtime items count only with subtype 100, which gets rank 12. Other overtime
                // subtypes fall through to the checks below.
                if (ri.RequestTypeID == RequestType.Over && ri.RequestSubTypeID == 100)
                {
                    ri.Rank = 12;
                    continue;
                }
                // Group items rank 13 only for the two listed subtypes. Any other group item is
                // left as it is.
                if (ri.RequestTypeID == RequestType.Group)
                {
                    if (ri.RequestSubTypeID == -10006)
                    {
                        ri.Rank = 13;
                        continue;
                    }
                    if (ri.RequestSubTypeID == -10007)
                    {
                        ri.Rank = 13;
                        continue;
                    }
                    continue;
                }
                // Daily missions get 11 and hourly missions get 10. They are tested in that order,
                // so a subtype classed as both gets 11.
                if (ri.RequestTypeID == RequestType.Mission)
                {
                    if (utility.IsDailyMission(ri.RequestSubTypeID))
                    {
                        ri.Rank = 11;
                        continue;
                    }
                    if (utility.IsHourlyMission(ri.RequestSubTypeID))
                    {
                        ri.Rank = 10;
                        continue;
                    }
                    continue;
                }
                // Vacation subtypes are tested in the listed order, and the ranks run from 0 to 9
                // across these classes.
                if (ri.RequestTypeID == RequestType.Vacation)
                {
                    if (utility.IsRightfulDailyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 1;
                        continue;
                    }
                    if (utility.IsRightfulHourlyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 0;
                        continue;
                    }
                    if (utility.IsOtherDailyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 9;
                        continue;
                    }
                    if (utility.IsOtherHourlyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 8;
                        continue;
                    }
                    if (utility.IsMedicalDailyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 2;
                        continue;
                    }
                    if (utility.IsNoSalaryHourlyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 3;
                        continue;
                    }
                    if (utility.IsNoSalaryDailyVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 4;
                        continue;
                    }
                    if (utility.IsMissionRestVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 7;
                        continue;
                    }
                    if (utility.IsParturtionVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 5;
                        continue;
                    }
                    if (utility.IsLactatingVacation(ri.RequestSubTypeID))
                    {
                        ri.Rank = 6;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Yields consecutive intervals covering the shift, bounded by traffic times and by the
        /// shift's start and end. IsPresent alternates at each traffic. As an iterator, nothing
        /// runs until the result is enumerated, and each enumeration runs it again.
        /// </summary>
        public static IEnumerable<TrafficItem> ProcessTraffics(this ProcessedShiftItem shiftItem)
        {
            if (shiftItem.HasValidTraffics)
            {
                // Presence before the first traffic is true only when law 570 is set, law 575 is
                // not, and the first traffic is not Enter, TransportDelay or OrganizationDelay.
                // Otherwise the first interval counts as absent.
                var enter = (bool)shiftItem.LawProfile.Detail[570] && !(bool)shiftItem.LawProfile.Detail[575] ? shiftItem.Traffics.Count > 0 && (shiftItem.Traffics[0].TrafficTypeID != TrafficType.Enter && shiftItem.Traffics[0].TrafficTypeID != TrafficType.TransportDelay && shiftItem.Traffics[0].TrafficTypeID != TrafficType.OrganizationDelay) : false;
                Traffic lastTraffic = null;

                for (int i = 0; i < shiftItem.Traffics.Count; i++)
                {
                    var traffic = shiftItem.Traffics[i];
                    if (lastTraffic == null)
                    {
                        // No leading interval is produced when the first traffic is at or before
                        // ProcessedStart. The flag still flips, so the next interval keeps the
                        // alternation.
                        if (traffic.TrafficDate > shiftItem.ProcessedStart)
                        {
                            var trafficItem = new TrafficItem { Start = shiftItem.ProcessedStart, StartType = traffic.TrafficTypeID, End = traffic.TrafficDate, EndType = traffic.TrafficTypeID, IsPresent = enter };
                            yield return trafficItem;
                        }
                    }
                    else
                    {
                        // Each interval between two traffics carries both traffic types.
                        var trafficItem = new TrafficItem { Start = lastTraffic.TrafficDate, StartType = lastTraffic.TrafficTypeID, End = traffic.TrafficDate, EndType = traffic.TrafficTypeID, IsPresent = enter };
                        yield return trafficItem;
                    }
                    lastTraffic = traffic;
                    // Example: shift 07:00 to 17:00, Enter at 08:00, Exit at 16:00, with law 570
                    // set and 575 not. This gives 07:00 to 08:00 absent, 08:00 to 16:00 present
                    // and 16:00 to 17:00 absent.
                    enter = !enter;
                }
                // With valid but no traffic records, the whole shift is one Unknown interval. Here
                // the flag is false because the Count check failed.
                if (lastTraffic == null)
                {
                    var trafficItem = new TrafficItem { Start = shiftItem.ProcessedStart, StartType = TrafficType.Unknown, End = shiftItem.ProcessedEnd, EndType = TrafficType.Unknown, IsPresent = enter };
                    yield return trafficItem;
                }
                else if (lastTraffic.TrafficDate < shiftItem.ProcessedEnd)
                {
                    var trafficItem = new TrafficItem { Start = lastTraffic.TrafficDate, StartType = lastTraffic.TrafficTypeID, End = shiftItem.ProcessedEnd, EndType = lastTraffic.TrafficTypeID, IsPresent = enter };
                    yield return trafficItem;
                }
            }
            else
            {
                // Without valid traffics, the shift is one Unknown interval and IsPresent keeps
                // its default.
                var trafficItem = new TrafficItem { Start = shiftItem.ProcessedStart, StartType = TrafficType.Unknown, End = shiftItem.ProcessedEnd, EndType = TrafficType.Unknown };
                yield return trafficItem;
            }
        }
    }
}
