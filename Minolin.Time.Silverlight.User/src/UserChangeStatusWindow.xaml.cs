/*
 * Dialog that changes a searched user's status. The search control sets UserID and the current
 * StatusID, OK validates the combo box choice and sends it through UserServiceClient, and the
 * completion handler stores the new status in StatusID and closes with DialogResult true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using System.Collections.Generic;
using Minolin.Time.TextResource;
using Minolin.Time.Silverlight.Controls;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserChangeStatusWindow : ChildWindow
    {
        private UserServiceClient prvUserClient = new UserServiceClient();

        /// <summary>
        /// Holds the user's current status after lookup, then the new status after a successful
        /// save.
        /// </summary>
        public byte StatusID { get; private set; }
        public int UserID { get; private set; }

        public UserChangeStatusWindow()
        {
            InitializeComponent();
            prvUserClient.UpdateStatusCompleted += new EventHandler<UpdateStatusCompletedEventArgs>(prvUserClient_UpdateStatusCompleted);
        }

        void prvUserClient_UpdateStatusCompleted(object sender, UpdateStatusCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();

            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The status travels as the call's user state, the last argument of
                    // UpdateStatusAsync, so the value read back is the one that was sent.
                    this.StatusID = Convert.ToByte(e.UserState);
                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Placeholder until a combo box item is chosen; it is never sent, because a missing
            // selection adds an error and returns.
            byte activationType = byte.MaxValue;

            List<string> errorMessages = new List<string>();

            // A value of 0 means no accepted user: the search found nobody, or it found the
            // signed-in user.
            if (this.UserID == 0)
            {
                errorMessages.Add(TextResource.Resources.SearchDontHaveResult);
            }

            if (this.uxActivationTypeComboBox.SelectedIndex == -1)
            {
                errorMessages.Add(TextResource.Resources.PleaseSelectTheItem);
            }
            else
            {
                activationType = Convert.ToByte(uxActivationTypeComboBox.SelectedValue);

                // Choosing the status the user already has is refused; for example, current 2 and
                // choice 2 adds an error.
                if (activationType == this.StatusID)
                {
                    errorMessages.Add(TextResource.Resources.SelectedStatusIsCurrentStatus);
                }
            }

            // All failures are gathered and shown together rather than stopping at the first.
            if (errorMessages.Count > 0)
            {
                this.uxValidationSummery.Show(errorMessages.ToArray());
                return;
            }

            uxBusyIndicator.Show(TextResource.Resources.Updating, 1);

            prvUserClient.UpdateStatusAsync(GlobalData.CurrentUser.Token, activationType, this.UserID, activationType);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxSearchControl_UserIDChanged(object sender, ResultEventArgs e)
        {
            if (e.UserInfo != null)
            {
                // Self-lookup clears UserID, so OK is refused, and disables the combo box,
                // blocking a new choice.
                if(e.UserInfo.UserID == GlobalData.CurrentUser.UserID)
                {
                    this.UserID = 0;
                    SolmevelMessageBox.Show(TextResource.Resources.CannotChagneSelfStatus);
                    uxActivationTypeComboBox.IsEnabled = false;
                }
                else
                {
                    this.UserID = e.UserInfo.UserID;
                    this.StatusID = e.UserInfo.UserStatusID;
                    uxActivationTypeComboBox.IsEnabled = true;
                }
            }
            else
            {
                // An empty search clears the target and disables the combo box.
                this.UserID = 0;
                uxActivationTypeComboBox.IsEnabled = false;
            }
        }
    }
}
