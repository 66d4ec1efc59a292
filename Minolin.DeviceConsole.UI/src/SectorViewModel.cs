/*
 * Holds one sector's key data for binding and keeps two forms of the key in step: a 12-character
 * hex text and the 6-byte array it parses to. Every property is stored through the base class's
 * named GetValue/SetValue slots. The change hook revalidates the text, colours KeyValueValid red
 * or grey, and writes the other form. RemoveCommand is a separate always-enabled command that
 * forwards its string parameter to subscribers of Remove.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;

namespace Minolin.DeviceConsole.UI
{
    [Serializable]
    public class SectorViewModel : Solmevel.Presentation.PresentationEntity
    {
        public byte SectorNumber
        {
            get
            {
                return GetValue<byte>("SectorNumber");
            }
            set
            {
                SetValue("SectorNumber", value);
            }
        }
        public byte KeyType
        {
            get
            {
                return GetValue<byte>("KeyType");
            }
            set
            {
                SetValue("KeyType", value);
            }
        }

        public byte[] KeyValue
        {
            get
            {
                return GetValue<byte[]>("KeyValue");
            }
            set
            {
                SetValue("KeyValue", value);
            }
        }
        public string KeyValueString
        {
            get
            {
                return GetValue<string>("KeyValueString");
            }
            set
            {
                SetValue("KeyValueString", value);
            }
        }
        public System.Windows.Media.Brush KeyValueValid
        {
            get
            {
                return GetValue<System.Windows.Media.Brush>("KeyValueValid");
            }
            set
            {
                SetValue("KeyValueValid", value);
            }
        }
        public bool IsEnableKeyValue
        {
            get
            {
                return GetValue<bool>("IsEnableKeyValue");
            }
            set
            {
                SetValue("IsEnableKeyValue", value);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            if (arg.PropertyName == "KeyValueString")
            {
                // Anything but exactly 12 characters (6 bytes times 2 hex digits) clears KeyValue,
                // paints the brush red and returns without calling the base, so this notification
                // goes no further.
                if (KeyValueString.Length != 12)
                {
                    KeyValue = null;
                    KeyValueValid = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 192, 0, 0));
                    return;
                }
                else
                {
                    var intIndex = new byte[6];
                    // Six passes, each parsing one two-digit pair; for "0A1B2C3D4E5F", pass 0
                    // reads "0A" as 0x0A and pass 5 reads "5F" as 0x5F.
                    for (int i = 0; i < KeyValueString.Length / 2; i++)
                    {
                        if (!(byte.TryParse(KeyValueString.Substring(i * 2, 2), NumberStyles.HexNumber, null, out intIndex[i])))
                        {
                            KeyValue = null;
                            KeyValueValid = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 192, 0, 0));
                            return;
                        }
                    }
                    // All six pairs parsed, so the brush goes grey before the array is stored.
                    KeyValueValid = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 192, 192, 192));
                    KeyValue = intIndex;
                }
            }
            // Builds uppercase hex from the bytes and writes it back only when it differs, so
            // "0a1b2c3d4e5f" becomes "0A1B2C3D4E5F" while an exact match is left alone; a null
            // array leaves the text unchanged.
            if (arg.PropertyName == "KeyValue")
            {
                var str = string.Empty;
                if (KeyValue != null)
                {
                    foreach (var b in KeyValue)
                    {
                        str = str + b.ToString("X2");
                    }
                    if (KeyValueString != str)
                        KeyValueString = str;
                }
            }
            base.OnPropertyChanged(arg);
        }
    }

    /// <summary>
    /// CanExecute is always true and CanExecuteChanged is never raised here; Execute casts the
    /// parameter to string, so a non-string argument throws, and does nothing when Remove has no
    /// subscribers.
    /// </summary>
    public class RemoveCommand : System.Windows.Input.ICommand
    {
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Remove?.Invoke((string)parameter);
        }
        public event Action<string> Remove;
    }
}
