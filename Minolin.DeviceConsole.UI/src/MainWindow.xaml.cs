/*
 * Hosts the console's main window: it shows the signed-in operator and the client, database and
 * service versions, opens management screens as tabs, and imports fingerprint files. On load it
 * creates the service client, subscribes its completion events, asks for the two versions and
 * reopens the tabs saved in UserSetting one after another. A five-second DispatcherTimer then
 * polls the service for clock conflicts and drives the warning banner. Every service call is
 * asynchronous, and its result comes back through the matching Completed handler, which writes
 * into the shared view model. On closing, the open tabs and the focused tab are saved back to
 * UserSetting before logout.
 */
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using Res = Minolin.DeviceConsole.Resource.Properties.Resources;
using Minolin.Presentation.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Text;
using System.Threading;
using System.ServiceModel.Channels;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.ComponentModel;
using Solmevel.Presentation.HelpManagement;

namespace Minolin.DeviceConsole.UI
{
    #region Main Window
    public partial class MainWindow : Window
    {
        /// <summary>
        /// View model bound as the window's DataContext; most properties go through the base
        /// class's GetValue/SetValue store under a key equal to the property name.
        /// </summary>
        public class MainWindowDataModel : Solmevel.DataEntity
        {
            public string Name
            {
                // Reads the value stored under "Name"; the Loaded handler fills it with the
                // localized label, a space and the operator's first name.
                get { return GetValue<string>("Name"); }
                set { SetValue<string>("Name", value); }
            }

            public string Family
            {
                get { return GetValue<string>("Family"); }
                set { SetValue<string>("Family", value); }
            }

            public string UserName
            {
                get { return GetValue<string>("UserName"); }
                set { SetValue<string>("UserName", value); }
            }

            public string Version
            {
                // Computed on every read from the entry assembly's version, with no setter, so the
                // client version can't be overwritten from the view model.
                get { return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(); }
            }

            public string DatabaseVersion
            {
                // Filled by the GetDatabaseVersion completion handler from the string the service
                // returns.
                get { return GetValue<string>("DatabaseVersion"); }
                set { SetValue<string>("DatabaseVersion", value); }
            }

            public string ServerVersion
            {
                // Filled by the GetServiceVersion completion handler.
                get { return GetValue<string>("ServerVersion"); }
                set { SetValue<string>("ServerVersion", value); }
            }

            /// <summary>
            /// Number of fingerprint profiles in the file being imported; set on the worker thread
            /// before any employee is sent. Unlike the other properties it is a plain
            /// auto-property, not kept in the GetValue/SetValue store.
            /// </summary>
            public int TotalCount { get; set; }

            /// <summary>
            /// Count of AddEmployee completions seen so far in the current import; reset to 0
            /// before the batch starts and raised once per completion, success or not.
            /// </summary>
            public int Count { get; set; }

            public bool IsCloseAllTabsButtonEnable
            {
                // Bound to the close-all-tabs button; set true whenever a tab is added and false
                // when all tabs are closed, when a restore step matches no tab, and during
                // closing.
                get { return GetValue<bool>("IsCloseAllTabsButtonEnable"); }
                set { SetValue<bool>("IsCloseAllTabsButtonEnable", value); }
            }

            public DateTime ServerDateTime
            {
                // Last server time reported by the clock-conflict check; it is also the time shown
                // in the warning text for a UI-versus-service clock gap.
                get { return GetValue<DateTime>("ServerDateTime"); }
                set { SetValue<DateTime>("ServerDateTime", value); }
            }

            public string WarningText
            {
                // Message shown in the warning banner; only written when the banner is made
                // visible.
                get { return GetValue<string>("WarningText"); }
                set { SetValue<string>("WarningText", value); }
            }

            public Visibility WarningVisibility
            {
                // Starts Collapsed in the constructor; the clock-conflict handler and the banner's
                // hide handler switch it.
                get { return GetValue<Visibility>("WarningVisibility"); }
                set { SetValue<Visibility>("WarningVisibility", value); }
            }

            public ObservableCollection<string> UserFullNames
            {
                // Names of active operators, each formatted as first name, space, last name; set
                // to null when the service returns no user list.
                get { return GetValue<ObservableCollection<string>>("UserFullNames"); }
                set { SetValue<ObservableCollection<string>>("UserFullNames", value); }
            }
        }

