/*
 * Code-behind for the dialog that creates, edits or shows one bug, bound to the BugExtend model
 * exposed as Bug. The constructor's ID picks the mode: -1 starts an empty new bug, and any other
 * ID loads that bug from the service. OK validates, then adds or edits depending on whether the
 * model has a positive ID. The dialog closes with DialogResult true only after the server reports
 * success, so callers can read Bug after a true result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General.BugServiceReference;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;


namespace Minolin.Time.Silverlight.User
{
	public partial class BugWindow : ChildWindow
	{
        BugServiceClient prvBugServiceClient = new BugServiceClient();
        public BugExtend Bug { get; private set; }
        public BugWindow(int bugID, bool isView)
		{
			this.InitializeComponent();

            prvBugServiceClient.AddBugCompleted += new EventHandler<AddBugCompletedEventArgs>(prvBugServiceClient_AddBugCompleted);
            prvBugServiceClient.EditBugCompleted += new EventHandler<EditBugCompletedEventArgs>(prvBugServiceClient_EditBugCompleted);
            prvBugServiceClient.GetBugCompleted += new EventHandler<GetBugCompletedEventArgs>(prvBugServiceClient_GetBugCompleted);

            this.Bug = new BugExtend();
            this.DataContext = this.Bug;

            // IsViewMode holds Collapsed in view mode and Visible otherwise.
            this.Bug.IsNotViewMode = !isView;
            this.Bug.IsViewMode = isView ? Visibility.Collapsed : Visibility.Visible;

            if (bugID != -1)
            {
                uxBusyIndicator.Show(TextResource.Resources.Loading);
                prvBugServiceClient.GetBugAsync(bugID);
            }
		}

        /// <summary>
        /// In the returned bug, CustomerBugID -1 marks a fetch failure and 0 means the bug was not
        /// found. Both of these, like a transport error, disable OK. Otherwise the fields are
        /// copied onto the bound model.
        /// </summary>
        void prvBugServiceClient_GetBugCompleted(object sender, GetBugCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.CustomerBugID == -1)
                {
                    uxOKButton.IsEnabled = false;
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else if (e.Result.CustomerBugID == 0)
                {
                    uxOKButton.IsEnabled = false;
                    SolmevelMessageBox.Show(TextResource.Resources.ItemNotFound);
                }
                else
                {
                    
                    this.Bug.BugTitle = e.Result.BugTitle;
                    this.Bug.BugContent = e.Result.BugContent;
                    this.Bug.CustomerBugID = e.Result.CustomerBugID;
                    this.Bug.FirstName = e.Result.FirstName;
                    this.Bug.LastName = e.Result.LastName;
                    this.Bug.UserID = e.Result.UserID;

                }
            }
            else
            {
                uxOKButton.IsEnabled = false;
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// -1 is an update failure and 0 a duplicate. Only a positive result closes the dialog with
        /// true, and on failure it stays open for another try.
        /// </summary>
        void prvBugServiceClient_EditBugCompleted(object sender, EditBugCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.UpdateException);
                else if (e.Result == 0)
                    SolmevelMessageBox.Show(TextResource.Resources.DuplicatedItem);
                else
                {
                    this.DialogResult = true;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// A positive result is the new bug's ID, stored on Bug before closing so the list can add
        /// a row with it. -1 and 0 are the insert error and failure markers.
        /// </summary>
        void prvBugServiceClient_AddBugCompleted(object sender, AddBugCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == -1)
                    SolmevelMessageBox.Show(TextResource.Resources.InsertException);
                else if (e.Result == 0)
                    SolmevelMessageBox.Show(TextResource.Resources.InsertFailure);
                else
                {
                    this.Bug.CustomerBugID = e.Result;
                    this.DialogResult = true;
                }
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        /// <summary>
        /// Both fields must be non-blank after trimming. A valid field is written back trimmed, so
        /// "  Crash " becomes "Crash", even when the other field fails and nothing is sent.
        /// </summary>
        private void uxOKButton_Click(object sender, RoutedEventArgs e)
		{
            List<string> errors = new List<string>();

            if (this.Bug.BugTitle == null || this.Bug.BugTitle.Trim() == string.Empty)
                errors.Add(TextResource.Resources.PleaseEnterTitle); 
            else
                this.Bug.BugTitle = this.Bug.BugTitle.Trim();

            if (this.Bug.BugContent == null || this.Bug.BugContent.Trim() == string.Empty)
                errors.Add(TextResource.Resources.PleaseEnterBugContent); 
            else
                this.Bug.BugContent = this.Bug.BugContent.Trim();

            if (errors.Count > 0)
                uxValidationSummary.Show(errors.ToArray());
            else
            {
                Bug bug = new Bug();
                bug.BugContent = this.Bug.BugContent;
                bug.BugTitle = this.Bug.BugTitle;
                bug.CustomerBugID = this.Bug.CustomerBugID;

                // A positive ID means the bug was loaded from the server and is edited. A new bug
                // still has 0 here, because only the add reply sets its ID.
                if (this.Bug.CustomerBugID > 0)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating);
                    prvBugServiceClient.EditBugAsync(bug, GlobalData.CurrentUser.UserID);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting);
                    
                    // Author fields come from the current user and are also kept on Bug, so the
                    // list row can show them after the dialog closes.
                    this.Bug.FirstName = bug.FirstName = GlobalData.CurrentUser.FirstName;
                    this.Bug.LastName = bug.LastName = GlobalData.CurrentUser.LastName;
                    this.Bug.UserID = bug.UserID = GlobalData.CurrentUser.UserID;
                    bug.ReportDate = DateTime.Today;

                    prvBugServiceClient.AddBugAsync(bug, bug.UserID);
                }
            }
		}

		/// <summary>
		/// For a loaded bug in edit mode, cancelling first sends a change of that bug's status to
		/// 0. No completion handler is attached for that call.
		/// </summary>
		private void uxCancelButton_Click(object sender, RoutedEventArgs e)
		{
            if (this.Bug.CustomerBugID > 0 && this.Bug.IsNotViewMode)
            {
                prvBugServiceClient.EditBugStatusAsync(this.Bug.CustomerBugID, (byte)0);
            }

            this.DialogResult = false;
		}
 
	}
}
