/*
 * Holds one device's connection details, connection state and background-operation display values
 * as properties whose storage the DataEntity base keeps through GetValue and SetValue. The
 * constructor seeds defaults, and CreateInstance lets the base class obtain new instances of this
 * type.
 */
using Solmevel;
using System;
using System.Windows;

namespace Minolin.ZK.DeviceManager.Client.Common
{
    [Serializable]
    public class DeviceData : DataEntity
    {
        /// <summary>
        /// A new device starts with port 4370 and its progress indicator collapsed; no other
        /// property is set here.
        /// </summary>
        public DeviceData()
        {
            Port = 4370;
            // Collapsed rather than Hidden means the element takes no layout space until an
            // operation shows it.
            InProgress = Visibility.Collapsed;
        }

        #region Properties

        #region Normal

        public int DeviceID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Name
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int? Password
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public ushort? Port
        {
            get { return GetValue<ushort?>(); }
            set { SetValue(value); }
        }

        public IPv4? IPAddress
        {
            get { return GetValue<IPv4?>(); }
            set { SetValue(value); }
        }
        #endregion

        #region Status

        public ConnectionState ConnectionState
        {
            get { return GetValue<ConnectionState>(); }
            set { SetValue(value); }
        }

        #endregion

        #region Backgroud Operations

        public string Operation
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public double Progress
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// A WPF Visibility value, so it can be bound directly to an element's Visibility.
        /// </summary>
        public Visibility InProgress
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }
        #endregion

        #endregion

        /// <summary>
        /// Returns a DeviceData, so instances made through the base start from the constructor
        /// defaults above.
        /// </summary>
        protected override DataEntity CreateInstance()
        {
            return new DeviceData();
        }
    }
}
