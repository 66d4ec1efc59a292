/*
 * Holds the filter values and template list for the log report dialog, and stores every property
 * through the GetValue and SetValue of NotifyPropertyChangedBase under its name. The constructor
 * restricts users whose RoleID is 1 to their own personnel code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight;


namespace Minolin.Time.Silverlight.Report
{
    public class LogViewModel : NotifyPropertyChangedBase
    {
        public LogViewModel()
        {
            // For RoleID 1 the code is fixed to the current user's own and the field is disabled,
            // so the dialog filters the report to that person whenever the code is not blank.
            if ((GlobalData.CurrentUser as UserInfo).RoleID == 1)
            {
                this.PersonelCode = (GlobalData.CurrentUser as UserInfo).PersonelCode;
                this.PersonelEnable = false;
            }
            else
            {
                this.PersonelEnable = true;
            }
        }

        /// <summary>
        /// Stays null until the user picks a template or the dialog preselects a sole one; OK
        /// refuses to submit while it is null.
        /// </summary>
        public ReportTemplateInfo SelectedReportTemplate
        {
            // The getter and setter use the same key string; if they differed, the property would
            // read a different stored value than it writes.
            get { return GetValue<ReportTemplateInfo>("SelectedReportTemplate"); }
            set { SetValue<ReportTemplateInfo>("SelectedReportTemplate", value); }
        }
        public byte? EntityID
        {
            get { return GetValue<byte?>("EntityID"); }
            set { SetValue<byte?>("EntityID", value); }
        }
        public byte? ActionID
        {
            get { return GetValue<byte?>("ActionID"); }
            set { SetValue<byte?>("ActionID", value); }
        }
        public DateTime? FromDate
        {
            get { return GetValue<DateTime?>("FromDate"); }
            set { SetValue<DateTime?>("FromDate", value); }
        }
        /// <summary>
        /// Read as a calendar day; the dialog turns it into an exclusive bound one day later.
        /// </summary>
        public DateTime? ToDate
        {
            get { return GetValue<DateTime?>("ToDate"); }
            set { SetValue<DateTime?>("ToDate", value); }
        }
        public string PersonelCode
        {
            get { return GetValue<string>("PersonelCode"); }
            set { SetValue<string>("PersonelCode", value); }
        }


        /// <summary>
        /// Replaced as a whole when the template list arrives from the service.
        /// </summary>
        public ObservableCollection<ReportTemplateInfo> FilteredReportTemplates
        {
            get { return GetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates"); }
            set { SetValue<ObservableCollection<ReportTemplateInfo>>("FilteredReportTemplates", value); }
        }

        public bool PersonelEnable
        {
            get { return GetValue<bool>("PersonelEnable"); }
            set { SetValue<bool>("PersonelEnable", value); }
        }
        public bool IsGregorian
        {
            get { return GetValue<bool>("IsGregorian"); }
            set { SetValue<bool>("IsGregorian", value); }
        }
    }
}
