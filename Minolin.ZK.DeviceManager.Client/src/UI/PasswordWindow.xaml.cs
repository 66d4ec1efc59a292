/*
 * Dialog that checks, changes or sets the application password kept in ApplicationSettings, with
 * its behavior picked by the PasswordWindowType passed in. Confirming sets DialogResult to true,
 * which ends the dialog with success, while a failed check only shows a status message and keeps
 * it open. The two converters let the XAML show or hide fields and choose the title from that same
 * type.
 */
using System.Windows;
using Solmevel.Presentation;
using Solmevel.Presentation.Markup;
using System.Windows.Controls;
using Minolin.ZK.DeviceManager.Client.Common;
using System;

namespace Minolin.ZK.DeviceManager.Client.UI
{
    public partial class PasswordWindow : Window
    {
        private PasswordWindowType prvType;

        /// <summary>
        /// ShowInTaskbar is turned on for every type except ChangePassword.
        /// </summary>
        public PasswordWindow(PasswordWindowType type)
        {
            prvType = type;
            InitializeComponent();
            this.DataContext = new PasswordViewModel(type);
            if (type != PasswordWindowType.ChangePassword)
            {
                this.ShowInTaskbar = true;
            }
        }

        private void uxOkButton_Click(object sender, RoutedEventArgs e)
        {
            // Succeeds only when the typed text equals the stored password; a wrong entry clears
            // the box for another try.
            if (prvType == PasswordWindowType.Authenticate)
            {
                if (uxCurrentPassword.Password == ApplicationSettings.Instance.Password)
                {
                    this.DialogResult = true;
                }
                else
                {
                    uxStatusBarLabel.Text = "رمز وارد شده صحیح نمی باشد.";
                    uxCurrentPassword.Password = "";
                }
            }
            else if (prvType == PasswordWindowType.ChangePassword)
            {
                // Checks, in order, the current password, a non-empty new password and a matching
                // repeat; only when all pass is the new one stored and saved.
                if (uxCurrentPassword.Password != ApplicationSettings.Instance.Password)
                {
                    uxStatusBarLabel.Text = "رمز کنونی وارد شده صحیح نمی باشد.";
                    uxCurrentPassword.Password = "";
                }
                else if (string.IsNullOrEmpty(uxNewPassword.Password))
                {
                    uxStatusBarLabel.Text = "لطفا رمز جدید را وارد کنید.";
                }
                else if (uxNewPassword.Password != uxRepeatPassword.Password)
                {
                    uxStatusBarLabel.Text = "رمز جدید و تکرار آن یکی نیست.";
                }
                else
                {
                    ApplicationSettings.Instance.Password = uxNewPassword.Password;
                    ApplicationSettings.Instance.SaveData();
                    this.DialogResult = true;
                }
            }
            else
            {
                // Any other type, such as FirstTime, sets a password without asking for the
                // current one.
                if (string.IsNullOrEmpty(uxNewPassword.Password))
                {
                    uxStatusBarLabel.Text = "لطفا رمز جدید را وارد کنید.";
                }
                else if (uxNewPassword.Password != uxRepeatPassword.Password)
                {
                    uxStatusBarLabel.Text = "رمز جدید و تکرار آن یکی نیست.";
                }
                else
                {
                    ApplicationSettings.Instance.Password = uxNewPassword.Password;
                    ApplicationSettings.Instance.SaveData();
                    this.DialogResult = true;
                }
            }
        }

        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Focuses the first field the user must fill: the new password when setting it for the
            // first time.
            if (prvType == PasswordWindowType.FirstTime)
            {
                uxNewPassword.Focus();
            }
            else
            {
                uxCurrentPassword.Focus();
            }
        }
    }

    /// <summary>
    /// Collapses the bound element when the window type equals the converter parameter and shows it
    /// otherwise; converting back is not supported.
    /// </summary>
    public class TypeToVisibilityConverter : Solmevel.Presentation.Markup.MarkupValueConverterBase<PasswordWindowType, System.Windows.Visibility, PasswordWindowType>
    {

        protected override PasswordWindowType ConvertBackOverride(System.Windows.Visibility value, PasswordWindowType parameters)
        {
            throw new NotSupportedException();
        }

        protected override System.Windows.Visibility ConvertOverride(PasswordWindowType value, PasswordWindowType parameters)
        {
            if (value == parameters)
            {
                return System.Windows.Visibility.Collapsed;
            }
            else
                return System.Windows.Visibility.Visible;
        }
    }

    public class TypeToTitleConverter : Solmevel.Presentation.Markup.MarkupValueConverterBase<PasswordWindowType, string>
    {

        protected override PasswordWindowType ConvertBackOverride(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Authenticate and ChangePassword get their own titles, and every other type gets the
        /// third.
        /// </summary>
        protected override string ConvertOverride(PasswordWindowType value)
        {
            if (value == PasswordWindowType.Authenticate)
            {
                return "رمز ورود";
            }
            else if (value == PasswordWindowType.ChangePassword)
            {
                return "تغییر رمز";
            }
            else
            {
                return "تعیین رمز ورود";
            }
        }
    }
}
