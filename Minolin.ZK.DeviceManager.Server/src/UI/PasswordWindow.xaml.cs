/*
 * Runs a password dialog whose behaviour depends on its PasswordWindowType: Authenticate,
 * ChangePassword, or any other mode, such as FirstTime. The constructor keeps the mode and wraps
 * it in a PasswordViewModel as the DataContext, and the two converters map that mode to element
 * visibility and to the window title. On OK the mode picks the checks against
 * GlobalData.Settings.Password. Success sets DialogResult to true, while failure writes a resource
 * message to the status label and leaves the dialog open.
 */
namespace Minolin.ZK.DeviceManager.Server.UI
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Solmevel;
    using Solmevel.Presentation.Markup;
    using Minolin.ZK.DeviceManager.Server.Properties;

    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        /// <summary>
        /// Keeps the mode so the click and load handlers can branch on it after construction.
        /// </summary>
        private PasswordWindowType prvType;

        public PasswordWindow(PasswordWindowType type)
        {
            this.prvType = type;

            InitializeComponent();

            this.DataContext = new PasswordViewModel(type);

            // Only the ChangePassword dialog stays out of the taskbar.
            if (type != PasswordWindowType.ChangePassword)
            {
                this.ShowInTaskbar = true;
            }
        }

        private void uxOkButton_Click(object sender, RoutedEventArgs e)
        {
            // A wrong password clears the box so the user retypes it from scratch.
            if (this.prvType == PasswordWindowType.Authenticate)
            {
                if (this.uxCurrentPassword.Password == GlobalData.Settings.Password)
                {
                    this.DialogResult = true;
                }
                else
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.IncorrectPassword;
                    this.uxCurrentPassword.Password = "";
                }
            }
            else if (this.prvType == PasswordWindowType.ChangePassword)
            {
                // The checks run in order and stop at the first failure: current password, then a
                // non-empty new password, then a matching repeat.
                if (this.uxCurrentPassword.Password != GlobalData.Settings.Password)
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.IncorrectPassword;
                    this.uxCurrentPassword.Password = "";
                }
                else if (string.IsNullOrEmpty(this.uxNewPassword.Password))
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.PleaseEnterNewPassword;
                }
                else if (this.uxNewPassword.Password != this.uxRepeatPassword.Password)
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.EnterPasswordAndRepeatPassword;
                }
                else
                {
                    // The setting is assigned before SaveData so the new value is the one
                    // persisted, and only then is the dialog closed.
                    GlobalData.Settings.Password = this.uxNewPassword.Password;
                    GlobalData.Settings.SaveData();
                    this.DialogResult = true;
                }
            }
            else
            {
                // Every mode that is neither Authenticate nor ChangePassword lands here and needs
                // no current password, only a non-empty, repeated new one.
                if (string.IsNullOrEmpty(this.uxNewPassword.Password))
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.PleaseEnterNewPassword;
                }
                else if (this.uxNewPassword.Password != this.uxRepeatPassword.Password)
                {
                    this.uxStatusBarLabel.Text = Properties.Resources.EnterPasswordAndRepeatPassword;
                }
                else
                {
                    GlobalData.Settings.Password = this.uxNewPassword.Password;
                    GlobalData.Settings.SaveData();
                    this.DialogResult = true;
                }
            }
        }

        /// <summary>
        /// Closes without setting DialogResult, so a ShowDialog caller gets false.
        /// </summary>
        private void uxExitButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Focuses the first field the mode needs: the new-password box in FirstTime mode,
        /// otherwise the current-password box.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.prvType == PasswordWindowType.FirstTime)
            {
                this.uxNewPassword.Focus();
            }
            else
            {
                this.uxCurrentPassword.Focus();
            }
        }
    }

    /// <summary>
    /// Collapses an element when the bound mode equals the converter parameter and shows it
    /// otherwise. For example, with parameter FirstTime, a FirstTime window hides the element and
    /// every other mode shows it.
    /// </summary>
    public class TypeToVisibilityConverter : MarkupValueConverterBase<PasswordWindowType, Visibility, PasswordWindowType>
    {
        protected override PasswordWindowType ConvertBackOverride(Visibility value, PasswordWindowType parameters)
        {
            // One-way only; converting back throws.
            throw new NotSupportedException();
        }

        protected override Visibility ConvertOverride(PasswordWindowType value, PasswordWindowType parameters)
        {
            if (value == parameters)
                return Visibility.Collapsed;

            return Visibility.Visible;
        }
    }

    public class TypeToTitleConverter : MarkupValueConverterBase<PasswordWindowType, string>
    {
        protected override PasswordWindowType ConvertBackOverride(string value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Authenticate and ChangePassword get their own titles, and every other mode gets
        /// SetPassword.
        /// </summary>
        protected override string ConvertOverride(PasswordWindowType value)
        {
            if (value == PasswordWindowType.Authenticate)
            {
                return Resources.Password;
            }
            else if (value == PasswordWindowType.ChangePassword)
            {
                return Resources.ChangePassword;
            }

            return Resources.SetPassword;
        }
    }

    /// <summary>
    /// Exposes the window mode as a bindable Type property for the converters.
    /// </summary>
    public class PasswordViewModel : DataEntity
    {
        public PasswordViewModel(PasswordWindowType type)
        {
            this.Type = type;
        }

        public PasswordWindowType Type
        {
            get { return this.GetValue<PasswordWindowType>("Type"); }
            set { this.SetValue<PasswordWindowType>("Type", value); }
        }
    }
}
