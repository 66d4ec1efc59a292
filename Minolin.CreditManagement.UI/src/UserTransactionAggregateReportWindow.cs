/*
 * Requests an aggregate of user transactions for a date range, optionally limited to one
 * transaction type, and shows the result as a Stimulsoft report. The click handler checks the
 * dates, shows the busy indicator and sends an asynchronous request through the window's client
 * socket. The completion handler, wired in the constructor, builds the report from a packed
 * template and fills its data and variables from the event result and the shared view model. When
 * a type is selected, the template's type column is removed and its width is shared among the
 * remaining columns.
 */
namespace Minolin.CreditManagement.UI
{
    using Minolin.CreditManagement.ClientSocket;
    using Minolin.Presentation.Controls;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    /// <summary>
    /// Interaction logic for UserTransactionAggregateReportWindow.xaml
    /// </summary>
    public partial class UserTransactionAggregateReportWindow : Window
    {
        public UserTransactionAggregateReportWindow()
        {
            InitializeComponent();
            // The completion handler is attached here, before any click handler can send a
            // request, so every response reaches it.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvClientSocket.GetUserTransactionAggregateReportCompleted += prvClientSocket_GetUserTransactionAggregateReportCompleted;
            // This one instance is both the binding source and what the handlers read, so the
            // dates and selection come straight from the UI.
            prvViewModel = new UserGroupReportViewModel();
            this.Loaded += UserGroupReportWindow_Loaded;
            this.DataContext = prvViewModel;
        }

        #region private

        private ClientSocketClass prvClientSocket;
        private UserGroupReportViewModel prvViewModel;

        /// <summary>
        /// A set e.Error means the call itself failed, and only a generic message is shown;
        /// otherwise e.Result chooses between building the report and showing the message for that
        /// result code.
        /// </summary>
        private void prvClientSocket_GetUserTransactionAggregateReportCompleted(object sender, ClientSocketClass.GetUserTransactionAggregateReportCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.OperationSuccess)
                {
                    // Hides the indicator, logs and shows the error. Used by the catch below and,
                    // through the Dispatcher, when Render fails on the pool thread.
                    void ShowReportError(Exception ex)
                    {
                        uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetUserTransactionAggregateReportCompleted" + e.Result, Solmevel.LoggingLevel.Failure);
                        ExMessageBoxWpf.Show(string.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, GetWindow(this));
                    }

                    try
                    {
                        // A new report is loaded from the template on each response, so column
                        // edits from an earlier run never carry over.
                        StiReport report = new StiReport();
                        report.LoadPackedReport(Properties.Resources.UserTransactionAggregateReport);
                        // With a single type requested, the type column is dropped from the header
                        // and data bands, and the other columns are widened to fill the band.
                        if (prvViewModel.SelectedTransactionType != null)
                        {
                            #region change size of user transaction type

                            var headerBand = (StiHeaderBand)report.Pages[0].Components["HeaderBand1"];
                            var dataBand = (StiDataBand)report.Pages[0].Components["DataBand1"];
                            var footerBand = (StiFooterBand)report.Pages[0].Components["FooterBand1"];
                            var headerOfuserTransactionType = headerBand.Components["TransactionTypeHeader"];
                            var userTrasactionType = dataBand.Components["TransactionType"];
                            headerBand.Components.Remove(headerOfuserTransactionType);
                            dataBand.Components.Remove(userTrasactionType);
                            // Each remaining column grows by this fraction of its own width, so
                            // the remaining widths stretch back to the full band width. Example:
                            // band 100, removed column 20, rate 20/80 = 0.25, and a 40-wide column
                            // becomes 50.
                            var widthRate = headerOfuserTransactionType.Width / (headerBand.Width - headerOfuserTransactionType.Width);
                            double left = 0;

                            var headerBandComponents = new List<StiComponent>();
                            var dataBandComponents = new List<StiComponent>();
                            for (int i = 0; i < headerBand.Components.Count; i++)
                            {
                                headerBandComponents.Add(headerBand.Components[i]);
                            }
                            for (int i = 0; i < dataBand.Components.Count; i++)
                            {
                                dataBandComponents.Add(dataBand.Components[i]);
                            }
                            // Columns are ordered by their original Left, so `left` holds the
                            // total growth of the columns before each one. Example: A(0,40),
                            // removed T(40,20), B(60,40): A becomes 0–50, and B moves to 60−20+10
                            // = 50 and is 50 wide.
                            headerBandComponents = headerBandComponents.OrderBy(n => n.Left).ToList();
                            dataBandComponents = dataBandComponents.OrderBy(n => n.Left).ToList();
                            foreach (var component in headerBandComponents)
                            {
                                var change = widthRate * component.Width;
                                component.Width += change;
                                // Only columns to the right of the removed one move back by its
                                // width; columns before it keep their Left apart from the added
                                // growth.
                                if (component.Left > headerOfuserTransactionType.Left)
                                    component.Left -= headerOfuserTransactionType.Width;
                                component.Left += left;
                                left += change;
                            }
                            
                            // The data band is laid out separately with the same rate, so its
                            // cells line up with the header cells of equal original geometry.
                            left = 0;
                            foreach (var component in dataBandComponents)
                            {
                                var change = widthRate * component.Width;
                                component.Width += change;
                                if (component.Left > userTrasactionType.Left)
                                    component.Left -= userTrasactionType.Width;
                                component.Left += left;
                                left += change;
                            }
                            // The footer totals copy the already adjusted header geometry, so this
                            // must follow the header loop. Outside this branch the template's
                            // footer layout is kept.
                            var totalSumCreditor = footerBand.Components["TotalSumCreditor"];
                            var totalSumDebtor = footerBand.Components["TotalSumDebtor"];
                            var totalSum = footerBand.Components["totalSum"];
                            var rowHeader = headerBand.Components["RowHeader"];
                            var creditorHeader = headerBand.Components["CreditorHeader"];
                            var debtorHeader = headerBand.Components["DebtorHeader"];

                            totalSumCreditor.Left = creditorHeader.Left;
                            totalSumCreditor.Width = creditorHeader.Width;

                            totalSumDebtor.Left = debtorHeader.Left;
                            totalSumDebtor.Width = debtorHeader.Width;

                            totalSum.Left = rowHeader.Left;
                            totalSum.Width = rowHeader.Width;
                            #endregion change size of user transaction type
                        }
                        // Compiling follows the layout edits so the compiled report contains them;
                        // the data and variables are set on it afterwards.
                        report.Compile();
                        report.RegBusinessObject("UserTransactionAggregate", e.UserTransactions);
                        report["ReportDateTime"] = DateTime.Now;
                        report["Logo"] = Properties.Resources.palizlogo;
                        report["FromDate"] = prvViewModel.FromDate;
                        report["ToDate"] = prvViewModel.ToDate;
                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;
                        // On success the report opens in the WPF viewer and the indicator is
                        // hidden; a render failure goes to ShowReportError.
                        ReportRendering.RenderOnPool(Dispatcher, report, () =>
                        {
                            report.ShowWithWpf(true);
                            uxBusyIndicator.Hide();
                        }, ShowReportError);
                    }
                    catch (Exception ex)
                    {
                        ShowReportError(ex);
                    }
                }
                else
                {
                    // The call completed but the server returned a failure code; its message is
                    // looked up with App.GetMessage.
                    uxBusyIndicator.Hide();
                    Program.Logger.AddLog("Error in GetUserTransactionAggregateReportCompleted" + e.Result, Solmevel.LoggingLevel.Failure);
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }



