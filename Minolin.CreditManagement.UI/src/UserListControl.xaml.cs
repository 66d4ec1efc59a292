/*
 * Lists user accounts, filters them through a server search and runs actions on one user at a
 * time, all through a single ClientSocketClass instance. Each button handler checks that a row is
 * selected, often asks for confirmation, shows the busy indicator and starts an async request. The
 * matching Completed handler hides the indicator and then updates the view model, or shows an
 * error box; transport errors are also logged first. The add, edit, settlement and report buttons
 * open modal windows instead of calling the socket. The shared state is prvViewModel, which is
 * also the DataContext and which the reset button replaces.
 */
using Solmevel;
using static Solmevel.Extention;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for UserListControl.xaml
    /// </summary>
    public partial class UserListControl : UserControl
    {
        /// <summary>
        /// Lives as long as the control. The constructor wires all six completion events to it, so
        /// every request sent from here reports back through the handlers below.
        /// </summary>
        ClientSocketClass prvClientSocket;
        /// <summary>
        /// Always the same object as DataContext. uxResetButton_Click swaps both together, so any
        /// reference kept to the old model would point at one the screen no longer shows.
        /// </summary>
        UserSearchViewModel prvViewModel;

        public UserListControl()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvViewModel = new UserSearchViewModel();
            DataContext = prvViewModel;

            // The handlers are attached before the first request at the end of the constructor, so
            // its completion cannot arrive unobserved.
            prvClientSocket.RemoveUserCompleted += prvClientSocket_RemoveUserCompleted;
            prvClientSocket.GetUsersCompleted += prvClientSocket_GetUsersCompleted;
            prvClientSocket.GetAccessTemplatesCompleted += prvClientSocket_GetAccessTemplatesCompleted;
            prvClientSocket.UserChangeStatusCompleted += prvClientSocket_UserChangeStatusCompleted;
            prvClientSocket.RevokeSettlementCompleted += prvClientSocket_RevokeSettlementCompleted;
            prvClientSocket.UserResetPasswordCompleted += prvClientSocket_UserResetPasswordCompleted;

            // At startup only access templates are requested. Users is filled by the GetUsers
            // completion, and only the search button starts that request.
            this.uxBusyIndicator.Show();
            prvClientSocket.GetAccessTemplatesAsync(App.Token);
        }
        /// <summary>
        /// All six completion handlers share one shape. They hide the indicator, then check
        /// e.Error, then check e.Result. Any Result other than the ones handled is turned into text
        /// by App.GetMessage. Here success needs no visible change.
        /// </summary>
        void prvClientSocket_UserResetPasswordCompleted(object sender, ClientSocketClass.UserResetPasswordCompletedEventArgs e)
        {
            // The indicator is hidden before any branch, so success, a refused result and a
            // transport error all clear what the click handler showed.
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                // A transport error has no meaningful Result. It is logged with the handler's
                // name, and the box gets App.GetMessage(null) instead of a result code.
                Program.Logger.AddLog("prvClientSocket_UserResetPassword", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        void prvClientSocket_RevokeSettlementCompleted(object sender, ClientSocketClass.RevokeSettlementCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // AlreadyUserIsNotSettle is tested before the generic branch. It is shown with the
                // Hand icon and no title, as a notice rather than an error.
                if (e.Result == Result.AlreadyUserIsNotSettle)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "تسویه حسابی برای این کاربر وجود ندارد", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Hand);
                }
                else if (e.Result == Result.Success)
                {
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_RevokeSettlement", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        /// <summary>
        /// The row's Status changes only once the server reports success, so a refused or failed
        /// request leaves the old status shown.
        /// </summary>
        void prvClientSocket_UserChangeStatusCompleted(object sender, ClientSocketClass.UserChangeStatusCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The row and its new status come back as UserState, which is the fourth
                    // argument of UserChangeStatusAsync, not as a server value. Both call sites
                    // pass a Tuple<User, bool>, so the cast holds. It is applied to the row that
                    // was sent with the request.
                    Tuple<User, bool> state = (Tuple<User, bool>)e.UserState;
                    state.Item1.Status = state.Item2;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_UserChangeStatus", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        void prvClientSocket_GetAccessTemplatesCompleted(object sender, ClientSocketClass.GetAccessTemplatesCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // Replaces the whole collection instead of filling the old one, so a template
                    // object chosen earlier may no longer be one of its items.
                    prvViewModel.AccessTemplates = e.AccessTemplates.ToObservableCollection();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetAccessTemplates", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        void prvClientSocket_GetUsersCompleted(object sender, ClientSocketClass.GetUsersCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The search result replaces the list wholesale. Rows from earlier searches
                    // are no longer in prvViewModel.Users after this.
                    prvViewModel.Users = e.Users.ToObservableCollection();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_GetUsers", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }
        /// <summary>
        /// Removal has three outcomes. On success the row is taken out of the list.
        /// DocumentCouldNotFound offers to reload the server's copy. Anything else shows an error.
        /// </summary>
        void prvClientSocket_RemoveUserCompleted(object sender, ClientSocketClass.RemoveUserCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {

                if (e.Result == Result.Success)
                {
                    // UserState is the row that was selected when the request was sent.
                    prvViewModel.Users.Remove((User)e.UserState);
                }
                else if (e.Result == Result.DocumentCouldNotFound)
                {
                    // On this result e.User holds the server's current copy of the user. The row
                    // is changed only if the operator answers Yes, and nothing is deleted in
                    // either case.
                    if (ExMessageBoxWpf.ShowMessageBox(this, "در حین عملیات شما، کاربر دیگری شخص موردنظر شما را ویرایش نمود.آیا می خواهید آخرین تغییرات را دریافت نمایید؟", "هشدار",
                                      MessageBoxFaButtons.YesNo,
                                      MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        // First throws InvalidOperationException when no row has the returned ID.
                        // The fields are then copied onto the existing object rather than swapping
                        // in e.User, so that row object stays in the list.
                        User s = prvViewModel.Users.First(n => n.ID == e.User.ID);
                        s.FirstName = e.User.FirstName;
                        s.LastName = e.User.LastName;
                        s.UserName = e.User.UserName;
                        s.Status = e.User.Status;
                        s.ID = e.User.ID;
                        // Writes into the row's existing AccessTemplate instead of replacing the
                        // reference, which needs s.AccessTemplate to be non-null.
                        s.AccessTemplate.ID = e.User.AccessTemplate.ID;
                        s.AccessTemplate.Name = e.User.AccessTemplate.Name;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                Program.Logger.AddLog("Error in prvClientSocket_RemoveUser", e.Error);
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
        }

        /// <summary>
        /// Passing null opens the window for a new user. Its dialog result is not read and the list
        /// is not refreshed, so the new user shows only after another search.
        /// </summary>
        private void uxAddButton_Click(object sender, RoutedEventArgs e)
        {
            UserWindow window = new UserWindow(null);
            window.ShowDialog();
        }

        private void uxEditButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedUser != null)
            {
                // Users are matched by ID to App.CurrentUser, so the signed-in account can't be
                // edited from this list.
                if (prvViewModel.SelectedUser.ID != App.CurrentUser.ID)
                {
                    UserWindow window = new UserWindow(prvViewModel.SelectedUser);
                    window.Title = "ویرایش کاربر";
                    // ShowDialog returns bool?. Only true copies values back; false or null leaves
                    // the row as it was.
                    if (window.ShowDialog() == true)
                    {
                        // Finds the row by the selected user's ID and copies the window's values
                        // onto it. Status is not among the copied fields.
                        User user = prvViewModel.Users.First(n => n.ID == prvViewModel.SelectedUser.ID);
                        user.FirstName = window.ViewModel.FirstName;
                        user.LastName = window.ViewModel.LastName;
                        user.UserName = window.ViewModel.UserName;
                        // The ID is taken from OrginalUser, the window's record of the user it was
                        // opened for, not from an edited field.
                        user.ID = window.ViewModel.OrginalUser.ID;
                        user.AccessTemplate.ID = window.ViewModel.SelectedAccesssTemplate.ID;
                        user.AccessTemplate.Name = window.ViewModel.SelectedAccesssTemplate.Name;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "شماامکان ویرایش اطلاعات خودتان را ندارید");
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Toggles the selected user's status. Deactivating needs a confirmation; activating does
        /// not. The signed-in user can't change their own status.
        /// </summary>
        private void uxStatusChangeButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedUser != null)
            {

                if (prvViewModel.SelectedUser.ID == App.CurrentUser.ID)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "شما نمی توانید خودتان را غیرفعال نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Hand);
                    return;
                }
                // Status is a bool?. Only true counts as active, so a null or false status falls
                // to the else branch and sends true.
                if (prvViewModel.SelectedUser.Status.HasValue && prvViewModel.SelectedUser.Status.Value == true)
                {
                    if (ExMessageBoxWpf.ShowMessageBox(
                        this,
                        "آیا جهت غیر فعال کردن کاربر موردنظر اطمینان دارید؟",
                        "",
                        MessageBoxFaButtons.YesNo,
                        MessageBoxFaIcon.Question) == MessageResult.Yes)
                    {
                        uxBusyIndicator.Show();
                        // The third argument is the requested status. The fourth comes back as
                        // UserState and carries the row and status written on success.
                        prvClientSocket.UserChangeStatusAsync(App.Token, prvViewModel.SelectedUser.ID, false, Tuple.Create(prvViewModel.SelectedUser, false));
                    }
                }
                else
                {
                    uxBusyIndicator.Show();
                    prvClientSocket.UserChangeStatusAsync(App.Token, prvViewModel.SelectedUser.ID, true, Tuple.Create(prvViewModel.SelectedUser, true));
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Deletion goes through RemoveUserAsync after a Yes/No confirmation. The row leaves the
        /// list only in the completion handler, after the server confirms.
        /// </summary>
        private void uxRemoveButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedUser != null)
            {
                if (ExMessageBoxWpf.ShowMessageBox(
            this,
            "آیا جهت حذف کاربر اطمینان دارید؟",
            "تاییدیه",
            MessageBoxFaButtons.YesNo,
            MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    User user = prvViewModel.SelectedUser;
                    // C# cannot pass a property by ref, so the selected user is first copied into
                    // a local. The row also goes as userState, for the completion to remove.
                    prvClientSocket.RemoveUserAsync(App.Token, ref user, user);

                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Opens the settlement window for the selected user's ID. Nothing in this list is
        /// refreshed afterwards.
        /// </summary>
        private void uxSettlementButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedUser != null)
            {
                SettlementWindow window = new SettlementWindow(prvViewModel.SelectedUser.ID);
                window.ShowDialog();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Unlike status change and password reset, this action has no check that blocks the
        /// signed-in user's own account.
        /// </summary>
        private void uxSettlementCancelationButton_Click(object sender, RoutedEventArgs e)
        {

            if (prvViewModel.SelectedUser != null)
            {
                if (ExMessageBoxWpf.ShowMessageBox(
            this,
            "آیا از لغو تسویه حساب کاربر اطمینان دارید؟",
            "هشدار",
            MessageBoxFaButtons.YesNo,
            MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    // Only the ID is sent and no userState is passed. The completion handler
                    // changes no row, it only reports the result.
                    prvClientSocket.RevokeSettlementAsync(App.Token, prvViewModel.SelectedUser.ID);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        private void uxResetPassword_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedUser != null)
            {
                // The signed-in user is refused before the confirmation, and the early return
                // keeps the busy indicator from being shown.
                if (prvViewModel.SelectedUser.ID == App.CurrentUser.ID)
                {
                    ExMessageBoxWpf.ShowMessageBox(this, "شما دسترسی به بازنویسی رمز عبور خود را ندارید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                    return;
                }
                if (ExMessageBoxWpf.ShowMessageBox(
                    this,
                    "آیا از بازنویسی رمز عبور کاربر انتخاب شده اطمینان دارید؟",
                    "",
                    MessageBoxFaButtons.YesNo,
                    MessageBoxFaIcon.Question) == MessageResult.Yes)
                {
                    uxBusyIndicator.Show();
                    prvClientSocket.UserResetPasswordAsync(App.Token, prvViewModel.SelectedUser.ID);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        private void uxViewButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel.SelectedUser != null)
            {
                UserTransactionDenotativeReportWindow denotativeReportWindow = new UserTransactionDenotativeReportWindow(prvViewModel.SelectedUser.ID);
                denotativeReportWindow.ShowDialog();
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا کاربری را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
            }
        }

        /// <summary>
        /// Builds a server-side search from the filter panel. Each filter counts only when its
        /// checkbox is set. All four text and template checks run before any pattern is built, so
        /// one bad field stops the whole search before a request is sent. Unchecked filters stay
        /// null in the call.
        /// </summary>
        private void uxSearchButton_Click(object sender, RoutedEventArgs e)
        {

            string firstNameLike = null;
            string lastNameLikes = null;
            string userNameLike = null;
            int? accessTemplateID = null;
            bool? status = null;

            // A match-mode index below 0 means no mode is chosen. Null or whitespace-only text is
            // refused as well. The null test comes before Trim, so Trim never runs on null.
            if (prvViewModel.FirstNameCheckBox && ((prvViewModel.FirstNameComboBox < 0 || prvViewModel.FirstName == null) || prvViewModel.FirstName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا فیلدهای مربوط به نام را تکمیل نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (prvViewModel.LastNameCheckBox && ((prvViewModel.LastNameComboBox < 0 || prvViewModel.LastName == null) || prvViewModel.LastName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا فیلدهای مربوط به نام خانوادگی را تکمیل نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (prvViewModel.UserNameCheckBox && ((prvViewModel.UserNameComboBox < 0 || prvViewModel.UserName == null) || prvViewModel.UserName.Trim() == string.Empty))
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا فیلدهای مربوط به نام کاربری را تکمیل نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }
            if (prvViewModel.AccessTemplateCheckBox && prvViewModel.SelectedAccessTemplate == null)
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا فیلدهای مربوط به سطح دسترسی را تکمیل نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning);
                return;
            }


            if (prvViewModel.FirstNameCheckBox)
            {
                // The combo index picks where % wildcards go. With the text "Ali", index 0 gives
                // "%Ali%", 1 gives "Ali%" and 2 gives "%Ali". An index above 2 passes the earlier
                // check but matches no case, so the pattern stays null and the filter is dropped.
                switch (prvViewModel.FirstNameComboBox)
                {
                    case 0:
                        // The text goes through App.PersianCharacters before the wildcards are
                        // added. The last name and user name blocks below follow the same scheme.
                        firstNameLike = "%" + App.PersianCharacters(prvViewModel.FirstName) + "%";
                        break;
                    case 1:
                        firstNameLike = App.PersianCharacters(prvViewModel.FirstName) + "%";
                        break;
                    case 2:
                        firstNameLike = "%" + App.PersianCharacters(prvViewModel.FirstName);
                        break;
                }
            }

            if (prvViewModel.LastNameCheckBox)
            {

                switch (prvViewModel.LastNameComboBox)
                {
                    case 0:
                        lastNameLikes = "%" + App.PersianCharacters(prvViewModel.LastName) + "%";
                        break;
                    case 1:
                        lastNameLikes = App.PersianCharacters(prvViewModel.LastName) + "%";
                        break;
                    case 2:
                        lastNameLikes = "%" + App.PersianCharacters(prvViewModel.LastName);
                        break;
                }
            }

            if (prvViewModel.UserNameCheckBox)
            {

                switch (prvViewModel.UserNameComboBox)
                {
                    case 0:
                        userNameLike = "%" + App.PersianCharacters(prvViewModel.UserName) + "%";
                        break;
                    case 1:
                        userNameLike = App.PersianCharacters(prvViewModel.UserName) + "%";
                        break;
                    case 2:
                        userNameLike = "%" + App.PersianCharacters(prvViewModel.UserName);
                        break;
                }
            }

            if (prvViewModel.AccessTemplateCheckBox)
            {
                // The earlier AccessTemplateCheckBox check guarantees SelectedAccessTemplate is
                // non-null here.
                accessTemplateID = prvViewModel.SelectedAccessTemplate.ID;
            }
            if (prvViewModel.StatusCheckBox)
            {
                // Status has no check above. Whatever the view model holds is sent when the box is
                // checked.
                status = prvViewModel.Status;
            }
            this.uxBusyIndicator.Show();
            // The result arrives in prvClientSocket_GetUsersCompleted, which replaces Users and
            // hides the indicator shown just above.
            prvClientSocket.GetUsersAsync(App.Token, firstNameLike, lastNameLikes, userNameLike, accessTemplateID, status);
        }

        private void uxResetButton_Click(object sender, RoutedEventArgs e)
        {
            // A fresh view model clears every filter, the selection and the listed users at once.
            // DataContext must be set again so the bindings follow the new object.
            prvViewModel = new UserSearchViewModel();
            DataContext = prvViewModel;
            this.uxBusyIndicator.Show();
            // Templates are fetched again because the collection loaded earlier belonged to the
            // replaced model. The completion stores them on the new prvViewModel.
            prvClientSocket.GetAccessTemplatesAsync(App.Token);
        }
    }
}
