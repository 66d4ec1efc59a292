/*
 * Holds the selection state for a traffic monitor view (organization, zone, log limit and an
 * enable flag), stored through the base class's GetValue and SetValue. When a SelectedOrganization
 * change is notified, the override rebuilds FilteredZones from GlobalData.AuthorizedZones and
 * resets the zone, so choosing an organization drives the zone list. The computed flags read
 * stored values and the global organization count, and setters raise change notices for them by
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General;
using P = Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;

namespace Minolin.Time.Silverlight.Traffic
{
    public class TrafficMonitorExtend : NotifyPropertyChangedBase
    {
        #region Ctor

        public TrafficMonitorExtend()
            : base()
        {
            MaxLogCount = 500;
            IsEnable = true;
            // IsEnable was just set to true, so this test passes only with at most one authorized
            // organization; the first one is then chosen because the user cannot pick.
            if (!IsEnableOrgan)
                SelectedOrganization = GlobalData.AuthorizedOrganizations[0];
        }

        #endregion

        #region Properties

        public P.Organization SelectedOrganization
        {
            get { return GetValue<P.Organization>("SelectedOrganization"); }
            set
            {
                SetValue<P.Organization>("SelectedOrganization", value);
                OnNotifyPropertyChanged("HasValidOrgan");
                OnNotifyPropertyChanged("IsEnableButton");
            }
        }
        public P.Zone SelectedZone
        {
            get { return GetValue<P.Zone>("SelectedZone"); }
            set { SetValue<P.Zone>("SelectedZone", value); }
        }
        public System.Collections.Generic.List<P.Zone> FilteredZones
        {
            get { return GetValue<System.Collections.Generic.List<P.Zone>>("FilteredZones"); }
            set { SetValue<System.Collections.Generic.List<P.Zone>>("FilteredZones", value); }
        }
        public short MaxLogCount
        {
            get { return GetValue<short>("MaxLogCount"); }
            set { SetValue<short>("MaxLogCount", value); }
        }
        public bool IsEnable
        {
            get { return GetValue<bool>("IsEnable"); }
            set
            {
                SetValue<bool>("IsEnable", value);
                // Both computed flags read IsEnable, so their listeners are told to refresh here.
                OnNotifyPropertyChanged("IsEnableOrgan");
                OnNotifyPropertyChanged("HasValidOrgan");
            }
        }

        public bool IsEnableOrgan
        {
            // For example, three authorized organizations with IsEnable true gives true; one
            // organization gives false whatever IsEnable is.
            get { return GlobalData.AuthorizedOrganizations.Count > 1 && IsEnable; }
        }

        public bool IsEnableButton
        {
            get { return SelectedOrganization != null; } 
        }

        public bool HasValidOrgan
        {
            get { return SelectedOrganization != null && IsEnable; }
        }

        #endregion

        #region Methods

        protected override void OnNotifyPropertyChanged(string propertyName)
        {
            base.OnNotifyPropertyChanged(propertyName);

            if (propertyName == "SelectedOrganization")
            {
                // Clearing first means a null organization leaves no zones and no selection, and a
                // zone from the previous organization never survives.
                FilteredZones = null;
                SelectedZone = null;
                if (SelectedOrganization != null)
                {
                    FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == SelectedOrganization.OrganizationID).ToList();
                    // Exactly one zone is selected automatically; with none or several,
                    // SelectedZone stays null.
                    if (FilteredZones.Count == 1)
                        SelectedZone = FilteredZones[0];
                }
            }
        }

        #endregion
    }
}