        /// <summary>
        /// The IDs in this list are cast to UserTransactionType in the click handler, so they must
        /// match that enum's values.
        /// </summary>
        private void UserGroupReportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            prvViewModel.TransactionType = new List<Solmevel.Presentation.Markup.NameIDPair>()
                                            {
                                                    new Solmevel.Presentation.Markup.NameIDPair(1, "استرداد"),
                                                    new Solmevel.Presentation.Markup.NameIDPair(2, "تسویه"),
                                                    new Solmevel.Presentation.Markup.NameIDPair(3, "انتقالی"),
                                                    new Solmevel.Presentation.Markup.NameIDPair(4, "شارژ اصلی"),
                                                    new Solmevel.Presentation.Markup.NameIDPair(5, "شارژ هدیه"),
                                                    new Solmevel.Presentation.Markup.NameIDPair(6, "بوفه")
                                            };
            
        }
        private void UserTrasactionReportClick(object sender, RoutedEventArgs e)
        {
            // Null means no type filter; it is sent as null and keeps the type column in the
            // report.
            UserTransactionType? usertransactiontype = null;
            if (prvViewModel.SelectedTransactionType != null)
            {
                usertransactiontype = (UserTransactionType)prvViewModel.SelectedTransactionType.ID;
            }
            // The check applies only when both dates are set; an open start or end date passes
            // through unchanged.
            if (prvViewModel.FromDate.HasValue && prvViewModel.ToDate.HasValue
                    && prvViewModel.FromDate.Value > prvViewModel.ToDate.Value)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
                return;
            }

            uxBusyIndicator.Show();
            // The pool work item only posts back to the dispatcher, so the Async call runs on the
            // UI thread after this handler returns. No guard here stops a second click from
            // sending another request.
            ThreadPool.QueueUserWorkItem(
                (n) =>
                {
                    this.Dispatcher.BeginInvoke(new Action(
                        () =>
                        {
                            prvClientSocket.GetUserTransactionAggregateReportAsync(App.Token, prvViewModel.FromDate, prvViewModel.ToDate, usertransactiontype, null);
                        }));
                });
        }
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult closes a window opened with ShowDialog and throws
            // InvalidOperationException otherwise.
            this.DialogResult = false;
        }
        #endregion
    }

    #region view model

    /// <summary>
    /// Each property stores its value in the base entity under its own name string, so a getter and
    /// setter must use the same key.
    /// </summary>
    public class UserGroupReportViewModel : Solmevel.DataEntity
    {
        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue("FromDate", value); }
        }

        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue("ToDate", value); }
        }

        public List<Solmevel.Presentation.Markup.NameIDPair> TransactionType
        {
            get { return GetValue<List<Solmevel.Presentation.Markup.NameIDPair>>("TransactionType"); }
            set { SetValue("TransactionType", value); }
        }

        /// <summary>
        /// The chosen entry from TransactionType, or null for all types; its ID becomes the
        /// request's type filter.
        /// </summary>
        public Solmevel.Presentation.Markup.NameIDPair SelectedTransactionType
        {
            get { return GetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedTransactionType"); }
            set { SetValue("SelectedTransactionType", value); }
        }
    }


    #endregion view model
}
