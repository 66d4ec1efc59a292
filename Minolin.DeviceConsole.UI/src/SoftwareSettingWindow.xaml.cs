/*
 * Lets the user view and edit service settings and a few local settings in a modal dialog. On load
 * the window creates a socket client, requests the current Setting asynchronously and shows a busy
 * indicator. The GetSetting completion fills the view model, which is the DataContext, from the
 * reply and from ApplicationSettings, then keeps the received Setting object. Saving stores the
 * local values at once, then copies the edited fields back onto that kept object and sends it. The
 * SetSetting and ResetSetting completions close the dialog with true on success. Transport errors
 * and unsuccessful service results are shown in a warning box.
 */
using System.ComponentModel;
using System.Windows;
using Minolin.DeviceConsole.ClientSocket;
using System;
using Minolin.Presentation.Controls;
using Minolin.DeviceConsole.Resource.Properties;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for SoftwareSettingWindow.xaml
    /// </summary>
    public partial class SoftwareSettingWindow : Window
    {

        #region Fields

        /// <summary>
        /// Created in the Loaded handler, so it is null until the window has loaded.
        /// </summary>
        private SoftwareSettingViewModel prvViewModel;

        /// <summary>
        /// Also created in Loaded, where its three completion events are subscribed; every request
        /// in this window goes through this one client.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Holds the object from the last successful GetSetting reply and stays null until then;
        /// while it is null, saving updates only the local settings.
        /// </summary>
        private Setting prvSetting;

        #endregion
        #region Constructor
        public SoftwareSettingWindow()
        {

            // The socket client and view model are not built here but in Loaded.
            this.InitializeComponent();

            this.Loaded += SoftwareSettingWindow_Loaded;

        }

        #endregion

        #region Method
        /// <summary>
        /// The completion handlers are attached before GetSettingAsync is called so that its reply
        /// is handled. The busy indicator stays up until that reply arrives, and the completion
        /// hides it. CardReaderType is the one view-model value taken from local settings before
        /// the reply. Server values are filled in later by the completion handler.
        /// </summary>
        private void SoftwareSettingWindow_Loaded(object sender, RoutedEventArgs e)
        {
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvViewModel = new SoftwareSettingViewModel();
            prvViewModel.PropertyChanged += prvViewModel_PropertyChanged;

            prvClientSocket.GetSettingCompleted += prvClientSocket_GetSettingCompleted;
            prvClientSocket.SetSettingCompleted += prvClientSocket_SetSettingCompleted;
            prvClientSocket.ResetSettingCompleted += prvClientSocket_ResetSettingCompleted;
            prvClientSocket.GetSettingAsync(App.Token, null);
            this.uxBusyIndicator.Show();

            prvViewModel.CardReaderType = ApplicationSettings.Instance.CardReaderType;
            DataContext = prvViewModel;
        }

        /// <summary>
        /// Warns when either schedule property becomes null, which this window treats as an invalid
        /// time entry. The value itself is left null; only a message is shown.
        /// </summary>
        void prvViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BackupScheduling")
            {
                if (prvViewModel.BackupScheduling == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                      Resource.Properties.Resources.Err_InvalidTime,
                      Resource.Properties.Resources.Error,
                      Presentation.Controls.MessageBoxFaButtons.OK,
                      Presentation.Controls.MessageBoxFaIcon.Warning);
                }
            }

            if (e.PropertyName == "TrafficDownloadScheduling")
            {
                if (prvViewModel.TrafficDownloadScheduling == null)
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
             Resource.Properties.Resources.Err_InvalidTime,
             Resource.Properties.Resources.Error,
             Presentation.Controls.MessageBoxFaButtons.OK,
             Presentation.Controls.MessageBoxFaIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Handles two kinds of failure. A non-null e.Error means the call itself failed and shows
        /// the connection message. A completed call whose Result is not Successfull shows the text
        /// from Helper.GetMessage. Only success sets DialogResult and closes the dialog. The busy
        /// indicator is hidden in every branch.
        /// </summary>
        private void prvClientSocket_ResetSettingCompleted(object sender, Minolin.DeviceConsole.ClientSocket.ClientSocketClass.ResetSettingCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successfull)
                {
                    this.DialogResult = true;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                          Helper.GetMessage(e.Result),
                          Resource.Properties.Resources.Error,
                          Presentation.Controls.MessageBoxFaButtons.OK,
                          Presentation.Controls.MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                  Resource.Properties.Resources.Err_ConnectinonError,
                  Resource.Properties.Resources.Error,
                  Presentation.Controls.MessageBoxFaButtons.OK,
                  Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Uses the same three-way pattern as the reset completion. On failure the dialog stays
        /// open, so the user can change values and save again.
        /// </summary>
        private void prvClientSocket_SetSettingCompleted(object sender, ClientSocketClass.SetettingCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successfull)
                {
                    this.DialogResult = true;

                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                      Helper.GetMessage(e.Result),
                      Resource.Properties.Resources.Error,
                      Presentation.Controls.MessageBoxFaButtons.OK,
                      Presentation.Controls.MessageBoxFaIcon.Warning);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                  Resource.Properties.Resources.Err_ConnectinonError,
                  Resource.Properties.Resources.Error,
                  Presentation.Controls.MessageBoxFaButtons.OK,
                  Presentation.Controls.MessageBoxFaIcon.Warning);
            }
            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Unlike the other completions, any failure here also closes the dialog with false,
        /// because there is no server data to edit.
        /// </summary>
        private void prvClientSocket_GetSettingCompleted(object sender, ClientSocketClass.GetSettingCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Successfull)
                {


                    // These two values are local-only, so they come from ApplicationSettings
                    // rather than from the reply.
                    prvViewModel.SamePersonnelCodeOverWrite = ApplicationSettings.Instance.SamePersonnelCodeOverWrite;
                    prvViewModel.MaxNumberDisplayTraffic = ApplicationSettings.Instance.MaxNumberDisplayTraffic;
                    prvViewModel.DefultPassword = e.Setting.DefaultPassword;
                    // A null value from the server becomes 0 in the view model.
                    prvViewModel.MaxWrongPassword = e.Setting.MaxWrongPasswordCount ?? 0;
                    prvViewModel.MaxTokenValidaty = e.Setting.TokenExpirationTimeout ?? 0;
                    prvViewModel.UserLockDuration = e.Setting.UserLockDuration ?? 0;
                    prvViewModel.ResetFailCountDuration = e.Setting.ResetFailCountDuration ?? 0;
                    prvViewModel.DeviceSearchResultOutPut = e.Setting.DeviceSearchResultOutPut ?? 0;
                    prvViewModel.PersonnelSearchResultOutPut = e.Setting.PersonnelSearchResultOutPut ?? 0;
                    prvViewModel.TrafficSearchResultOutPut = e.Setting.TrafficSearchResultOutPut ?? 0;
                    prvViewModel.PersonnelLockDuration = e.Setting.EmployeeLockDuration ?? 0;
                    prvViewModel.PersonnelMaxWrongPassword = e.Setting.EmployeeMaxWrongPasswordCount ?? 0;
                    prvViewModel.PersonnelResetFailCountDuration = e.Setting.EmployeeResetFailCountDuration ?? 0;
                    prvViewModel.ArchiveTrafficLogBeforeDaysAgo = e.Setting.ArchiveTrafficLogBeforeDaysAgo;
                    prvViewModel.IsActiveArchiveTrafficLog = e.Setting.IsActiveArchiveTrafficLog;
                    // The service log limit is either a count or a number of days. A nonzero value
                    // turns on its checkbox and fills its field. A zero or null value leaves the
                    // flag at its default. Example: MaxLogCount 500 and MaxLogDay 0 enable the
                    // count with 500 and leave the day limit off.
                    if ((e.Setting.MaxLogCount ?? 0) != 0)
                    {
                        prvViewModel.IsMaxServiceLogEnable = true;
                        prvViewModel.MaxServiceLog = e.Setting.MaxLogCount ?? 0;
                    }
                    if ((e.Setting.MaxLogDay ?? 0) != 0)
                    {
                        prvViewModel.IsServiceValidityDurationEnable = true;
                        prvViewModel.ServiceValidityDuration = e.Setting.MaxLogDay ?? 0;
                    }

                    // Save changes this same object and sends it back, so fields this window does
                    // not edit keep the values the server returned.
                    this.prvSetting = e.Setting;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this,
                        Helper.GetMessage(e.Result),
                        Resource.Properties.Resources.Error,
                        Presentation.Controls.MessageBoxFaButtons.OK,
                        Presentation.Controls.MessageBoxFaIcon.Warning);
                    // Setting DialogResult throws in WPF when the window was not opened with
                    // ShowDialog; the empty catch ignores that.
                    try
                    {
                        this.DialogResult = false;
                    }
                    catch { }
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                  Resource.Properties.Resources.Err_ConnectinonError,
                  Resource.Properties.Resources.Error,
                  Presentation.Controls.MessageBoxFaButtons.OK,
                  Presentation.Controls.MessageBoxFaIcon.Warning);
                try
                {
                    this.DialogResult = false;
                }
                catch { }
            }
            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// The busy indicator is hidden by the ResetSetting completion, which also closes the
        /// dialog on success.
        /// </summary>
        private void uxResetDefultButton_Click(object sender, RoutedEventArgs e)
        {
            this.prvClientSocket.ResetSettingAsync(App.Token, null);
            this.uxBusyIndicator.Show();
        }

        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // The local settings are written and persisted first. They stay saved even if the
            // server part below returns early or fails.
            ApplicationSettings.Instance.SamePersonnelCodeOverWrite = prvViewModel.SamePersonnelCodeOverWrite;
            ApplicationSettings.Instance.MaxNumberDisplayTraffic = prvViewModel.MaxNumberDisplayTraffic;
            ApplicationSettings.Instance.CardReaderType = prvViewModel.CardReaderType;
            ApplicationSettings.Instance.SaveData();

            if (prvSetting == null)
                return;
            prvSetting.DefaultPassword = prvViewModel.DefultPassword;

            // The view model keeps these values as int, so they are cast to the Setting field
            // types before being sent.
            prvSetting.MaxWrongPasswordCount = (byte)prvViewModel.MaxWrongPassword;
            prvSetting.TokenExpirationTimeout = prvViewModel.MaxTokenValidaty;
            prvSetting.UserLockDuration = prvViewModel.UserLockDuration;
            prvSetting.ResetFailCountDuration = prvViewModel.ResetFailCountDuration;
            prvSetting.DeviceSearchResultOutPut = prvViewModel.DeviceSearchResultOutPut;
            prvSetting.PersonnelSearchResultOutPut = prvViewModel.PersonnelSearchResultOutPut;
            prvSetting.TrafficSearchResultOutPut = prvViewModel.TrafficSearchResultOutPut;
            prvSetting.EmployeeMaxWrongPasswordCount = prvViewModel.PersonnelMaxWrongPassword;
            prvSetting.EmployeeResetFailCountDuration = prvViewModel.PersonnelResetFailCountDuration;
            prvSetting.EmployeeLockDuration = prvViewModel.PersonnelLockDuration;
            prvSetting.IsActiveArchiveTrafficLog = prvViewModel.IsActiveArchiveTrafficLog;
            prvSetting.ArchiveTrafficLogBeforeDaysAgo = prvViewModel.ArchiveTrafficLogBeforeDaysAgo;

            
            // The limit that is sent must fit its field: a ushort count (0 to 65535, so 70000 is
            // refused instead of being stored as 4464) or a byte of days (0 to 255, so 365 is
            // refused instead of being stored as 109).
            if (prvViewModel.IsMaxServiceLogEnable ? prvViewModel.MaxServiceLog > ushort.MaxValue
                : prvViewModel.IsServiceValidityDurationEnable && prvViewModel.ServiceValidityDuration > byte.MaxValue)
            {
                ExMessageBoxWpf.ShowMessageBox(this,
                  Resource.Properties.Resources.Err_InvalidData,
                  Resource.Properties.Resources.Error,
                  Presentation.Controls.MessageBoxFaButtons.OK,
                  Presentation.Controls.MessageBoxFaIcon.Warning);
                // Only the server update is abandoned. The local settings are already saved and
                // the dialog stays open.
                return;
            }
            // When the count is enabled it wins, even if the day option is also on, and the day
            // limit is sent as 0. Example: a count of 1000 sends MaxLogCount 1000 and MaxLogDay 0.
            // When neither option is enabled, both fields keep the values received from the
            // server.
            if (prvViewModel.IsMaxServiceLogEnable)
            {
                prvSetting.MaxLogCount = (ushort)prvViewModel.MaxServiceLog;
                prvSetting.MaxLogDay = 0;
            }
            else if (prvViewModel.IsServiceValidityDurationEnable)
            {
                prvSetting.MaxLogCount = 0;
                prvSetting.MaxLogDay = (byte)prvViewModel.ServiceValidityDuration;
            }

            // Success is handled by the SetSetting completion, which closes the dialog with true.
            this.prvClientSocket.SetSettingAsync(App.Token, prvSetting, null);
        }

        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Wrapped in try for the same reason as in the GetSetting completion.
                this.DialogResult = false;
            }
            catch { }
        }

        #endregion
    }

    /// <summary>
    /// Each property reads and writes a DataEntity value under a key equal to its own name. The
    /// window's PropertyChanged handler compares PropertyName against two of these strings.
    /// </summary>
    public class SoftwareSettingViewModel : Solmevel.DataEntity
    {
        public string DefultPassword { get { return GetValue<string>("DefultPassword"); } set { SetValue("DefultPassword", value); } }
        public int MaxWrongPassword { get { return GetValue<int>("MaxWrongPassword"); } set { SetValue("MaxWrongPassword", value); } }
        public int MaxTokenValidaty { get { return GetValue<int>("MaxTokenValidaty"); } set { SetValue("MaxTokenValidaty", value); } }
        public int UserLockDuration { get { return GetValue<int>("UserLockDuration"); } set { SetValue("UserLockDuration", value); } }
        public int ResetFailCountDuration { get { return GetValue<int>("ResetFailCountDuration"); } set { SetValue("ResetFailCountDuration", value); } }
        public bool IsMaxServiceLogEnable { get { return GetValue<bool>("IsMaxServiceLogEnable"); } set { SetValue("IsMaxServiceLogEnable", value); } }
        public int MaxServiceLog { get { return GetValue<int>("MaxServiceLog"); } set { SetValue("MaxServiceLog", value); } }
        public bool IsServiceValidityDurationEnable { get { return GetValue<bool>("IsServiceValidityDurationEnable"); } set { SetValue("IsServiceValidityDurationEnable", value); } }
        public int ServiceValidityDuration { get { return GetValue<int>("ServiceValidityDuration"); } set { SetValue("ServiceValidityDuration", value); } }
        /// <summary>
        /// Nullable so that an invalid or empty time can be represented; null triggers the warning
        /// in the window.
        /// </summary>
        public TimeSpan? BackupScheduling { get { return GetValue<TimeSpan?>("BackupScheduling"); } set { SetValue("BackupScheduling", value); } }
        public TimeSpan? TrafficDownloadScheduling { get { return GetValue<TimeSpan?>("TrafficDownloadScheduling"); } set { SetValue("TrafficDownloadScheduling", value); } }
        public int TrafficSearchResultOutPut { get { return GetValue<int>("TrafficSearchResultOutPut"); } set { SetValue("TrafficSearchResultOutPut", value); } }
        public int PersonnelSearchResultOutPut { get { return GetValue<int>("PersonnelSearchResultOutPut"); } set { SetValue("PersonnelSearchResultOutPut", value); } }
        public int DeviceSearchResultOutPut { get { return GetValue<int>("DeviceSearchResultOutPut"); } set { SetValue("DeviceSearchResultOutPut", value); } }
        /// <summary>
        /// Typed as byte, so it is assigned to EmployeeMaxWrongPasswordCount without a cast, unlike
        /// MaxWrongPassword.
        /// </summary>
        public byte PersonnelMaxWrongPassword { get { return GetValue<byte>("PersonnelMaxWrongPassword"); } set { SetValue("PersonnelMaxWrongPassword", value); } }
        public int PersonnelLockDuration { get { return GetValue<int>("PersonnelLockDuration"); } set { SetValue("PersonnelLockDuration", value); } }
        public int PersonnelResetFailCountDuration { get { return GetValue<int>("PersonnelResetFailCountDuration"); } set { SetValue("PersonnelResetFailCountDuration", value); } }
        public bool SamePersonnelCodeOverWrite { get { return GetValue<bool>("SamePersonnelCodeOverWrite"); } set { SetValue("SamePersonnelCodeOverWrite", value); } }
        public int MaxNumberDisplayTraffic { get { return GetValue<int>("MaxNumberDisplayTraffic"); } set { SetValue("MaxNumberDisplayTraffic", value); } }
        public bool IsActiveArchiveTrafficLog { get { return GetValue<bool>("IsActiveArchiveTrafficLog"); } set { SetValue("IsActiveArchiveTrafficLog", value); } }
        public int ArchiveTrafficLogBeforeDaysAgo { get { return GetValue<int>("ArchiveTrafficLogBeforeDaysAgo"); } set { SetValue("ArchiveTrafficLogBeforeDaysAgo", value); } }

        public CardReaderType CardReaderType { get { return GetValue<CardReaderType>("CardReaderType"); } set { SetValue("CardReaderType", value); } }
    }
}
