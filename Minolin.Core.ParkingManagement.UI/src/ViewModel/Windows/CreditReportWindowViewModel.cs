/*
 * Builds and shows a credit-log report from optional filters. Construction starts an asynchronous
 * load of the server settings, which supply the company name and logo. GetReport joins the
 * non-empty filters into a query string and requests Report/GetCreditLogs. It then hands the
 * result to a Stimulsoft report loaded from Reports\Credit.mrt and compiles it. It fills the
 * header variables and shows the report. A failed or empty response shows the server message
 * instead.
 */
using Minolin.Core.Localization;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.Presentation.Controls;
using Minolin.ParkingManagement.Definition;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows
{
    public partial class CreditReportWindowViewModel : ObservableObject
    {
        /// <summary>
        /// Each field becomes a generated property; a null date or blank text leaves that filter
        /// out of the query.
        /// </summary>
        [ObservableProperty]
        public DateTime? _Start;
        [ObservableProperty]
        public DateTime? _End;
        [ObservableProperty]
        public string _NationalCode;
        [ObservableProperty]
        public string _CarPlate;

        public BusyIndicator BusyIndicator { get; set; }
        /// <summary>
        /// This stays null until the settings load finishes, in which case the company fields in
        /// the report are null.
        /// </summary>
        public List<Setting> Settings { get; set; }

        public CreditReportWindowViewModel(BusyIndicator busyIndicator)
        {
            this.BusyIndicator = busyIndicator;
            UpdateList();
        }
        private async void UpdateList()
        {
            var r = await Global.GetAsync<List<Setting>>("Settings");
            if (r.IsSuccess && r.Value != null)
            {
                Settings = r.Value;

                this.OnPropertyChanged(nameof(Settings));
            }
        }
        [RelayCommand]
        async Task GetReport()
        {
            List<string> query = new();
            List<CreditLogReport> logs = new();

            if (Start!=null)
            {
                // The format uses the invariant culture's '/' separator and calendar, and it
                // carries microseconds.
                query.Add("Start=" + Start.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
            }
            if (End!= null)
            {
                // End is formatted exactly like Start so both bounds reach the server in the same
                // shape.
                query.Add("End=" + End.Value.ToString("yyyy/MM/dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));

            }
            if (!string.IsNullOrWhiteSpace(CarPlate))
            {
                query.Add("CarPlate=" + CarPlate);

            }
            if (!string.IsNullOrWhiteSpace(NationalCode))
            {
                query.Add("NationalCode=" + NationalCode);

            }

            // For example, with only CarPlate set to X, this gives CarPlate=X, and the address
            // becomes Report/GetCreditLogs?CarPlate=X.
            var address = string.Join("&", query);
            if (query.Count==0)
            {
                // With no filters, the joined string is empty, so this yields the bare endpoint
                // without a question mark.
                address = "Report/GetCreditLogs" + address;
            }
            else
            {
                address= "Report/GetCreditLogs?" + address;
            }
            BusyIndicator.Show();
            var res = await Global.GetAsync<List<CreditLogReport>>(address);
            BusyIndicator.Hide();

            if (res.IsSuccess && res.Value!=null)
            {
                // The indicator is shown again while the report is loaded, compiled and displayed.
                BusyIndicator.Show();
                logs = res.Value;
                StiReport report = new StiReport();

                // The log list is registered under the name CreditReportLog before the template is
                // loaded.
                report.RegBusinessObject("CreditReportLog", logs);

                report.Load("Reports\\Credit.mrt");
                report.Compile();
                // Variables are assigned after Compile through the report's indexer; ReportTime is
                // local time as hours and minutes.
                report["ReportDate"] = ShamsiDate.Today.ToString();
                report["ReportTime"] = DateTime.Now.ToString("HH:mm");
                // Each value is the first setting with the matching name, or null when none exists
                // or settings never loaded.
                report["CompanyName"] = Settings?.Where(n => n.Name == "CompanyName").Select(n => n.Value).FirstOrDefault();
                report["CompanyLogo"] = Settings?.Where(n => n.Name == "CompanyLogo").Select(n => n.Value).FirstOrDefault();
                // With no current user, this becomes a single space.
                report["ReportOwner"] = Global.CurrentUser?.FirstName + " " + Global.CurrentUser?.LastName;
                report.Show();
                BusyIndicator.Hide();
            }
            else MessageBox.Show(res.Message);
        }
    }
}
