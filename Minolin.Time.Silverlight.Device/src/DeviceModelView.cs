/*
 * Extends the service's Device data contract with lists and a selected organization that the
 * device editor binds to. It raises PropertyChanged when one of these is replaced. The copying
 * constructor fills the device fields from a fetched Device. It then uses the device's zone to
 * choose the organization and the zones belonging to that organization. If the zone is not in
 * GlobalData.AuthorizedZones, SelectedOrganization and FilteredZones stay null, but ZoneID is
 * still copied.
 */
using System.Linq;
using System.Runtime.Serialization;
using Minolin.Time.Silverlight.Device;
using Minolin.Time.Silverlight.General;
using System.Collections.ObjectModel;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using System.Collections.Generic;


namespace Minolin.Time.Silverlight.Device
{
    /// <summary>
    /// The contract name and namespace match the service's Device type, so an instance of this
    /// subclass can be passed straight to AddDeviceAsync and EditDeviceAsync.
    /// </summary>
    [DataContract(Name = "Device", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.Device")]
    public class DeviceModelView : General.DeviceServiceReference.Device
    {
        private ObservableCollection<General.DeviceServiceReference.DeviceType> prvDeviceTypes;
        private Organization prvSelectedOrganization;
        private List<Zone> prvFilteredZones;

        public DeviceModelView()
        {
        }

        public DeviceModelView(General.DeviceServiceReference.Device device)
        {

            this.DeviceID = device.DeviceID;
            this.DeviceName = device.DeviceName;
            this.DeviceTypeID = device.DeviceTypeID;
            this.Parameters = device.Parameters;
            // FirstOrDefault returns null when the zone is not authorized, which skips the
            // organization lookup below.
            var vZone = GlobalData.AuthorizedZones.FirstOrDefault(n => n.ZoneID == device.ZoneID);
            if (vZone != null)
            {
                this.SelectedOrganization = GlobalData.AuthorizedOrganizations.FirstOrDefault(n => n.OrganizationID == vZone.OrganizationID);
                this.FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == vZone.OrganizationID).ToList();
            }
            // ZoneID is assigned after FilteredZones, so a zone list already exists when the
            // selected zone is set.
            this.ZoneID = device.ZoneID;

        }

        public ObservableCollection<General.DeviceServiceReference.DeviceType> DeviceTypes
        {
            get { return prvDeviceTypes; }
            set
            {
                // The != here compares references, so assigning the same list instance raises
                // nothing, while a new list with identical contents still notifies.
                if (prvDeviceTypes != value)
                {
                    prvDeviceTypes = value;
                    RaisePropertyChanged("DeviceTypes");
                }
            }
        }

        public List<Zone> FilteredZones
        {
            get { return prvFilteredZones; }
            set
            {
                if (prvFilteredZones != value)
                {
                    prvFilteredZones = value;
                    RaisePropertyChanged("FilteredZones");
                }
            }
        }

        public Organization SelectedOrganization
        {
            get { return prvSelectedOrganization; }
            set
            {
                if (prvSelectedOrganization != value)
                {
                    prvSelectedOrganization = value;
                    RaisePropertyChanged("SelectedOrganization");
                }
            }
        }
    }
}
