namespace Minolin.Time.Silverlight.Setting
{
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.OrganizationServiceReference;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Minolin.Time.Silverlight.Controls;
    using Minolin.Time.TextResource;
    using Solmevel.Silverlight.Controls;

    public partial class TransportServiceWindow : ChildWindow
    {
        /// <summary>
        /// سرویس رفت و آمد را مشخص می کند
        /// </summary>
        public TransportService TransportService;

        /// <summary>
        /// متغیری که کلیه متدها و پراپرتی های موجود در سمت سرویس مدیریت سازمان را در اختیار قرار می دهد
        /// </summary>
        private OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();

        /// <summary>
        /// جزئیات پنجره را مشخص می کند
        /// </summary>
        /// <param name="service">سرویس رفت و آمد موردنظر را مشخص می کند</param>
        public TransportServiceWindow(TransportService service)
        {
            // The service handlers are attached in the constructor so that each instance
            // subscribes exactly once.
            InitializeComponent();

            this.prvOrganizationClient.AddTransportServiceCompleted +=new EventHandler<AddTransportServiceCompletedEventArgs>(prvOrganizationClient_AddTransportServiceCompleted);
            this.prvOrganizationClient.EditTransportServiceCompleted +=new EventHandler<EditTransportServiceCompletedEventArgs>(prvOrganizationClient_EditTransportServiceCompleted);

            if (service == null) //درخواست اضافه کردن را مشخص می کند
            { this.TransportService = new TransportService();}
            else //درخواست ویرایش را مشخص می کند
            {
                // Editing works on a copy, so a cancelled dialog leaves the caller's object
                // unchanged; the caller reads the saved values from TransportService.
                this.TransportService = new TransportService
                    {
                        OrganizationID=service.OrganizationID,
                        TransportServiceID=service.TransportServiceID,
                        TransportServiceName=service.TransportServiceName
                    };
                // An existing service cannot be moved to another organization.
                this.uxOrganizationComboBox.IsEnabled = false;
            }
            
            this.DataContext=this.TransportService;
        }

        /// <summary>
        /// روال کنترل کننده ای برای زمانی که ویرایش سرویس رفت و آمد به اتمام می رسد
        /// </summary>
        /// <param name="sender">منبع ارسال کننده رویداد</param>
        /// <param name="e">آرگومان های رویداد</param>
        void prvOrganizationClient_EditTransportServiceCompleted(object sender, EditTransportServiceCompletedEventArgs e)
        {
            // The busy indicator is hidden first so that it goes away on every outcome, including
            // a connection error.
            this.uxBusyIndicator.Hide();

            if (e.Error == null) //در صورت عدم بروز استثناء
            {
                // A failed result is shown by looking up a resource string whose name is the
                // ErrorType value.
                if (e.Result.IsSucceeded) //در صورت موفقیت آمیز بودن عملیات
                { this.DialogResult = true; }
                else //در صورت عدم موفقیت آمیز بودن عملیات
                { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString())); }
            }
            else //در صورت بروز استثناء
            { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError); }
        }

        /// <summary>
        /// روال کنترل کننده ای برای زمانی که اضافه کردن سرویس رفت و آمد به اتمام می رسد
        /// </summary>
        /// <param name="sender">منبع ارسال کننده رویداد</param>
        /// <param name="e">آرگومان های رویداد</param>
        void prvOrganizationClient_AddTransportServiceCompleted(object sender, AddTransportServiceCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();

            if (e.Error == null) //در صورت عدم بروز استثناء
            {
                if (e.Result.IsSucceeded) //در صورت موفقیت آمیز بودن عملیات
                {
                    // The server returns the new ID in Value; storing it makes a later save on
                    // this object take the edit path.
                    this.TransportService.TransportServiceID = int.Parse(e.Result.Value.ToString());
                    this.DialogResult = true;
                }
                else //در صورت عدم موفقیت آمیز بودن عملیات
                { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString())); }
            }
            else //در صورت بروز استثناء
            { SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError); }
        }

        /// <summary>
        /// روال کنترل کننده ای که درحالت ثبت باعث انجام عملیات اعتبارسنجی و فراخوانی روال مربوط به ثبت و ویرایش سرویس رفت و آمد می شود
        /// </summary>
        /// <param name="sender">کنترلی که باعث اجرای روال شده است را نشان می دهد</param>
        /// <param name="e"> اطلاعات مربوط به رویدادمورد نظر را مشخص می کند</param>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // All validation messages are collected and shown together instead of stopping at the
            // first one.
            List<string> lvMessage = new List<string>();

            //در صورتی که نام وارد نشده باشد
            if (this.TransportService.TransportServiceName == null || this.TransportService.TransportServiceName.Trim() == string.Empty)
            { lvMessage.Add(Minolin.Time.TextResource.Resources.PleaseEnterName); }
            else
            { this.TransportService.TransportServiceName = this.TransportService.TransportServiceName.Trim(); }

            //در صورتی که سازمان انتخاب نشده باشد
            if (this.TransportService.OrganizationID == 0)
            { lvMessage.Add(Minolin.Time.TextResource.Resources.PleaseSelectOrganization); }

            // Nothing is sent while a message exists; an OrganizationID of 0 counts as no
            // selection.
            if (lvMessage.Count > 0)
            { this.uxValidationSummary.Show(lvMessage.ToArray()); }
            else
            {
                this.TransportService.TransportServiceName=this.TransportService.TransportServiceName.Trim();
                // A TransportServiceID of 0 marks a new record; any other value is sent as an
                // edit.
                if (this.TransportService.TransportServiceID == 0) //درصورت اضافه کردن
                {
                    this.uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Inserting);
                    this.prvOrganizationClient.AddTransportServiceAsync(GlobalData.CurrentUser.Token, this.TransportService);
                }
                else //درصورت ویرایش کردن
                {
                    this.uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                    this.prvOrganizationClient.EditTransportServiceAsync(GlobalData.CurrentUser.Token, this.TransportService);
                }
            }
        }

        /// <summary>
        /// روال کنترل کننده ای که باعث بسته شدن فرم با عدم تغییر می شود
        /// </summary>
        /// <param name="sender">کنترلی که باعث فراخوانی روال زیر می شود</param>
        /// <param name="e"> آرگومان های مربوط به رویداد</param>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        { this.DialogResult = false; }
    }
}
