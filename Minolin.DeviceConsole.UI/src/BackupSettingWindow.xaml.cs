/*
 * Lets the user choose one backup-retention rule, either a maximum number of stored backup files
 * or a number of days to keep backups, and saves it to the service. The constructor creates the
 * socket client and view model and wires their events. The Loaded handler asks for the current
 * setting; the get-completed handler copies it into the view model and switches on one mode. The
 * save click writes the chosen mode back into that same Setting object and sends it, and the
 * set-completed handler closes the dialog on success. Saving relies on prvSetting already having
 * been filled by a successful load.
 */
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using System;
using System.ComponentModel;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for BackupSettingWindow.xaml
    /// </summary>
    public partial class BackupSettingWindow : Window
    {
        private ClientSocketClass prvClientSocket;
        private BackupSettingViewModel prvViewModel;
        /// <summary>
        /// The Setting returned by the service. Save edits and resends this same instance, so any
        /// fields this window does not touch go back with the values that were received.
        /// </summary>
        private Setting prvSetting;

        public BackupSettingWindow()
        {
            InitializeComponent();
            this.prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);

            this.prvViewModel = new BackupSettingViewModel();
            this.DataContext = this.prvViewModel;
            this.prvViewModel.PropertyChanged += this.prvViewModel_PropertyChanged;

            // Completion handlers are attached here, before Loaded sends the first request.
            this.prvClientSocket.GetSettingCompleted += this.prvClientSocket_GetSettingCompleted;
            this.prvClientSocket.SetSettingCompleted += prvClientSocket_SetSettingCompleted;
        }

        private void BackupSettingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.prvClientSocket.GetSettingAsync(App.Token, null);
            this.uxBusyIndicator.Show();
        }

        private void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only DailyTime is checked. A null value shows Err_InvalidTime, but the property
            // itself is left null.
            if (e.PropertyName == "DailyTime")
            {
                if (this.prvViewModel.DailyTime == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        Minolin.DeviceConsole.Resource.Properties.Resources.Err_InvalidTime,
                        Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
        }

        private void prvClientSocket_SetSettingCompleted(object sender, ClientSocketClass.SetettingCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            // A non-null Error means the call itself failed. Otherwise Result carries the
            // service's status.
            if (e.Error == null)
            {
                if (e.Result == Result.Ok)
                {
                    try
                    {
                        // Setting DialogResult closes a window shown with ShowDialog. WPF throws
                        // InvalidOperationException when the window was not shown as a dialog, and
                        // the empty catch swallows that.
                        this.DialogResult = true;
                    }
                    catch { }
                }
                else
                {
                    // A non-Ok status is turned into text by Helper.GetMessage, and the window
                    // stays open so the user can try again.
                    ExMessageBoxWpf.ShowMessageBox(this,
                        Helper.GetMessage(e.Result),
                        Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetSettingCompleted(object sender, ClientSocketClass.GetSettingCompletedEventArgs e)
        {
            // The indicator is hidden before the outcome is checked, so it clears on every path.
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Ok)
                {
                    this.prvSetting = e.Setting;

                    // Null counts become 0 in the view model.
                    this.prvViewModel.MaxStoredBackupFile = e.Setting.MaxBackupCount ?? 0;
                    this.prvViewModel.BackupValidityDuration = e.Setting.MaxBackupDay ?? 0;


                    // A MaxBackupDay of 0 or null selects count mode. For example, MaxBackupCount
                    // 10 with MaxBackupDay null turns on IsMaxStoredBackupFile showing 10.
                    // MaxBackupDay 30 turns on duration mode, even if MaxBackupCount is also set.
                    if ((e.Setting.MaxBackupDay ?? 0) == 0)
                    {
                        this.prvViewModel.IsMaxStoredBackupFile = true;
                    }
                    else
                    {
                        this.prvViewModel.IsBackupValidityDuration = true;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        Helper.GetMessage(e.Result),
                        Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                    // With no setting loaded there is nothing to edit, so the dialog closes with
                    // false.
                    try
                    {
                        this.DialogResult = false;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                    Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError,
                    Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                try
                {
                    this.DialogResult = false;
                }
                catch
                {
                }
            }
        }

        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The inactive field is written as 0. Because the load path reads MaxBackupDay 0 as
            // count mode, the chosen mode is selected again the next time the window opens. If
            // neither flag is set, prvSetting is sent unchanged.
            if (this.prvViewModel.IsMaxStoredBackupFile)
            {
                this.prvSetting.MaxBackupDay = 0;
                this.prvSetting.MaxBackupCount = this.prvViewModel.MaxStoredBackupFile;
            }
            else if (this.prvViewModel.IsBackupValidityDuration)
            {
                this.prvSetting.MaxBackupCount = 0;
                this.prvSetting.MaxBackupDay = this.prvViewModel.BackupValidityDuration;
            }

            this.prvClientSocket.SetSettingAsync(App.Token, this.prvSetting, null);
            // The indicator is hidden again in SetSettingCompleted.
            this.uxBusyIndicator.Show();
        }

        private void uxCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.DialogResult = false;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Each property is stored by name through the base class's GetValue/SetValue. The two Is flags
    /// select the retention mode, and the two ints hold its value.
    /// </summary>
    class BackupSettingViewModel : Solmevel.DataEntity
    {
        public bool IsMaxStoredBackupFile
        {
            get
            {
                return this.GetValue<bool>("IsMaxStoredBackupFile");
            }
            set
            {
                this.SetValue("IsMaxStoredBackupFile", value);
            }
        }

        public bool IsBackupValidityDuration
        {
            get
            {
                return this.GetValue<bool>("IsBackupValidityDuration");
            }
            set
            {
                this.SetValue("IsBackupValidityDuration", value);
            }
        }

        public int MaxStoredBackupFile
        {
            get
            {
                return this.GetValue<int>("MaxStoredBackupFile");
            }
            set
            {
                this.SetValue("MaxStoredBackupFile", value);
            }
        }
        public int BackupValidityDuration
        {
            get
            {
                return this.GetValue<int>("BackupValidityDuration");
            }
            set
            {
                this.SetValue("BackupValidityDuration", value);
            }
        }

        public bool IsDoAutomaticSchulid
        {
            get
            {
                return this.GetValue<bool>("IsDoAutomaticSchulid");
            }
            set
            {
                this.SetValue("IsDoAutomaticSchulid", value);
            }
        }
        /// <summary>
        /// Nullable so the window can treat an empty time as invalid input.
        /// </summary>
        public TimeSpan? DailyTime
        {
            get
            {
                return this.GetValue<TimeSpan?>("DailyTime");
            }
            set
            {
                this.SetValue("DailyTime", value);
            }
        }
    }
}
