/*
 * Lets the user pick a parent target from a list loaded from the request service. The list is
 * fetched only in choice-verifier mode, and the current user is removed from it. OK or Cancel
 * closes the window with a matching DialogResult. Callers read the chosen entry through ViewModel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.UserServiceReference;
using static Solmevel.Silverlight.Extension;

namespace Minolin.Time.Silverlight.Request
{
    public partial class ReferWindow : ChildWindow
    {
        /// <summary>
        /// Holds the selected target after the window closes; the setter is private so only the
        /// window creates it.
        /// </summary>
        public ReferWindowViewModel ViewModel { get; private set; }

        private RequestServiceClient prvRequestClient = new RequestServiceClient();

        public ReferWindow()
        {
            InitializeComponent();
            prvRequestClient.GetParentTargetsCompleted += new EventHandler<GetParentTargetsCompletedEventArgs>(prvRequestClient_GetParentTargetsCompleted);

            this.ViewModel = new ReferWindowViewModel();
            DataContext = this.ViewModel;
        }
        
        /// <summary>
        /// Shows an error for a failed call or a null result. Otherwise it binds the list, then
        /// removes the current user so they cannot pick themselves.
        /// </summary>
        void prvRequestClient_GetParentTargetsCompleted(object sender, GetParentTargetsCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == null)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException, null);
                }
                else
                {
                    ViewModel.Parents = e.Result;
                    ViewModel.Parents.RemoveBy(n => n.UserID == GlobalData.CurrentUser.UserID);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }
            // The indicator is hidden on every path, success or failure.
            uxBusyIndicator.Hide();
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Outside choice-verifier mode no request is sent, so Parents stays unset and the list is
        /// empty.
        /// </summary>
        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (GlobalData.Settings.IsChoiceVerifierMode)
            {
                uxBusyIndicator.Show(TextResource.Resources.Loading);
                prvRequestClient.GetParentTargetsAsync(GlobalData.CurrentUser.Token, 0);
            }
        }

    }

    
}
