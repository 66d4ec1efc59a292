/*
 * Shows a dialog that creates or edits a title, meaning an organization plus a name, through the
 * organization service. The constructor copies the given title into UserTitle and binds it as the
 * DataContext. OK validates, then starts AddTitle or EditTitle depending on whether TitleID is
 * still 0. On success the completion updates GlobalData.AuthorizedTitles and sets DialogResult to
 * true, after which the caller reads UserTitle.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using OrganizationServiceReference = Minolin.Time.Silverlight.General.OrganizationServiceReference;

#endregion Using Directives

namespace Minolin.Time.Silverlight.Setting
{
    public partial class TitleWindow : ChildWindow
    {
        #region Public Fields

        /// <summary>
        /// تنظیمات مربوط به جایگاه کاربری
        /// </summary>
        public OrganizationServiceReference.Title UserTitle;

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// One client per window, so these completions only reach this window.
        /// </summary>
        private OrganizationServiceReference.OrganizationServiceClient prvOrganizationClient = new OrganizationServiceReference.OrganizationServiceClient();

        #endregion Private Fields

        #region Constructor

        public TitleWindow(OrganizationServiceReference.Title title)
        {
            InitializeComponent();

            prvOrganizationClient.AddTitleCompleted += new EventHandler<OrganizationServiceReference.AddTitleCompletedEventArgs>(prvOrganizationClient_AddTitleCompleted);
            prvOrganizationClient.EditTitleCompleted += new EventHandler<OrganizationServiceReference.EditTitleCompletedEventArgs>(prvOrganizationClient_EditTitleCompleted);

            // A copy, so the caller's object is changed only by the caller after success. A new
            // title starts with zero IDs, which later selects Add.
            UserTitle = title != null ? new OrganizationServiceReference.Title
            {
                OrganizationID = title.OrganizationID,
                TitleID = title.TitleID,
                TitleName = title.TitleName
            } : new OrganizationServiceReference.Title();
            DataContext = UserTitle;
        }

        #endregion Constructor

        #region Event Handlers

        private void prvOrganizationClient_EditTitleCompleted(object sender, OrganizationServiceReference.EditTitleCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Updates the cached entry in place so other views see the new name and
                    // organization. First throws if the cache has no entry with this ID.
                    var title = GlobalData.AuthorizedTitles.First(n => n.TitleID == UserTitle.TitleID);
                    title.TitleName = UserTitle.TitleName;
                    title.OrganizationID = UserTitle.OrganizationID;

                    DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvOrganizationClient_AddTitleCompleted(object sender, OrganizationServiceReference.AddTitleCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The new ID arrives as text and is parsed as a short, so it must lie in
                    // -32768..32767. The same UserTitle instance goes into the cache and is read
                    // by the caller.
                    UserTitle.TitleID = short.Parse(e.Result.Value);
                    GlobalData.AuthorizedTitles.Add(UserTitle);

                    DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> errors = new List<string>();
            // OrganizationID 0 means no organization was chosen.
            if (UserTitle.OrganizationID == 0)
                errors.Add(TextResource.Resources.PleaseSelectOrganization);
            // Both checks always run, so the summary can show both messages at once.
            if (UserTitle.TitleName == null || UserTitle.TitleName.Trim() == string.Empty)
                errors.Add(TextResource.Resources.PleaseEnterTitle);
            else
                UserTitle.TitleName = UserTitle.TitleName.Trim();

            if (errors.Count > 0)
            {
                uxValidationSummary.Show(errors.ToArray());
            }
            else
            {
                UserTitle.TitleName = UserTitle.TitleName.Trim();
                // ID 0 means the title was never saved and must be added. Any other ID means edit.
                if (UserTitle.TitleID == 0)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting);
                    prvOrganizationClient.AddTitleAsync(GlobalData.CurrentUser.Token, UserTitle);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating);
                    prvOrganizationClient.EditTitleAsync(GlobalData.CurrentUser.Token, UserTitle);
                }
            }
        }
        #endregion Event Handlers

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without any service call, so the cache and the caller's item stay as they
            // were.
            DialogResult = false;
        }
    }
}
