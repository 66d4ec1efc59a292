/*
 * A WPF dialog that walks a user through product activation in two stages. First, a typed first
 * serial is turned into a second serial. Then either an activation code is fetched over the
 * network, or a typed third serial is used, and the result is recorded. Each stage has two paths,
 * chosen by the standalone flag given to the constructor: native library calls on thread-pool
 * threads when standalone, or an async service client whose completion events come back to this
 * class otherwise. All state lives in one view model bound as DataContext, which handlers lock
 * during a request and unlock on failure; success ends the dialog with DialogResult set to true.
 */
namespace Minolin.Form.Activation.Socket
{
    using Solmevel;
    using Minolin.Client.Definition;
    using System;
    using System.Configuration;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created and wired only when not standalone, so it stays null in standalone mode; every
        /// use of it sits behind a standalone check.
        /// </summary>
        private MinolinActivationService prvMinolinClient;

        /// <summary>
        /// Passed unchanged as the length argument to both the native serial check and the service
        /// registry call.
        /// </summary>
        private byte prvAbilityLength;
        private bool prvIsStandAlone;
        private Logger prvLogger;

        /// <summary>
        /// Shared by the UI handlers, the service completion handlers and the thread-pool work
        /// items, all of which read and write it.
        /// </summary>
        private ViewModel prvViewModel = new ViewModel();
        public MainWindow(byte alLength, bool isStandAlone, Logger logger)
        {
            this.InitializeComponent();

            // The resource string must name a FlowDirection member, such as RightToLeft; any other
            // value makes Enum.Parse throw before the view model is bound.
            this.FlowDirection = (FlowDirection)Enum.Parse(typeof(FlowDirection), Properties.Resources.FlowDirection);

            this.DataContext = prvViewModel;

            prvAbilityLength = alLength;
            prvIsStandAlone = isStandAlone;
            prvLogger = logger;

            if (prvIsStandAlone == false)
            {
                // The address comes from appSettings and is logged before the client is built, so
                // a wrong value shows up in the log.
                string add = ConfigurationManager.AppSettings["ServerBaseAddress"];

                prvLogger.AddLog("ServerBaseAddress: " + add);

                prvMinolinClient = new MinolinActivationService(add);

                // Each subscription pairs with one of the three Async calls made later; the
                // results of those calls arrive only through these handlers.
                prvMinolinClient.GetActivationCodeCompleted += prvMinolinClient_GetActivationCodeCompleted;
                prvMinolinClient.CreateRegistryCompleted += prvMinolinClient_CreateRegistryCompleted;
                prvMinolinClient.GetSerialNoTwoCompleted += prvMinolinClient_GetSerialNoTwoCompleted;
            }
        }

