/*
 * Drives a single install or uninstall run of the bundle from one window. Detection reports
 * whether the watched package is absent or present, and that choice sets Install or Uninstall mode
 * and the button label. A button click sets Start and asks the engine to plan; a successful plan
 * triggers apply, and the execute callbacks update the status text, progress bar and button until
 * the run completes or fails. Every engine callback shown here is marshalled onto the UI
 * dispatcher and shares the Setup flags in prvState, which also decide whether the window may
 * close. Cancellation goes through prvCancel and reaches the engine only by way of the progress
 * callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BootstrapperUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the mode (Install or Uninstall), whether a run has started, and whether it
        /// completed or failed. Click handlers, OnClosing and the dispatcher-invoked callbacks read
        /// and write it on the UI thread.
        /// </summary>
        private Setup prvState;
        /// <summary>
        /// Set only by CancelInstall while Start is set, and read by BSExecuteProgress on each
        /// progress callback.
        /// </summary>
        private bool prvCancel;


        /// <summary>
        /// Source of the engine events subscribed below and of the Engine used to plan and apply.
        /// </summary>
        public CBSApplication Bootstrapper { get; private set; }

        //constructors
        public MainWindow()
        {
            InitializeComponent();
            // The flags start at None, so neither Install nor Uninstall is set until detection
            // reports the package.
            prvState = new Setup();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Closing is blocked only while a run has started and has not completed, unless an
            // error was flagged. Setting e.Cancel vetoes the close.
            if (!(prvState[SetupState.Start] && !prvState[SetupState.Complete]) || prvState[SetupState.Error])
            { base.OnClosing(e); }
            else
            { e.Cancel = true; }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            CBSApplication.BSADispatcher.InvokeShutdown();
        }
        public MainWindow(CBSApplication bootstrapper)
            : this()
        {
            this.Bootstrapper = bootstrapper;

            // The handlers are attached here, before Run calls Detect, so the first
            // DetectPackageComplete already reaches BSDetectPackageComplete.
            this.Bootstrapper.PlanComplete += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PlanCompleteEventArgs>(BSPlanComplete);
            this.Bootstrapper.ExecuteProgress += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecuteProgressEventArgs>(BSExecuteProgress);
            this.Bootstrapper.ExecuteComplete += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecuteCompleteEventArgs>(BSExecuteComplete);
            this.Bootstrapper.ExecuteBegin += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecuteBeginEventArgs>(BSExecuteBegin);
            this.Bootstrapper.DetectPackageComplete += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.DetectPackageCompleteEventArgs>(BSDetectPackageComplete);
            this.Bootstrapper.ExecutePackageBegin += new EventHandler<Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecutePackageBeginEventArgs>(Bootstrapper_ExecutePackageBegin);
        }

        void Bootstrapper_ExecutePackageBegin(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecutePackageBeginEventArgs e)
        {
            // Invoke runs the lambda on the UI thread and blocks the calling thread until it
            // finishes, so controls are only touched on their own thread.
            CBSApplication.BSADispatcher.Invoke(new Action(() =>
                {
                    // The mode bit and Start must both be set. For example, flags holding only
                    // Install (0x01) fail the Install|Start (0x05) test, so no text is shown
                    // before the user has clicked.
                    if (prvState[SetupState.Install | SetupState.Start])
                        stateTB.Text = string.Format("Installing {0} ...", e.PackageId);
                    else if (prvState[SetupState.Uninstall | SetupState.Start])
                        stateTB.Text = string.Format("Uninstalling {0} ...", e.PackageId);
                }));
        }

        void BSDetectPackageComplete(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.DetectPackageCompleteEventArgs e)
        {
            CBSApplication.BSADispatcher.Invoke(new Action(() =>
                {
                    // Only the package with this id decides the mode, and detection results for
                    // other packages are ignored. A state other than Absent or Present leaves both
                    // modes unset, and then a click on the button does nothing.
                    if (e.PackageId == "MinolinDeviceConsole")
                    {
                        if (e.State == Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Absent)
                        {
                            Installbtn.Content = "Install";
                            Installbtn.Width = 95;
                            prvState[SetupState.Install] = true;
                        }
                        else if (e.State == Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PackageState.Present)
                        {
                            Installbtn.Content = "Uninstall";
                            Installbtn.Width = 105;
                            prvState[SetupState.Uninstall] = true;
                        }
                    }
                }));

        }
        void BSExecuteBegin(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecuteBeginEventArgs e)
        {
            CBSApplication.BSADispatcher.Invoke(new Action(() =>
                {
                    // The button stays disabled for the whole execute phase, and BSExecuteComplete
                    // enables it again.
                    if (prvState[SetupState.Install | SetupState.Start])
                    {
                        stateTB.Text = "Installing...";
                        Installbtn.IsEnabled = false;
                    }
                    else if (prvState[SetupState.Uninstall | SetupState.Start])
                    {
                        stateTB.Text = "Uninstalling...";
                        Installbtn.IsEnabled = false;
                    }
                }));
        }

        void BSExecuteComplete(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecuteCompleteEventArgs e)
        {
            CBSApplication.BSADispatcher.Invoke(new Action(() =>
                {
                    // The UI is reset first whatever the outcome. The status then follows the
                    // HRESULT convention: zero or positive means success, negative means failure.
                    stateTB.Text = "";
                    InstallProgress.Visibility = System.Windows.Visibility.Collapsed;
                    Installbtn.IsEnabled = true;
                    if (e.Status >= 0)
                    {
                        // On success in either mode, Complete is set. That lets OnClosing allow
                        // the close, and it turns the next button click into an exit.
                        if (prvState[SetupState.Install | SetupState.Start])
                        {
                            this.prvState[SetupState.Complete] = true;
                            Installbtn.Content = "Complete";
                            Installbtn.Width = 105;
                            Installbtn.IsEnabled = true;
                        }
                        else if (prvState[SetupState.Uninstall | SetupState.Start])
                        {
                            this.prvState[SetupState.Complete] = true;
                            Installbtn.Content = "Complete";
                            Installbtn.Width = 105;
                            Installbtn.IsEnabled = true;
                        }
                    }
                    else
                    {
                        // On failure, clearing Start and setting Error both let the window close,
                        // and with Start clear a Cancel click exits. Hiding the button prevents a
                        // second run from being started.
                        this.prvState[SetupState.Start] = false;
                        this.prvState[SetupState.Error] = true;
                        Installbtn.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }));
        }

        void BSExecuteProgress(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ExecuteProgressEventArgs e)
        {
            CBSApplication.BSADispatcher.Invoke(new Action(() =>
                {
                    // Because Invoke is synchronous, e.Result is set before this handler returns
                    // to the engine, which then reads Cancel as a request to stop execution.
                    InstallProgress.Value = e.ProgressPercentage;
                    if (prvCancel)
                        e.Result = Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel;
                }));
        }

        void BSPlanComplete(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.PlanCompleteEventArgs e)
        {
            CBSApplication.BSADispatcher.Invoke(new Action(() =>
                {
                    // Apply starts only after a successful plan. On a failed plan nothing further
                    // happens here.
                    if (e.Status >= 0)
                    {
                        // IntPtr.Zero passes no parent window handle to Apply.
                        this.Bootstrapper.Engine.Apply(IntPtr.Zero);
                    }
                }));
        }


        void CancelInstall(object sender, RoutedEventArgs e)
        {
            if (prvState[SetupState.Start])
            {
                // During a run, Cancel asks the engine to stop at the next progress callback. When
                // idle, it exits.
                prvCancel = true;
            }
            else
            {
                //close
                CBSApplication.BSADispatcher.InvokeShutdown();
            }
        }
        void Install(object sender, RoutedEventArgs e)
        {
            // After a completed run the same button reads Complete, and clicking it simply ends
            // the dispatcher loop.
            if (prvState[SetupState.Complete])
            {
                CBSApplication.BSADispatcher.InvokeShutdown();
                return;
            }
            // Install is tested before Uninstall, so if both flags were set the Install path would
            // be taken.
            if (prvState[SetupState.Install])
            {
                //Install
                prvState[SetupState.Start] = true;
                stateTB.Text = "Waiting to Install...";
                InstallProgress.Visibility = System.Windows.Visibility.Visible;
                // Disabling the button before Plan keeps further clicks from planning again. The
                // run then continues in BSPlanComplete, and the button comes back in
                // BSExecuteComplete.
                if (Installbtn.IsEnabled)
                {
                    Installbtn.IsEnabled = false;
                    Bootstrapper.Engine.Plan(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Install);
                }
            }
            else if (prvState[SetupState.Uninstall])
            {
                //Uninstall
                prvState[SetupState.Start] = true;
                stateTB.Text = "Waiting to Uninstall...";
                InstallProgress.Visibility = System.Windows.Visibility.Visible;
                if (Installbtn.IsEnabled)
                {
                    Installbtn.IsEnabled = false;
                    Bootstrapper.Engine.Plan(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Uninstall);
                }

            }
        }


    }
}