        #region ====[ Fields ]======================================================================
        //---
        private ClientSocketClass prvClientSocketClass;
        /// <summary>
        /// Single view model instance, created in the constructor and assigned to DataContext at
        /// the end of MainWindow_Loaded.
        /// </summary>
        private MainWindowDataModel prvViewModel;
        /// <summary>
        /// Only the most recently opened online-traffic window is kept here; OnClosed closes it if
        /// it is still active.
        /// </summary>
        private OnlineTraffic prvOnlineTraffic;
        /// <summary>
        /// Created in the constructor but only started at the end of MainWindow_Loaded, after
        /// prvClientSocketClass exists, so Tick never runs against an unset client.
        /// </summary>
        private DispatcherTimer prvDispatcherTimer;
        /// <summary>
        /// Set true once the user dismisses the warning banner; from then on the clock-conflict
        /// handler always takes its collapse branch, for the rest of the window's life.
        /// </summary>
        bool ConflictTimeIsOk;

        #endregion
        #region ====[ Constructors ]================================================================
        //---
        public MainWindow()
        {
            // InitializeComponent must run first so uxTabManager exists before the tab count is
            // read below.
            InitializeComponent();
            prvViewModel = new MainWindowDataModel();
            prvViewModel.WarningVisibility = Visibility.Collapsed;
            prvDispatcherTimer = new DispatcherTimer();
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
            HelpDestination.MissingAcrobatMessage = Res.PleaseInstallAdobeAcrobatReader;
            // On screens whose virtual height is below 800 pixels the window shrinks to 900 by
            // 700; MainWindow_Loaded repeats the same check.
            if (SystemParameters.VirtualScreenHeight < 800)
            {
                this.Height = 700;
                this.Width = 900;
            }
            // Sets the close-all button from whatever tabs already exist at construction time; the
            // saved tabs are only reopened later in MainWindow_Loaded.
            if (uxTabManager.GetTabHeaderString().Count() > 0)
            {
                prvViewModel.IsCloseAllTabsButtonEnable = true;
            }
            else
            {
                prvViewModel.IsCloseAllTabsButtonEnable = false;
            }
        }
        #endregion

        #region ====[ Methods ]======================================================================
        //--

        protected override void OnClosed(EventArgs e)
        {
            // The timer is stopped first so no further clock-conflict request is sent after the
            // window is gone.
            prvDispatcherTimer.Stop();
            // The null-conditional with a false default covers the case where no online-traffic
            // window was ever opened.
            if (prvOnlineTraffic?.IsActive ?? false)
            {
                prvOnlineTraffic.Close();
            }
            base.OnClosed(e);
        }
        /// <summary>
        /// Runs once when the window is loaded: it wires the service client, fills the operator
        /// labels, requests versions, restores saved tabs and starts the polling timer.
        /// </summary>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The client is built here rather than in the constructor, from the configured service
            // address and the application's binding options; every later service call goes through
            // this instance.
            prvClientSocketClass = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            // Each completion event is subscribed before any request is made, so no reply arrives
            // without its handler.
            prvClientSocketClass.RestartServiceCompleted += new EventHandler<ClientSocketClass.RestartServiceCompletedEventArgs>(prvClientSocketClass_RestartServiceCompleted);
            prvClientSocketClass.AddEmployeeCompleted += PrvClientSocketClass_AddEmployeeCompleted;
            prvClientSocketClass.LogoutCompleted += new EventHandler<ClientSocketClass.LogoutCompletedEventArgs>(prvClientSocketClass_LogoutCompleted);
            prvClientSocketClass.GetDatabaseVersionCompleted += PrvClientSocketClass_GetDatabaseVersionCompleted;
            prvClientSocketClass.GetServiceVersionCompleted += new EventHandler<ClientSocketClass.GetServiceVersionCompletedEventArgs>(prvClientSocketClass_GetServiceVersionCompleted);
            prvClientSocketClass.CheckDateTimeConflictCompleted += new EventHandler<ClientSocketClass.CheckDateTimeConflictCompletedEventArgs>(PrvClientSocketClass_CheckDateTimeConflictCompleted);
            prvClientSocketClass.GetActiveUsersCompleted += new EventHandler<ClientSocketClass.GetActiveUsersCompletedEventArgs>(PrvClientSocketClass_GetActiveUsersCompleted);
            prvClientSocketClass.ChangeEmployeeCodeCompleted += PrvClientSocketClass_ChangeEmployeeCodeCompleted;

