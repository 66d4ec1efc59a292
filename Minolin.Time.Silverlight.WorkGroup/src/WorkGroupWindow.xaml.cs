/*
 * Dialog that adds a new work group or edits an existing one. The constructor copies a given
 * group's fields into WorkGroup, or selects the single authorized organization, and Loaded binds
 * WorkGroup as the DataContext and requests a saved group's law profile. Property changes on
 * WorkGroup drive the UI: OrganizationID refilters the calendars and ShiftTypeID replaces the
 * default law list. OK validates the input and calls AddWorkGroupAsync or EditWorkGroupAsync. Each
 * completion handler hides the busy indicator shown before the call and closes the dialog with
 * DialogResult true on success.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Localization;

namespace Minolin.Time.Silverlight.WorkGroup
{
    public partial class WorkGroupWindow : ChildWindow
    {
        /// <summary>
        /// One client serves all three service calls, and the constructor attaches their completion
        /// handlers once.
        /// </summary>
        WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
        /// <summary>
        /// Public, so the values written back after a successful add stay readable on this object
        /// once the dialog closes.
        /// </summary>
        public WorkGroupExtend WorkGroup = new WorkGroupExtend();

        public WorkGroupWindow(WorkGroupInfo workGroupInfo)
        {
            InitializeComponent();

            prvWorkGroupClient.AddWorkGroupCompleted += prvWorkGroupClient_AddWorkGroupCompleted;
            prvWorkGroupClient.EditWorkGroupCompleted += prvWorkGroupClient_EditWorkGroupCompleted;
            prvWorkGroupClient.GetWorkGroupProfileCompleted += prvWorkGroupClient_GetWorkGroupProfileCompleted;
            // Subscribed before any field is assigned, so the assignments below already run the
            // organisation and shift-type logic in WorkGroup_PropertyChanged.
            WorkGroup.PropertyChanged += WorkGroup_PropertyChanged;

            if (workGroupInfo != null)
            {
                WorkGroup.Description = workGroupInfo.Description;
                WorkGroup.OrganizationID = workGroupInfo.OrganizationID;
                // CalendarID is set after OrganizationID, so the saved calendar replaces the one
                // the organisation handler may have picked.
                WorkGroup.CalendarID = workGroupInfo.CalendarID;
                WorkGroup.Status = workGroupInfo.Status;
                WorkGroup.WorkGroupID = workGroupInfo.WorkGroupID;
                WorkGroup.WorkGroupName = workGroupInfo.WorkGroupName;
                // Assigning ShiftTypeID here fills uxLawControl with the default laws for that
                // shift type. For a saved group, the profile fetched in Loaded then replaces that
                // list.
                WorkGroup.ShiftTypeID = workGroupInfo.ShiftTypeID;
                this.uxCalendarComboBox.IsEnabled = false;
                WorkGroup.Profile = new LawProfile();
            }
            else
            {
                // With exactly one authorized organization, it is preselected, and the handler
                // then fills its calendars. With zero or several, the user must choose.
                if (GlobalData.AuthorizedOrganizations.Count == 1)
                    WorkGroup.OrganizationID = GlobalData.AuthorizedOrganizations[0].OrganizationID;
            }
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.DataContext = WorkGroup;

            if (WorkGroup.WorkGroupID > 0)
            {
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                // The organisation and calendar of a saved group stay locked while its profile
                // loads. Nothing in this class enables them again.
                uxOrganizationComboBox.IsEnabled = uxCalendarComboBox.IsEnabled = false;
                prvWorkGroupClient.GetWorkGroupProfileAsync(GlobalData.CurrentUser.Token, WorkGroup.WorkGroupID, null);
            }
        }

        private void WorkGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            WorkGroupExtend workGroup = sender as WorkGroupExtend;

            if (e.PropertyName == "OrganizationID")
            {
                // Clearing first leaves the list empty when OrganizationID is not positive.
                // Otherwise the previous organisation's calendars would stay bound.
                workGroup.FilteredCalendars = null;

                if (workGroup.OrganizationID > 0)
                {
                    workGroup.FilteredCalendars =
                        GlobalData.AuthorizedCalendars.Where(n => n.OrganizationID == workGroup.OrganizationID)
                        .ToList();

                    // A calendar is preselected only when exactly one calendar of this
                    // organisation has the current ShamsiDate year. With two such calendars, or
                    // none, CalendarID keeps its current value.
                    var currentYearCalendars = workGroup.FilteredCalendars.Where(n => n.CalendarYear == ShamsiDate.Today.Year);
                    if (currentYearCalendars.Count() == 1)
                        workGroup.CalendarID = currentYearCalendars.First().CalendarID;
                }

                // Both flags depend on OrganizationID but have no setters, so their change must be
                // raised by hand.
                workGroup.RaiseProperty("HasValidOrgan");
                workGroup.RaiseProperty("IsEnableShiftType");
            }

            if (e.PropertyName == "ShiftTypeID")
            {
                // Shift type 1 lists the IsOrdinary laws, 2 the IsHourly laws and 3 the
                // IsIrregular laws. Any other value leaves the current list in place.
                if (workGroup.ShiftTypeID == 1)
                    uxLawControl.ItemSource =
                         GlobalData.DefaultLaws.Where(n => n.IsOrdinary == true).Select(n => new LawInfo(n)).ToList();
                else if (workGroup.ShiftTypeID == 2)
                    uxLawControl.ItemSource =
                         GlobalData.DefaultLaws.Where(n => n.IsHourly == true).Select(n => new LawInfo(n)).ToList();
                else if (workGroup.ShiftTypeID == 3)
                    uxLawControl.ItemSource =
                         GlobalData.DefaultLaws.Where(n => n.IsIrregular == true).Select(n => new LawInfo(n)).ToList();
            }
        }

        void prvWorkGroupClient_GetWorkGroupProfileCompleted(object sender, GetWorkGroupProfileCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                // The server reports failure through ProfileID: -1 shows the fetch error and -2
                // shows that no profile is defined. In both cases the law list is left as it is.
                if (e.Result.ProfileID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);

                else if (e.Result.ProfileID == -2)
                    SolmevelMessageBox.Show(TextResource.Resources.NoWorkGroupProfileWasDefined);

                else
                {
                    // Converting these workGroup specific laws to LawInfo
                    List<LawInfo> laws =
                        GlobalData.DefaultLaws.Join(e.Result.Laws,
                            (law) => law.LawID,
                            (lawData) => lawData.LawID,
                            (law, lawData) =>
                            {
                                LawInfo lawInfo = new LawInfo(law);
                                lawInfo.LoadLawData(lawData);
                                return lawInfo;
                            }).ToList();

                    // A saved group's laws are shown read-only, and the edit path in
                    // uxOKButton_Click sends no Profile.
                    uxLawControl.ContentEnabled = false;
                    uxLawControl.ItemSource = laws;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        void prvWorkGroupClient_EditWorkGroupCompleted(object sender, EditWorkGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                    DialogResult = true;
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        void prvWorkGroupClient_AddWorkGroupCompleted(object sender, AddWorkGroupCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Value holds semicolon-separated fields: index 0 is the new WorkGroupID,
                    // index 1 the profile start date and index 2 the calendar start date. For
                    // example, "15;…;…" sets WorkGroupID to 15.
                    string[] workGroupData = e.Result.Value.Split(';');
                    WorkGroup.WorkGroupID = int.Parse(workGroupData[0]);
                    WorkGroup.CalendarStartDate = DateTime.Parse(workGroupData[2]);
                    WorkGroup.ProfileStartDate = DateTime.Parse(workGroupData[1]);
                    DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> validationErrors = new List<string>();

            // Collects all problems first, so the user sees every missing field in one summary
            // rather than one at a time.
            if (WorkGroup.WorkGroupName == null || WorkGroup.WorkGroupName.Trim() == string.Empty)
                validationErrors.Add(TextResource.Resources.PleaseEnterWorkGroupName);
            else
                WorkGroup.WorkGroupName = WorkGroup.WorkGroupName.Trim();

            if (WorkGroup.OrganizationID == 0)
                validationErrors.Add(TextResource.Resources.PleaseSelectOrganization);

            // CalendarID is nullable, so both null and 0 count as no calendar chosen.
            if (WorkGroup.CalendarID == null || WorkGroup.CalendarID.Value == 0)
                validationErrors.Add(TextResource.Resources.PleaseSelectCalendar);

            if (WorkGroup.ShiftTypeID == 0)
                validationErrors.Add(TextResource.Resources.PleaseSelectShiftType);

            if (validationErrors.Count == 0)
            {
                // The request is a plain service WorkGroup that holds only the copied fields, not
                // the extended object with its calendar list.
                Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroup wkg = new Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroup();
                wkg.WorkGroupName = WorkGroup.WorkGroupName.Trim();
                wkg.CalendarID = WorkGroup.CalendarID;
                wkg.Description = WorkGroup.Description;
                wkg.OrganizationID = WorkGroup.OrganizationID;
                wkg.CalendarStartDate = WorkGroup.CalendarStartDate;
                wkg.ProfileStartDate = WorkGroup.ProfileStartDate;
                wkg.ShiftTypeID = WorkGroup.ShiftTypeID;

                if (WorkGroup.WorkGroupID == 0)
                {
                        List<LawInfo> values = uxLawControl.ItemSource as List<LawInfo>;
                        List<string> errors = new List<string>();
                        try
                        {
                            // Each law's CurrentValue is parsed according to its ControlTypeID
                            // into a dictionary keyed by LawID, and then checked against the shift
                            // type. Messages go into errors, which is shown instead of saving when
                            // the check fails.
                            if (GlobalClass.ValidateLaws(
                          values.ToDictionary(m => m.LawID, m => (ValueType)GlobalClass.Parse(m.CurrentValue, m.ControlTypeID)),
                          WorkGroup.ShiftTypeID,
                          errors))
                            {
                                uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                                wkg.Profile = new LawProfile();
                                // Only these five fields of each LawInfo go to the server as the
                                // new group's profile.
                                wkg.Profile.Laws = values.Select(
                                                        m => new LawData() 
                                                        {
                                                            CurrentValue = m.CurrentValue,
                                                            IsChanged = m.IsChanged, 
                                                            IsDefault = m.IsDefault,
                                                            LawID = m.LawID,
                                                            StartDate = m.StartDate 
                                                        }).ToObservableCollection();
                                // A new group is always sent as active. An edit keeps the Status
                                // loaded from the existing group.
                                wkg.Status = true;

                                prvWorkGroupClient.AddWorkGroupAsync(GlobalData.CurrentUser.Token, wkg);
                            }
                            else
                                uxValidationSummary.Show(errors.ToArray());
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message + "  Stack Trace"+ ex.StackTrace);
                        }
                }
                else
                {
                    // An edit sends no Profile, so law values are not changed through this path.
                    wkg.WorkGroupID = WorkGroup.WorkGroupID;
                    wkg.Status = WorkGroup.Status;

                    uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                    prvWorkGroupClient.EditWorkGroupAsync(GlobalData.CurrentUser.Token, wkg);
                }
            }
            else
                uxValidationSummary.Show(validationErrors.ToArray());
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the ChildWindow and tells the caller that nothing was
            // saved.
            this.DialogResult = false;
        }
    }
}
