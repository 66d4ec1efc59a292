/*
 * Lets the current user view and change their delegation option through the organization service.
 * On load it requests the option with the user's token, and the reply becomes a ViewModel used as
 * the data context: an edit model for an existing option, a new-mode model otherwise. OK sends the
 * model's UpdateDelegateOption result, and a successful save updates the cached user's auto-refer
 * flag and closes the dialog. A busy indicator covers each pending call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;

namespace Minolin.Time.Silverlight.Request
{
    public partial class DelegateWindow : ChildWindow
    {
        public DelegateWindow()
        {
            InitializeComponent();

            // Handlers are attached once here, while the calls that raise them start from Loaded
            // and OK.
            prvClient.GetDelegateOptionCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.GetDelegateOptionCompletedEventArgs>(prvClient_GetDelegateOptionCompleted);
            prvClient.EditDelegateOptionCompleted += new EventHandler<Minolin.Time.Silverlight.General.OrganizationServiceReference.EditDelegateOptionCompletedEventArgs>(prvClient_EditDelegateOptionCompleted);
        }

        private ViewModel prvViewModel;
        private Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient prvClient = new Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient();

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData);
            prvClient.GetDelegateOptionAsync(General.GlobalData.CurrentUser.Token);
        }

        private void prvClient_EditDelegateOptionCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.EditDelegateOptionCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Only a new-mode save keeps an auto-refer choice, and saving an existing
                    // option sets the cached flag to null.
                    Minolin.Time.Silverlight.General.GlobalData.CurrentUser.IsAutoRefer = prvViewModel.IsNewMode ? prvViewModel.IsAutoRefer : null;
                    this.DialogResult = true;
                }
                else
                {
                    // The service's error type name serves as the resource key for the message
                    // shown.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvClient_GetDelegateOptionCompleted(object sender, Minolin.Time.Silverlight.General.OrganizationServiceReference.GetDelegateOptionCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result != null)
                {
                    // Any field that is set means an option already exists, so the model opens in
                    // edit mode. An all-empty reply gets the new-mode defaults.
                    if (e.Result.IsAutoRefer != null || e.Result.UserID != null || e.Result.InCycle)
                    {
                        prvViewModel = new ViewModel(e.Result);
                    }
                    else
                    {
                        prvViewModel = new ViewModel();
                    }
                }
                else
                {
                    // With no reply object the model is neither new nor submittable, so the OK
                    // button starts disabled.
                    prvViewModel = new ViewModel();
                    prvViewModel.IsNewMode = false;
                    prvViewModel.OKButtonEnable = false;
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException );
                }
                
               
                                  
                this.DataContext = prvViewModel;
            }
            else
            {
                // prvViewModel stays null here, so pressing OK afterwards does nothing.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }


        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvViewModel == null)
                return;
            uxBusyIndicator.Show(TextResource.Resources.Updating);
            // In new mode the payload carries the chosen delegation; otherwise it is an empty
            // option.
            prvClient.EditDelegateOptionAsync(General.GlobalData.CurrentUser.Token, prvViewModel.UpdateDelegateOption());
        }

        private void UserSearchControl_UserIDChanged(object sender, Controls.ResultEventArgs e)
        {
            if (e.UserInfo !=null )
            {
                if (e.UserInfo.UserID == General.GlobalData.CurrentUser.UserID )
                {
                    // The reset is queued through the dispatcher so it runs after the control
                    // finishes raising this change. The user is then told they cannot delegate to
                    // themselves.
                    this.Dispatcher.BeginInvoke(()=>uxUserSearchControl.Reset());
                    SolmevelMessageBox.Show(TextResource.Resources.CannotChangeSelfDelegate);
                }
            }
       
        }
    }
}
