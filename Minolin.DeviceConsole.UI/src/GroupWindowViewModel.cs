/*
 * Holds the group dialog's state as DataEntity properties, each read and written by name through
 * GetValue and SetValue. GroupWindow fills it from an existing group, uses it as the DataContext
 * and reads it back when saving. Two properties carry logic. The ScheduleState setter merges a
 * single chosen flag into the current schedule while keeping mutually exclusive flags apart. A
 * change to TimeCount grows or shrinks Times to the same length.
 */
using Solmevel;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Minolin.DeviceConsole.ClientSocket;
using TimeSpan = System.TimeSpan;

namespace Minolin.DeviceConsole.UI
{
    public class GroupWindowViewModel : DataEntity
    {
        public GroupWindowViewModel():base()
        {
            // Times starts empty rather than null, so add mode and the TimeCount handling can use
            // it right away.
            this.Times = new ObservableCollection<TimeCalss>();
        }
        public String GroupName
        {
            get
            {
                return this.GetValue<string>("GroupName");
            }
            set
            {
                this.SetValue("GroupName", value);
            }
        }

        
        public String PublicMessage
        {
            get
            {
                return this.GetValue<string>("PublicMessage");
            }
            set
            {
                this.SetValue("PublicMessage", value);
            }
        }

        public ObservableCollection<ItemTreeEntity> Groups
        {
            get
            {
                return this.GetValue<ObservableCollection<ItemTreeEntity>>("Groups");
            }
            set
            {
                this.SetValue("Groups", value);
            }
        }

        /// <summary>
        /// The tree node chosen as parent; its ObjectID becomes the saved group's ParentID.
        /// </summary>
        public ItemTreeEntity SelectedGroup
        {
            get
            {
                return this.GetValue<ItemTreeEntity>("SelectedGroup");
            }
            set
            {
                this.SetValue("SelectedGroup", value);
            }
        }

        public ScheduleType? ScheduleState
        {
            get
            {
                return this.GetValue<ScheduleType?>("ScheduleState");
            }
            // Null clears the state. Each single flag is combined with the current state, with
            // these pairs replacing each other: Unlimited and Weekly, DailyOnce and DailyCount,
            // TimeInterval and Monthly; other flags stay. With separate bits, Weekly|DailyOnce
            // given DailyCount becomes Weekly|DailyCount. From an empty state every flag except
            // Weekly and Unlimited is combined with Unlimited. Any other value, such as a
            // combination, is stored as given.
            set
            {
                ScheduleType? scheduleType=null;
                if(value.HasValue)
                {
                    scheduleType = this.GetValue<ScheduleType?>("ScheduleState");
                    switch (value.Value)
                    {
                        case ScheduleType.Unlimited:
                            // Clears Weekly and any earlier Unlimited bit, then sets Unlimited.
                            scheduleType = (ScheduleType)((int)(scheduleType ?? ScheduleType.Unlimited) & ~(int)ScheduleType.Weekly & ~(int)ScheduleType.Unlimited ) | ScheduleType.Unlimited;
                            break;
                        case ScheduleType.Weekly:
                            scheduleType = (ScheduleType)((int)(scheduleType ?? ScheduleType.Weekly) & ~(int)ScheduleType.Unlimited) | ScheduleType.Weekly;
                            break;
                        case ScheduleType.DailyOnce:
                            scheduleType = (ScheduleType)((int)(scheduleType ?? ScheduleType.Unlimited) & ~(int)ScheduleType.DailyCount) | ScheduleType.DailyOnce;
                            break;
                        case ScheduleType.TimeInterval:
                            scheduleType = (ScheduleType)((int)(scheduleType ?? ScheduleType.Unlimited) & ~(int)ScheduleType.Monthly) | ScheduleType.TimeInterval;
                            break;
                        case ScheduleType.Monthly:
                            scheduleType = (ScheduleType)((int)(scheduleType ?? ScheduleType.Unlimited) & ~(int)ScheduleType.TimeInterval) | ScheduleType.Monthly;
                            break;
                        case ScheduleType.DailyCount:
                            scheduleType = (ScheduleType)((int)(scheduleType ?? ScheduleType.Unlimited) & ~(int)ScheduleType.DailyOnce) | ScheduleType.DailyCount;
                            break;
                        default:
                            scheduleType = value;
                            break;
                    }
                }

                this.SetValue("ScheduleState", scheduleType);
            }
        }

        /// <summary>
        /// The number of daily times the user wants; any change resizes Times to match.
        /// </summary>
        public int TimeCount
        {
            get
            {
                return this.GetValue<int>("TimeCount");
            }
            set
            {
                 this.SetValue("TimeCount", value);
            }
        }

        public int DayCount
        {
            get
            {
                return this.GetValue<int>("DayCount");
            }
            set
            {
                this.SetValue("DayCount", value);
            }
        }

        /// <summary>
        /// The single time used when DailyOnce is set.
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                return this.GetValue<TimeSpan>("Time");
            }
            set
            {
                 this.SetValue("Time", value);
            }
        }

        /// <summary>
        /// Null here stops a weekly schedule from being saved.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return this.GetValue<DateTime?>("StartDate");
            }
            set
            {
                this.SetValue("StartDate", value);
            }
        }

        public ObservableCollection<TimeCalss> Times
        {
            get
            {
                return this.GetValue<ObservableCollection<TimeCalss>>("Times");
            }
            set
            {
                this.SetValue("Times",value);
            }
        }

        /// <summary>
        /// Runs on each property change before the base notification, and only TimeCount is
        /// handled. Rows are appended at the end, numbered Count+1, or removed from the end, so
        /// Counter stays 1 to n. Example: with 2 rows, TimeCount 4 adds rows 3 and 4; TimeCount 1
        /// then removes rows 4, 3 and 2.
        /// </summary>
        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "TimeCount":
                    if (this.Times.Count < this.TimeCount)
                    {
                        var value = this.TimeCount - this.Times.Count;
                        for (int i = 0; i < value; i++)
                        {
                            this.Times.Insert(this.Times.Count, new TimeCalss()
                            {
                                Counter = this.Times.Count + 1
                            });
                        }
                    }
                    else if (this.Times.Count > this.TimeCount)
                    {
                        var value = this.Times.Count - this.TimeCount;
                        for (int i = 0; i < value; i++)
                        {
                            this.Times.RemoveAt(this.Times.Count - 1);
                        }
                    }
                    break;
            }
            base.OnNotifyPropertyChanged(propertyName);
        }
    }
}
