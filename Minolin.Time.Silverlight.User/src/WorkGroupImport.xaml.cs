/*
 * A user control for one step of a multi-step user import, where the index passed in (2 to 5)
 * picks which value the step assigns to imported users: work group, access template, office or
 * position. All steps share one ImportExtend. The constructor moves users between its
 * FilteredUsers and RemovedUsers lists, either restoring set-aside users (preview) or setting
 * aside those missing the previous step's value. On load, the step fills the grid and the choice
 * list and binds the selection to ImportExtend. Apply then copies the chosen value onto every user
 * in Users whose IsApplySelected flag is set, and the select buttons only toggle that flag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.Controls;
using System.Collections.Generic;
using Solmevel.Silverlight;

namespace Minolin.Time.Silverlight.User
{
    public partial class WorkGroupImport : UserControl
    {
        /// <summary>
        /// Shared import state that every step reads and changes; changes made here persist when
        /// the next step's control is built.
        /// </summary>
        private ImportExtend prvImportExtend;
        /// <summary>
        /// Step number; only 2, 3, 4 and 5 have behaviour, and any other value leaves the lists,
        /// label and choice list untouched.
        /// </summary>
        private int prvIndex;
        /// <summary>
        /// Resets the step's current selection and then adjusts the filtered and removed user lists
        /// so they fit this step.
        /// </summary>
        public WorkGroupImport(ImportExtend importExtend, int index, bool isPreview)
        {
            InitializeComponent();
            prvImportExtend = importExtend;
            prvIndex = index;
            switch (prvIndex)
            {
                // Work group step: a preview pass returns every set-aside user to the filtered
                // list, and a normal pass rebuilds it from the users marked IsSelected.
                case 2:
                    prvImportExtend.SelectedWorkGroup = null;
                    if (isPreview)
                    {
                        if (prvImportExtend.RemovedUsers != null)
                        {
                            prvImportExtend.FilteredUsers.AddRange(prvImportExtend.RemovedUsers);
                            prvImportExtend.RemovedUsers.Clear();
                        }
                    }
                    else
                        prvImportExtend.FilteredUsers = new NotifyCollection<ImportUser>(importExtend.Users.Where(n => n.IsSelected));    //کاربرانی که موقع خواندن اطلاعات فایل ارسال شدند تیک دارند و قابل پیش نمایش هستند
                    break;
                // Access template step: a normal pass replaces RemovedUsers with the users that
                // RemoveBy takes out for having no work group. A preview pass restores only users
                // that have a work group but no access template, which are the ones step 4 set
                // aside. Example: a user with WorkGroupID 7 and no template comes back, while a
                // user with no work group stays out.
                case 3:
                    prvImportExtend.SelectedAccessTemplate = null;
                    if (isPreview)
                    {
                        if (prvImportExtend.RemovedUsers != null)
                            prvImportExtend.FilteredUsers.AddRange(prvImportExtend.RemovedUsers.RemoveBy(n => n.AccessTemplateID == null && n.WorkGroupID != null));
                    }
                    else
                    {
                        prvImportExtend.RemovedUsers = prvImportExtend.FilteredUsers.RemoveBy(n => n.WorkGroupID == null);    //هر کاربری که گروه کاری ندارد حذف شود
                    }
                    break;
                // Office step, following the same pattern one level down. Its normal pass adds to
                // the RemovedUsers list that step 3 created, rather than replacing it.
                case 4:
                    prvImportExtend.SelectedOffice = null;
                    if (isPreview)
                    {
                        if (prvImportExtend.RemovedUsers != null)
                            prvImportExtend.FilteredUsers.AddRange(prvImportExtend.RemovedUsers.RemoveBy(n => n.OfficeID == null && n.AccessTemplateID != null));
                    }
                    else
                    {
                        prvImportExtend.RemovedUsers.AddRange(prvImportExtend.FilteredUsers.RemoveBy(n => n.AccessTemplateID == null));
                    }
                    break;
                // Position step: the preview pass also resets SendDone and drops users whose
                // StatusID is 1 before restoring users that have an office but no position.
                case 5:
                    prvImportExtend.PositionID = null;
                    if (isPreview)
                    {
                        prvImportExtend.SendDone = false;
                        prvImportExtend.FilteredUsers.RemoveBy(n => n.StatusID == 1);
                        prvImportExtend.FilteredUsers.AddRange(prvImportExtend.RemovedUsers.RemoveBy(n => n.PositionID == null && n.OfficeID != null));
                    }
                    else
                    {
                        prvImportExtend.RemovedUsers.AddRange(prvImportExtend.FilteredUsers.RemoveBy(n => n.OfficeID == null));
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs when the control is loaded. It marks every filtered user for apply, so users start
        /// out flagged on each step. It then shows only the IsSelected filtered users in the grid.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var _ItemConverter = Resources["ItemConverter"] as ItemConverterExtend;
            prvImportExtend.FilteredUsers.ForEach(n => n.IsApplySelected = true);
            uxUsersDataGrid.ItemsSource = prvImportExtend.FilteredUsers.Where(n => n.IsSelected).ToList();
            // The binding has no Source, so it resolves against DataContext, which is set to
            // prvImportExtend at the end of this method. That makes the two-way SelectedItem
            // binding write the chosen item into the matching Selected property.
            var b = new System.Windows.Data.Binding();
            b.Mode = System.Windows.Data.BindingMode.TwoWay;

            switch (prvIndex)
            {
                case 2://گروه کاری
                    uxLabelTextBlock.Text = TextResource.Resources.WorkGroup_;
                    _ItemConverter.NamePath = "WorkGroupName";
                    _ItemConverter.IdPath = "WorkGroupID";
                    // Without a selected organization the combo box gets no items, so Apply will
                    // write null to the flagged users.
                    if (prvImportExtend.SelectedOrganization != null)
                    {
                        _ItemConverter.Source = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == prvImportExtend.SelectedOrganization.OrganizationID); //لیست گروه کاری های مجاز
                        uxSourceComboBox.ItemsSource = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == prvImportExtend.SelectedOrganization.OrganizationID); //لیست گروه کاری های مجاز
                    }
                    b.Path = new PropertyPath("SelectedWorkGroup");
                    uxSourceComboBox.SetBinding(Selector.SelectedItemProperty, b);
                    break;
                case 3://سطح دسترسی
                    uxLabelTextBlock.Text = TextResource.Resources.AccessLevel_;
                    _ItemConverter.NamePath = "AccessTemplateName";
                    _ItemConverter.IdPath = "AccessTemplateID";
                    if (prvImportExtend.SelectedOrganization != null)
                    {
                        _ItemConverter.Source = GlobalData.AuthorizedAccessTemplates.Where(n => n.OrganizationID == prvImportExtend.SelectedOrganization.OrganizationID);
                        uxSourceComboBox.ItemsSource = GlobalData.AuthorizedAccessTemplates.Where(n => n.OrganizationID == prvImportExtend.SelectedOrganization.OrganizationID);
                    }
                    b.Path = new PropertyPath("SelectedAccessTemplate");
                    uxSourceComboBox.SetBinding(Selector.SelectedItemProperty, b);
                    break;
                case 4://شعبه اداری
                    uxLabelTextBlock.Text = TextResource.Resources.Office_;
                    _ItemConverter.NamePath = "OfficeName";
                    _ItemConverter.IdPath = "OfficeID";
                    if (prvImportExtend.SelectedOrganization != null)
                    {
                        // Offices are limited to those whose ZoneID belongs to one of the
                        // organization's authorized zones.
                        var zones = GlobalData.AuthorizedZones.Where(m => m.OrganizationID == prvImportExtend.SelectedOrganization.OrganizationID);
                        _ItemConverter.Source = GlobalData.AuthorizedOffices.Where(n => zones.Any(m => m.ZoneID == n.ZoneID));
                        uxSourceComboBox.ItemsSource = GlobalData.AuthorizedOffices.Where(n => zones.Any(m => m.ZoneID == n.ZoneID));
                    }
                    b.Path = new PropertyPath("SelectedOffice");
                    uxSourceComboBox.SetBinding(Selector.SelectedItemProperty, b);
                    break;
                case 5://پست سازمانی
                    // Positions use their own combo box filled with the organization's position
                    // tree instead of the flat list.
                    uxSourceComboBox.Visibility = Visibility.Collapsed;
                    uxPositionComboBox.Visibility = Visibility.Visible;
                    uxLabelTextBlock.Text = TextResource.Resources.Position_;
                    if (prvImportExtend.SelectedOrganization != null)
                    {
                        uxPositionComboBox.ItemsSource = PositionTree.GetPositionTree(GlobalData.AuthorizedPositions, prvImportExtend.SelectedOrganization.OrganizationID);
                    }
                    break;
            }
            DataContext = prvImportExtend;
        }

        /// <summary>
        /// Validates and then writes the chosen value onto every flagged user in Users, not just
        /// those shown in the grid. It clears all flags afterwards, so each apply needs a fresh
        /// selection.
        /// </summary>
        private void uxApplyButton_Click(object sender, RoutedEventArgs e)
        {
            switch (prvIndex)
            {
                case 2://گروه کاری
                    if (!prvImportExtend.Users.Any(n => n.IsApplySelected))
                    {
                        uxValidationSummary.Show(TextResource.Resources.PleaseSelectAtLeastOneUser);
                        return;
                    }
                    foreach (var item in prvImportExtend.Users.Where(n => n.IsApplySelected))
                    {
                        // An empty selection clears the work group of the flagged users instead of
                        // leaving it unchanged.
                        if (prvImportExtend.SelectedWorkGroup == null)
                            item.WorkGroupID = null;
                        else
                            item.WorkGroupID = prvImportExtend.SelectedWorkGroup.WorkGroupID;
                    }
                    prvImportExtend.Users.ForEach(n => n.IsApplySelected = false);
                    break;
                case 3://سطح دسترسی
                    if (!prvImportExtend.Users.Any(n => n.IsApplySelected))
                    {
                        uxValidationSummary.Show(TextResource.Resources.PleaseSelectAtLeastOneUser);
                        return;
                    }
                    foreach (var item in prvImportExtend.Users.Where(n => n.IsApplySelected))
                    {
                        if (prvImportExtend.SelectedAccessTemplate == null)
                            item.AccessTemplateID = null;
                        else
                            item.AccessTemplateID = prvImportExtend.SelectedAccessTemplate.AccessTemplateID;
                    }
                    prvImportExtend.Users.ForEach(n => n.IsApplySelected = false);
                    break;
                case 4://شعبه اداری
                    if (!prvImportExtend.Users.Any(n => n.IsApplySelected))
                    {
                        uxValidationSummary.Show(TextResource.Resources.PleaseSelectAtLeastOneUser);
                        return;
                    }
                    foreach (var item in prvImportExtend.Users.Where(n => n.IsApplySelected))
                    {
                        if (prvImportExtend.SelectedOffice == null)
                            item.OfficeID = null;
                        else
                            item.OfficeID = prvImportExtend.SelectedOffice.OfficeID;
                    }
                    prvImportExtend.Users.ForEach(n => n.IsApplySelected = false);
                    break;
                case 5://پست سازمانی
                    var valSum = new List<string>();
                    // A position that has children (some authorized position has it as ParentID)
                    // may go to only one user. Example: with position 10 having child 11, flagging
                    // two users fails here. Flagging one user fails at the next check if another
                    // user already holds 10.
                    if (prvImportExtend.Users.Count(n => n.IsApplySelected) > 1 && prvImportExtend.PositionID.HasValue && GlobalData.AuthorizedPositions.Count(n => n.ParentID == prvImportExtend.PositionID.Value) > 0)
                        valSum.Add(TextResource.Resources.CannotAssignThisPositionForTwoOrManyUsers);
                    else if (prvImportExtend.PositionID.HasValue && GlobalData.AuthorizedPositions.Count(n => n.ParentID == prvImportExtend.PositionID) > 0 && prvImportExtend.Users.Any(n => n.PositionID == prvImportExtend.PositionID))
                        valSum.Add(TextResource.Resources.CannotAssignThisPositionForTwoOrManyUsers);

                    if (!prvImportExtend.Users.Any(n => n.IsApplySelected))
                        valSum.Add(TextResource.Resources.PleaseSelectAtLeastOneUser);

                    // All messages are gathered first so that both problems show together, and
                    // nothing is assigned if any check fails.
                    if (valSum.Count > 0)
                    {
                        uxValidationSummary.Show(valSum.ToArray());
                        return;
                    }
                    foreach (var item in prvImportExtend.Users.Where(n => n.IsApplySelected))
                    {
                        // PositionID is copied as is, so applying with no position chosen clears
                        // the flagged users' positions.
                        item.PositionID = prvImportExtend.PositionID;
                    }
                    prvImportExtend.Users.ForEach(n => n.IsApplySelected = false);
                    break;
            }
        }

        /// <summary>
        /// Flags every user in Users for the next apply; a null or empty list is ignored.
        /// </summary>
        private void uxSelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvImportExtend.Users != null && prvImportExtend.Users.Count > 0)
            {
                prvImportExtend.Users.ForEach(n => n.IsApplySelected = true);
            }
        }

        /// <summary>
        /// Clears the apply flag on every user; a null or empty list is ignored.
        /// </summary>
        private void uxSelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvImportExtend.Users != null && prvImportExtend.Users.Count > 0)
            {
                prvImportExtend.Users.ForEach(n => n.IsApplySelected = false);
            }
        }

        /// <summary>
        /// Inverts the flags by remembering the user names that were unflagged, clearing all flags,
        /// then flagging users with those names. Users that share a UserName all end up flagged if
        /// any one of them was unflagged.
        /// </summary>
        private void uxSelectReverseButton_Click(object sender, RoutedEventArgs e)
        {
            if (prvImportExtend.Users != null && prvImportExtend.Users.Count > 0)
            {
                var list = prvImportExtend.Users.Where(n => n.IsApplySelected == false).Select(n => n.UserName).ToList();
                prvImportExtend.Users.ForEach(n => n.IsApplySelected = false);
                prvImportExtend.Users.Where(n => list.Any(m => m == n.UserName)).ForEach(n => n.IsApplySelected = true);
            }
        }
    }
}
