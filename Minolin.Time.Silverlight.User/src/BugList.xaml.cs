/*
 * Code-behind for the bug list screen, which has a grid of bug statuses with a count per status
 * and a grid of bugs for the selected status. Loading takes two steps: Refresh, which also runs on
 * load, fetches the statuses and empties the bug grid; choosing a status then fetches its bugs.
 * Add, edit and remove fold their results back into both grids locally instead of reloading. Every
 * service call shows the busy indicator, and the matching completion handler hides it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.BugServiceReference;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using System.Linq;
using Minolin.Time.TextResource;
using BugListItem = Minolin.Time.Silverlight.General.BugServiceReference.BugList;

namespace Minolin.Time.Silverlight.User
{
	public partial class BugList : UserControl
	{
        /// <summary>
        /// One client serves every call on this screen, and its handlers are attached once in the
        /// constructor, so each reply reaches the same handler whichever button started it.
        /// </summary>
        BugServiceClient prvBugServiceClient = new BugServiceClient();
        /// <summary>
        /// Status rows from the last successful status fetch, null until then. The status-0 count
        /// is adjusted in place on add and remove instead of being refetched.
        /// </summary>
        ObservableCollection<BugStatusList> prvBugStatusGridSource;

		public BugList()
		{
			this.InitializeComponent();
            prvBugServiceClient.GetBugStatusesListCompleted += new EventHandler<GetBugStatusesListCompletedEventArgs>(prvBugServiceClient_GetBugStatusesListCompleted);
            prvBugServiceClient.GetBugsListCompleted += new EventHandler<GetBugsListCompletedEventArgs>(prvBugServiceClient_GetBugsListCompleted);
            prvBugServiceClient.RemoveBugCompleted += new EventHandler<RemoveBugCompletedEventArgs>(prvBugServiceClient_RemoveBugCompleted);
		}
        /// <summary>
        /// A result of -1 is the server's removal-failure marker. Any other nonzero result counts
        /// as success, and 0 leaves the grids untouched. On success the row still selected in the
        /// bug grid is removed and the status-0 count drops by one, which needs the status list to
        /// contain status 0.
        /// </summary>
        void prvBugServiceClient_RemoveBugCompleted(object sender, RemoveBugCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.RemoveException);
                else if (e.Result != 0)
                {
                    BugListItem lBugList = uxBugDataGrid.SelectedItem as BugListItem;
                    ObservableCollection<BugListItem> lGridSource = uxBugDataGrid.ItemsSource as ObservableCollection<BugListItem>;
                    lGridSource.Remove(lBugList);
                    this.prvBugStatusGridSource.First(n => n.BugStatusID == (byte)0).BugCount--;
                }
            }
        }
        /// <summary>
        /// A one-row list whose CustomerBugID is -1 is how the server reports a failed fetch.
        /// Anything else, including an empty list, is bound as it is.
        /// </summary>
        void prvBugServiceClient_GetBugsListCompleted(object sender, GetBugsListCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                //exception in fetching data
                if (e.Result.Count == 1 && e.Result[0].CustomerBugID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);

                else
                {
                    //دلیل این که منبع داده رو اول برابر نال قرار میدیم
                    //این هستش که اگر هدرهای کلیک شده بدون نگهدادن اثر سورت شدن قبلی در سازمان
                    //سازماندهی دوباره شن
                    //اگر این کار نشه قبل کلیک کردن روی هدر ستونی که سورت شده
                    //سورت تاثیر نداره
                    //پ لازمه که دیتا گرید اول ارزش پاک بشه بعد دوباره مجددا مقدار دهی بشه
                    uxBugDataGrid.ItemsSource = null;
                    uxBugDataGrid.ItemsSource = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(e.Error.Message);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A one-row list with BugStatusID 255 marks a failed fetch. On success the bug grid is
        /// emptied and no status is left selected, so bugs appear only after the user picks a
        /// status.
        /// </summary>
        void prvBugServiceClient_GetBugStatusesListCompleted(object sender, GetBugStatusesListCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].BugStatusID == (byte)255)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                else
                {
                    uxBugDataGrid.ItemsSource = null;
                    this.prvBugStatusGridSource = e.Result;
                    uxBugStatusesDataGrid.ItemsSource = this.prvBugStatusGridSource;
                    uxBugStatusesDataGrid.SelectedIndex = -1;
                }
            }
            else
            {
                SolmevelMessageBox.Show(e.Error.Message); 
            }
            uxBusyIndicator.Hide();
        }

     
        /// <summary>
        /// A BugWindow opened with -1 starts a new bug. When it closes with OK, the bug is counted
        /// under status 0. A row built from the dialog's Bug, whose ID the add reply filled in, is
        /// appended only if the grid is currently showing status 0. Under any other status the new
        /// bug stays off screen until status 0 is chosen.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
		{
            BugWindow form = new BugWindow(-1, false);
            form.Closed += (s, ee) =>
            {
                if (form != null && form.DialogResult.HasValue && form.DialogResult.Value)
                {
                    this.prvBugStatusGridSource.First(n => n.BugStatusID == 0).BugCount++;
                    BugStatusList selectedStatus = (uxBugStatusesDataGrid.SelectedItem) as BugStatusList; 

                    ObservableCollection<BugListItem> lBugGridSource = uxBugDataGrid.ItemsSource as ObservableCollection<BugListItem>;
                    if (lBugGridSource != null && selectedStatus != null && selectedStatus.BugStatusID == 0)
                        ((ObservableCollection<BugListItem>)uxBugDataGrid.ItemsSource).Add(
                        new BugListItem()
                        {
                            BugTitle = form.Bug.BugTitle,
                            FirstName = form.Bug.FirstName,
                            LastName = form.Bug.LastName,
                            UserID = form.Bug.UserID,
                            CustomerBugID = form.Bug.CustomerBugID,
                            ReportDate = DateTime.Today
                        });
                }
            };

            form.Show();
        }

        /// <summary>
        /// Opens the selected bug for editing. On OK only the title is copied back into the grid
        /// row. F2 also calls this method, passing null arguments, which it never reads.
        /// </summary>
        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
		{
            if (uxBugDataGrid.SelectedItems.Count > 0)
            {
                int lBugID = (uxBugDataGrid.SelectedItem as BugListItem).CustomerBugID;
                BugWindow form = new BugWindow(lBugID, false);
                form.Closed += (s, ee) =>
                {
                    if (form.DialogResult == true)
                    {
                        BugListItem lBug = uxBugDataGrid.SelectedItem as BugListItem;
                        
                        lBug.BugTitle = form.Bug.BugTitle;
                    }
                };
                form.Show();
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
        }

        /// <summary>
        /// Removal needs a selected bug, a selected status row for the status check, and a Yes
        /// answer. The bug ID is read when Yes is chosen and is sent together with the current
        /// user's ID.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
		{
            if (uxBugDataGrid.SelectedItems.Count > 0)
            {
                //این شرط چک میشود که شما نمیتوانید گزارشی که حل شده است را پاک کنید
                //حتما باید ابتدا این مورد به حل نشده تغییر وضعیت داده شود
                //وگرنه از این به بعد اصلا برای شما نمایش داده نمیشود
                if ((uxBugStatusesDataGrid.SelectedItem as BugStatusList).BugStatusID == (byte)0)
                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                    {
                        if (r == DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Removing);
                            int lSelectedBugID = (uxBugDataGrid.SelectedItem as BugListItem).CustomerBugID;
                            prvBugServiceClient.RemoveBugAsync(lSelectedBugID, GlobalData.CurrentUser.UserID);
                        }
                    });
                else
                    SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToUsed);
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
        }

        /// <summary>
        /// Only the statuses are reloaded here. The reply empties the bug grid, and the grid
        /// refills when a status is selected.
        /// </summary>
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
		{
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvBugServiceClient.GetBugStatusesListAsync();
        }

        /// <summary>
        /// Opens the selected bug read-only, and nothing happens when that window closes.
        /// </summary>
        private void uxViewButton_Click(object sender, RoutedEventArgs e)
		{
            if (uxBugDataGrid.SelectedItems.Count > 0)
            {
                int lBugID = (uxBugDataGrid.SelectedItem as BugListItem).CustomerBugID;
                new BugWindow(lBugID, true).Show();
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
        }

        /// <summary>
        /// F2 runs Edit, including its check that a bug is selected.
        /// </summary>
        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F2)
                uxEditbutton_Click(null, null);
        }

        /// <summary>
        /// When the selection is cleared, for example by the status reply setting SelectedIndex to
        /// -1, nothing is fetched.
        /// </summary>
        private void uxBugStatusesDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (uxBugStatusesDataGrid.SelectedItems.Count > 0)
            {
                prvBugServiceClient.GetBugsListAsync((uxBugStatusesDataGrid.SelectedItem as BugStatusList).BugStatusID);
                uxBusyIndicator.Show(TextResource.Resources.Loading);
            }
        }

        /// <summary>
        /// Loading the page follows the same path as Refresh, except while logging off.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!GlobalData.IsLoggingOff)
                uxRefreshButton_Click(null, null);
        }
	}
}
