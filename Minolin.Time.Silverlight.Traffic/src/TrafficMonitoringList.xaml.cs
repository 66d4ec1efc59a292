/*
 * Shows live traffic pushed by the log-in service in a grid that keeps the newest entry on top.
 * The start button switches between registering and unregistering, using the button's Tag as the
 * registered flag. Registering sends the chosen organization and an optional zone. A successful
 * register starts a timer that sends a check-in every five minutes, and both unregistering and
 * closing stop it. Closing also detaches the unregister handler before the last unregister call,
 * so that reply no longer touches the control.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.Controls;
using System.Threading;
using LogInServiceReference = Minolin.Time.Silverlight.General.LogInServiceReference;
using TextResources = Minolin.Time.TextResource.Resources;

namespace Minolin.Time.Silverlight.Traffic
{
    public partial class TrafficMonitoringList: MinolinUserControl
    {
        /// <summary>
        /// One client carries the register and unregister calls, the periodic check-in and the
        /// pushed traffic events.
        /// </summary>
        private LogInServiceReference.LogInServiceClient prvLogInClient = new LogInServiceReference.LogInServiceClient();
        private ObservableCollection<LogInServiceReference.TrafficCallbackData> prvTrafficCallBackGridSource = new ObservableCollection<LogInServiceReference.TrafficCallbackData>();
        private TrafficMonitorExtend prvTrafficMonitorExtend = new TrafficMonitorExtend();
        /// <summary>
        /// The timer is created stopped, and only a successful register starts it.
        /// </summary>
        private Timer prvTimer;
        public TrafficMonitoringList()
        {
            InitializeComponent();
            this.prvLogInClient.RegisterCompleted += new EventHandler<LogInServiceReference.RegisterCompletedEventArgs>(prvLogInClient_RegisterCompleted);
            this.prvLogInClient.UnregisterCompleted += new EventHandler<LogInServiceReference.UnregisterCompletedEventArgs>(prvLogInClient_UnregisterCompleted);
            this.prvLogInClient.OnTrafficReceived += new EventHandler<LogInServiceReference.OnTrafficReceivedEventArgs>(prvLogInClient_OnTrafficReceived);
            this.DataContext = this.prvTrafficMonitorExtend;
            this.uxTrafficDataGrid.ItemsSource = this.prvTrafficCallBackGridSource;
            this.prvTimer = new Timer(this.Timer_Callback);
            
       
        }

        /// <summary>
        /// This runs on a thread-pool thread rather than the UI thread, and it only starts the
        /// check-in call without touching any control.
        /// </summary>
        void Timer_Callback(object state)
        {
            this.prvLogInClient.UpdateLastCheckInAsync(GlobalData.CurrentUser.UserID);
        }
        void prvLogInClient_UnregisterCompleted(object sender, LogInServiceReference.UnregisterCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Unregister passes null as its user state, so Tag becomes null and the next click
                // registers again.
                this.uxStartButton.Tag = e.UserState;
                this.uxStartButton.Content = TextResources.Start;
                this.prvTrafficMonitorExtend.IsEnable = true;
            }
            else
            {
                // The error message and up to two inner exception messages are shown, one box
                // each, before the generic connection message.
                SolmevelMessageBox.Show(e.Error.Message);
                if (e.Error.InnerException != null)
                {
                    SolmevelMessageBox.Show(e.Error.InnerException.Message);
                    if (e.Error.InnerException.InnerException != null)
                    {
                        SolmevelMessageBox.Show(e.Error.InnerException.InnerException.Message);
                    }
                }
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        void prvLogInClient_RegisterCompleted(object sender, LogInServiceReference.RegisterCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result)
                {
                    // The first check-in comes after 60 seconds, then one every 300 seconds.
                    this.prvTimer.Change(60000, 300000);
                    this.uxStartButton.Tag = e.UserState;
                    this.uxStartButton.Content = TextResources.End;
                    this.prvTrafficMonitorExtend.IsEnable = false;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResources.UserMonitorTrafficRegisterFailed);
                }

            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }
        void prvLogInClient_OnTrafficReceived(object sender, LogInServiceReference.OnTrafficReceivedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.traffic != null)
                {
                    // This keeps the grid at MaxLogCount rows. With a limit of 100 and 100 rows,
                    // the oldest row at index 99 is removed before the new one goes in at index 0.
                    if (this.prvTrafficCallBackGridSource.Count == this.prvTrafficMonitorExtend.MaxLogCount)
                    {
                        this.prvTrafficCallBackGridSource.RemoveAt(this.prvTrafficMonitorExtend.MaxLogCount - 1);
                    }
                    // When the first name is null, all three name fields are set to the
                    // unknown-user text.
                    if (e.traffic.FirstName == null)
                    {
                        e.traffic.FirstName = TextResources.UnknownUser;
                        e.traffic.LastName = TextResources.UnknownUser;
                        e.traffic.UserFullName = TextResources.UnknownUser;
                    }
                    this.prvTrafficCallBackGridSource.Insert(0, e.traffic);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResources.ServerConnentionError);
            }
        }

        private void uxClearButton_Click(object sender, RoutedEventArgs e)
        {
            this.prvTrafficCallBackGridSource.Clear();
        }

        private void uxStartButton_Click(object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show(TextResources.Updating);
            // A null Tag means not registered. The zone is optional and is sent as null when none
            // is chosen, but an organization must be selected.
            if (this.uxStartButton.Tag == null)
                this.prvLogInClient.RegisterAsync(GlobalData.CurrentUser.UserID, this.prvTrafficMonitorExtend.SelectedZone == null ? (int?)null : this.prvTrafficMonitorExtend.SelectedZone.ZoneID, this.prvTrafficMonitorExtend.SelectedOrganization.OrganizationID, true);
            else
            {
                // The timer is stopped before the unregister call so no check-in is sent while
                // unregistering; -1 disables both the due time and the period.
                this.prvTimer.Change(-1, -1);
                this.prvLogInClient.UnregisterAsync(GlobalData.CurrentUser.UserID, null);
            }
        }

        public override void OnClosing()
        {
            this.prvTimer.Change(-1, -1);
            // Removing a new delegate for the same method and target detaches the handler added in
            // the constructor, so the final unregister reply does not update the closed control.
            this.prvLogInClient.UnregisterCompleted -= new EventHandler<LogInServiceReference.UnregisterCompletedEventArgs>(prvLogInClient_UnregisterCompleted);
            this.prvLogInClient.UnregisterAsync(GlobalData.CurrentUser.UserID);
        }
    }
}
