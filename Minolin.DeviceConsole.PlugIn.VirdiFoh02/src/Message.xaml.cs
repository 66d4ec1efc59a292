/*
 * Runs a modal dialog that enrolls one fingerprint, either from a local sensor or, when a terminal
 * function is supplied, from a terminal. Each stage does its blocking work on a ThreadPool thread,
 * updates the ViewModle through the Dispatcher, and then starts the next stage or closes the
 * dialog. Locally the stages are: capture (1), wait until a capture comes back empty (2), and
 * capture again (3). If the two captures match, they are combined into Result. The terminal path
 * calls the function twice, feeding each response's StateData into the next call, and keeps the
 * returned IdentificationInfo. The UI thread and the workers share the cancel flag and the try
 * counter.
 */
using System;
using System.Threading;
using System.Windows;
using System.Linq;
using Minolin.Utility.Fingerprint.Union;
using Minolin.DeviceConsole.UI.PlugIn;
using System.Windows.Media.Animation;
using Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties;

namespace Minolin.DeviceConsole.PlugIn.VirdiFoh02
{
    /// <summary>
    /// Interaction logic for Message.xaml
    /// </summary>
    public partial class Message : Window
    {
        /// <summary>
        /// Sensor used by the local path; it is null on the terminal path, where only
        /// prvGetFingerFromTerminal is used.
        /// </summary>
        UCBioApi.InputDevice prvInputDevice;
        UCBioApi prvUCBioApi;
        ViewModle prvViewModle;
        FingerID prvFingerID;
        /// <summary>
        /// Set by the Cancel button or by the three-try limit. Worker loops stop on it, and the
        /// post-stage checks then close the dialog with true if nothing set DialogResult yet.
        /// GetFingerprint clears it again at the start of every local stage.
        /// </summary>
        bool prvCancledPross;
        /// <summary>
        /// Not reset by any member here. Locally it counts every stage-1 capture attempt,
        /// successful or not; the terminal path counts only responses without StateData. Either
        /// way, reaching 3 cancels and closes the dialog with false.
        /// </summary>
        byte prvTryGetFinger;
        /// <summary>
        /// A non-null value selects the terminal path. It receives the previous StateData and
        /// returns the terminal's response.
        /// </summary>
        Func<byte[], OnIdentificationDataFormTerminalEventArgs> prvGetFingerFromTerminal;
        /// <summary>
        /// Last terminal response. It starts with null StateData, so the first terminal call is
        /// passed nothing, and each later call gets the StateData of the call before it.
        /// </summary>
        OnIdentificationDataFormTerminalEventArgs arge = new OnIdentificationDataFormTerminalEventArgs((byte)0, IdentificationType.Finger, null);

        public Message()
        {
            InitializeComponent();
            this.prvViewModle = new ViewModle();
            this.prvViewModle.IsVisibilityCancel = Visibility.Collapsed;
            this.DataContext = this.prvViewModle;
            this.Loaded += Message_Loaded;
        }
        /// <summary>
        /// Only stores the collaborators; capturing begins in Message_Loaded once the window is
        /// shown.
        /// </summary>
        public Message(UCBioApi ucbioapi, UCBioApi.InputDevice device, FingerID fingerID,Func<byte[],OnIdentificationDataFormTerminalEventArgs> func):this()
        {
            this.prvUCBioApi = ucbioapi;
            this.prvInputDevice = device;
            this.prvFingerID = fingerID;
            this.prvGetFingerFromTerminal = func;
        }

        /// <summary>
        /// Starts stage 1 on the terminal path if a terminal function was given, otherwise on the
        /// local sensor.
        /// </summary>
        private void Message_Loaded(object sender, RoutedEventArgs e)
        {
            this.prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.PutYourFingerInSensor;
            this.prvViewModle.ImageName = "Images/Finger1.png";
            if(this.prvGetFingerFromTerminal != null)
            {
                this.GetFingerFromTerminal(1);
            }
            else
            {
                this.GetFingerprint(1);
            }
        }

        /// <summary>
        /// Returns the last fingerprint
        /// </summary>
        public FingerprintData Result { get; private set; }
        /// <summary>
        /// Set only by the terminal path after a second terminal call returns identification info,
        /// and cleared by Cancel.
        /// </summary>
        public IdentificationInfo IdentificationInfo { get; set; }

