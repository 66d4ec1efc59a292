/*
 * Creates or edits a zone through the organization service from a child dialog. The constructor
 * copies the given zone into a new Zone object, which is bound as DataContext, so edits touch only
 * the copy. The OK handler checks the name and organization, then calls add when ZoneID is 0 and
 * edit otherwise. The matching completion handler hides the busy indicator and closes the dialog
 * with DialogResult true on success, or shows a message on failure. The public Zone field holds
 * the saved values, including the new ID after an add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;

namespace Minolin.Time.Silverlight.Setting
{
    public partial class ZoneWindow : ChildWindow
    {
        /// <summary>
        /// Both completion handlers are attached in the constructor, before any button can start a
        /// call.
        /// </summary>
        private General.OrganizationServiceReference.OrganizationServiceClient prvOrganizationClient =
            new General.OrganizationServiceReference.OrganizationServiceClient();

        public General.OrganizationServiceReference.Zone Zone;

        public ZoneWindow(General.OrganizationServiceReference.Zone zone)
        {
            InitializeComponent();

            prvOrganizationClient.AddZoneCompleted += prvOrganizationClient_AddZoneCompleted;
            prvOrganizationClient.EditZoneCompleted += prvOrganizationClient_EditZoneCompleted;

            // A null argument means a new zone, so ZoneID stays 0 and later selects the add path.
            if (zone == null)
                Zone = new General.OrganizationServiceReference.Zone();
            else
            {
                // The copy leaves the caller's object unchanged if the dialog is cancelled or the
                // save fails.
                Zone = new General.OrganizationServiceReference.Zone {
                    ZoneID = zone.ZoneID, 
                    ZoneName = zone.ZoneName,
                    OrganizationID =  zone.OrganizationID,
                    Description = zone.Description
                };

                // An existing zone keeps its organization.
                uxOrganizationComboBox.IsEnabled = false;
            }
            DataContext = Zone;
        }

        void prvOrganizationClient_EditZoneCompleted(object sender, General.OrganizationServiceReference.EditZoneCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    DialogResult = true;
                }
                else
                {
                    // The name of the result's ErrorType is used as the resource key for the
                    // message text.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                }
            }
            else
            {
                // A transport or server error gets one generic connection message.
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }

        }

        void prvOrganizationClient_AddZoneCompleted(object sender, General.OrganizationServiceReference.AddZoneCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The service returns the new ID as a string, and it is stored on Zone.
                    Zone.ZoneID = int.Parse(e.Result.Value);
                    DialogResult = true;
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()), null);
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null);
            }
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            var list = new List<string>();
            // A name of only spaces counts as empty, while a name such as " North " is saved as
            // "North".
            if (Zone.ZoneName == null || Zone.ZoneName.Trim() == string.Empty)
            {
                list.Add(TextResource.Resources.PleaseEnterName);
            }
            else
            {
                Zone.ZoneName =  Zone.ZoneName.Trim();
            }

            // An OrganizationID of 0 means no organization was chosen.
            if (Zone.OrganizationID == 0)
            {
                list.Add(TextResource.Resources.PleaseSelectOrganization);
            }

            // All failed checks are gathered, so the user sees every problem at once.
            if(list.Count == 0)
            {
                Zone.ZoneName = Zone.ZoneName.Trim();
                
                // For example, a zone opened with ZoneID 5 is sent to EditZoneAsync.
                if (Zone.ZoneID == 0)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                    prvOrganizationClient.AddZoneAsync(GlobalData.CurrentUser.Token, Zone, GlobalData.CurrentUser.UserID);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                    prvOrganizationClient.EditZoneAsync(GlobalData.CurrentUser.Token, Zone, GlobalData.CurrentUser.UserID);
                }
            }
            else
            {
                uxValidationSummary.Show(list.ToArray());
            }
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // This closes the dialog without calling the service.
            DialogResult = false;
        }
    }
}
