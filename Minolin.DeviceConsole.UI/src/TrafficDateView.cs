/*
 * Holds one traffic-log row for display: who (PersonnelCode, FullName), when (Date, Time), where
 * (DeviceName, DeviceTypeName), the traffic and identification details, an optional FaceShot image
 * and two flags. Almost every property reads and writes the keyed store inherited from
 * SpecialSubItemEntity through GetValue and SetValue, using a string key equal to the property
 * name. TrafficViewModel keeps a page of these rows in its SubItems collection. Only DeviceID and
 * TrafficTypeID bypass that store.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Windows.Media.Imaging;


namespace Minolin.DeviceConsole.UI
{
    public class TrafficDateView : SpecialSubItemEntity
    {
        public TrafficDateView()
        { }

        public Nullable<Int64> PersonnelCode
        {
            get
            {
                return this.GetValue<Nullable<Int64>>("PersonnelCode");
            }
            set
            {
                this.SetValue("PersonnelCode", value);
            }
        }

        public Nullable<DateTime> Date
        {
            get
            {
                return this.GetValue<Nullable<DateTime>>("Date");
            }
            set
            {
                this.SetValue("Date", value);
            }
        }

        public Nullable<TimeSpan> Time
        {
            get
            {
                return this.GetValue<Nullable<TimeSpan>>("Time");
            }
            set
            {
                this.SetValue("Time", value);
            }
        }

        public String DeviceName
        {
            get
            {
                return this.GetValue<String>("DeviceName");
            }
            set
            {
                this.SetValue("DeviceName", value);
            }
        }

        public String DeviceTypeName
        {
            get
            {
                return this.GetValue<String>("DeviceTypeName");
            }
            set
            {
                this.SetValue("DeviceTypeName", value);
            }
        }

        public String FullName
        {
            get
            {
                return this.GetValue<String>("FullName");
            }
            set
            {
                this.SetValue("FullName", value);
            }
        }

        /// <summary>
        /// DeviceID is a plain auto-property with its own backing field, so assigning it never goes
        /// through SetValue the way the keyed properties do.
        /// </summary>
        public Nullable<Int32> DeviceID { get; set; }

        public String TrafficType
        {
            get
            {
                return this.GetValue<String>("TrafficType");
            }
            set
            {
                this.SetValue("TrafficType", value);
            }
        }

        public Nullable<Int32> TrafficCode
        {
            get
            {
                return this.GetValue<Nullable<Int32>>("TrafficCode");
            }
            set
            {
                this.SetValue("TrafficCode", value);
            }
        }

        /// <summary>
        /// TrafficTypeID is also a plain auto-property outside the keyed store; unlike TrafficCode
        /// it is not nullable, so it reads 0 until something assigns it.
        /// </summary>
        public Int32 TrafficTypeID { get; set; }

        public String IdentificationType
        {
            get
            {
                return this.GetValue<String>("IdentificationType");
            }
            set
            {
                this.SetValue("IdentificationType", value);
            }
        }

        /// <summary>
        /// FaceShot holds a WPF BitmapImage, so each row that has one carries the decoded image
        /// itself rather than a path to it.
        /// </summary>
        public BitmapImage FaceShot
        {
            get
            {
                return this.GetValue<BitmapImage>("FaceShot");
            }
            set
            {
                this.SetValue("FaceShot", value);
            }
        }

        public Boolean IsValid
        {
            get
            {
                return this.GetValue<Boolean>("IsValid");
            }
            set
            {
                this.SetValue("IsValid", value);
            }
        }

        public Boolean TransferTraffic
        {
            get
            {
                return this.GetValue<Boolean>("TransferTraffic");
            }
            set
            {
                this.SetValue("TransferTraffic", value);
            }
        }
    }
}
