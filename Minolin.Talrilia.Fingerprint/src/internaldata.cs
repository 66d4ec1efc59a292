/*
 * Holds the application's persisted settings, saved as XML through FileSettings. Attributes on the
 * properties supply the values used when an entry is missing. These settings include the device
 * list, the time-of-day or periodic scheduling values, the database connection and the local
 * service port.
 */
using Solmevel;
using System.Collections.Generic;
using System.Windows;

namespace Minolin.Talrilia.Fingerprint
{
    [Serialization(SerializationType.XML)]
    public class InternalData : FileSettings
    {
        #region Public
        [Default]
        public List<IPC.DeviceEntity> Devices
        {
            get { return GetValue<List<IPC.DeviceEntity>>(); }
            set { SetValue(value); }
        }

        public string Password
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// By default there is a single time of day, 20:00, parsed from the string to a TimeSpan.
        /// </summary>
        [Default(new string[] { "20:00" })]
        public List<System.TimeSpan> TimesOfDay
        {
            get { return GetValue<List<System.TimeSpan>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The default period is one hour.
        /// </summary>
        [Default("01:00")]
        public System.TimeSpan? Periode
        {
            get { return GetValue<System.TimeSpan?>(); }
            set { SetValue(value); }
        }

        [Default(false)]
        public bool IsTimesOfDay
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// By default this connects to the local SQL Server instance ('.') with Windows
        /// authentication.
        /// </summary>
        [Default(@"Data Source=.;Initial Catalog=dbDataCenter;Integrated Security=True")]
        public string ConnectionString
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The cast makes the default a ushort, matching the property type.
        /// </summary>
        [Default((ushort)7005)]
        public ushort ServicePort
        {
            get { return GetValue<ushort>(); }
            set { SetValue(value); }
        }

        [Default(false)]
        public bool IsOleDb
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        [Default(false)]
        public bool IsSchedulingDisabled
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        #endregion
    }
}
