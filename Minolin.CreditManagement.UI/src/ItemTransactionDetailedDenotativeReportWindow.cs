/*
 * Builds a printable detailed transaction report for one item, with an optional date range, from
 * data fetched over a client socket. On construction the window subscribes to two completion
 * events, shows a busy indicator and requests the item list, which fills the view model bound as
 * DataContext. The report button checks the selection and dates, then issues the report request.
 * The completion handler loads a packed Stimulsoft template, attaches the returned transactions
 * and computed variables, and renders it through ReportRendering. Every completion path hides the
 * busy indicator, either directly or through the render callbacks.
 */
using Solmevel.Presentation.Controls;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for ItemTransactionDetailedDenotativeReportWindow.xaml
    /// </summary>
    public partial class ItemTransactionDetailedDenotativeReportWindow : Window
    {

        /// <summary>
        /// Single client per window; both completion handlers are attached to it in the
        /// constructor, so each request's result arrives back here.
        /// </summary>
        private ClientSocket.ClientSocketClass prvClientSocket;

        /// <summary>
        /// Shared by the item-list handler (which fills Items), the report button (which reads the
        /// selection and dates) and the report handler (which copies them into report variables).
        /// </summary>
        private ItemDetailedDenotativeReportViewModel prvViewModel;

        /// <summary>
        /// Handles the report reply in three tiers: a transport error (e.Error) gives a generic
        /// message, a non-Done result gives the server's message, and only Done builds the report.
        /// </summary>
        private void PrvClientSocket_GetItemTransactionDetailedReportCompleted(object sender, ClientSocket.ClientSocketClass.GetItemTransactionDetailedReportCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Done)
                {

                    // Hides the indicator, logs and shows the error. Used by the catch below and,
                    // through the Dispatcher, when Render fails on the pool thread.
                    void ShowReportError(Exception ex)
                    {
                        uxBusyIndicator.Hide();
                        Program.Logger.AddLog("Error in GetItemTransactionDetailedReportCompleted" + e.Result, Solmevel.LoggingLevel.Error);
                        ExMessageBoxWpf.Show(string.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex), "خطا",  MessageBoxFaButtons.OK,  MessageBoxFaIcon.Error, Window.GetWindow(this));
                    }

                    try
                    {
                        Stimulsoft.Report.StiReport Report = new Stimulsoft.Report.StiReport();

                        // The packed template is loaded from resources and compiled before the
                        // business object and variables are attached to it.
                        Report.LoadPackedReport(Properties.Resources.ItemTransactionDetailedDenotativeReport);
                        Report.Compile();
                        Report.RegBusinessObject("ItemTransactionReport", e.ItemTransactions);

                        
                        
                        // With no transaction list the total falls back to a literal zero string
                        // instead of summing.
                        if (e.ItemTransactions != null)
                        {
                            int DurationsecConvert = 0;
                            // Entries whose IntDuration is null are skipped, so they add nothing
                            // to the total.
                            foreach (var item in e.ItemTransactions)
                            {
                                if (item.IntDuration != null)
                                {
                                    DurationsecConvert = DurationsecConvert + item.IntDuration.Value;
                                }
                            }
                            // For example, a sum of 150 gives min 2 and sec 30, and TimeSpan(2,
                            // 30, 0) formats as "02:30:00".
                            var min = DurationsecConvert / 60;
                            var sec = DurationsecConvert - (min * 60);
                            TimeSpan ts = new TimeSpan(min, sec, 00);
                            Report["TotalDuration"] = ts.ToString(@"hh\:mm\:ss");
                        }
                        else
                        {
                            Report["TotalDuration"] = "00:00:00";
                        }

                        Report["Logo"] = Properties.Resources.palizlogo;
                        if (prvViewModel.SelectedItem != null)
                        {
                            Report["ItemName"] = prvViewModel.SelectedItem.Name;
                        }

                        // With no start date chosen, the earliest transaction's DateTime is shown;
                        // if there are no transactions, FromDate is left unset.
                        if (prvViewModel.FromDate != null)
                        {
                            Report["FromDate"] = prvViewModel.FromDate;
                        }
                        else
                        {
                            if (e.ItemTransactions != null && e.ItemTransactions.Count > 0)
                            {
                                Report["FromDate"] = e.ItemTransactions.Min(n => n.DateTime);
                            }
                        }

                        // With no end date chosen, the current time stands in as the end, but only
                        // when transactions were returned.
                        if (prvViewModel.ToDate != null)
                        {
                            Report["ToDate"] = prvViewModel.ToDate;
                        }
                        else
                        {
                            if (e.ItemTransactions != null && e.ItemTransactions.Count > 0)
                            {
                                Report["ToDate"] =  DateTime.Now;
                            }
                        }

                        Report["ReporterFullName"] =  App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;
                        Report["ReportDateTime"] = DateTime.Now;


                        // The first callback opens the WPF viewer and hides the busy indicator
                        // once rendering is done; failures go to ShowReportError.
                        ReportRendering.RenderOnPool(Dispatcher, Report, () =>
                        {
                            Report.ShowWithWpf(true);
                            uxBusyIndicator.Hide();
                        }, ShowReportError);

                    }
                    catch(Exception ex)
                    {
                        ShowReportError(ex);
                    }

                }
                else
                {
                    uxBusyIndicator.Hide();

                    Program.Logger.AddLog("Error in GetItemTransactionDetailedReportCompleted" + e.Result, Solmevel.LoggingLevel.Error);
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result),
                        "خطا",  MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                // Unlike the non-Done branch, this path shows a generic message and writes no log
                // entry.
                uxBusyIndicator.Hide();
                ExMessageBoxWpf.ShowMessageBox(this,
                    App.GetMessage(), "خطا",  MessageBoxFaButtons.OK,  MessageBoxFaIcon.Error);
            }

        }


        /// <summary>
        /// The handlers are attached before GetItemsAsync is called, so the reply cannot arrive
        /// unhandled; the busy indicator stays up until prvClientSocket_GetItemsCompleted hides it.
        /// </summary>
        public ItemTransactionDetailedDenotativeReportWindow()
        {

            InitializeComponent();

            prvClientSocket = new ClientSocket.ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new ItemDetailedDenotativeReportViewModel();

            prvClientSocket.GetItemsCompleted += prvClientSocket_GetItemsCompleted;
            prvClientSocket.GetItemTransactionDetailedReportCompleted += PrvClientSocket_GetItemTransactionDetailedReportCompleted;

            uxBusyIndicator.Show();
            prvClientSocket.GetItemsAsync(App.Token);
            this.DataContext = prvViewModel;
        }



        private void prvClientSocket_GetItemsCompleted(object sender, ClientSocket.ClientSocketClass.GetItemsCompletedEventArgs e)
        {
            // Hidden first so that every outcome below, including errors, clears the indicator.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Done)
                {
                    if(e.Items != null)
                    {
                        // Only items whose ItemType flag is true are offered; a null list leaves
                        // Items as it was.
                        prvViewModel.Items = e.Items.Where<ClientSocket.Item>(n=>n.ItemType).ToList();
                    }
                }

                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        App.GetMessage(e.Result), "خطا",  MessageBoxFaButtons.OK,  MessageBoxFaIcon.Error);
                }
            }

            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                                    App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
        }





        private void ItemTransactionReportClick(object sender, RoutedEventArgs e)
        {

            // A selection is required because its ID is sent with the request; the date check runs
            // only when both dates are set.
            if (prvViewModel.SelectedItem == null)
            {

                ExMessageBoxWpf.ShowMessageBox(this, "لطفا یک آیتم را انتخاب نمایید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);

            }
            else if (prvViewModel.FromDate != null && prvViewModel.ToDate != null && prvViewModel.FromDate > prvViewModel.ToDate)
            {

                // Equal start and end dates pass, since only FromDate > ToDate is rejected.
                ExMessageBoxWpf.Show(
                 "لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, this);
            }
            else
            {
                uxBusyIndicator.Show();
                
                // The pool work item only posts back to the Dispatcher, so the request itself is
                // issued on the UI thread after the busy indicator has been shown.
                System.Threading.ThreadPool.QueueUserWorkItem((n) =>
                {

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                            prvClientSocket.GetItemTransactionDetailedReportAsync(App.Token, prvViewModel.SelectedItem.ID, (DateTime?)prvViewModel.FromDate, (DateTime?)prvViewModel.ToDate);


                    }));
                });

    
            }


        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();

        }
    }


    /// <summary>
    /// Bound as the window's DataContext; property values are kept through the Solmevel.DataEntity
    /// GetValue/SetValue accessors.
    /// </summary>
    public class ItemDetailedDenotativeReportViewModel : Solmevel.DataEntity
    {
        public List<ClientSocket.Item> Items { get => GetValue<List< ClientSocket.Item>>(); set => SetValue(value); }

        public ClientSocket.Item SelectedItem { get =>  GetValue<ClientSocket.Item>(); set => SetValue(value); }
        /// <summary>
        /// Either date may be null, meaning that end of the range is unbounded in the request and
        /// filled in as described in the report handler.
        /// </summary>
        public DateTime? FromDate { get => GetValue<DateTime?>(); set => SetValue(value); }
        public DateTime? ToDate { get => GetValue<DateTime?>(); set => SetValue(value); }    

    }


}
