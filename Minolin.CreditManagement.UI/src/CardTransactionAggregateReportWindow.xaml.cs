/*
 * A WPF dialog that asks the server for an aggregate card-transaction report and shows it with
 * Stimulsoft. The constructor wires the socket's completion events, shows the busy indicator and
 * requests the card groups, which fill the view model; Loaded fills the fixed transaction-type
 * list. The report button checks the date range and sends the request. Its completion handler
 * loads the packed template, and when a transaction type is selected it removes the
 * transaction-type column and spreads that width over the other columns, then compiles, binds data
 * and variables, and renders. Each branch of both completion handlers hides the busy indicator.
 */
using System;
using System.Windows;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Solmevel.Presentation.Markup;
using Stimulsoft.Report.Components;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CardTransactionAggregateReportWindow.xaml
    /// </summary>
    public partial class CardTransactionAggregateReportWindow : Window
    {
        /// <summary>
        /// Created per window from the locally configured server address; both of its completion
        /// events are handled by this window.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Serves as the DataContext, and its selections are read both when the request is sent and
        /// when the report layout is adjusted.
        /// </summary>
        private CardGroupReportViewModel prvViewModel;

        public CardTransactionAggregateReportWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress,
                App.BindingOptions);
            prvViewModel = new CardGroupReportViewModel();
            // Handlers are attached before the first async call so that its completion reaches
            // them.
            prvClientSocket.GetGroupsCompleted += prvClientSocket_GetGroupsCompleted;
            prvClientSocket.GetCardTransactionAggregateReportCompleted += prvClientSocket_GetCardTransactionAggregateReportCompleted;
            // Hidden again at the start of prvClientSocket_GetGroupsCompleted.
            uxBusyIndicator.Show();
            prvClientSocket.GetGroupsAsync(App.Token);
            this.Loaded += CardGroupReportWindow_Loaded;
            this.DataContext = prvViewModel;
        }

        /// <summary>
        /// The IDs 1 to 7 are later cast to byte and then to CardTransactionType in
        /// CardAggregateReportClick, so they must match that enum's values.
        /// </summary>
        private void CardGroupReportWindow_Loaded(object sender, RoutedEventArgs e)
        {
            prvViewModel.TransactionTypes = new List<NameIDPair>
            {
                new NameIDPair(1, "استرداد"),
                new NameIDPair(2, "انقضاء"),
                new NameIDPair(3, "کسر از اعتبار"),
                new NameIDPair(4, "انتقالی به"),
                new NameIDPair(5, "انتقالی از"),
                new NameIDPair(6, "شارژ اصلی"),
                new NameIDPair(7, "شارژ هدیه")
            };
        }

        /// <summary>
        /// Checks in order: transport error, then the server's result code, and only then builds
        /// the report.
        /// </summary>
        void prvClientSocket_GetCardTransactionAggregateReportCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.GetCardTransactionAggregateReportCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == CreditManagement.ClientSocket.Result.OK)
                {
                    try
                    {
                        var report = new Stimulsoft.Report.StiReport();
                        report.LoadPackedReport(Properties.Resources.CardTransactionAggregateReport);
                        // With no type selected the template layout is used unchanged; otherwise
                        // the transaction-type column is dropped from the header and data bands.
                        if (prvViewModel.SelectedTransactionType != null)
                        {
                            //------------Header-------------

                            var headerBand =
                                (StiHeaderBand)((Stimulsoft.Report.Components.StiPage)report.Pages[0])
                                    .Components["HeaderBand1"];

                            //------------Data-------------

                            var dataBand =
                                (StiDataBand)((Stimulsoft.Report.Components.StiPage)report.Pages[0])
                                    .Components["DataBand1"];

                            //------------Foot-------------

                            var footBand =
                                (StiFooterBand)((Stimulsoft.Report.Components.StiPage)report.Pages[0])
                                    .Components["FooterBand1"];

                            //--------------Set--------------
                            var transactionTypeHeaderTextBox =
                                headerBand.Components["TransactionTypeHeader"];
                            var transactionTypeDataTextBox = dataBand.Components["TransactionType"];

                            // Removing these first means the copy loops below see only the
                            // remaining columns.
                            headerBand.Components.Remove(transactionTypeHeaderTextBox);
                            dataBand.Components.Remove(transactionTypeDataTextBox);


                            // Ratio of the removed width to the remaining width: for a band 100
                            // wide with a removed column 20 wide, ratio = 20 / 80 = 0.25, so each
                            // remaining column grows by a quarter and the columns again fill 100.
                            // The data band reuses this header ratio, so its columns must mirror
                            // the header's.
                            var ratio = (double)((transactionTypeHeaderTextBox.Width) / (headerBand.Width - transactionTypeHeaderTextBox.Width));

                            var left = 0d;

                            var headerComponents = new List<StiComponent>();
                            var dataComponents = new List<StiComponent>();

                            for (var i = 0; i < headerBand.Components.Count; i++)
                            {
                                headerComponents.Add(headerBand.Components[i]);
                            }

                            for (var i = 0; i < dataBand.Components.Count; i++)
                            {
                                dataComponents.Add(dataBand.Components[i]);
                            }


                            // Sorting by Left lets the running offset shift each column by the
                            // total growth of every column to its left.
                            headerComponents = headerComponents.OrderBy(n => n.Left).ToList();
                            dataComponents = dataComponents.OrderBy(n => n.Left).ToList();

                            //-----------Move from left to right and swap size (with ratio added by transaction type)------------

                            foreach (var hc in headerComponents)
                            {
                                // Trace: columns at Left 0 (width 30) and Left 50 (width 50), with
                                // the removed one at 30 (width 20) and ratio 0.25. The first
                                // becomes width 37.5 at Left 0, offset 7.5. The second becomes
                                // width 62.5, its Left drops to 30 and then rises to 37.5, ending
                                // at 100.
                                var newWidth = ratio * hc.Width;
                                hc.Width += newWidth;

                                // Only columns to the right of the removed one move left to close
                                // its gap.
                                if (hc.Left > transactionTypeHeaderTextBox.Left)
                                {
                                    hc.Left -= transactionTypeHeaderTextBox.Width;
                                }
                                hc.Left = hc.Left + left;
                                left += newWidth;
                            }

                            // The data band's components are separate objects, so the offset
                            // restarts at zero for them.
                            left = 0d;
                            foreach (var component in dataComponents)
                            {
                                var newWidth = ratio * component.Width;
                                component.Width += newWidth;

                                if (component.Left > transactionTypeDataTextBox.Left)
                                {
                                    component.Left -= transactionTypeDataTextBox.Width;
                                }
                                component.Left = component.Left + left;
                                left += newWidth;
                            }

                            //--------fix other widthes likes CreditorSum and DebtorSum and ActiveSum-----------

                            var totalSumTextBox = footBand.Components["TotalSumCreditor"];
                            // The footer sums are not touched by the loops, so they are aligned
                            // afterwards to the already resized header columns; this must follow
                            // the header loop.
                            var totalSum2TextBox = footBand.Components["TotalSumDebtor"];
                            var totalTextBox = footBand.Components["totalSum"];


                            var cardNoSumTextBox =
                                headerBand.Components["CardNumberHeader"];
                            var creditorHeaderSumTextBox =
                                headerBand.Components["CreditorHeader"];
                            var debtorHeaderSumTextBox =
                                headerBand.Components["DebtorHeader"];

                            totalSumTextBox.Left = creditorHeaderSumTextBox.Left;
                            totalSumTextBox.Width = creditorHeaderSumTextBox.Width;

                            totalSum2TextBox.Left = debtorHeaderSumTextBox.Left;
                            totalSum2TextBox.Width = debtorHeaderSumTextBox.Width;

                            // The footer total takes the position and width of the card-number
                            // header column.
                            totalTextBox.Left = cardNoSumTextBox.Left;
                            totalTextBox.Width = cardNoSumTextBox.Width;

                        }


                        // Layout edits are made on the template before Compile. The business
                        // object and variables are supplied after it.
                        report.Compile();
                        report.RegBusinessObject("CardTransactionAggregateReport", e.CardTransactions);
                        report["ReportDatetime"] = DateTime.Now;
                        report["Logo"] = Properties.Resources.palizlogo;
                        report["FromDate"] = prvViewModel.FromDate;
                        report["ToDate"] = prvViewModel.ToDate;
                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;

                        // On success the viewer opens and the indicator hides. On failure the
                        // error is logged and shown, and the indicator also hides.
                        ReportRendering.RenderOnPool(Dispatcher, report, () =>
                        {
                            report.ShowWithWpf(true);
                            uxBusyIndicator.Hide();
                        }, renderEx =>
                        {
                            uxBusyIndicator.Hide();
                            Program.Logger.AddLog("Error in GetCardTransactionAggregateReportCompleted" + renderEx, Solmevel.LoggingLevel.Error);
                            ExMessageBoxWpf.Show(String.Format("خطا در تولید گزارش رخ داده است! : \n {0}", renderEx), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                        });
                    }
                    catch (Exception ex)
                    {
                        // Reached when template loading, a lookup of a named component or Compile
                        // throws, for example when a named band or text box is absent from the
                        // template.
                        uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetCardTransactionAggregateReportCompleted" + e.Result, Solmevel.LoggingLevel.Error);
                         ExMessageBoxWpf.Show(String.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex),"خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                    }
                }
                else
                {
                    // The server answered but with a non-OK code; App.GetMessage maps that code to
                    // the text shown.
                    uxBusyIndicator.Hide();
                    Program.Logger.AddLog("Error in  GetCardTransactionAggregateReportCompleted" + e.Result, Solmevel.LoggingLevel.Error);
                     ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // The call itself failed, so only the generic message is shown.
                uxBusyIndicator.Hide();
                 ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }


        void prvClientSocket_GetGroupsCompleted(object sender, Minolin.CreditManagement.ClientSocket.ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            // Hidden first because the constructor showed it before GetGroupsAsync.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == CreditManagement.ClientSocket.Result.OK)
                {
                    // Only groups whose Target is false are offered for selection.
                    prvViewModel.Groups = e.Groups.Where(n => n.Target == false).ToList();
                }
                else
                {
                     ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                 ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void CardAggregateReportClick(object sender, RoutedEventArgs e)
        {
            // Both filters stay null when nothing is selected in the view model.
            int? groupid = null;
            CardTransactionType? cardtransactiontype = null;
            if (prvViewModel.SelectedTransactionType != null)
            {
                // The ID comes from the list built in CardGroupReportWindow_Loaded and goes
                // through byte to reach the enum.
                cardtransactiontype = (CardTransactionType)((byte)prvViewModel.SelectedTransactionType.ID);
            }

            if (prvViewModel.SelectedGroup != null)
            {
                groupid = prvViewModel.SelectedGroup.ID;
            }

            // Rejected only when both dates are set and reversed; a one-sided or empty range is
            // sent as is.
            if (prvViewModel.FromDate.HasValue && prvViewModel.ToDate.HasValue && prvViewModel.FromDate.Value > prvViewModel.ToDate.Value)
            {
                ExMessageBoxWpf.Show("لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else
            {
                uxBusyIndicator.Show();
                  // The pool work item immediately marshals back to the Dispatcher, so the request
                  // is issued on the UI thread after the busy indicator has been shown. groupid
                  // and cardtransactiontype are captured now, while the dates are read from the
                  // view model when the delegate runs.
                  ThreadPool.QueueUserWorkItem(n =>
                       {
                           this.Dispatcher.BeginInvoke(new Action(() =>
                               {
                                   prvClientSocket.GetCardTransactionAggregateReportAsync(App.Token,
                                       groupid,
                                       prvViewModel.FromDate, prvViewModel.ToDate, cardtransactiontype);
                               }));
                       });
            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window; WPF allows this only when the window was
            // opened with ShowDialog.
            DialogResult = false;
        }
    }
}
