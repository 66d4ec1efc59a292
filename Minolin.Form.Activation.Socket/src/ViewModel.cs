/*
 * Holds the state the activation window binds to: three serial numbers, validation flags, button
 * and title text, visibility and enabled switches, an image and a message. Each property stores
 * its value in the DataEntity base through GetValue and SetValue under a string key.
 */
namespace Minolin.Form.Activation.Socket
{
    using Solmevel;
    using System.Windows;

    public class ViewModel : DataEntity
    {
        /// <summary>
        /// Starts with the form and the action button enabled and online activation on, and takes
        /// the button and title texts from the localised resources.
        /// </summary>
        public ViewModel()
        {
            this.FormEnabled = true;
            this.IsOnlineActivation = true;
            this.ActivationButtonContent = Properties.Resources.Next;
            this.Title = Properties.Resources.ActivationMode;
            this.ActivationButtonEnable = true;
        }

        /// <summary>
        /// The getter and setter of each property must use the same key string, or reads would not
        /// see what was written.
        /// </summary>
        public string SerialNoOne
        {
            get { return GetValue<string>("SerialNoOne"); }
            set { SetValue("SerialNoOne", value); }
        }

        public string SerialNoTwo
        {
            get { return GetValue<string>("SerialNoTwo"); }
            set { SetValue("SerialNoTwo", value); }
        }

        public string SerialNoThree
        {
            get { return GetValue<string>("SerialNoThree"); }
            set { SetValue("SerialNoThree", value); }
        }

        public string ActivationButtonContent
        {
            get { return GetValue<string>("ActivationButtonContent"); }
            set { SetValue("ActivationButtonContent", value); }
        }

        public bool IsOnlineActivation
        {
            get { return GetValue<bool>("IsOnlineActivation"); }
            set { SetValue("IsOnlineActivation", value); }
        }

        /// <summary>
        /// Nullable, which gives a third state besides true and false; both boolean-to-visibility
        /// converters return null for it.
        /// </summary>
        public bool? IsValidSerial
        {
            get { return GetValue<bool?>("IsValidSerial"); }
            set { SetValue("IsValidSerial", value); }
        }

        /// <summary>
        /// A second three-state flag of the same kind, stored under its own key.
        /// </summary>
        public bool? IsValidSerial3
        {
            get { return GetValue<bool?>("IsValidSerial3"); }
            set { SetValue("IsValidSerial3", value); }
        }

        public string Title
        {
            get { return GetValue<string>("Title"); }
            set { SetValue("Title", value); }
        }

        public Visibility GridVisibility
        {
            get { return GetValue<System.Windows.Visibility>("GridVisibility"); }
            set { SetValue("GridVisibility", value); }
        }

        public System.Windows.Media.ImageSource ActivateImageSource
        {
            get { return GetValue<System.Windows.Media.ImageSource>("ActivateImageSource"); }
            set { SetValue("ActivateImageSource", value); }
        }

        public bool IsActivationMode
        {
            get { return GetValue<bool>("IsActivationMode"); }
            set { SetValue("IsActivationMode", value); }
        }

        public bool ActivationButtonEnable
        {
            get { return GetValue<bool>("ActivationButtonEnable"); }
            set { SetValue("ActivationButtonEnable", value); }
        }

        public bool SerialNoThreeEnable
        {
            get { return GetValue<bool>("SerialNoThreeEnable"); }
            set { SetValue("SerialNoThreeEnable", value); }
        }

        public bool FormEnabled
        {
            get { return GetValue<bool>("FormEnabled"); }
            set { SetValue("FormEnabled", value); }
        }

        public string Message
        {
            get { return GetValue<string>("Message"); }
            set { SetValue("Message", value); }
        }
    }
}
