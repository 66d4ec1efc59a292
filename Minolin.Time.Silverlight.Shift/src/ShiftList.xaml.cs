/***********************************************************************************/
/*********************************** USING *****************************************/
/***********************************************************************************/
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.ShiftServiceReference;
using Solmevel.Silverlight.Localization;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.Controls;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Data;

/***********************************************************************************/
/*********************************** NAMESPACE *************************************/
/***********************************************************************************/
namespace Minolin.Time.Silverlight.Shift
{
    /***********************************************************************************/
    /*********************************** LOCAL CLASS ***********************************/
    /***********************************************************************************/
    public partial class ShiftList : UserControl
    {
        /*******************************************************************************/
        /*********************************** FIELDS ************************************/
        /*******************************************************************************/
        #region Fields

        Minolin.Time.Silverlight.General.ShiftServiceReference.Shift prvShift;

        #endregion
        /*******************************************************************************/
        /******************************* PUBLIC PROPERTIES *****************************/
        /*******************************************************************************/
        #region Public Properties
        public ObservableCollection<Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftInfo> ShiftInfos { get; private set; }

        #endregion
        /*******************************************************************************/
        /****************************** CLASS OBJECT ***********************************/
        /*******************************************************************************/
        #region Class Object

        private Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftServiceClient prvShiftServiceClient;

        /// <summary>
        /// Builds the list view and registers one completion handler per service operation, so
        /// every later call on this single client reports back to the handlers below. Each caller
        /// shows the busy indicator before it calls the service, and each handler hides it first.
        /// </summary>
        public ShiftList(Boolean isWizardMode, Boolean isAssignMode)
        {
            InitializeComponent();
            prvShiftServiceClient = new Minolin.Time.Silverlight.General.ShiftServiceReference.ShiftServiceClient();
            prvShiftServiceClient.GetShiftInfosCompleted += new EventHandler<GetShiftInfosCompletedEventArgs>(prvShiftServiceClient_GetShiftInfosCompleted);
            prvShiftServiceClient.GetShiftCompleted += new EventHandler<GetShiftCompletedEventArgs>(prvShiftServiceClient_GetShiftCompleted);
            prvShiftServiceClient.RemoveShiftCompleted += new EventHandler<RemoveShiftCompletedEventArgs>(prvShiftServiceClient_RemoveShiftCompleted);
            prvShiftServiceClient.AddShiftCompleted += new EventHandler<AddShiftCompletedEventArgs>(PrvShiftServiceClient_AddShiftCompleted);
            // In wizard mode, assign mode leaves only the group-assign button (plus refresh and
            // copy) among the action buttons. Otherwise Add stays visible and both assign buttons,
            // Edit and Remove are collapsed.
            if (isWizardMode)
            {
                if (isAssignMode)
                {
                    this.uxAddButton.Visibility = this.uxEditButton.Visibility = this.uxRemoveButton.Visibility = this.uxUserShiftAssignButton.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.uxGroupShiftAssignButton.Visibility = this.uxUserShiftAssignButton.Visibility = this.uxEditButton.Visibility = this.uxRemoveButton.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            // The holiday legend lists only the work types whose WorkTypeID is below 5.
            uxHolidayLegendListBox.ItemsSource = Minolin.Time.Silverlight.General.GlobalData.WorkTypes.Where(n => n.WorkTypeID < 5);
            // User shift assignment is enabled only when the product ability at index 2 is set and
            // the current user's access profile holds an entry with AccessID 21 whose IsGranted is
            // true; in any other case the button is disabled.
            if (Minolin.Time.Silverlight.General.GlobalData.ProductAblities[2] && Minolin.Time.Silverlight.General.GlobalData.UserAccessProfile.FirstOrDefault(n => n.AccessID == 21 && n.IsGranted == true) != null)
            {
                this.uxUserShiftAssignButton.IsEnabled = true;
            }
            else
            {
                this.uxUserShiftAssignButton.IsEnabled = false;
            }


        }



        #endregion

        /*******************************************************************************/
        /********************************* FUNCTIONS ***********************************/
        /*******************************************************************************/
        #region Functions

        private void PrvShiftServiceClient_AddShiftCompleted(object sender, AddShiftCompletedEventArgs e)
        {
            // Completion of the copy started in uxShiftCopyButton_Click. The new row is built from
            // prvShift rather than from the result, so prvShift must still hold the copied shift
            // when this runs.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // On success, e.Result.Value carries the new shift's ID as text and is parsed into
                // the row. The name gets the same "_1" suffix that was sent, so "Night" appears as
                // "Night_1". RefreshList then rebuilds the grouped view.
                if (e.Result.IsSucceeded)
                {
                    ShiftInfos.Add(new ShiftInfo() { Length = prvShift.Length, ShiftID = Int32.Parse(e.Result.Value), ShiftMode = prvShift.ShiftMode, ShiftName = prvShift.ShiftName + "_1", OrganizationID = prvShift.OrganizationID });
                    RefreshList();
                }
                else
                {
                    // On failure the error type's name is used as a resource key to look up the
                    // message text.
                    Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }

            }
            else
                Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }


        /// <summary>
        /// The server deletes by prvShift.ShiftID, but locally the grid's currently selected row is
        /// removed. This relies on the selection still being the shift that was sent for removal.
        /// </summary>
        void prvShiftServiceClient_RemoveShiftCompleted(object sender, RemoveShiftCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The schedule control is cleared because it was showing the shift that has
                    // just been deleted.
                    uxShiftControl.RemoveAll();
                    ShiftInfos.Remove(uxShiftDataGrid.SelectedItem as ShiftInfo);
                }
                else
                {
                    // A refusal from the server is reported as the shift being in use. This is the
                    // same message the Remove button gives for the local IsUsed check.
                    SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToUsed);
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.RemoveException);

        }

