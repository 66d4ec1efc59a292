/*
 * Describes a device schedule as ScheduleType flags with a start date, day step and times, checks
 * the flag mix, and expands the schedule into run times. GetTimePeriods walks forward pass by
 * pass, choosing days by calendar or by DayCount steps and moments by a fixed step or by listed
 * times, and returns millisecond offsets. Equals compares two schedules through these expansions
 * over one week, and Serialize and Deserialize carry a schedule as Base64 data contract XML.
 */
using Solmevel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace ="http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    [Serializable]
    [KnownType(typeof(ScheduleType))]
    public class Scheduling
    {
        /// <summary>
        /// Accepts a null Type, or InheritedFromParent without SpecialSchedule; otherwise
        /// SpecialSchedule must be set with exactly one of DayCounter and EveryDay, exactly one of
        /// TimeCounter and EveryTime, DayCount above zero under DayCounter, and Times not empty.
        /// SpecialSchedule|EveryDay|TimeCounter with Times [08:00] passes;
        /// SpecialSchedule|DayCounter|EveryDay fails.
        /// </summary>
        public bool Validate()
        {
            if (this.Type.HasValue)
            {
                if ((this.Type.Value & ScheduleType.InheritedFromParent) == ScheduleType.InheritedFromParent)
                {
                    if ((this.Type.Value & ScheduleType.SpecialSchedule) == ScheduleType.SpecialSchedule)
                    {
                        return false;
                    }
                }
                else if ((this.Type.Value & ScheduleType.SpecialSchedule) == ScheduleType.SpecialSchedule)
                {
                    if ((this.Type.Value & ScheduleType.DayCounter) == ScheduleType.DayCounter)
                    {
                        if ((this.Type.Value & ScheduleType.EveryDay) == ScheduleType.EveryDay)
                        {
                            return false;
                        }
                        else if (this.DayCount <= 0)
                        {
                            return false;
                        }
                    }
                    else if ((this.Type.Value & ScheduleType.EveryDay) != ScheduleType.EveryDay)
                        return false;
                    if ((this.Type.Value & ScheduleType.TimeCounter) == ScheduleType.TimeCounter)
                    {
                        if ((this.Type.Value & ScheduleType.EveryTime) == ScheduleType.EveryTime)
                        {
                            return false;
                        }
                    }
                    else if ((this.Type.Value & ScheduleType.EveryTime) != ScheduleType.EveryTime)
                        return false;
                    if (this.Times.Count == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    // With neither InheritedFromParent nor SpecialSchedule, the flags give no way
                    // to run.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the data contract XML to memory and returns it as Base64, the form Deserialize
        /// reads.
        /// </summary>
        public string Serialize()
        {
            var serializer = new DataContractSerializer(typeof(Scheduling));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, this);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Throws FormatException when data is not valid Base64.
        /// </summary>
        public static Scheduling Deserialize(string data)
        {
            var serializer = new DataContractSerializer(typeof(Scheduling));
            using (var stream = new MemoryStream(Convert.FromBase64String(data)))
            {
                return (Scheduling)serializer.ReadObject(stream);
            }
        }

        /// <summary>
        /// Null means no schedule: Validate accepts it and GetTimePeriods returns nothing.
        /// </summary>
        [DataMember]
        public ScheduleType? Type { get; set; }

        /// <summary>
        /// تاریخ شروع برنامه زمانی
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// تعداد روزها برای تکرار برنامه
        /// </summary>
        [DataMember]
        public int DayCount { get; set; }

        /// <summary>
        /// Under EveryTime only the first entry is read, as the step between runs; under
        /// TimeCounter each entry is a time of day.
        /// </summary>
        [DataMember]
        public List<TimeSpan> Times { get; set; }


        #region Method and Functions

        /// <summary>
        /// Covers the seven days from the current local time.
        /// </summary>
        public List<long> GetTimePeriods()
        {
            return GetTimePeriods(DateTime.Now, 7);
        }

        /// <summary>
        /// Returns each run as milliseconds after fromDateTime and leaves out runs at or before it;
        /// only SpecialSchedule yields runs. The limit is checked after each pass, so a pass begun
        /// before the limit adds all its runs, even later ones.
        /// </summary>
        public List<long> GetTimePeriods(DateTime fromDateTime, int days)
        {
            List<long> periods = new List<long>();
            DateTime limit = fromDateTime.AddDays(days);

            if (this.Type.HasValue)
            {
                if ((this.Type.Value & ScheduleType.SpecialSchedule) == ScheduleType.SpecialSchedule)
                {
                    DateTime currentDateTime = fromDateTime;
                    int counter = 1;
                    do
                    {
                        if ((this.Type.Value & ScheduleType.DayCounter) == ScheduleType.DayCounter)
                        {
                            // Each pass jumps to StartDate plus DayCount times the pass number, so
                            // with StartDate set the first jump is one whole interval after the
                            // start; without StartDate the passes count on from fromDateTime itself.
                            if (DayCount != 0)
                                currentDateTime = StartDate?.AddDays(DayCount * counter) ?? fromDateTime.AddDays(DayCount * (counter - 1));
                        }
                        if ((this.Type.Value & ScheduleType.EveryTime) == ScheduleType.EveryTime)
                        {
                            // A run falls one step after the pass start, not at it.
                            var result = this.Times.First();

                            if (result.Ticks < 50000000)
                                result = new TimeSpan(50000000); // حداقل تکرار هر پنج ثانیه

                            DateTime nextDateTime = currentDateTime;

                            // Steps through one calendar day only; the step that crosses midnight
                            // ends the inner loop and becomes the next starting point. It is a run
                            // too, unless DayCounter starts the next pass afresh.
                            bool sameDay;
                            do
                            {
                                nextDateTime = currentDateTime.AddTicks(result.Ticks);
                                sameDay = nextDateTime.Day == currentDateTime.Day;
                                // Example without DayCounter: from 10:00 with a 6-hour step this
                                // adds 16:00 (21,600,000 ms), 22:00 (43,200,000 ms) and 04:00 next
                                // day (64,800,000 ms), where the next pass resumes.
                                if (fromDateTime < nextDateTime && (sameDay || (this.Type.Value & ScheduleType.DayCounter) != ScheduleType.DayCounter))
                                    periods.Add((nextDateTime.Ticks - fromDateTime.Ticks) / 10000);
                                currentDateTime = nextDateTime;
                            } while (sameDay);
                        }
                        else if ((this.Type.Value & ScheduleType.TimeCounter) == ScheduleType.TimeCounter)
                        {
                            DateTime nextDateTime = currentDateTime;

                            // Sorts the caller's list in place, so offsets within a day come out
                            // in time order.
                            Times.Sort();

                            foreach (var item in Times)
                            {
                                // Each time lands on the pass's calendar day; under DayCounter
                                // that day comes from the jump above.
                                nextDateTime = currentDateTime.Date.AddTicks(item.Ticks);
                                if (fromDateTime < nextDateTime)
                                {
                                    // Ticks are 100 ns, so dividing by 10,000 gives milliseconds:
                                    // 08:30 from 08:00 yields 1,800,000.
                                    periods.Add((nextDateTime.Ticks - fromDateTime.Ticks) / 10000);
                                }
                            }

                            // The next pass covers the following day unless DayCounter jumps
                            // elsewhere.
                            currentDateTime = currentDateTime.Date.AddDays(1);
                        }
                        else
                        {
                            // Without a time mode no run is added; moving to the next midnight
                            // still lets the loop reach the limit.
                            currentDateTime = currentDateTime.Date.AddDays(1);
                        }
                        counter += 1;
                    } while (limit > currentDateTime);
                }
            }
            return periods;
        }

        #endregion

        #region Overridde Method

        /// <summary>
        /// Two schedules are equal when both have or both lack a Type and their runs over the same
        /// seven days match minute by minute; the flags themselves are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this)
                return true;
            else if (obj is Scheduling)
            {
                var other = obj as Scheduling;
                if (this.Type.HasValue == other.Type.HasValue)
                {
                    // One shared moment keeps both offset lists on the same origin.
                    var now = DateTime.Now;
                    var otherTimePeriods = other.GetTimePeriods(now, 7);
                    var timePeriods = this.GetTimePeriods(now, 7);
                    if (otherTimePeriods.Count == timePeriods.Count)
                    {
                        /*بررسی دقیقه*/
                        int count = otherTimePeriods.Join(timePeriods, n => n / 60000, n => n / 60000, (s, p) => true).Count();
                        // Runs are paired by whole minute (offset divided by 60,000), and the pair
                        // count must equal the other schedule's run count.
                        if (count == otherTimePeriods.Count)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// One value for every instance keeps equal schedules hashing alike, since Equals compares
        /// computed runs rather than fields.
        /// </summary>
        public override int GetHashCode()
        {
            return 3855;
        }

        #endregion
    }
}
