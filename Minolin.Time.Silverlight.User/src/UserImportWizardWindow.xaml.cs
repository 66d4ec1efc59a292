using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.User
{
    /// <summary>
    /// The user import wizard the user list opens. Its steps share one ImportExtend: the file
    /// (ImportFile, with the organization chosen here), the work group, access template, office
    /// and position steps (WorkGroupImport 2 to 5), sending the users (UserImportToDB) and
    /// reviving the inactive users of the same codes (UserImportRevive). Leaving the file step
    /// saves the wizard data on the server, which ImportFile offers to load next time.
    /// </summary>
    public partial class UserImportWizardWindow : ChildWindow
    {
        private const int LastStep = 6;
        private GeneralServiceClient prvGeneralClient = new GeneralServiceClient();
        private ImportExtend prvImport = new ImportExtend { AuthenticationTypeID = 1 };
        private int prvStep;

        public UserImportWizardWindow()
        {
            InitializeComponent();
            LayoutRoot.DataContext = prvImport;
            uxOrganizationComboBox.ItemsSource = GlobalData.AuthorizedOrganizations;
            ShowStep(false);
        }

        private void ShowStep(bool isPreview)
        {
            uxOrganizationComboBox.Visibility = prvStep == 0 ? Visibility.Visible : Visibility.Collapsed;
            uxBackButton.IsEnabled = prvStep > 0 && prvStep < 5;
            uxNextButton.IsEnabled = prvStep < LastStep;
            switch (prvStep)
            {
                case 0:
                    uxStepContent.Content = new ImportFile(prvImport);
                    break;
                case 5:
                    uxStepContent.Content = new UserImportToDB(prvImport);
                    break;
                case LastStep:
                    uxStepContent.Content = new UserImportRevive(prvImport);
                    break;
                default:
                    uxStepContent.Content = new WorkGroupImport(prvImport, prvStep + 1, isPreview);
                    break;
            }
        }

        private void uxNextButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvStep == 0)
            {
                if (prvImport.SelectedOrganization == null || prvImport.Users.Count == 0)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
                    return;
                }
                prvGeneralClient.UpdateWizardDataAsync(GlobalData.CurrentUser.Token, "LastWizardData", prvImport.Serialize());
            }
            else if (prvStep == 5)
            {
                if (!prvImport.SendDone)
                    return;
                // Reviving is the last step, and only users found inactive (status 3) need it.
                if (!prvImport.Users.Any(n => n.StatusID == 3))
                {
                    this.DialogResult = true;
                    return;
                }
                foreach (var user in prvImport.Users)
                    user.IsApplySelected = user.StatusID == 3;
            }
            prvStep++;
            ShowStep(false);
        }

        private void uxBackButton_Click(object sender, RoutedEventArgs e)
        {
            prvStep--;
            ShowStep(true);
        }

        private void uxReviveButton_Click(object sender, RoutedEventArgs e)
        {
            var revive = uxStepContent.Content as UserImportRevive;
            if (revive != null && prvImport.Users.Any(n => n.IsApplySelected))
            {
                revive.ReviveUsers(error =>
                {
                    if (error != null)
                        SolmevelMessageBox.Show(error);
                    else
                        this.DialogResult = true;
                });
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
