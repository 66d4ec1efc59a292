/*
 * A modal dialog that changes an employee's code. The constructor sets up a socket client and the
 * view model, copies the current code into OldCode and marks that field as not enabled. Ok checks
 * the new code, asks for a login, and only then sends the change request. The completion handler
 * either writes the new code into the caller's Employee and closes the dialog with true, or shows
 * an error message and leaves the dialog open.
 */
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;
using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Interaction logic for ChangeEmployeeCodeWindow.xaml
    /// </summary>
    public partial class ChangeEmployeeCodeWindow : Window
    {
        /// <summary>
        /// The window's DataContext. NewCode is read both when the request is sent and again when
        /// its completion arrives.
        /// </summary>
        private ChangeEmployeeCodeViewModel prvViewModel;
        private ClientSocketClass prvClientSocket;
        private Employee prvEmployee;

        public ChangeEmployeeCodeWindow(Employee employee)
        {
            InitializeComponent();
            prvEmployee = employee;
            // Each dialog builds its own client, using the service address from the application
            // settings.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress,App.BindingOptions);
            prvViewModel = new ChangeEmployeeCodeViewModel();
            DataContext = prvViewModel;
            prvViewModel.OldCode = employee.Code;
            prvViewModel.IsEnableOldCode = false;
            // The handler is attached here, before Ok can send any request, so no completion is
            // missed.
            prvClientSocket.ChangeEmployeeCodeCompleted += PrvClientSocket_ChangeEmployeeCodeCompleted;
        }

        private void PrvClientSocket_ChangeEmployeeCodeCompleted(object sender, ClientSocketClass.ChangeEmployeeCodeCompletedEventArgs e)
        {
            // A non-null Error shows the generic connection message. Otherwise the service's
            // Result decides the outcome.
            if (e.Error == null)
            {
                if (e.Result == ClientSocket.Result.Done)
                {
                    // The caller's Employee instance is changed only on Done, so after a failure
                    // or a cancel it keeps its old code.
                    prvEmployee.Code = prvViewModel.NewCode;
                    DialogResult = true;
                }
                else
                {
                    // Any result other than Done is turned into message text by Helper.GetMessage,
                    // and the dialog stays open.
                    ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(e.Result), Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.Err_ConnectinonError, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
        }

        private void Ok(object sender, RoutedEventArgs e)
        {
            // A new code of zero or below is rejected before any login or network call is made.
            if (prvViewModel.NewCode > 0)
            {

                var loginWindo = new LoginWindow();
                var result = loginWindo.ShowDialog();
                // ShowDialog returns bool?, so a login dialog that is closed (null) is treated the
                // same as false: nothing is sent.
                if (result == true)
                {
                    // The State enum is sent as its integer value, together with the session token
                    // and the employee's ID.
                    prvClientSocket.ChangeEmployeeCodeAsync(App.Token, prvEmployee.ID, prvViewModel.NewCode, (int)prvViewModel.State, null);

                }


            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, Minolin.DeviceConsole.Resource.Properties.Resources.EnterPersonnelCode, Minolin.DeviceConsole.Resource.Properties.Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }

    /// <summary>
    /// Bound to the dialog. Each value is kept in the base entity's named store, so the string keys
    /// must match the property names.
    /// </summary>
    public class ChangeEmployeeCodeViewModel : Solmevel.Presentation.PresentationEntity
    {
        public ChangeEmployeeCodeViewModel()
        {
            // A new dialog starts with DontChangeTraffic as the selected state.
            State = ChangeEmployeeCodeState.DontChangeTraffic;
        }

        public bool IsEnableOldCode
        {
            get { return GetValue<bool>("IsEnableOldCode"); }
            set { SetValue("IsEnableOldCode", value); }
        }

        public long OldCode
        {
            get { return GetValue<long>("OldCode"); }
            set { SetValue("OldCode", value); }
        }

        public long NewCode
        {
            get { return GetValue<long>("NewCode"); }
            set { SetValue("NewCode", value); }
        }

        public ChangeEmployeeCodeState State
        {
            get { return GetValue<ChangeEmployeeCodeState>("State"); }
            set { SetValue("State", value); }
        }
    }




}
