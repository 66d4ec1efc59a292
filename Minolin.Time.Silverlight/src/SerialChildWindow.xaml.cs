/*
 * Drives a two-stage product activation dialog. The user verifies a first serial, gets a second
 * one from the activation service, then activates either online or by entering a code obtained
 * elsewhere. Button handlers start asynchronous service calls, and the completed handlers chain
 * the next call. Online activation runs GetActivationCode, then CreateRegistry, then
 * GetProductAbilityLimitation, while offline activation starts at CreateRegistry. Each step
 * disables the form and shows the busy indicator, and each failure path hides it and re-enables
 * the form. State lives in a SerialViewModel bound as DataContext, which is rebuilt after a
 * successful activation so it picks up the values just stored in GlobalData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.ActivationServiceReference;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General;
using GetActivationCodeCompletedEventArgs = Minolin.Time.Silverlight.General.ActivationServiceReference.GetActivationCodeCompletedEventArgs;

namespace Minolin.Time.Silverlight
{
    public partial class SerialChildWindow : ChildWindow
    {
        /// <summary>
        /// Not readonly because a successful activation replaces it with a fresh view model and
        /// rebinds the DataContext.
        /// </summary>
        private SerialViewModel prvViewModel = new SerialViewModel();
        /// <summary>
        /// Both clients live as long as the window, and their completed handlers are attached once
        /// in the constructor, so every async result comes back through the handlers below.
        /// </summary>
        private ActivationServiceClient prvActivationClient = new ActivationServiceClient();
        private GeneralServiceClient prvGeneralClient = new GeneralServiceClient();


        public SerialChildWindow()
        {
            InitializeComponent();
            this.DataContext = this.prvViewModel;
            this.prvActivationClient.GetSerialNoTwoCompleted += new EventHandler<GetSerialNoTwoCompletedEventArgs>(this.prvActivationClient_GetSerialNoTwoCompleted);
            this.prvActivationClient.GetActivationCodeCompleted += new EventHandler<GetActivationCodeCompletedEventArgs>(this.prvActivationClient_GetActivationCodeCompleted);
            this.prvActivationClient.CreateRegistryCompleted += new EventHandler<CreateRegistryCompletedEventArgs>(this.prvActivationClient_CreateRegistryCompleted);
            this.prvGeneralClient.GetProductAbilityLimitationCompleted += new EventHandler<GetProductAbilityLimitationCompletedEventArgs>(this.PrvGeneralClient_GetProductAbilityLimitationCompleted);
            // Prefills the first serial with whatever serial GlobalData currently holds.
            this.prvViewModel.SerialNoOne = GlobalData.CurrentSerial;
        }

        /// <summary>
        /// Last step of both the online and offline chains. It re-enables the form and hides the
        /// busy indicator before looking at the outcome, so every result leaves the dialog usable
        /// again.
        /// </summary>
        void PrvGeneralClient_GetProductAbilityLimitationCompleted(object sender, GetProductAbilityLimitationCompletedEventArgs e)
        {
                this.prvViewModel.FormEnabled = true;
                this.prvViewModel.ActivationButtonEnable = true;
                this.uxBusyIndicator.Hide();
                if (e.Error == null)
                {
                    if (e.Result)
                    {
                        // Stores the service's abilities, limitations and serial in GlobalData
                        // before building the new view model, because SerialViewModel's
                        // constructor reads those values only once.
                        GlobalData.ProductAblities = e.abilities;
                        GlobalData.ProductLimitations = e.limitations;
                        GlobalData.CurrentSerial = e.serial;
                        // Replacing the view model resets the form to its constructor defaults,
                        // showing the newly stored serial, then switches back to the first tab.
                        this.prvViewModel = new SerialViewModel();
                        this.prvViewModel.SerialNoOne = e.serial;
                        this.DataContext = this.prvViewModel;
                        this.uxTabControl.SelectedIndex = 0;
                    }
                    else
                    {
                        MessageBox.Show(TextResource.Resources.FetchException);
                        return;
                    }
                    
                }
                else
                {
                    MessageBox.Show(TextResource.Resources.ServerConnentionError);
                }

        }

        /// <summary>
        /// On success this continues the chain by fetching abilities and limitations, leaving the
        /// busy indicator up. A failed result or a transport error stops here and restores the
        /// form.
        /// </summary>
        void prvActivationClient_CreateRegistryCompleted(object sender, CreateRegistryCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (!e.Result.IsSucceeded)
                {
                    this.uxBusyIndicator.Hide();
                    this.prvViewModel.FormEnabled = true;
                    this.prvViewModel.ActivationButtonEnable = true;
                    MessageBox.Show(TextResource.Resources.CreateRegisteryProcessFails);
                    return;
                }
                else
                {
                    this.prvGeneralClient.GetProductAbilityLimitationAsync();

                }
            }
            else
            {
                this.uxBusyIndicator.Hide();
                this.prvViewModel.FormEnabled = true;
                this.prvViewModel.ActivationButtonEnable = true;
                MessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Only the online path issues this call. A successful result supplies the activation code
        /// as SerialNoThree, which is then registered together with the first serial.
        /// </summary>
        void prvActivationClient_GetActivationCodeCompleted(object sender, GetActivationCodeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.prvViewModel.SerialNoThree = e.Result.Value;
                    this.prvViewModel.FormEnabled = false;
                    // Passes GlobalData.AbilitiesLength as the third argument. The form stays
                    // disabled and the busy indicator stays shown until the ability fetch
                    // completes.
                    this.prvActivationClient.CreateRegistryAsync(this.prvViewModel.SerialNoOne, prvViewModel.SerialNoThree, GlobalData.AbilitiesLength);
                }
                else
                {
                    if (!this.prvViewModel.IsOnlineActivation)
                    {
                        // This shows the invalid image instead of a message box.
                        this.prvViewModel.ActivateImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Minolin.Time.ImageResource;component/Images/Invalid.png", UriKind.Relative));
                    }
                    else
                    {
                        // Maps the known failure codes to localized texts. Any other value is
                        // shown to the user as it was returned.
                        if (e.Result.Value == "InvalidSerial")
                        {
                            Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(TextResource.Resources.InvalidSerial);
                        }
                        else if (e.Result.Value == "DatabaseException")
                        {
                            Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(TextResource.Resources.SoftwareCannotActivateTryLater);
                        }
                        else if (e.Result.Value == "NotFound")
                        {
                            Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(TextResource.Resources.KeyNotActivated);
                        }
                        else
                        {
                            Solmevel.Silverlight.Controls.SolmevelMessageBox.Show(e.Result.Value);
                        }
                    }
                    this.uxBusyIndicator.Hide();
                    this.prvViewModel.FormEnabled = true;
                    this.prvViewModel.ActivationButtonEnable = true;
                }
            }
            else
            {
                this.uxBusyIndicator.Hide();
                this.prvViewModel.FormEnabled = true;
                this.prvViewModel.ActivationButtonEnable = true;
                MessageBox.Show(TextResource.Resources.ServerConnentionError);
                return;
            }
        }

        /// <summary>
        /// Hides the busy indicator first, since every outcome below ends the wait.
        /// </summary>
        void prvActivationClient_GetSerialNoTwoCompleted(object sender, GetSerialNoTwoCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (!e.Result.IsSucceeded)
                {
                    // On failure only the form and the validity flag are reset;
                    // ActivationButtonEnable is left unchanged.
                    this.prvViewModel.FormEnabled = true;
                    this.prvViewModel.IsValidSerial = false;
                }
                else
                {
                    this.prvViewModel.IsValidSerial = true;
                    this.prvViewModel.SerialNoTwo = string.Empty;
                    this.prvViewModel.SerialNoThreeEnable = true;
                    // Rebuilds the returned value with a dash before every sixth character after
                    // the first. A 14-character value such as ABCDEFGHIJKLMN becomes
                    // ABCDEF-GHIJKL-MN. Each append goes through the view model's SetValue.
                    for (int i = 0; i < e.Result.Value.Length; ++i)
                    {
                        if (i % 6 == 0 && i > 0)
                        {
                            this.prvViewModel.SerialNoTwo += "-";
                        }
                        this.prvViewModel.SerialNoTwo += e.Result.Value[i];
                    }

                    this.prvViewModel.ActivationButtonEnable = true;
                }
            }
            else
            {
                this.prvViewModel.IsValidSerial = false;
                this.prvViewModel.FormEnabled = true;
                MessageBox.Show(TextResource.Resources.ServerConnentionError);
                return;
            }
        }

        /// <summary>
        /// Empty or whitespace-only input is marked invalid without calling the service.
        /// </summary>
        private void uxVerifyButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SerialNoOne != null && this.prvViewModel.SerialNoOne.Trim() != string.Empty)
            {
                this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
                // Dashes are stripped, so the user may type the serial with or without them.
                this.prvActivationClient.GetSerialNoTwoAsync(this.prvViewModel.SerialNoOne.Replace("-", ""));
            }
            else
            {
                this.prvViewModel.IsValidSerial = false;
            }
        }

        /// <summary>
        /// The button has two stages chosen by IsActivationMode. The first press only switches the
        /// view into activation mode for the chosen online or offline method; the next press
        /// actually activates.
        /// </summary>
        private void uxActivationButton_Click(object sender, RoutedEventArgs e)
        {
            if (!this.prvViewModel.IsActivationMode)
            {
                // A nullable comparison: both null and false disable the button. It therefore
                // starts enabled in activation mode only when a Verify call set IsValidSerial to
                // true.
                this.prvViewModel.ActivationButtonEnable = this.prvViewModel.IsValidSerial == true ? true : false;
                this.prvViewModel.IsActivationMode = true;
                this.prvViewModel.GridVisibility = Visibility.Collapsed;
                this.prvViewModel.ActivationButtonContent = TextResource.Resources.SActivation;
                if (this.prvViewModel.IsOnlineActivation)
                {
                    this.prvViewModel.Title = TextResource.Resources.OnlineActivation;
                }
                else
                {
                    this.prvViewModel.Title = TextResource.Resources.SMSOrIVRSystemActivation;
                }
            }
            else
            {
                if (this.prvViewModel.IsOnlineActivation)
                {
                    this.prvViewModel.FormEnabled = false;
                    this.prvViewModel.ActivationButtonEnable = false;
                    this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
                    // SerialNoTwo was stored with dashes, so they are removed before it is sent.
                    this.prvActivationClient.GetActivationCodeAsync(this.prvViewModel.SerialNoTwo.Replace("-", ""));
                }
                else
                {
                    // Offline activation needs a code typed by the user; without one, only the
                    // invalid image is shown and no call is made.
                    if (this.prvViewModel.SerialNoThree == null || this.prvViewModel.SerialNoThree.Trim() == string.Empty)
                    {
                        this.prvViewModel.ActivateImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Minolin.Time.ImageResource;component/Images/Invalid.png", UriKind.Relative));
                    }
                    else
                    {
                        this.prvViewModel.FormEnabled = false;
                        this.prvViewModel.SerialNoThreeEnable = false;
                        this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
                        // Registers the typed code directly, skipping GetActivationCode, and
                        // passes a fixed 18 where the online path passes
                        // GlobalData.AbilitiesLength.
                        this.prvActivationClient.CreateRegistryAsync(this.prvViewModel.SerialNoOne, this.prvViewModel.SerialNoThree, 18);
                    }
                }
            }
        }

        /// <summary>
        /// Returns to method selection and clears the activation image. IsValidSerial and
        /// SerialNoTwo are not touched, so a verified serial survives going back.
        /// </summary>
        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            this.prvViewModel.IsValidSerial3 = true;
            this.prvViewModel.ActivateImageSource = null;
            this.prvViewModel.GridVisibility = Visibility.Visible;
            this.prvViewModel.ActivationButtonContent = TextResource.Resources.Next;
            this.prvViewModel.Title = TextResource.Resources.ActivationMode;
            this.prvViewModel.IsActivationMode = false;
            this.prvViewModel.ActivationButtonEnable = true;
        }
    }
}

namespace Minolin.Time.Silverlight
{
    /// <summary>
    /// Bindable state for SerialChildWindow, plus lookup tables of product limitations and
    /// abilities keyed by display name.
    /// </summary>
    public class SerialViewModel : Solmevel.Silverlight.NotifyPropertyChanged
    {
        public SerialViewModel()
        {
            this.FormEnabled = true;
            // Online activation is the default method.
            this.IsOnlineActivation = true;
            this.ActivationButtonContent = TextResource.Resources.Next;
            this.Title = TextResource.Resources.ActivationMode;
            this.ActivationButtonEnable = true;
            this.CurrentSerial = GlobalData.CurrentSerial;
            this.ProductLimitations = new Dictionary<string, uint>();
            this.ProductAbilities = new Dictionary<string, bool>();
            // Requires ProductLimitationNames to split into at least 9 distinct names and
            // GlobalData.ProductLimitations to hold at least 9 entries. A repeated name makes
            // Dictionary.Add throw.
            var limitations = TextResource.Resources.ProductLimitationNames.Split('/');
            for (int i = 0; i < 9; i++)
            {
                // Pairs names with GlobalData entries by position, taking each entry's Value in
                // the source's enumeration order.
                this.ProductLimitations.Add(limitations[i], GlobalData.ProductLimitations.ElementAt(i).Value);
            }
            var abilities = TextResource.Resources.ProductAbilityNames.Split('/');
            // The same positional pairing for abilities, which needs at least 12 distinct names
            // and 12 entries in GlobalData.ProductAblities.
            for (int i = 0; i < 12; i++)
            {
                this.ProductAbilities.Add(abilities[i], GlobalData.ProductAblities[i]);
            }
        }

        public string SerialNoOne
        {
            get
            {
                return this.GetValue<string>("SerialNoOne");
            }
            set
            {
                this.SetValue<string>("SerialNoOne", value);
            }
        }

        public string SerialNoTwo
        {
            get
            {
                return this.GetValue<string>("SerialNoTwo");
            }
            set
            {
                this.SetValue<string>("SerialNoTwo", value);
            }
        }

        public string SerialNoThree
        {
            get
            {
                return this.GetValue<string>("SerialNoThree");
            }
            set
            {
                this.SetValue<string>("SerialNoThree", value);
            }
        }

        public string ActivationButtonContent
        {
            get
            {
                return this.GetValue<string>("ActivationButtonContent");
            }
            set
            {
                this.SetValue<string>("ActivationButtonContent", value);
            }
        }

        public bool IsOnlineActivation
        {
            get
            {
                return this.GetValue<bool>("IsOnlineActivation");
            }
            set
            {
                this.SetValue<bool>("IsOnlineActivation", value);
            }
        }

        /// <summary>
        /// Nullable; the window treats only true as a verified serial, as in the activation
        /// button's check.
        /// </summary>
        public bool? IsValidSerial
        {
            get
            {
                return this.GetValue<bool?>("IsValidSerial");
            }
            set
            {
                this.SetValue<bool?>("IsValidSerial", value);
            }
        }

        /// <summary>
        /// In the shown code it is written only by the Back button, which sets it to true.
        /// </summary>
        public bool? IsValidSerial3
        {
            get
            {
                return this.GetValue<bool?>("IsValidSerial3");
            }
            set
            {
                this.SetValue<bool?>("IsValidSerial3", value);
            }
        }

        public string Title
        {
            get
            {
                return this.GetValue<string>("Title");
            }
            set
            {
                this.SetValue<string>("Title", value);
            }
        }

        public System.Windows.Visibility GridVisibility
        {
            get
            {
                return this.GetValue<System.Windows.Visibility>("GridVisibility");
            }
            set
            {
                this.SetValue<System.Windows.Visibility>("GridVisibility", value);
            }
        }

        public System.Windows.Media.ImageSource ActivateImageSource
        {
            get
            {
                return this.GetValue<System.Windows.Media.ImageSource>("ActivateImageSource");
            }
            set
            {
                this.SetValue<System.Windows.Media.ImageSource>("ActivateImageSource", value);
            }
        }

        /// <summary>
        /// Selects which stage the activation button runs: false switches views, true performs the
        /// activation.
        /// </summary>
        public bool IsActivationMode
        {
            get
            {
                return this.GetValue<bool>("IsActivationMode");
            }
            set
            {
                this.SetValue<bool>("IsActivationMode", value);
            }
        }

        public bool ActivationButtonEnable
        {
            get
            {
                return this.GetValue<bool>("ActivationButtonEnable");
            }
            set
            {
                this.SetValue<bool>("ActivationButtonEnable", value);
            }
        }

        public bool SerialNoThreeEnable
        {
            get
            {
                return this.GetValue<bool>("SerialNoThreeEnable");
            }
            set
            {
                this.SetValue<bool>("SerialNoThreeEnable", value);
            }
        }

        /// <summary>
        /// Cleared while a service request is in flight and restored on each completion path.
        /// </summary>
        public bool FormEnabled
        {
            get
            {
                return this.GetValue<bool>("FormEnabled");
            }
            set
            {
                this.SetValue<bool>("FormEnabled", value);
            }
        }

        public string Serial3ToolTip
        {
            get
            {
                return this.GetValue<string>("Serial3ToolTip");
            }
            set
            {
                this.SetValue<string>("Serial3ToolTip", value);
            }
        }

        /// <summary>
        /// A plain auto-property without change notification, set once from GlobalData in the
        /// constructor.
        /// </summary>
        public string CurrentSerial { get; set; }

        /// <summary>
        /// Filled in the constructor from GlobalData; it is not refreshed afterwards unless a new
        /// view model is built.
        /// </summary>
        public Dictionary<string, uint> ProductLimitations { get; set; }

        public Dictionary<string, bool> ProductAbilities { get; set; }
    }
}
