/*
 * Holds one device's connection details (ID, name, serial number, password, port, IPv4 address)
 * and its live state (connection state, current operation, progress) for the UI. Every property
 * stores its value in the DataEntity base through GetValue and SetValue, keyed by a string equal
 * to the property name.
 */
namespace Minolin.ZK.DeviceManager.Server.UI.Model
{
    using System;
    using System.Windows;
    using Solmevel;
    using Minolin.ZK.DeviceManager.Server.Common.Ipc;

    [Serializable]
    public class DeviceData : DataEntity
    {
        /// <summary>
        /// New instances start with port 4370 and the progress indicator collapsed. These are the
        /// only defaults set here.
        /// </summary>
        public DeviceData()
        {
            this.Port = 4370;
            this.InProgress = Visibility.Collapsed;
        }

        /// <summary>
        /// Nullable, like Password, Port and IPAddress, so each of these can hold no value at all.
        /// </summary>
        public int? DeviceID
        {
            get { return this.GetValue<int?>("DeviceID"); }
            set { this.SetValue<int?>("DeviceID", value); }
        }

        public string Name
        {
            get { return this.GetValue<string>("Name"); }
            set { this.SetValue<string>("Name", value); }
        }

        public string SerialNumber
        {
            get { return this.GetValue<string>("SerialNumber"); }
            set { this.SetValue<string>("SerialNumber", value); }
        }

        public int? Password
        {
            get { return this.GetValue<int?>("Password"); }
            set { this.SetValue<int?>("Password", value); }
        }

        public ushort? Port
        {
            get { return this.GetValue<ushort?>("Port"); }
            set { this.SetValue<ushort?>("Port", value); }
        }

        public IPv4? IPAddress
        {
            get { return this.GetValue<IPv4?>("IPAddress"); }
            set { this.SetValue<IPv4?>("IPAddress", value); }
        }

        public ConnectionState ConnectionState
        {
            get { return this.GetValue<ConnectionState>("ConnectionState"); }
            set { this.SetValue<ConnectionState>("ConnectionState", value); }
        }

        public string Operation
        {
            get { return this.GetValue<string>("Operation"); }
            set { this.SetValue<string>("Operation", value); }
        }

        /// <summary>
        /// Progress carries the numeric amount, while InProgress separately controls whether the
        /// indicator is shown.
        /// </summary>
        public double Progress
        {
            get { return this.GetValue<double>("Progress"); }
            set { this.SetValue<double>("Progress", value); }
        }

        /// <summary>
        /// This is a WPF Visibility rather than a bool, so a view can bind it straight to an
        /// element's Visibility.
        /// </summary>
        public Visibility InProgress
        {
            get { return this.GetValue<Visibility>("InProgress"); }
            set { this.SetValue<Visibility>("InProgress", value); }
        }

        /// <summary>
        /// Returns a new DeviceData, so whenever the base class creates an instance it gets this
        /// derived type with the constructor defaults applied.
        /// </summary>
        protected override Solmevel.DataEntity CreateInstance()
        {
            return new DeviceData();
        }
    }
}
