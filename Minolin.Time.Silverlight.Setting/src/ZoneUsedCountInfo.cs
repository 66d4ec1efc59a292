/*
 * Extends a zone record with counts of the employees and devices using it, plus display texts
 * derived from the zone name and description through GlobalData.XmlConverter. Its constructor
 * subscribes to its own PropertyChanged, so a change to ZoneName or Description also raises
 * notification for the matching derived property.
 */
namespace Minolin.Time.Silverlight.Setting
{
    using Minolin.Time.Silverlight.General;
    using Minolin.Time.Silverlight.General.OrganizationServiceReference;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Minolin.Time.Silverlight.Controls;

    public class ZoneUsedCountInfo : Zone
    {
        public ZoneUsedCountInfo()
        {
            this.PropertyChanged +=new PropertyChangedEventHandler(ZoneUsedCountInfo_PropertyChanged);
        }

        void ZoneUsedCountInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Description")
            { this.RaisePropertyChanged("DescriptionEx"); }
            else if (e.PropertyName == "ZoneName")
            { this.RaisePropertyChanged("ZoneNameEx"); }
        }

        /// <summary>
        /// Plain auto-property: setting it raises no PropertyChanged, so bound views do not update
        /// when it changes.
        /// </summary>
        public int EmployeeUsedCount
        { get; set; }

        public int OfficeUsedCount
        { get; set; }

        public string DescriptionEx
        {
            get
            { return GlobalData.XmlConverter.Convert(this.Description); }
        }

        public string ZoneNameEx
        {
            get
            { return GlobalData.XmlConverter.Convert(this.ZoneName); }
        }
    }
}
