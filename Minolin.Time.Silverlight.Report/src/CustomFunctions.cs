/*
 * Formats report values as text: minute counts become hours and minutes, and Gregorian dates
 * become Shamsi date strings or weekday names through ShamsiDate. The remaining lookups return
 * fixed strings and do not read their arguments.
 */
using Solmevel.Silverlight.Localization;
using System;

namespace Minolin.Time.Silverlight.Report
{
    public class CustomFunctions
    {
        public string GetDualResourceValue(string resourceName, bool itemID)
        {
            return "<NULL>";
        }

        public string GetResourceValue(string resourceName, int itemID)
        {
            return "<NULL>";
        }

        public string GetAuthenticationType(int authenticationTypeID)
        {
            return "<NULL>";
        }

        public string GetRequestType(string requestType)
        {
            return string.Empty;
        }

        public string GetRequestDuration(int duration)
        {
            string result = string.Empty;
            return result;
        }

        public string GetShamsiDate(DateTime dateTime)
        {
            // Any exception from the conversion or the formatting is caught and turned into the
            // text "<NULL>", so a bad date yields that text instead of an error.
            try
            {
                var shDay = ShamsiDate.FromGregorian(dateTime);
                return shDay.ToString();
            }
            catch
            {
                return "<NULL>";
            } 
        }

        public string GetRequestStatus(bool? status)
        {
            string result = string.Empty;
            return result;
        }

        public string GetTimeFromMinutes(int minutes)
        {
            // Integer division and remainder split the minutes, and neither part is zero-padded:
            // 125 gives "2:5" and 60 gives "1:0".
            int h = minutes / 60;
            int m = minutes % 60;
            return string.Format("{0}:{1}", h, m);
        }

        public string GetDayOfWeekName(DateTime dateTime)
        {
            try
            {
                var shDay = ShamsiDate.FromGregorian(dateTime);
                return shDay.DayOfWeekName;
            }
            catch
            {
                return "<NULL>";
            }
        }
    }
}
