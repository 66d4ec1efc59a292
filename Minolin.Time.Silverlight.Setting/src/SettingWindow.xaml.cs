/*
 * Runs a child settings window whose tabs edit general settings, employment types, access
 * templates, holiday types, vacation and mission laws, transport services and default law values.
 * General settings are edited on a clone bound to the general tab. The clone is copied into the
 * shared global settings only after the server accepts it. The employment and access-template tabs
 * load server counts on their first successful selection; the vacation, mission, transport and law
 * tabs rebuild their grids on every selection. Most remove, add and edit calls run asynchronously
 * with the busy indicator shown and usually pass the affected item as user state, and the matching
 * completion handler hides the indicator and then updates the global lists and the grid source, or
 * shows the error text looked up by the result's error type. Other adds and edits open a child
 * window and apply its result when it closes with a true dialog result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using OrganizationService = Minolin.Time.Silverlight.General.OrganizationServiceReference;
using UserService = Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.Setting
{
    public partial class SettingWindow : ChildWindow
    {
        /// <summary>
        /// Alphabet for generated encryption keys: 26 upper-case letters, 10 digits and 26
        /// lower-case letters, 62 in all; uxGenerateKeyButton_Click maps each random byte to one of
        /// them by remainder.
        /// </summary>
        const string prvChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz";
        /// <summary>
        /// The service clients live as long as the window, and the constructor wires their
        /// completion events once, so the async calls below report back to the handlers in this
        /// class.
        /// </summary>
        private UserService.UserServiceClient prvUserClient = new UserService.UserServiceClient();
        private GeneralServiceClient prvGeneralClient = new GeneralServiceClient();
        private OrganizationService.OrganizationServiceClient prvOrganizationClient = new OrganizationService.OrganizationServiceClient();
        private Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupServiceClient prvWorkGroupClient = new Minolin.Time.Silverlight.General.WorkGroupServiceReference.WorkGroupServiceClient();
        private Minolin.Time.Silverlight.General.DeviceServiceReference.DeviceServiceClient prvDeviceClient = new Minolin.Time.Silverlight.General.DeviceServiceReference.DeviceServiceClient();

        /// <summary>
        /// Root vacation laws wrapped for the vacation grid; rebuilt each time tab 7 is selected
        /// and kept in step by add, edit and remove.
        /// </summary>
        private ObservableCollection<VacationLawItem> prvVacationGridSource;
        /// <summary>
        /// Laws under the hourly or daily mission type, wrapped for the missions grid; rebuilt each
        /// time tab 8 is selected.
        /// </summary>
        private ObservableCollection<MissionLawItem> prvMissionGridSource;
        // Starts empty, so a template added before the tab's load finishes has a source to go
        // into; the load replaces it.
        private ObservableCollection<AccessTemplateUserCountInfo> prvAccessTemplateGridSource = new ObservableCollection<AccessTemplateUserCountInfo>();
        /// <summary>
        /// Employment types joined with their usage counts; null until the first successful load or
        /// add.
        /// </summary>
        private ObservableCollection<EmploymentTypeUsedCountInfo> prvEmploymentGridSource;

        /// <summary>
        /// Working copy of the global settings bound to the general tab; edits stay here until the
        /// server accepts them, so closing the window drops them.
        /// </summary>
        private SettingConverter prvSettingConverter;
        /// <summary>
        /// Tab index to select once the window has loaded.
        /// </summary>
        byte prvIndex;
        /// <summary>
        /// These two flags are set only after a successful load, so after a failed load the data is
        /// requested again the next time its tab is selected.
        /// </summary>
        private bool prvIsAccessTemplateLoaded;
        private bool prvIsEmploymentLoaded;
        private bool prvIsFormLoaded;
        /// <summary>
        /// this controller configure a new child dialog
        /// </summary>
        public SettingWindow(byte index)
        {
            InitializeComponent();

            // The tab handler ignores selection changes raised before this flag is set, such as
            // any raised while the XAML is being built.
            prvIsFormLoaded = true;

            // Completion handlers are wired before any service call can start, so no result
            // arrives unhandled.
            prvOrganizationClient.RemoveTransportServiceCompleted += new EventHandler<OrganizationService.RemoveTransportServiceCompletedEventArgs>(prvOrganizationClient_RemoveTransportServiceCompleted);

            //Access Template Event Handlers
            prvUserClient.GetAccessTemplateUserCountsCompleted += new EventHandler<UserService.GetAccessTemplateUserCountsCompletedEventArgs>(prvUserClient_GetAccessTemplateUserCountsCompleted);
            prvUserClient.RemoveAccessTemplateCompleted += new EventHandler<UserService.RemoveAccessTemplateCompletedEventArgs>(prvUserClient_RemoveAccessTemplateCompleted);

            //Holiday Event Handlers
            prvGeneralClient.RemoveHolidayTypeCompleted += new EventHandler<RemoveHolidayTypeCompletedEventArgs>(prvGeneralClient_RemoveHolidayTypeCompleted);

            //Employment Event Handlers
            prvGeneralClient.RemoveEmploymentTypeCompleted += new EventHandler<RemoveEmploymentTypeCompletedEventArgs>(prvGeneralClient_RemoveEmploymentTypeCompleted);
            prvGeneralClient.GetEmploymentTypesUsedCountCompleted += new EventHandler<GetEmploymentTypesUsedCountCompletedEventArgs>(prvGeneralClient_GetEmploymentTypesUsedCountCompleted);
            prvGeneralClient.AddEmploymentTypeCompleted += new EventHandler<AddEmploymentTypeCompletedEventArgs>(prvGeneralClient_AddEmploymentTypeCompleted);
            prvGeneralClient.EditEmploymentTypeCompleted += new EventHandler<EditEmploymentTypeCompletedEventArgs>(prvGeneralClient_EditEmploymentTypeCompleted);

            //Permission Type Event Handlers
            prvGeneralClient.RemoveVacationLawCompleted += new EventHandler<RemoveVacationLawCompletedEventArgs>(prvGeneralClient_RemoveVacationLawCompleted);

            //Mission Type Event Handlers

            prvGeneralClient.RemoveMissionLawCompleted += new EventHandler<RemoveMissionLawCompletedEventArgs>(prvGeneralClient_RemoveMissionLawCompleted);

            //General Setting Event Handlers
            prvGeneralClient.EditLawsCompleted += new EventHandler<EditLawsCompletedEventArgs>(prvGeneralClient_EditLawsCompleted);
            // Cloned so the bound general tab edits a copy rather than the shared global object.
            prvSettingConverter = GlobalData.Settings.Clone();

            uxGeneralSettingsTabItem.DataContext = prvSettingConverter;

            prvIndex = index;

            #region Set Access
            // The mission-type tab is enabled only when product ability 10 is on and the user's
            // access profile holds a granted entry with access ID 78; otherwise it is disabled.
            if (GlobalData.ProductAblities[10]
                        && GlobalData.UserAccessProfile.FirstOrDefault(n => n.AccessID == 78 && n.IsGranted) != null)
            {
                uxMissionTypeTabItem.IsEnabled = true;
            }
            else
            {
                uxMissionTypeTabItem.IsEnabled = false;
            }
            // Same rule for the permission-types tab, with ability 9 and access ID 74.
            if (GlobalData.ProductAblities[9]
                && GlobalData.UserAccessProfile.FirstOrDefault(n => n.AccessID == 74 && n.IsGranted) != null)
            {
                uxPermissionTypesTabItem.IsEnabled = true;
            }
            else
            {
                uxPermissionTypesTabItem.IsEnabled = false;
            }
            #endregion
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the index raises SelectionChanged only if it actually changes; the direct
            // call below loads the tab's data even when it does not, as when index 0 is already
            // selected.
            uxSettingTabControl.SelectedIndex = prvIndex;
            // The event argument is null here; the handler reads only the sender.
            uxSettingTabControl_SelectionChanged(uxSettingTabControl, null);
        }

        private void uxSettingTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips service calls while the window is shown in a design tool.
            if (System.ComponentModel.DesignerProperties.IsInDesignTool)
            {
                return;
            }

            if (!prvIsFormLoaded)
            {
                return;
            }

            // Each branch matches a tab position; tabs not listed need nothing loaded here.
            TabControl prmSender = sender as TabControl;
            if (prmSender.SelectedIndex == 1)
            {
                // Employment types are requested until a load succeeds; the completion handler
                // sets the flag and fills the grid.
                if (prvIsEmploymentLoaded == false)
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                    prvGeneralClient.GetEmploymentTypesUsedCountAsync(GlobalData.CurrentUser.Token);
                }
            }
            else if (prmSender.SelectedIndex == 3)
            {
                // Access templates follow the same load-once rule, with their own flag and
                // completion handler.
                if (prvIsAccessTemplateLoaded == false)
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.LoadingData);
                    prvUserClient.GetAccessTemplateUserCountsAsync(GlobalData.CurrentUser.Token);
                }
            }
            else if (prmSender.SelectedIndex == 7)
            {
                // Only laws with no parent become grid rows; each row receives the whole list as
                // well as its root law.
                var list = GlobalClass.GetLawVacations();
                prvVacationGridSource = list.Where(n => n.ParentID == null).Select(m => new VacationLawItem(list, m)).ToObservableCollection();
                uxVacationDataGrid.ItemsSource = prvVacationGridSource;
            }
            else if (prmSender.SelectedIndex == 8)
            {
                var list = GlobalClass.GetLawMissions();
                // Rows are the laws whose parent is either the hourly or the daily mission type.
                prvMissionGridSource = list.Where(n => n.ParentID == MissionLawItem.HourlyMissionTypeID || n.ParentID == MissionLawItem.DailyMissionTypeID).Select(m => new MissionLawItem(list, m)).ToObservableCollection();
                uxMissionsDataGrid.ItemsSource = prvMissionGridSource;
            }
            else if (prmSender.SelectedIndex == 9)
            {
                RefreshTransportServiceDataGrid();
            }
            else if (prmSender.SelectedIndex == 10)
            {
                // Each default law is wrapped in a LawInfo; uxLawsOKButton_Click reads this back
                // with an 'as List<LawInfo>' cast, so it must stay a List.
                uxLawControl.ItemSource = GlobalData.DefaultLaws.Select(n => new LawInfo(n)).ToList();
            }
        }

        private void uxSaveGeneralSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Key checks apply only when an encryption type is chosen: type 2 needs exactly 8
            // characters, any other type exactly 16. For example type 2 with 'abcd1234' passes,
            // while type 1 with the same key fails the 16-character check.
            if (prvSettingConverter.EncryptionType.HasValue)
            {
                if (string.IsNullOrEmpty(prvSettingConverter.EncryptionKey))
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseEnterEncryptionKey);
                    return;
                }

                if (prvSettingConverter.EncryptionType == 2 && prvSettingConverter.EncryptionKey.Length != 8)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.EncryptionKeyLengthMustBe8);
                    return;
                }

                if (prvSettingConverter.EncryptionType != 2 && prvSettingConverter.EncryptionKey.Length != 16)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.EncryptionKeyLengthMustBe16);
                    return;
                }
            }

            // A null, empty or whitespace-only default password stops the save.
            if (prvSettingConverter.DefaultPassword == null || prvSettingConverter.DefaultPassword.Trim() == string.Empty)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PasswordIsEmpty);
                return;
            }

            // A start date later than today stops the save; today itself is allowed.
            if (prvSettingConverter.ApplicationStartDate.HasValue && prvSettingConverter.ApplicationStartDate.Value > DateTime.Today)
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ApplicationStartDateMustbeLessThanToday);
                return;
            }

            // The indicator stays up through the server check and any confirmation prompt; every
            // path that ends the flow hides it, UpdateSetting's callback included.
            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);

            // The server checks the maximum personnel code length first. A true result brings up a
            // Yes/No warning, where Yes goes on to save and No only hides the indicator. False
            // saves at once. A null result or a call error shows a message and saves nothing.
            prvSettingConverter.ValidatePersonelCodeLength((int)prvSettingConverter.MaxPersonelCodeLength, (s, ee) =>
            {
                if (ee.Error == null)
                {
                    if (ee.Result.HasValue)
                    {
                        if (ee.Result.Value == true)
                        {
                            SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.SettingPersonelCodeLengthValidate, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                            {
                                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    UpdateSetting();
                                }
                                else
                                {
                                    uxBusyIndicator.Hide();
                                }
                            });
                        }
                        else
                        {
                            UpdateSetting();
                        }
                    }
                    else
                    {
                        uxBusyIndicator.Hide();
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                    }
                }
                else
                {
                    uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                }
            });
        }

        private void uxResetGeneralSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the user confirms. A successful reset is followed by a fresh
            // read of the settings, which are imported into the global settings and then copied
            // into this window's working copy so both match the server.
            SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ConfirmReset, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
            {
                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                {
                    uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Reseting);
                    prvSettingConverter.ResetSettings((s, ee) =>
                    {
                        if (ee.Error == null)
                        {
                            if (ee.Result.IsSucceeded)
                            {
                                prvSettingConverter.GetSettings((ss, eee) =>
                                {
                                    uxBusyIndicator.Hide();
                                    if (eee.Error == null)
                                    {
                                        GlobalData.Settings.Import(eee.Result);
                                        prvSettingConverter.Import(GlobalData.Settings);
                                    }
                                    else
                                    {
                                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                                    }
                                });
                            }
                            else
                            {
                                uxBusyIndicator.Hide();
                                // The failure text is looked up in the resources by the name of
                                // the error type.
                                SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(ee.Result.ErrorType.ToString()));
                            }
                        }
                        else
                        {
                            uxBusyIndicator.Hide();
                            SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                        }
                    });
                }
            });


        }

        private void uxRemoveLogoImage_Click(object sender, RoutedEventArgs e)
        {
            // Only the working copy changes; the logo reaches the server when the settings are
            // saved.
            prvSettingConverter.CustomerLogo = null;
        }

        private void uxChangeLogoImage_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Jpeg Files|*.jpg|Bitmap Files|*.bmp";
            if (dlg.ShowDialog() == true)
            {
                using (FileStream fs = dlg.File.OpenRead())
                {
                    // The whole file is read into one array sized by the stream length and kept on
                    // the working copy until the settings are saved.
                    Byte[] imagebytes = new Byte[fs.Length];
                    fs.Read(imagebytes, 0, imagebytes.Length);
                    prvSettingConverter.CustomerLogo = imagebytes;
                }
            }
        }

        private void uxBackgroundImageButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Jpeg Files|*.jpg|Bitmap Files|*.bmp";
            if (dlg.ShowDialog() == true)
            {
                using (FileStream fs = dlg.File.OpenRead())
                {
                    // Same as the logo button, but the bytes become the background image.
                    Byte[] imagebytes = new Byte[fs.Length];
                    fs.Read(imagebytes, 0, imagebytes.Length);
                    prvSettingConverter.BackgroundImage = imagebytes;
                }
            }
        }

        private void UpdateSetting()
        {
            // On success the working copy is imported into the global settings, so other screens
            // get the new values only after the server accepts them; on failure or error the
            // global settings are left as they were.
            prvSettingConverter.UpdateSettings((ss, eee) =>
            {
                uxBusyIndicator.Hide();
                if (eee.Error == null)
                {
                    if (eee.Result.IsSucceeded)
                    {
                        GlobalData.Settings.Import(prvSettingConverter);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(eee.Result.ErrorType.ToString()));
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                }
            });
        }

        private void uxBrowesButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// occurred when all list is fetch 
        /// </summary>
        private void prvGeneralClient_GetEmploymentTypesUsedCountCompleted(object sender, GetEmploymentTypesUsedCountCompletedEventArgs e)
        {
            // The indicator is hidden first, whatever the outcome.
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single row whose ID is 0xFF is taken as a server-side fetch failure, not as
                // data.
                if (e.Result.Count == 1 && e.Result[0].EmploymentTypeID == 0xFF)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    prvIsEmploymentLoaded = true;
                    // Inner join on EmploymentTypeID, so a type appears only if it is in both the
                    // global list and the counts. For example, global types 1, 2 and 3 with counts
                    // for 1 and 3 give two rows; names and systemic flags come from the global
                    // list and counts come from the server.
                    prvEmploymentGridSource = new ObservableCollection<EmploymentTypeUsedCountInfo>(GlobalData.EmploymentTypes.Join(e.Result, n => n.EmploymentTypeID, m => m.EmploymentTypeID, (n, m) => new EmploymentTypeUsedCountInfo()
                    {
                        EmploymentTypeID = n.EmploymentTypeID,
                        EmploymentTypeName = n.EmploymentTypeName,
                        UsedCount = m.UsedCount,
                        IsSystemic = n.IsSystemic
                    }));
                    uxEmploymentTypeDataGrid.ItemsSource = prvEmploymentGridSource;
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvGeneralClient_EditEmploymentTypeCompleted(object sender, EditEmploymentTypeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The user state is the ID passed to EditEmploymentTypeAsync. The new name is
                    // read from the text box again, so the box must not change while the call
                    // runs. Both the global type and the grid row are renamed, and First throws if
                    // either lacks the ID.
                    byte empID = (byte)e.UserState;
                    var serverItem = GlobalData.EmploymentTypes.First(n => n.EmploymentTypeID == empID);
                    serverItem.EmploymentTypeName = uxEmploymentTypeNameTextBox.Text.Trim();
                    var item = prvEmploymentGridSource.First(n => n.EmploymentTypeID == empID);
                    item.EmploymentTypeName = uxEmploymentTypeNameTextBox.Text.Trim();
                    ResetMode();
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvGeneralClient_AddEmploymentTypeCompleted(object sender, AddEmploymentTypeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The server returns the new ID as text; byte.Parse throws on anything
                    // non-numeric or outside 0 to 255. The name comes from the text box, and no
                    // usage count is set on the new row.
                    EmploymentTypeUsedCountInfo prmEmploymentType = new EmploymentTypeUsedCountInfo()
                    {
                        EmploymentTypeID = byte.Parse(e.Result.Value),
                        EmploymentTypeName = uxEmploymentTypeNameTextBox.Text.Trim()
                    };
                    GlobalData.EmploymentTypes.Add(new EmploymentType()
                    {
                        EmploymentTypeID = prmEmploymentType.EmploymentTypeID,
                        EmploymentTypeName = prmEmploymentType.EmploymentTypeName
                    });
                    // The grid source is created empty if the tab's load has not filled it.
                    if (prvEmploymentGridSource == null)
                    {
                        prvEmploymentGridSource = new ObservableCollection<EmploymentTypeUsedCountInfo>();
                        uxEmploymentTypeDataGrid.ItemsSource = prvEmploymentGridSource;
                    }
                    prvEmploymentGridSource.Add(prmEmploymentType);
                    ResetMode();
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvGeneralClient_RemoveEmploymentTypeCompleted(object sender, RemoveEmploymentTypeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The user state is the grid row passed by the remove click; the global entry
                    // is removed by matching ID and the row itself by reference.
                    GlobalData.EmploymentTypes.RemoveBy(n => n.EmploymentTypeID == ((EmploymentType)e.UserState).EmploymentTypeID);
                    prvEmploymentGridSource.Remove((EmploymentTypeUsedCountInfo)e.UserState);
                    ResetMode();
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxAddEmploymentType_Click(object sender, RoutedEventArgs e)
        {
            // A null Tag means the form is idle: the first click enters add mode, and the second
            // click, with Tag set, validates and saves.
            if (uxAddEmploymentType.Tag == null)
            {
                EnableAddMode();
            }
            else
            {
                if (uxEmploymentTypeNameTextBox.Text == null || uxEmploymentTypeNameTextBox.Text.Trim() == string.Empty)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseEnterName);
                }
                else
                {
                    // The duplicate check is an exact, case-sensitive compare of the trimmed name
                    // against the global list, so 'Temp' and 'temp' are both accepted.
                    var item = GlobalData.EmploymentTypes.FirstOrDefault(n => n.EmploymentTypeName == uxEmploymentTypeNameTextBox.Text.Trim());
                    if (item == null)
                    {
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Inserting);
                        // No user state is passed; the completion handler takes the name from the
                        // text box.
                        prvGeneralClient.AddEmploymentTypeAsync(GlobalData.CurrentUser.Token, uxEmploymentTypeNameTextBox.Text.Trim(), GlobalData.CurrentUser.UserID);
                    }
                    else
                    {
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.DuplicatedName);
                    }
                }
            }
        }

        private void uxEditEmploymentType_Click(object sender, RoutedEventArgs e)
        {
            if (uxEmploymentTypeDataGrid.SelectedItem != null)
            {
                // Same two-step Tag scheme as add: the first click unlocks the name box and the
                // second saves.
                if (uxEditEmploymentType.Tag == null)
                {
                    EnableEditMode();
                }
                else
                {
                    if (uxEmploymentTypeNameTextBox.Text == null || uxEmploymentTypeNameTextBox.Text.Trim() == string.Empty)
                    {
                        SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseEnterName);
                    }
                    else
                    {
                        EmploymentTypeUsedCountInfo selectType = uxEmploymentTypeDataGrid.SelectedItem as EmploymentTypeUsedCountInfo;
                        // Systemic types can't be renamed; the check runs at save time, after edit
                        // mode was entered.
                        if (selectType.IsSystemic)
                        {
                            SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.NotEditDueToTrueSystemic);
                        }
                        else
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);

                            EmploymentType prmEmploymentType = new EmploymentType();
                            prmEmploymentType.EmploymentTypeName = uxEmploymentTypeNameTextBox.Text.Trim();
                            prmEmploymentType.EmploymentTypeID = selectType.EmploymentTypeID;

                            // The ID also goes as user state so the completion handler can find
                            // the row to rename.
                            prvGeneralClient.EditEmploymentTypeAsync(GlobalData.CurrentUser.Token, prmEmploymentType, prmEmploymentType.EmploymentTypeID);
                        }
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxRemoveEmploymentType_Click(object sender, RoutedEventArgs e)
        {
            if (uxEmploymentTypeDataGrid.SelectedItem != null)
            {
                EmploymentTypeUsedCountInfo selectType = uxEmploymentTypeDataGrid.SelectedItem as EmploymentTypeUsedCountInfo;
                // Systemic types can't be removed; others need the user's confirmation.
                if (selectType.IsSystemic)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.NotRemoveDueToTrueSystemic);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                            // The row itself goes as user state, so the completion handler removes
                            // that same object from the grid.
                            prvGeneralClient.RemoveEmploymentTypeAsync(GlobalData.CurrentUser.Token, selectType.EmploymentTypeID, selectType);
                        }
                    });
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxCancelEmploymentType_Click(object sender, RoutedEventArgs e)
        {
            ResetMode();
        }

        public void EnableEditMode()
        {
            // Edit mode locks the other actions, enables Cancel, relabels the edit button as Save
            // and marks it through Tag; the name box keeps the selected row's name.
            uxAddEmploymentType.IsEnabled = false;
            uxRemoveEmploymentType.IsEnabled = false;
            uxCancelEmploymentType.IsEnabled = true;
            uxEditEmploymentType.Content = Minolin.Time.TextResource.Resources.Save;
            uxEditEmploymentType.Tag = true;
            uxEmploymentTypeNameTextBox.IsEnabled = true;
        }

        public void EnableAddMode()
        {
            // Add mode works the same way from the add button and also clears the name box for the
            // new entry.
            uxEditEmploymentType.IsEnabled = false;
            uxRemoveEmploymentType.IsEnabled = false;
            uxCancelEmploymentType.IsEnabled = true;
            uxAddEmploymentType.Content = Minolin.Time.TextResource.Resources.Save;
            uxAddEmploymentType.Tag = true;
            uxEmploymentTypeNameTextBox.IsEnabled = true;
            uxEmploymentTypeNameTextBox.Text = string.Empty;
        }

        public void ResetMode()
        {
            // Clearing both Tags returns the two buttons to their first-click behaviour; the
            // selection is cleared at the end.
            uxAddEmploymentType.Tag = null;
            uxEditEmploymentType.Tag = null;
            uxEmploymentTypeNameTextBox.IsEnabled = false;
            uxEmploymentTypeNameTextBox.Text = string.Empty;
            uxAddEmploymentType.IsEnabled = true;
            uxEditEmploymentType.IsEnabled = true;
            uxRemoveEmploymentType.IsEnabled = true;
            uxCancelEmploymentType.IsEnabled = false;
            uxAddEmploymentType.Content = Minolin.Time.TextResource.Resources.New;
            uxEditEmploymentType.Content = Minolin.Time.TextResource.Resources.Edit;
            uxEmploymentTypeDataGrid.SelectedIndex = -1;
        }

        private void uxEmploymentTypeDataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (uxEmploymentTypeDataGrid.SelectedItems.Count > 0)
            {
                // Copies the selected row's name into the name box so edit mode starts from it.
                uxEmploymentTypeNameTextBox.Text = (uxEmploymentTypeDataGrid.SelectedItem as EmploymentType).EmploymentTypeName;
            }
        }

        /// <summary>
        /// Occurred when Access Template removed successfully
        /// </summary>
        private void prvUserClient_RemoveAccessTemplateCompleted(object sender, UserService.RemoveAccessTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The user state is the row given by the remove click; the global template
                    // list loses the entry by ID and the grid source loses that row by reference.
                    GlobalData.AuthorizedAccessTemplates.RemoveBy(n => n.AccessTemplateID == ((UserService.AccessTemplateInfo)e.UserState).AccessTemplateID);
                    prvAccessTemplateGridSource.Remove((AccessTemplateUserCountInfo)e.UserState);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// join access template list with used count and show it on DataGrid
        /// </summary>
        private void prvUserClient_GetAccessTemplateUserCountsCompleted(object sender, UserService.GetAccessTemplateUserCountsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // A single row with ID -1 is taken as a server-side fetch failure.
                if (e.Result.Count == 1 && e.Result[0].AccessTemplateID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    prvIsAccessTemplateLoaded = true;

                    // Inner join on AccessTemplateID, so only templates that are in both the
                    // global authorized list and the counts are shown; the result replaces the
                    // earlier collection.
                    prvAccessTemplateGridSource = new ObservableCollection<AccessTemplateUserCountInfo>(GlobalData.AuthorizedAccessTemplates.Join(e.Result, n => n.AccessTemplateID, m => m.AccessTemplateID, (n, m) => new AccessTemplateUserCountInfo
                    {
                        AccessTemplateID = n.AccessTemplateID,
                        UserCount = m.UserCount,
                        AccessTemplateName = n.AccessTemplateName,
                        OrganizationID = n.OrganizationID
                    }));

                    RefreshAccessTemplateDataGrid();
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Click on new button
        /// </summary>
        private void uxAddTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            // A null argument opens the window for a new template. On a true result, a row built
            // from the window's template is added with Status true, and the view is rebuilt so the
            // row appears under its organization.
            AccessWindow form = new AccessWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value == true)
                {
                    prvAccessTemplateGridSource.Add(new AccessTemplateUserCountInfo
                    {
                        AccessTemplateID = form.ExtendedAccessTemplate.AccessTemplateID,
                        AccessTemplateName = form.ExtendedAccessTemplate.AccessTemplateName,
                        OrganizationID = form.ExtendedAccessTemplate.OrganizationID,
                        Status = true
                    });
                    RefreshAccessTemplateDataGrid();
                }
            };
            form.Show();
        }

        /// <summary>
        /// Click on Edit button
        /// </summary>
        private void uxEditTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxAccessTemplateDataGrid.SelectedItem != null)
            {
                // The selected row is changed in place after the window closes, and the view is
                // rebuilt so a changed OrganizationID moves it to the right group.
                UserService.AccessTemplateInfo prmSelectedAccessTemplate = uxAccessTemplateDataGrid.SelectedItem as UserService.AccessTemplateInfo;
                AccessWindow form = new AccessWindow(prmSelectedAccessTemplate);
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value == true)
                    {
                        prmSelectedAccessTemplate.AccessTemplateName = form.ExtendedAccessTemplate.AccessTemplateName;
                        prmSelectedAccessTemplate.OrganizationID = form.ExtendedAccessTemplate.OrganizationID;
                        RefreshAccessTemplateDataGrid();
                    }
                };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        /// <summary>
        /// Remove Selected item
        /// </summary>
        private void uxRemoveTemplateButton_Click(object sender, RoutedEventArgs e)
        {
            // Is anything selected?
            if (uxAccessTemplateDataGrid.SelectedItem != null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        // The selection is read when the user confirms, and the row goes as user
                        // state for the completion handler.
                        AccessTemplateUserCountInfo prmSelectedAccessTemplateCount = uxAccessTemplateDataGrid.SelectedItem as AccessTemplateUserCountInfo;
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                        prvUserClient.RemoveAccessTemplateAsync(GlobalData.CurrentUser.Token, prmSelectedAccessTemplateCount.AccessTemplateID, prmSelectedAccessTemplateCount);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        /// <summary>
        /// Builds a fresh PagedCollectionView grouped by OrganizationID over the current grid
        /// source; the load replaces that source field, so the view is rebuilt after the load and
        /// after each add or edit.
        /// </summary>
        private void RefreshAccessTemplateDataGrid()
        {
            // Unbind the DataGrid's item source.
            uxAccessTemplateDataGrid.ItemsSource = null;
            // Now set the source.
            PagedCollectionView pcv = new PagedCollectionView(prvAccessTemplateGridSource);
            pcv.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            uxAccessTemplateDataGrid.ItemsSource = pcv;
        }

        private void prvGeneralClient_RemoveHolidayTypeCompleted(object sender, RemoveHolidayTypeCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Holiday types live only in the global collection; the removed object is the
                    // one passed as user state.
                    GlobalData.HolidayTypes.Remove((HolidayType)e.UserState);
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxAddHolidayButton_Click(object sender, RoutedEventArgs e)
        {
            // A null argument opens the window for a new holiday type, which is added to the
            // global collection on OK.
            HolidayWindow form = new HolidayWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value == true)
                {
                    GlobalData.HolidayTypes.Add(form.HolidayType);
                }
            };
            form.Show();
        }

        private void uxEditHolidayButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxHolidaysDataGrid.SelectedItem != null)
            {
                // Name, color and description are copied onto the selected object after OK; the
                // window receives that object itself, not a copy.
                HolidayType prmSelectedHolidayType = uxHolidaysDataGrid.SelectedItem as HolidayType;
                HolidayWindow form = new HolidayWindow(prmSelectedHolidayType);
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value == true)
                    {
                        prmSelectedHolidayType.HolidayTypeName = form.HolidayType.HolidayTypeName;
                        prmSelectedHolidayType.Color = form.HolidayType.Color;
                        prmSelectedHolidayType.Description = form.HolidayType.Description;
                    }
                };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxRemoveHolidayButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxHolidaysDataGrid.SelectedItem != null)
            {
                HolidayType prmSelectedHolidayType = uxHolidaysDataGrid.SelectedItem as HolidayType;
                // Systemic holiday types can't be removed.
                if (prmSelectedHolidayType.IsSystemic)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.CantDeleteSystemicItem);
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                    {
                        if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                            prvGeneralClient.RemoveHolidayTypeAsync(GlobalData.CurrentUser.Token, prmSelectedHolidayType.HolidayTypeID, prmSelectedHolidayType);
                        }
                    });
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void prvGeneralClient_RemoveVacationLawCompleted(object sender, RemoveVacationLawCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // After the server removes the law, its row leaves the grid, and the global
                    // default laws lose first its child laws and then the law itself. The request
                    // type with the same ID is removed too. For example, removing law 40 drops the
                    // laws with ParentID 40, then law 40, then request type 40.
                    VacationLawItem prmSelectedItem = e.UserState as VacationLawItem;
                    prvVacationGridSource.Remove(prmSelectedItem);

                    GlobalData.DefaultLaws.RemoveBy(n => n.ParentID == prmSelectedItem.LawID);
                    GlobalData.DefaultLaws.RemoveBy(n => n.LawID == prmSelectedItem.LawID);
                    GlobalData.RequestTypes.RemoveBy(n => n.RequestTypeID == prmSelectedItem.LawID);
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxAddVacationButton_Click(object sender, RoutedEventArgs e)
        {
            // On OK the window's new item is appended to the grid source; comparing the nullable
            // DialogResult with true is false for a null result.
            VacationWindow form = new VacationWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult == true)
                {
                    prvVacationGridSource.Add(form.VacationLawItem);
                }
            };
            form.Show();
        }

        private void uxEditVacationButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxVacationDataGrid.SelectedItem != null)
            {
                VacationLawItem selectedItem = uxVacationDataGrid.SelectedItem as VacationLawItem;
                // The window edits a clone, so Cancel leaves the row untouched; AcceptChanges
                // copies the edits back only on OK.
                VacationWindow form = new VacationWindow(selectedItem.Clone());
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult == true)
                    {
                        selectedItem.AcceptChanges(form.VacationLawItem);
                    }
                };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxRemoveVacationButton_Click(object sender, RoutedEventArgs e)
        {
            if (object.ReferenceEquals(uxVacationDataGrid.SelectedItem, null) == false)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        VacationLawItem selectedItem = uxVacationDataGrid.SelectedItem as VacationLawItem;
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                        // The selection is read when the user confirms. All laws in the item's
                        // Items are sent, and the item itself is the user state for the completion
                        // handler.
                        prvGeneralClient.RemoveVacationLawAsync(GlobalData.CurrentUser.Token, new ObservableCollection<Law>(selectedItem.Items), selectedItem);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void prvGeneralClient_RemoveMissionLawCompleted(object sender, RemoveMissionLawCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Same cleanup as for vacation laws: the grid row, the child laws, the law
                    // itself and the request type with the same ID are removed.
                    MissionLawItem prmSelectedItem = e.UserState as MissionLawItem;
                    prvMissionGridSource.Remove(prmSelectedItem);

                    GlobalData.DefaultLaws.RemoveBy(n => n.ParentID == prmSelectedItem.LawID);
                    GlobalData.DefaultLaws.RemoveBy(n => n.LawID == prmSelectedItem.LawID);
                    GlobalData.RequestTypes.RemoveBy(n => n.RequestTypeID == prmSelectedItem.LawID);
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxAddMissionButton_Click(object sender, RoutedEventArgs e)
        {
            // A new mission item is appended to the grid source on OK.
            MissionWindow form = new MissionWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult == true)
                {
                    prvMissionGridSource.Add(form.MissionLawItem);
                }
            };
            form.Show();
        }

        private void uxEditMissionButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxMissionsDataGrid.SelectedItem != null)
            {
                MissionLawItem prmSelectedItem = uxMissionsDataGrid.SelectedItem as MissionLawItem;
                // A clone is edited, and the changes are accepted into the row only on OK.
                MissionWindow form = new MissionWindow(prmSelectedItem.Clone());
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult == true)
                    {
                        prmSelectedItem.AcceptChanges(form.MissionLawItem);
                    }
                };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxRemoveMissionButton_Click(object sender, RoutedEventArgs e)
        {
            // The selection is taken before the prompt, so the item removed is the one selected at
            // click time.
            MissionLawItem SelectedItem = uxMissionsDataGrid.SelectedItem as MissionLawItem;
            if (SelectedItem != null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                        prvGeneralClient.RemoveMissionLawAsync(GlobalData.CurrentUser.Token, new ObservableCollection<Law>(SelectedItem.Items), SelectedItem);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void prvOrganizationClient_RemoveTransportServiceCompleted(object sender, OrganizationService.RemoveTransportServiceCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // Only the global list is changed; the removed object is the one passed as
                    // user state.
                    GlobalData.AuthorizedTransportServices.Remove((OrganizationService.TransportService)e.UserState);
                }
                else
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// Click on new button
        /// </summary>
        private void uxAddTransportServiceButton_Click(object sender, RoutedEventArgs e)
        {
            // A null argument opens the window for a new service. On OK a new TransportService is
            // built from the window's values, added to the global list, and the grouped view is
            // rebuilt.
            TransportServiceWindow form = new TransportServiceWindow(null);
            form.Closed += (a, b) =>
            {
                if (form.DialogResult.HasValue && form.DialogResult.Value == true)
                {
                    GlobalData.AuthorizedTransportServices.Add(new OrganizationService.TransportService
                    {
                        OrganizationID = form.TransportService.OrganizationID,
                        TransportServiceID = form.TransportService.TransportServiceID,
                        TransportServiceName = form.TransportService.TransportServiceName
                    });
                    RefreshTransportServiceDataGrid();
                }
            };
            form.Show();
        }

        /// <summary>
        /// Click on Edit button
        /// </summary>
        private void uxEditTransportServiceButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxTransportServiceDataGrid.SelectedItem != null)
            {
                // The selected service is passed to the window itself, and on OK only its name is
                // copied back.
                OrganizationService.TransportService prmSelectedAccessTemplate = uxTransportServiceDataGrid.SelectedItem as OrganizationService.TransportService;
                TransportServiceWindow form = new TransportServiceWindow(prmSelectedAccessTemplate);
                form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value == true)
                    {
                        prmSelectedAccessTemplate.TransportServiceName = form.TransportService.TransportServiceName;
                    }
                };
                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        /// <summary>
        /// Remove Selected item
        /// </summary>
        private void uxRemoveTransportServiceButton_Click(object sender, RoutedEventArgs e)
        {
            // Is anything selected?
            if (uxTransportServiceDataGrid.SelectedItem != null)
            {
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, Minolin.Time.TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        // The selection is read when the user confirms, and the service goes as
                        // user state.
                        OrganizationService.TransportService selectedItem = uxTransportServiceDataGrid.SelectedItem as OrganizationService.TransportService;
                        uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Removing);
                        prvOrganizationClient.RemoveTransportServiceAsync(GlobalData.CurrentUser.Token, selectedItem.TransportServiceID, selectedItem);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.PleaseSelectTheItem);
            }
        }

        /// <summary>
        /// Builds a fresh view over the global transport services, grouped by OrganizationID;
        /// called when tab 9 is selected and after each add.
        /// </summary>
        private void RefreshTransportServiceDataGrid()
        {
            // Unbind the DataGrid's item source.
            uxTransportServiceDataGrid.ItemsSource = null;
            // Now set the source.
            PagedCollectionView pcv = new PagedCollectionView(GlobalData.AuthorizedTransportServices);
            pcv.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            uxTransportServiceDataGrid.ItemsSource = pcv;
        }

        /// <summary>
        /// Occurs after Edit Laws Method is finished
        /// </summary>
        private void prvGeneralClient_EditLawsCompleted(object sender, EditLawsCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {

                    // The user state is the list of changed values built by uxLawsOKButton_Click;
                    // each value is written to the global law with the same ID, and First throws
                    // if an ID is missing.
                    List<LawValue> prmLawValues = e.UserState as List<LawValue>;

                    foreach (var item in prmLawValues)
                    {
                        GlobalData.DefaultLaws.First(n => n.LawID == item.LawID).DefaultValue = item.DefaultValue;
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
            }
        }

        private void uxLawsOKButton_Click(object sender, RoutedEventArgs e)
        {
            // Reads back the list that was set when tab 10 was selected.
            List<LawInfo> items = uxLawControl.ItemSource as List<LawInfo>;
            // Nothing is validated or sent when no law has changed.
            if (items.Any(n => n.IsChanged == true))
            {
                // Only changed laws are sent, but the validation below runs on every law's current
                // value, so rules that compare laws see the full set. For example, with 5 laws and
                // 2 changed, 5 values are validated and 2 are sent.
                List<LawValue> prmValues = items.Where(n => n.IsChanged == true).Select(n => new LawValue()
                {
                    DefaultValue = n.CurrentValue,
                    LawID = n.LawID
                }).ToList();

                List<string> messages = new List<string>();

                try
                {
                        // ToDictionary throws on a duplicate LawID, and parsing a value can throw;
                        // either exception is caught below and its message shown. Messages
                        // collected by the validation go to the summary when it fails.
                        if (items.ToDictionary(n => n.LawID, n => GlobalClass.Parse(n.CurrentValue, n.ControlTypeID)).ValidateLaws(null, messages))
                        {
                            uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.Updating);
                            // A copy of the values is sent, while the list itself goes as user
                            // state for the completion handler.
                            prvGeneralClient.EditLawsAsync(GlobalData.CurrentUser.Token, new ObservableCollection<LawValue>(prmValues), prmValues);
                        }
                        else
                        {
                            uxValidationSummary.Show(messages.ToArray());
                        }
                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // The group name is the boxed OrganizationID, and unboxing with (byte) throws unless
            // the boxed value is a byte. First throws if the organization isn't in the authorized
            // list; the header is the organization's name passed through the XML converter.
            byte organID = (byte)e.CollectionViewGroup.Name;
            OrganizationService.Organization prmOrganization = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organID);
            e.HeaderText = GlobalData.XmlConverter.Convert(prmOrganization.OrganizationName);
        }

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving; unsaved edits in the working copy are dropped.
            Close();
        }

        private void List_Progress(object sender, ProgressEventArgs e)
        {
            // Relays a child control's show or hide progress to this window's busy indicator.
            if (e.IsShow)
            {
                uxBusyIndicator.Show(e.Message);
            }
            else
            {
                uxBusyIndicator.Hide();
            }
        }

        private void uxGenerateKeyButton_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no encryption type is chosen.
            if (prvSettingConverter.EncryptionType != null)
            {
                // A new AesManaged has a random 256-bit key by default, so this yields 32 random
                // bytes.
                byte[] randomBytes = new AesManaged().Key;
                byte size = 16;
                // Type 2 takes 8 bytes and other types take 16, matching the lengths the save
                // checks.
                if (prvSettingConverter.EncryptionType == 2) size = 8;

                // Each byte picks a character by remainder: byte 200 gives 200 % 62 = 14, which is
                // the character 'O'.
                prvSettingConverter.EncryptionKey = new string(randomBytes.Take(size)
                 .Select(b => prvChars[b % prvChars.Length]).ToArray());
            }
        }
    }
}
