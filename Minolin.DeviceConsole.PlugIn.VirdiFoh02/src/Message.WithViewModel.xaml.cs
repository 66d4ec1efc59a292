/*
 * Runs a WPF dialog that enrolls one finger, either from a local sensor through UCBioApi or from a
 * terminal through a supplied callback, and hands the outcome back through Result or
 * IdentificationInfo. Message_Loaded takes the terminal path when the callback is set and the
 * sensor path otherwise. Both paths are step-numbered state machines run as thread-pool work
 * items: each step waits off the UI thread, pushes view-model updates through the Dispatcher, then
 * queues the next step as a new work item, so retries never deepen the call stack. prvCancledPross
 * is shared by the Cancel button and the workers, and setting DialogResult closes the dialog.
 */
namespace Minolin.DeviceConsole.PlugIn.VirdiFoh02
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Threading;
    using Minolin.Utility.Fingerprint.Union;

    using Fingerprint = Minolin.Utility.Fingerprint.Union;
    using PlugIn = Minolin.DeviceConsole.UI.PlugIn;

    /// <summary>
    /// Interaction logic for Message.xaml
    /// </summary>
    public partial class Message : Window
    {
        /// <summary>
        /// Sensor used by GetFingerprint; set only by the four-argument constructor.
        /// </summary>
        private UCBioApi.InputDevice prvInputDevice;
        private UCBioApi prvUCBioApi;
        private ViewModle prvViewModle;
        private FingerID prvFingerID;
        /// <summary>
        /// Written on the UI thread by Cancel and by the try limit, and read by the workers between
        /// captures, so a capture already running finishes before the flag takes effect.
        /// </summary>
        private bool prvCancledPross;
        /// <summary>
        /// Counts first-step attempts and is never reset in this class; in GetFingerprint every
        /// attempt counts, in GetFingerFromTerminal only replies without state data, and reaching 3
        /// closes the dialog with false.
        /// </summary>
        private byte prvTryGetFinger;
        /// <summary>
        /// Terminal callback: receives the StateData of the previous reply (null on the first call)
        /// and returns the next reply.
        /// </summary>
        private Func<byte[], PlugIn.OnIdentificationDataFormTerminalEventArgs> prvGetFingerFromTerminal;

        /// <summary>
        /// Combined template built from two matching sensor scans; stays null on the terminal path
        /// and is cleared by Cancel.
        /// </summary>
        public FingerprintData Result
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled by the terminal path's second step when the reply carries identification info;
        /// cleared by Cancel.
        /// </summary>
        public PlugIn.IdentificationInfo IdentificationInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Last terminal reply; it starts with null StateData so the first callback call receives
        /// null, and each later call receives the StateData of the reply before it.
        /// </summary>
        PlugIn.OnIdentificationDataFormTerminalEventArgs arge = new PlugIn.OnIdentificationDataFormTerminalEventArgs(0, PlugIn.IdentificationType.None, ((byte[])null));



        #region Eventes

        public Message()
        {
            this.InitializeComponent();

            // The view model is created before DataContext is set so bindings see it from the
            // start; Cancel begins collapsed until uxCancle_Click shows it.
            this.prvViewModle = new ViewModle();
            this.prvViewModle.IsVisibilityCancel = Visibility.Collapsed;
            this.DataContext = this.prvViewModle;

            // Capture starts only once the window has loaded, so the first Dispatcher updates land
            // on a shown window.
            this.Loaded += this.Message_Loaded;
        }

        /// <summary>
        /// Chains to this() so the view model and Loaded handler exist before the device and
        /// callback are stored.
        /// </summary>
        public Message(UCBioApi ucbioapi, UCBioApi.InputDevice device, Fingerprint.FingerID fingerID, System.Func<byte[], PlugIn.OnIdentificationDataFormTerminalEventArgs> func) : this()
        {
            this.prvUCBioApi = ucbioapi;
            this.prvInputDevice = device;
            this.prvFingerID = fingerID;
            this.prvGetFingerFromTerminal = func;

        }

        private void Message_Loaded(object sender, RoutedEventArgs e)
        {
            #region State = 1

            this.prvViewModle.MessageText = Properties.Resources.PutYourFingerInSensor;

            this.prvViewModle.ImageName = @"Images/Finger1.png";

            #endregion

            if (this.prvGetFingerFromTerminal != null)
            {
                this.GetFingerFromTerminal(1);
            }
            else
            {
                this.GetFingerprint(1);
            }
        }

        #region Methods

        /// <summary>
        /// Steps are 1 = first scan, 2 = wait while the sensor still reads a finger, 3 = second
        /// scan; a good run goes 1, 2, 3, and a mismatch in step 3 goes back to 1.
        /// </summary>
        public void GetFingerprint(int state)
        {
            this.prvCancledPross = false;

            if (state == 1 || state == 3)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    FingerprintData fdata = null;

                    do
                    {
                        // Each capture waits up to 5000 and the loop repeats until data arrives or
                        // cancellation is flagged.
                        this.prvInputDevice.Capture(5000, true, this.prvFingerID, ref fdata);

                        if (state == 1)
                        {
                            // The count rises even on a successful capture, so the third attempt,
                            // with or without data, sets it to 3 and closes the dialog with false.
                            this.prvTryGetFinger++;

                            if (this.prvTryGetFinger >= 3)
                            {
                                // Invoke is synchronous, so the flag is already set when the loop
                                // condition is tested.
                                this.Dispatcher.Invoke(() =>
                                {
                                    this.prvCancledPross = true;
                                    this.DialogResult = false;
                                });
                            }
                        }
                    }
                    while (!this.prvCancledPross && fdata == null);

                    if (fdata != null)
                    {
                        // Queued before the close check at the end of this work item, so the scan
                        // is stored before that check runs.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (state == 1)
                            {
                                this.prvViewModle.FingerprintDataOne = fdata;

                                // Raw quality is raised by 10 and capped at 100, so 85 shows as "%
                                // 95" and 95 as "% 100".
                                byte quality = (byte)(this.prvUCBioApi.GetQuality(fdata) + 10);
                                this.prvViewModle.QualityFingerprintOne = "% " + Math.Min((int)quality, 100).ToString();
                                this.prvViewModle.ImageOne = fdata.Images.First();

                                this.prvViewModle.MessageText = Properties.Resources.PickingUpFingerFromSensor;
                                this.prvViewModle.ImageName = @"Images/Finger2.png";

                                // If Cancel came in meanwhile, step 2 is skipped and the close
                                // check below ends the dialog.
                                if (!this.prvCancledPross)
                                {
                                    this.GetFingerprint(2);
                                }
                            }
                            else if (state == 3)
                            {
                                this.prvViewModle.FingerprintDataTwo = fdata;

                                byte quality = (byte)(this.prvUCBioApi.GetQuality(fdata) + 10);
                                this.prvViewModle.QualityFingerprintTwo = "% " + Math.Min((int)quality, 100).ToString();
                                this.prvViewModle.ImageTwo = fdata.Images.First();

                                // The two scans are compared through UCBioApi; on a match they are
                                // merged into Result inside an unmanaged-memory scope that is
                                // disposed once Combine returns.
                                if (this.prvUCBioApi.Equals(this.prvViewModle.FingerprintDataOne, this.prvViewModle.FingerprintDataTwo))
                                {
                                    this.prvViewModle.IsGetFinger = true;

                                    using (UnmanegedMemoryScope scope = UnmanegedMemoryScope.Begin())
                                    {
                                        this.Result = this.prvUCBioApi.Combine(this.prvViewModle.FingerprintDataOne, this.prvViewModle.FingerprintDataTwo, scope);
                                    }
                                }
                                else
                                {
                                    // Clears the second scan and both displays; FingerprintDataOne
                                    // keeps the first scan until the next step-1 capture replaces
                                    // it.
                                    this.prvViewModle.MessageText = Properties.Resources.FingerMismatching;
                                    this.prvViewModle.ImageName = @"Images/Finger1.png";
                                    this.prvViewModle.IsGetFinger = false;
                                    this.prvViewModle.ImageOne = null;
                                    this.prvViewModle.ImageTwo = null;
                                    this.prvViewModle.QualityFingerprintOne = null;
                                    this.prvViewModle.FingerprintDataTwo = null;
                                    this.prvViewModle.QualityFingerprintOne = string.Empty;
                                    this.prvViewModle.QualityFingerprintTwo = string.Empty;

                                    if (!this.prvCancledPross)
                                    {
                                        this.GetFingerprint(1);
                                    }
                                }
                            }
                        }));
                    }

                    // Closes with true only after cancellation, and the HasValue check keeps a
                    // false already set by the try limit.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (this.prvCancledPross && !this.DialogResult.HasValue)
                        {
                            this.DialogResult = true;
                        }
                    }));
                });
            }
            else
            {
                // Step 2 waits for the sensor to stop returning a finger before asking for the
                // second scan.
                ThreadPool.QueueUserWorkItem(o =>
                {
                    FingerprintData fdata = null;

                    do
                    {
                        // Short 1000 captures repeat while data keeps coming back; the loop ends
                        // once a capture leaves fdata null or on cancellation.
                        this.prvInputDevice.Capture(1000, true, this.prvFingerID, ref fdata);
                    }
                    while (!this.prvCancledPross && fdata != null);

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (state == 2)
                        {
                            this.prvViewModle.MessageText = Properties.Resources.PutYourFingerInSensorAgain;
                            this.prvViewModle.ImageName = @"Images/Finger1.png";

                            if (!this.prvCancledPross)
                            {
                                this.GetFingerprint(3);
                            }
                        }

                        // Unlike the other close checks, this one does not test HasValue first.
                        if (this.prvCancledPross)
                        {
                            this.DialogResult = true;
                        }
                    }));
                });
            }
        }

        /// <summary>
        /// Step 1 asks the terminal for the first scan; step 2 asks for the result that carries
        /// identification info.
        /// </summary>
        public void GetFingerFromTerminal(int state)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                // The callback blocks this worker thread, not the UI thread.
                this.arge = this.prvGetFingerFromTerminal(this.arge.StateData);

                if (state == 1)
                {
                    // Run synchronously so prvCancledPross is settled before it is tested after
                    // this block.
                    this.Dispatcher.Invoke(() =>
                    {
                        if (this.arge.StateData == null)
                        {
                            this.prvTryGetFinger++;

                            if (this.prvTryGetFinger >= 3)
                            {
                                // Any exception from setting DialogResult is swallowed, so the
                                // cancel flag below is still set.
                                try
                                {
                                    this.DialogResult = false;
                                }
                                catch
                                {
                                }

                                this.prvCancledPross = true;
                            }
                        }

                        // A zero quality leaves the first display untouched; otherwise 95 becomes
                        // 105 and shows as "% 100".
                        byte quality = this.arge.Quality;

                        if (quality != 0)
                        {
                            quality += 10;
                            this.prvViewModle.QualityFingerprintOne = "% " + Math.Min((int)quality, 100).ToString();
                            this.prvViewModle.ImageOne = this.arge.Image;

                            this.prvViewModle.MessageText = Properties.Resources.PickingUpFingerFromSensor;
                            this.prvViewModle.ImageName = @"Images/Finger2.png";
                        }
                    });

                    // After a 3-second pause the prompt to place the finger again is shown in
                    // either case; non-null StateData moves on to step 2, otherwise step 1 is
                    // retried.
                    if (!this.prvCancledPross)
                    {
                        Thread.Sleep(3000);

                        this.Dispatcher.Invoke(() =>
                        {
                            this.prvViewModle.MessageText = Properties.Resources.PutYourFingerInSensorAgain;
                            this.prvViewModle.ImageName = @"Images/Finger1.png";
                        });

                        if (this.arge.StateData != null)
                        {
                            this.GetFingerFromTerminal(2);
                        }
                        else
                        {
                            this.GetFingerFromTerminal(1);
                        }
                    }
                    else
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (this.prvCancledPross && !this.DialogResult.HasValue)
                            {
                                this.DialogResult = true;
                            }
                        }));
                    }
                }
                else if (state == 2)
                {
                    // Without identification info the first display is reset and step 1 restarts,
                    // and this reply's StateData is passed to that next callback call.
                    if (this.arge.IdentificationInfo == null)
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            this.prvViewModle.QualityFingerprintOne = null;
                            this.prvViewModle.ImageOne = null;

                            this.prvViewModle.MessageText = Properties.Resources.PutYourFingerInSensor;
                            this.prvViewModle.ImageName = @"Images/Finger1.png";
                        });

                        if (!this.prvCancledPross)
                        {
                            Thread.Sleep(3000);
                            this.GetFingerFromTerminal(1);
                        }
                        else
                        {
                            this.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (this.prvCancledPross && !this.DialogResult.HasValue)
                                {
                                    this.DialogResult = true;
                                }
                            }));
                        }
                    }
                    else
                    {
                        this.Dispatcher.Invoke(() =>
                        {
                            byte quality = this.arge.Quality;

                            // A quality of 0 only leaves the second scan unshown; the
                            // identification info is still kept and OK enabled.
                            if (quality != 0)
                            {
                                quality += 10;
                                this.prvViewModle.QualityFingerprintTwo = "% " + Math.Min((int)quality, 100).ToString();
                                this.prvViewModle.ImageTwo = this.arge.Image;
                            }

                            // Success does not close the dialog; the user confirms with OK, which
                            // sees IdentificationInfo set.
                            this.IdentificationInfo = this.arge.IdentificationInfo;
                            this.prvViewModle.IsGetFinger = true;
                        });
                    }
                }
            });
        }

        #endregion

        #endregion

        #region Button Evetes

        /// <summary>
        /// Flags cancellation for the workers and reveals the Cancel element.
        /// </summary>
        private void uxCancle_Click(object sender, RoutedEventArgs e)
        {
            this.prvCancledPross = true;
            this.prvViewModle.IsVisibilityCancel = Visibility.Visible;

            // && binds tighter than ||, so the dialog closes at once when both scans exist or
            // identification info exists; otherwise the workers close it after they see the flag.
            if (this.prvViewModle.FingerprintDataOne != null && this.prvViewModle.FingerprintDataTwo != null || this.IdentificationInfo != null)
            {
                this.Result = null;
                this.IdentificationInfo = null;
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Ignored until a combined template or identification info is available.
        /// </summary>
        private void uxOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.Result != null || this.IdentificationInfo != null)
            {
                this.DialogResult = true;
            }
        }

        #endregion
    }

    /// <summary>
    /// Bound as the dialog's DataContext; every member except the two scan properties is stored
    /// through the base class's GetValue and SetValue.
    /// </summary>
    class ViewModle : Solmevel.DataEntity
    {
        /// <summary>
        /// Plain auto-properties that keep the raw scans for Equals and Combine; they do not go
        /// through GetValue or SetValue.
        /// </summary>
        public FingerprintData FingerprintDataOne
        {
            get;
            set;
        }

        public FingerprintData FingerprintDataTwo
        {
            get;
            set;
        }

        public string ImageName
        {
            get { return this.GetValue<string>(); }
            set { this.SetValue(value); }
        }

        public string MessageText
        {
            get { return this.GetValue<string>(); }
            set { this.SetValue(value); }
        }

        public byte[] ImageOne
        {
            get { return this.GetValue<byte[]>(); }
            set { this.SetValue(value); }
        }

        public byte[] ImageTwo
        {
            get { return this.GetValue<byte[]>(); }
            set { this.SetValue(value); }
        }

        /// <summary>
        /// Set true once a matched template or identification info is obtained, and reset to false
        /// on a mismatch.
        /// </summary>
        public bool IsGetFinger
        {
            get { return this.GetValue<bool>(); }
            set { this.SetValue(value); }
        }

        public Visibility IsVisibilityCancel
        {
            get { return this.GetValue<Visibility>(); }
            set { this.SetValue(value); }
        }

        /// <summary>
        /// Display text of the form "% 95", cleared to null or an empty string on reset.
        /// </summary>
        public string QualityFingerprintOne
        {
            get { return this.GetValue<string>(); }
            set { this.SetValue(value); }
        }

        public string QualityFingerprintTwo
        {
            get { return this.GetValue<string>(); }
            set { this.SetValue(value); }
        }

    }
}
