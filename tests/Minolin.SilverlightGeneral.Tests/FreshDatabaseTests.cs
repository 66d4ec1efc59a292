using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Minolin.Time.Setting;
using Minolin.Time.Silverlight.General;
using Solmevel;
using Xunit;

namespace Minolin.SilverlightGeneral.Tests
{
    public class FreshDatabaseTests
    {
        // The site (088 TimeSettings through 112's options) stores the start date in its fixed form;
        // the client's SettingConverter reads it back whatever the UI culture, and so does the
        // site's own option reader. (The converter is made without its constructor, whose service
        // client Mono cannot configure; it reads the settings dictionary the site answered.)
        [Fact]
        public void StartDateTheSiteStoresReadsBackOnTheClient()
        {
            var date = new DateTime(2026, 12, 13);
            var stored = date.ToString(TimeSettings.ApplicationStartDateFormat, CultureInfo.InvariantCulture);
            Assert.Equal(date, stored.ChangeTypeTo(typeof(DateTime?), CultureInfo.InvariantCulture));
            var settings = (SettingConverter)FormatterServices.GetUninitializedObject(typeof(SettingConverter));
            typeof(SettingConverter).GetField("prvDictionary", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(settings, new Dictionary<string, string> { { "ApplicationStartDate", stored } });
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                foreach (var name in new[] { "en-US", "fa-IR" })
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                    Assert.Equal(date, settings.ApplicationStartDate);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
