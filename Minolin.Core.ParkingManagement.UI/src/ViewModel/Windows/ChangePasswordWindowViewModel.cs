/*
 * Changes a user's password using text read from two password boxes supplied by the window. The OK
 * command copies both boxes into the generated properties. It checks that each is non-blank and
 * that they match, showing a message box for the first check that fails. It then sets the user's
 * password and sends it with a PUT to User/ChangePassword while the busy indicator shows. It
 * raises CloseWindow with true on success. Cancel raises CloseWindow with false.
 */
using Minolin.Core.Localization;
using Minolin.Core.ParkingManagement.UI.Classes;
using Minolin.Core.ParkingManagement.UI.Model;
using Minolin.Core.Presentation.Controls;
using Stimulsoft.Report;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Minolin.Core.ParkingManagement.UI.ViewModel.Windows
{
    public partial class ChangePasswordWindowViewModel : ObservableValidator
    {
        /// <summary>
        /// The generator builds NewPassword and RepeatedNewPassword with change notification; OK
        /// performs its own blank checks rather than running validation.
        /// </summary>
        [ObservableProperty]
        [Required]
        string _NewPassword;

        [ObservableProperty]
        [Required]
        string _RepeatedNewPassword;

        User User { get; set; }

        public event EventHandler<DialogEventArgs> CloseWindow;

        PasswordBox PasswordBox { get; set; }
        PasswordBox RepeatedPasswordBox { get; set; }
        public BusyIndicator BusyIndicator { get; set; }

        public ChangePasswordWindowViewModel(User user, PasswordBox box, PasswordBox rbox, BusyIndicator busyIndicator)
        {
            BusyIndicator = busyIndicator;
            User = user;
            PasswordBox = box;
            RepeatedPasswordBox = rbox;
        }

        [RelayCommand]
        async Task OK()
        {
            // A missing box gives null here, which the blank check below then rejects.
            NewPassword = PasswordBox?.Password.ToString();
            RepeatedNewPassword = RepeatedPasswordBox?.Password.ToString();

            if (string.IsNullOrWhiteSpace(NewPassword))
                MessageBox.Show("رمز عبور جدید را وارد کنید");

            else if (string.IsNullOrWhiteSpace(RepeatedNewPassword))
                MessageBox.Show("تکرار رمز عبور را وارد کنید");

            else if (NewPassword != RepeatedNewPassword)
                MessageBox.Show("رمز عبور جدید با تکرار آن یکسان نمی باشد");

            else
            {
                // With no user, matching input does nothing and the window stays open.
                if (User != null)
                {
                    // The password is written onto the shared User object before the request, so
                    // it remains set even when the server call fails.
                    User.Password = NewPassword;
                    BusyIndicator.Show();
                    Global.Result r = await Global.PutAsync<long>(User, "User/ChangePassword");
                    BusyIndicator.Hide();
                    // On failure the window stays open and the server's message is shown.
                    if (r.IsSuccess)
                    {
                        CloseWindow?.Invoke(null, new DialogEventArgs(true));
                    }
                    else MessageBox.Show(r.Message);
                }
            }
        }

        [RelayCommand]
        void Cancel()
        {
            // Both handlers raise the event with a null sender; only the true or false result
            // tells the window which button closed it.
            CloseWindow?.Invoke(null, new DialogEventArgs(false));
        }
    }
}
