using System;
using System.Windows.Media.Imaging;
using Solmevel.Presentation;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// One row of the live traffic list, and the source of the face shown in the picture window
    /// when the row is selected.
    /// </summary>
    public class OnlineTrafficDataModel : PresentationEntity
    {
        #region Properties

        /// <summary>
        /// Full name of the verified personnel.
        /// </summary>
        public string FullName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The date of the traffic.
        /// </summary>
        public DateTime Date
        {
            // The date and the time of day are held separately, so sorting or comparing by moment
            // needs both values.
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The time of the traffic.
        /// </summary>
        public TimeSpan Time
        {
            get { return GetValue<TimeSpan>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Name of the device.
        /// </summary>
        public string DeviceName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Type of the traffic.
        /// </summary>
        public string TrafficType
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The image of the face.
        /// </summary>
        public BitmapImage FaceShot
        {
            // This image is handed as is to the picture window when the row becomes the selected
            // traffic.
            get { return GetValue<BitmapImage>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Personnel Code of the verified personnel.
        /// </summary>
        public string PersonnelCode
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// A bool that has never been set reads as false.
        /// </summary>
        public bool IsValid
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        #endregion Properties
    }
}