        /// <summary>
        /// Runs one local stage. States 1 and 3 capture until data arrives; any other value (2 is
        /// used) waits until captures come back empty. Each stage queues the next one from the UI
        /// thread.
        /// </summary>
        public void GetFingerprint(int state)
        {
            prvCancledPross = false;
            if (state == 1 || state == 3)
            {
                ThreadPool.QueueUserWorkItem((n) =>
                {
                    FingerprintData fdata;
                    do
                    {
                        // Blocks the worker thread. An empty capture repeats the loop until a
                        // capture succeeds or the cancel flag is set.
                        prvInputDevice.Capture(5000, true, prvFingerID, out fdata);
                        if (state == 1)
                        {
                            prvTryGetFinger++;
                            // Invoke, unlike BeginInvoke, blocks the worker until the flag is set,
                            // so the loop condition already sees the cancellation. Example: three
                            // empty captures set the flag on the third, the loop ends with no
                            // data, and the check below keeps DialogResult false.
                            if (prvTryGetFinger >= 3)
                                this.Dispatcher.Invoke((Action)(()=> { this.prvCancledPross = true; this.DialogResult = false; }));
                        }
                    }
                    while (!prvCancledPross && fdata == null);
                    if (fdata != null)
                    {
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            if (state == 1)
                            {
                                prvViewModle.FingerprintDataOne = fdata;
                                var q = prvUCBioApi.GetQuality(fdata);
                                // The displayed quality is the API value plus 10, capped at 100:
                                // 70 shows as "% 80" and 95 as "% 100".
                                q += 10;
                                prvViewModle.QualityFingerprintOne = "% " + (q <= 100 ? q : 100).ToString();
                                prvViewModle.ImageOne = fdata.Images.First();
                                prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.PickingUpFingerFromSensor;
                                prvViewModle.ImageName = "Images/Finger2.png";
                                if (!prvCancledPross) // اگر باجرای یک  ترد، کاربر منصرف شده باشد
                                {
                                    // Still on the UI thread; this queues stage 2, which waits for
                                    // an empty capture before asking for the finger again.
                                    this.GetFingerprint(2);
                                }
                            }
                            else if (state == 3)
                            {
                                prvViewModle.FingerprintDataTwo = fdata;

                                var q = prvUCBioApi.GetQuality(fdata);
                                q += 10;
                                prvViewModle.QualityFingerprintTwo = "% " + (q <= 100 ? q : 100).ToString();
                                prvViewModle.ImageTwo = fdata.Images.First();
                                // A match enables OK and combines both captures into Result inside
                                // an unmanaged-memory scope that ends right after Combine.
                                if (prvUCBioApi.Equals(prvViewModle.FingerprintDataOne, prvViewModle.FingerprintDataTwo))
                                {
                                    prvViewModle.IsGetFinger = true;
                                    using (UnmanegedMemoryScope unmanegedMemory = UnmanegedMemoryScope.Begin())
                                    {
                                        this.Result = prvUCBioApi.Combine(this.prvViewModle.FingerprintDataOne, this.prvViewModle.FingerprintDataTwo, unmanegedMemory);
                                    }
                                }
                                else
                                {
                                    // On a mismatch, the second capture and the shown images and
                                    // qualities are cleared and stage 1 restarts; the next stage-1
                                    // capture overwrites FingerprintDataOne.
                                    prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.FingerMismatching;
                                    prvViewModle.ImageName = "Images/Finger1.png";
                                    prvViewModle.IsGetFinger = false;
                                    prvViewModle.ImageOne = null;
                                    prvViewModle.ImageTwo = null;
                                    prvViewModle.QualityFingerprintOne = null;
                                    prvViewModle.FingerprintDataTwo = null;
                                    prvViewModle.QualityFingerprintOne = "";
                                    prvViewModle.QualityFingerprintTwo = "";
                                    if (!prvCancledPross) // اگر باجرای یک  ترد، کاربر منصرف شده باشد
                                    {
                                        this.GetFingerprint(1);
                                    }
                                }
                            }
                        }));
                    }
                    // Runs after every capture outcome. It closes with true only on cancellation
                    // when DialogResult is still null, so a false set by the try limit is not
                    // overwritten.
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (prvCancledPross)
                        {
                            if (this.DialogResult == null)
                            {
                                DialogResult = true;
                            }
                        }
                    }));
                });
            }
            else
            {
                ThreadPool.QueueUserWorkItem((n) =>
                {
                    FingerprintData data;
                    do
                    {
                        // Loops while captures keep returning data, so the stage ends once a
                        // capture returns nothing or the cancel flag is set.
                        prvInputDevice.Capture(1000, true, prvFingerID, out data);
                    }
                    while (!prvCancledPross && data != null);
                    this.Dispatcher.BeginInvoke((Action)(() =>
                       {
                           // In this class only state 2 reaches here; it prompts for the second
                           // placement and queues stage 3.
                           if (state == 2)
                           {
                               prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.PutYourFingerInSensorAgain;
                               prvViewModle.ImageName = "Images/Finger1.png";
                               if (!prvCancledPross) // اگر باجرای یک  ترد، کاربر منصرف شده باشد
                               {
                                   this.GetFingerprint(3);
                               }
                           }
                           if (prvCancledPross)
                           {
                               DialogResult = true;
                           }
                       }));
                });
            }
        }
        // برای دریافت اثر انگشت از ترمینال
        public void GetFingerFromTerminal(int state)
        {
            // Every call queues a worker that calls the terminal function with the previous
            // response's StateData and replaces arge with the new response. The state argument
            // only chooses how that response is handled.
            ThreadPool.QueueUserWorkItem((n) =>
            {
                this.arge = this.prvGetFingerFromTerminal(this.arge.StateData);
                if (state == 1) // برای گرفتن انگشت
                {
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        // A response without StateData counts as a failed try. On the third, the
                        // dialog closes with false, and any exception from the DialogResult setter
                        // is swallowed.
                        if (arge.StateData == null)
                        {
                            prvTryGetFinger++;
                            if (prvTryGetFinger >= 3)
                            {
                                try { this.DialogResult = false; }catch { }
                                this.prvCancledPross = true;
                            }
                        }

                        // Nothing is shown for a zero quality. Otherwise the shown value is the
                        // quality plus 10 after a byte cast, capped at 100: 85 shows as "% 95".
                        if (arge.Quality != 0)
                        {

                           var q= (byte)(arge.Quality + 10);
                           prvViewModle.QualityFingerprintOne = "% " + ((q<=100)?q:100).ToString();
                           prvViewModle.ImageOne = arge.Image;
                           prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.PickingUpFingerFromSensor;
                           prvViewModle.ImageName = "Images/Finger2.png";
                        }
                    }));
                    if (!prvCancledPross)
                    {
                        // Keeps the first capture on screen for 3 seconds, sleeping the worker,
                        // before prompting again.
                        Thread.Sleep(3000);
                        this.Dispatcher.Invoke((Action)(() =>
                       {
                           this.prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.PutYourFingerInSensorAgain;
                           this.prvViewModle.ImageName = "Images/Finger1.png";
                       }));
                        // A response with StateData moves on to stage 2. Otherwise stage 1 is
                        // retried, and the null StateData is passed to the next call.
                        if (arge.StateData != null)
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
                        // Closes with true on cancellation unless the try limit already set false.
                        this.Dispatcher.BeginInvoke((Action)(() =>
                       {
                           if (prvCancledPross)
                           {
                               if (this.DialogResult == null)
                               {
                                   DialogResult = true;
                               }
                           }
                       }));
                    }
                }
                else if (state == 2)
                {
                    // In stage 2, success depends only on IdentificationInfo. Without it, the
                    // first display is cleared and stage 1 restarts after 3 seconds, passing the
                    // StateData this call returned.
                    if (arge.IdentificationInfo == null)
                    {
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            this.prvViewModle.QualityFingerprintOne = null;
                            this.prvViewModle.ImageOne = null;
                            this.prvViewModle.MessageText = Minolin.DeviceConsole.PlugIn.VirdiFoh02.Properties.Resources.PutYourFingerInSensor;
                            this.prvViewModle.ImageName = "Images/Finger1.png";
                        }));
                        if (!prvCancledPross)
                        {
                            Thread.Sleep(3000);
                            this.GetFingerFromTerminal(1);
                        }
                        else
                        {
                            this.Dispatcher.BeginInvoke((Action)(() =>
                            {
                                if (prvCancledPross)
                                {
                                    if (this.DialogResult == null)
                                    {
                                        DialogResult = true;
                                    }
                                }
                            }));
                        }

                    }
                    else
                    {
                        this.Dispatcher.Invoke((Action)(() =>
                       {
                           // A quality of 0 only leaves the second capture unshown; the result
                           // is kept and OK enabled whenever identification info came back.
                           if (arge.Quality != 0)
                           {
                               var q = (byte)(arge.Quality + 10);
                               prvViewModle.QualityFingerprintTwo = "% " + ((q <= 100) ? q : 100).ToString();
                               prvViewModle.ImageTwo = arge.Image;
                           }
                           // No further stage is queued; the dialog then waits for OK or Cancel.
                           this.IdentificationInfo = arge.IdentificationInfo;
                           prvViewModle.IsGetFinger = true;
                       }));
                    }
                }
            });
        }

        // دکمه کنسل برای لغو بازگشت انگشت
        private void uxCancle_Click(object sender, RoutedEventArgs e)
        {
            // Workers see the flag at their next check. Unless a result is already complete,
            // closing is left to them, and they end the dialog with true and no result.
            this.prvCancledPross = true;
            this.prvViewModle.IsVisibilityCancel = Visibility.Visible;
            // If both local captures or terminal info are present, the result is discarded and the
            // dialog closes at once with true, so the caller sees success with no data.
            if ((this.prvViewModle.FingerprintDataOne != null && this.prvViewModle.FingerprintDataTwo != null) || (this.IdentificationInfo != null))
            {
                this.Result = null;
                this.IdentificationInfo = null;
                this.DialogResult = true;
            }
        }

        // دکمه اوکی برای قبول انگشت
        private void uxOk_Click(object sender, RoutedEventArgs e)
        {
            // OK does nothing until Result or IdentificationInfo has been set.
            if (this.Result != null || this.IdentificationInfo != null)
            {
                this.DialogResult = true;
            }
        }
    }
}