        /// <summary>
        /// Receives the full shift requested on a grid selection change. A ShiftID of -1 signals a
        /// fetch failure and -2 a missing shift; any other value is a real shift.
        /// </summary>
        void prvShiftServiceClient_GetShiftCompleted(object sender, GetShiftCompletedEventArgs e)
        {
            {
                uxBusyIndicator.Hide();
                if (e.Error == null)
                {
                    if (e.Result.ShiftID == -1)
                        SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    else if (e.Result.ShiftID == -2)
                        SolmevelMessageBox.Show(TextResource.Resources.ItemNotFound);
                    else
                    {
                        // prvShift is the shift that Edit, Remove, Copy and FillShiftControl all
                        // work on, and it changes only here and after an accepted edit.
                        prvShift = e.Result;
                        // IsUsed is taken from the selected list row, and the Remove button later
                        // tests this value.
                        prvShift.IsUsed = (uxShiftDataGrid.SelectedItem as ShiftInfo).IsUsed;
                        this.DataContext = prvShift;
                        FillShiftControl();

                    }
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);

            }
        }

        /// <summary>
        /// A result that holds exactly one entry whose ShiftID is -1 signals a server-side fetch
        /// failure instead of data.
        /// </summary>
        void prvShiftServiceClient_GetShiftInfosCompleted(object sender, GetShiftInfosCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].ShiftID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    // A shift is kept only if at least one of its WorkGroupIDs appears among the
                    // user's authorized work groups. A shift with an empty WorkGroupIDs list is
                    // therefore dropped. The filtered collection replaces ShiftInfos as a whole.
                    ShiftInfos = Helper.ToObservableCollection(e.Result.Where(n => n.WorkGroupIDs.Any(m => Minolin.Time.Silverlight.General.GlobalData.AuthorizedWorkGroups.FirstOrDefault(k => k.WorkGroupID == m) != null)));
                    RefreshList();
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }


        /// <summary>
        /// The window gets null and so works on a new shift. When the dialog is accepted, the row
        /// is added from the window's view model and the grouped view is rebuilt.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            ShiftWindow form = new ShiftWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.Value)
                {
                    ShiftInfos.Add(new ShiftInfo() { Length = form.ViewModel.Shift.Length, ShiftID = form.ViewModel.ShiftID, ShiftMode = form.ViewModel.Shift.ShiftMode, ShiftName = form.ViewModel.ShiftName, OrganizationID = form.ViewModel.OrganizationID.Value });
                    RefreshList();
                }
            };
            form.Show();
        }

        /// <summary>
        /// The window is given prvShift, which is the shift last loaded by the selection fetch, not
        /// the list row itself.
        /// </summary>
        private void uxEditbutton_Click(object sender, RoutedEventArgs e)
        {
            if (uxShiftDataGrid.SelectedItems.Count > 0)
            {
                ShiftWindow form = new ShiftWindow(prvShift);
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        // The row is found again by the selected ShiftID and its fields are
                        // overwritten in place. The view is not rebuilt here; only prvShift and
                        // the schedule drawing are replaced.
                        var temp = ShiftInfos.First(n => n.ShiftID == (uxShiftDataGrid.SelectedItem as ShiftInfo).ShiftID);
                        temp.Length = form.ViewModel.Shift.Length;
                        temp.ShiftID = form.ViewModel.ShiftID;
                        temp.ShiftMode = form.ViewModel.Shift.ShiftMode;
                        temp.ShiftName = form.ViewModel.ShiftName;
                        temp.OrganizationID = form.ViewModel.OrganizationID.Value;
                        this.prvShift = form.ViewModel.Shift;
                        FillShiftControl();
                    }
                };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectShift);
            }
        }

        /// <summary>
        /// Removal is refused locally when the loaded shift is marked as used; otherwise the
        /// service call happens only after the user answers Yes.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxShiftDataGrid.SelectedItems.Count > 0)
            {
                if (!prvShift.IsUsed)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                    {
                        if (r == DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Removing);
                            prvShiftServiceClient.RemoveShiftAsync(General.GlobalData.CurrentUser.Token, prvShift.ShiftID);
                        }
                    });

                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.NotRemovedDueToUsed);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectShift);
            }
        }


        /// <summary>
        /// When the assignment window closes, the list is reloaded whatever the dialog result,
        /// since assignments can change the shifts' IsUsed state.
        /// </summary>
        private void uxUserShiftAssignButton_Click(object sender, RoutedEventArgs e)
        {
            UserShiftAssignWindow form = new UserShiftAssignWindow();
            form.Closed += (a, b) =>
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvShiftServiceClient.GetShiftInfosAsync(General.GlobalData.CurrentUser.Token);
            };
            form.Show();
        }

        /// <summary>
        /// Follows the same reload-on-close pattern as user assignment, here for group assignment.
        /// </summary>
        private void uxGroupShiftAssignButton_Click(object sender, RoutedEventArgs e)
        {
            GroupShiftAssignWindow form = new GroupShiftAssignWindow();
            form.Closed += (a, b) =>
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvShiftServiceClient.GetShiftInfosAsync(General.GlobalData.CurrentUser.Token);
            };
            form.Show();
        }

        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvShiftServiceClient.GetShiftInfosAsync(General.GlobalData.CurrentUser.Token);
        }

        /// <summary>
        /// Each new selection fetches the full shift. prvShift changes only when that fetch
        /// completes, so until then the buttons act on the previously loaded shift.
        /// </summary>
        private void uxShiftDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (uxShiftDataGrid.SelectedItems.Count > 0)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvShiftServiceClient.GetShiftAsync(General.GlobalData.CurrentUser.Token, (uxShiftDataGrid.SelectedItem as ShiftInfo).ShiftID);
            }
        }

        /// <summary>
        /// Groups are keyed by OrganizationID (see RefreshList). The header shows the
        /// organization's converted name and the group's item count, for example "Head Office (4)".
        /// When the ID is not among the authorized organizations, the header is "&lt;NULL&gt;".
        /// </summary>
        private void uxShiftDataGrid_GroupHeaderRequest(object sender, Solmevel.Silverlight.Controls.GroupHeaderRequestEventArgs e)
        {
            var temp = Minolin.Time.Silverlight.General.GlobalData.AuthorizedOrganizations.FirstOrDefault(n => Object.Equals(e.CollectionViewGroup.Name, n.OrganizationID));
            if (temp == null)
                e.HeaderText = "<NULL>";
            else
                e.HeaderText = Minolin.Time.Silverlight.General.GlobalData.XmlConverter.Convert(temp.OrganizationName) + " (" + e.CollectionViewGroup.ItemCount.ToString() + ")";
        }

        /// <summary>
        /// Draws prvShift into the schedule control as one row per day, then adds the shift bars,
        /// the boundaries and the row labels. Day indexes come from the Days part of the TimeSpans.
        /// </summary>
        private void FillShiftControl()
        {
            uxShiftControl.RemoveAll();
            int counter = 1;
            if (prvShift.ShiftItems != null && prvShift.ShiftItems.Count > 0)
            {
                int totalWeeks;
                // Mode 0 always gets seven rows (0 through 6). In the other modes the row count
                // follows the end of the last shift item. If it ends at 3.00:00, it finishes
                // exactly at midnight, so totalWeeks is 2 and three rows are added. If it ends at
                // 2.18:00, totalWeeks is also 2.
                if (prvShift.ShiftMode == 0)
                {
                    totalWeeks = 6;
                }
                else
                {
                    var temp = prvShift.ShiftItems.Last();
                    var temp2 = temp.StartTime + temp.Length;
                    if (temp2.Hours == 0 && temp2.Minutes == 0)
                    {
                        totalWeeks = temp2.Days - 1;
                    }
                    else
                    {
                        totalWeeks = temp2.Days;
                    }
                }
                for (int i = 0; i <= totalWeeks; i++)
                {
                    uxShiftControl.AddRow();
                }
                // This first assignment is overwritten inside the loop before it is used.
                IShiftDay shiftDay = uxShiftControl.GetShiftDays()[0];
                TimeSpan minuteLength = TimeSpan.Parse("00:01:00");

                foreach (var shiftItem in prvShift.ShiftItems)
                {
                    foreach (var workItem in shiftItem.WorkItems)
                    {
                        // The shift item's offset plus the work item's offset gives an absolute
                        // position, and its Days value picks the row. For example, 1.00:00 plus
                        // 22:00 lands on row 1 at 22:00.
                        TimeSpan startDate = shiftItem.StartTime + workItem.StartTime;
                        shiftDay = uxShiftControl.GetShiftDays()[startDate.Days];
                        TimeSpan workItemLength = workItem.Length;
                        // The work item's time of day plus its length is tested for reaching the
                        // next day. For example, 22:00 plus 2:00 gives 1.00:00, so the length is
                        // cut by one minute to 1:59 and the bar stays within its own row.
                        if ((workItem.StartTime - new TimeSpan(workItem.StartTime.Days, 0, 0, 0) + workItem.Length).Days > 0)
                            workItemLength = (workItem.Length - minuteLength).Duration();
                        List<IWorkItem> difference = shiftDay.AddShiftBarAndRow(shiftItem.StartTime + workItem.StartTime, workItemLength.Duration());
                        foreach (IWorkItem differenceWorkItem in difference)
                        {
                            // Each work item returned by AddShiftBarAndRow is coloured with its
                            // work type's colour, looked up in GlobalData.WorkTypes by WorkTypeID.
                            differenceWorkItem.BackColor = General.GlobalClass.ConvertColor(General.GlobalData.WorkTypes.First(n => n.WorkTypeID == workItem.WorkTypeID).Color); ;
                        }

                    }
                    // The end boundary of each shift item is placed on its end day. An end that
                    // falls exactly at midnight is moved back one minute, so 3.00:00 becomes
                    // 2.23:59 and goes on row 2 instead of a row that may not exist.
                    var endTime = shiftItem.StartTime + shiftItem.Length;
                    if (endTime.Hours == 0 && endTime.Minutes == 0)
                    {
                        endTime = endTime.Add(new TimeSpan(0, -1, 0));
                    }
                    // Mode 0 also marks the start of that day at 00:00.
                    if (prvShift.ShiftMode == 0)
                        uxShiftControl.GetShiftDays()[endTime.Days].AddBoundary(new Solmevel.Silverlight.Time(0, 0, 0));
                    uxShiftControl.GetShiftDays()[endTime.Days].AddBoundary(new Solmevel.Silverlight.Time((byte)endTime.Hours, (byte)endTime.Minutes, 0));
                }
                {
                    // The start boundary uses only the hours and minutes of the first item and
                    // always goes on the first row.
                    var firstItem = prvShift.ShiftItems.First();
                    uxShiftControl.GetShiftDays().First().AddBoundary(new Solmevel.Silverlight.Time((byte)firstItem.StartTime.Hours, (byte)firstItem.StartTime.Minutes, 0));
                }
                // Labels the rows in order, starting from counter 1. Mode 0 uses the localized
                // weekday names (counter - 1 is the index). Mode 1 uses English number words when
                // the UI culture is "en" and alphabetic lettering otherwise. Mode 2 leaves the
                // text unset.
                var weekDays = ResourceUtility.CreateNameIDPair(this, "WeekDays");
                foreach (var shiftPanel in uxShiftControl.GetShiftDays())
                {
                    switch (prvShift.ShiftMode)
                    {
                        case 0:
                            shiftPanel.Text = weekDays[counter - 1].Name;
                            break;
                        case 1:
                            {
                                if (General.GlobalData.UICulture == "en")
                                {
                                    shiftPanel.Text = General.GlobalClass.GenerateEnglishDigitWord(counter);
                                }
                                else
                                {
                                    shiftPanel.Text = LetterdNumber.Generate(counter, LetteredNumberFormat.Alphabetic);
                                }
                            }

                            break;
                        case 2:
                            break;
                    }
                    counter++;
                }
            }
        }


        /// <summary>
        /// The grid source is set to null before a new PagedCollectionView is assigned, so the grid
        /// takes up the rebuilt, regrouped collection. The schedule control is cleared because the
        /// drawn shift no longer matches a selection.
        /// </summary>
        private void RefreshList()
        {
            uxShiftControl.RemoveAll();
            uxShiftDataGrid.ItemsSource = null;
            var temp = new PagedCollectionView(ShiftInfos);
            // Grouping by OrganizationID produces the groups whose headers
            // uxShiftDataGrid_GroupHeaderRequest fills in.
            temp.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            uxShiftDataGrid.ItemsSource = temp;
        }

        private void uxShiftCopyButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxShiftDataGrid.SelectedItems.Count > 0)
            {
                uxBusyIndicator.Show(TextResource.Resources.Inserting);
                // The copy reuses prvShift's ShiftItems and WorkGroupIDs and adds "_1" to the
                // name. AddShiftCompleted later builds the list row from prvShift again.
                prvShiftServiceClient.AddShiftAsync(General.GlobalData.CurrentUser.Token, new Minolin.Time.Silverlight.General.ShiftServiceReference.Shift() { Length = prvShift.Length, OrganizationID = prvShift.OrganizationID, ShiftMode = prvShift.ShiftMode, ShiftItems = prvShift.ShiftItems, ShiftName = prvShift.ShiftName + "_1", WorkGroupIDs = prvShift.WorkGroupIDs });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectShift);
            }
        }


        #endregion

        /// <summary>
        /// The initial list load is skipped while a logoff is in progress.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!General.GlobalData.IsLoggingOff)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvShiftServiceClient.GetShiftInfosAsync(General.GlobalData.CurrentUser.Token);
            }
        }



        /// <summary>
        /// Temporary assignment also reloads the list when its window closes, whatever the dialog
        /// result.
        /// </summary>
        private void uxUserTempShiftAssignButton_Click(object sender, RoutedEventArgs e)
        {
            UserTempShiftAssignWindow form = new UserTempShiftAssignWindow();
            form.Closed += (a, b) =>
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData);
                prvShiftServiceClient.GetShiftInfosAsync(General.GlobalData.CurrentUser.Token);
            };
            form.Show();
        }
    }
}