            // Each label is the localized caption followed by a space and the current operator's
            // value.
            prvViewModel.Name = Res.FirstName_ + " " + App.CurrentOperator.FirstName;
            prvViewModel.Family = Res.LastName_ + " " + App.CurrentOperator.LastName;
            prvViewModel.UserName = Res.UserName_ + " " + App.CurrentOperator.UserName;
            if (SystemParameters.VirtualScreenHeight < 800)
            {
                this.Height = 700;
                this.Width = 900;
            }
            // Both version requests are fired without waiting; their results fill DatabaseVersion
            // and ServerVersion when the completion events arrive.
            prvClientSocketClass.GetDatabaseVersionAsync(App.Token);
            prvClientSocketClass.GetServiceVersionAsync(App.Token);

            try
            {
                // Loads OpenTabs and FocusTab saved by OnClosing on the previous run.
                UserSetting.Instance.LoadData();
                // next and load call each other, so next is declared as null first to let load's
                // handlers capture it before it is assigned.
                Action<Tabs> next = null;
                // Header of the tab that should get focus; load sets it when the tab it adds is
                // the saved FocusTab, and next applies and clears it right after that load.
                string focusTabName = null;
                // Adds the single tab matching the flag s; for every tab but the last it hooks the
                // new control's Loaded event to call next with the following tab, so tabs are
                // created one at a time, each after the previous control has loaded.
                Action<Tabs> load = (s) =>
                 {
                     // The if-else chain tests flags in a fixed order and runs only the first
                     // branch whose flag is set in s; next passes one flag at a time.
                     if ((s & Tabs.GroupManagement) == Tabs.GroupManagement)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var mgUserControl = new GroupList();
                         uxTabManager.AddTab(Res.GroupManagement, mgUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.GroupManagement)
                         {
                             focusTabName = Res.GroupManagement;
                         }
                         // The handler removes itself before continuing, so reloading the same
                         // control later (for example when switching tabs) does not restart the
                         // chain.
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                          {
                              mgUserControl.Loaded -= h;
                              // Passes the next tab in the fixed order; next then skips forward to
                              // the next tab actually saved as open.
                              next(Tabs.AccessTemplate);
                          };
                         mgUserControl.Loaded += h;
                     }
                     else
                       if ((s & Tabs.AccessTemplate) == Tabs.AccessTemplate)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var accessUserControl = new AccessTemplateList();
                         uxTabManager.AddTab(Res.AccessTemplate, accessUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.AccessTemplate)
                         {
                             focusTabName = Res.AccessTemplate;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                          {
                              accessUserControl.Loaded -= h;
                              next(Tabs.DeviceManagement);
                          };
                         accessUserControl.Loaded += h;
                     }
                     else if ((s & Tabs.DeviceManagement) == Tabs.DeviceManagement)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var dvUserControl = new DeviceList();
                         uxTabManager.AddTab(Res.DeviceManagement, dvUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.DeviceManagement)
                         {
                             focusTabName = Res.DeviceManagement;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                          {
                              dvUserControl.Loaded -= h;
                              next(Tabs.PersonnelManagement);
                          };
                         dvUserControl.Loaded += h;
                     }
                     else if ((s & Tabs.PersonnelManagement) == Tabs.PersonnelManagement)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         };
                         var prUserControl = new PersonnelList();
                         uxTabManager.AddTab(Res.PersonnelManagement, prUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.PersonnelManagement)
                         {
                             focusTabName = Res.PersonnelManagement;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                         {
                             prUserControl.Loaded -= h;
                             next(Tabs.OperatorManagement);
                         };
                         prUserControl.Loaded += h;
                     }
                     else if ((s & Tabs.OperatorManagement) == Tabs.OperatorManagement)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var opUserControl = new OperatorList();
                         uxTabManager.AddTab(Res.OperatorManagement, opUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.OperatorManagement)
                         {
                             focusTabName = Res.OperatorManagement;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                        {
                            opUserControl.Loaded -= h;
                            next(Tabs.ApplicationConnection);
                        };
                         opUserControl.Loaded += h;
                     }
                     else if ((s & Tabs.ApplicationConnection) == Tabs.ApplicationConnection)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var AppConUserControl = new ApplictionConnectionList();
                         uxTabManager.AddTab(Res.ApplicationConnection, AppConUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.ApplicationConnection)
                         {
                             focusTabName = Res.ApplicationConnection;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                           {
                               AppConUserControl.Loaded -= h;
                               next(Tabs.BackupManagement);
                           };
                         AppConUserControl.Loaded += h;
                     }
                     else if ((s & Tabs.BackupManagement) == Tabs.BackupManagement)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var backupMangeUserControl = new BackupManagementList();
                         uxTabManager.AddTab(Res.BackupManagement, backupMangeUserControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.BackupManagement)
                         {
                             focusTabName = Res.BackupManagement;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                        {
                            backupMangeUserControl.Loaded -= h;
                            next(Tabs.OperatorActivitiesView);
                        };
                         backupMangeUserControl.Loaded += h;
                     }
                     else if ((s & Tabs.OperatorActivitiesView) == Tabs.OperatorActivitiesView)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var OperatorActivateControl = new OperatorActivitesManagementList();
                         uxTabManager.AddTab(Res.OperatorActivitiesView, OperatorActivateControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.OperatorActivitiesView)
                         {
                             focusTabName = Res.OperatorActivitiesView;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                          {
                              OperatorActivateControl.Loaded -= h;
                              next(Tabs.TrafficsView);
                          };
                         OperatorActivateControl.Loaded += h;
                     }
                     else if ((s & Tabs.TrafficsView) == Tabs.TrafficsView)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var trafficControl = new TrafficList();
                         uxTabManager.AddTab(Res.TrafficsView, trafficControl, true);
                         if (UserSetting.Instance.FocusTab == Tabs.TrafficsView)
                         {
                             focusTabName = Res.TrafficsView;
                         }
                         RoutedEventHandler h = null;
                         h = (t, n) =>
                          {
                              trafficControl.Loaded -= h;
                              next(Tabs.TemplateManagment);
                          };
                         trafficControl.Loaded += h;
                     }
                     else if ((s & Tabs.TemplateManagment) == Tabs.TemplateManagment)
                     {
                         if (prvViewModel.IsCloseAllTabsButtonEnable == false)
                         {
                             prvViewModel.IsCloseAllTabsButtonEnable = true;
                         }
                         var templateManagment = new TemplateManagment();
                         // This tab's header is the TransferOfTraffic string, not a
                         // TemplateManagment one; OnClosing maps that header back to the
                         // TemplateManagment flag, and the two must stay in step.
                         uxTabManager.AddTab(Res.TransferOfTraffic, templateManagment, true);
                         if (UserSetting.Instance.FocusTab == Tabs.TemplateManagment)
                         {
                             focusTabName = Res.TransferOfTraffic;
                         }
                     }
                     else
                     {
                         // Reached when s matches none of the tested flags.
                         prvViewModel.IsCloseAllTabsButtonEnable = false;
                     }
                 };

                // Starting at d, the loop doubles i up to 512 and loads the first value also set
                // in OpenTabs. For example, with d = 4 and OpenTabs holding 8 and 32, it checks 4,
                // loads 8 and returns; 32 is only reached when the 8 control's Loaded handler
                // calls next again. This relies on the chain order matching increasing flag
                // values.
                next = (d) =>
                {
                    for (int i = (int)d; i <= 512; i = i << 1)
                    {
                        if (((int)UserSetting.Instance.OpenTabs & i) == i)
                        {
                            load((Tabs)i);
                            // Focus is set right after the matching tab is added; clearing the
                            // name stops later steps from refocusing it.
                            if (string.IsNullOrEmpty(focusTabName) == false)
                            {
                                uxTabManager.SetFocusTab(focusTabName);
                                focusTabName = null;
                            }
                            // Returns after one load so the chain continues only from the loaded
                            // control's Loaded event, never in this loop.
                            return;
                        }
                    }
                };
                // Starts the chain at the first tab in the order. Only exceptions from LoadData
                // and this first synchronous step are caught here; later steps run from Loaded
                // handlers outside this try.
                next(Tabs.GroupManagement);
            }
            catch { }

            prvDispatcherTimer.Tick += PrvDispatcherTimer_Tick;
            // Polls every five seconds; each tick sends one clock-conflict request.
            prvDispatcherTimer.Interval = new TimeSpan(0, 0, 5);
            prvDispatcherTimer.Start();
            // Assigned last, so bindings pick up the labels and the close-all flag set above in
            // one pass.
            DataContext = prvViewModel;
        }

        /// <summary>
        /// Reports the outcome of a ChangeEmployeeCode request in a message box: success text, or
        /// the message Helper.GetMessage gives for the result code; a transport error (e.Error set)
        /// shows nothing.
        /// </summary>
        private void PrvClientSocketClass_ChangeEmployeeCodeCompleted(object sender, ClientSocketClass.ChangeEmployeeCodeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Res.Err_Succeed, Res.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
        }

        /// <summary>
        /// Fills the active-operator list requested each time the combo box drop-down opens.
        /// </summary>
        private void PrvClientSocketClass_GetActiveUsersCompleted(object sender, ClientSocketClass.GetActiveUsersCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // Maps each user to "FirstName LastName"; when Users is null the
                    // null-conditional yields null and the list is cleared to null.
                    prvViewModel.UserFullNames = e.Users?.Select(n => n.FirstName + " " + n.LastName).ToObservableCollection();
                }
            }
            else
            {
                // On a transport error, the busy indicator is hidden under the key
                // "AddEmployeeCompleted" with the connection-error text.
                uxBusyIndicator.Hide("AddEmployeeCompleted", Res.Err_ConnectinonError);
            }
        }

        /// <summary>
        /// Fires every five seconds; the reply is handled in
        /// PrvClientSocketClass_CheckDateTimeConflictCompleted.
        /// </summary>
        private void PrvDispatcherTimer_Tick(object sender, EventArgs e)
        {
            prvClientSocketClass.CheckDateTimeConflictAsync(App.Token);
        }

        /// <summary>
        /// Chooses the banner state from the service's conflict report and the gap between local
        /// and server clocks; nothing changes when the result is not Succeed.
        /// </summary>
        private void PrvClientSocketClass_CheckDateTimeConflictCompleted(object sender, ClientSocketClass.CheckDateTimeConflictCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // Five-minute tolerance for the difference between local and server time.
                    TimeSpan s = new TimeSpan(0, 5, 0);
                    // Local time minus the server's LastDate in ticks; positive when the local
                    // clock is ahead. For example, local 10:07 against server 10:00 gives seven
                    // minutes, which exceeds five and raises the warning.
                    var time_diff = DateTime.Now.Ticks - e.DateTimeConflict.LastDate.Ticks;
                    prvViewModel.ServerDateTime = e.DateTimeConflict.LastDate;
                    // A conflict flagged by the service wins over the local clock gap and shows
                    // its own message with the last date without conflict and the new conflicting
                    // date.
                    if (e.DateTimeConflict.HasDateTimeConflict && ConflictTimeIsOk == false)
                    {
                        prvViewModel.WarningVisibility = Visibility.Visible;
                        prvViewModel.WarningText = string.Format(Res.MessageServiceTimeConfilct, e.DateTimeConflict.LastDateWithoutConflict, e.DateTimeConflict.NewDateWithConflict);
                    }
                    else
                    if ((time_diff > s.Ticks || time_diff * -1 > s.Ticks) && ConflictTimeIsOk == false)
                    {
                        prvViewModel.WarningVisibility = Visibility.Visible;
                        prvViewModel.WarningText = string.Format(Res.MessageConfilictUIAndServiceTime, prvViewModel.ServerDateTime, DateTime.Now);
                    }
                    else
                    {
                        // Also reached whenever ConflictTimeIsOk is true, so a dismissed banner
                        // stays hidden even while a conflict persists.
                        prvViewModel.WarningVisibility = Visibility.Collapsed;
                    }

                }
            }
            else
            {
                uxBusyIndicator.Hide("AddEmployeeCompleted", Res.Err_ConnectinonError);
            }
        }

        /// <summary>
        /// Stores the service's version string for display; on a transport error hides the busy
        /// indicator with the connection-error text.
        /// </summary>
        private void prvClientSocketClass_GetServiceVersionCompleted(object sender, ClientSocketClass.GetServiceVersionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                prvViewModel.ServerVersion = e.version;
            }
            else
            {
                uxBusyIndicator.Hide("AddEmployeeCompleted", Res.Err_ConnectinonError);
            }
        }

        /// <summary>
        /// Same pattern as the service version handler, for the database version.
        /// </summary>
        private void PrvClientSocketClass_GetDatabaseVersionCompleted(object sender, ClientSocketClass.GetDatabaseVersionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                prvViewModel.DatabaseVersion = e.version;
            }
            else
            {
                uxBusyIndicator.Hide("AddEmployeeCompleted", Res.Err_ConnectinonError);
            }
        }

        /// <summary>
        /// Handles each AddEmployee reply sent by the import loop: it updates the progress shown
        /// and hides the busy indicator, with a message when the add failed.
        /// </summary>
        private void PrvClientSocketClass_AddEmployeeCompleted(object sender, ClientSocketClass.AddEmployeeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    // Progress is worked out before Count is raised, so it shows the share
                    // completed before this reply. With TotalCount 4, successive replies show 0,
                    // 25, 50 and 75.
                    uxBusyIndicator.Progress = Convert.ToByte(100.0 / prvViewModel.TotalCount * prvViewModel.Count);
                    prvViewModel.Count++;
                    uxBusyIndicator.Hide();
                }
                else
                {
                    uxBusyIndicator.Progress = Convert.ToByte(100.0 / prvViewModel.TotalCount * prvViewModel.Count);
                    prvViewModel.Count++;
                    // A failed add hides the indicator under a key that carries the employee's
                    // code, with the message Helper.GetMessage gives for the result code.
                    uxBusyIndicator.Hide("AddEmployeeCompleted" + e.Employee.Code.ToString(), Helper.GetMessage(e.Result));
                }
            }
            else
            {
                uxBusyIndicator.Hide("AddEmployeeCompleted", Res.Err_ConnectinonError);
            }
        }
        /// <summary>
        /// A successful logout clears the session token; a transport error closes the program
        /// instead.
        /// </summary>
        private void prvClientSocketClass_LogoutCompleted(object sender, ClientSocketClass.LogoutCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    App.Token = null;
                }
            }
            else
            {
                Program.CloseProgram();
            }
        }
        /// <summary>
        /// Only failures are shown: a result code other than Succeed gives its mapped message, and
        /// a transport error gives the connection-error text.
        /// </summary>
        private void prvClientSocketClass_RestartServiceCompleted(object sender, ClientSocketClass.RestartServiceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {

                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConnectinonError, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        #endregion
        #region ====[ Events ]=======================================================================
        //---

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Open tabs are identified by their localized header text, so each header string here
            // must match the one used when the tab was added.
            var allTabsName = uxTabManager.GetTabHeaderString();
            string focusTabName = uxTabManager.GetFocusTabName();
            // OpenTabs is rebuilt from scratch; FocusTab is only overwritten when the focused
            // header matches a known tab, otherwise the earlier saved value stays.
            UserSetting.Instance.OpenTabs = Tabs.None;
            foreach (var tabName in allTabsName)
            {
                if (tabName == Res.GroupManagement)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.GroupManagement;
                    if (focusTabName == tabName)
                    {
                        UserSetting.Instance.FocusTab = Tabs.GroupManagement;
                    }
                }
                else if (tabName == Res.AccessTemplate)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.AccessTemplate;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.AccessTemplate;
                }
                else if (tabName == Res.DeviceManagement)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.DeviceManagement;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.DeviceManagement;
                }
                else if (tabName == Res.PersonnelManagement)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.PersonnelManagement;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.PersonnelManagement;
                }
                else if (tabName == Res.OperatorManagement)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.OperatorManagement;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.OperatorManagement;
                }
                else if (tabName == Res.ApplicationConnection)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.ApplicationConnection;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.ApplicationConnection;
                }
                else if (tabName == Res.BackupManagement)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.BackupManagement;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.BackupManagement;
                }
                else if (tabName == Res.OperatorActivitiesView)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.OperatorActivitiesView;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.OperatorActivitiesView;
                }
                else if (tabName == Res.TrafficsView)
                {
                    UserSetting.Instance.OpenTabs |= Tabs.TrafficsView;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.TrafficsView;
                }
                else if (tabName == Res.TransferOfTraffic)
                {
                    // The TransferOfTraffic header stands for the TemplateManagment flag, matching
                    // the restore code in MainWindow_Loaded.
                    UserSetting.Instance.OpenTabs |= Tabs.TemplateManagment;
                    if (focusTabName == tabName)
                        UserSetting.Instance.FocusTab = Tabs.TemplateManagment;
                }
            }
            // Settings are saved before logout and shutdown start, so the tab layout is kept even
            // if the later steps fail.
            UserSetting.Instance.SaveData();
            uxBusyIndicator.Show();
            // Logout is only started here; its completion handler clears the token or closes the
            // program.
            prvClientSocketClass.LogoutAsync(App.Token);
            Program.CloseProgram();
            base.OnClosing(e);
            prvViewModel.IsCloseAllTabsButtonEnable = false;
        }

        /// <summary>
        /// Focuses the group tab if it is already open; SetFocusTab returning false means no such
        /// tab exists, and only then is a new one added.
        /// </summary>
        private void uxGroupMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.GroupManagement) == false)
                {
                    var mgUserControl = new GroupList();
                    uxTabManager.AddTab(Res.GroupManagement, mgUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only enables the close-all button; no tab is added here.
        /// </summary>
        private void uxAddGroupButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.IsCloseAllTabsButtonEnable = true;
        }

        private void uxAccessTemplateMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.AccessTemplate) == false)
                {
                    var accessUserControl = new AccessTemplateList();
                    uxTabManager.AddTab(Res.AccessTemplate, accessUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxDeviceMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.DeviceManagement) == false)
                {
                    var dvUserControl = new DeviceList();
                    uxTabManager.AddTab(Res.DeviceManagement, dvUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxPersonnelMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.PersonnelManagement) == false)
                {
                    var prUserControl = new PersonnelList();
                    uxTabManager.AddTab(Res.PersonnelManagement, prUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The TransferOfTraffic header hosts the TemplateManagment control, the same pairing used
        /// on restore and on closing.
        /// </summary>
        private void uxTransferOfTrafficMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.TransferOfTraffic) == false)
                {
                    var templateManagment = new TemplateManagment();
                    uxTabManager.AddTab(Res.TransferOfTraffic, templateManagment, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxOperationMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.OperatorManagement) == false)
                {
                    var opUserControl = new OperatorList();
                    uxTabManager.AddTab(Res.OperatorManagement, opUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxAddPersonnelButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel.IsCloseAllTabsButtonEnable = true;
        }

        /// <summary>
        /// Opens the settings window modally; this window waits until it is closed.
        /// </summary>
        private void uxSettingMenuItem_Click(object sender, RoutedEventArgs e)
        {
            SoftwareSettingWindow frm = new SoftwareSettingWindow();
            frm.ShowDialog();
        }

        private void uxChangePasswordButton_Click(object sender, RoutedEventArgs e)
        {
            ChangePasswordWindow frm = new ChangePasswordWindow();
            frm.ShowDialog();
        }

        private void uxAppConnectionMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.ApplicationConnection) == false)
                {
                    var AppConUserControl = new ApplictionConnectionList();
                    uxTabManager.AddTab(Res.ApplicationConnection, AppConUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxBackupManagementMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.BackupManagement) == false)
                {
                    var backupMangeUserControl = new BackupManagementList();
                    uxTabManager.AddTab(Res.BackupManagement, backupMangeUserControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxOperatorActivesManagementMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.OperatorActivitiesView) == false)
                {
                    var OperatorActivateControl = new OperatorActivitesManagementList();
                    uxTabManager.AddTab(Res.OperatorActivitiesView, OperatorActivateControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        private void uxExitMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Closing only after OK lets OnClosing save tabs and log out; Cancel leaves the window
            // open.
            if (ExMessageBoxWpf.ShowMessageBox(this, Res.Err_SignOutConfirmation, Res.Question, MessageBoxFaButtons.OKCancel, MessageBoxFaIcon.Question) == MessageResult.OK)
                this.Close();
        }

        /// <summary>
        /// The reply is handled in prvClientSocketClass_RestartServiceCompleted, which shows only
        /// failures.
        /// </summary>
        private void uxRestartServiceMenuItem_Click(object sender, RoutedEventArgs e)
        {
            prvClientSocketClass.RestartServiceAsync(App.Token);
        }

        private void uxTrafficMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (uxTabManager.SetFocusTab(Res.TrafficsView) == false)
                {
                    var trafficControl = new TrafficList();
                    uxTabManager.AddTab(Res.TrafficsView, trafficControl, true);
                    prvViewModel.IsCloseAllTabsButtonEnable = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the user pick a fingerprint export file, then turns each profile in it into an
        /// active employee with one fingerprint identification and sends each to the service.
        /// </summary>
        private void uxImportFromVirdiSensorMenuItem_Click(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog();
            ofd.Filter = "virdi File|*bin";
            ofd.Title = Res.ImportFromVirdiSensor;
            if (ofd.ShowDialog() == true)
            {
                // Registers a callback with the busy indicator so a success message appears when
                // it hides.
                uxBusyIndicator.OnHiding((n) =>
                {
                    ExMessageBoxWpf.ShowMessageBox(this, Res.Err_Succeed);
                });
                // Reading and parsing the file run on a thread pool thread so the window stays
                // responsive; all UI and client calls go back through the Dispatcher.
                ThreadPool.QueueUserWorkItem((n) =>
                {
                    try
                    {
                    // FileShare.ReadWrite lets the file be opened even while another process still
                    // has it open for writing.
                    using (System.IO.FileStream stream = new System.IO.FileStream(ofd.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        Minolin.Utility.Fingerprint.Union.FingerPrintProfile[] f = Minolin.Utility.Fingerprint.Union.FingerPrintProfile.ImportFromVirdiSensor(stream);
                        // The counters are reset before any request is sent, so the progress
                        // worked out by the AddEmployee handler starts at zero for this batch.
                        prvViewModel.Count = 0;
                        prvViewModel.TotalCount = f.Length;
                        foreach (var item in f)
                        {
                            // A new Employee is created on each pass, so each dispatched call gets
                            // its own object; the profile's UserID becomes the employee code.
                            Employee employee = new Employee();
                            employee.Code = item.UserID;
                            employee.IdentificationInfos = new List<IdentificationInfo>();
                            employee.IdentificationInfos.Add(new IdentificationInfo()
                            {
                                CategoryID = (int)CategoryIdentificationType.Fingerprint,
                                IdentificationTypeID = DeviceIdentificationType.Fingerprint,
                                IdentificationData = item.GetBytes()
                            });
                            employee.IdentificationType = IdentificationType.Fingerprint;
                            employee.IsActive = true;
                            // Invoke blocks until the UI thread has run the call, so requests are
                            // sent one by one in file order and the busy indicator is shown for
                            // each.
                            this.Dispatcher.Invoke(() =>
                            {
                                prvClientSocketClass.AddEmployeeAsync(App.Token, employee, employee);
                                uxBusyIndicator.Show();
                            });
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from opening or parsing the file, or from the dispatched
                        // calls, is shown as an error message on the UI thread.
                        this.Dispatcher.Invoke(() =>
                        {
                            ExMessageBoxWpf.ShowMessageBox(this, ex.Message, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                        });
                    }
                });
            }
        }

        private void uxCardPatternMenuItem_Click(object sender, RoutedEventArgs e)
        {
            CardPattern frm = new CardPattern();
            frm.ShowDialog();
        }

        private void uxImportTrafficFromFileMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ImportTrafficWindow frm = new ImportTrafficWindow();
            frm.ShowDialog();
        }

        /// <summary>
        /// Closes every tab and disables the button that triggered it.
        /// </summary>
        private void uxCloseAllTabsButton_Click(object sender, RoutedEventArgs e)
        {
            uxTabManager.CloseAll();
            prvViewModel.IsCloseAllTabsButtonEnable = false;
        }

        private void uxOnlineTrafficMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Each click creates a new online-traffic window and replaces the stored reference;
            // OnClosed only closes the one stored last.
            prvOnlineTraffic = new OnlineTraffic();
            prvOnlineTraffic.Show();
        }

        private void uxLicenseInfoMenuItem_Click(object sender, RoutedEventArgs e)
        {
            LicenseInfoWindow frm = new LicenseInfoWindow();
            frm.ShowDialog();
        }

        /// <summary>
        /// Dismissing the banner silences clock-conflict warnings for the rest of the session,
        /// since the flag is never reset.
        /// </summary>
        private void uxBorder_ConflictHide(object sender, RoutedEventArgs e)
        {
            ConflictTimeIsOk = true;
            prvViewModel.WarningVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Requests the active operators each time the drop-down opens, so the list is refreshed on
        /// every open.
        /// </summary>
        private void uxActiveOperatorCombobox_DropDownOpened(object sender, EventArgs e)
        {
            prvClientSocketClass.GetActiveUsersAsync(App.Token);
        }

        private void uxPersonnelCodeFromFileMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Opens the batch employee-code change window modally.
            BatchChangeEmployeeCode frm = new BatchChangeEmployeeCode();
            frm.ShowDialog();
        }
        #endregion
    }
    #endregion
}
