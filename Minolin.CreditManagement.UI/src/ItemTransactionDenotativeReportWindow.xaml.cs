/*
 * Lets the user pick an item and an optional date range, then shows a detailed item-transaction
 * report. On opening, the item list is requested; when it arrives, an extra entry with ID -1 is
 * appended to it. Choosing that entry sends a buffet-report request without an item ID, while any
 * other entry sends an item request with its ID. Both completions fill the same packed report
 * template under the same business-object name and fill in missing dates from the returned
 * transactions. The item path renders through ReportRendering, and the buffet path renders
 * directly on the UI thread.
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
    /// Interaction logic for ItemTransactionDenotativeReportWindow.xaml
    /// </summary>
    public partial class ItemTransactionDenotativeReportWindow : Window
    {
        /// <summary>
        /// A single client raises all three completion events, so every handler is attached in the
        /// constructor before GetItemsAsync.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private ItemDenotativeReportViewModel prvViewModel;

        public ItemTransactionDenotativeReportWindow()
        {
            InitializeComponent();

            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new ItemDenotativeReportViewModel();

            prvClientSocket.GetItemsCompleted += prvClientSocket_GetItemsCompleted;
            prvClientSocket.GetItemTransactionReportCompleted += prvClientSocket_GetItemTransactionReportCompleted;
            prvClientSocket.GetBuffetItemTransactionReportCompleted +=
                PrvClientSocket_GetBuffetItemTransactionReportCompleted;

            uxBusyIndicator.Show();
            // The indicator shown here is hidden when the items completion runs.
            prvClientSocket.GetItemsAsync(App.Token);

            DataContext = prvViewModel;
        }

        private void PrvClientSocket_GetBuffetItemTransactionReportCompleted(object sender,
            ClientSocketClass.GetBuffetItemTransactionReportCompletedEventArgs e)
        {
            // Hidden before any work, so the indicator is already gone while this handler renders
            // the report.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == 0)
                {
                    // The business-object name and variable names must match those defined in the
                    // packed ItemTransactionDenotativeReport template.
                    StiReport report = new StiReport();
                    report.LoadPackedReport(Minolin.CreditManagement.UI.Properties.Resources.ItemTransactionDenotativeReport);
                    report.Compile();
                    report.RegBusinessObject("ItemTransactionReport", e.ItemTransactions);
                    report["Logo"] = Minolin.CreditManagement.UI.Properties.Resources.palizlogo;
                    // ItemName is set only when an item is selected; for this path it is the -1
                    // entry's name.
                    if (prvViewModel.SelectedItem != null)
                    {
                        report["ItemName"] = prvViewModel.SelectedItem.Name;
                    }

                    // A missing From date falls back to the earliest returned transaction date.
                    // Example: From empty and transactions dated day 3 and day 7 gives day 3.
                    if (prvViewModel.FromDate != null)
                    {
                        report["FromDate"] = prvViewModel.FromDate;
                    }
                    else if (e.ItemTransactions != null && e.ItemTransactions.Count > 0)
                    {
                        var minNumber = e.ItemTransactions.Min(n => n.DateTime);
                        report["FromDate"] = minNumber;
                    }

                    // A missing To date becomes the current time, but only when transactions were
                    // returned. With no transactions and no dates, neither date variable is set.
                    if (prvViewModel.ToDate != null)
                    {
                        report["ToDate"] = prvViewModel.ToDate;
                    }
                    else if (e.ItemTransactions != null && e.ItemTransactions.Count > 0)
                    {
                        report["ToDate"] = DateTime.Now;
                    }

                    report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;
                    report["ReportDateTime"] = DateTime.Now;

                    // Render and ShowWithWpf run synchronously on the UI thread here, unlike the
                    // item path below.
                    report.Render();
                    report.ShowWithWpf();
                }
                else
                {
                    // Logs the code and shows its message, owned by the window that contains this
                    // one.
                    Program.Logger.AddLog("Error in GetBuffetItemTransactionReportCompleted" + e.Result, LoggingLevel.ErrorDetails);
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetItemsCompleted(object sender, ClientSocketClass.GetItemsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == 0)
                {
                    // The list from the server is assigned and then extended, so the -1 entry
                    // appears last.
                    prvViewModel.Items = e.Items;
                    // ID -1 is the value ItemTransactionReportClick checks to choose the buffet
                    // request.
                    prvViewModel.Items.Add(new Item() { ID = -1, Name = "بوفه" });
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Builds the same report as the buffet completion, but hands rendering to ReportRendering
        /// and keeps the indicator visible until the viewer opens or ShowReportError runs.
        /// </summary>
        private void prvClientSocket_GetItemTransactionReportCompleted(object sender, ClientSocketClass.GetItemTransactionReportCompletedEventArgs e)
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
                        Program.Logger.AddLog("Error in GetItemTransactionReportCompleted" + e.Result,
                            LoggingLevel.ErrorDetails);
                        ExMessageBoxWpf.Show(
                            String.Format("خطا در تولید گزارش رخ داده است! : \n {0}", ex),
                            "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                    }

                    try
                    {
                        StiReport report = new StiReport();
                        report.LoadPackedReport(Minolin.CreditManagement.UI.Properties.Resources.ItemTransactionDenotativeReport);
                        report.Compile();
                        report.RegBusinessObject("ItemTransactionReport", e.ItemTransactions);
                        report["Logo"] = Minolin.CreditManagement.UI.Properties.Resources.palizlogo;
                        if (prvViewModel.SelectedItem != null)
                        {
                            report["ItemName"] = prvViewModel.SelectedItem.Name;
                        }

                        // Same date fallback as the buffet path: an empty From date takes the
                        // earliest transaction date, and an empty To date becomes now, but only
                        // when there are transactions.
                        if (prvViewModel.FromDate != null)
                        {
                            report["FromDate"] = prvViewModel.FromDate;
                        }
                        else if (e.ItemTransactions != null && e.ItemTransactions.Count > 0)
                        {
                            var minNumber = e.ItemTransactions.Min(n => n.DateTime);
                            report["FromDate"] = minNumber;
                        }

                        if (prvViewModel.ToDate != null)
                        {
                            report["ToDate"] = prvViewModel.ToDate;
                        }
                        else if (e.ItemTransactions != null && e.ItemTransactions.Count > 0)
                        {
                            report["ToDate"] = DateTime.Now;
                        }

                        report["ReporterFullName"] = App.CurrentUser.FirstName + " " + App.CurrentUser.LastName;
                        report["ReportDateTime"] = DateTime.Now;

                        // The success callback opens the viewer and then hides the indicator; a
                        // render failure goes to ShowReportError.
                        ReportRendering.RenderOnPool(Dispatcher, report, () =>
                        {
                            report.ShowWithWpf();
                            uxBusyIndicator.Hide();
                        }, ShowReportError);
                    }
                    catch (Exception ex)
                    {
                        // Covers failures in loading, compiling or filling the report before
                        // rendering starts.
                        ShowReportError(ex);
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();
                    // The busy indicator is hidden before the failing result code is logged and
                    // its message is shown.
                    Program.Logger.AddLog("Error in GetItemTransactionReport" + e.Result,
                        LoggingLevel.ErrorDetails);
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا",
                        MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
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
            // An item is required, unlike in the aggregate window; the -1 entry counts as a
            // selection.
            if (prvViewModel.SelectedItem == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this,"لطفا یک آیتم را انتخاب نمایید", "خطا", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Error,this);
                return;
            }
            // The dates are checked only when both are set; From later than To warns and returns
            // before any request.
            if (prvViewModel.FromDate != null && prvViewModel.ToDate != null &&
                prvViewModel.FromDate.Value > prvViewModel.ToDate.Value)
            {
                ExMessageBoxWpf.Show("لطفا تاریخ ابتدایی را کوچکتر از تاریخ انتهایی انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning, this);
                return;
            }

            // The -1 entry routes to the buffet report, which takes only the date range.
            if (prvViewModel.SelectedItem.ID == -1)
            {
                uxBusyIndicator.Show();
                // A pool work item posts the request back through the Dispatcher, so this handler
                // returns before the call starts. The dates and item are read when the posted call
                // runs.
                ThreadPool.QueueUserWorkItem(n =>
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        prvClientSocket.GetBuffetItemTransactionReportAsync(App.Token, prvViewModel.FromDate,
                            prvViewModel.ToDate);
                    }));
                });
            }
            else
            {
                uxBusyIndicator.Show();
                ThreadPool.QueueUserWorkItem(n =>
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // SelectedItem is read again when the posted call runs; it was checked for
                        // null in the click handler.
                        prvClientSocket.GetItemTransactionReportAsync(App.Token, prvViewModel.SelectedItem.ID,
                        prvViewModel.FromDate, prvViewModel.ToDate);
                    }));
                });
            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Closes a window shown with ShowDialog, which then returns false.
            DialogResult = false;
        }
    }

    /// <summary>
    /// Stores values through DataEntity under keys equal to the property names; Items is the list
    /// received from the server with the -1 entry added.
    /// </summary>
    public class ItemDenotativeReportViewModel : DataEntity
    {
        public System.Collections.Generic.List<Item> Items
        {
            get { return GetValue<System.Collections.Generic.List<Item>>("Items"); }
            set { SetValue<System.Collections.Generic.List<Item>>("Items", value); }
        }

        public Item SelectedItem
        {
            get { return GetValue<Item>("SelectedItem"); }
            set { SetValue<Item>("SelectedItem", value); }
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
