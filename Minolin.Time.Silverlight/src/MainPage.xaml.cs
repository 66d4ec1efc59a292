/*
 * Runs the login screen and main shell of a Silverlight client that talks to its server through
 * generated asynchronous service proxies, whose Completed events are attached in the constructor.
 * Startup goes date check, then settings, then either automatic directory sign-in or the login
 * form with an optional captcha. A successful sign-in starts several loaders in parallel, and each
 * one stores its data in GlobalData, records failure in prvIsLoadingCompleted and
 * prvClientErrorType, and counts down the busy indicator. When the indicator hides,
 * uxBusyIndicator_OnHiding either reveals the shell or shows the error. Menu and toolbar handlers
 * then open tabs or child windows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Solmevel.Silverlight.Markup;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.ActivationServiceReference;
using Minolin.Time.Silverlight.General.DeviceServiceReference;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using Minolin.Time.Silverlight.General.LogInServiceReference;

namespace Minolin.Time.Silverlight
{
    public partial class MainPage : UserControl
    {
        #region Private Fields

        /// <summary>
        /// There is one proxy per service, created with the page. The constructor attaches their
        /// Completed events, so every reply to this page's calls is handled by the methods below.
        /// </summary>
        UserServiceClient prvUserClient = new UserServiceClient();
        GeneralServiceClient prvGeneralClient = new GeneralServiceClient();
        WorkGroupServiceClient prvWorkGroupClient = new WorkGroupServiceClient();
        OrganizationServiceClient prvOrganizationClient = new OrganizationServiceClient();
        /// <summary>
        /// In this page the log-in client is used only for its pushed NotifyConnectionStateReceived
        /// events.
        /// </summary>
        LogInServiceClient prvLogInClient = new LogInServiceClient();
        RequestServiceClient prvRequestClient = new RequestServiceClient();
        DeviceServiceClient prvDeviceClient = new DeviceServiceClient();
        ActivationServiceClient prvActivationClient = new ActivationServiceClient();
        /// <summary>
        /// This activation client takes a callback on each call (see
        /// PrvActivationClient_GetSerialNoTwoCompleted) instead of raising a Completed event.
        /// </summary>
        MinolinActivationClient prvMinolinActivationClient = new MinolinActivationClient();

        /// <summary>
        /// A one-shot System.Threading.Timer, created anew at each successful sign-in.
        /// Change(10000, -1) fires it once after ten seconds and Change(-1, -1) disarms it. Its
        /// callback runs on a pool thread, which is why AnnouncementTimerCallBack goes through the
        /// Dispatcher.
        /// </summary>
        private Timer prvAnnouncementTimer;
        /// <summary>
        /// Created in UserControl_Loaded, so the unread-count handler and the Announcement toolbar
        /// button depend on the page having loaded first.
        /// </summary>
        private Storyboard prvAnnouncementStoryBoard;
        /// <summary>
        /// Set true when sign-in succeeds and cleared by any loader that fails.
        /// uxBusyIndicator_OnHiding reads it to choose between revealing the shell and showing the
        /// error text.
        /// </summary>
        private Boolean prvIsLoadingCompleted;
        /// <summary>
        /// True only while the captcha handler hides the busy indicator. This stops the OnHiding
        /// error branch from requesting yet another captcha in answer to the captcha load itself.
        /// </summary>
        private bool prvIsCallForCaptcha;
        /// <summary>
        /// Makes sure the blinking animation is added to the storyboard once per page, even though
        /// the unread-count handler can run many times.
        /// </summary>
        private bool prvHasAnimation = false;
        /// <summary>
        /// Holds the last failure reason. Its enum name doubles as the resource key for the message
        /// shown on the login screen.
        /// </summary>
        private ClientErrorType prvClientErrorType;
        /// <summary>
        /// ID of the captcha image currently shown, sent with every sign-in. It stays 0 when no
        /// captcha was fetched.
        /// </summary>
        private int prvCaptchaID = 0;

        /// <summary>
        /// Menu model taken from the page resources. Its Value is loaded from the user's local
        /// settings and saved back when the filtered menu changes.
        /// </summary>
        private MenuItemCollectionClass prvMenuItems;

        /// <summary>
        /// Devices visible to the signed-in user, bound to uxDeviceGrid. It stays null until
        /// GetDeviceByUser succeeds, and the connection-state handler checks for that.
        /// </summary>
        private ObservableCollection<DeviceMonitoring> prvOrganizationDevices;
        #endregion

        #region "Constructors"

        /// <summary>
        /// Subscribes to the static GlobalClass events before building the UI. While subscribed,
        /// those static events hold a reference to this page.
        /// </summary>
        public MainPage()
        {
            GlobalClass.CheckInTimeout += this.GlobalClass_CheckInTimeout;
            GlobalClass.OnSignOut += this.GlobalClass_OnSignOut;
            this.InitializeComponent();
            // The resource must be a MenuItemCollectionClass. If the lookup gives null,
            // subscribing on the next line throws a NullReferenceException.
            this.prvMenuItems = this.Resources["MenuItems"] as MenuItemCollectionClass;
            ((INotifyPropertyChanged)this.prvMenuItems).PropertyChanged += MainPage_PropertyChanged;

            //---------- DeviceServiceClient -------
            this.prvDeviceClient.GetConnectedDevicesCompleted += this.prvDeviceClient_GetConnectedDevicesCompleted;
            this.prvDeviceClient.GetDeviceByUserCompleted += this.prvDeviceClient_GetDeviceByUserCompleted;

            //------------------- LogInServiceClient-----------
            this.prvLogInClient.NotifyConnectionStateReceived += this.prvLogInClient_NotifyConnectionStateReceived;


            //----------- UserServiceClient ---------
            this.prvUserClient.GetUserProfileCompleted += this.prvUserClient_GetUserProfileCompleted;
            this.prvUserClient.GetUserAccessProfileCompleted += this.prvUserClient_GetUserAccessProfileCompleted;
            this.prvUserClient.SignInCompleted += this.prvUserClient_SignInCompleted;
            //------------- GeneralServiceClient ----------
            this.prvGeneralClient.GetSettingsCompleted += this.prvGeneralClient_GetSettingsCompleted;
            this.prvGeneralClient.CheckSystemDateCompleted += this.prvGeneralClient_CheckSystemDateCompleted;
            this.prvGeneralClient.GetProductAbilityLimitationCompleted +=this.prvGeneralClient_GetProductAbilityLimitationCompleted;
            //--------------- RequestServiceClient ------------
            this.prvRequestClient.GetRequestCategoriesCompleted += this.prvRequestClient_GetRequestCategoriesCompleted;

            //----------------- OrganizationServiceClient -------------
            this.prvOrganizationClient.GetCurrentUnreadedAnnouncementCountCompleted += this.prvOrganizationClient_GetCurrentUnreadedAnnouncementCountCompleted;

            // Activation handshake, in order: AcquireLock, then GetSerialNoTwo, then the
            // activation-code request, after which the lock is released.
            this.prvActivationClient.GetSerialNoTwoCompleted += this.PrvActivationClient_GetSerialNoTwoCompleted;
            this.prvActivationClient.AcquireLockCompleted += this.PrvActivationClient_AcquireLockCompleted;
            this.prvGeneralClient.GetCaptchaCompleted += this.PrvGeneralClient_GetCaptchaCompleted;


            // The language link appears only when the product allows more than one language. If
            // the limitations are not loaded yet, the link keeps its XAML state.
            if (GlobalData.ProductLimitations != null && GlobalData.ProductLimitations.ContainsKey("LanguageCount"))
            {
                if (GlobalData.ProductLimitations["LanguageCount"] > 1)
                {
                    this.uxChangeLangHyper.Visibility = Visibility.Visible;
                }
            }

            // The link always offers the other culture. An en UI links to lang=fa with the fa
            // label, and any other culture links to lang=en.
            if (GlobalData.UICulture == "en")
            {
                this.uxChangeLangHyper.Content = "فارسی";
                this.uxChangeLangHyper.NavigateUri = new Uri("/default.aspx?lang=fa", UriKind.Relative);
            }
            else
            {
                this.uxChangeLangHyper.Content = "English";
                this.uxChangeLangHyper.NavigateUri = new Uri("/default.aspx?lang=en", UriKind.Relative);
            }
        }

        /// <summary>
        /// Shows a freshly issued captcha. prvIsCallForCaptcha is raised around Hide so that the
        /// OnHiding handler, which requests a captcha after a failed load, does not request another
        /// one for this response.
        /// </summary>
        private void PrvGeneralClient_GetCaptchaCompleted(Object sender, GetCaptchaCompletedEventArgs e)
        {
            this.prvIsCallForCaptcha = true;
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // The login panel widens from 278 to 378 to make room for the captcha image and
                // its text box. The settings handler narrows it back when captcha is off.
                this.uxLoginBorder.Width = 378d;
                this.uxCaptchaImage.Visibility = Visibility.Visible;
                this.uxCaptchaStackPanel.Visibility = Visibility.Visible;
                // Kept so the next SignInAsync can tell the server which captcha the typed answer
                // belongs to.
                this.prvCaptchaID = e.Result.ID;
                using (var s = new MemoryStream(e.Result.Image, 0, e.Result.Image.Length))
                {
                    var bmp = new BitmapImage();
                    bmp.SetSource(s);
                    this.uxCaptchaImage.Source = bmp;
                }
            }
            else
            {
                // On failure the message text is cleared and any earlier captcha image stays on
                // screen.
                this.uxMessageText.Text = "";
            }
            this.prvIsCallForCaptcha = false;
        }

        /// <summary>
        /// First step of activation. Only a successful lock leads on to fetching the serial value,
        /// using GlobalData.CurrentSerial as it stands when this reply arrives;
        /// GetProductAbilityLimitationCompleted sets that value during the same sign-in.
        /// </summary>
        private void PrvActivationClient_AcquireLockCompleted(Object sender, AcquireLockCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.prvActivationClient.GetSerialNoTwoAsync(GlobalData.CurrentSerial);
                }
            }
        }

        /// <summary>
        /// ReleaseLockAsync is called only from the activation callback, which means only after
        /// both the lock and the serial request succeeded.
        /// </summary>
        private void PrvActivationClient_GetSerialNoTwoCompleted(Object sender, GetSerialNoTwoCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The callback ignores both the result code and the returned string. All it
                    // does here is release the lock.
                    this.prvMinolinActivationClient.GetActivationCodeAsync(e.Result.Value, delegate(General.Result code, String result)
                    {
                        this.prvActivationClient.ReleaseLockAsync();
                    });
                }
            }
        }

        #endregion

        #region "PrvClients_Events"

        /// <summary>
        /// Blinks the Announcement toolbar button when unread announcements exist. It searches the
        /// toolbar items for the button tagged "Announcement", then fades that button's image from
        /// opacity 0 to 1 every second, forever. Finding the button disarms the polling timer, and
        /// not finding it re-arms the timer for another ten seconds. With a zero count or an error,
        /// the timer is not re-armed here.
        /// </summary>
        private void prvOrganizationClient_GetCurrentUnreadedAnnouncementCountCompleted(Object sender, GetCurrentUnreadedAnnouncementCountCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result > 0)
                {
                    Image btn = null;
                    for (var i = 0; i < this.uxToolbarListBox.Items.Count; i++)
                    {
                        // Walks the generated item containers to find the Button inside each
                        // toolbar entry. Each button found must have a non-null Tag, since
                        // ToString is called on it.
                        Button b = GlobalClass.FindDescendant<Button>(this.uxToolbarListBox.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem);
                        if (b != null && b.Tag.ToString() == "Announcement")
                        {
                            btn = b.Content as Image;
                            break;
                        }
                    }

                    if (btn != null)
                    {
                        // The animation targets the image found on the first successful search.
                        // Later runs reuse that storyboard child instead of adding another.
                        if (!this.prvHasAnimation)
                        {
                            this.prvHasAnimation = true;

                            var t = new DoubleAnimation();
                            t.From = 0d;
                            t.To = 1;
                            t.Duration = TimeSpan.FromSeconds(1);
                            t.RepeatBehavior = RepeatBehavior.Forever;

                            Storyboard.SetTarget(t, btn);
                            Storyboard.SetTargetProperty(t, new PropertyPath(Button.OpacityProperty));
                            this.prvAnnouncementStoryBoard.Children.Add(t);
                        }

                        // Begin runs the storyboard from the start. Clicking the Announcement
                        // button stops it.
                        this.prvAnnouncementStoryBoard.Begin();
                        // Polling ends once the button is blinking: Change(-1, -1) disables the
                        // timer.
                        this.prvAnnouncementTimer.Change(-1, -1);
                    }
                    else
                    {
                        // The button is not found yet, so the check is tried again once, 10000 ms
                        // later.
                        this.prvAnnouncementTimer.Change(10000, -1);
                    }
                }
            }
        }

        /// <summary>
        /// One of the sign-in loaders. On success it stores abilities, limitations and the product
        /// serial in GlobalData. On a false result or an error it marks loading as failed with the
        /// database error type.
        /// </summary>
        private void prvGeneralClient_GetProductAbilityLimitationCompleted(Object sender, GetProductAbilityLimitationCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result)
                {
                    GlobalData.ProductAblities = e.abilities;
                    GlobalData.ProductLimitations = e.limitations;
                    GlobalData.CurrentSerial = e.serial;
                }
                else
                {
                    this.prvIsLoadingCompleted = false;
                    this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
                }
            }
            else
            {
                this.prvIsLoadingCompleted = false;
                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
            }
            // Busy-indicator countdown shared by the loaders. Sign-in shows the indicator with as
            // many steps as there are loaders reporting here: 4 for a normal user, 2 for the
            // built-in accounts. A loader that sees 1 step left is the last one and starts the
            // full data refresh; that refresh's callback, OperationComleted, calls Hide for the
            // final step. Earlier loaders call Hide to count down.
            if (this.uxBusyIndicator.Steps == 1)
            {
                GlobalClass.AsynchroniousRefreshData(DataType.All, this.OperationComleted);
            }
            else
            {
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Loads the user's devices for the monitoring grid. A single row with DeviceID -1 is the
        /// service's failure marker. On success it builds DeviceMonitoring rows, binds them, and
        /// chains GetConnectedDevicesAsync to mark which devices are online. This handler calls
        /// Hide only on failure, so on success it is not among the counted steps.
        /// </summary>
        private void prvDeviceClient_GetDeviceByUserCompleted(Object sender, GetDeviceByUserCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].DeviceID == -1)
                {
                    this.prvIsLoadingCompleted = false;
                    this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
                    this.uxBusyIndicator.Hide();
                }
                else
                {
                    this.prvOrganizationDevices = new ObservableCollection<DeviceMonitoring>(
                            e.Result.Select(n =>
                                new DeviceMonitoring()
                                {
                                    DeviceID = n.DeviceID,
                                    DeviceName = n.DeviceName,
                                    ZoneID = n.ZoneID
                                })
                            );

                    this.uxDeviceGrid.ItemsSource = this.prvOrganizationDevices;

                    // e.UserState is the userID that sign-in passed as state, forwarded unchanged.
                    this.prvDeviceClient.GetConnectedDevicesAsync(e.UserState);
                }
            }
            else
            {
                this.prvIsLoadingCompleted = false;
                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// e.Result holds the IDs of currently connected devices. The join keeps local devices
        /// whose DeviceID appears there and sets their State to true. For local IDs 3, 5 and 7 and
        /// a result of [5, 9], only device 5 is set; 3 and 7 keep their State and 9 is ignored.
        /// </summary>
        private void prvDeviceClient_GetConnectedDevicesCompleted(Object sender, GetConnectedDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                foreach (var d in this.prvOrganizationDevices.Join(e.Result, d => d.DeviceID, c => c, (a, b) => a))
                {
                    d.State = true;
                }
            }
            else
            {
                this.prvIsLoadingCompleted = false;
                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
            }
        }

        /// <summary>
        /// Pushed connection changes update a single device row. Events that arrive before the
        /// device list exists, or that name an unknown ID, are dropped.
        /// </summary>
        private void prvLogInClient_NotifyConnectionStateReceived(Object sender, NotifyConnectionStateReceivedEventArgs e)
        {
            if (e.Error == null && this.prvOrganizationDevices != null)
            {
                var device = this.prvOrganizationDevices.FirstOrDefault(n => n.DeviceID == e.deviceID);
                if (device != null)
                {
                    // Any state other than Connected marks the row as not connected.
                    device.State = e.state == General.LogInServiceReference.DeviceConnectionState.Connected;
                }
            }
        }

        /// <summary>
        /// Saves the menu choice: when the filtered menu changes, the current Value is stored
        /// through UpdateLocalDataAsync with the user's token. The built-in admin (UserID
        /// Int32.MinValue) is skipped. GlobalData.CurrentUser must be non-null when this event
        /// fires.
        /// </summary>
        private void MainPage_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FilteredMenuItems")
            {
                if (GlobalData.CurrentUser.UserID != int.MinValue)
                {
                    this.prvGeneralClient.UpdateLocalDataAsync(GlobalData.CurrentUser.Token, this.prvMenuItems.Value);
                }
            }
        }

        /// <summary>
        /// Shows the network-problem notice and signs out through the Dispatcher. That way the
        /// message box and the UI changes run on the UI thread, whichever thread raised the event.
        /// </summary>
        private void GlobalClass_CheckInTimeout(Object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(delegate()
            {
                MessageBox.Show(TextResource.Resources.SignOutDueToNetworkProblem);
                SignOutPrivate(true);
            });
        }

        /// <summary>
        /// Signs out with closeChild true, on the thread that raised the event, so open child
        /// windows are closed as well.
        /// </summary>
        private void GlobalClass_OnSignOut(Object sender, EventArgs e)
        {
            SignOutPrivate(true);
        }

        /// <summary>
        /// Stores the user's access grants, which OperationComleted and OnHiding use to enable menu
        /// items. A single entry with AccessID -1 is the service's failure marker.
        /// </summary>
        private void prvUserClient_GetUserAccessProfileCompleted(Object sender, GetUserAccessProfileCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].AccessID == -1)
                {
                    this.prvIsLoadingCompleted = false;
                    this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
                }
                else
                {
                    GlobalData.UserAccessProfile = e.Result;
                }
            }
            else
            {
                this.prvIsLoadingCompleted = false;
                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
            }
            if (this.uxBusyIndicator.Steps == 1)
            {
                GlobalClass.AsynchroniousRefreshData(DataType.All, this.OperationComleted);
            }
            else
            {
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Loads the signed-in user's profile. UserID -1 means a database failure and -2 a disabled
        /// account. Otherwise the profile becomes GlobalData.CurrentUser.
        /// </summary>
        private void prvUserClient_GetUserProfileCompleted(Object sender, GetUserProfileCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.UserID == -1)
                {
                    this.prvIsLoadingCompleted = false;
                    this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
                }
                else if (e.Result.UserID == -2)
                {
                    this.prvIsLoadingCompleted = false;
                    this.prvClientErrorType = ClientErrorType.UserIsDisabled;
                }
                else
                {
                    GlobalData.CurrentUser = e.Result;
                    // The token is not part of the profile reply. It is the hash that sign-in
                    // passed as the user-state argument of GetUserProfileAsync.
                    GlobalData.CurrentUser.Token = e.UserState as Byte[];
                    try
                    {
                        // LocalSettings holds the saved menu Value as an integer. A null, empty or
                        // non-numeric value falls back to Int32.MaxValue, the same value the
                        // built-in accounts get.
                        this.prvMenuItems.Value = Int32.Parse(e.Result.LocalSettings);
                    }
                    catch
                    {
                        this.prvMenuItems.Value = Int32.MaxValue;
                    }

                    // Employees (role 1) get their traffic list as the home tab, so both traffic
                    // submenus are hidden.
                    if (e.Result.RoleID == 1) // User.TaskID.Employee
                    {
                        this.uxSelfTrafficSubMenu.Visibility = Visibility.Collapsed;
                        this.uxTrafficSubMenu.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else
            {
                this.prvIsLoadingCompleted = false;
                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
            }
            if (this.uxBusyIndicator.Steps == 1)
            {
                GlobalClass.AsynchroniousRefreshData(DataType.All, this.OperationComleted);
            }
            else
            {
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Final step of the sign-in load, called by GlobalClass.AsynchroniousRefreshData with a
        /// ClientResult per failed data type. Any entry shows each failed type and marks loading as
        /// failed. An empty array sets up the date checkbox, the user header, the toolbar
        /// permissions and the home tab. Both paths end with Hide, which lets OnHiding finish the
        /// login.
        /// </summary>
        private void OperationComleted(ClientResult[] results)
        {
            if (results.Length != 0)
            {
                this.prvIsLoadingCompleted = false;
                foreach (ClientResult result in results)
                {
                    MessageBox.Show(result.DataType.ToString());
                }

                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
            }
            else
            {
                // The date-type checkbox appears only with more than one language. The cookie can
                // only switch IsGregorian on; a missing, false or unparsable cookie leaves
                // GlobalData.IsGregorian unchanged.
                if (GlobalData.ProductLimitations["LanguageCount"] > 1)
                {
                    this.uxDateTypeCheckBox.Visibility = Visibility.Visible;
                    Boolean isG;
                    if (Boolean.TryParse(GlobalClass.GetCookie("IsGregorian"), out isG) && isG)
                    {
                        GlobalData.IsGregorian = isG;
                        this.uxDateTypeCheckBox.IsChecked = isG;
                    }
                }

                this.DataContext = new LoggedInUser() { ThumbImage = GlobalData.CurrentUser.ThumbImage, FullName = GlobalData.CurrentUser.FirstName + " " + GlobalData.CurrentUser.LastName, WorkGroupName = GlobalData.CurrentUser.WorkGroupName };

                // Toolbar entries are gated by access IDs: Control by 175, Traffics by 89,
                // Cartable by 105, Request by 94, Cardex by 113, and Presence by 150 plus product
                // ability 4. Announcement is always enabled. A missing access entry counts as not
                // granted, but First throws if a tag is missing from the menu collection.
                var costumObjectsProfile = GlobalData.UserAccessProfile.FirstOrDefault(c => c.AccessID == 175);
                var organizationalChartProfile = GlobalData.UserAccessProfile.FirstOrDefault(c => c.AccessID == 105);
                var ConnectionMonitorProfile = GlobalData.UserAccessProfile.FirstOrDefault(c => c.AccessID == 94);
                var OlderTrafficSubmenuProfile = GlobalData.UserAccessProfile.FirstOrDefault(c => c.AccessID == 150);
                var requestSubmenuProfile = GlobalData.UserAccessProfile.FirstOrDefault(c => c.AccessID == 89);
                var announcementSubmenuProfile = GlobalData.UserAccessProfile.FirstOrDefault(c => c.AccessID == 113);
                this.prvMenuItems.First(n => n.Tag == "Control").IsEnabled = costumObjectsProfile != null && costumObjectsProfile.IsGranted;
                this.prvMenuItems.First(n => n.Tag == "Traffics").IsEnabled = requestSubmenuProfile != null && requestSubmenuProfile.IsGranted;
                this.prvMenuItems.First(n => n.Tag == "Cartable").IsEnabled = organizationalChartProfile != null && organizationalChartProfile.IsGranted;
                this.prvMenuItems.First(n => n.Tag == "Request").IsEnabled = ConnectionMonitorProfile != null && ConnectionMonitorProfile.IsGranted;
                this.prvMenuItems.First(n => n.Tag == "Cardex").IsEnabled = announcementSubmenuProfile != null && announcementSubmenuProfile.IsGranted;
                this.prvMenuItems.First(n => n.Tag == "Announcement").IsEnabled = true;
                this.prvMenuItems.First(n => n.Tag == "Presence").IsEnabled = OlderTrafficSubmenuProfile != null && OlderTrafficSubmenuProfile.IsGranted && GlobalData.ProductAblities[4];

                // Home tab by role: role 1 gets the traffic list, any other role below 5 gets the
                // request list, and 5 or above gets the user list. The exception is the built-in
                // account with UserID Int32.MaxValue, which gets an empty Home tab. Both built-in
                // accounts are created with role 5.
                if (GlobalData.CurrentUser.RoleID == 1) // User.TaskID.Employee
                {
                    // Show End User Framework.
                    this.uxMainTabControl.HomeContent = new Traffic.TrafficList(false);
                    this.uxMainTabControl.HomeTitle = TextResource.Resources.Traffics;
                }
                else if (GlobalData.CurrentUser.RoleID < 5)
                {
                    // Show Operator Framework.
                    this.uxMainTabControl.HomeContent = new Request.RequestList();
                    this.uxMainTabControl.HomeTitle = TextResource.Resources.Requests;
                }
                else
                {
                    if (GlobalData.CurrentUser.UserID == Int32.MaxValue)
                    {
                        this.uxMainTabControl.HomeContent = null;
                        this.uxMainTabControl.HomeTitle = TextResource.Resources.Home;
                    }
                    else
                    {
                        this.uxMainTabControl.HomeContent = new User.UserList();
                        this.uxMainTabControl.HomeTitle = TextResource.Resources.Users;
                    }
                }
            }

            this.uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Runs as the busy indicator hides and decides the login outcome. After a successful load
        /// it enables three submenus, starts the global timer and removes the login overlay; each
        /// submenu needs both a product ability index and a granted access ID. Otherwise it shows
        /// the recorded error and, when captcha is enabled, requests a fresh captcha.
        /// </summary>
        private void uxBusyIndicator_OnHiding(Object sender, CancellableEventArgs e)
        {
            if (this.prvIsLoadingCompleted)
            {
                // Monitoring needs ability 3 and access 88. Presence, below, needs ability 4 and
                // access 150. Programming needs ability 1 and access 142.
                if (GlobalData.ProductAblities[3] &&
                    GlobalData.UserAccessProfile.FirstOrDefault(n =>
                        n.AccessID == 88 && n.IsGranted) != null)
                {
                    this.uxMonitorSubMenu.IsEnabled = true;
                }
                else
                {
                    this.uxMonitorSubMenu.IsEnabled = false;
                }

                if (GlobalData.ProductAblities[4] &&
                    GlobalData.UserAccessProfile.FirstOrDefault(n =>
                        n.AccessID == 150 && n.IsGranted) != null)
                {
                    this.uxPresenceSubMenu.IsEnabled = true;
                }
                else
                {
                    this.uxPresenceSubMenu.IsEnabled = false;
                }

                if (GlobalData.ProductAblities[1] &&
                    GlobalData.UserAccessProfile.FirstOrDefault(n =>
                        n.AccessID == 142 && n.IsGranted) != null)
                {
                    this.uxProgramingSubMenu.IsEnabled = true;
                }
                else
                {
                    this.uxProgramingSubMenu.IsEnabled = false;
                }

                GlobalClass.StartTimer();
                this.uxLoginGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.uxMessageText.Foreground = new SolidColorBrush(Colors.Red);
                // With directory integration, a too-short user name is reported as user-not-found.
                // Any other error uses the resource whose key is the enum name, for example
                // NotAbleToConnectToDatabase.
                if (GlobalData.ActiveDirectoryIntegrated &&
                    this.prvClientErrorType == ClientErrorType.UserNameLenghtLessThanEight)
                {
                    this.uxMessageText.Text = TextResource.Resources.UserNameNotFound;
                }
                else
                {
                    this.uxMessageText.Text =
                        TextResource.Resources.ResourceManager.GetString(this.prvClientErrorType.ToString());
                }

                // prvIsCallForCaptcha blocks this branch when the hide comes from the captcha
                // handler itself. Settings can still be null here if startup stopped before they
                // loaded.
                if (GlobalData.Settings != null && GlobalData.Settings.IsCaptchaEnabled && !this.prvIsCallForCaptcha)
                {
                    this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
                    this.prvGeneralClient.GetCaptchaAsync();
                }
            }
        }

        /// <summary>
        /// Handles the sign-in reply. Success returns "token;userID": the base64 token becomes the
        /// hash sent with later calls. The ID picks either a built-in account (Int32.MaxValue or
        /// Int32.MinValue, with no profile load) or a normal user whose profile, request categories
        /// and devices are fetched. Both kinds then load product limits and access grants, start
        /// activation and arm the announcement timer.
        /// </summary>
        private void prvUserClient_SignInCompleted(Object sender, SignInCompletedEventArgs e)
        {
            // Re-enabled for every outcome, undoing the disabling done when the request was sent.
            this.uxLogInButton.IsEnabled = this.uxPasswordTextBox.IsEnabled = true;

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    UserResourceUtility.CreateNameIDPair(this, "UserStatuses");
                    UserResourceUtility.CreateNameIDPair(this, "EmploymentStatuses");
                    UserResourceUtility.CreateNameIDPair(this, "RoleTypes");
                    UserResourceUtility.CreateNameIDPair(this, "DeviceConnectionStatus");

                    // Set in advance; any loader below that fails sets it back to false before
                    // OnHiding reads it.
                    this.prvIsLoadingCompleted = true;

                    // For a value "<token>;42", s[0] is decoded from base64 as the token. s[1] is
                    // parsed with the English culture to give userID 42, a normal user who needs 4
                    // busy steps.
                    var s = e.Result.Value.Split(';');

                    var hash = Convert.FromBase64String(s[0]);

                    var userID = Int32.Parse(s[1], GlobalClass.EnCultureInfo);

                    // Built-in accounts have no stored profile, so one is built locally with role
                    // 5 and the full menu value. Only the two loaders called after the branch
                    // report to the indicator, hence 2 steps.
                    if (userID == Int32.MaxValue)
                    {

                        this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 2);

                        var user = new UserProfile()
                        {
                            UserID = Int32.MaxValue,
                            UserName = "Vendor",
                            FirstName = "Vendor",
                            LastName = "Support",
                            RoleID = 5,
                            Token = hash
                        };
                        GlobalData.CurrentUser = user;
                        this.prvMenuItems.Value = Int32.MaxValue;
                    }
                    else if (userID == Int32.MinValue)
                    {

                        this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 2);

                        var user = new UserProfile()
                        {
                            UserID = Int32.MinValue,
                            UserName = "Admin",
                            FirstName = TextResource.Resources.AdminFirstName,
                            LastName = TextResource.Resources.AdminLastName,
                            RoleID = 5,
                            Token = hash
                        };
                        GlobalData.CurrentUser = user;
                        this.prvMenuItems.Value = Int32.MaxValue;
                    }
                    else
                    {
                        // Four steps: the profile, request categories, product limits and access
                        // profile each report once. The device loader chains on without counting
                        // when it succeeds.
                        this.uxBusyIndicator.Show(TextResource.Resources.LoadingData, 4);

                        this.prvUserClient.GetUserProfileAsync(hash, userID, hash);
                        this.prvRequestClient.GetRequestCategoriesAsync(hash, userID);
                        // userID goes as user state and is later forwarded to
                        // GetConnectedDevicesAsync.
                        this.prvDeviceClient.GetDeviceByUserAsync(hash, userID, userID);
                    }

                    this.prvGeneralClient.GetProductAbilityLimitationAsync(userID);
                    this.prvUserClient.GetUserAccessProfileAsync(hash, userID);

                    // Activation runs alongside the loaders and never touches the busy indicator.
                    this.prvActivationClient.AcquireLockAsync();

                    // A new timer replaces the previous one at each successful sign-in. The first
                    // unread check comes after 10000 ms.
                    this.prvAnnouncementTimer =
                        new Timer(this.AnnouncementTimerCallBack);
                    this.prvAnnouncementTimer.Change(10000, -1);
                }
                else
                {
                    // The server's numeric error code is cast straight to ClientErrorType, so both
                    // sides must use the same numbering.
                    this.prvClientErrorType = (ClientErrorType)e.Result.ErrorType;
                    this.uxMessageText.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 127, 80));

                    this.uxBusyIndicator.Hide();
                }
            }
            else
            {
                this.prvClientErrorType = ClientErrorType.NotAbleToConnectToDatabase;
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// Moves to the UI thread and asks for the unread count, but only while a user is set. The
        /// reply goes to the announcement handler, which decides whether to poll again.
        /// </summary>
        private void AnnouncementTimerCallBack(Object state)
        {
            this.Dispatcher.BeginInvoke(delegate()
            {
                if (GlobalData.CurrentUser != null)
                {
                    this.prvOrganizationClient.GetCurrentUnreadedAnnouncementCountAsync(
                        GlobalData.CurrentUser.Token);
                }
            });
        }
        #endregion

        #region "Login Process"

        /// <summary>
        /// Checks the user name, the password and (when enabled) the captcha answer, in that order,
        /// and reports the first one missing. GlobalData.Settings must already be loaded, since the
        /// captcha check reads it. The password is sent as a SHA-256 hash, and the box is cleared
        /// right after the call.
        /// </summary>
        private void uxLoginButton_Click(Object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(this.uxUsernameTextBox.Text.Trim()))
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterUserName);
            }
            else if (String.IsNullOrEmpty(this.uxPasswordTextBox.Password))
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterPassword);
            }
            else if (GlobalData.Settings.IsCaptchaEnabled &&
                     (this.uxCaptchaTextBox.Text == null || this.uxCaptchaTextBox.Text.Trim() == String.Empty))
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseEnterCaptcha);
            }
            else
            {
                GlobalData.IsLoggingOff = false;
                // The button and the password box stay disabled until SignInCompleted re-enables
                // them.
                this.uxLogInButton.IsEnabled = this.uxPasswordTextBox.IsEnabled = false;
                this.uxBusyIndicator.Show(TextResource.Resources.SigningIn, 1);
                this.prvUserClient.SignInAsync(this.uxUsernameTextBox.Text.Trim(),
                    HashConverter.ComputeHash(this.uxPasswordTextBox.Password, HashType.SHA256), this.prvCaptchaID, this.uxCaptchaTextBox.Text);
                this.uxPasswordTextBox.Password = "";
            }
        }

        /// <summary>
        /// Enter submits only while the login button is enabled, so Enter during a pending sign-in
        /// is ignored.
        /// </summary>
        private void uxPasswordTextBox_KeyDown(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && this.uxLogInButton.IsEnabled)
            {
                this.uxLoginButton_Click(null, null);
            }
        }
        #endregion

        #region "Commands"

        /// <summary>
        /// Returns the page to the login state and, if asked, closes open child windows. The
        /// announcement timer is created at sign-in, so this expects an earlier sign-in. Settings
        /// are then reloaded with state true, which tells the settings handler to hide the
        /// indicator and skip automatic sign-in.
        /// </summary>
        private void SignOutPrivate(Boolean closeChild)
        {
            this.prvIsLoadingCompleted = false;

            if (closeChild)
            {
                var popups = VisualTreeHelper.GetOpenPopups();
                foreach (var popup in popups.Where(p => p.Child is ChildWindow))
                {
                    // Solmevel message boxes stay open, so a pending confirmation or notice is not
                    // dismissed.
                    if (popup.Child is Solmevel.Silverlight.Controls.Primitives.WindowMessageBox)
                    {
                        continue;
                    }

                    ((ChildWindow)popup.Child).Close();
                }
            }

            this.prvAnnouncementTimer.Change(-1, -1);
            this.uxMainTabControl.CloseAllPages();
            this.uxLoginGrid.Visibility = Visibility.Visible;
            this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
            this.prvGeneralClient.GetSettingsAsync(true);
        }

        /// <summary>
        /// Opens the bundled help PDF, resolved to an absolute address, in a new browser window.
        /// </summary>
        private void uxHelpSubMenu_Click(Object sender, EventArgs e)
        {
            Extension.Navigate(UriUtil.ConvertToAbsolute("Help Documents/Help.pdf"), Target.NewWindow);
        }

        private void uxProcessSubMenu_Click(Object sender, EventArgs e)
        {
            new Process.PeriodicProcessWindow().Show();
        }

        private void uxProcessLogSubMenu_Click(Object sender, EventArgs e)
        {
            new Process.LastProcessReportWindow().Show();
        }

        private void uxBackupSubMenu_Click(Object sender, EventArgs e)
        {
            new Commander.BackupWindow().Show();
        }

        private void uxDeviceServiceSubMenu_Click(Object sender, EventArgs e)
        {
            new Traffic.DeviceServiceWindow().Show();
        }

        private void uxOrganSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Organization.OrganizationChartList(),
                TextResource.Resources.OrganizationChart);
        }

        private void uxCalendarSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new WorkGroup.CalendarList(false), TextResource.Resources.Calendars);
        }

        private void uxWorkGroupSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new WorkGroup.WorkGroupList(false), TextResource.Resources.WorkGroups);
        }

        /// <summary>
        /// The built-in admin's home tab is already titled Users, so that tab is selected instead
        /// of opening another.
        /// </summary>
        private void uxUserSubmenu_Click(Object sender, EventArgs e)
        {
            if (GlobalData.CurrentUser.UserID != Int32.MinValue)
            {
                this.uxMainTabControl.AddTab(new User.UserList(), TextResource.Resources.Users);
            }
            else
            {
                this.uxMainTabControl.SetCurrent(TextResource.Resources.Users);
            }
        }

        private void uxOperatorSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new User.OperatorList(), TextResource.Resources.Operators);
        }

        private void uxDevicesSubmenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Device.DeviceList(), TextResource.Resources.Devices);
        }

        private void uxCardsSubmenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Device.CardList(), TextResource.Resources.Cards);
        }

        private void uxShiftSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Shift.ShiftList(false, false), TextResource.Resources.WorkShifts);
        }

        private void uxAnnouncementSubmenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Organization.AnnouncementList(), TextResource.Resources.Announcements);
        }

        private void uxMonitorSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Traffic.TrafficMonitoringList(), TextResource.Resources.TrafficMonitoring);
        }

        /// <summary>
        /// For employees the home tab already shows the traffic list, so it is selected instead of
        /// opened again.
        /// </summary>
        private void uxTrafficSubMenu_Click(Object sender, EventArgs e)
        {
            if (GlobalData.CurrentUser.RoleID == 1)
            {
                this.uxMainTabControl.SetCurrent(TextResource.Resources.Home);
            }
            else
            {
                this.uxMainTabControl.AddTab(new Traffic.TrafficList(false), TextResource.Resources.Traffics);
            }
        }

        private void uxSelfTrafficSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Traffic.TrafficList(true), TextResource.Resources.SelfTraffics);
        }

        private void uxPresenceSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Traffic.PresenceList(), TextResource.Resources.Presences);
        }

        private void uxImportUserSubMenu_Click(Object sender, EventArgs e)
        {
            new User.UserImportWizardWindow().Show();
        }

        private void uxExportSubMenu_Click(Object sender, EventArgs e)
        {
        }

        private void uxDBFExportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.DBFExportWindow().Show();
        }

        /// <summary>
        /// Roles 2 to 4 already have the request list as their home tab, so that tab is selected
        /// instead.
        /// </summary>
        private void uxRequestsSubmenu_Click(Object sender, EventArgs e)
        {
            if (GlobalData.CurrentUser.RoleID > 1 && GlobalData.CurrentUser.RoleID < 5)
            {
                this.uxMainTabControl.SetCurrent(this.uxMainTabControl.HomeTitle);
            }
            else
            {
                this.uxMainTabControl.AddTab(new Request.RequestList(), TextResource.Resources.Requests);
            }
        }

        /// <summary>
        /// Opens the same window as the Cartable toolbar button.
        /// </summary>
        private void uxDashboardSubMenu_Click(Object sender, EventArgs e)
        {
            new Request.RequestVerifyWindow().Show();
        }

        private void uxBugSubmenu_Click(Object sender, EventArgs e)
        {
        }

        private void uxWizardsSubMenu_Click(Object sender, EventArgs e)
        {
            new WizardWindow().Show();
        }

        private void uxOrganizationChartSubmenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Organization.OrganizationChartList(),
                TextResource.Resources.OrganizationChart);
        }

        private void uxSettingSubMenu_Click(Object sender, EventArgs e)
        {
            new Setting.SettingWindow(0).Show();
        }

        private void uxPersonelSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.PersonnelReportChildWindow().Show();
        }

        private void uxLogReportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.LogReportChildWindow().Show();
        }

        private void uxSinglePeriodicTrafficReportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.DenotativeChildWindow().Show();
        }

        private void uxGroupPeriodicTrafficReportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.GroupReporChildWindow().Show();
        }

        private void uxDynamicReportSubMenu_Click(Object sender, EventArgs e)
        {
            this.uxMainTabControl.AddTab(new Report.ReportList(), TextResource.Resources.DynamicReport);
        }

        /// <summary>
        /// Opens the same report window as the Cardex toolbar button.
        /// </summary>
        private void uxCardexReportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.CardexReportChildWindow().Show();
        }

        private void uxDataTransferSubMenu_Click(Object sender, EventArgs e)
        {
            new Traffic.TrafficImportWindow().Show();
        }

        private void uxMonthlyReportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.MonthlyReportChildWindow().Show();
        }

        /// <summary>
        /// Toolbar buttons share this handler and are told apart by their Tag; tags not listed do
        /// nothing. Log out asks for confirmation before calling GlobalClass.SignOut.
        /// </summary>
        private void Button_Click(Object sender, RoutedEventArgs e)
        {
            switch ((sender as Button).Tag as String)
            {
                case "LogOut":
                    SolmevelMessageBox.Show(TextResource.Resources.SignOutConfirmation, TextResource.Resources.Warning,
                        MessageBoxButtons.YesNo, (r =>
                        {
                            if (r == DialogResult.Yes)
                            {
                                GlobalClass.SignOut(true);
                            }
                        }));
                    break;
                case "Announcement":
                    // Opening the announcements stops the blinking started by the unread-count
                    // handler.
                    this.prvAnnouncementStoryBoard.Stop();
                    new Organization.CurrentAnnouncement().Show();
                    break;
                case "ChangePassword":
                    // Does nothing for the built-in account with UserID Int32.MaxValue.
                    if (GlobalData.CurrentUser.UserID != Int32.MaxValue)
                    {
                        new User.CurrentUserChangePassword().Show();
                    }
                    break;
                case "Cartable":
                    new Request.RequestVerifyWindow().Show();
                    break;
                case "Cardex":
                    new Report.CardexReportChildWindow().Show();
                    break;
                case "Traffics":
                    this.uxMainTabControl.AddTab(new Traffic.TrafficList(false), TextResource.Resources.Traffics);
                    break;
                case "Request":
                    this.uxMainTabControl.AddTab(new Request.RequestList(), TextResource.Resources.Requests);
                    break;
                case "Control":
                    {
                        new Request.InOutWindow().Show();
                        break;
                    }
                case "Presence":
                    {
                        // Errors thrown while building the presence list are shown in a message
                        // box, along with the inner message when there is one, instead of
                        // propagating.
                        try
                        {
                            this.uxMainTabControl.AddTab(new Traffic.PresenceList(), TextResource.Resources.Presences);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            if (ex.InnerException != null)
                            {
                                MessageBox.Show(ex.InnerException.Message);
                            }
                        }
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Request-category loader: binds the categories to the dashboard grid. Its failure has its
        /// own error type, NotAbleToGetRequestCategory. It reports to the busy indicator like the
        /// other counted loaders.
        /// </summary>
        private void prvRequestClient_GetRequestCategoriesCompleted(Object sender, GetRequestCategoriesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                GlobalData.DashboardRequestCategories = e.Result;
                this.uxRequestDataGrid.ItemsSource = GlobalData.DashboardRequestCategories;
            }
            else
            {
                this.prvIsLoadingCompleted = false;
                this.prvClientErrorType = ClientErrorType.NotAbleToGetRequestCategory;
            }
            if (this.uxBusyIndicator.Steps == 1)
            {
                GlobalClass.AsynchroniousRefreshData(DataType.All, this.OperationComleted);
            }
            else
            {
                this.uxBusyIndicator.Hide();
            }
        }

        /// <summary>
        /// First startup step. A non-null result is the server's date, returned when it differs
        /// from the client's. The mismatch is shown in red, server date first and client date
        /// second, and startup stops there, because settings are requested only when the result is
        /// null. Errors show the message and the stack trace.
        /// </summary>
        private void prvGeneralClient_CheckSystemDateCompleted(Object sender, CheckSystemDateCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    this.uxMessageText.Text = String.Format(
                        TextResource.Resources.LocalDateAndServerDateIsMissmatch,
                        e.Result.Value.ToString("d"), DateTime.Today.ToString("d"));
                    this.uxMessageText.Foreground = new SolidColorBrush(Colors.Red);
                }
                else
                {
                    this.prvGeneralClient.GetSettingsAsync();
                }
            }
            else
            {
                this.uxMessageText.Text = e.Error.Message + "\r\n" + e.Error.StackTrace;
            }
        }

        /// <summary>
        /// Applies server settings, both at startup (state null) and after sign-out (state true).
        /// It copies directory integration, abilities length and allowed cultures into globals,
        /// wraps the dictionary in SettingConverter, and sets the customer name, version, culture
        /// defaults and background image. It then either signs in automatically (directory mode,
        /// startup only) or prepares the form and the captcha.
        /// </summary>
        private void prvGeneralClient_GetSettingsCompleted(Object sender, GetSettingsCompletedEventArgs e)
        {
            if (e.Error == null)
            {

                // True only for the sign-out reload, which showed the indicator itself and must
                // not trigger automatic sign-in.
                var temp = e.UserState != null && (Boolean)e.UserState;
                if (temp)
                {
                    this.uxBusyIndicator.Hide();
                }
                if (e.Result.ContainsKey("ActiveDirectoryIntegrated"))
                {
                    var activeDirectory = false;
                    // A value that cannot be parsed leaves activeDirectory false.
                    Boolean.TryParse(e.Result["ActiveDirectoryIntegrated"], out activeDirectory);
                    GlobalData.ActiveDirectoryIntegrated = activeDirectory;
                }
                if (e.Result.ContainsKey("AbilitiesLength"))
                {
                    Byte length = 18;
                    // Byte.TryParse overwrites length in every case: a non-numeric or out-of-range
                    // value such as 300 gives 0.
                    Byte.TryParse(e.Result["AbilitiesLength"], out length);
                    GlobalData.AbilitiesLength = length;
                }
                if (e.Result.ContainsKey("Cultures"))
                {
                    // GlobalData.ProductLimitations must contain LanguageCount at this point.
                    var count = GlobalData.ProductLimitations["LanguageCount"];
                    // Only entries of exactly two characters are kept, then lowercased;
                    // "EN,fa,xyz," gives en and fa.
                    var counts = e.Result["Cultures"].Split(',').Where(n => !String.IsNullOrEmpty(n) && n.Length == 2).Select(n => n.ToLower()).ToList();
                    // The join keeps GlobalData.AvailableCultures order, Take keeps at most
                    // LanguageCount entries, and Aggregate rejoins them with commas. With
                    // available cultures fa, en, ar, the list en, fa and a count of 1, the result
                    // is "fa".
                    Controls.MultiLanguageTextBox.Cultures = GlobalData.AvailableCultures.Join(counts, n => n.Item1, m => m, (k, v) => new { k }).Take((Int32)count).Aggregate("", (result, next) => String.IsNullOrEmpty(result) ? next.k.Item1 : result + "," + next.k.Item1);
                }
                else
                {
                    // Without a Cultures setting, only fa is offered.
                    Controls.MultiLanguageTextBox.Cultures = "fa";
                }
                GlobalData.Settings = new SettingConverter(e.Result);
                this.uxCustomerNameTextBlock.Text = GlobalData.XmlConverter.Convert(GlobalData.Settings.CustomerName);

                this.uxVersionLabel.Text = GlobalClass.GetVersion();

                // Text boxes default to the configured culture, while text blocks follow the
                // thread's current UI culture.
                ItemConverter.DefaultUICulture = GlobalData.Settings.DefaultUICulture.Item1;
                Controls.MultiLanguageTextBlock.UICulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                MultiLanguageTextBox.Default = GlobalData.Settings.DefaultUICulture.Item1;

                // A stored background image is used when it is present and decodes. A null, empty
                // or undecodable one falls back to the image packaged in the controls assembly.
                if (GlobalData.Settings.BackgroundImage != null && GlobalData.Settings.BackgroundImage.Length > 0)
                {
                    try
                    {
                        BitmapImage img = null;

                        img = new BitmapImage();
                        using (var mre = new MemoryStream(GlobalData.Settings.BackgroundImage, 0, GlobalData.Settings.BackgroundImage.Length))
                        {
                            img.SetSource(mre);
                        }

                        this.uxBackgroundImage.Source = img;
                    }
                    catch
                    {
                        this.uxBackgroundImage.Source =
                            new BitmapImage(new Uri("/Minolin.Time.Silverlight.Controls;component/Images/Background.jpg",
                                UriKind.Relative));
                    }
                }
                else
                {
                    this.uxBackgroundImage.Source =
                        new BitmapImage(new Uri("/Minolin.Time.Silverlight.Controls;component/Images/Background.jpg",
                            UriKind.Relative));
                }


                // Directory sign-in sends no credentials (null user, null hash, captcha 0) and
                // happens only on the startup load. After sign-out the user stays on the login
                // screen.
                if (GlobalData.ActiveDirectoryIntegrated)
                {
                    if (!temp)
                    {
                        GlobalData.IsLoggingOff = false;
                        this.uxBusyIndicator.Show(TextResource.Resources.SigningIn, 1);
                        this.prvUserClient.SignInAsync(null, null, 0, null);
                    }
                }
                else
                {
                    this.uxLogInButton.IsEnabled = true;
                    // Without an IsCaptchaEnabled key, the captcha controls keep their current
                    // state.
                    if (e.Result.ContainsKey("IsCaptchaEnabled"))
                    {
                        var captchaEnabled = false;
                        Boolean.TryParse(e.Result["IsCaptchaEnabled"], out captchaEnabled);
                        if (captchaEnabled)
                        {
                            this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
                            this.prvGeneralClient.GetCaptchaAsync();
                        }
                        else
                        {
                            this.uxLoginBorder.Width = 278d;
                            this.uxCaptchaImage.Visibility = Visibility.Collapsed;
                            this.uxCaptchaStackPanel.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
            else
            {
                this.uxMessageText.Text = e.Error.Message + "\r\n" + e.Error.StackTrace;
            }
        }

        /// <summary>
        /// Startup entry. The storyboard must exist before the announcement handler or the toolbar
        /// button use it. The date check starts the settings and sign-in chain.
        /// </summary>
        private void UserControl_Loaded(Object sender, RoutedEventArgs e)
        {
            prvGeneralClient.CheckSystemDateAsync(DateTime.Today);
            prvAnnouncementStoryBoard = new Storyboard();
        }

        private void uxProgramingSubMenu_Click(Object sender, EventArgs e)
        {
            var irregularEmployeeWindow = new Shift.IrregularEmployeeWindow();
            irregularEmployeeWindow.Show();
        }

        private void uxRestoreEmployeeSubmenu_Click(Object sender, EventArgs e)
        {
            var restoreEmployeeWindow = new User.RestoreEmployee();
            restoreEmployeeWindow.Show();
        }

        private void UserTimeLine_Click(Object sender, EventArgs e)
        {
            var VeryirregularEmployeeWindow = new Shift.VeryIrrgegularEmployeeWindow();
            VeryirregularEmployeeWindow.Show();
        }

        private void WorkGroupTimeLine_Click(Object sender, EventArgs e)
        {
            var VeryirregularEmployeeWindow = new Shift.VeryIrrgegularGroupWindow();
            VeryirregularEmployeeWindow.Show();
        }

        /// <summary>
        /// Opens the same window as the Control toolbar button.
        /// </summary>
        private void uxInOutControlSubMenu_Click(Object sender, EventArgs e)
        {
            new Request.InOutWindow().Show();
        }

        private void uxIrregularGroupMenuItem_Click(Object sender, EventArgs e)
        {
            var IrregularGroupWindow = new Shift.IrregularGroupWindow();
            IrregularGroupWindow.Show();
        }

        private void uxSerialSubMenu_Click(Object sender, EventArgs e)
        {
            new SerialChildWindow().Show();
        }

        private void uxBaseInfoSubMenu_Click(Object sender, EventArgs e)
        {
            new BaseInfoWindow().Show();
        }

        private void uxRequestReportSubMenu_Click(Object sender, EventArgs e)
        {
            new Report.RequestReportChildWindow().Show();
        }

        private void uxDateTypeCheckBox_Click(Object sender, RoutedEventArgs e)
        {
            var value = (sender as CheckBox).IsChecked;
            // Evaluates to true only when the box is checked; unchecked or indeterminate (null)
            // gives false.
            GlobalData.IsGregorian = value.GetValueOrDefault() == true ? value.HasValue : false;
        }

        #region "Ignore Events"

        private void uxLoginGrid_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
        }

        private void uxBusyIndicator_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
        }
        #endregion

        private void uxCaptchaTextBox_KeyDown(Object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Fetches a new captcha on request. The reply goes to
        /// PrvGeneralClient_GetCaptchaCompleted, which replaces the image and prvCaptchaID.
        /// </summary>
        private void uxCaptchaButton_Click(Object sender, RoutedEventArgs e)
        {
            this.uxBusyIndicator.Show(TextResource.Resources.WaitMessage, 1);
            this.prvGeneralClient.GetCaptchaAsync();
        }

        private void uxRequestTrackingSubmenu_Click(Object sender, EventArgs e)
        {
            new Request.RequestTracking().Show();
        }
    }
}
