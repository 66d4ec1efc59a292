/*
 * Shows a work group's dated law profiles in a grid and lets the user view, add, edit and remove
 * them through asynchronous WorkGroupService calls. Loading the window fetches the profile list,
 * and selecting a row fetches the law values in force at that row's start date into the law
 * control. Add, Edit and Cancel switch the buttons between browse, add, search and edit states by
 * way of the Enable*Mode and ResetMode helpers. The Tag of the Add and Edit buttons records
 * whether a second click should save. Each completion handler hides the busy indicator and updates
 * the grid locally or reloads it. It also refreshes the cached earliest profile start date of the
 * matching entry in GlobalData.AuthorizedWorkGroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.Setting;
using TextResources = Minolin.Time.TextResource.Resources;
using Minolin.Time.Silverlight.General.GeneralServiceReference;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public partial class LawChangeWindow : ChildWindow
    {
        /// <summary>
        /// One client is shared by every request in the window; its completion events are wired
        /// once in the constructor.
        /// </summary>
        private WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
        /// <summary>
        /// Grid rows, kept sorted by StartDate after an add; each row covers StartDate up to
        /// EndDate, and a null EndDate marks an open-ended row.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile> prvWorkGroupProfileGridSource;
        /// <summary>
        /// Bound as DataContext; holds the work group and organization IDs plus the start date,
        /// original start date and profile ID of the profile being viewed, added or edited.
        /// </summary>
        private WorkGroupOrgan prvWorkGroupExtend;
        /// <summary>
        /// Law control scroll offset, saved before a row change clears the control and restored
        /// once the new law values arrive.
        /// </summary>
        private double prvScrollPosition;

        /// <summary>
        /// Handlers are attached before any request is sent, so no completion event can be missed;
        /// the first request is made from the Loaded handler.
        /// </summary>
        public LawChangeWindow(int workGroupID, byte organizationID)
        {
            InitializeComponent();

            prvWorkGroupClient.AddWorkGroupProfileCompleted += prvWorkGroupClient_AddWorkGroupProfileCompleted;
            prvWorkGroupClient.EditWorkGroupProfileCompleted += prvWorkGroupClient_EditWorkGroupProfileCompleted;
            prvWorkGroupClient.RemoveWorkGroupProfileCompleted += prvWorkGroupClient_RemoveWorkGroupProfileCompleted;
            prvWorkGroupClient.GetWorkGroupProfilesCompleted += prvWorkGroupClient_GetWorkGroupProfilesCompleted;
            prvWorkGroupClient.GetWorkGroupProfileLawValuesCompleted += prvWorkGroupClient_GetWorkGroupProfileLawValuesCompleted;


            prvWorkGroupExtend = new WorkGroupOrgan();

            prvWorkGroupExtend.WorkGroupID = workGroupID;
            prvWorkGroupExtend.OrganizationID = organizationID;

            DataContext = prvWorkGroupExtend;
        }

        /// <summary>
        /// Starts the initial profile fetch; no user state is passed, so the completion handler
        /// leaves the cached earliest date untouched.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResources.LoadingData);
            prvWorkGroupClient.GetWorkGroupProfilesAsync(GlobalData.CurrentUser.Token, prvWorkGroupExtend.WorkGroupID);
        }

        /// <summary>
        /// Shared by row selection and by Search; the user state tuple carries the requested date
        /// and whether the call came from Search.
        /// </summary>
        private void prvWorkGroupClient_GetWorkGroupProfileLawValuesCompleted(object sender, GetWorkGroupProfileLawValuesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // A single result whose LawID is -1 is the service's way of reporting a failed
                // fetch.
                if (e.Result.Count == 1 && e.Result[0].LawID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    var tp = (Tuple<DateTime, bool>)e.UserState;

                    prvWorkGroupExtend.StartDate = tp.Item1;

                    // The join keeps the order of GlobalData.DefaultLaws and drops any law that is
                    // missing from either side.
                    List<LawInfo> LawCollection = (from defaultLaw in GlobalData.DefaultLaws
                                                   join law in e.Result on defaultLaw.LawID equals law.LawID
                                                   select CreateLawInfo(defaultLaw, law)).ToList();

                    // Making OldStartDate equal the loaded date lets the Edit save step detect
                    // whether the user changed the date.
                    prvWorkGroupExtend.OldStartDate = tp.Item1;

                    uxLawControl.ItemSource = LawCollection;

                    // After Search, the date box is locked and Add becomes the save button for the
                    // new profile.
                    if (tp.Item2 )
                    {
                        EnableSearchMode();
                    }

                    uxLawControl.SetExpanders();

                    // Restored last, after SetExpanders, so the offset applies to the final
                    // layout.
                    uxLawControl.SetScrollPosition(prvScrollPosition);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Handles both the first load and the reload after an edit, which is the only call that
        /// passes a user state.
        /// </summary>
        private void prvWorkGroupClient_GetWorkGroupProfilesCompleted(object sender, GetWorkGroupProfilesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].WorkGroupProfileID == -1)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else
                {
                    // The service's collection becomes the grid's source, so later local edits to
                    // it show in the grid.
                    prvWorkGroupProfileGridSource = e.Result;
                    uxLawProfileDataGrid.ItemsSource = prvWorkGroupProfileGridSource;

                    // A reload that follows an edit refreshes the cached earliest date from the
                    // updated list.
                    if (e.UserState != null)
                    {
                        GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvWorkGroupExtend.WorkGroupID).ProfileStartDate = prvWorkGroupProfileGridSource.Min(n => n.StartDate);
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        /// <summary>
        /// On success the removed row's period is merged into a neighbour locally, with no reload.
        /// </summary>
        private void prvWorkGroupClient_RemoveWorkGroupProfileCompleted(object sender, RemoveWorkGroupProfileCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The removed profile was passed as user state by the remove button.
                    var item = e.UserState as WorkGroupProfile;

                    prvWorkGroupProfileGridSource.RemoveBy(n => n.WorkGroupProfileID == item.WorkGroupProfileID);

                    if (prvWorkGroupProfileGridSource.Count > 0)
                    {
                        // The removed row was the earliest if every remaining row starts later. In
                        // that case the row that began at its end is stretched back to its start;
                        // otherwise the row that ended at its start takes over its end date.
                        // Example: rows Jan–Mar, Mar–Jun and Jun–open; removing Mar–Jun gives
                        // Jan–Jun and Jun–open.
                        if (prvWorkGroupProfileGridSource.Min(n => n.StartDate) > item.StartDate)
                        {
                            prvWorkGroupProfileGridSource.First(n => n.StartDate == item.EndDate).StartDate = item.StartDate;
                        }
                        else
                        {
                            prvWorkGroupProfileGridSource.First(n => n.EndDate == item.StartDate).EndDate = item.EndDate;
                        }
                    }


                    GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvWorkGroupExtend.WorkGroupID).ProfileStartDate = prvWorkGroupProfileGridSource.Min(n => n.StartDate);
                }
                else
                {
                    // Error text is looked up in the resources using the name of the returned
                    // error type.
                    SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        /// <summary>
        /// The busy indicator is hidden only on failure; on success it stays up through the reload
        /// and is hidden when the reload completes.
        /// </summary>
        private void prvWorkGroupClient_EditWorkGroupProfileCompleted(object sender, EditWorkGroupProfileCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The cached earliest date is computed from the grid once the reload
                    // finishes, so it reflects the list after this edit. The busy
                    // indicator stays up until the profiles reload completes.
                    ResetMode(true);
                    prvWorkGroupClient.GetWorkGroupProfilesAsync(GlobalData.CurrentUser.Token, prvWorkGroupExtend.WorkGroupID, true);
                }
                else
                {
                    uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        /// <summary>
        /// The new row is fitted into the grid locally from the date the user searched with, using
        /// the ID returned by the service.
        /// </summary>
        private void prvWorkGroupClient_AddWorkGroupProfileCompleted(object sender, AddWorkGroupProfileCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // If the new date is before every existing row, the new row ends where the old
                    // first row began.
                    var minDate = prvWorkGroupProfileGridSource.Min(n => n.StartDate);
                    DateTime? endDateOfNewRow;

                    if (minDate > prvWorkGroupExtend.StartDate.Value)
                    {
                        endDateOfNewRow = minDate;
                    }
                    else
                    {
                        // Otherwise the row that contains the new date is split. That row now ends
                        // at the new date, and the new row takes over its old end date. Example:
                        // rows Jan–Mar and Mar–open; adding May turns the second row into Mar–May
                        // and adds May–open.
                        var item = prvWorkGroupProfileGridSource.First(n => n.StartDate < prvWorkGroupExtend.StartDate.Value && (!n.EndDate.HasValue || n.EndDate > prvWorkGroupExtend.StartDate.Value));
                        endDateOfNewRow = item.EndDate;

                        item.EndDate = prvWorkGroupExtend.StartDate.Value;
                    }

                    // Result.Value carries the new profile ID as text.
                    prvWorkGroupProfileGridSource.Add(new WorkGroupProfile() { EndDate = endDateOfNewRow, StartDate = prvWorkGroupExtend.StartDate.Value, WorkGroupProfileID = int.Parse(e.Result.Value) });

                    // A new sorted collection replaces the old one, so the grid must be rebound.
                    prvWorkGroupProfileGridSource = new System.Collections.ObjectModel.ObservableCollection<WorkGroupProfile>(prvWorkGroupProfileGridSource.OrderBy(n => n.StartDate));

                    // Clearing ItemsSource first makes the grid rebind to the new collection.
                    uxLawProfileDataGrid.ItemsSource = null;
                    uxLawProfileDataGrid.ItemsSource = prvWorkGroupProfileGridSource;

                    GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvWorkGroupExtend.WorkGroupID).ProfileStartDate = prvWorkGroupProfileGridSource.Min(n => n.StartDate);

                    // Done after the grid update because ResetMode clears StartDate, which the
                    // steps above read.
                    ResetMode(true);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        /// <summary>
        /// ResetMode(true) sets SelectedIndex to -1, which fires this handler with no selected
        /// item; the null check ignores that event.
        /// </summary>
        private void uxLawProfileDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = uxLawProfileDataGrid.SelectedItem as WorkGroupProfile;

            if (item != null)
            {
                // Read before ResetMode clears the law control, so the user keeps their place when
                // moving between rows.
                prvScrollPosition = uxLawControl.GetScrollPosition();

                // False keeps the current selection; clearing it here would fire this handler
                // again.
                ResetMode(false);

                var tp = new Tuple<DateTime, bool>(item.StartDate, false);

                prvWorkGroupExtend.WorkGroupProfileID = item.WorkGroupProfileID;

                uxBusyIndicator.Show(TextResources.LoadingData);
                prvWorkGroupClient.GetWorkGroupProfileLawValuesAsync(GlobalData.CurrentUser.Token, prvWorkGroupExtend.WorkGroupID, item.StartDate, tp);
            }
        }

        /// <summary>
        /// Add works in two clicks: with Tag null it enters add mode, and after Search loads values
        /// it acts as Save.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxAddButton.Tag == null)
            {
                EnableAddMode();
            }
            else
            {
                // Two profiles may not share a start date.
                var dateExist = prvWorkGroupProfileGridSource.FirstOrDefault(n => n.StartDate == prvWorkGroupExtend.StartDate);

                if (dateExist == null)
                {
                    var laws = uxLawControl.ItemSource as List<LawInfo>;


                    // Only laws the user changed are sent, but every law is validated against the
                    // work group's shift type.
                    if (laws != null && laws.Any(n => n.IsChanged))
                    {
                        var errors = new List<string>();

                        var type = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvWorkGroupExtend.WorkGroupID).ShiftTypeID;

                        // Each law's CurrentValue is parsed according to its ControlTypeID before
                        // validation; ValidateLaws fills errors when it fails.
                        if (GlobalClass.ValidateLaws(laws.ToDictionary(n => n.LawID, n => GlobalClass.Parse(n.CurrentValue, n.ControlTypeID)), type, errors))
                        {
                            uxBusyIndicator.Show(TextResources.Inserting);
                            prvWorkGroupClient.AddWorkGroupProfileAsync(GlobalData.CurrentUser.Token, new LawProfile
                            {
                                StartDate = prvWorkGroupExtend.StartDate.Value,
                                Laws = (from law in laws
                                        where law.IsChanged
                                        select (LawData)law).ToObservableCollection()
                            },
                                prvWorkGroupExtend.WorkGroupID);
                        }
                        else
                        {
                            uxValidationSummary.Show(errors.ToArray());
                        }
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResources.NoChanges);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.OverlapInDateValues);
                }
            }
        }

        /// <summary>
        /// Edit also works in two clicks: the first needs a selected row and enters edit mode, and
        /// the second saves.
        /// </summary>
        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxEditButton.Tag == null)
            {
                if (uxLawProfileDataGrid.SelectedItems.Count > 0)
                {
                    EnableEditMode();
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.PleaseSelectTheItem);
                }
            }
            else
            {
                // The duplicate start date check leaves out the profile being edited, so keeping
                // its own date is allowed.
                var dateExist = prvWorkGroupProfileGridSource.FirstOrDefault(n => n.StartDate == prvWorkGroupExtend.StartDate && n.WorkGroupProfileID != prvWorkGroupExtend.WorkGroupProfileID);

                if (dateExist == null)
                {
                    var laws = uxLawControl.ItemSource as List<LawInfo>;


                    // A save goes ahead if any law changed or the start date differs from the one
                    // loaded.
                    if (laws.Any(n => n.IsChanged) || prvWorkGroupExtend.StartDate != prvWorkGroupExtend.OldStartDate)
                    {
                        var errors = new List<string>();

                        var type = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == prvWorkGroupExtend.WorkGroupID).ShiftTypeID;

                        // As with add, all laws are validated but only the changed ones are sent.
                        if (GlobalClass.ValidateLaws(laws.ToDictionary(n => n.LawID, n => GlobalClass.Parse(n.CurrentValue, n.ControlTypeID)), type, errors))
                        {
                            var item = uxLawProfileDataGrid.SelectedItem as WorkGroupProfile;

                            uxBusyIndicator.Show(TextResources.Updating);
                            prvWorkGroupClient.EditWorkGroupProfileAsync(GlobalData.CurrentUser.Token,
                                new LawProfile
                                {
                                    StartDate = uxStartDateBox.DateValue.Value,
                                    Laws = (from law in laws
                                            where law.IsChanged
                                            select (LawData)law).ToObservableCollection(),
                                    ProfileID = item.WorkGroupProfileID
                                });
                        }
                        else
                        {
                            uxValidationSummary.Show(errors.ToArray());
                        }
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResources.NoChanges);
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.OverlapInDateValues);
                }
            }
        }

        /// <summary>
        /// Search loads the law values in force at the entered date and uses them as the starting
        /// point for a new profile.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvWorkGroupExtend.StartDate.HasValue)
            {
                // A null grid source means the initial profile load did not succeed.
                if (prvWorkGroupProfileGridSource == null)
                {
                    SolmevelMessageBox.Show(TextResources.FetchException);
                }
                else if (prvWorkGroupProfileGridSource.Min(n=> n.StartDate) > prvWorkGroupExtend.StartDate.Value)
                {
                    SolmevelMessageBox.Show(TextResources.UnableToAddWorkGroupProfileBeforeFirst);
                }
                else
                {
                    // True in the tuple tells the completion handler to switch to search mode.
                    var tp = new Tuple<DateTime, bool>(prvWorkGroupExtend.StartDate.Value, true);
                    
                    uxBusyIndicator.Show(TextResources.LoadingData);
                    prvWorkGroupClient.GetWorkGroupProfileLawValuesAsync
                        (
                        GlobalData.CurrentUser.Token,
                        prvWorkGroupExtend.WorkGroupID,
                        prvWorkGroupExtend.StartDate.Value,
                        tp
                        );
                }
            }
            else
            {
                uxValidationSummary.Show(TextResources.PleaseEnterDate);
            }
        }

        /// <summary>
        /// The earliest profile cannot be removed; other rows are removed only after the user
        /// confirms.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxLawProfileDataGrid.SelectedItems.Count > 0)
            {
                var item = uxLawProfileDataGrid.SelectedItem as WorkGroupProfile;

                
                if (prvWorkGroupProfileGridSource.Min(n => n.StartDate) == item.StartDate)
                {
                    SolmevelMessageBox.Show(TextResources.UnableToRemoveFirstWorkGroupProfile);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.ConfirmRemove,
                      TextResources.Warning, MessageBoxButtons.YesNo, r =>
                      {
                          if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                          {
                              uxBusyIndicator.Show(TextResources.Removing);
                              // The profile is sent both as the argument and as user state, so the
                              // completion handler can merge its period into a neighbour.
                              prvWorkGroupClient.RemoveWorkGroupProfileAsync(GlobalData.CurrentUser.Token, item, item);
                          }
                      });
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.PleaseSelectTheItem);
            }
        }

        private void uxCloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow.
            DialogResult = false;
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            ResetMode(true);
        }

        #region Utilities
        /// <summary>
        /// Builds the law from its default definition and then loads the stored values for the
        /// profile on top.
        /// </summary>
        private static LawInfo CreateLawInfo(Law defaultLaw, LawData lawData)
        {
            var lawInfo = new LawInfo(defaultLaw);
            lawInfo.LoadLawData(lawData);
            return lawInfo;
        }

        /// <summary>
        /// Tag set to true makes the next Edit click save; Add, Remove and Search stay disabled
        /// until Cancel or a completed save.
        /// </summary>
        private void EnableEditMode()
        {
            uxEditButton.Tag = true;
            uxSearchButton.IsEnabled = false;

            uxLawControl.ContentEnabled = true;

            uxAddButton.IsEnabled = uxRemoveButton.IsEnabled = false;
            uxEditButton.Content = TextResources.Save;

            uxCancelButton.IsEnabled = true;

            uxStartDateBox.IsEnabled = true;

            
        }

        
        /// <summary>
        /// Returns the window to browse state: it clears the date box, both dates, the profile ID,
        /// the law control and the button tags. With isChangeIndex true it also clears the grid
        /// selection.
        /// </summary>
        private void ResetMode(bool isChangeIndex)
        {
            uxStartDateBox.ClearValue();

            uxStartDateBox.IsEnabled = false;
            uxCancelButton.IsEnabled = false;

            // Both dates are cleared together, so the edit change check starts from a clean state.
            prvWorkGroupExtend.OldStartDate = prvWorkGroupExtend.StartDate = null;

            prvWorkGroupExtend.WorkGroupProfileID = 0;

            uxEditButton.IsEnabled = uxAddButton.IsEnabled = uxRemoveButton.IsEnabled = true;
            uxSearchButton.IsEnabled = false;

            uxEditButton.Tag = uxAddButton.Tag = null;

            uxEditButton.Content = TextResources.Edit;
            uxAddButton.Content = TextResources.New;


            uxLawControl.ItemSource = null;
            uxLawControl.ContentEnabled = false;


            if (isChangeIndex)
            {
                uxLawProfileDataGrid.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Add mode clears the law control until Search loads values for the chosen date; Add stays
        /// disabled until then.
        /// </summary>
        private void EnableAddMode()
        {
            uxStartDateBox.DateValue = null;

            uxSearchButton.IsEnabled = true;

            uxAddButton.IsEnabled = uxEditButton.IsEnabled = false;

            uxRemoveButton.IsEnabled = false;
            uxCancelButton.IsEnabled = true;
            uxAddButton.Tag = true;

            uxStartDateBox.IsEnabled = true;


            uxLawControl.ItemSource = null;


            uxAddButton.Content = TextResources.Save;
        }

        /// <summary>
        /// Runs after Search: the date is locked so the saved profile uses the date the values were
        /// loaded for, and Add is enabled again to act as Save.
        /// </summary>
        private void EnableSearchMode()
        {
            uxStartDateBox.IsEnabled = false;
            uxAddButton.IsEnabled = true;
            
            uxLawControl.ContentEnabled = true;
        }
        #endregion

    }
}
