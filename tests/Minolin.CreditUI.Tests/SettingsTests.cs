/*
 * Covers LocalSetting's save-and-load round trip through its file beside the program, and Job's
 * batching of completed replies. The first test saves settings and loads them into a new instance.
 * It deletes LocalSetting.ini in finally so later runs start again from the defaults. The second
 * test counts calls with IncreaseHandle and DecreseHandle and expects one report only after
 * EndInitialize and the last reply.
 */
using System.Collections.Generic;
using Minolin.CreditManagement.UI;
using Minolin.CreditManagement.UI.Classes;
using Xunit;

namespace Minolin.CreditUI.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedLocalSettingsAreReadInTheNextSession()
        {
            var saved = new LocalSetting();
            // With no settings file yet, LoadData falls back to local addresses, which the next
            // two asserts check.
            saved.LoadData();
            // Without a settings file the service and the callback endpoint are on this machine.
            Assert.StartsWith("http://127.0.0.1:", saved.ServerAddress);
            Assert.StartsWith("http://127.0.0.1:", saved.CallBackAddress);

            saved.CallBackAddress = "http://127.0.0.1:9100/";
            saved.DefaultReaderID = 3;
            saved.RFReaderPort = "com3";
            saved.PreviousOpenedTabs = new[] { "a", "b" };
            saved.SaveData();
            try
            {
                var loaded = new LocalSetting();
                loaded.LoadData();

                Assert.Equal("http://127.0.0.1:9100/", loaded.CallBackAddress);
                Assert.Equal(3, loaded.DefaultReaderID);
                // DefaultPrinterID was never set before saving, so it loads as null.
                Assert.Null(loaded.DefaultPrinterID);
                Assert.Equal("com3", loaded.RFReaderPort);
                Assert.Equal(new[] { "a", "b" }, loaded.PreviousOpenedTabs);
            }
            finally
            {
                System.IO.File.Delete(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LocalSetting.ini"));
            }
        }

        [Fact]
        public void SettingsSaveReportsOnceAfterTheLastReply()
        {
            var reports = new List<Dictionary<string, object>>();
            // Job hands each finished batch to the callback as one dictionary keyed by reply name.
            var job = new Job(reports.Add);

            job.BeginInitialize();
            job.IncreaseHandle();
            // A reply that comes before the last call is sent does not end the batch.
            job.DecreseHandle("SetCallBackCompleted", null);
            job.IncreaseHandle();
            job.EndInitialize();
            // Two calls were counted and only one reply came, so nothing is reported even after
            // EndInitialize.
            Assert.Empty(reports);

            // This last outstanding reply arrives after EndInitialize, so the report goes out now,
            // holding each reply's value by name.
            job.DecreseHandle("SetSettingsCompleted", "failed");

            var report = Assert.Single(reports);
            Assert.Null(report["SetCallBackCompleted"]);
            Assert.Equal("failed", report["SetSettingsCompleted"]);
        }
    }
}
