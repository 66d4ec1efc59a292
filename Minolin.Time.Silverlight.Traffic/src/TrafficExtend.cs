/*
 * Holds the selection and display state of a traffic page for data binding: the chosen
 * organization, work group, office, position and user, the filtered lists they are picked from,
 * the day infos, shift items and navigation button flags. Most values live in the base class's
 * keyed store through GetValue and SetValue, with the property name as the key, so each key string
 * must match its property. Some setters also raise notifications for computed properties that read
 * them. The Visibility and validity properties are computed on every read from GlobalData's
 * current user and authorized positions, or from other properties, and are never stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.TrafficServiceReference;
using System.Windows;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
     public class TrafficExtend : NotifyPropertyChangedBase
    {

         public TrafficExtend()
         {
             // RefreshVisibility has no setter, so this is the only notification for it in this
             // class; its value depends only on the current user's role.
             this.OnNotifyPropertyChanged("RefreshVisibility");
         }
         public byte? OrganizationID
         {
             get
             {
                return this.GetValue<byte?>("OrganizationID");
             }
             set
             {
                this.SetValue<byte?>("OrganizationID", value);
                // HasValidOrgan is derived from OrganizationID and has no setter, so bound views
                // learn of its change only through this extra notification.
                this.OnNotifyPropertyChanged("HasValidOrgan");
             }
         }
         public int? WorkGroupID
         {
             get
             {
                return this.GetValue<int?>("WorkGroupID");
             }
             set
             {
                this.SetValue<int?>("WorkGroupID", value);
             }
         }
         public int? OfficeID
         {
             get
             {
                return this.GetValue<int?>("OfficeID");
             }
             set
             {
                this.SetValue<int?>("OfficeID", value);
             }
         }
         public PositionTree SelectedPosition
         {
             get
             {
                 return this.GetValue<PositionTree>("SelectedPosition");
             }
             set
             {
               this.SetValue<PositionTree>("SelectedPosition",value);
             }
         }
         public List<Office> FilteredOffices
         {
             get
             {
                 return this.GetValue<List<Office>>("FilteredOffices");
             }
             set
             {
                 this.SetValue<List<Office>>("FilteredOffices",value);
             }
         }
         public List<WorkGroupInfo> FilteredWorkGroups
         {
             get
             {
                 return this.GetValue<List<WorkGroupInfo>>("FilteredWorkGroups");
             }
             set
             {
                 this.SetValue<List<WorkGroupInfo>>("FilteredWorkGroups",value);
             }
         }
         public ObservableCollection<TrafficUserExtend> TrafficUsers
         {
             get
             {
                 return this.GetValue<ObservableCollection<TrafficUserExtend>>("TrafficUsers");
             }
             set
             {
                 this.SetValue<ObservableCollection<TrafficUserExtend>>("TrafficUsers",value);
             }
         }

         public ObservableCollection<PositionTree> FilteredPositions
         {
             get
             {
                 return this.GetValue<ObservableCollection<PositionTree>>("FilteredPositions");
             }
             set
             {
                 this.SetValue<ObservableCollection<PositionTree>>("FilteredPositions", value);
             }
         }
         public TrafficUserExtend SelectedTrafficUser
         {
             get
             {
                 return this.GetValue<TrafficUserExtend>("SelectedTrafficUser");
             }
             set
             {
                 this.SetValue<TrafficUserExtend>("SelectedTrafficUser",value);
                 // InvalidProcessMessageVisibility is computed from the selected user, so it
                 // refreshes only through this notification; both names are raised whenever a user
                 // is selected or cleared.
                 this.OnNotifyPropertyChanged("ChangeMonthEnable");
                 this.OnNotifyPropertyChanged("InvalidProcessMessageVisibility");
             }
         }
         public ObservableCollection<DayInfo> DayInfos
         {
             get
             {
                 return this.GetValue<ObservableCollection<DayInfo>>("DayInfos");
             }
             set
             {
                 this.SetValue<ObservableCollection<DayInfo>>("DayInfos",value);
             }
         }

         public ObservableCollection<Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficShiftItem> ShiftItems
         {
             get
             {
                 return this.GetValue<ObservableCollection<Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficShiftItem>>("ShiftItems");
             }
             set
             {
                 this.SetValue<ObservableCollection<Minolin.Time.Silverlight.General.TrafficServiceReference.TrafficShiftItem>>("ShiftItems", value);
             }
         }

         /// <summary>
         /// OfficeRole and WorkGroupRole are exact opposites on RoleID 3: a user with role 3 sees
         /// the office controls and not the work group ones, and every other role sees the reverse.
         /// </summary>
         public Visibility OfficeRole
         {
             get
             {
                 return GlobalData.CurrentUser.RoleID == 3 ? Visibility.Visible : Visibility.Collapsed;
             }
         }

         public Visibility WorkGroupRole
         {
             get
             {
                 return GlobalData.CurrentUser.RoleID != 3 ? Visibility.Visible : Visibility.Collapsed;
             }
         }

         /// <summary>
         /// Visible only when IsSelf is false and either the role is not 1 or some authorized
         /// position has the current user's PositionID as its ParentID; for example, a role 1 user
         /// at position 5 needs an authorized position with ParentID 5. IsSelf raises no
         /// notification, so setting it alone does not refresh a binding on this property.
         /// </summary>
         public Visibility RoleVisibility
         {
             get
             {
                 return (GlobalData.CurrentUser.RoleID != 1 || GlobalData.AuthorizedPositions.Any(n => n.ParentID == GlobalData.CurrentUser.PositionID)) && !IsSelf ? Visibility.Visible : Visibility.Collapsed;


             }
         }

         /// <summary>
         /// Null and 0 both count as no organization; a byte cannot be negative, so any value from
         /// 1 to 255 is valid.
         /// </summary>
         public Boolean HasValidOrgan { get { return this.OrganizationID.HasValue && this.OrganizationID.Value > 0; } }

         /// <summary>
         /// Visible only for role 1; it is computed on each read, and the constructor's
         /// notification prompts bindings to read it.
         /// </summary>
         public Visibility RefreshVisibility { get { return GlobalData.CurrentUser.RoleID == 1 ? Visibility.Visible : Visibility.Collapsed; } }
         public Visibility InvalidProcessMessageVisibility
         {
             get
             {
                 // Collapsed when no user is selected, so a null selection is never dereferenced;
                 // otherwise it follows the user's HasInvalidProcess flag.
                 return this.SelectedTrafficUser == null ? Visibility.Collapsed : this.SelectedTrafficUser.HasInvalidProcess ? Visibility.Visible : Visibility.Collapsed;
             }
         }

         public string PersonnelCode
         {
             get { return this.GetValue<string>("PersonnelCode"); }
             set { this.SetValue<string>("PersonnelCode", value); }
         }

         public bool NextButtonEnabled
         {
             get
             {

                 return this.GetValue<bool>("NextButtonEnabled");
             }
             set
             {
                 this.SetValue<bool>("NextButtonEnabled", value);
             }

         }
         public bool PreButtonEnabled
         {
             get { return this.GetValue<bool>("PreButtonEnabled"); }
             set { this.SetValue<bool>("PreButtonEnabled", value); }
         }

         public bool CurrentButtonEnabled
         {
             get { return this.GetValue<bool>("CurrentButtonEnabled"); }
             set { this.SetValue<bool>("CurrentButtonEnabled", value); }
         }

         /// <summary>
         /// Plain auto-properties: unlike the keyed properties above, changing IsSelf or replacing
         /// Requests raises no change notification.
         /// </summary>
         public bool IsSelf { get; set; }
         public ObservableCollection<RequestInfo> Requests { get; set; }
    }

}
