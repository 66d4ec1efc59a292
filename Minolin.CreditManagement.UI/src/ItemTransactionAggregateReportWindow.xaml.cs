/*
 * Lets the user pick a target group and an optional date range, then shows an aggregate
 * item-transaction report. The constructor attaches the client socket's completion handlers, shows
 * the busy indicator and requests the group list, which fills the view model bound as DataContext.
 * The report button checks the dates and requests the report using the group and dates from that
 * view model. The report completion fills a Stimulsoft report from a packed template and hands it
 * to ReportRendering, hiding the indicator after the viewer opens or on an error.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using Stimulsoft.Report;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using Minolin.CreditManagement.UI.Properties;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ItemTransactionAggregateReportWindow.xaml
    /// </summary>
    public partial class ItemTransactionAggregateReportWindow : Window
    {
        /// <summary>
        /// One client per window; both completion handlers are raised by it, so they are attached
        /// before the first async call.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private ItemReportViewModel prvViewModel;

        public ItemTransactionAggregateReportWindow()
        {
            InitializeComponent();

            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new ItemReportViewModel();

            // Attaching before GetGroupsAsync ensures the groups completion cannot be raised with
            // no handler.
            prvClientSocket.GetItemTransactionAggregateReportCompleted += prvClientSocket_GetItemTransactionAggregateReportCompleted;
            prvClientSocket.GetGroupsCompleted += prvClientSocket_GetGroupsCompleted;

            uxBusyIndicator.Show();

            prvClientSocket.GetGroupsAsync(App.Token);

            DataContext = prvViewModel;
        }

        private void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            // Hidden before branching, so the indicator is gone on success and on both error
            // paths.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Zero is handled as success; any other code is turned into message text by
                // App.GetMessage.
                if (e.Result == 0)
                {
                    // Only groups whose Target flag is true are offered for selection.
                    prvViewModel.Groups = e.Groups.Where(n => n.Target).ToList();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // A transport or call failure sets e.Error; GetMessage then gets null instead of a
                // result code.
                ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetItemTransactionAggregateReportCompleted(object sender, ClientSocketClass.GetItemTransactionAggregateReportCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == 0)
                {
                    // Hides the indicator, logs and shows the error. Used by the catch below and,
                    // through the Dispatcher, when Render fails on the pool thread.
                    void ShowReportError(Exception ex)
                    {
                        uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetItemTransactionAggregateReportCompleted" + e.Result,
                            LoggingLevel.ErrorDetails);
                        ExMessageBoxWpf.Show(
                            String.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex),
                            "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                    }

                    try
                    {
                        // The business-object name and variable names below must match those
                        // defined in the packed template. The indicator stays visible until the
                        // viewer opens or ShowReportError runs.
                        StiReport report = new StiReport();
                        report.LoadPackedReport(Minolin.CreditManagement.UI.Properties.Resources.ItemTransactionAggregateReport);
                        report.Compile();
                        report.RegBusinessObject("ItemTransactionAggregateReport", e.ItemTransactions);
                        report["ReportDateTime"] = DateTime.Now;
                        report["Logo"] = Minolin.CreditManagement.UI.Properties.Resources.palizlogo;
                        report["FromDate"] = prvViewModel.FromDate;
                        report["ToDate"] = prvViewModel.ToDate;
                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;

                        // Rendering is passed to ReportRendering with this window's Dispatcher;
                        // the success callback opens the WPF viewer and only then hides the
                        // indicator.
                        ReportRendering.RenderOnPool(Dispatcher, report, () =>
                        {
                            report.ShowWithWpf();
                            uxBusyIndicator.Hide();
                        }, ShowReportError);
                    }
                    catch (Exception ex)
                    {
                        // Failures while loading, compiling or filling the report are caught here
                        // on the UI thread.
                        ShowReportError(ex);
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();
                    Program.Logger.AddLog("Error in prvClientSocket_GetItemTransactionAggregateReportCompleted" + e.Result,
                        LoggingLevel.ErrorDetails);
                    ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(null), "خطا",
                    MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void ItemTransactionReportClick(object sender, RoutedEventArgs e)
        {
            // Stays null when no group is selected, and the request is then sent with a null group
            // ID.
            int? groupID = null;
            if (prvViewModel.SelectedGroup != null)
            {
                groupID = prvViewModel.SelectedGroup.ID;
            }
            // Dates are compared only when both are set, so either may be left empty. Example: a
            // From date of day 10 and a To date of day 5 shows the warning and returns before the
            // indicator is shown, so nothing is requested.
            if (prvViewModel.FromDate != null && prvViewModel.ToDate != null &&
                prvViewModel.FromDate.Value > prvViewModel.ToDate.Value)
            {
                ExMessageBoxWpf.Show("لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning, this);
                return;
            }
            uxBusyIndicator.Show();
            // A pool work item posts the request back to the UI thread through the Dispatcher, so
            // this handler returns first. groupID is captured now, but the dates are read when the
            // posted call runs.
            ThreadPool.QueueUserWorkItem(n =>
            {
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    prvClientSocket.GetItemTransactionAggregateReportAsync(App.Token, groupID, prvViewModel.FromDate,
                    prvViewModel.ToDate);
                }));
            });
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
            // return false.
            DialogResult = false;
        }
    }

    /// <summary>
    /// Values are stored through DataEntity under string keys equal to the property names. The
    /// window reads SelectedGroup, FromDate and ToDate from it when a report is requested.
    /// </summary>
    public class ItemReportViewModel : DataEntity
    {
        public System.Collections.Generic.List<Group> Groups
        {
            get { return GetValue<System.Collections.Generic.List<Group>>("Groups"); }
            set { SetValue<System.Collections.Generic.List<Group>>("Groups", value); }
        }

        public Group SelectedGroup
        {
            get { return GetValue<Group>("SelectedGroup"); }
            set { SetValue<Group>("SelectedGroup", value); }
        }

        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue<DateTime?>("FromDate", value); }
        }

        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue<DateTime?>("ToDate", value); }
        }
    }
}
