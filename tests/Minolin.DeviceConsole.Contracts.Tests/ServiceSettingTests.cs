/*
 * Checks that the clock-tamper settings survive SaveData and a LoadData into a new ServiceSetting.
 * These settings are the last seen date and the conflict flag with its two dates. The test uses
 * the shared instance, which writes CheckTime.ini beside the test binaries.
 */
using System;
using System.IO;
using Minolin.DeviceConsole.ServerTimeMonitoring.Entity;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    public class ServiceSettingTests
    {
        [Fact]
        public void ClockTamperDataIsSavedAndReadBack()
        {
            var before = DateTime.Now;
            var settings = ServiceSetting.Instance;
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CheckTime.ini");
            try
            {
                // The first use stamps LastDate and writes the file.
                Assert.True(File.Exists(file));
                // LastDate must lie between one second before the test began and the moment of the
                // check.
                Assert.InRange(settings.LastDate.Value, before.AddSeconds(-1), DateTime.Now);

                settings.HasDateTimeConflict = true;
                settings.LastDateWithoutConflict = new DateTime(2025, 3, 20, 8, 30, 0);
                settings.NewDateWithConflict = new DateTime(2024, 1, 1, 9, 0, 0);
                settings.SaveData();

                var loaded = new ServiceSetting();
                loaded.LoadData();
                Assert.True(loaded.HasDateTimeConflict);
                Assert.Equal(new DateTime(2025, 3, 20, 8, 30, 0), loaded.LastDateWithoutConflict);
                Assert.Equal(new DateTime(2024, 1, 1, 9, 0, 0), loaded.NewDateWithConflict);
                Assert.Equal(settings.LastDate, loaded.LastDate);
            }
            finally
            {
                // The file is deleted even when an assert fails, so a later run starts without it.
                File.Delete(file);
            }
        }
    }
}
