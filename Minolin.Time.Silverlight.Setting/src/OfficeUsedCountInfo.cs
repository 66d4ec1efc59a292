/*
 * Extends an office record with its organization, the zones of that organization, a usage count
 * and display-ready copies of the zone name, office name and description. Changing the
 * organization clears the chosen zone and refilters the zones from GlobalData.AuthorizedZones. A
 * handler on the object's own PropertyChanged event re-raises notification for each derived text
 * when its source property changes, keeping bindings current.
 */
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
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using Minolin.Time.Silverlight.Controls;

    public class OfficeUsedCountInfo : Office
    {
        private byte prvOrganizationID;
        private IEnumerable<Zone> prvZones;

        public OfficeUsedCountInfo()
            : base()
        {
            this.PropertyChanged +=new PropertyChangedEventHandler(OfficeUsedCountInfo_PropertyChanged);
        }

        void OfficeUsedCountInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ZoneID")
            {
                this.RaisePropertyChanged("ZoneName");                
            }
            else if (e.PropertyName == "OfficeName")
            {
                this.RaisePropertyChanged("OfficeNameEx");
            }
            else if (e.PropertyName == "Description")
            {
                this.RaisePropertyChanged("DescriptionEx");
            }
        }

        public byte OrganizationID
        {
            get
            { return this.prvOrganizationID; }
            set
            {
                // Runs only on a real change. ZoneID is reset to 0 and Zones is refiltered: going
                // from organization 1 to 2 leaves no zone chosen and lists only zones with
                // OrganizationID 2.
                if (!this.prvOrganizationID.Equals(value))
                {
                    this.ZoneID = 0;
                    this.Zones = GlobalData.AuthorizedZones.Where(m => m.OrganizationID == value);
                    this.prvOrganizationID = value;
                    this.RaisePropertyChanged("OrganizationID");
                }
            }
        }        

        public int UsedCount
        { get; set; }
        
        public IEnumerable<Zone> Zones
        {
            get
            { return this.prvZones; }
            set
            {
                this.prvZones = value;
                this.RaisePropertyChanged("Zones");
            }
        }

        public OfficeUsedCountInfo Clone()
        {
            OfficeUsedCountInfo lvOffice = new OfficeUsedCountInfo();
            lvOffice.Description = this.Description;
            lvOffice.OfficeID = this.OfficeID;
            lvOffice.OfficeName = this.OfficeName;
            // This must come before ZoneID, because the OrganizationID setter clears ZoneID. When
            // the organization is 0 the setter does nothing, so the clone's Zones stays null.
            lvOffice.OrganizationID = this.OrganizationID;
            lvOffice.ZoneID = this.ZoneID;

            return lvOffice;
        }
        

        public string ZoneName
        {
            get
            {
                // An unmatched ZoneID, such as 0 after an organization change, yields null here,
                // and that null is what reaches Convert.
                return GlobalData.XmlConverter.Convert((GlobalData.AuthorizedZones.FirstOrDefault(m => m.ZoneID == this.ZoneID))?.ZoneName);
            }
        }

        public string OfficeNameEx
        {
            get
            {
                return GlobalData.XmlConverter.Convert(this.OfficeName);
            }
        }

        public string DescriptionEx
        {
            get
            {
                return GlobalData.XmlConverter.Convert(this.Description);
            }
        }        
    }
}
