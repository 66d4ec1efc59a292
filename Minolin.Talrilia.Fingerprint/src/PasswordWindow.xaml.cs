/*
 * Shows a password dialog in one of three modes and checks or stores the password in
 * Program.InternalData.Password. The window picks the mode when it is built: an explicit change
 * request wins, a null stored password means first-time creation, and otherwise the user must
 * authenticate. It passes that mode to PasswordViewModel, which sets the title and which password
 * boxes are visible. On OK the view model reads the boxes straight from the window, compares
 * hashes and saves a new hash with SaveData. A successful authenticate or first-time entry opens a
 * new MainWindow before the dialog closes; a successful change only closes it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Presentation;

namespace Minolin.Talrilia.Fingerprint
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        /// <summary>
        /// Mode chosen in the constructor and read again in Window_Loaded to decide which box gets
        /// focus.
        /// </summary>
        private PasswordWindowType prvType;

        public PasswordWindow()
            : this(false)
        {
        }

        public PasswordWindow(bool changePassword)
        {
            InitializeComponent();

            // The change request is checked first, so it applies even when no password is stored;
            // in that case OK reports an incorrect current password, because a hash string never
            // equals null.
            if(changePassword)
                prvType = PasswordWindowType.ChangePassword;
            else if (Program.InternalData.Password == null)
                prvType = PasswordWindowType.FirstTime;
            else
            {
                prvType = PasswordWindowType.Authenticate;
            }

            this.DataContext = new PasswordViewModel(this, prvType);

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // First-time mode collapses the current-password box, so focus goes to the
            // new-password box instead.
            if (prvType == (PasswordWindowType.FirstTime))
                uxNewPasswordBox.Focus();
            else
                uxPasswordBox.Focus();
        }


    }


    /// <summary>
    /// Keeps a reference to the window because OK reads the password boxes directly from its named
    /// controls rather than through bound properties.
    /// </summary>
    public class PasswordViewModel : PresentationEntity
    {
        private PasswordWindow prvPasswordWindow;
        private PasswordWindowType prvType;

        public PasswordViewModel(PasswordWindow passwordWindow, PasswordWindowType type)
        {
            prvPasswordWindow = passwordWindow;
            // Authenticate shows only the current-password box, change shows all three, and first
            // time hides the current one. An enum value not listed here leaves the title and
            // visibilities unset.
            switch (type)
            {
                case PasswordWindowType.Authenticate:
                    Title = Properties.Resources.Authenticate;
                    CurrentPasswordVisibility = Visibility.Visible;
                    NewPasswordVisibility = Visibility.Collapsed;
                    RepeatPasswordVisibility = Visibility.Collapsed;
                    break;
                case PasswordWindowType.ChangePassword:
                    Title = Properties.Resources.ChangePassword;
                    CurrentPasswordVisibility = Visibility.Visible;
                    NewPasswordVisibility = Visibility.Visible;
                    RepeatPasswordVisibility = Visibility.Visible;
                    break;
                case PasswordWindowType.FirstTime:
                    Title = Properties.Resources.CreatePassword;
                    CurrentPasswordVisibility = Visibility.Collapsed;
                    NewPasswordVisibility = Visibility.Visible;
                    RepeatPasswordVisibility = Visibility.Visible;
                    break;
            }
            prvType = type;
        }

        public string Title
        {
            // Values are stored through the base class's GetValue and SetValue rather than backing
            // fields.
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// OK sets this to the resource text for the first check that fails; it is not cleared on
        /// success because the window then closes.
        /// </summary>
        public string StatusMessage
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }


        public Visibility CurrentPasswordVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        public Visibility NewPasswordVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        public Visibility RepeatPasswordVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Checks input for the current mode and sets StatusMessage at the first failing check,
        /// leaving the dialog open; close becomes true only when every check passes. Empty input is
        /// rejected before any hashing, and stored and entered passwords are compared as hash
        /// strings.
        /// </summary>
        private void OK()
        {
            bool close = false;

            switch (prvType)
            {
                case PasswordWindowType.Authenticate:
                    if (prvPasswordWindow.uxPasswordBox.Password == "")
                        StatusMessage = Properties.Resources.InvalidPassword;
                    else
                        if (Program.InternalData.Password == Hash(prvPasswordWindow.uxPasswordBox.Password))
                            close = true;
                        else
                            StatusMessage = Properties.Resources.ApplicationIncorrectPassword;
                    break;
                case PasswordWindowType.ChangePassword:
                    if (prvPasswordWindow.uxPasswordBox.Password == "")
                        StatusMessage = Properties.Resources.InvalidPassword;
                    else
                    {
                        if (Program.InternalData.Password == Hash(prvPasswordWindow.uxPasswordBox.Password))
                        {
                            if (prvPasswordWindow.uxNewPasswordBox.Password == "")
                                StatusMessage = Properties.Resources.InvalidNewPassword;
                            else
                            {
                                // New and repeat must be exactly equal strings. The stored hash is
                                // replaced only after the current password has matched.
                                if (prvPasswordWindow.uxNewPasswordBox.Password == prvPasswordWindow.uxRepeatPasswordBox.Password)
                                {
                                    Program.InternalData.Password = Hash(prvPasswordWindow.uxNewPasswordBox.Password);
                                    // If SaveData throws, the exception propagates before close is
                                    // set, so the dialog stays open.
                                    Program.InternalData.SaveData();
                                    close = true;
                                }
                                else
                                {
                                    StatusMessage = Properties.Resources.NonSimilarPasswords;
                                }
                            }
                        }
                        else
                        {
                            StatusMessage = Properties.Resources.IncorrectCurrentPassword;
                        }
                    }
                    break;
                case PasswordWindowType.FirstTime:
                    if (prvPasswordWindow.uxNewPasswordBox.Password == "")
                        StatusMessage = Properties.Resources.InvalidNewPassword;
                    else
                    {
                        if (prvPasswordWindow.uxNewPasswordBox.Password == prvPasswordWindow.uxRepeatPasswordBox.Password)
                        {
                            Program.InternalData.Password = Hash(prvPasswordWindow.uxNewPasswordBox.Password);
                            Program.InternalData.SaveData();
                            close = true;

                        }
                        else
                        {
                            StatusMessage = Properties.Resources.NonSimilarPasswords;
                        }
                    }
                    break;
            }

            if (close)
            {
                // Only authenticate and first-time success create a MainWindow, assign it as the
                // application's main window and show it before this dialog closes.
                if (prvType != PasswordWindowType.ChangePassword)
                {
                    Program.App.MainWindow = new MainWindow();
                    Program.App.MainWindow.Show();
                }
                prvPasswordWindow.Close();
            }
        }
        /// <summary>
        /// Closes the dialog without saving anything or opening MainWindow.
        /// </summary>
        private void Cancel()
        {
            prvPasswordWindow.Close();
        }
        /// <summary>
        /// Encodes the password as UTF-8, takes its 20-byte SHA-1 digest and returns it as Base64.
        /// Twenty bytes give 7 four-character groups, so the result is 28 characters ending in one
        /// '='. The same input always gives the same string, which the equality checks in OK depend
        /// on.
        /// </summary>
        private string Hash(string password)
        {
            var passwordByte = Encoding.UTF8.GetBytes(password);
            System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
            return Convert.ToBase64String(sha1.ComputeHash(passwordByte));
        }
    }
}
