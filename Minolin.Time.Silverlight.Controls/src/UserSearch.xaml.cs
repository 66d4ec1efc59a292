/*
 * A user picker control that resolves a user either from a typed personnel code or from an
 * assigned UserID, using asynchronous calls on a shared UserServiceClient. Each lookup result
 * lands in the UserInfo dependency property. That property's change callback raises UserIDChanged,
 * writes UserID back and fills the text box and data context. The UserID and UserInfo callbacks
 * write to each other, so prvSuppressUserIDChanged is raised around those cross-writes to stop a
 * write-back loop or a second fetch. Negative UserID values in service results are status codes,
 * and each is turned into a visible message instead of a selected user.
 */
using System;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System.ComponentModel;
using System.Windows.Input;
using Solmevel.Silverlight.Localization;
using Minolin.Time.Silverlight.General;
using System.Windows;
using Solmevel.Silverlight;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// مورد استفاده برای دریافت کاربر
    /// </summary>
    public partial class UserSearchControl
    {
        #region Fields & Properties & Constructor & Initializer ...

        /// <summary>
        /// Created only outside the design tool, with both completion handlers attached once in the
        /// constructor; in the designer it stays null.
        /// </summary>
        UserServiceClient prvUserServiceClient;
        /// <summary>
        /// True while one property's callback, or the by-ID completion handler, is writing the
        /// other property, so that OnUserIDPropertyChanged returns early and neither fetches again
        /// nor clears UserInfo.
        /// </summary>
        bool prvSuppressUserIDChanged;

        /// <summary>
        /// متغیر کنترل کردن تغییر در کد پرسنلی
        /// </summary>
        public static readonly DependencyProperty UserIDProperty =
            DependencyProperty.Register("UserID", typeof(int?), typeof(UserSearchControl), new PropertyMetadata(OnUserIDPropertyChanged));

        /// <summary>
        /// EVENT
        /// مربوط به هنگام تغییر در کاربر
        /// </summary>
        public event EventHandler<ResultEventArgs> UserIDChanged;

        /// <summary>
        /// متغیر کنترل کردن تغییر در کاربر
        /// </summary>
        public static readonly DependencyProperty UserInfoProperty =
            DependencyProperty.Register("UserInfo", typeof(UserInfo), typeof(UserSearchControl), new PropertyMetadata(OnUserInfoPropertyChanged));

        /// <summary>
        /// گرفتن و تنظیم شناسه کاربر
        /// </summary>
        public int? UserID
        {
            get { return (int?)GetValue(UserIDProperty); }
            set { SetValue(UserIDProperty, value); }
        }

        /// <summary>
        /// گرفتن و تنظیم استفاده از کاربر جاری
        /// </summary>
        public bool IsSetCurrentUser { get; set; }

        /// <summary>
        /// گرفتن و تنظیم مشخصات کاربر
        /// </summary>
        public UserInfo UserInfo
        {
            get { return (UserInfo)GetValue(UserInfoProperty); }
            set { SetValue(UserInfoProperty, value); }
        }

        /// <summary>
        /// Sent as-is to both the by-ID and the by-personnel-code service calls.
        /// </summary>
        public bool UnderPosition { get; set; }

        /// <summary>
        /// Set to true by the constructor and sent to both lookups.
        /// </summary>
        public bool UnderControl { get; set; }

        public SearchMode SearchMode
        {
            get { return (SearchMode)GetValue(SearchModeProperty); }
            set { SetValue(SearchModeProperty, value); }
        }

        /// <summary>
        /// Defaults to Nothing; the lookups read only the JustDelegate bit and pass it on as a
        /// bool.
        /// </summary>
        public static readonly DependencyProperty SearchModeProperty =
            DependencyProperty.Register("SearchMode", typeof(SearchMode), typeof(UserSearchControl), new PropertyMetadata(SearchMode.Nothing));

        public bool? IsDeleted
        {
            get { return (bool?) GetValue(IsDeletedProperty); }
            set { SetValue(IsDeletedProperty, value); }
        }

        /// <summary>
        /// Defaults to false and is passed only to the by-personnel-code lookup, not to the by-ID
        /// one.
        /// </summary>
        public static readonly DependencyProperty IsDeletedProperty =
            DependencyProperty.Register("IsDeleted", typeof(bool?), typeof(UserSearchControl), new PropertyMetadata(false));

        /// <summary>
        /// مقداردهی پاسکال نیم خانواده و نام
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arg"></param>
        static void OnUserIDPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            UserSearchControl lControl = (UserSearchControl)obj;

            #region Fill Information If One is Null

            // The change came from the UserInfo side, which already holds the matching user, so
            // fetching again would be redundant.
            if (lControl.prvSuppressUserIDChanged)
                return;

            if (arg.NewValue == null)
            {
                // Clear UserInfo under suppression so its callback does not write UserID back;
                // that callback still raises UserIDChanged with null and empties the text box.
                lControl.prvSuppressUserIDChanged = true;
                lControl.UserInfo = null;
                lControl.prvSuppressUserIDChanged = false;
                return;
            }

            // اگر برابر مقدار جاری کاربر که تنظیم شده است، باشد.
            if (lControl.IsSetCurrentUser && (int)arg.NewValue == GlobalData.CurrentUser.UserID)
            {
                // Current-user shortcut with no server call; the UserInfo callback then writes the
                // same UserID back under suppression, so this method does not run again.
                lControl.UserInfo = General.GlobalData.CurrentUser;
                return;
            }

            // The result arrives in prvUserServiceClient_GetUserInfoByUserIDCompleted, which sets
            // UserInfo or shows an error.
            lControl.prvUserServiceClient.GetUserInfoByUserIDAsync(General.GlobalData.CurrentUser.Token, (int)arg.NewValue,
                lControl.UnderControl, lControl.UnderPosition, lControl.SearchMode.HasFlag(SearchMode.JustDelegate));

            #endregion
        }

        /// <summary>
        /// مقداردهی کد پرسنلی
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="arg"></param>
        static void OnUserInfoPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs arg)
        {
            UserSearchControl lControl = (UserSearchControl)obj;

            // The event fires before UserID and the display are synchronised, so a handler that
            // reads UserID here still sees the previous value.
            lControl.OnUserIDChanged((UserInfo)arg.NewValue);
            if (arg.NewValue != null)
            {
                if (!lControl.prvSuppressUserIDChanged)
                {
                    // Suppressed so that OnUserIDPropertyChanged does not fetch the user that was
                    // just received.
                    lControl.prvSuppressUserIDChanged = true;
                    lControl.UserID = ((UserInfo)arg.NewValue).UserID;
                    lControl.prvSuppressUserIDChanged = false;
                }
                // A valid user hides any earlier error message.
                lControl.uxMessageContainer.Visibility = Visibility.Collapsed;
                lControl.uxPersonelCodeTextBox.Text = ((UserInfo)arg.NewValue).PersonelCode;
                lControl.uxRootBorder.DataContext = arg.NewValue;
            }
            else
            {
                // Clearing UserInfo also clears UserID, unless the clear itself started from a
                // UserID change.
                if (!lControl.prvSuppressUserIDChanged)
                {
                    lControl.prvSuppressUserIDChanged = true;
                    lControl.UserID = null;
                    lControl.prvSuppressUserIDChanged = false;
                }
                // The message container is left as it is here, so an error shown alongside the
                // clear stays visible.
                lControl.uxPersonelCodeTextBox.Text = "";
                lControl.uxRootBorder.DataContext = null;
            }
        }

        public UserSearchControl()
        {
            InitializeComponent();
            UnderControl = true;
            uxRootBorder.DataContext = null;

            // Returning early leaves prvUserServiceClient null in the designer, where no service
            // calls can be made.
            if (DesignerProperties.IsInDesignTool)
                return;

            prvUserServiceClient = new UserServiceClient();
            prvUserServiceClient.GetUserInfoByPersonelCodeCompleted += prvUserServiceClient_GetUserInfoByPersonelCodeCompleted;
            prvUserServiceClient.GetUserInfoByUserIDCompleted += prvUserServiceClient_GetUserInfoByUserIDCompleted;
        }

        void prvUserServiceClient_GetUserInfoByUserIDCompleted(object sender, GetUserInfoByUserIDCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            // The whole handler runs suppressed: the UserID = null writes below do not cascade,
            // which is why UserInfo is cleared explicitly as well. On success, UserID already
            // holds the requested ID, so no write-back is needed.
            prvSuppressUserIDChanged = true;
            if (e.Error == null)
            {
                // Status codes: -1 means the fetch failed and -2 means no such user; any other
                // value is a real user.
                if (e.Result.UserID == -1)
                {
                    UserID = null;
                    UserInfo = null;
                    Message.Text = Minolin.Time.TextResource.Resources.FetchException;
                    uxMessageContainer.Visibility = Visibility.Visible;
                }
                else if (e.Result.UserID == -2)
                {
                    UserID = null;
                    UserInfo = null;
                    Message.Text = Minolin.Time.TextResource.Resources.UserNotFound;
                    uxMessageContainer.Visibility = Visibility.Visible;
                }
                else
                    UserInfo = e.Result;
            }
            else
            {
                // A transport failure is reported in e.Error, and e.Result is not read in that
                // case.
                UserID = null;
                UserInfo = null;
                Message.Text = Minolin.Time.TextResource.Resources.ServerConnentionError;
                uxMessageContainer.Visibility = Visibility.Visible;
            }
            // Restored so that later UserID assignments trigger lookups again.
            prvSuppressUserIDChanged = false;
        }

        /// <summary>
        /// مقداردهی اطلاعات کاربر در صورت همخوانی کد پرسنلی
        /// </summary>
        void prvUserServiceClient_GetUserInfoByPersonelCodeCompleted(object sender, GetUserInfoByPersonelCodeCompletedEventArgs e)
        {
            // Not suppressed, so setting UserInfo also updates UserID through its callback,
            // whether to the found ID or to null on any error branch.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // Status codes: -3 means the current role has no access, -1 fetch failure, -2 not
                // found, and -4 a server-chosen message.
                if (e.Result.UserID == -3)
                {
                    UserInfo = null;
                    Message.Text = Minolin.Time.TextResource.Resources.NotAccessAccordingToRole;
                    uxMessageContainer.Visibility = Visibility.Visible;
                }
                else if (e.Result.UserID == -1)
                {
                    UserInfo = null;
                    Message.Text = Minolin.Time.TextResource.Resources.FetchException;
                    uxMessageContainer.Visibility = Visibility.Visible;
                }
                else if (e.Result.UserID == -2)
                {
                    UserInfo = null;
                    Message.Text = Minolin.Time.TextResource.Resources.UserNotFound;
                    uxMessageContainer.Visibility = Visibility.Visible;
                }
                else if (e.Result.UserID == -4)
                {
                    UserInfo = null;
                    // For -4, FirstName carries the name of a text resource whose localized string
                    // becomes the message.
                    var str = e.Result.FirstName;
                    Message.Text = Minolin.Time.TextResource.Resources.ResourceManager.GetString(str);
                    uxMessageContainer.Visibility = Visibility.Visible;
                }
                else
                    UserInfo = e.Result;
            }
            else
            {
                UserInfo = null;
                Message.Text = Minolin.Time.TextResource.Resources.ServerConnentionError;
                uxMessageContainer.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// گرفتن کاربر بر اساس کد پرسنلی
        /// </summary>
        /// <param name="personalCode">کد پرسنلی کاربر</param>
        public void GetData(string personalCode)
        {
            // personalCode must not be null, because Trim would throw; the search then runs as if
            // the button had been clicked.
            uxPersonelCodeTextBox.Text = personalCode.Trim();
            uxSearchButton_Click(null,null);
        }

        /// <summary>
        /// بازنشانی کردن کنترل
        /// </summary>
        public void Reset()
        {
            // Setting null clears UserID, the text box and the data context and raises
            // UserIDChanged; the message is hidden separately because that cascade does not hide
            // it.
            UserInfo = null;
            uxMessageContainer.Visibility = Visibility.Collapsed;
        }

        void OnUserIDChanged(UserInfo user)
        {
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            var lhandler = UserIDChanged;
            if (lhandler != null)
                lhandler(this, new ResultEventArgs(user));
        } 

        #endregion

        #region Eventhandler

        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Current-user shortcut: a trimmed code equal to the current user's personnel code
            // selects that user without a server call.
            if (IsSetCurrentUser && uxPersonelCodeTextBox.Text.Trim() == GlobalData.CurrentUser.PersonelCode)
            {
                UserInfo = GlobalData.CurrentUser;
                return;
            }
            // The trimmed text is written back so the box shows exactly what gets sent; text made
            // only of spaces becomes empty and gets the prompt instead.
            uxPersonelCodeTextBox.Text = uxPersonelCodeTextBox.Text.Trim();
            if (uxPersonelCodeTextBox.Text == string.Empty)
            {
                Message.Text = Minolin.Time.TextResource.Resources.PleaseEnterPersonUserName;
                uxMessageContainer.Visibility = Visibility.Visible;
            }
            else
            {
                // The busy indicator stays up until
                // prvUserServiceClient_GetUserInfoByPersonelCodeCompleted hides it.
                prvUserServiceClient.GetUserInfoByPersonelCodeAsync(General.GlobalData.CurrentUser.Token, uxPersonelCodeTextBox.Text, this.UnderControl, this.UnderPosition, this.SearchMode.HasFlag(SearchMode.JustDelegate), IsDeleted);
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
            }
        }

        private void uxPersonelCodeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same search path as the search button.
            if (e.Key == Key.Enter)
            {
                uxSearchButton_Click(null, null);
            }
        } 

        #endregion

        private void uxAdvancedSearchButton_Click(object sender, RoutedEventArgs e)
        {
            // The callback receives the user picked in the advanced search; a null leaves the
            // current selection unchanged.
            UserAdvanceSearch.Show(delegate(UserInfo u)
                                           {
                                               if (u != null)
                                                   UserInfo = u;
                                           });
        }
    }
}
