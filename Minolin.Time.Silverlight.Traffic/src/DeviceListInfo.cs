/*
 * Holds one row of the traffic-transfer device grid. It carries the device's identity,
 * organization, selection flag, connection state, device and zone names, last update time and a
 * per-device result message. Each property is read and written through the base class's GetValue
 * and SetValue.
 */
using System;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.Traffic
{
    public class DeviceListInfo : NotifyPropertyChangedBase
    {
        public int DeviceID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        public byte OrganizationID
        {
            get { return GetValue<byte>(); }
            set { SetValue(value); }
        }
        public bool IsSelected
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// True when the device's ID appeared in the connected-devices reply at the time the grid
        /// was built, otherwise false.
        /// </summary>
        public bool DeviceState
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public string DeviceName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public string ZoneName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public DateTime? LastUpdate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Set after a traffic-log request to either the unsuccessful text or the received count
        /// for this device.
        /// </summary>
        public string Message
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }
}
