namespace Minolin.Time.Silverlight.Setting
{
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.OrganizationServiceReference;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Solmevel.Silverlight;
    using Solmevel.Silverlight.Controls;
    using Minolin.Time.TextResource;
    using System.Collections.ObjectModel;

    public partial class ZoneList : UserControl
    {
        /// <summary>
        /// Raised with true while a service call runs and false when it finishes, so the host can
        /// show or hide a busy display.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// پایگاه ارتباطات با سرویس مربوط به مدیریت سازمان
        /// </summary>
        private OrganizationServiceClient prvOrganizationClient;

        /// <summary>
        /// منبع اصلی داده های نمایش داده شده در جدول مناطق
        /// </summary>
        // Starts empty, so a row added before the initial load finishes has a source to go
        // into; the load replaces it.
        private ObservableCollection<ZoneUsedCountInfo> prvZoneGridSource = new ObservableCollection<ZoneUsedCountInfo>();

        /// <summary>
        /// جزئیات مناطق را مشخص می کند
        /// </summary>
        public ZoneList()
            : this(false)
        { }

        /// <summary>
        /// جزئیات مناطق را مشخص می کند
        /// </summary>
        /// <param name="isWizardMode">مشخص می کند که آیا برنامه در حالت ویزارد اجرا می شود یا خیر</param>
        public ZoneList(bool isWizardMode)
        {
            this.InitializeComponent();

            // No service client is created in the designer, so every handler here assumes that it
            // runs at runtime.
            if (!DesignerProperties.IsInDesignTool)
            {
                this.prvOrganizationClient = new OrganizationServiceClient();
                this.prvOrganizationClient.GetAuthorizedZonesUsedCountCompleted +=new EventHandler<GetAuthorizedZonesUsedCountCompletedEventArgs>(prvOrganizationClient_GetAuthorizedZonesUsedCountCompleted);
                this.prvOrganizationClient.RemoveZoneCompleted+=new EventHandler<RemoveZoneCompletedEventArgs>(prvOrganizationClient_RemoveZoneCompleted);

                if (isWizardMode)
                {
                    // In wizard mode only adding is offered.
                    this.uxEditZoneButton.Visibility = this.uxRemoveZoneButton.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// روال کنترل کننده ای که برای زمانی که بازیابی مناطق و تعداد کاربران و دستگاه های استفاده شده در هر منطقه به پایان می رسد استفاده شود
        /// </summary>
        /// <param name="sender">منبع ارسال کننده رویداد</param>
        /// <param name="e">اطلاعات مربوط به نتیجه برگشتی را مشخص می کند</param>
        private void prvOrganizationClient_GetAuthorizedZonesUsedCountCompleted(object sender, GetAuthorizedZonesUsedCountCompletedEventArgs e)
        {
            this.OnProgress(false, string.Empty);
            if (e.Error == null) //در صورت عدم بروز استثناء
            {
                // The service reports a fetch failure as a single row with ZoneID -1 rather than
                // as an error.
                if (e.Result.Count==1 && e.Result[0].ZoneID==-1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);                    
                }
                else
                {
                    // The inner join keeps only zones present both in GlobalData.AuthorizedZones
                    // and in the result, so a zone missing from either is left out of the grid.
                    // The result's DeviceUsedCount fills OfficeUsedCount.
                    this.prvZoneGridSource = new ObservableCollection<ZoneUsedCountInfo>(GlobalData.AuthorizedZones.Join(e.Result, n => n.ZoneID, m => m.ZoneID, (a, b) => new ZoneUsedCountInfo { Description = a.Description, ZoneID = a.ZoneID, ZoneName = a.ZoneName, OrganizationID = a.OrganizationID, EmployeeUsedCount = b.EmployeeUsedCount, OfficeUsedCount = b.DeviceUsedCount }));
                    this.RefreshZoneDataGrid();
                }
            }
            else //در صورت بروز استثناء
            { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError); }
        }

        /// <summary>
        /// روال کنترل کننده ای که برای زمانی که فرایند حذف یک منطقه به پایان می رسد استفاده شود
        /// </summary>
        /// <param name="sender">منبع ارسال کننده رویداد</param>
        /// <param name="e">اطلاعات مربوط به نتیجه برگشتی را مشخص می کند</param>
        private void prvOrganizationClient_RemoveZoneCompleted(object sender, RemoveZoneCompletedEventArgs e)
        {
            this.OnProgress(false, string.Empty);
            if (e.Error == null) //در صورت عدم بروز استثناء
            {
                if (e.Result.IsSucceeded) //در صورت موفقیت آمیز بودن عملیات
                { 
                    // The zone rides in UserState, so the row removed is the one that was
                    // confirmed even if the selection has changed since. It is removed from both
                    // the global list and the grid source to keep them in step.
                    GlobalData.AuthorizedZones.RemoveBy(n=>n.ZoneID==((ZoneUsedCountInfo)e.UserState).ZoneID);
                    // ObservableCollection removal updates the grid view without a rebuild.
                    this.prvZoneGridSource.Remove((ZoneUsedCountInfo)e.UserState);
                }
                else //در صورت موفقیت آمیز نبودن عملیات
                { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString())); }
            }
            else //در صورت بروز استثناء
            { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError); }
        }

        private void OnProgress(bool isShow, string message)
        {
            // The handler is copied to a local before the null check, so a handler removed in
            // between cannot cause a null call.
            var lvProgress = this.Progress;
            if (lvProgress != null)
            { lvProgress(this, new ProgressEventArgs(isShow, message)); }
        }

        /// <summary>
        /// روال کنترل کننده ای که باعث نمایش پنجره مربوط به اضافه کردن یک منطقه جدید می شود
        /// </summary>
        /// <param name="sender">کنترلی که باعث فراخوانی روال زیر می شود</param>
        /// <param name="e">آرگومان های مربوط به رویداد</param>
        private void uxAddZoneButton_Click(object sender, RoutedEventArgs e)
        {
            ZoneWindow form = new ZoneWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value) //اگر نتیجه برگردانده شده صحیح باشد
                {
                    // A new zone gets zero counts, which are the defaults, because no employees or
                    // devices use it yet.
                    GlobalData.AuthorizedZones.Add(form.Zone);
                    this.prvZoneGridSource.Add(new ZoneUsedCountInfo {Description=form.Zone.Description, OrganizationID=form.Zone.OrganizationID, ZoneID=form.Zone.ZoneID, ZoneName=form.Zone.ZoneName });
                    this.RefreshZoneDataGrid();
                }
            };
            form.Show();
        }

        /// <summary>
        /// روال کنترل کننده ای که باعث نمایش پنجره مربوط به ویرایش اطلاعات منطقه موجود را نمایش می دهد
        /// </summary>
        /// <param name="sender">کنترلی که باعث فراخوانی روال زیر می شود</param>
        /// <param name="e">آرگومان های مربوط به رویداد</param>
        private void uxEditZoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxZoneDataGrid.SelectedItem != null)
            {
                ZoneUsedCountInfo item = this.uxZoneDataGrid.SelectedItem as ZoneUsedCountInfo;
                ZoneWindow form = new ZoneWindow(item);
                // The dialog edits its own copy, so the row and the global zone are updated only
                // when the result is true.
                form.Closed += (a, b) =>
                    {
                        if (form.DialogResult.HasValue && form.DialogResult.Value) //اگر نتیجه برگردانده شده صحیح باشد
                        {
                            item.Description = form.Zone.Description;
                            item.ZoneName = form.Zone.ZoneName;
                            // First throws if the zone is no longer in GlobalData.AuthorizedZones.
                            Zone lvZone = GlobalData.AuthorizedZones.First(n => n.ZoneID == item.ZoneID);
                            lvZone.ZoneName = item.ZoneName;
                            lvZone.Description = item.Description;
                            // The grid is rebuilt because the new name and description must be
                            // shown.
                            this.RefreshZoneDataGrid();
                        }
                    };

                form.Show();
            }
            else //در صورتی که هیچ رکوردی از جدول انتخاب نشده باشد
            { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem); }
        }

        /// <summary>
        /// روال کنترل کننده ای که باعث نمایش هشدار حذف یک منطقه در صورت حذف موفق یک منطقه می را نمایش می دهد
        /// </summary>
        /// <param name="sender">کنترلی که باعث فراخوانی روال زیر می شود</param>
        /// <param name="e">آرگومان های مربوط به رویداد</param>
        private void uxRemoveZoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.uxZoneDataGrid.SelectedItem != null) //در صورتی که منطقه ای انتخاب شده باشد
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == DialogResult.Yes)
                    {
                        // The selection is read when the user confirms, not when the button was
                        // clicked.
                        ZoneUsedCountInfo lvZone = this.uxZoneDataGrid.SelectedItem as ZoneUsedCountInfo;
                        this.OnProgress(true, Minolin.Time.TextResource.Resources.Removing);
                        this.prvOrganizationClient.RemoveZoneAsync(GlobalData.CurrentUser.Token, lvZone.ZoneID, lvZone);
                    }
                });
            }
            else //در صورتی که منطقه ای مشخص نشده باشد یک پیغام به کاربر نمایش داده می شود
            { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem); }
        }

        private void RefreshZoneDataGrid()
        {
            // Clearing ItemsSource before assigning a new grouped view forces the grid to regroup
            // and redraw.
            this.uxZoneDataGrid.ItemsSource = null;

            PagedCollectionView pcv = new PagedCollectionView(this.prvZoneGridSource);
            // Rows are grouped by organization, and the header text for each group comes from
            // GroupHeaderRequest.
            pcv.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));

            this.uxZoneDataGrid.ItemsSource = pcv;
        }
     
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // No data is loaded while logging off or in the designer.
            if (!GlobalData.IsLoggingOff)
            {
                if (!DesignerProperties.IsInDesignTool)
                {
                    this.OnProgress(true, Minolin.Time.TextResource.Resources.LoadingData);
                    this.prvOrganizationClient.GetAuthorizedZonesUsedCountAsync(GlobalData.CurrentUser.Token);
                }
            }
        }

        private void uxZoneDataGrid_GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // The group name is the boxed OrganizationID byte, so the cast must match that
            // property's type. First throws if the organization is not in AuthorizedOrganizations.
            byte organID=(byte)e.CollectionViewGroup.Name;
            Organization lvOrgan = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organID);

            e.HeaderText=GlobalData.XmlConverter.Convert(lvOrgan.OrganizationName);
        }
    }

    /// <summary>
    /// Immutable: IsShow tells whether to show (true) or hide (false) progress, and Message is the
    /// text to display.
    /// </summary>
    public class ProgressEventArgs:EventArgs
    {
        private bool prvIsShow;
        private string prvMessage;

        public bool IsShow
        {
            get
            { return this.prvIsShow; }
        }

        public string Message
        {
            get
            { return this.prvMessage; }
        }

        public ProgressEventArgs(bool state, string message)
        { this.prvIsShow = state; this.prvMessage = message; }
    }
}
