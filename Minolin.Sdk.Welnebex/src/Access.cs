/*
 * Models an access-control schedule as fixed-size containers. AccessWeeks and AccessDays each hold
 * eight slots, a week holds seven days, a day holds five time sections, and each section is a
 * start/end pair of times. The week and day collections stamp each stored object with its slot
 * number plus one in an internal UID, so the object records where it sits; the group collection
 * does not. AccessGroup is a nine-slot membership set filled from users' AccessGroupID values, and
 * it converts to a decimal-digit code. Holidays keeps up to thirty non-overlapping date ranges,
 * and Access and AccessUser bundle these pieces with per-device and per-user settings.
 */
using System;
using System.Linq;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Eight week slots, reachable by zero-based index or by the named properties One to Eight.
    /// Both paths write the same backing fields and set the same UID.
    /// </summary>
    public class AccessWeeks
    {
        /// <summary>
        /// Backing fields for the slots. The indexer and the named properties both read and write
        /// these, so each access path sees changes made through the other.
        /// </summary>
        private AccessWeek prvOne;
        private AccessWeek prvTwo;
        private AccessWeek prvThree;
        private AccessWeek prvFour;
        private AccessWeek prvFive;
        private AccessWeek prvSix;
        private AccessWeek prvSeven;
        private AccessWeek prvEight;

        /// <summary>
        /// Index 0 to 7 maps to slots One to Eight. Any other index reads as null, and a write to
        /// it does nothing.
        /// </summary>
        public AccessWeek this[int parameter]
        {
            get 
            {
                switch(parameter)
                {
                    case 0: return prvOne;
                    case 1: return prvTwo;
                    case 2: return prvThree;
                    case 3: return prvFour;
                    case 4: return prvFive;
                    case 5: return prvSix;
                    case 6: return prvSeven;
                    case 7: return prvEight;
                    default: return null;
                }
            }
            set
            {
                switch (parameter)
                {
                    // The value must not be null, because its UID is written right after it is
                    // stored. Index 0 gives UID 1 and index 7 gives UID 8.
                    case 0: prvOne = value;value.UID = 1; break;
                    case 1: prvTwo = value; value.UID = 2; break;
                    case 2: prvThree = value; value.UID = 3; break;
                    case 3: prvFour = value; value.UID = 4; break;
                    case 4: prvFive = value; value.UID = 5; break;
                    case 5: prvSix = value; value.UID = 6; break;
                    case 6: prvSeven = value; value.UID = 7; break;
                    case 7: prvEight = value; value.UID = 8; break;
                }
            }
        }

        /// <summary>
        /// The named setters follow the same UID rule as the indexer, so setting Three or this[2]
        /// both leave UID 3.
        /// </summary>
        public AccessWeek One { get => prvOne; set { prvOne = value; value.UID = 1; } }
        public AccessWeek Two { get => prvTwo; set { prvTwo = value; value.UID = 2; } }
        public AccessWeek Three { get => prvThree; set { prvThree = value; value.UID = 3; } }
        public AccessWeek Four { get => prvFour; set { prvFour = value; value.UID = 4; } }
        public AccessWeek Five { get => prvFive; set { prvFive = value; value.UID = 5; } }
        public AccessWeek Six { get => prvSix; set { prvSix = value; value.UID = 6; } }
        public AccessWeek Seven { get => prvSeven; set { prvSeven = value; value.UID = 7; } }
        public AccessWeek Eight { get => prvEight; set { prvEight = value; value.UID = 8; } }
    }

    /// <summary>
    /// Seven days, from Monday at index 0 to Sunday at index 6. Unlike the collections, this
    /// indexer does not touch the days' UIDs.
    /// </summary>
    public class AccessWeek
    {
        /// <summary>
        /// Set only by AccessWeeks when this week is placed in a slot. It stays 0 for a week that
        /// was never stored there.
        /// </summary>
        internal byte UID;

        public AccessDay this[int parameter]
        {
            get
            {
                switch(parameter)
                {
                    case 0: return Monday;
                    case 1: return Tuesday;
                    case 2: return Wednesday;
                    case 3: return Thursday;
                    case 4: return Friday;
                    case 5: return Saturday;
                    case 6: return Sunday;
                    default : return null;
                }
            }
            set
            {
                switch (parameter)
                {
                    case 0: Monday = value; break;
                    case 1: Tuesday = value; break;
                    case 2: Wednesday = value; break;
                    case 3: Thursday = value; break;
                    case 4: Friday = value; break;
                    case 5: Saturday = value; break;
                    case 6: Sunday = value; break;
                }
            }
        }

        public AccessDay Monday { get; set; }
        public AccessDay Tuesday { get; set; }
        public AccessDay Wednesday { get; set; }
        public AccessDay Thursday { get; set; }
        public AccessDay Friday { get; set; }
        public AccessDay Saturday { get; set; }
        public AccessDay Sunday { get; set; }

        /// <summary>
        /// Each day is compared with !=. Because AccessDay declares no == operator, this is a
        /// reference comparison, so two weeks are equal only when all seven places hold the very
        /// same day objects or are both null.
        /// </summary>
        public override bool Equals(object obj)
        {
            AccessWeek accessWeek = obj as AccessWeek;
            if (accessWeek == null)
                return false;
            else if (accessWeek.Monday != Monday)
                return false;
            else if (accessWeek.Tuesday != Tuesday)
                return false;
            else if (accessWeek.Wednesday != Wednesday)
                return false;
            else if (accessWeek.Thursday != Thursday)
                return false;
            else if (accessWeek.Friday != Friday)
                return false;
            else if (accessWeek.Saturday != Saturday)
                return false;
            else if (accessWeek.Sunday != Sunday)
                return false;
            else return true;
        }
        public override int GetHashCode()=> base.GetHashCode();
    }

    /// <summary>
    /// Same eight-slot layout and UID stamping as AccessWeeks, but it holds days directly.
    /// </summary>
    public class AccessDays
    {
        private AccessDay prvOne;
        private AccessDay prvTwo;
        private AccessDay prvThree;
        private AccessDay prvFour;
        private AccessDay prvFive;
        private AccessDay prvSix;
        private AccessDay prvSeven;
        private AccessDay prvEight;

        public AccessDay this[int parameter]
        {
            get
            {
                switch (parameter)
                {
                    case 0: return prvOne;
                    case 1: return prvTwo;
                    case 2: return prvThree;
                    case 3: return prvFour;
                    case 4: return prvFive;
                    case 5: return prvSix;
                    case 6: return prvSeven;
                    case 7: return prvEight;
                    default: return null;
                }
            }
            set
            {
                switch (parameter)
                {
                    // As in AccessWeeks, the value cannot be null because its UID is set right
                    // after it is stored.
                    case 0: prvOne = value; value.UID = 1; break;
                    case 1: prvTwo = value; value.UID = 2; break;
                    case 2: prvThree = value; value.UID = 3; break;
                    case 3: prvFour = value; value.UID = 4; break;
                    case 4: prvFive = value; value.UID = 5; break;
                    case 5: prvSix = value; value.UID = 6; break;
                    case 6: prvSeven = value; value.UID = 7; break;
                    case 7: prvEight = value; value.UID = 8; break;
                }
            }
        }

        public AccessDay One { get => prvOne; set { prvOne = value; value.UID = 1; } }
        public AccessDay Two { get => prvTwo; set { prvTwo = value; value.UID = 2; } }
        public AccessDay Three { get => prvThree; set { prvThree = value; value.UID = 3; } }
        public AccessDay Four { get => prvFour; set { prvFour = value; value.UID = 4; } }
        public AccessDay Five { get => prvFive; set { prvFive = value; value.UID = 5; } }
        public AccessDay Six { get => prvSix; set { prvSix = value; value.UID = 6; } }
        public AccessDay Seven { get => prvSeven; set { prvSeven = value; value.UID = 7; } }
        public AccessDay Eight { get => prvEight; set { prvEight = value; value.UID = 8; } }
    }

    /// <summary>
    /// Five time sections per day, indexed 0 to 4. Indexes outside that range read as null, and
    /// writes to them are dropped.
    /// </summary>
    public class AccessDay
    {
        /// <summary>
        /// Stamped by AccessDays with slot number plus one. A day that is only referenced from a
        /// week keeps whatever value it last received.
        /// </summary>
        internal byte UID;

        public AccessSection this[int parameter]
        {
            get
            {
                switch (parameter)
                {
                    case 0: return SectionOne;
                    case 1: return SectionTwo;
                    case 2: return SectionThree;
                    case 3: return SectionFour;
                    case 4: return SectionFive;
                    default: return null;
                }
            }
            set
            {
                switch (parameter)
                {
                    case 0: SectionOne = value; break;
                    case 1: SectionTwo = value; break;
                    case 2: SectionThree = value; break;
                    case 3: SectionFour = value; break;
                    case 4: SectionFive = value; break;
                }
            }
        }

        public AccessSection SectionOne { get; set; }
        public AccessSection SectionTwo { get; set; }
        public AccessSection SectionThree { get; set; }
        public AccessSection SectionFour { get; set; }
        public AccessSection SectionFive { get; set; }

        /// <summary>
        /// Sections are compared with !=, which is a reference comparison here, so the five-minute
        /// tolerance of AccessSection.Equals is not used. Two days are equal only when each slot
        /// holds the same object or both are null.
        /// </summary>
        public override bool Equals(object obj)
        {
            AccessDay accessWeek = obj as AccessDay;
            if (accessWeek == null)
                return false;
            else if (accessWeek.SectionOne != SectionOne)
                return false;
            else if (accessWeek.SectionTwo != SectionTwo)
                return false;
            else if (accessWeek.SectionThree != SectionThree)
                return false;
            else if (accessWeek.SectionFour != SectionFour)
                return false;
            else if (accessWeek.SectionFive != SectionFive)
                return false;
            else return true;
        }
        public override int GetHashCode() => base.GetHashCode();
    }

    public class AccessSection
    {
        public TimeSpan this[int parameter]
        {
            // Index 0 selects Start. Every other index, including negative ones, selects End.
            get => parameter == 0 ? Start : End;
            // The conditional assignment chooses which property to write. The discard only gives
            // the expression somewhere to go.
            set => _ = parameter == 0 ? Start = value : End = value;
        }

        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }

        /// <summary>
        /// Two sections match when both starts and both ends differ by strictly less than five
        /// minutes in either direction. Example: 08:00–12:00 against 08:04–11:57 gives differences
        /// of +4 and -3 minutes, so they are equal. Moving the other start to 08:05 gives exactly
        /// +5, which fails the strict test.
        /// </summary>
        public override bool Equals(object obj)
        {
            AccessSection accessWeek = obj as AccessSection;
            if (accessWeek == null)
                return false;
            else
            {
                TimeSpan space1 = accessWeek.Start - this.Start;
                TimeSpan space2 = accessWeek.End - this.End;

                TimeSpan spaceMax = TimeSpan.FromMinutes(5);
                TimeSpan spaceMin = TimeSpan.FromMinutes(-5);
                if (spaceMin < space1 && space1 < spaceMax && spaceMin < space2 && space2 < spaceMax)
                    return true;
                else return false;
            }
        }
        public override int GetHashCode() => base.GetHashCode();
    }

    /// <summary>
    /// Eight group slots like the other collections, but storing a group stamps no UID.
    /// </summary>
    public class AccessGroups
    {
        private AccessGroup prvOne;
        private AccessGroup prvTwo;
        private AccessGroup prvThree;
        private AccessGroup prvFour;
        private AccessGroup prvFive;
        private AccessGroup prvSix;
        private AccessGroup prvSeven;
        private AccessGroup prvEight;

        public AccessGroup this[int parameter]
        {
            get
            {
                switch (parameter)
                {
                    case 0: return prvOne;
                    case 1: return prvTwo;
                    case 2: return prvThree;
                    case 3: return prvFour;
                    case 4: return prvFive;
                    case 5: return prvSix;
                    case 6: return prvSeven;
                    case 7: return prvEight;
                    default: return null;
                }
            }
            set
            {
                switch (parameter)
                {
                    case 0: prvOne = value; break;
                    case 1: prvTwo = value; break;
                    case 2: prvThree = value; break;
                    case 3: prvFour = value; break;
                    case 4: prvFive = value; break;
                    case 5: prvSix = value; break;
                    case 6: prvSeven = value; break;
                    case 7: prvEight = value; break;
                }
            }
        }

        public AccessGroup One { get => prvOne; set { prvOne = value; } }
        public AccessGroup Two { get => prvTwo; set { prvTwo = value; } }
        public AccessGroup Three { get => prvThree; set { prvThree = value; } }
        public AccessGroup Four { get => prvFour; set { prvFour = value; } }
        public AccessGroup Five { get => prvFive; set { prvFive = value; } }
        public AccessGroup Six { get => prvSix; set { prvSix = value; } }
        public AccessGroup Seven { get => prvSeven; set { prvSeven = value; } }
        public AccessGroup Eight { get => prvEight; set { prvEight = value; } }
    }

    /// <summary>
    /// Nine booleans, one for each AccessGroupID UID from 1 to 9. Index i stands for UID i+1.
    /// </summary>
    public class AccessGroup
    {
        private bool[] prvGroups;

        public AccessGroup()
        {
            // Nine slots, matching the nine IDs that AccessGroupID.Create can hand out.
            prvGroups = new bool[9];
        }
        public bool this[int parameter]
        {
            // Reads out of range return false and writes out of range are dropped, so callers need
            // no bounds check.
            get => parameter >= 0 && parameter < prvGroups.Length ? prvGroups[parameter] : false;
            set { if (parameter >= 0 && parameter < prvGroups.Length)prvGroups[parameter] = value; }
        }

        public void Add(AccessUser accessUser)
        {
            // A user with no Group adds nothing. Otherwise UID 1 to 9 sets slot UID-1, which stays
            // within the array because Create produces no other values.
            if (accessUser.Group is AccessGroupID group)
            {
                prvGroups[group.UID - 1] = true;
            }
        }

        /// <summary>
        /// Builds a decimal number whose digits are the 1-based numbers of the set slots, in
        /// ascending order, and returns null when none are set. Example: slots 0, 2 and 8 set give
        /// 1, then 1*10+3=13, then 13*10+9=139. The largest possible result, 123456789, fits in a
        /// long.
        /// </summary>
        public static implicit operator long?(AccessGroup accessGroup)
        {
            long? allGroup = null;
            for (int i = 0; i < accessGroup.prvGroups.Length; i++)
            {
                if (accessGroup.prvGroups[i])
                {
                    // The first set slot starts the number, and each later one shifts it left by
                    // one decimal digit.
                    if (allGroup is long valid)
                        allGroup = allGroup * 10 + (i + 1);
                    else
                    {
                        allGroup = i + 1;
                    }
                }
            }
            return allGroup;
        }
    }

    /// <summary>
    /// A named date range together with the day schedule that applies during it.
    /// </summary>
    public class Holiday
    {
        public string Name { get; set; }
        public DateTime StartDay { get; set; }
        public DateTime EndDay { get; set; }
        public AccessDay Day { get; set; }
    }

    /// <summary>
    /// A fixed array of thirty holidays, allocated on first use and filled in order, with prvCount
    /// tracking how many are stored.
    /// </summary>
    public class Holidays
    {
        private Holiday[] prvHolidays;
        /// <summary>
        /// The capacity is fixed at thirty and matches both the array size and the check in Add.
        /// </summary>
        public ushort MaxDay { get => 30; }
        public ushort CountDay { get => prvCount; }

        public Holiday this[ushort Index]
        {
            get
            {
                if (prvHolidays == null)
                {
                    prvHolidays = new Holiday[30];
                }
                // Only indexes below the count return a holiday. Anything beyond, including empty
                // slots up to 29, returns null.
                if (Index < prvCount)
                {
                    return prvHolidays[Index];
                }
                else return null;
            }
        }

        /// <summary>
        /// Returns 0 when the holiday is stored, 1 when all thirty places are taken, and 2 when the
        /// new range overlaps an existing one.
        /// </summary>
        public int Add(Holiday holiday)
        {
            if (prvHolidays == null)
            {
                prvHolidays = new Holiday[30];
            }
            if (prvCount < 30)
            {
                // Two ranges overlap when each starts no later than the other ends, so the bounds
                // are inclusive. An existing holiday from day 1 to day 5 rejects a new one from
                // day 5 to day 7, while one from day 6 to day 7 is accepted.
                if (prvHolidays
                    .Where(n => n != null)
                    .Any(n => n.StartDay <= holiday.EndDay && holiday.StartDay <= n.EndDay) == false)
                {
                    prvHolidays[prvCount] = holiday;
                    // The count moves only on success, so slots fill densely from index 0.
                    prvCount++;
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
            else return 1;
        }

        private ushort prvCount = 0;
    }

    /// <summary>
    /// Links a user ID to up to four week schedules, one group and a validity period.
    /// </summary>
    public class AccessUser
    {
        public long UserID { get; set; }
        public AccessWeek WeekZoneOne { get; set; }
        public AccessWeek WeekZoneTwo { get; set; }
        public AccessWeek WeekZoneThree { get; set; }
        public AccessWeek WeekZoneFour { get; set; }
        /// <summary>
        /// The group's UID is what AccessGroup.Add uses to mark membership.
        /// </summary>
        public AccessGroupID Group { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }

    /// <summary>
    /// Device-wide access settings together with the week, day and group collections. Nothing in
    /// this class checks the values it is given.
    /// </summary>
    public class Access
    {
        public int OpenDoorDelay { get; set; }

        public DoorSensorState DoorSensor { get; set; }

        public byte AlarmDelay { get; set; }

        public ThreatState Threat { get; set; }

        public InputAlarmState InputAlarm { get; set; }

        public AntiPassBackState Antipassback { get; set; }

        public Boolean InterLock { get; set; }

        public byte MultiOpen { get; set; }

        public int TryAlarm { get; set; }

        public Boolean Tamper { get; set; }

        public int WeigandFormat { get; set; }

        public int WeigandOutput { get; set; }

        public Boolean CardOutput { get; set; }

        public AccessWeeks AccessWeeks { get; set; }
        public AccessDays AccessDays { get; set; }
        public AccessGroups AccessGroups { get; set; }
    }
}
