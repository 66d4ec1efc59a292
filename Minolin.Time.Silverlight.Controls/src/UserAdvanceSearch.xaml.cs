using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// کنترل جستجوی پیشرفته کاربر در سطح سازمان کاربر لاگین شده
    /// </summary>
    public partial class UserAdvanceSearch : ChildWindow
    {
        /// <summary>
        /// ایجاد نمونه جدید از کنترل جستجوی پیشرفته کاربر
        /// </summary>
        public static void Show(Action<UserInfo> action)
        {
            UserAdvanceSearch lUserAdvanceSearch = new UserAdvanceSearch();
            lUserAdvanceSearch.Closed += (s, e) =>
            {
                // This callback runs on every close, including cancel and the window's own close
                // button. The action must therefore accept a null UserInfo.
                action((s as UserAdvanceSearch).UserInfo);
            };
            lUserAdvanceSearch.Show();
        }
        /// <summary>
        /// کاربر انتخاب شده
        /// </summary>
        public UserInfo UserInfo { get { return prvSearchUser.SelectedUser; } }
        #region -- Private Fields --
        /// <summary>
        /// مدیر داده جستجوی کاربر
        /// </summary>
        SearchUser prvSearchUser = new SearchUser();
        /// <summary>
        /// کلاینت سرویس کاربر
        /// </summary>
        UserServiceClient prvUserClient = new UserServiceClient();
        #endregion -- Private Fields --
        #region -- Constructors --
        /// <summary>
        /// سازنده کنترل جستجوی پیشرفته کاربر
        /// </summary>
        UserAdvanceSearch()
        {
            InitializeComponent();

            // Both handlers are attached in the constructor, before any binding can change
            // SearchUser, so no property change is missed.
            prvUserClient.AdvanceSearchUserCompleted += new EventHandler<AdvanceSearchUserCompletedEventArgs>(prvUserClient_AdvanceSearchUserCompleted);
            prvSearchUser.PropertyChanged += new PropertyChangedEventHandler(prvSearchUser_PropertyChanged);
        }
        #endregion -- Constructors --
        #region -- Private Events --
        /// <summary>
        /// نمایش کنترل جستجوی پیشرفته کاربر
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The data context is set on Loaded rather than in the constructor, so the bindings
            // attach only once the window is shown.
            DataContext = prvSearchUser;
        }
        /// <summary>
        /// دریافت اطلاعات کاربران بر اساس معیارهای جستجو
        /// </summary>
        private void prvUserClient_AdvanceSearchUserCompleted(object sender, AdvanceSearchUserCompletedEventArgs e)
        {
            // The busy indicator is hidden before anything else, so it is dismissed on success, on
            // a server-reported failure and on a connection error alike.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single result with UserID -1 is the server's way of reporting a fetch failure.
                // The rule is tested before Users is assigned, so the grid never shows that marker
                // row. A Count of zero is a normal empty result and clears the grid.
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, null);
                else
                    prvSearchUser.Users = e.Result;
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
        }
        /// <summary>
        /// تغییر خواص مدیر داده منبع
        /// </summary>
        void prvSearchUser_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var lSearchUser = sender as SearchUser;
            if (e.PropertyName.Equals("OrganizationID"))
            {
                if (lSearchUser.OrganizationID.HasValue)
                {
                    // The work group and office are cleared whenever the organization changes. A
                    // WorkGroupID or OfficeID left over from the previous organization would
                    // otherwise be sent to the search with the new OrganizationID.
                    lSearchUser.WorkGroupID = null;
                    lSearchUser.OfficeID = null;
                    // An office belongs to the organization when its ZoneID matches an authorized
                    // zone of that organization. An office whose zone is not authorized is dropped
                    // even if the office itself is authorized.
                    lSearchUser.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => GlobalData.AuthorizedZones.Any(m => m.OrganizationID == lSearchUser.OrganizationID.Value && m.ZoneID == n.ZoneID)).ToList();
                    lSearchUser.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == lSearchUser.OrganizationID).ToList();
                }
                else
                {
                    lSearchUser.WorkGroupID = null;
                    lSearchUser.OfficeID = null;
                    // With no organization selected, the lists become null rather than empty. The
                    // combo boxes are also disabled at this point through HasValidOrganization.
                    lSearchUser.FilteredOffices = null;
                    lSearchUser.FilteredWorkGroups = null;
                }
            }
            if (e.PropertyName == "SelectedUser")
            {
                // The single close button doubles as OK and Back. Either way it sets DialogResult
                // to false, and the caller gets the current SelectedUser, which may be null.
                if (lSearchUser.SelectedUser == null)
                    uxCancelButton.Content = TextResource.Resources.Back;
                else
                    uxCancelButton.Content = TextResource.Resources.OK;
            }
        }
        /// <summary>
        /// شروع جستجوی کاربران بر اساس معیارهای جستجو
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvSearchUser.KeyWord == null || prvSearchUser.KeyWord.Trim() == string.Empty)
                uxValidationSummery.Show(TextResource.Resources.PleaseEnterKeyWord);
            else if (prvSearchUser.HasValidSearchTarget)
            {
                // The trimmed keyword is written back, so the search sends the same text the model
                // holds.
                prvSearchUser.KeyWord = prvSearchUser.KeyWord.Trim();
                uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                // The keyword has already been trimmed and checked to be non-empty. SearchTarget
                // is cast only after HasValidSearchTarget is checked above, so pressing Enter in
                // the keyword box with no search type chosen does not start a search.
                prvUserClient.AdvanceSearchUserAsync(GlobalData.CurrentUser.Token, (SearchParameter)prvSearchUser.SearchTarget, prvSearchUser.KeyWord, prvSearchUser.WorkGroupID, prvSearchUser.OfficeID, prvSearchUser.OrganizationID);
            }
        }
        /// <summary>
        /// لغو دریافت اطلاعات کاربر و بازگشت به صفحه قبل
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
        /// <summary>
        /// شروع جستجوی کاربران در صورت فشردن کلیدEnter
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter reuses the click handler with null arguments, which that handler never reads.
            if (e.Key == Key.Enter)
                uxSearchButton_Click(null, null);
        }
        #endregion -- Private Events --
    }

    /// <summary>
    /// مدیر داده جستجوی کاربر
    /// </summary>
    public class SearchUser : NotifyPropertyChangedBase
    {
        #region -- Public FieldMethod --
        /// <summary>
        /// سازمان مورد جستجو
        /// </summary>
        public byte? OrganizationID { get { return GetValue<byte?>("OrganizationID"); } set { SetValue("OrganizationID", value); OnNotifyPropertyChanged("HasValidOrganization"); } }
        /// <summary>
        /// گروه کاری مورد جستجو
        /// </summary>
        public int? WorkGroupID { get { return GetValue<int?>("WorkGroupID"); } set { SetValue("WorkGroupID", value); } }
        /// <summary>
        /// واحد مورد جستجو
        /// </summary>
        public int? OfficeID { get { return GetValue<int?>("OfficeID"); } set { SetValue("OfficeID", value); } }
        /// <summary>
        /// نوع جستجو
        /// </summary>
        public byte? SearchTarget { get { return GetValue<byte?>("SearchTarget"); } set { SetValue("SearchTarget", value); OnNotifyPropertyChanged("HasValidSearchTarget"); } }
        /// <summary>
        /// واحدهای فیلتر شده بر اساس سازمان انتخاب شده
        /// </summary>
        public List<Office> FilteredOffices { get { return GetValue<List<Office>>("FilteredOffices"); } set { SetValue("FilteredOffices", value); } }
        /// <summary>
        /// گروه های کاری فیلتر شده بر اساس سازمان انتخاب شده
        /// </summary>
        public List<General.WorkGroupServiceReference.WorkGroupInfo> FilteredWorkGroups { get { return GetValue<List<General.WorkGroupServiceReference.WorkGroupInfo>>("FilteredWorkGroups"); } set { SetValue("FilteredWorkGroups", value); } }
        /// <summary>
        /// سازمان انتخاب شده جستجو
        /// </summary>
        public bool HasValidOrganization { get { return OrganizationID.HasValue && OrganizationID.Value > 0; } }
        /// <summary>
        /// نوع جستجو برای کاربر اصلی یا پست چند منظوره را مشخص می کند
        /// </summary>
        public bool HasValidSearchTarget { get { return SearchTarget.HasValue && SearchTarget.Value > 0; } }
        /// <summary>
        /// متن جستجو
        /// </summary>
        public string KeyWord { get; set; }
        /// <summary>
        /// کاربر انتخاب شده
        /// </summary>
        public UserInfo SelectedUser { get { return GetValue<UserInfo>("SelectedUser"); } set { SetValue("SelectedUser", value); } }
        /// <summary>
        /// کاربران دریافت شده بر اساس معیارهای جستجو
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<UserInfo> Users { get { return GetValue<System.Collections.ObjectModel.ObservableCollection<UserInfo>>("Users"); } set { SetValue("Users", value); } }
        #endregion -- Public FieldMethod --
    }
}
