/*
 * Adds a new user or edits an existing one through a single ClientSocketClass, whose asynchronous
 * calls report back via completion events wired in the constructor. Construction shows the busy
 * indicator and starts loading access templates; every completion handler hides the indicator
 * again. Apply validates the view model and password boxes, builds a fresh User, then calls
 * AddUserAsync or EditUserAsync depending on whether ViewModel.OrginalUser is set. After an add,
 * the exit flag sent as user state decides whether the dialog closes or resets for another entry.
 * After an edit, a RecordChanged result can load the server's copy instead of closing.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System.Linq;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for UserWindow.xaml
    /// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class UserWindow : Window
    {
        /// <summary>
        /// Privately settable because a successful add-and-continue replaces it with a fresh
        /// instance.
        /// </summary>
        public UserViewModel ViewModel { get; private set; }
        /// <summary>
        /// Cached so a reset view model can get the templates again without another server call.
        /// </summary>
        private List<AccessTemplate> prvAccessTemplates;
        /// <summary>
        /// One socket serves all three requests, so every handler is attached to this instance.
        /// </summary>
        private ClientSocketClass prvClientSocket;	

        public UserWindow(User user)
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            ViewModel = new UserViewModel();
 			// Handlers are attached before the first asynchronous call starts, so its completion
 			// reaches prvClientSocket_GetAccessTemplatesCompleted.
 			prvClientSocket.AddUserCompleted += prvClientSocket_AddUserCompleted;
            prvClientSocket.EditUserCompleted += prvClientSocket_EditUserCompleted;
            prvClientSocket.GetAccessTemplatesCompleted += prvClientSocket_GetAccessTemplatesCompleted;

            uxBusyIndicator.Show();
            prvClientSocket.GetAccessTemplatesAsync(App.Token, null);

            // A null user means add mode; otherwise the fields are copied and the object is kept
            // as OrginalUser for the ID, status and password used on save.
            if (user != null)
            {
                ViewModel.FirstName = user.FirstName;
                ViewModel.LastName = user.LastName;
                ViewModel.UserName = user.UserName;
                ViewModel.OrginalUser = user;
            }
            DataContext = ViewModel;

        }

        /// <summary>
        /// RecordChanged means another edit reached the server first, and e.User carries the
        /// server's current copy.
        /// </summary>
        private void prvClientSocket_EditUserCompleted(object sender, ClientSocketClass.EditUserCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if(e.Result==Result.OK)
                {
                    DialogResult = true;
                }
                else if (e.Result == Result.RecordChanged)
                {
                    // Answering yes keeps the dialog open with the server's values loaded;
                    // answering no still closes it with DialogResult true.
                    if(ExMessageBoxWpf.Show("در حین ویرایش شما، کاربر دیگری تغییراتی را روی کاربر شمااعمال نمود. آیا مایلید آخرین تغییرات را دریافت نمایید؟", "هشدار",MessageBoxFaButtons.YesNo,MessageBoxFaIcon.Question,Window.GetWindow(this))==MessageResult.Yes)
                    {
                        ViewModel.FirstName = e.User.FirstName;
                        ViewModel.LastName = e.User.LastName;
                        ViewModel.UserName = e.User.UserName;
                        // The template is looked up by ID in the already loaded list, so the
                        // templates must have arrived before this runs.
                        ViewModel.SelectedAccesssTemplate = ViewModel.AccessTemplates.First(n => n.ID == e.User.AccessTemplate.ID);
                        // OrginalUser is updated as well because Apply copies ID, Status and
                        // Password from it and passes it to EditUserAsync on the next save.
                        ViewModel.OrginalUser.Password = e.User.Password;
                        ViewModel.OrginalUser.Status = e.User.Status;
                        ViewModel.OrginalUser.FirstName = e.User.FirstName;
                        ViewModel.OrginalUser.LastName = e.User.LastName;
                        ViewModel.OrginalUser.UserName = e.User.UserName;
                        ViewModel.OrginalUser.AccessTemplate = e.User.AccessTemplate;
                    }
                    else
                    {
                        DialogResult = true;
                    }

                }
                else
                {
                    // Non-OK results are turned into text by App.GetMessage; transport errors
                    // below are logged and shown with the null message.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_EditUser", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }

        /// <summary>
        /// In edit mode this also preselects the template whose ID matches the user's, since the
        /// combo list only exists once this call returns.
        /// </summary>
        private void prvClientSocket_GetAccessTemplatesCompleted(object sender, ClientSocketClass.GetAccessTemplatesCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.OK)
                {
                    this.prvAccessTemplates = e.AccessTemplates;
                    ViewModel.AccessTemplates = prvAccessTemplates;
                    if (ViewModel.OrginalUser != null)
                    {
                        ViewModel.SelectedAccesssTemplate = ViewModel.AccessTemplates.First(n => n.ID == ViewModel.OrginalUser.AccessTemplate.ID);
                    }
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
                }
            }
            else
            {
                Program.Logger.AddLog("prvClientSocket_GetAccessTemplates", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
            }
        }
        
		/// <summary>
		/// e.UserState carries the exit flag given to AddUserAsync: true closes the dialog, false
		/// clears it for the next user.
		/// </summary>
		private void prvClientSocket_AddUserCompleted(object sender, ClientSocketClass.AddUserCompletedEventArgs e)
		{
			uxBusyIndicator.Hide();
			if(e.Error == null)
			{
				if(e.Result == Result.OK)
                {
                    if ((bool)e.UserState)
                    {
                        DialogResult = true;
                    }
                    else
                    {
                        // A new view model has OrginalUser null, so the dialog stays in add mode.
                        // DataContext is reassigned so bindings follow the new object.
                        ViewModel = new UserViewModel();
                        // The password boxes are cleared by hand because their contents are read
                        // directly in Apply rather than through the view model.
                        uxPasswordBox.Password = null;
                        uxRepeatPasswordBox.Password = null;
                        ViewModel.AccessTemplates = prvAccessTemplates;
                        DataContext = ViewModel;
                        uxFirstNameTextBox.Focus();
                    }
				}
				else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
				}
			}
			else
            {
                Program.Logger.AddLog("prvClientSocket_AddUser", e.Error, Solmevel.LoggingLevel.Error);
                ExMessageBoxWpf.Show(App.GetMessage(null), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, Window.GetWindow(this));
			}
		}

        /// <summary>
        /// Passes exit false, so a successful add leaves the dialog open for another entry.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(false);
            uxFirstNameTextBox.Focus();
        }

        private void uxSaveExitButton_Click(object sender, RoutedEventArgs e)
        {
            Apply(true);
           
        }
        /// <summary>
        /// Checks run in order. The first failing check shows a warning and returns without
        /// contacting the server, and text made only of spaces counts as empty.
        /// </summary>
        void Apply(bool exit)
        { 
			if(ViewModel.FirstName==null || ViewModel.FirstName.Trim()==string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا نام را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
			if(ViewModel.LastName==null || ViewModel.LastName.Trim()==string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا نام خانوادگی را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
			if(ViewModel.UserName==null || ViewModel.UserName.Trim()==string.Empty)
            {
                ExMessageBoxWpf.Show("لطفا نام کاربری را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            if(ViewModel.SelectedAccesssTemplate==null)
            {
                ExMessageBoxWpf.Show("لطفا یک قالب دسترسی انتخاب نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                return;
            }
            // The password is checked only when adding; an edit keeps whatever OrginalUser holds.
            if(ViewModel.OrginalUser == null)
            {
                if(uxPasswordBox.Password==null || uxPasswordBox.Password.Trim()==string.Empty)
                {
                    ExMessageBoxWpf.Show("لطفا رمز عبور خود را وارد نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    return;
                }
                if(uxRepeatPasswordBox.Password==null || uxRepeatPasswordBox.Password.Trim()==string.Empty)
                {
                    ExMessageBoxWpf.Show("لطفا رمز عبور خود را تکرار نمایید", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    return;
                }
                // The comparison is exact and untrimmed, so "abc" and "abc " count as a mismatch
                // even though both pass the checks above.
                if(uxRepeatPasswordBox.Password!=uxPasswordBox.Password)
                {
                    ExMessageBoxWpf.Show("رمز عبور و تکرار آن با یکدیگر مطابقت ندارند", "", MessageBoxFaButtons.OK, MessageBoxFaIcon.Warning, Window.GetWindow(this));
                    return;
                }
            }

            // A fresh User is built instead of changing OrginalUser. The names pass through
            // App.PersianCharacters, while the user name is only trimmed.
            User user = new User();
            user.FirstName = App.PersianCharacters(ViewModel.FirstName);
            user.LastName = App.PersianCharacters(ViewModel.LastName);
            user.UserName = ViewModel.UserName.Trim();
            if (user.AccessTemplate == null)
            {
                user.AccessTemplate = new AccessTemplate();
            }
            // Only the selected template's ID is sent.
            user.AccessTemplate.ID = ViewModel.SelectedAccesssTemplate.ID;

            if (ViewModel.OrginalUser == null)
            {
                uxBusyIndicator.Show();
		        // New users start with Status true and a password hashed by App.HashPassword
		        // before sending.
		        user.Status = true;
                user.Password = App.HashPassword(uxPasswordBox.Password);
                prvClientSocket.AddUserAsync(App.Token, user,exit);
            }
            else
            {
                uxBusyIndicator.Show();
                // An edit keeps the original ID, status and password, and also sends OrginalUser
                // with a null user state, so the exit flag plays no part here.
                user.ID = ViewModel.OrginalUser.ID;
                user.Status = ViewModel.OrginalUser.Status;
                user.Password = ViewModel.OrginalUser.Password;
                prvClientSocket.EditUserAsync(App.Token, ref user, ViewModel.OrginalUser, null);
            }
        }

       
        /// <summary>
        /// Sets DialogResult false, which closes the dialog without sending anything.
        /// </summary>
        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

    }
}
