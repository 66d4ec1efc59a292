/*
 * Lets the user pick a card, an item and an optional date range, asks the server for that card's
 * detailed transactions through a socket client, and shows the result as a Stimulsoft report. The
 * constructor creates the client, subscribes both completion handlers and starts loading items;
 * the loaded items, filtered to those whose ItemType is true, go into the view model. The report
 * click validates the selection, shows the busy indicator and sends the request. Its completion
 * handler fills a template from the resources with the transactions and computed variables, then
 * hands rendering to ReportRendering.RenderOnPool. Each completion path hides the busy indicator.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Solmevel.ServiceModel;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.UI.UserControls;
using Stimulsoft.Report;
using Minolin.CreditManagement.UI.Properties;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for CardTransactionDetailedDenotativeReportWindow.xaml
    /// </summary>
    public partial class CardTransactionDetailedDenotativeReportWindow : Window
    {
        /// <summary>
        /// Shared by the constructor and the report click, and raises both completion events
        /// handled below.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Set as DataContext, so the window's bindings read and write it; the handlers read
        /// CardID, SelectedItem and the dates from it, and Card is set by
        /// CardUserControl_CardChange.
        /// </summary>
        private CardTransactionDetailedDenotativeReportViewModel prvViewModel;
        public CardTransactionDetailedDenotativeReportWindow()
        {
            InitializeComponent();

            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new CardTransactionDetailedDenotativeReportViewModel();

            // The handlers are attached before GetItemsAsync is called, so its completion cannot
            // arrive unobserved.
            prvClientSocket.GetItemsCompleted += prvClientSocket_GetItemsCompleted;
            prvClientSocket.GetCardTransactionDetailedReportCompleted += PrvClientSocket_GetCardTransactionDetailedReportCompleted;
            prvClientSocket.GetItemsAsync(App.Token, null, null, null, null, null, null, null, null);

            DataContext = prvViewModel;
        }

        /// <summary>
        /// Checks three levels in turn: a transport error in e.Error, then the server's result
        /// code, then the report building itself, with a message for each failure.
        /// </summary>
        private void PrvClientSocket_GetCardTransactionDetailedReportCompleted(object sender, ClientSocketClass.GetCardTransactionDetailedReportCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    // Hides the indicator, logs and shows the error. Used by the catch below and,
                    // through the Dispatcher, when Render fails on the pool thread.
                    void ShowReportError(Exception ex)
                    {
                        uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetCardTransactionDetailedReportCompleted" + e.Result);
                        ExMessageBoxWpf.Show(string.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, GetWindow(this));
                    }

                    try
                    {

                        // The packed template is loaded and compiled before data and variables are
                        // set on it.
                        StiReport report = new StiReport();
                        report.LoadPackedReport(Properties.Resources.CardTransactionDetailedDenotativeReport);
                        report.Compile();
                        // The transactions are registered under the data source name the template
                        // expects.
                        report.RegBusinessObject("CardDateSourceTable", e.CardTransactions);

                        report["ReportDateTime"] = DateTime.Now;
                        report["SerialNumber"] = prvViewModel.Card.SerialNumber;
                        report["Logo"] = Properties.Resources.palizlogo;

                        if (e.CardTransactions != null)
                        {
                            // Only transactions with an IntDuration count, so entries without a
                            // duration add nothing to the total.
                            int totalMinutes = 0;
                            foreach (var item in e.CardTransactions)
                            {
                                if (item.IntDuration.HasValue)
                                {
                                    totalMinutes += item.IntDuration.Value;
                                }
                            }
                            // Splits the total into hours and leftover minutes, for example 135
                            // minutes gives 2 and 15, shown as "02:15:00"; seconds are always 00,
                            // and hours above 99 show more than two digits.
                            int hours = totalMinutes / 60;
                            int minutes = totalMinutes - (hours * 60);
                            report["TotalDuration"] = string.Format("{0:00}:{1:00}:00", hours, minutes);

                        }
                        else
                        {
                            // A null transaction list is reported as zero duration.
                            report["TotalDuration"] = "00:00:00";
                        }
                        


                        // Without a chosen start date the earliest transaction's DateTime is used;
                        // with no transactions FormDate stays unset.
                        if (prvViewModel.FromDate != null)
                            report["FormDate"] = prvViewModel.FromDate;
                        else
                        {
                            if (e.CardTransactions != null && e.CardTransactions.Count > 0)
                            {
                                var min = e.CardTransactions.Min(n => n.DateTime);
                                report["FormDate"] = min;

                            }
                        }

                        // Without a chosen end date the current time is used, but only when there
                        // are transactions; otherwise ToDate stays unset.
                        if (prvViewModel.ToDate != null)
                            report["ToDate"] = prvViewModel.ToDate;
                        else
                        {
                            if (e.CardTransactions != null && e.CardTransactions.Count > 0)
                            {
                                report["ToDate"] = DateTime.Now;
                            }
                        }
                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;

                        // Rendering runs through ReportRendering with the window's Dispatcher; the
                        // success callback opens the WPF viewer and hides the busy indicator.
                        ReportRendering.RenderOnPool(Dispatcher, report, () =>
                        {
                            report.ShowWithWpf(true);
                            uxBusyIndicator.Hide();
                        }, ShowReportError);

                    }
                    catch (Exception ex)
                    {
                        // Catches failures from loading, compiling or filling the report before
                        // rendering starts.
                        ShowReportError(ex);
                    }

                }
                else
                {
                    // The server answered, but with a non-success code, whose text comes from
                    // App.GetMessage.
                    uxBusyIndicator.Hide();
                    Program.Logger.AddLog("Error in prvClientSocket_GetCardTransactionDetailedReportCompleted" + e.Result);
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

                }



            }
            else
            {
                // Transport-level failure, shown with the generic message.
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
        }

        /// <summary>
        /// Hides the busy indicator first, whatever the outcome of the item load.
        /// </summary>
        private void prvClientSocket_GetItemsCompleted(object sender, ClientSocketClass.GetItemsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Success)
                {
                    if (e.Items != null)
                    {
                        // Keeps only items whose ItemType is true; a null Items list leaves the
                        // view model's items unchanged.
                        prvViewModel.Items = e.Items.Where(n => n.ItemType == true).ToList();

                    }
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



        /// <summary>
        /// Validates in order: a card must be chosen, then an item, then the start date must not be
        /// after the end date; the dates are compared only when both are set.
        /// </summary>
        private void CardTransactionReportClick(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.CardID != null)
            {
                if (prvViewModel.SelectedItem == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "لطفا یک آیتم را انتخاب نمایید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

                }

                else if (prvViewModel.FromDate != null && prvViewModel.ToDate != null && prvViewModel.FromDate > prvViewModel.ToDate)
                {
                    ExMessageBoxWpf.Show("لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);

                }
                else
                {
                    uxBusyIndicator.Show();
                    // The request is queued to the pool and then marshalled back to the UI thread,
                    // so the view model values are read when the dispatched action runs, after
                    // this handler has returned.
                    ThreadPool.QueueUserWorkItem(n =>
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            prvClientSocket.GetCardTransactionDetailedReportAsync(App.Token, prvViewModel.CardID.Value, prvViewModel.SelectedItem.ID, prvViewModel.FromDate, prvViewModel.ToDate, null);
                        }));
                    });
                }

            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا یک کارت را انتخاب کنید.", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);

            }


        }

        /// <summary>
        /// A null card is ignored, so the previously chosen card stays in the view model.
        /// </summary>
        private void CardUserControl_CardChange(object sender, UserControls.CardChangeEventArg e)
        {
            if (e.Card != null)
            {
                prvViewModel.Card = e.Card;
            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window when it was opened with ShowDialog.
            DialogResult = false;
        }
    }
}
