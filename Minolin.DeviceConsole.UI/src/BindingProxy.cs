using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// As a Freezable it inherits the DataContext, so elements outside the visual tree, such as
    /// grid columns, can bind through Data.
    /// </summary>
    public class BindingProxy : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #region Data

        // Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataPropertyForDeviceList =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy));

        /// <summary>
        /// The registered name is "Data" even though the field name differs, and bindings go by the
        /// registered name.
        /// </summary>
        public object Data
        {
            get { return GetValue(DataPropertyForDeviceList); }
            set { this.SetValue(DataPropertyForDeviceList, value); }
        }
        #endregion
    }
}
