/*
 * Dialog that creates or edits a mission law by binding its controls to a MissionLawItem and
 * sending that item's Law list to the general service. The OK handler validates the title and
 * mission type, then picks the add or edit call by whether LawID is still 0. The matching
 * completion handler hides the busy indicator, updates the shared GlobalData.RequestTypes cache on
 * success and closes the window with DialogResult true. While the window is open, a
 * PropertyChanged handler keeps IsHourlyMission in step with ParentID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Setting
{
    public partial class MissionWindow : ChildWindow
    {
        /// <summary>
        /// The item the dialog binds to and edits; callers can read it after the window closes.
        /// </summary>
        public MissionLawItem MissionLawItem { get; private set; }

        GeneralServiceClient prvGeneralClient = new GeneralServiceClient();
        /// <summary>
        /// A null argument means add mode with a fresh item; otherwise the passed instance itself
        /// is edited in place, so the caller's object carries any changes made here.
        /// </summary>
        public MissionWindow(MissionLawItem missionLawItem)
        {
            InitializeComponent();

            // The service client reports results only through these events, so they are attached
            // before any request can be sent.
            prvGeneralClient.AddMissionLawCompleted += new EventHandler<AddMissionLawCompletedEventArgs>(prvGeneralClient_AddMissionLawCompleted);
            prvGeneralClient.EditMissionLawCompleted += new EventHandler<EditMissionLawCompletedEventArgs>(prvGeneralClient_EditMissionLawCompleted);

            if (missionLawItem == null)
            {
                MissionLawItem = new MissionLawItem();
            }
            else
            {
                MissionLawItem = missionLawItem;
                MissionLawItem.IsEditMode = true;
                MissionLawItem.IsHourlyMission = (MissionLawItem.ParentID == MissionLawItem.HourlyMissionTypeID);
            }

            MissionLawItem.PropertyChanged += new PropertyChangedEventHandler(MissionLawItem_PropertyChanged);

            DataContext = MissionLawItem;
        }

        void MissionLawItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MissionLawItem s = sender as MissionLawItem;

            // Recomputes the hourly flag whenever the mission type changes, so the add path and
            // the time fields follow the current selection.
            if (e.PropertyName == "ParentID")
            {
                s.IsHourlyMission = (s.ParentID == MissionLawItem.HourlyMissionTypeID);
            }
        }

        private void prvGeneralClient_EditMissionLawCompleted(object sender, EditMissionLawCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            // Transport errors arrive in e.Error, while logical failures arrive as IsSucceeded
            // false with an ErrorType whose name is the key of the message resource.
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Renames the cached request type whose ID equals this law's ID, so other
                    // views show the new title without reloading; if no cached entry matches,
                    // nothing changes.
                    General.RequestServiceReference.RequestType r = GlobalData.RequestTypes.FirstOrDefault(n => n.RequestTypeID == MissionLawItem.LawID);
                    if (r != null)
                        r.RequestTypeName = MissionLawItem.Title;
                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        private void prvGeneralClient_AddMissionLawCompleted(object sender, AddMissionLawCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Result.Value holds semicolon-separated IDs of the new laws, so "41;42" gives
                    // [41, 42]; they are handed to the item, and the first one becomes the new
                    // cached request type's ID.
                    List<int> lawIDs = e.Result.Value.Split(';').Select(n => int.Parse(n)).ToList();
                    MissionLawItem.AcceptChanges(lawIDs);

                    // Adds the new law to the shared request type cache; the time fields are
                    // enabled only for hourly missions.
                    GlobalData.RequestTypes.Add(new General.RequestServiceReference.RequestType()
                    {
                        ParentID = 8,
                        RequestTypeID = lawIDs[0],
                        IsGroup = false,
                        EditableForTarget = true,
                        FromDate = true,
                        ToDate = true,
                        ToDateEnability = true,
                        FromTime = (MissionLawItem.ParentID == MissionLawItem.HourlyMissionTypeID),
                        ToTime = (MissionLawItem.ParentID == MissionLawItem.HourlyMissionTypeID),
                        RequestTypeName = MissionLawItem.Title,
                        Value = false,
                        MonthList = false,
                        TrafficList = false
                    });
                    
                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            Regex r = new Regex(TextResource.Resources.IllegalKeywords);
            List<string> validationSummaryList = new List<string>();
            // A null or whitespace-only title is rejected; otherwise it is trimmed and then tested
            // against the pattern from the IllegalKeywords resource.
            if (MissionLawItem.Title == null || MissionLawItem.Title.Trim() == string.Empty)
                validationSummaryList.Add(TextResource.Resources.PleaseEnterTitle);
            else
            {
                MissionLawItem.Title = MissionLawItem.Title.Trim();
                if (r.IsMatch(MissionLawItem.Title))
                    validationSummaryList.Add(TextResource.Resources.NotIllegalKeywordsDueToUsed);
            }

            // ParentID 0 means no mission type has been chosen.
            if (MissionLawItem.ParentID == 0)
                validationSummaryList.Add(TextResource.Resources.PleaseSelectMissionType);

            // All messages are collected and shown together, and no request is sent while any
            // remain.
            if (validationSummaryList.Count > 0)
                uxValidationSummary.Show(validationSummaryList.ToArray());
            else
            {
                MissionLawItem.Title = MissionLawItem.Title.Trim();
                if (MissionLawItem.LawID == 0)
                {
                    // For non-hourly missions, entries with a null ParentID are dropped before
                    // sending; at least one entry must remain, because the first is then marked as
                    // regular.
                    if(!MissionLawItem.IsHourlyMission)
                        MissionLawItem.Items.RemoveBy(n=>n.ParentID == null);
                    MissionLawItem.Items[0].IsIrregular = false;
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);   
                    // The items are copied into a new ObservableCollection for the service call,
                    // and the busy indicator stays up until a completion handler hides it.
                    prvGeneralClient.AddMissionLawAsync(GlobalData.CurrentUser.Token, new System.Collections.ObjectModel.ObservableCollection<Law>(MissionLawItem.Items), GlobalData.CurrentUser.UserID);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                    prvGeneralClient.EditMissionLawAsync(GlobalData.CurrentUser.Token, new System.Collections.ObjectModel.ObservableCollection<Law>(MissionLawItem.Items), GlobalData.CurrentUser.UserID);
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the dialog without a service call; DialogResult false tells the caller
            // nothing was saved.
            this.DialogResult = false;
        }
    }
}
