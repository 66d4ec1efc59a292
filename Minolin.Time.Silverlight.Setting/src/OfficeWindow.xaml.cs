/*
 * Dialog that adds or edits an office by binding to an OfficeUsedCountInfo, validating name,
 * organization and zone on OK, and sending an Office record to the organization service. OfficeID
 * 0 selects the add call, and any other value selects the edit call. Each completion handler hides
 * the busy indicator and, on success, closes the window with DialogResult true. After an add, the
 * new ID is written back to OfficeInfo so the caller can read it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.OrganizationServiceReference;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Setting
{
    public partial class OfficeWindow : ChildWindow
    {
        OrganizationServiceClient prvOrganizationOffice = new OrganizationServiceClient();
        /// <summary>
        /// The bound copy the dialog edits; callers read it after the window closes to get the
        /// saved values.
        /// </summary>
        public OfficeUsedCountInfo OfficeInfo;
        public OfficeWindow(OfficeUsedCountInfo officeInfo = null)
        {
            InitializeComponent();

            prvOrganizationOffice.AddOfficeCompleted += new EventHandler<AddOfficeCompletedEventArgs>(prvOrganizationOffice_AddOfficeCompleted);
            prvOrganizationOffice.EditOfficeCompleted += new EventHandler<EditOfficeCompletedEventArgs>(prvOrganizationOffice_EditOfficeCompleted);

            if (officeInfo ==null)
            {                
                OfficeInfo = new OfficeUsedCountInfo();
            }
            else
            {
                // Editing works on a new object filled from the passed fields, so the caller's
                // instance keeps its property values if the dialog is cancelled.
                OfficeInfo = new OfficeUsedCountInfo()
                {
                    Description = officeInfo.Description,
                    OfficeID = officeInfo.OfficeID,
                    OfficeName = officeInfo.OfficeName,
                    OrganizationID = officeInfo.OrganizationID,
                    ZoneID = officeInfo.ZoneID,
                    Zones = officeInfo.Zones
                };
                // Organization and zone are locked in edit mode, so only the name and description
                // can change.
                uxOrganizationComboBox.IsEnabled = false;
                uxZoneComboBox.IsEnabled = false;
            }           

            DataContext = OfficeInfo;
        }

        void prvOrganizationOffice_EditOfficeCompleted(object sender, EditOfficeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            // e.Error covers connection failures, and a false IsSucceeded is shown through the
            // resource string named after ErrorType.
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    this.DialogResult = true;
                }
                else
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
            }
            else
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
        }

        void prvOrganizationOffice_AddOfficeCompleted(object sender, AddOfficeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Result.Value carries the new office ID as text, so "17" sets OfficeID to 17.
                    OfficeInfo.OfficeID = int.Parse(e.Result.Value);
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
            List<string> validationSummaryList = new List<string>();
            // Whitespace-only names count as empty, and valid names are trimmed in place.
            if (OfficeInfo.OfficeName == null || OfficeInfo.OfficeName.Trim() == string.Empty)
                validationSummaryList.Add(TextResource.Resources.PleaseEnterName);
            else
                OfficeInfo.OfficeName = OfficeInfo.OfficeName.Trim();

            // A 0 in OrganizationID or ZoneID means nothing has been selected in that box.
            if (OfficeInfo.OrganizationID == 0)
                validationSummaryList.Add(TextResource.Resources.PleaseSelectOrganization);

            if (OfficeInfo.ZoneID == 0)
                validationSummaryList.Add(TextResource.Resources.PleaseSelectZone);

            if (validationSummaryList.Count > 0)
                uxValidationSummary.Show(validationSummaryList.ToArray());
            else
            {
                // The service record takes the description, ID, name and zone; OrganizationID is
                // checked above but is not part of it.
                Office office = new Office()
                {
                    Description = OfficeInfo.Description,
                    OfficeID = OfficeInfo.OfficeID,
                    OfficeName = OfficeInfo.OfficeName.Trim(),
                    ZoneID = OfficeInfo.ZoneID
                                        
                };

                if (OfficeInfo.OfficeID == 0)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                    prvOrganizationOffice.AddOfficeAsync(GlobalData.CurrentUser.Token, office, GlobalData.CurrentUser.UserID);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                    prvOrganizationOffice.EditOfficeAsync(GlobalData.CurrentUser.Token, office, GlobalData.CurrentUser.UserID);
                }
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without a service call; DialogResult false tells the caller nothing was
            // saved.
            this.DialogResult = false;
        }
    }
}
