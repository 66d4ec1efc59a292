/*
 * Converts the schedule state into a bool for each schedule option control, chosen by a numeric
 * string parameter. In the other direction it turns a control's bool into a single ScheduleType
 * flag for GroupWindowViewModel.ScheduleState's setter to merge.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Windows;
using System.Windows.Data;

namespace Minolin.DeviceConsole.UI
{
    public class ScheduleStateEnableConvertor : IValueConverter
    {
        /// <summary>
        /// Parameters 1 to 6 each test one flag: Unlimited, Weekly, TimeInterval, Monthly,
        /// DailyCount and DailyOnce. Parameters 11 to 14 also require Weekly, so those options are
        /// only true inside a weekly schedule. Parameters 0 and 10 are true whenever any state is
        /// set. A null state or an unlisted parameter gives false, and a parameter that is not an
        /// integer string makes int.Parse throw.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ScheduleType? scheduleType = value as ScheduleType?;
            if(scheduleType.HasValue)
            {
                int sValue = int.Parse(parameter as String);
                switch (sValue)
                {
                    case 0:
                        return true;
                    case 1:
                        return (scheduleType.Value & ScheduleType.Unlimited) == ScheduleType.Unlimited;
                    case 2:
                        return (scheduleType.Value & ScheduleType.Weekly)== ScheduleType.Weekly;
                    case 3:
                        return (scheduleType.Value & ScheduleType.TimeInterval)== ScheduleType.TimeInterval;
                    case 4:
                        return (scheduleType.Value & ScheduleType.Monthly)== ScheduleType.Monthly;
                    case 5:
                        return (scheduleType.Value & ScheduleType.DailyCount)== ScheduleType.DailyCount;
                    case 6:
                        return (scheduleType.Value & ScheduleType.DailyOnce) == ScheduleType.DailyOnce;
                    case 10:
                        return true;
                    case 11:
                        return (scheduleType.Value & ScheduleType.Weekly) == ScheduleType.Weekly;
                    case 12:
                        return (scheduleType.Value & ScheduleType.Weekly) == ScheduleType.Weekly && (scheduleType.Value & ScheduleType.TimeInterval) == ScheduleType.TimeInterval;
                    case 13:
                        return (scheduleType.Value & ScheduleType.Weekly) == ScheduleType.Weekly && (scheduleType.Value & ScheduleType.DailyCount) == ScheduleType.DailyCount;
                    case 14:
                        return (scheduleType.Value & ScheduleType.Weekly) == ScheduleType.Weekly && (scheduleType.Value & ScheduleType.DailyOnce)== ScheduleType.DailyOnce;
                }
            }
            return false;
        }

        /// <summary>
        /// Parameters 1 to 6 map to their flag whether the bool is true or false. Parameter 0 gives
        /// Unlimited only for true and null otherwise; a value that is not a bool also gives null.
        /// Any other parameter returns the integer 0.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var bValue = value as bool?;
            if (bValue.HasValue)
            {
                int sValue = int.Parse(parameter as String);
                switch (sValue)
                {
                    case 0:
                        if (bValue.Value)
                        {
                            return ScheduleType.Unlimited;
                        }
                        break;
                    case 1:
                        return ScheduleType.Unlimited;
                    case 2:
                        return ScheduleType.Weekly;
                    case 3:
                        return ScheduleType.TimeInterval;
                    case 4:
                        return ScheduleType.Monthly;
                    case 5:
                        return ScheduleType.DailyCount;
                    case 6:
                        return ScheduleType.DailyOnce;
                    default:
                        return 0;
                }
            }
            return null;
        }
    }
}
