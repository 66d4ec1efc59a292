/*
 * View model behind the traffic option dialog: an optional date range, a flag for whether the date
 * range applies, and the selected traffic-type pair. TrafficType turns the selected pair's numeric
 * ID into a TrafficDownloadType for whoever reads the result. Values live in the keyed store
 * inherited from DataEntity.
 */
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;
using System;


namespace Minolin.DeviceConsole.UI
{
    public class TrafficOptionWindowViewModel : DataEntity
    {
        public TrafficOptionWindowViewModel()
        {
            // The date option starts switched on for every new dialog.
            this.IsDateSelected = true;
        }

        public DateTime? FromDate
        {
            get
            {
                return this.GetValue<DateTime?>("FromDate");
            }
            set
            {
                this.SetValue("FromDate", value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return this.GetValue<DateTime?>("ToDate");
            }
            set
            {
                this.SetValue("ToDate", value);
            }
        }

        public Boolean IsDateSelected
        {
            get
            {
                return this.GetValue<Boolean>("IsDateSelected");
            }
            set
            {
                this.SetValue("IsDateSelected", value);
            }
        }

        public NameIDPair SelectedTrafficType
        {
            get
            {
                return this.GetValue<NameIDPair>("SelectedTrafficType");
            }
            set
            {
                this.SetValue("SelectedTrafficType", value);
            }
        }

        /// <summary>
        /// TrafficType is computed on every read from SelectedTrafficType and has no setter. The
        /// item order in the dialog's list therefore matters only through each item's ID.
        /// </summary>
        public TrafficDownloadType? TrafficType
        {
            get
            {
                if (this.SelectedTrafficType == null)
                    return null;
                // IDs 1, 2 and 3 map to First, Last and Both. Any other ID falls through to null,
                // as does having no selection. For example, an item with ID 2 yields Last.
                switch (this.SelectedTrafficType.ID)
                {
                    case 1:
                        return TrafficDownloadType.First;
                    case 2:
                        return TrafficDownloadType.Last;
                    case 3:
                        return TrafficDownloadType.Both;
                }
                return null;
            }
        }
    }
}
