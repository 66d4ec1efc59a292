/*
 * Lets the user pick a user, an optional date range and an optional transaction type, then asks
 * the server for that user's transactions and shows them in a compiled report. The constructor
 * starts loading all users at once. When they arrive, the view model's Users change triggers
 * preselecting the user whose ID was passed in. Clicking the report button validates the form and
 * sends the report request. The completion handler fills report variables from the view model and
 * the returned transactions, renders on a pool thread and shows the result, and the busy indicator
 * shown before each request is hidden again when it ends.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Minolin.Presentation.Controls;
using Solmevel.Presentation.Controls;
using Stimulsoft.Report;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for UserTransactionDenotativeReportWindow.xaml
    /// </summary>
    public partial class UserTransactionDenotativeReportWindow : Window
    {

        /// <summary>
        /// Shared by all handlers: one socket client whose completion events are wired once in the
        /// constructor, the view model that is also the DataContext, and the optional user ID to
        /// preselect.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private UserDenotativeReportViewModel prvViewModel;
        private int? prvUserID = null;
        /// <summary>
        /// userID may be null, in which case no user is preselected; the user list request passes
        /// App.Token and null for every other argument.
        /// </summary>
        public UserTransactionDenotativeReportWindow(int? userID)
        {
            this.InitializeComponent();
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvViewModel = new UserDenotativeReportViewModel();
            this.prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;
            this.prvClientSocket.GetUsersCompleted += prvClientSocket_GetUsersCompleted;
            this.prvClientSocket.GetUserTransactionReportCompleted += prvClientSocket_GetUserTransactionReportCompleted;
            this.uxBusyIndicator.Show();
            this.prvClientSocket.GetUsersAsync(App.Token, null, null, null, null, null, null);
            this.Loaded += UserDenotativeReportWindow_Loaded;
            this.DataContext = this.prvViewModel;
            if (userID != null)
                prvUserID = userID.Value;
        }
        void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == "Users")
            {
                if(this.prvViewModel.Users != null)
                {
                    // First throws InvalidOperationException if no loaded user has the stored ID;
                    // otherwise the match becomes the bound selection.
                    if(this.prvUserID != null)
                        this.prvViewModel.SelectedUser = this.prvViewModel.Users.First(n => n.ID == this.prvUserID.Value);
                }
            }
        }
        void prvClientSocket_GetUserTransactionReportCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.GetUserTransactionReportCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Successful)
                {
                    // Hides the indicator, logs and shows the error. Used by the catch below and,
                    // through the Dispatcher, when Render fails on the pool thread.
                    void ShowReportError(Exception ex)
                    {
                        this.uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetItemTransactionDetailedReportCompleted" + e.Result, LoggingLevel.Normal);
                        ExMessageBoxWpf.Show(string.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                    }

                    try
                    {

                        StiReport report = new StiReport();
                        // The packed layout is loaded from resources and compiled before the
                        // business data and variables are registered on it.
                        report.LoadPackedReport(Minolin.CreditManagement.UI.Properties.Resources.UserTransactionDenotativeReport);
                        report.Compile();
                        report.RegBusinessObject("UserTransactionDenotativeReport", e.UserTransactions);
                        report["Logo"] = Minolin.CreditManagement.UI.Properties.Resources.palizlogo;
                        if (this.prvViewModel.SelectedUser != null)
                        {
                            report["UserFullName"] = this.prvViewModel.SelectedUser.FirstName + " " + this.prvViewModel.SelectedUser.LastName;
                        }
                        // With no start date chosen, the earliest transaction time is used, and
                        // with no transactions FromDate stays unset; for example, transactions on
                        // the 3rd and the 7th with no FromDate give a FromDate of the 3rd.
                        if (this.prvViewModel.FromDate != null)
                        {
                            report["FromDate"] = this.prvViewModel.FromDate;
                        }
                        else
                        {
                            if (e.UserTransactions.Count > 0)
                            {
                                DateTime? minimumdDateTime = e.UserTransactions.Min(n => n.DateTime);
                                report["FromDate"] = minimumdDateTime;
                            }
                        }
                        // Likewise, an empty ToDate falls back to the current time, but only when
                        // at least one transaction came back.
                        if (this.prvViewModel.ToDate != null)
                        {
                            report["ToDate"] = this.prvViewModel.ToDate;
                        }
                        else
                        {
                            if (e.UserTransactions.Count > 0)
                            {
                                report["ToDate"] = DateTime.Now;
                            }
                        }
                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;
                        report["ReportDateTime"] = DateTime.Now;
                        // The success callback shows the report window and hides the indicator,
                        // and failures go to ShowReportError.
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
                    this.uxBusyIndicator.Hide();
                    Program.Logger.AddLog("Error in prvClientSocket_GetUserTransactionAggregateReport" + e.Result, LoggingLevel.Normal);
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // For a call that failed with an exception, the message comes from
                // App.GetMessage(null) and nothing is logged.
                this.uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        void UserDenotativeReportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The IDs 1 to 6 are cast to UserTransactionType when the report is requested, so they
            // must line up with that enum's values.
            this.prvViewModel.TransactionTypeList = new List<Solmevel.Presentation.Markup.NameIDPair>()
                {
                    new Solmevel.Presentation.Markup.NameIDPair(1,"استرداد"),
                    new Solmevel.Presentation.Markup.NameIDPair(2,"تسویه"),
                    new Solmevel.Presentation.Markup.NameIDPair(3,"انتقالی"),
                    new Solmevel.Presentation.Markup.NameIDPair(4,"شارژ اصلی"),
                    new Solmevel.Presentation.Markup.NameIDPair(5,"شارژ هدیه"),
                    new Solmevel.Presentation.Markup.NameIDPair(6,"بوفه")
                };
        }
        void prvClientSocket_GetUsersCompleted(object sender, ClientSocketClass.GetUsersCompletedEventArgs e)
        {
            // The indicator shown in the constructor is hidden before the result is checked, so it
            // closes on success and on both failure paths.
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Successful)
                {
                    // Setting Users raises the change that prvViewModel_PropertyChanged uses to
                    // preselect the user.
                    this.prvViewModel.Users = e.Users;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        private void UserTransactionReportClick(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedUser == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else
            {
                // The range check runs only when both ends are set: a FromDate of the 10th with a
                // ToDate of the 5th is rejected, while a FromDate alone is sent as it is.
                if (this.prvViewModel.FromDate != null && this.prvViewModel.ToDate != null && this.prvViewModel.FromDate > this.prvViewModel.ToDate)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
                }
                else
                {
                    UserTransactionType? userTransactionType = null;
                    if (this.prvViewModel.SelectedTransactionType != null)
                    {
                        // The selected pair's ID becomes the enum value; with nothing selected,
                        // the request carries null for the type.
                        userTransactionType = (UserTransactionType)this.prvViewModel.SelectedTransactionType.ID;
                    }
                    this.uxBusyIndicator.Show();
                    // The work item only posts the request back to the UI dispatcher, so the
                    // request starts on the UI thread after this handler returns and reads the
                    // view model there.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(n =>
                    {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.prvClientSocket.GetUserTransactionReportAsync(App.Token, this.prvViewModel.SelectedUser.ID, this.prvViewModel.FromDate, this.prvViewModel.ToDate, userTransactionType,null);
                    }));
                    }));
                }
            }
        }
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window, which WPF allows only for a window shown
            // with ShowDialog.
            this.DialogResult = false;
        }
    }
}
