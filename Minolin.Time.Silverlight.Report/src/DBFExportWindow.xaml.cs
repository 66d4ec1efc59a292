/*
 * Collects export filters in a child window and requests a DBF export with them. DBFViewModel
 * holds the chosen organization, work group, zone and office, plus either a date range or a year
 * and month. Its notification override cascades choices: an organization filters the work groups
 * and zones, and a zone filters the offices, all drawn from GlobalData's authorized lists. The
 * window binds to the model, and on OK turns it into a string dictionary passed to
 * GlobalClass.DownloadExportFileAsync.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Minolin.Time.Silverlight.General;

namespace Minolin.Time.Silverlight.Report
{
   /// <summary>
   /// Bindable filter state whose property values are stored through the base class's GetValue and
   /// SetValue.
   /// </summary>
   public class DBFViewModel : Solmevel.Silverlight.NotifyPropertyChangedBase
   {
      public DBFViewModel()
      {
         // The default year is the current Shamsi year, and the default mode is daily, so a date
         // range is expected first.
         YearID = Solmevel.Silverlight.Localization.ShamsiDate.Today.Year;
         IsDaily = true;
      }
      #region " --- Properties --- "
      public Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization SelectedOrganization
      {
         get { return GetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Organization>(); }
         set
         {
            // HasValidOrganization has no storage of its own, so its change is announced here
            // whenever the organization is set.
            SetValue(value);
            OnNotifyPropertyChanged("HasValidOrganization");
         }
      }

      public Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupInfo SelectedWorkGroup
      {
         get { return GetValue<Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupInfo>(); }
         set { SetValue(value); }
      }

      public Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone SelectedZone
      {
         get { return GetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone>(); }
         set { SetValue(value); }
      }

      public Minolin.Time.Silverlight.General.OrganizationServiceReference.Office SelectedOffice
      {
         get { return GetValue<Minolin.Time.Silverlight.General.OrganizationServiceReference.Office>(); }
         set { SetValue(value); }
      }

      public List<Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupInfo> FilteredWorkGroups
      {
         get { return GetValue<List<Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupInfo>>(); }
         set { SetValue(value); }
      }

      public List<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone> FilteredZones
      {
         get { return GetValue<List<Minolin.Time.Silverlight.General.OrganizationServiceReference.Zone>>(); }
         set { SetValue(value); }
      }

      public List<Minolin.Time.Silverlight.General.OrganizationServiceReference.Office> FilteredOffices
      {
         get { return GetValue<List<Minolin.Time.Silverlight.General.OrganizationServiceReference.Office>>(); }
         set { SetValue(value); }
      }


      public DateTime? FromDate
      {
         get { return GetValue<DateTime?>(); }
         set { SetValue(value); }
      }

      public DateTime? ToDate
      {
         get { return GetValue<DateTime?>(); }
         set { SetValue(value); }
      }

      public int YearID
      {
         get { return GetValue<int>(); }
         set { SetValue(value); }
      }

      public byte MonthID
      {
         get { return GetValue<byte>(); }
         set { SetValue(value); }
      }

      public bool IsDaily
      {
         get { return GetValue<bool>(); }
         set { SetValue(value); }
      }

      #endregion



      #region " --- Custom Properties --- "
      /// <summary>
      /// Computed from SelectedOrganization, so it is only refreshed by the explicit notification
      /// in that setter.
      /// </summary>
      public bool HasValidOrganization { get { return SelectedOrganization != null; } }
      #endregion



      #region " --- Methods --- "


      /// <summary>
      /// Reacts by property name after the base notification has run, so the cascade follows any
      /// SetValue that raises these names.
      /// </summary>
      protected override void OnNotifyPropertyChanged(string propertyName)
      {
         base.OnNotifyPropertyChanged(propertyName);
         if (propertyName == "SelectedOrganization")
         {
            // Dependent selections are cleared first, so a work group, zone or office from another
            // organization is never kept.
            SelectedOffice = null;
            SelectedWorkGroup = null;
            SelectedZone = null;
            FilteredOffices = null;
            if (SelectedOrganization == null)
            {
               FilteredOffices = null;
               FilteredWorkGroups = null;
               FilteredZones = null;
            }
            else
            {
               // Only work groups and zones whose OrganizationID matches are offered, and both are
               // copied into new lists.
               FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
               FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
            }
         }
         if (propertyName == "SelectedZone")
         {
            SelectedOffice = null;
            // Offices depend on the zone alone. A null zone leaves no office list, so no office
            // can be chosen without a zone.
            if (SelectedZone != null)
            {
               FilteredOffices = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == SelectedZone.ZoneID).ToList();
            }
            else
            {
               FilteredOffices = null;
            }
         }
      }
      #endregion
   }


   public partial class DBFExportWindow : ChildWindow
   {
      /// <summary>
      /// One model instance lives for the whole window and is read directly by the OK handler.
      /// </summary>
      private DBFViewModel prvModelView = new DBFViewModel();
      public DBFExportWindow()
      {
         InitializeComponent();
         DataContext = prvModelView;
      }

      private void uxCancelButton_Click(object sender, RoutedEventArgs e)
      {
         DialogResult = false;
      }

      /// <summary>
      /// Builds the request as string pairs, where a missing optional filter is sent as a key with
      /// a null value.
      /// </summary>
      private void uxOKButton_Click(object sender, RoutedEventArgs e)
      {
         var inp = new Dictionary<string, string>();
         inp.Add("FileName", "Export.dbf");
         inp.Add("FileType", "Text");
         inp.Add("ExportTemplateID", "3");
         // Assumes an organization is chosen, because OrganizationID is read without a null check;
         // HasValidOrganization exposes this condition for binding.
         inp.Add("OrganizationID", prvModelView.SelectedOrganization.OrganizationID.ToString());
         inp.Add("WorkGroupID", prvModelView.SelectedWorkGroup == null ? null : prvModelView.SelectedWorkGroup.WorkGroupID.ToString());
         inp.Add("ZoneID", prvModelView.SelectedZone == null ? null : prvModelView.SelectedZone.ZoneID.ToString());
         inp.Add("OfficeID", prvModelView.SelectedOffice == null ? null : prvModelView.SelectedOffice.OfficeID.ToString());
         // Daily mode sends a date range and monthly mode sends year and month, never both.
         // In daily mode nothing is requested unless FromDate and ToDate both have values.
         if (prvModelView.IsDaily)
         {
            if (!prvModelView.FromDate.HasValue || !prvModelView.ToDate.HasValue)
               return;
            // ToShortDateString formats with the current culture, so the date text follows the
            // client's settings.
            inp.Add("FromDate", prvModelView.FromDate.Value.ToShortDateString());
            inp.Add("ToDate", prvModelView.ToDate.Value.ToShortDateString());
         }
         else
         {
            // Monthly mode sends MonthID as given, including its default of 0 if no month was set.
            inp.Add("YearID", prvModelView.YearID.ToString());
            inp.Add("MonthID", prvModelView.MonthID.ToString());
         }
         // Without a configured encryption type, "None" is sent explicitly and no key entry is
         // added.
         if (GlobalData.Settings.EncryptionType != null)
         {
            inp.Add("EncryptionType", GlobalData.Settings.EncryptionType.Value.ToString());
            inp.Add("EncryptionKey", GlobalData.Settings.EncryptionKey);
         }
         else
         {
            inp.Add("EncryptionType", "None");
         }
         // The completion callback does nothing, and DialogResult is not set here, so the window
         // stays open after the request starts.
         GlobalClass.DownloadExportFileAsync(inp, (s, ee) => { });
      }
   }
}
