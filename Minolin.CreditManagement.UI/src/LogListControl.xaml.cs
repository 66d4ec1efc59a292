/*
 * Shows a filterable list of audit log entries fetched from the server. The constructor builds a
 * client socket and a fresh LogViewModel, binds it as DataContext, starts an async user fetch and
 * fills the fixed action and entity pick lists. The search button checks the optional filters
 * (user, date range, entity, action) and sends only the enabled ones to GetLogsAsync. The two
 * completion handlers hide the busy indicator and either store the returned list or show an error.
 * Reset swaps in a new view model, fetches users again and rebinds. LogViewModel holds all filter
 * state and results.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Minolin.Presentation.Controls;
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.Presentation.Controls;
using Solmevel.ServiceModel;

namespace Minolin.CreditManagement.UI
{ /// <summary>
  /// Interaction logic for LogListControl.xaml
  /// </summary>
  /// 

    public partial class LogListControl : UserControl
    {
        /// <summary>
        /// One socket per control, created in the constructor; its completion events are the only
        /// place the busy indicator is hidden and the user and log lists are filled.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        /// <summary>
        /// Replaced as a whole by reset; the completion handlers read this field when the reply
        /// arrives, so they always write into the current view model.
        /// </summary>
        private LogViewModel prvViewModel;
        public LogListControl()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new LogViewModel();

            this.DataContext = prvViewModel;

            // Both handlers are attached before the first request so the user reply is never
            // missed; reset does not attach them again because they stay bound to this socket.
            prvClientSocket.GetUsersCompleted += prvClientSocket_GetUsersCompleted;
            prvClientSocket.GetLogsCompleted += prvClientSocket_GetLogsCompleted;

            // Hidden again by GetUsersCompleted on every outcome, success or failure.
            uxBusyIndicator.Show();
            prvClientSocket.GetUsersAsync(App.Token);

            {
                // Fixed ID and label pairs for the action filter; the ID of the chosen pair
                // becomes the action argument of GetLogsAsync. Reset builds the same list again,
                // so the two copies must be kept in step.
                prvViewModel.Actions = new List<Solmevel.Presentation.Markup.NameIDPair>{

                 new Solmevel.Presentation.Markup.NameIDPair(0, "افزودن"),
                 new Solmevel.Presentation.Markup.NameIDPair(1, "ویرایش"),
                 new Solmevel.Presentation.Markup.NameIDPair(2, "حذف"),
                 new Solmevel.Presentation.Markup.NameIDPair(3, "تغییر رمز عبور"),
                 new Solmevel.Presentation.Markup.NameIDPair(4, "بازنویسی رمز عبور"),
                 new Solmevel.Presentation.Markup.NameIDPair(5, "تغییر وضعیت"),
                 new Solmevel.Presentation.Markup.NameIDPair(6, "گروهبندی"),
                 new Solmevel.Presentation.Markup.NameIDPair(7, "ورود"),
                 new Solmevel.Presentation.Markup.NameIDPair(8, "تغییر کارت"),
                 new Solmevel.Presentation.Markup.NameIDPair(9, "تمدید اعتبار زمانی"),
                };
            }
            {
                // Fixed pairs with IDs 0 to 11 for the entity filter; the chosen ID becomes the
                // entity argument of GetLogsAsync. Reset holds a second copy that must match this
                // one.
                prvViewModel.Entities = new List<Solmevel.Presentation.Markup.NameIDPair>{

                new Solmevel.Presentation.Markup.NameIDPair(0, "آیتم"),
                new Solmevel.Presentation.Markup.NameIDPair(1, "دستگاه"),
                new Solmevel.Presentation.Markup.NameIDPair(2, "گروه"),
                new Solmevel.Presentation.Markup.NameIDPair(3, "قالب دسترسی"),
                new Solmevel.Presentation.Markup.NameIDPair(4, "تنظیمات"),
                new Solmevel.Presentation.Markup.NameIDPair(5, "مشتری"),
                new Solmevel.Presentation.Markup.NameIDPair(6, "کارت"),
                new Solmevel.Presentation.Markup.NameIDPair(7, "کاربر"),
                new Solmevel.Presentation.Markup.NameIDPair(8, "تسویه حساب"),
                new Solmevel.Presentation.Markup.NameIDPair(9, "استرداد"),
                new Solmevel.Presentation.Markup.NameIDPair(10, "شارژ"),
                new Solmevel.Presentation.Markup.NameIDPair(11, "انتقال اعتبار"),
                };
            }
        }

        /// <summary>
        /// The indicator is hidden first so it clears on every path. A non-null Error means the
        /// call itself failed: it is logged and a generic message is shown. Otherwise any result
        /// other than Succeed is turned into text by App.GetMessage and shown, and Logs keeps its
        /// previous contents.
        /// </summary>
        private void prvClientSocket_GetLogsCompleted(object sender, ClientSocketClass.GetLogsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Succeed)
                {
                    // The whole list is replaced; nothing is merged with earlier results.
                    prvViewModel.Logs = e.Logs;
                }
                else
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetLogs", e.Error, LoggingLevel.Inform);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Same pattern as the log handler, for the list behind the user selector. After a reset
        /// the new view model starts with no users until this reply arrives.
        /// </summary>
        private void prvClientSocket_GetUsersCompleted(object sender, ClientSocketClass.GetUsersCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Minolin.CreditManagement.ClientSocket.Result.Succeed)
                {
                    prvViewModel.Users = e.Users;
                }
                else
                    Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetUsers", e.Error, LoggingLevel.Inform);
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show(App.GetMessage(), "خطا", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// Each filter stays null unless its checkbox is on, and a null argument leaves that
        /// criterion out of the request. Any failed check warns and returns before a request is
        /// sent, so the busy indicator is never left showing. For example, with only the user
        /// filter on and a user of ID 5 selected, the call is GetLogsAsync(token, 5, null, null,
        /// null, null).
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {
            int? _tmpUserID = null;
            DateTime? _tmpFromDate = null;
            DateTime? _tmpToDate = null; 
            int? tmpEntityID = null;
            int? tmpActionID = null;
            // A ticked user filter with no selection stops the search.
            if (prvViewModel.UserNameCheckBox && prvViewModel.SelectedUser == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا کاربری را انتخاب نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            else if (prvViewModel.UserNameCheckBox && prvViewModel.SelectedUser != null)
            {
                _tmpUserID = prvViewModel.SelectedUser.ID;
            }
            // With the date filter on, both ends are required.
            if (prvViewModel.DateTimeCheckBox && (
                prvViewModel.FromDate == null ||
                prvViewModel.ToDate == null))
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا فیلدهای مربوط به تاریخ را تکمیل نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            else if (prvViewModel.DateTimeCheckBox && prvViewModel.FromDate!=null && prvViewModel.ToDate !=null && prvViewModel.ToDate.Value < prvViewModel.FromDate.Value) { 
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا تاریخ انتهایی را بزرگتر یا مساوی تاریخ ابتدایی وارد نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            }
            else if (prvViewModel.FromDate != null && prvViewModel.ToDate != null && (prvViewModel.FromDate.Value.Year < 1621 || prvViewModel.ToDate.Value.Year < 1621))
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا سال را به صورت عدد چهار رقمی وارد نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            if (prvViewModel.DateTimeCheckBox)
            {
                // Safe to read .Value: when the checkbox is on, the branch above has already
                // returned if either date was null.
                _tmpFromDate = prvViewModel.FromDate.Value;
                _tmpToDate = prvViewModel.ToDate.Value;
            }
            // Entity filter: ticked with no selection stops the search; otherwise the pair's ID is
            // sent.
            if (prvViewModel.EntityCheckBox && prvViewModel.SelectedEntity == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا نوع داده را انتخاب نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            else if (prvViewModel.EntityCheckBox && prvViewModel.SelectedEntity != null)
            {
                tmpEntityID = prvViewModel.SelectedEntity.ID;
            }
            // Action filter, handled the same way as the entity filter.
            if (prvViewModel.ActionCheckBox && prvViewModel.SelectedAction == null)
            {
                Minolin.Presentation.Controls.ExMessageBoxWpf.Show("لطفا نوع فعالیت را انتخاب نمایید", "هشدار", Minolin.Presentation.Controls.MessageBoxFaButtons.OK, Minolin.Presentation.Controls.MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            else if (prvViewModel.ActionCheckBox && prvViewModel.SelectedAction != null)
            {
                tmpActionID = prvViewModel.SelectedAction.ID;
            }

            // Shown only after every check has passed; GetLogsCompleted hides it.
            uxBusyIndicator.Show();
            // Argument order is user, action, entity, from date, to date.
            prvClientSocket.GetLogsAsync(App.Token, _tmpUserID, tmpActionID, tmpEntityID, _tmpFromDate, _tmpToDate);
        }

        /// <summary>
        /// Discards all filter choices, selections and results by creating a new view model, then
        /// requests the user list again for it.
        /// </summary>
        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            prvViewModel = new LogViewModel();
            uxBusyIndicator.Show();
            prvClientSocket.GetUsersAsync(App.Token);
            {
                // The new view model starts without pick lists, so both are rebuilt here.
                prvViewModel.Actions = new List<Solmevel.Presentation.Markup.NameIDPair>{

                 new Solmevel.Presentation.Markup.NameIDPair(0, "افزودن"),
                 new Solmevel.Presentation.Markup.NameIDPair(1, "ویرایش"),
                 new Solmevel.Presentation.Markup.NameIDPair(2, "حذف"),
                 new Solmevel.Presentation.Markup.NameIDPair(3, "تغییر رمز عبور"),
                 new Solmevel.Presentation.Markup.NameIDPair(4, "بازنویسی رمز عبور"),
                 new Solmevel.Presentation.Markup.NameIDPair(5, "تغییر وضعیت"),
                 new Solmevel.Presentation.Markup.NameIDPair(6, "گروهبندی"),
                 new Solmevel.Presentation.Markup.NameIDPair(7, "ورود"),
                 new Solmevel.Presentation.Markup.NameIDPair(8, "تغییر کارت"),
                 new Solmevel.Presentation.Markup.NameIDPair(9, "تمدید اعتبار زمانی"),
                };
            }
            {
                prvViewModel.Entities = new List<Solmevel.Presentation.Markup.NameIDPair>{

                new Solmevel.Presentation.Markup.NameIDPair(0, "آیتم"),
                new Solmevel.Presentation.Markup.NameIDPair(1, "دستگاه"),
                new Solmevel.Presentation.Markup.NameIDPair(2, "گروه"),
                new Solmevel.Presentation.Markup.NameIDPair(3, "قالب دسترسی"),
                new Solmevel.Presentation.Markup.NameIDPair(4, "تنظیمات"),
                new Solmevel.Presentation.Markup.NameIDPair(5, "مشتری"),
                new Solmevel.Presentation.Markup.NameIDPair(6, "کارت"),
                new Solmevel.Presentation.Markup.NameIDPair(7, "کاربر"),
                new Solmevel.Presentation.Markup.NameIDPair(8, "تسویه حساب"),
                new Solmevel.Presentation.Markup.NameIDPair(9, "استرداد"),
                new Solmevel.Presentation.Markup.NameIDPair(10, "شارژ"),
                new Solmevel.Presentation.Markup.NameIDPair(11, "انتقال اعتبار"),
                
                };
            }
            // DataContext is set last, after Actions and Entities are filled, because those
            // auto-properties cannot tell bindings about a later change.
            this.DataContext = prvViewModel;
        }
    }

   
   
    /// <summary>
    /// State of the log screen. Most properties go through the base class's GetValue and SetValue
    /// with a string key equal to the property name; a typo in one key would make the getter and
    /// setter use different slots.
    /// </summary>
    public class LogViewModel : DataEntity
    {
        public List<Log> Logs
        {
            get { return this.GetValue<List<Log>>("Logs"); }
            set { this.SetValue<List<Log>>("Logs", value); }
        }

        /// <summary>
        /// Each checkbox flag pairs with a selection or value; when the flag is false, the search
        /// ignores that selection.
        /// </summary>
        public bool UserNameCheckBox
        {
            get { return this.GetValue<bool>("UserNameCheckBox"); }
            set { this.SetValue<bool>("UserNameCheckBox", value); }
        }
        public List<User> Users
        {
            get { return this.GetValue<List<User>>("Users"); }
            set { this.SetValue<List<User>>("Users", value); }
        }
        public User SelectedUser
        {
            get { return this.GetValue<User>("SelectedUser"); }
            set { this.SetValue<User>("SelectedUser", value); }
        }
        
        public bool DateTimeCheckBox
        {
            get { return this.GetValue<bool>("DateTimeCheckBox"); }
            set { this.SetValue<bool>("DateTimeCheckBox", value); }
        }
        /// <summary>
        /// Nullable so an empty date field can be detected; the search rejects a null end only when
        /// the date filter is on.
        /// </summary>
        public DateTime? FromDate
        {
            get { return this.GetValue<DateTime?>("FromDate"); }
            set { this.SetValue<DateTime?>("FromDate", value); }
        }
        public DateTime? ToDate
        {
            get { return this.GetValue<DateTime?>("ToDate"); }
            set { this.SetValue<DateTime?>("ToDate", value); }
        }

        public bool EntityCheckBox
        {
            get { return this.GetValue<bool>("EntityCheckBox"); }
            set { this.SetValue<bool>("EntityCheckBox", value); }
        }
        public Solmevel.Presentation.Markup.NameIDPair SelectedEntity
        {
            get { return this.GetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedEntity"); }
            set { this.SetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedEntity", value); }
        }
        public Solmevel.Presentation.Markup.NameIDPair SelectedAction
        {
            get { return this.GetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedAction"); }
            set { this.SetValue<Solmevel.Presentation.Markup.NameIDPair>("SelectedAction", value); }
        }
        /// <summary>
        /// Entities and Actions are plain auto-properties, unlike the rest, and are set before the
        /// view model is bound.
        /// </summary>
        public List<Solmevel.Presentation.Markup.NameIDPair> Entities
        {
            get;
            set;
        }
        public List<Solmevel.Presentation.Markup.NameIDPair> Actions
        {
            get;
            set;
        }
        public bool ActionCheckBox
        {
            get { return this.GetValue<bool>("ActionCheckBox"); }
            set { this.SetValue<bool>("ActionCheckBox", value); }
        }
    }
}
