/*
 * Lets the operator create an employee or edit one. prvOriginal is null in add mode and holds the
 * edited employee in edit mode. Save validates the form, builds a new Employee in prvSent from the
 * form and the original's other fields, and sends an add or an edit request. The matching
 * completion handler goes through Completed for errors. On success it either publishes the added
 * employee in NewPersonnel or copies the edited fields back into the original, then closes with
 * DialogResult true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Controls;
using Res = Minolin.DeviceConsole.Resource.Properties.Resources;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Adds a person (NewPersonnel holds them once the service accepts) or edits one; an edited
    /// employee is updated in place when the service accepts, and the dialog returns true.
    /// </summary>
    public partial class PersonnelWindow : Window
    {
        private readonly ClientSocketClass prvClientSocket;
        private readonly PersonnelWindowViewModel prvViewModel;
        /// <summary>
        /// Null in add mode. In edit mode this is the caller's object, and it is updated in place
        /// after a successful edit.
        /// </summary>
        private readonly Employee prvOriginal;
        /// <summary>
        /// The employee built by the last save; the completion handlers read it after the request
        /// returns.
        /// </summary>
        private Employee prvSent;

        public PersonnelWindow()
        {
            InitializeComponent();
            prvViewModel = new PersonnelWindowViewModel { EnablePresonelcode = true };
            // The first identification type becomes the default, or null if the list is empty.
            prvViewModel.SelectedIdentificationType = prvViewModel.IdentificationTypes.FirstOrDefault();
            DataContext = prvViewModel;
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.AddEmployeeCompleted += prvClientSocket_AddEmployeeCompleted;
            prvClientSocket.EditEmployeeCompleted += prvClientSocket_EditEmployeeCompleted;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the view model, client and handlers exist
        /// before the fields are copied. The identification type is matched by its int value, and
        /// the first type is kept when none matches.
        /// </summary>
        public PersonnelWindow(Employee employee) : this()
        {
            prvOriginal = employee;
            prvViewModel.FullName = employee.FullName;
            prvViewModel.PersonnelCode = employee.Code;
            prvViewModel.PersonalMessage = employee.PersonalMessage;
            prvViewModel.Inclusive = employee.Inclusive;
            prvViewModel.SelectedIdentificationType = prvViewModel.IdentificationTypes.FirstOrDefault(n => n.ID == (int)employee.IdentificationType) ?? prvViewModel.SelectedIdentificationType;
        }

        public Employee NewPersonnel { get; private set; }

        private void uxSaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Requires a non-blank name and a positive personnel code; a code of 0 or an empty
            // code box is rejected.
            if (string.IsNullOrWhiteSpace(prvViewModel.FullName) || prvViewModel.PersonnelCode == null || prvViewModel.PersonnelCode <= 0)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_CompleteData, Res.Information, MessageBoxFaButtons.OK, MessageBoxFaIcon.Information);
                return;
            }
            // Only the name, code, message, Inclusive and identification type come from the form.
            // In edit mode the rest is carried over from the original, including the same list
            // objects. In add mode ID is 0, IsActive is true and the lists are empty. With no
            // selected type, IdentificationType.Unknown is sent.
            prvSent = new Employee
            {
                ID = prvOriginal?.ID ?? 0,
                Code = prvViewModel.PersonnelCode.Value,
                FullName = prvViewModel.FullName,
                PersonalMessage = prvViewModel.PersonalMessage,
                Inclusive = prvViewModel.Inclusive,
                IsActive = prvOriginal?.IsActive ?? true,
                IdentificationType = (IdentificationType)(prvViewModel.SelectedIdentificationType?.ID ?? (int)IdentificationType.Unknown),
                GroupIDs = prvOriginal?.GroupIDs ?? new List<int>(),
                AdminDeviceIDs = prvOriginal?.AdminDeviceIDs ?? new List<int>(),
                IdentificationInfos = prvOriginal?.IdentificationInfos ?? new List<IdentificationInfo>(),
                ExtraInfos = prvOriginal?.ExtraInfos,
                Picture = prvOriginal?.Picture,
                Timestamp = prvOriginal?.Timestamp
            };
            uxBusyIndicator.Show();
            // The mode decides the request: an edit sends both the original and the new values.
            if (prvOriginal == null)
                prvClientSocket.AddEmployeeAsync(App.Token, prvSent, null);
            else
                prvClientSocket.EditEmployeeAsync(App.Token, prvOriginal, prvSent, null);
        }

        private void prvClientSocket_AddEmployeeCompleted(object sender, ClientSocketClass.AddEmployeeCompletedEventArgs e)
        {
            if (Completed(e.Error, e.Result))
            {
                // Prefers the employee the service returns and falls back to the one sent when the
                // reply holds none.
                NewPersonnel = e.Employee ?? prvSent;
                DialogResult = true;
            }
        }

        private void prvClientSocket_EditEmployeeCompleted(object sender, ClientSocketClass.EditEmployeeCompletedEventArgs e)
        {
            if (Completed(e.Error, e.Result))
            {
                // Only the five fields the form edits are copied back, so the caller's object
                // shows the change without a reload and its other fields stay as they were.
                prvOriginal.Code = prvSent.Code;
                prvOriginal.FullName = prvSent.FullName;
                prvOriginal.PersonalMessage = prvSent.PersonalMessage;
                prvOriginal.Inclusive = prvSent.Inclusive;
                prvOriginal.IdentificationType = prvSent.IdentificationType;
                DialogResult = true;
            }
        }

        /// <summary>
        /// Shared by both handlers: it hides the indicator first, then logs a transport error or
        /// shows a non-Succeed result. It returns true only on success, and on failure the window
        /// stays open so the operator can retry.
        /// </summary>
        private bool Completed(System.Exception error, Result result)
        {
            uxBusyIndicator.Hide();
            if (error != null)
            {
                Program.Logger.AddLog("PersonnelWindow", error);
                ExMessageBoxWpf.ShowMessageBox(this, Res.Err_ConnectinonError, Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return false;
            }
            if (result != Result.Succeed)
            {
                ExMessageBoxWpf.ShowMessageBox(this, Helper.GetMessage(result), Res.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                return false;
            }
            return true;
        }
    }
}
