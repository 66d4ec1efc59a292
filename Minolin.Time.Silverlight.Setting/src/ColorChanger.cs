/*
 * Holds an RGB color as three byte components and exposes it in forms a color picker can bind to:
 * a solid brush, a "#AARRGGBB" hex string and three horizontal gradient brushes, one per channel.
 * Each component setter stores its value through the base class. It then raises change
 * notifications for every derived property that reads that component, so bound views refresh.
 * Alpha is fixed at 255 in every output.
 */
using Solmevel.Silverlight;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Markup;

namespace Minolin.Time.Silverlight.Setting
{
    public class ColorChanger : NotifyPropertyChangedBase
    {

        /// <summary>
        /// Starts at opaque black; each assignment goes through the setters and raises their
        /// notifications.
        /// </summary>
        public ColorChanger()
        {
            R = 0;
            G = 0;
            B = 0;
        }

        /// <summary>
        /// Builds a new opaque brush on every read from the current R, G and B; nothing is cached.
        /// </summary>
        public SolidColorBrush Color
        {
            get
            {
                return new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, R, G, B));
            }
        }

        /// <summary>
        /// The getter formats each byte as two uppercase hex digits, so R=26, G=43, B=60 gives
        /// "#FF1A2B3C".
        /// </summary>
        public string ColorString
        {
            get
            {
                return "#FF" + R.ToString("X2") + G.ToString("X2") + B.ToString("X2");
            }
            set
            {
                // Only nine-character input is read, and characters 0-2 are skipped, so any alpha
                // in the string is ignored; "#FF1A2B3C" sets R=26, G=43, B=60, and other lengths
                // leave the color unchanged.
                if (value.Length == 9)
                {
                    // A parse failure is swallowed, and components assigned before the failing
                    // pair keep their new values.
                    try
                    {
                        R = byte.Parse(value.Substring(3, 2), NumberStyles.HexNumber);
                        G = byte.Parse(value.Substring(5, 2), NumberStyles.HexNumber);
                        B = byte.Parse(value.Substring(7), NumberStyles.HexNumber);
                    }
                    catch { }
                }
            }
        }

        public byte R 
        {
            get
            {
                return GetValue<byte>("R");
            }
            set
            {
                // RB is not notified because the red gradient does not read R; only the brushes
                // that embed R change.
                SetValue<byte>("R", value);
                OnNotifyPropertyChanged("Color");
                OnNotifyPropertyChanged("ColorString");
                OnNotifyPropertyChanged("GB");
                OnNotifyPropertyChanged("BB");
            }

        }
        public byte G
        {
            get
            {
                return GetValue<byte>("G");
            }
            set
            {
                SetValue<byte>("G", value);
                OnNotifyPropertyChanged("Color");
                OnNotifyPropertyChanged("ColorString");
                OnNotifyPropertyChanged("RB");
                OnNotifyPropertyChanged("BB");
            }

        }
        public byte B
        {
            get
            {
                return GetValue<byte>("B");
            }
            set
            {
                SetValue<byte>("B", value);
                OnNotifyPropertyChanged("Color");
                OnNotifyPropertyChanged("ColorString");
                OnNotifyPropertyChanged("RB");
                OnNotifyPropertyChanged("GB");
            }

        }

        /// <summary>
        /// Gradient across the full red range with green and blue held at their current values,
        /// parsed from XAML on each read; with G=0x40 and B=0x80 it runs from #FF004080 at the left
        /// to #FFFF4080 at the right.
        /// </summary>
        public LinearGradientBrush RB
        {
            get
            {
                return (LinearGradientBrush)XamlReader.Parse(@"<LinearGradientBrush xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" EndPoint=""1,0.5"" StartPoint=""0,0.5"">
                                  <GradientStop Color=""#FF00" + G.ToString("X2") + B.ToString("X2") + @""" Offset=""0"" />
                				  <GradientStop Color=""#FFFF" + G.ToString("X2") + B.ToString("X2") + @""" Offset=""1"" />
                                </LinearGradientBrush>");
            }
        }

        /// <summary>
        /// Same pattern for green: red and blue stay fixed while green goes from 00 to FF.
        /// </summary>
        public LinearGradientBrush GB
        {
            get
            {
                return (LinearGradientBrush)XamlReader.Parse(@"<LinearGradientBrush xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" EndPoint=""1,0.5"" StartPoint=""0,0.5"">
                                  <GradientStop Color=""#FF" + R.ToString("X2") + @"00" + B.ToString("X2") + @""" Offset=""0"" />
				                  <GradientStop Color=""#FF" + R.ToString("X2") + @"FF" + B.ToString("X2") + @""" Offset=""1"" />
                                </LinearGradientBrush>");
            }
        }

        /// <summary>
        /// Same pattern for blue: red and green stay fixed while blue goes from 00 to FF.
        /// </summary>
        public LinearGradientBrush BB
        {
            get
            {
                return (LinearGradientBrush)XamlReader.Parse(@"<LinearGradientBrush xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"" EndPoint=""1,0.5"" StartPoint=""0,0.5"">
                                  <GradientStop Color=""#FF" + R.ToString("X2") + G.ToString("X2") + @"00"" Offset=""0"" />
                                  <GradientStop Color=""#FF" + R.ToString("X2") + G.ToString("X2") + @"FF"" Offset=""1"" />
                                </LinearGradientBrush>");
            }
        }

     
    }

}
