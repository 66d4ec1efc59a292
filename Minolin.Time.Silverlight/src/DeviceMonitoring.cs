/*
 * Extends the DeviceTree service type with a State flag that raises a "State" change notification
 * only when the assigned value differs from the stored one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Minolin.Time.Silverlight
{
    public class DeviceMonitoring : General.DeviceServiceReference.DeviceTree
    {
        private bool prvState;

        public bool State
        {
            get { return this.prvState; }
            set
            {
                if (this.prvState != value)
                {
                    this.prvState = value;
                    this.RaisePropertyChanged("State");
                }
            }
        }

    }
}
