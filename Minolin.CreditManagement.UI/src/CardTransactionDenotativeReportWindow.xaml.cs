/*
 * Lets the user pick a card, an optional date range and a transaction type, fetches that card's
 * transactions from the server and shows them as a Stimulsoft report. Choosing a card stores it in
 * the view model and requests its customer, whose name later goes on the report. The report button
 * checks the dates and asks the client socket for the transactions. Both requests finish in
 * completion handlers subscribed in the constructor, which hide the busy indicator shown at
 * request time. The view model bound as DataContext is the state shared by the card control, the
 * buttons and the report builder.
 */
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI.Properties;
using Minolin.Presentation.Controls;
using Stimulsoft.Report;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CardTransactionDenotativeReportWindow.xaml
    /// </summary>
    public partial class CardTransactionDenotativeReportWindow : Window
    {
        /// <summary>
        /// Created once per window; its completion events drive both result handlers below.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Holds the selections read at request time and again when the report is built.
        /// </summary>
        CardDenotativeReportViewModel prvViewModel;

        public CardTransactionDenotativeReportWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new CardDenotativeReportViewModel();
            // Subscribed once here, so the report request started by the report button completes
            // in the handler below.
            prvClientSocket.GetCardTransactionReportCompleted += new System.EventHandler<ClientSocketClass.GetCardTransactionReportCompletedEventArgs>(prvClientSocket_GetCardTransactionReportCompleted);
            prvClientSocket.GetCustomersCompleted += new System.EventHandler<ClientSocketClass.GetCustomersCompletedEventArgs>(prvClientSocket_GetCustomersCompleted);
            this.Loaded += CardDenotativeReportWindow_Loaded;
            this.DataContext = prvViewModel;
        }

        void CardDenotativeReportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Eight name/ID pairs with IDs 1 to 8; the report button casts the selected ID
            // straight to CardTransactionType, so these IDs must match that enum's values.
            prvViewModel.TransactionType = new List<Solmevel.Presentation.Markup.NameIDPair>
            {
                new Solmevel.Presentation.Markup.NameIDPair(1, "استرداد"),
                new Solmevel.Presentation.Markup.NameIDPair(2, "انقضاء"),
                new Solmevel.Presentation.Markup.NameIDPair(3, "کسر از اعتبار"),
                new Solmevel.Presentation.Markup.NameIDPair(4, "انتقالی به"),
                new Solmevel.Presentation.Markup.NameIDPair(5, "انتقالی از"),
                new Solmevel.Presentation.Markup.NameIDPair(6, "شارژ اصلی"),
                new Solmevel.Presentation.Markup.NameIDPair(7, "شارژ هدیه"),
                new Solmevel.Presentation.Markup.NameIDPair(8, "بوفه")
            };
        }

        void prvClientSocket_GetCardTransactionReportCompleted(object sender, ClientSocketClass.GetCardTransactionReportCompletedEventArgs e)
        {
            // A transport error skips result handling and shows the generic message from
            // App.GetMessage(null).
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Done)
                {
                    // Hides the indicator, logs and shows the error. Used by the catch below and,
                    // through the Dispatcher, when Render fails on the pool thread.
                    void ShowReportError(System.Exception ex)
                    {
                        this.uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetCardTransactionReportCompleted" + e.Result);
                        ExMessageBoxWpf.Show(string.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex),"خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error,Window.GetWindow(this));
                    }

                    try
                    {
                        // The packed template is loaded from resources and compiled before the
                        // data source and variables are assigned.
                        StiReport report = new StiReport();
                        report.LoadPackedReport(Properties.Resources.CardTransactionDenotativeReport);
                        report.Compile();

                        // Registers the returned transactions under the name the template reads
                        // them by.
                        report.RegBusinessObject("CardDateSourceTable", e.CardTransactions);
                        report["ReportDateTime"] = System.DateTime.Now;
                        // Card is the card last chosen in the card control; an exception here, as
                        // anywhere in the try, goes to ShowReportError.
                        report["SerialNumber"] = prvViewModel.Card.SerialNumber;
                        report["Logo"] = Properties.Resources.palizlogo;

                        // CardCustomer is null when the customer lookup returned an empty list,
                        // which leaves the name blank.
                        if (prvViewModel.CardCustomer != null)
                            report["CustomerFullName"] = prvViewModel.CardCustomer.FirstName + " " + prvViewModel.CardCustomer.LastName;
                        else
                            report["CustomerFullName"] = "";
                        // Without a chosen start date the earliest transaction time is used; for
                        // rows stamped 09:00 and 08:00 on the same day, FormDate gets the 08:00
                        // one. With no rows the variable is left unset.
                        if (prvViewModel.FromDate.HasValue)
                            report["FormDate"] = prvViewModel.FromDate.Value;
                        else
                        {
                            if (e.CardTransactions != null && e.CardTransactions.Count > 0)
                            {
                                var minDate = e.CardTransactions.Min(n => n.DateTime);
                                report["FormDate"] = minDate;
                            }
                        }
                        if (prvViewModel.ToDate.HasValue)
                            report["ToDate"] = prvViewModel.ToDate.Value;
                        else
                        {
                            if (e.CardTransactions != null && e.CardTransactions.Count > 0)
                            {
                                // An open end date is shown as the current time, again only when
                                // rows exist.
                                report["ToDate"] = System.DateTime.Now;
                            }
                        }
                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;

                        // The success callback opens the WPF viewer and only then hides the busy
                        // indicator; failures go to ShowReportError.
                        ReportRendering.RenderOnPool(Dispatcher, report, () =>
                        {
                            report.ShowWithWpf(true);
                            uxBusyIndicator.Hide();
                        }, ShowReportError);
                    }
                    catch (System.Exception ex)
                    {
                        ShowReportError(ex);
                    }
                }
                else
                {
                    // The server answered with a non-Done result: hide the indicator, log the code
                    // and show its message.
                    this.uxBusyIndicator.Hide();
                    Program.Logger.AddLog("Error in prvClientSocket_GetCardTransactionReportCompleted" + e.Result);
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                this.uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        void prvClientSocket_GetCustomersCompleted(object sender, ClientSocketClass.GetCustomersCompletedEventArgs e)
        {
            // Hidden first because every branch below ends the lookup started in
            // CardUserControl_CardChange.
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Done)
                {
                    // Only the first returned customer is kept; an empty list gives null.
                    prvViewModel.CardCustomer = e.Customers.FirstOrDefault();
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

        void CancelClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window when it was opened with ShowDialog.
            this.DialogResult = false;
        }

        void CardTransactionReportClick(object sender, RoutedEventArgs e)
        {
            // Null means no transaction-type filter is sent.
            CardTransactionType? cardtransactiontype = null;
            if (prvViewModel.SelectedTransacrionType != null)
                cardtransactiontype = (CardTransactionType)prvViewModel.SelectedTransacrionType.ID;
            // The range is checked only when both dates are set; an open-ended range passes.
            if (prvViewModel.FromDate != null && prvViewModel.ToDate != null && prvViewModel.FromDate > prvViewModel.ToDate)
            {
                ExMessageBoxWpf.Show("لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else
            {
                if (prvViewModel.CardID != null)
                {
                    this.uxBusyIndicator.Show();
                    // The pool work item hands the call straight back to the UI thread through
                    // BeginInvoke, so CardID and the dates are read when that queued action runs,
                    // while the type filter was captured at click time.
                    ThreadPool.QueueUserWorkItem(n =>
                    {
                        this.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            prvClientSocket.GetCardTransactionReportAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.FromDate, prvViewModel.ToDate, cardtransactiontype);
                        }));
                    });
                }
                else
                {
                    // With no card chosen nothing is requested and the busy indicator stays
                    // hidden.
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا یک کارت را انتخاب کنید.", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Hand);
                }
            }
        }

        void CardUserControl_CardChange(object sender, UserControls.CardChangeEventArg e)
        {
            // A null card leaves the previous card and customer in place.
            if (e.Card != null)
            {
                prvViewModel.Card = e.Card;
                this.uxBusyIndicator.Show();
                // Searches customers by the card's serial number alone, with every other filter
                // null; the answer arrives in prvClientSocket_GetCustomersCompleted.
                prvClientSocket.GetCustomersAsync(App.Token, null, null, e.Card.SerialNumber, null, null, null, null);
            }
        }
    }
}