        /// <summary>
        /// Completes the service call that turns serial one into serial two. A non-null Error means
        /// the call itself failed; otherwise a Result of zero is success and any other value is a
        /// refusal from the server.
        /// </summary>
        void prvMinolinClient_GetSerialNoTwoCompleted(object sender, MinolinActivationService.GetSerialNoTwoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != 0)
                {
                    // The form is re-enabled so the user can correct serial one and verify again.
                    prvViewModel.FormEnabled = true;
                    prvViewModel.IsValidSerial = false;
                    prvViewModel.Message = Properties.Resources.ErrorGettingSerialNumberTwo;

                    if (prvLogger != null)
                    {
                        prvLogger.AddLog("Get serial no two error,Result : " + e.Result.ToString());
                    }
                }
                else
                {
                    prvViewModel.IsValidSerial = true;
                    prvViewModel.SerialNoTwo = string.Empty;
                    prvViewModel.SerialNoThreeEnable = true;

                    // Inserts a dash before every sixth character after the first. For example,
                    // ABCDEF123456 becomes ABCDEF-123456, and an eight-character value becomes six
                    // characters, a dash, then two.
                    for (int index = 0; index < e.SerialTwo.Length; index++)
                    {
                        if (index % 6 == 0 && index > 0)
                        {
                            prvViewModel.SerialNoTwo += "-";
                        }

                        prvViewModel.SerialNoTwo += e.SerialTwo[index].ToString();
                    }

                    // The activation step becomes available only once a valid serial two is shown.
                    prvViewModel.ActivationButtonEnable = true;
                }
            }
            else
            {
                prvViewModel.Message = Properties.Resources.ServerConnectionError;
                prvViewModel.IsValidSerial = false;
                prvViewModel.FormEnabled = true;

                if (prvLogger != null)
                {
                    prvLogger.AddLog("Get serial no two complated error", e.Error);
                }
            }
        }

        /// <summary>
        /// Completes the registry request, which comes either from the SMS path or chained from
        /// GetActivationCodeCompleted. Only in the SMS path, where the user typed serial three, is
        /// that serial marked invalid and its box reopened; in the online path only the form and
        /// button are re-enabled.
        /// </summary>
        void prvMinolinClient_CreateRegistryCompleted(object sender, MinolinActivationService.CreateRegistryCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != 0)
                {
                    if (prvViewModel.IsOnlineActivation == false)
                    {
                        prvViewModel.Message = Properties.Resources.AccessDeniedToCreateRegistry;
                        prvViewModel.IsValidSerial3 = false;
                        prvViewModel.SerialNoThreeEnable = true;
                    }
                    prvViewModel.FormEnabled = true;
                    prvViewModel.ActivationButtonEnable = true;

                    if (prvLogger != null)
                    {
                        prvLogger.AddLog("Create registry key error,Result : " + e.Result.ToString());
                    }
                }
                else
                {
                    // Setting DialogResult closes the dialog, and BeginInvoke queues that on the
                    // window's dispatcher.
                    Dispatcher.BeginInvoke(new Action(() => DialogResult = true));
                }
            }
            else
            {
                prvViewModel.Message = Properties.Resources.ServerConnectionError;

                if (prvViewModel.IsOnlineActivation == false)
                {
                    prvViewModel.IsValidSerial3 = false;
                }

                prvViewModel.FormEnabled = true;
                prvViewModel.ActivationButtonEnable = true;

                if (prvLogger != null)
                {
                    prvLogger.AddLog("Create registry key complated error", e.Error);
                }
            }
        }

        /// <summary>
        /// First step of the service-based online path. On Success, the returned code becomes
        /// serial three and is sent straight away with serial one to CreateRegistryAsync, and the
        /// form stays disabled until CreateRegistryCompleted answers.
        /// </summary>
        void prvMinolinClient_GetActivationCodeCompleted(object sender, MinolinActivationService.GetActivationCodeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    prvViewModel.SerialNoThree = e.Code;
                    prvViewModel.FormEnabled = false;
                    prvMinolinClient.CreateRegistryAsync(prvViewModel.SerialNoOne, prvViewModel.SerialNoThree, prvAbilityLength, null);
                }
                else
                {
                    prvViewModel.Message = Properties.Resources.ErrorGettingActivationCode;
                    prvViewModel.FormEnabled = true;
                    prvViewModel.ActivationButtonEnable = true;

                    if (prvLogger != null)
                    {
                        prvLogger.AddLog("Get Activation return unsuccess : " + e.Result.ToString());
                    }
                }
            }
            else
            {
                prvViewModel.Message = Properties.Resources.ServerConnectionError;
                prvViewModel.FormEnabled = true;
                prvViewModel.ActivationButtonEnable = true;

                if (prvLogger != null)
                {
                    prvLogger.AddLog("Get Activation return error", e.Error);
                }
            }
        }

        /// <summary>
        /// Requires a non-blank serial one, then obtains serial two. Dashes are stripped first, so
        /// both the native function and the service receive only the raw characters.
        /// </summary>
        private void uxVerifyButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.Message = string.Empty;
            if (prvViewModel.SerialNoOne == null || prvViewModel.SerialNoOne.Trim() == string.Empty)
            {
                MessageBox.Show(Properties.Resources.PleaseEnterSerialNumberOne);
                return;
            }

            if (prvIsStandAlone)
            {
                // The stripped serial one is passed as the work item's state and recovered as sn1
                // inside the callback.
                ThreadPool.QueueUserWorkItem(n =>
                    {
                        var sn1 = n as string;

                        // The native GetSNo2 fills this builder, whose capacity of 21 is set here.
                        StringBuilder sn2 = new StringBuilder(21);

                        uint hr = GetSNo2(sn1, sn2);

                        // The native return code is handed to the UI-thread delegate as m; zero
                        // means success, and any other value is logged in hexadecimal.
                        Dispatcher.BeginInvoke(
                            new Action<uint>(
                                (m) =>
                                {
                                    if (m == 0)
                                    {
                                        prvViewModel.IsValidSerial = true;
                                        prvViewModel.SerialNoTwo = string.Empty;
                                        prvViewModel.SerialNoThreeEnable = true;

                                        for (int index = 0; index < sn2.Length; index++)
                                        {
                                            if (index % 6 == 0 && index > 0)
                                            {
                                                prvViewModel.SerialNoTwo += "-";
                                            }

                                            prvViewModel.SerialNoTwo += sn2[index].ToString();
                                        }

                                        prvViewModel.ActivationButtonEnable = true;
                                    }
                                    else
                                    {
                                        // Unlike the other failures, this message is a literal
                                        // rather than a resource, and FormEnabled and the
                                        // activation button are left unchanged.
                                        prvViewModel.Message = "سریال نا معتبر می باشد";
                                        prvViewModel.IsValidSerial = false;

                                        if (prvLogger != null)
                                        {
                                            prvLogger.AddLog("Get second serial error hresult : " + m.ToString("X"));
                                        }
                                    }
                                }), hr);
                    }, prvViewModel.SerialNoOne.Replace("-", ""));
            }
            else
            {
                prvMinolinClient.GetSerialNoTwoAsync(prvViewModel.SerialNoOne.Replace("-", ""), null);
            }
        }

        /// <summary>
        /// Acts as a two-click state machine. While IsActivationMode is false, a click switches the
        /// view into activation mode; the next click performs activation by the online or SMS path,
        /// each of which again splits on the standalone flag.
        /// </summary>
        private void uxActivationButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.Message = string.Empty;

            if (prvViewModel.IsActivationMode == false)
            {
                // The button is enabled only if serial two was obtained, so activation cannot
                // start before verification.
                prvViewModel.ActivationButtonEnable = prvViewModel.IsValidSerial == true ? true : false;
                prvViewModel.IsActivationMode = true;
                prvViewModel.GridVisibility = Visibility.Collapsed;
                prvViewModel.ActivationButtonContent = Properties.Resources.Activate;
                if (prvViewModel.IsOnlineActivation)
                {
                    prvViewModel.Title = Properties.Resources.ActivateOverInternet;
                }
                else
                {
                    prvViewModel.Title = Properties.Resources.ActivateOverSMS;
                }
            }
            else
            {
                if (prvViewModel.IsOnlineActivation)
                {
                    prvViewModel.FormEnabled = false;
                    prvViewModel.ActivationButtonEnable = false;

                    if (prvIsStandAlone)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(GetActivationCode));
                    }
                    else
                    {
                        // Serial two is shown with dashes, so they are removed to send the raw
                        // value.
                        prvMinolinClient.GetActivationCodeAsync(prvViewModel.SerialNoTwo.Replace("-", ""), null);
                    }
                }
                else
                {
                    // A blank or whitespace-only serial three only shows the invalid image and
                    // returns, leaving the form enabled.
                    if (prvViewModel.SerialNoThree == null || prvViewModel.SerialNoThree.Trim() == string.Empty)
                    {
                        prvViewModel.ActivateImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Minolin.Form.Activation.Socket;component/Images/Invalid.png", UriKind.Relative));
                        return;
                    }

                    prvViewModel.FormEnabled = false;

                    prvViewModel.SerialNoThreeEnable = false;

                    if (prvIsStandAlone)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(CheckSerial));
                    }
                    else
                    {
                        prvMinolinClient.CreateRegistryAsync(prvViewModel.SerialNoOne, prvViewModel.SerialNoThree, prvAbilityLength, null);
                    }
                }
            }
        }

        /// <summary>
        /// Returns to the first view and clears IsActivationMode, so the next activation button
        /// click switches views again instead of activating.
        /// </summary>
        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.Message = string.Empty;
            prvViewModel.GridVisibility = Visibility.Visible;
            prvViewModel.ActivationButtonContent = Properties.Resources.Next;
            prvViewModel.Title = Properties.Resources.ActivationMode;
            prvViewModel.IsActivationMode = false;
            prvViewModel.ActivationButtonEnable = true;
        }

        /// <summary>
        /// Standalone check of serial three on a thread-pool thread, reached from the SMS path or
        /// from GetActivationCode. The native check returns zero for a valid serial, and then the
        /// result is written to the registry. Any exception, from the native call or the registry
        /// writes, is reported as an internal error and logged.
        /// </summary>
        private void CheckSerial(object state)
        {
            try
            {
                uint result = CheckSerial(prvViewModel.SerialNoThree, prvAbilityLength);

                if (result == 0)
                {
                    // Creates or opens a subkey under LocalMachine named by serial one and stores
                    // the application's base directory and serial three; this needs write access
                    // to that hive.
                    using (var pali = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Calvitro"))
                    {
                        using (var target = pali.CreateSubKey(prvViewModel.SerialNoOne))
                        {
                            target.SetValue("Path", AppDomain.CurrentDomain.BaseDirectory);
                            target.SetValue("Serial", prvViewModel.SerialNoThree);
                        }
                    }

                    Dispatcher.BeginInvoke(new Action(() => DialogResult = true));
                }
                else
                {
                    // Invoke waits until the UI is updated, while the success path above only
                    // queues the close with BeginInvoke.
                    Dispatcher.Invoke(new Action(() =>
                        {
                        prvViewModel.Message = Properties.Resources.InvalidSerial;
                        prvViewModel.IsValidSerial3 = false;
                        prvViewModel.FormEnabled = true;
                        prvViewModel.ActivationButtonEnable = true;
                        prvViewModel.SerialNoThreeEnable = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    prvViewModel.Message = Properties.Resources.InternalError;
                    prvViewModel.IsValidSerial3 = false;
                    prvViewModel.FormEnabled = true;
                    prvViewModel.ActivationButtonEnable = true;
                    prvViewModel.SerialNoThreeEnable = true;
                }));

                if (prvLogger != null)
                {
                    prvLogger.AddLog("Activation Exception", ex);
                }
            }
        }

        /// <summary>
        /// Standalone online path, run on a thread-pool thread. A synchronous client call fetches
        /// the code; on Success it becomes serial three and is checked by CheckSerial(null) on the
        /// same thread, which then handles the registry write and closing. Failures and exceptions
        /// set the view model fields directly.
        /// </summary>
        private void GetActivationCode(object state)
        {
            string code = string.Empty;
            // A new client is created for each activation attempt.
            MinolinActivationClient client = new MinolinActivationClient();
            try
            {
                // The dashes shown in serial two are removed before sending, as in the service
                // path.
                var result = client.GetActivationCode(prvViewModel.SerialNoTwo.Replace("-", ""), out code);

                if (result == Result.Success)
                {
                    prvViewModel.SerialNoThree = code;
                    prvViewModel.FormEnabled = false;
                    CheckSerial(null);
                }
                else
                {
                    prvViewModel.Message = Properties.Resources.ErrorGettingActivationCode;
                    prvViewModel.FormEnabled = true;
                    prvViewModel.ActivationButtonEnable = true;

                    if (prvLogger != null)
                    {
                        prvLogger.AddLog("Get Activation return unsuccess : " + result.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                prvViewModel.Message = Properties.Resources.ServerConnectionError;
                prvViewModel.FormEnabled = true;
                prvViewModel.ActivationButtonEnable = true;

                if (prvLogger != null)
                {
                    prvLogger.AddLog("Get Activation return error", ex);
                }
            }
        }

        /// <summary>
        /// Both imports marshal strings as ANSI. GetSNo2 writes serial two into the StringBuilder,
        /// whose capacity the caller chooses.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("SystemClient.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern uint GetSNo2([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]string code, System.Text.StringBuilder serial);

        /// <summary>
        /// Shares its name with the instance CheckSerial(object); the call with a string and a byte
        /// resolves to this native overload.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("SystemClient.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern uint CheckSerial([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPStr)]string code, byte length);

    }
}
