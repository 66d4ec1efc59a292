/*
 * Holds the state behind a fingerprint screen: a captured image and its visibility, ten finger
 * slots, local device plug-ins and server devices each with a selected entry, and two flags. Most
 * properties keep their values through the Solmevel.DataEntity GetValue/SetValue pair. Each
 * FingerProfile derives its delete visibility, color and brush from whether Template is set, and
 * re-raises change notices for them when Template changes. An extension method cuts or zero-pads a
 * value's text to a fixed width.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.UI.PlugIn;

namespace Minolin.DeviceConsole.UI
{
    public class FingerprintViewModel : Solmevel.DataEntity
    {
        /// <summary>
        /// The image starts collapsed, and ten empty profiles are added so slots 0 to 9 exist from
        /// the start.
        /// </summary>
        public FingerprintViewModel()
        {
            FingerImageVisibility = Visibility.Collapsed;
            Fingers = new List<FingerProfile>();
            for (int i = 0; i < 10; i++)
            {
                Fingers.Add(new FingerProfile());
            }
        }

        public Visibility FingerImageVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }
        public byte[] FingerImage
        {
            get { return GetValue<byte[]>(); }
            set { SetValue(value); }
        }

        public List<FingerProfile> Fingers
        {
            get { return GetValue<List<FingerProfile>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<Deviceplugin> Devices
        {
            get { return GetValue<ObservableCollection<Deviceplugin>>(); }
            set { SetValue(value); }
        }

        public Deviceplugin SelectedDevice
        {
            get { return GetValue<Deviceplugin>(); }
            set { SetValue(value); }
        }
        
        public ObservableCollection<Minolin.DeviceConsole.ClientSocket.Device> ServerDevices
        {
            get { return GetValue<ObservableCollection<Minolin.DeviceConsole.ClientSocket.Device>>(); }
            set { SetValue(value); }
        }

        public Minolin.DeviceConsole.ClientSocket.Device SelectedServerDevice
        {
            get { return GetValue<Minolin.DeviceConsole.ClientSocket.Device>(); }
            set { SetValue(value); }
        }

        public bool IsLocalDevice
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public bool IsRemoteDevice
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

    }

    public class FingerProfile : Solmevel.DataEntity
    {
        public Visibility FingerDelete
        {
            // Hidden, unlike Collapsed, keeps the element's layout space while it is invisible.
            get { return Template == null ? Visibility.Hidden : Visibility.Visible; }
        }

        public Brush Brush
        {
            get
            {
                // A new brush is built on every read from the current Color.
                return new SolidColorBrush(Color);
            }
        }

        public Color Color
        {
            get
            {
                // Black while no template is stored, otherwise a fixed opaque green.
                return Template == null ? Colors.Black : Color.FromArgb(255, 100, 255, 100);
            }
        }

        public int PercentageOfResolution
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public byte[] Template
        {
            get { return GetValue<byte[]>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// As a plain auto-property, setting Image raises no change notice.
        /// </summary>
        public byte[] Image { get; set; }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
            base.OnPropertyChanged(arg);
            // FingerDelete, Color and Brush have no stored value and depend only on Template, so
            // bound views refresh them only through these extra notices.
            if (arg.PropertyName == nameof(Template))
            {
                this.OnNotifyPropertyChanged(nameof(FingerDelete));
                this.OnNotifyPropertyChanged(nameof(Color));
                this.OnNotifyPropertyChanged(nameof(Brush));
            }
        }
    }

    public class Deviceplugin
    {
        public LocalDeviceKey DeviceKey { get; set; }
        public ILocalDevice DevicePlugin { get; set; }
    }

    public static class Extention
    {
        public static string ToString(this object value, byte count, bool fromRight = true)
        {
            // A null value throws here, because extension methods can be called on null.
            var val = value.ToString();
            if (fromRight)
            {
                // Keeps the rightmost digits: 12345 with count 3 gives "345", and 7 with count 3
                // gives "007".
                if (val.Length > count)
                {
                    return val.Substring(val.Length - count, count);
                }
                else
                {
                    return val.PadLeft(count, '0');
                }
            }
            else
            {
                // Keeps the leftmost characters: 12345 with count 3 gives "123", and 7 with count
                // 3 pads on the right to give "700".
                if (val.Length > count)
                {
                    return val.Substring(0, count);
                }
                else
                {
                    return val.PadRight(count, '0');
                }
            }
        }
    }
}
