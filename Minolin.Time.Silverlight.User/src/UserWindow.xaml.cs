/*
 * Drives a child window that creates a new user or edits an existing one. Its state lives in an
 * ExtendedUser bound as DataContext, and the work runs on asynchronous service calls whose
 * Completed handlers start each next step. Loaded requests the countries. That reply either
 * fetches the stored user, when a UserInfo row was passed in, or builds a blank model.
 * ExtendedUser's PropertyChanged handler then cascades dependent choices: organization to zones,
 * templates, positions and work groups; zone to offices; country to provinces to cities; work
 * group to law-profile data. OK runs Validation, copies the model into a User record and sends it
 * through Apply to the add or edit call, whose reply closes the dialog with DialogResult true on
 * success.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Solmevel.Silverlight.Controls;
using System.Linq;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using System.Collections.Generic;
using Minolin.Time.Silverlight.General.GeneralServiceReference;
using Minolin.Time.Silverlight.Controls;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Markup;
using System.Collections.ObjectModel;
using Solmevel.Silverlight.Localization;
using System.IO;
using Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using System.ComponentModel;
using System;

namespace Minolin.Time.Silverlight.User
{
    public partial class UserWindow : ChildWindow
    {
        /// <summary>
        /// One client per service, kept for the window's lifetime. The constructor subscribes each
        /// handler once, so every async call below reports back through the matching Completed
        /// handler.
        /// </summary>
        private General.DeviceServiceReference.DeviceServiceClient prvClientDevice = new General.DeviceServiceReference.DeviceServiceClient();
        private General.UserServiceReference.UserServiceClient prvClientUser = new General.UserServiceReference.UserServiceClient();
        private General.GeneralServiceReference.GeneralServiceClient prvClientGeneral = new General.GeneralServiceReference.GeneralServiceClient();
        private General.WorkGroupServiceReference.WorkGroupServiceClient prvClientWorkGroup = new General.WorkGroupServiceReference.WorkGroupServiceClient();
        /// <summary>
        /// These converters come from the XAML resource dictionary in the Loaded handler, and their
        /// Source is replaced whenever the matching filtered list changes. They stay null until
        /// Loaded runs, so the service callbacks and property handlers that set Source depend on
        /// Loaded having run first.
        /// </summary>
        private ItemConverter prvCardConverter;
        private ItemConverter prvCityConverter;
        private ItemConverter prvProvinceConverter;
        private ItemConverter prvCountryConverter;
        private ItemConverter prvAccessTemplateConverter;
        /// <summary>
        /// The row the window was opened with. When it is null, the countries callback builds a
        /// blank model for a new user. When it is set, the stored user is fetched and its
        /// organization and zone are taken from this row.
        /// </summary>
        private UserInfo prvUserInfo;
        /// <summary>
        /// Countries are fetched once at load and passed to every ExtendedUser built afterwards,
        /// for new and stored users alike.
        /// </summary>
        private ObservableCollection<General.GeneralServiceReference.Country> prvCountries;
        /// <summary>
        /// The last user record returned by GetUser. It is read when building the access-template
        /// list and the ExtendedUser for that record.
        /// </summary>
        private General.UserServiceReference.User prvUser;
        /// <summary>
        /// The bound view model, readable from outside the window. The add callback writes the new
        /// UserID into it before setting DialogResult.
        /// </summary>
        public ExtendedUser ExtendedUser;
        /// <summary>
        /// Becomes true only at the end of the constructor. The tab SelectionChanged handler
        /// ignores any event raised before then, when ExtendedUser does not exist yet.
        /// </summary>
        private bool prvIsFromLoaded;

        public UserWindow(UserInfo userInfo)
        {
            // Rebuilds the authorized positions with each PositionName passed through
            // XmlConverter.Convert and stores them globally. The OrganizationID branch of the
            // property handler builds its position tree from this list, so it must be filled
            // before any organization is chosen.
            GlobalData.AuthorizedCulturePositions = GlobalData.AuthorizedPositions.Select(n => new General.OrganizationServiceReference.Position() { Level = n.Level, ParentID = n.ParentID, PositionID = n.PositionID, PositionName = GlobalData.XmlConverter.Convert(n.PositionName) }).ToObservableCollection();

            InitializeComponent();


            prvUserInfo = userInfo;

            // Handlers are attached here, before any call is made, so no reply can arrive
            // unhandled. Each flow depends on them: add, edit and recover on the user client;
            // countries, provinces and cities on the general client; the law profile on the
            // work-group client.
            prvClientUser.GetUserCompleted += new EventHandler<General.UserServiceReference.GetUserCompletedEventArgs>(prvClientUser_GetUserCompleted);
            prvClientUser.AddUserCompleted += new EventHandler<General.UserServiceReference.AddUserCompletedEventArgs>(prvClientUser_AddUserCompleted);
            prvClientUser.EditUserCompleted += new EventHandler<General.UserServiceReference.EditUserCompletedEventArgs>(prvClientUser_EditUserCompleted);
            prvClientUser.RecoverUserCompleted += new EventHandler<General.UserServiceReference.RecoverUserCompletedEventArgs>(prvClientUser_RecoverUserCompleted);
            prvClientGeneral.GetCountriesCompleted += new EventHandler<General.GeneralServiceReference.GetCountriesCompletedEventArgs>(prvClientGeneral_GetCountriesCompleted);
            prvClientGeneral.GetProvincesByCountryIDCompleted += new EventHandler<General.GeneralServiceReference.GetProvincesByCountryIDCompletedEventArgs>(prvClientGeneral_GetProvincesByCountryIDCompleted);
            prvClientGeneral.GetCitiesByProvinceCompleted += new EventHandler<General.GeneralServiceReference.GetCitiesByProvinceCompletedEventArgs>(prvClientGeneral_GetCitiesByProvinceCompleted);
            prvClientWorkGroup.GetWorkGroupProfileCompleted += new EventHandler<General.WorkGroupServiceReference.GetWorkGroupProfileCompletedEventArgs>(prvClientWorkGroup_GetWorkGroupProfileCompleted);

            // Set after InitializeComponent, so tab selection changes raised while the XAML is
            // built are skipped by uxMainTabControl_SelectionChanged.
            prvIsFromLoaded = true;

            // The profile tab is enabled only when both hold: the AutomationSystem product ability
            // is on, and the current user's access profile has a granted
            // Change_Automation_User_Profiles entry. FirstOrDefault compared with null acts as an
            // existence test here.
            if (GlobalData.ProductAblities[(int)ProductAblityEnum.AutomationSystem] && GlobalData.UserAccessProfile.FirstOrDefault(n => n.AccessID == (int)AccessEnum.Change_Automation_User_Profiles && n.IsGranted) != null)
            {
                uxUserProfileTabItem.IsEnabled = true;
            }
            else
            {
                uxUserProfileTabItem.IsEnabled = false;
            }
        }

        /// <summary>
        /// Every load chains from this handler. Converters are taken first because the countries
        /// reply and the later callbacks write to their Source.
        /// </summary>
        private void MinolinChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //assign converters
            prvCardConverter = Resources["CardConverter"] as ItemConverter;
            prvCountryConverter = Resources["CountryConverter"] as ItemConverter;
            prvProvinceConverter = Resources["ProvinceConverter"] as ItemConverter;
            prvCityConverter = Resources["CityConverter"] as ItemConverter;
            prvAccessTemplateConverter = Resources["AccessTemplateConverter"] as ItemConverter;

            // In add mode the countries callback hides this indicator. In edit mode it stays up
            // through GetUser and is hidden by that reply.
            uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);

            //loading
            prvClientGeneral.GetCountriesAsync(GlobalData.CurrentUser.Token);
        }

        //change event of extended user
        private void prvExtendedUser_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ExtendedUser instances subscribe to this handler, so the cast matches the
            // sender. Each branch below reacts to one property name.
            var osender = sender as ExtendedUser;

            // The three list branches keep the country, province and city converters pointing at
            // whatever list the model now holds.
            if (e.PropertyName == "Countries")
                prvCountryConverter.Source = osender.Countries;

            if (e.PropertyName == "FilteredProvinces")
                prvProvinceConverter.Source = osender.FilteredProvinces;

            if (e.PropertyName == "FilteredCities")
                prvCityConverter.Source = osender.FilteredCities;

            // Changing the organization resets every selection that depends on it to 0 or null and
            // refilters each list from GlobalData by the new OrganizationID. If these setters
            // raise PropertyChanged, the ZoneID and WorkGroupID branches below skip the value 0,
            // so the resets start no service calls. Laws are also cleared, and when exactly one
            // zone matches it is selected automatically, which fills the offices through the
            // ZoneID branch.
            if (e.PropertyName == "OrganizationID")
            {
                osender.CardID = null;


                osender.OfficeID = 0;
                // Offices are cleared rather than filtered because they depend on the zone. They
                // are refilled once a ZoneID greater than 0 is set.
                osender.FilteredOffices = null;
                osender.ZoneID = 0;
                osender.FilteredZones = GlobalData.AuthorizedZones.Where(n => n.OrganizationID == osender.OrganizationID).ToList();

                osender.TransportServiceID = null;
                osender.FilteredTransportServices = GlobalData.AuthorizedTransportServices.Where(n => n.OrganizationID == osender.OrganizationID).ToList();

                osender.AccessTemplateID = 0;
                osender.FilteredAccessTemplates = GlobalData.AuthorizedAccessTemplates.Where(n => n.OrganizationID == osender.OrganizationID).ToList();
                // The access-template converter is updated here directly, because no branch reacts
                // to FilteredAccessTemplates changing.
                prvAccessTemplateConverter.Source = osender.FilteredAccessTemplates;

                osender.PositionID = 0;
                // Positions are given as a tree built from AuthorizedCulturePositions, the
                // converted list made in the constructor, limited to the new organization.
                osender.FilteredPositions = PositionTree.GetPositionTree(GlobalData.AuthorizedCulturePositions, osender.OrganizationID);

                osender.TitleID = null;
                osender.FilteredTitles = GlobalData.AuthorizedTitles.Where(n => n.OrganizationID == osender.OrganizationID).ToList();

                osender.WorkGroupID = 0;
                osender.FilteredWorkGroups = GlobalData.AuthorizedWorkGroups.Where(n => n.OrganizationID == osender.OrganizationID).ToList();

                //reset laws
                osender.Laws = null;
                //imforce to 1 zone is the only item that autmatically will be choice
                if (osender.FilteredZones.Count == 1)
                    osender.ZoneID = osender.FilteredZones[0].ZoneID;
            }

            // A newly chosen work group loads its law profile only when an employment start date
            // exists and is on or after the group's ProfileStartDate. With a start date one day
            // before ProfileStartDate, no request is made. The chosen WorkGroupID must appear in
            // AuthorizedWorkGroups, because First throws when nothing matches.
            if (e.PropertyName == "WorkGroupID" && osender.WorkGroupID > 0)
            {
                //واکشی هفته کاری جدید
                var profileStartDate = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == osender.WorkGroupID).ProfileStartDate;
                if (osender.EmploymentStartDate.HasValue && osender.EmploymentStartDate.Value >= profileStartDate)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                    // The reply lands in prvClientWorkGroup_GetWorkGroupProfileCompleted, which
                    // replaces ExtendedUser.Laws and hides the indicator.
                    prvClientWorkGroup.GetWorkGroupProfileAsync(GlobalData.CurrentUser.Token, osender.WorkGroupID.Value, osender.EmploymentStartDate.Value);
                }
            }

            // Choosing a zone clears the office and limits the office list to that zone. A ZoneID
            // of 0, as set by the organization reset, leaves the offices untouched.
            if (e.PropertyName == "ZoneID" && osender.ZoneID > 0)
            {
                osender.OfficeID = 0;
                osender.FilteredOffices = GlobalData.AuthorizedOffices.Where(n => n.ZoneID == osender.ZoneID).ToList();
            }

            // ProvinceID is cleared before the new provinces arrive. If that setter raises
            // PropertyChanged, the ProvinceID branch also clears the city and the city list.
            // Clearing the country leaves an empty province list without calling the service.
            if (e.PropertyName == "CountryID")
            {
                osender.ProvinceID = null;

                if (osender.CountryID != null)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                    // The reply is handled in prvClientGeneral_GetProvincesByCountryIDCompleted,
                    // which fills FilteredProvinces and hides the indicator.
                    prvClientGeneral.GetProvincesByCountryIDAsync(GlobalData.CurrentUser.Token, osender.CountryID.Value);
                }
                else
                {
                    osender.FilteredProvinces = null;
                }
            }

            // This works like the country branch one level down: the city is cleared, and either
            // the cities for the new province are fetched or the city list is emptied.
            if (e.PropertyName == "ProvinceID")
            {
                osender.CityID = null;

                if (osender.ProvinceID != null)
                {
                    uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                    prvClientGeneral.GetCitiesByProvinceAsync(GlobalData.CurrentUser.Token, osender.ProvinceID.Value);
                }
                else
                {
                    osender.FilteredCities = null;
                }
            }
        }


        /// <summary>
        /// A ProfileID of -1 answers with the FetchException message, and -2 with
        /// NoWorkGroupProfileWasDefined. Otherwise Laws is rebuilt as an inner join of DefaultLaws
        /// with the returned laws on LawID. Each LawInfo starts from the default entry and then
        /// loads the returned data. For example, defaults with IDs 1, 2, 3 and returned IDs 2, 3, 4
        /// yield laws 2 and 3 only.
        /// </summary>
        private void prvClientWorkGroup_GetWorkGroupProfileCompleted(object sender, General.WorkGroupServiceReference.GetWorkGroupProfileCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.ProfileID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    if (e.Result.ProfileID == -2)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.NoWorkGroupProfileWasDefined);
                    }
                    else
                    {
                        this.ExtendedUser.Laws =
                            GlobalData.DefaultLaws.Join(e.Result.Laws, n => n.LawID, m => m.LawID, (a, b) =>
                            {
                                var n = new LawInfo(a);
                                n.LoadLawData(b);
                                return n;
                            }).ToList();
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            // The indicator is hidden on every path, including both sentinel results and
            // connection errors.
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// A result holding exactly one country with CountryID -1 means the server failed to fetch,
        /// so the chain stops there. Otherwise the countries are stored and either the stored user
        /// is requested or a blank model is built.
        /// </summary>
        private void prvClientGeneral_GetCountriesCompleted(object sender, General.GeneralServiceReference.GetCountriesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].CountryID == -1)
                {
                    uxBusyIndicator.Hide();

                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    //write countries
                    prvCountryConverter.Source = e.Result;
                    // Kept so that both ExtendedUser constructors, here and in the GetUser reply,
                    // receive the same country list.
                    prvCountries = e.Result;

                    //if userinfo is not null creat based on userinfo
                    if (prvUserInfo != null)
                    {
                        // Edit mode: the indicator stays visible until
                        // prvClientUser_GetUserCompleted hides it.
                        prvClientUser.GetUserAsync(GlobalData.CurrentUser.Token, prvUserInfo.UserID);
                    }
                    else //create blank userinfo
                    {
                        // Add mode: the handler is subscribed before OrganizationID is assigned,
                        // so that assignment runs the organization cascade and fills the zones,
                        // templates, positions, titles and work groups.
                        ExtendedUser = new ExtendedUser(prvCountries);
                        ExtendedUser.PropertyChanged += new PropertyChangedEventHandler(prvExtendedUser_PropertyChanged);
                        DataContext = ExtendedUser;

                        // The first authorized organization becomes the default.
                        // AuthorizedOrganizations must contain at least one entry, or First
                        // throws.
                        ExtendedUser.OrganizationID = GlobalData.AuthorizedOrganizations.First().OrganizationID;
                        uxBusyIndicator.Hide();
                    }
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// A single province with ProvinceID -1 means the fetch failed. Otherwise the list goes to
        /// both the converter and the model. If FilteredProvinces raises PropertyChanged, the
        /// converter is set again by the property handler.
        /// </summary>
        private void prvClientGeneral_GetProvincesByCountryIDCompleted(object sender, General.GeneralServiceReference.GetProvincesByCountryIDCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].ProvinceID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    //write provinces
                    prvProvinceConverter.Source = e.Result;
                    ExtendedUser.FilteredProvinces = e.Result;
                }
            }
            else
            {

                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// This mirrors the province reply: a single city with CityID -1 means the fetch failed,
        /// and otherwise the list goes to the city converter and the model.
        /// </summary>
        private void prvClientGeneral_GetCitiesByProvinceCompleted(object sender, General.GeneralServiceReference.GetCitiesByProvinceCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].CityID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    //write cities
                    prvCityConverter.Source = e.Result;
                    ExtendedUser.FilteredCities = e.Result;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// After a successful recovery, Result.Value is parsed as the recovered user's ID and
        /// fetched with GetUserAsync, passing true as the third argument. That reply rebuilds
        /// ExtendedUser with a non-zero UserID, so the next OK edits instead of adding. On failure
        /// the message is looked up in the resources by the ErrorType name.
        /// </summary>
        private void prvClientUser_RecoverUserCompleted(object sender, RecoverUserCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                    prvClientUser.GetUserAsync(GlobalData.CurrentUser.Token, int.Parse(e.Result.Value), true);
                else
                {
                    uxBusyIndicator.Hide();
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        /// <summary>
        /// The indicator is hidden first, since every branch ends the load. A UserID of -1 shows
        /// the FetchException message. The model is built only when the user's zone is among the
        /// authorized zones; otherwise PleaseRefresh is shown. Any exception thrown while building
        /// the model is caught and its message shown in a standard MessageBox.
        /// </summary>
        private void prvClientUser_GetUserCompleted(object sender, General.UserServiceReference.GetUserCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            try
            {
                if (e.Error == null)
                {
                    if (e.Result.UserID == -1)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                    }
                    else
                    {
                        prvUser = e.Result;

                        var selectedZone = GlobalData.AuthorizedZones.FirstOrDefault(n => n.ZoneID == e.Result.ZoneID);

                        if (selectedZone != null)
                        {
                            //fill all properties to help with bindings                        
                            uxLawControl.ContentEnabled = false;

                            // When the window was opened from a row, organization and zone come
                            // from that row. After a recovery, prvUserInfo can be null, and they
                            // come from the zone record found above.
                            var organizationID = prvUserInfo != null ? prvUserInfo.OrganizationID : selectedZone.OrganizationID;
                            var zoneID = prvUserInfo != null ? prvUserInfo.ZoneID : selectedZone.ZoneID;

                            // The template list is limited to the organization. When a row was
                            // given and the user's AccessTemplateID is not in that list, an entry
                            // made from the row's template ID and name is appended, so the stored
                            // choice can still be shown.
                            var gUserAccesTemplates = GlobalData.AuthorizedAccessTemplates.Where(n => n.OrganizationID == organizationID).ToList();

                            if (prvUserInfo != null && !gUserAccesTemplates.Any(n => n.AccessTemplateID == prvUser.AccessTemplateID))
                            {
                                gUserAccesTemplates.Add(new AccessTemplateInfo() { AccessTemplateID = prvUserInfo.AccessTemplateID, AccessTemplateName = prvUserInfo.AccessTemplateName });
                            }

                            prvAccessTemplateConverter.Source = gUserAccesTemplates;

                            // A new ExtendedUser replaces any previous one. It subscribes only
                            // after construction, so values the constructor sets do not run the
                            // OrganizationID branch, which would reset the loaded zone, office,
                            // position and work group.
                            ExtendedUser = new ExtendedUser(prvUser, prvCountries, gUserAccesTemplates, organizationID, zoneID);

                            ExtendedUser.PropertyChanged += new PropertyChangedEventHandler(prvExtendedUser_PropertyChanged);
                            DataContext = ExtendedUser;
                        }
                        else
                        {
                            SolmevelMessageBox.Show(TextResource.Resources.PleaseRefresh);
                        }
                    }
                }
                else
                {
                    SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The edit succeeds only when the result holds exactly one entry and it succeeded; the
        /// window then closes with DialogResult true. Otherwise the resource text for every
        /// returned ErrorType is collected into the validation summary, and the window stays open.
        /// </summary>
        private void prvClientUser_EditUserCompleted(object sender, General.UserServiceReference.EditUserCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].IsSucceeded)
                {
                    DialogResult = true;
                }
                else
                {
                    var msg = new List<string>();

                    foreach (var item in e.Result)
                    {
                        msg.Add(TextResource.Resources.ResourceManager.GetString(item.ErrorType.ToString()));
                    }

                    uxValidationSummary.Show(msg.ToArray());
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }

            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// On success, Result[0].Value is parsed as the new user's ID and written into ExtendedUser
        /// before DialogResult closes the window. A single DeletedUserDuplicatedWithPersonelCode
        /// error instead offers to recover the deleted user that has the same personnel code. Any
        /// other set of errors is listed in the validation summary.
        /// </summary>
        private void prvClientUser_AddUserCompleted(object sender, AddUserCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result.Count == 1 && e.Result[0].IsSucceeded)
                {
                    ExtendedUser.UserID = int.Parse(e.Result[0].Value);
                    DialogResult = true;
                }
                else
                {
                    if (e.Result.Count == 1 && e.Result[0].ErrorType == General.UserServiceReference.ErrorType.DeletedUserDuplicatedWithPersonelCode)
                    {
                        SolmevelMessageBox.Show(TextResource.Resources.DuplicatedPersonelCodeDeletedUser, TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                            {
                                // Only a Yes answer sends RecoverUserAsync with the personnel
                                // code. Its reply then loads the recovered user into this window.
                                if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                                {
                                    uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                                    prvClientUser.RecoverUserAsync(GlobalData.CurrentUser.Token, ExtendedUser.PersonelCode.ToString());
                                }
                            });
                    }
                    else
                    {
                        var msg = new List<string>();

                        foreach (var item in e.Result)
                        {
                            msg.Add(TextResource.Resources.ResourceManager.GetString(item.ErrorType.ToString()));
                        }

                        uxValidationSummary.Show(msg.ToArray());
                    }
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
            // The indicator is hidden after every outcome of the add reply.
            uxBusyIndicator.Hide();
        }

        /// <summary>
        /// Nothing is sent unless Validation passes. The User record is a field-by-field copy of
        /// ExtendedUser, with add and edit handled differently below.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (Validation())
            {
                // AuthenticationTypeID is fixed at 1. PersonelCode.Value has a value here because
                // Validation rejects a missing code. The "D" format left-pads with zeros to
                // MaxPersonelCodeLength: code 42 with a length of 6 becomes "000042". A longer
                // number is not cut, which Apply checks. TargetIDs are sent only for RoleID above
                // 1.
                var user = new General.UserServiceReference.User()
                {
                    AccessTemplateID = ExtendedUser.AccessTemplateID,
                    Address = ExtendedUser.Address,
                    AuthenticationTypeID = 1,
                    BankAccount = ExtendedUser.BankAccount,
                    BirthDate = ExtendedUser.BirthDate,
                    BodyStatusID = ExtendedUser.BodyStatusID,
                    CardID = ExtendedUser.CardID,
                    CellPhone = ExtendedUser.CellPhone,
                    CityID = ExtendedUser.CityID,
                    ConcurrencyData = ExtendedUser.ConcurrencyData,
                    CountryID = ExtendedUser.CountryID,
                    EducationLevelID = ExtendedUser.EducationLevelID,
                    Email = ExtendedUser.Email,
                    EmergencyPhone = ExtendedUser.EmergencyPhone,
                    EmploymentEndDate = ExtendedUser.EmploymentEndDate,
                    EmploymentStartDate = ExtendedUser.EmploymentStartDate,
                    EmploymentTypeID = ExtendedUser.EmploymentTypeID,
                    FatherName = ExtendedUser.FatherName,
                    FirstName = ExtendedUser.FirstName,
                    Gender = ExtendedUser.Gender,
                    HomePhone = ExtendedUser.HomePhone,
                    LastName = ExtendedUser.LastName,
                    MaritalStatusID = ExtendedUser.MaritalStatusID,
                    NationalCode = ExtendedUser.NationalCode,
                    OfficeID = ExtendedUser.OfficeID,
                    Password = ExtendedUser.Password,
                    PersonelCode = ExtendedUser.PersonelCode.Value.ToString("D" + GlobalData.Settings.MaxPersonelCodeLength),
                    PositionID = ExtendedUser.PositionID,
                    ProvinceID = ExtendedUser.ProvinceID,
                    RoleID = ExtendedUser.RoleID,
                    TemporaryWorkGroupID = ExtendedUser.TemporaryWorkGroupID,
                    ThumbImage = ExtendedUser.ThumbImage,
                    TitleID = ExtendedUser.TitleID,
                    TransportServiceID = ExtendedUser.TransportServiceID,
                    UserName = ExtendedUser.UserName,
                    WorkGroupID = ExtendedUser.WorkGroupID,
                    TargetIDs = ExtendedUser.RoleID > 1 ? ExtendedUser.GetTargetIDs() : null,
                };

                // When product ability 8 is off and RoleID is 1, the password becomes the SHA256
                // hash of the unpadded personnel code. For code 42 that is the hash of "42", not
                // of "000042". Validation does not require a password in this case.
                if (!GlobalData.ProductAblities[8] && ExtendedUser.RoleID == 1)
                {
                    user.Password = HashConverter.ComputeHash(ExtendedUser.PersonelCode.Value.ToString(), HashType.SHA256);
                }

                //check if add mode
                if (ExtendedUser.UserID == 0)
                {
                    // In add mode with laws loaded, only the laws marked IsChanged are sent, under
                    // a profile starting today. Validation still runs over every law, keyed by
                    // LawID, with values parsed per ControlTypeID, against the shift type of the
                    // chosen work group. LawIDs must be unique, or ToDictionary throws.
                    if (uxLawControl.ItemSource != null)
                    {
                        var fakeLaws = uxLawControl.ItemSource as List<LawInfo>;

                        user.UserProfileLaw = new General.UserServiceReference.LawProfile()
                        {
                            StartDate = DateTime.Today,
                            Laws = fakeLaws.Where(n => n.IsChanged).Select(n => (General.UserServiceReference.LawData)n).ToObservableCollection()
                        };

                        // The chosen work group must be in FilteredWorkGroups, because First
                        // throws otherwise. Validation has already rejected a WorkGroupID of 0.
                        var currentShiftType = ExtendedUser.FilteredWorkGroups.First(n => n.WorkGroupID == ExtendedUser.WorkGroupID).ShiftTypeID;
                        var msg = new List<string>();
                        // ValidateLaws appends its messages to msg. The user is sent only when it
                        // returns true; otherwise those messages are shown.
                        if (GlobalClass.ValidateLaws(fakeLaws.ToDictionary(n => n.LawID, n => GlobalClass.Parse(n.CurrentValue, n.ControlTypeID)), currentShiftType, msg))
                        {
                            Apply(user, false);
                        }
                        else
                        {
                            uxValidationSummary.Show(msg.ToArray());
                        }
                    }
                    else //if it neve used
                    {
                        // When the law control never received laws, an empty LawProfile is sent in
                        // place of a null one.
                        user.UserProfileLaw = new General.UserServiceReference.LawProfile();
                        Apply(user, false);
                    }
                }
                else //edit
                {
                    // Edit mode sends no law profile at all.
                    user.UserID = ExtendedUser.UserID;
                    Apply(user, true);
                }

            }
        }

        /// <summary>
        /// When the padded personnel code is longer than MaxPersonelCodeLength, which happens only
        /// when the number has more digits than the setting, the user is asked to confirm. With a
        /// maximum of 6, code 1234567 gives seven characters and prompts. Yes sends exactly as the
        /// direct branch does; No sends nothing and leaves the window open.
        /// </summary>
        private void Apply(General.UserServiceReference.User user, bool isEditMode)
        {
            if (user.PersonelCode.Length > GlobalData.Settings.MaxPersonelCodeLength)
            {
                SolmevelMessageBox.Show(TextResource.Resources.UserPersonelCodeLengthValidate, TextResource.Resources.Warning, MessageBoxButtons.YesNo, (r) =>
                {
                    if (r == Solmevel.Silverlight.Controls.DialogResult.Yes)
                    {
                        if (isEditMode)
                        {
                            // UserID is copied again before the edit call, so the record always
                            // carries the model's current ID.
                            user.UserID = ExtendedUser.UserID;
                            uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                            prvClientUser.EditUserAsync(GlobalData.CurrentUser.Token, user);
                        }
                        else
                        {
                            uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                            prvClientUser.AddUserAsync(GlobalData.CurrentUser.Token, user);
                        }
                    }
                });
            }
            else
            {
                if (isEditMode)
                {
                    user.UserID = ExtendedUser.UserID;
                    uxBusyIndicator.Show(TextResource.Resources.Updating, 1);
                    prvClientUser.EditUserAsync(GlobalData.CurrentUser.Token, user);
                }
                else
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                    prvClientUser.AddUserAsync(GlobalData.CurrentUser.Token, user);
                }
            }
        }

        /// <summary>
        /// Closing with false leaves the stored user unchanged, since no service call is made.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Every rule is checked, and all messages are shown together rather than stopping at the
        /// first failure. As a side effect, FirstName, LastName and UserName are trimmed in place
        /// once found non-blank.
        /// </summary>
        private bool Validation()
        {
            List<string> msg = new List<string>();

            if (ExtendedUser.FirstName == null || ExtendedUser.FirstName.Trim() == string.Empty)
            {
                msg.Add(TextResource.Resources.PleaseEnterFirstName);
            }
            else
            {
                ExtendedUser.FirstName = ExtendedUser.FirstName.Trim();
            }

            if (ExtendedUser.LastName == null || ExtendedUser.LastName.Trim() == string.Empty)
            {
                msg.Add(TextResource.Resources.PleaseEnterLastName);
            }
            else
            {
                ExtendedUser.LastName = ExtendedUser.LastName.Trim();
            }

            if (ExtendedUser.MaritalStatusID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectMaritalStatus);
            }

            if (ExtendedUser.UserName == null || ExtendedUser.UserName.Trim() == string.Empty)
            {
                msg.Add(TextResource.Resources.InsertUserName);
            }
            else
            {
                ExtendedUser.UserName = ExtendedUser.UserName.Trim();

                // Reserved names are read from the "InvalidUserNames" resource. The ToLower
                // comparison makes the match case-insensitive.
                var arr = ResourceUtility.CreateNameIDPair(this, "InvalidUserNames", 1);

                if (arr.Any(n => n.Name.ToLower() == ExtendedUser.UserName.ToLower()))
                {
                    msg.Add(TextResource.Resources.CantSpecifySpecialNamesForUserName);
                }
            }

            if (!ExtendedUser.PersonelCode.HasValue)
            {
                msg.Add(TextResource.Resources.PleaseEnterPersonelCode);
            }

            // The birth date is checked by Shamsi year. If the current Shamsi year is Y, birth
            // years Y-100 through Y-10 pass. The message shows the first day of each of those two
            // bounding years.
            if (ExtendedUser.BirthDate != null)
            {
                var persianBirthDate = ShamsiDate.FromGregorian(ExtendedUser.BirthDate.Value);
                var persianYear = ShamsiDate.Today.Year;
                if (persianBirthDate.Year > persianYear - 10 || persianBirthDate.Year < persianYear - 100)
                {
                    var begDate = new ShamsiDate(1, 1, (ushort)(persianYear - 100)).ToString();
                    var endDate = new ShamsiDate(1, 1, (ushort)(persianYear - 10)).ToString();

                    msg.Add(string.Format(TextResource.Resources.InvalidBirthDateRange, begDate, endDate));
                }
            }

            // Each phone number may be blank. A non-blank value, measured untrimmed, needs at
            // least 4 characters. One message covers all three numbers.
            if ((ExtendedUser.CellPhone != null && ExtendedUser.CellPhone.Trim() != string.Empty && ExtendedUser.CellPhone.Length < 4) || (ExtendedUser.EmergencyPhone != null && ExtendedUser.EmergencyPhone.Trim() != string.Empty && ExtendedUser.EmergencyPhone.Length < 4) || (ExtendedUser.HomePhone != null && ExtendedUser.HomePhone.Trim() != string.Empty && ExtendedUser.HomePhone.Length < 4))
            {
                msg.Add(TextResource.Resources.PhoneNumbersLengthOutOfRange);
            }

            if (ExtendedUser.RoleID == 0)
            {
                msg.Add(TextResource.Resources.InsertRole);
            }

            if (ExtendedUser.EmploymentTypeID == 0)
            {
                msg.Add(TextResource.Resources.InsertEmployeeType);
            }

            if (ExtendedUser.OfficeID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectOffice);
            }

            if (ExtendedUser.PositionID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectPosition);
            }

            if (ExtendedUser.WorkGroupID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectWorkGroup);
            }

            if (ExtendedUser.AccessTemplateID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectAccessTemplate);
            }

            if (ExtendedUser.BodyStatusID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectBodyStatus);
            }

            if (ExtendedUser.Gender == null)
            {
                msg.Add(TextResource.Resources.PleaseSelectGender);
            }

            if (ExtendedUser.EducationLevelID == 0)
            {
                msg.Add(TextResource.Resources.PleaseSelectEducationLevel);
            }

            // A RoleID of 0 adds this message on top of InsertRole. A RoleID above 1 also needs at
            // least one selected target, matching the TargetIDs sent only for those roles.
            if (ExtendedUser.RoleID == 0 || (ExtendedUser.RoleID > 1 && !ExtendedUser.Targets.Any(n => n.IsSelected)))
            {
                msg.Add(TextResource.Resources.PleaseChoiceRole);
            }

            // Passwords are checked only for new users. When both boxes are empty, a password is
            // required unless Active Directory integration is on, and then only when ability 8 is
            // on or RoleID is above 1. When either box has text, the two must match exactly.
            if (ExtendedUser.UserID == 0)
            {
                if (string.IsNullOrEmpty(uxPasswordBox.Password) && string.IsNullOrEmpty(uxConfirmPasswordBox.Password))
                {
                    if (!GlobalData.ActiveDirectoryIntegrated)
                    {
                        if (GlobalData.ProductAblities[8] || ExtendedUser.RoleID > 1)
                        {
                            msg.Add(TextResource.Resources.PleaseEnterPassword);
                        }
                    }
                }
                else if (!uxPasswordBox.Password.Equals(uxConfirmPasswordBox.Password))
                {
                    msg.Add(TextResource.Resources.RepeatlyPasswordIsDifference);
                }
            }

            // The employment start must lie between ApplicationStartDate and today, both ends
            // inclusive. ApplicationStartDate must have a value, since .Value is read. New users
            // also need a start no earlier than the work group's ProfileStartDate, which is the
            // same rule that gates the law-profile fetch.
            if (ExtendedUser.EmploymentStartDate == null)
            {
                msg.Add(TextResource.Resources.PleaseEnterEmploymentStartDate);
            }
            else
            {
                if (ExtendedUser.EmploymentStartDate.Value < GlobalData.Settings.ApplicationStartDate.Value)
                {
                    msg.Add(TextResource.Resources.EmploymentStartDateIsLessThanApplicationStartDate);
                }
                else
                {
                    if (ExtendedUser.EmploymentStartDate.Value > DateTime.Today)
                        msg.Add(TextResource.Resources.EmploymentStartDateMustBeLessThanToday);
                    else if (ExtendedUser.UserID == 0 && ExtendedUser.WorkGroupID > 0)
                    {
                        var profileStartDate = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == ExtendedUser.WorkGroupID).ProfileStartDate;
                        if (profileStartDate > ExtendedUser.EmploymentStartDate)
                        {
                            msg.Add(TextResource.Resources.EmploymentStartDateLessThanProfileStartDate + " : " + ShamsiDate.FromGregorian(profileStartDate).ToString());
                        }
                    }
                }
            }

            // An end date is required and must be strictly later than the start, so equal dates
            // are rejected.
            if (ExtendedUser.EmploymentEndDate == null)
            {
                msg.Add(TextResource.Resources.PleaseEnterEmploymentEndDate);
            }
            else
            {
                if (ExtendedUser.EmploymentStartDate != null && ExtendedUser.EmploymentStartDate.Value >= ExtendedUser.EmploymentEndDate.Value)
                {
                    msg.Add(TextResource.Resources.StartDateShouldBeLessThanEndDate);
                }
            }

            // Only when the list is empty does validation pass. Otherwise the summary shows every
            // collected message and OK stops.
            if (msg.Count == 0)
            {
                return true;
            }

            uxValidationSummary.Show(msg.ToArray());

            return false;
        }

        /// <summary>
        /// The chosen JPEG or bitmap is read into a buffer sized to the stream's length. It is
        /// passed through GlobalClass.CompressImage with 151 and 113 and stored as ThumbImage, and
        /// it is sent with the next OK.
        /// </summary>
        private void uxChangeImage_Click(object sender, RoutedEventArgs e)
        {
            var openDlg = new OpenFileDialog();

            openDlg.Filter = "Jpeg Files|*.jpg|Bitmap Files|*.bmp";

            if (openDlg.ShowDialog() == true)
            {
                using (var stream = openDlg.File.OpenRead())
                {
                    var buffer = new byte[stream.Length];

                    stream.Read(buffer, 0, buffer.Length);

                    var thumbImage = GlobalClass.CompressImage(buffer, 151, 113);

                    ExtendedUser.ThumbImage = thumbImage;
                }
            }
        }

        private void LayoutRoot_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels like the Cancel button. Enter runs the OK handler directly with null
            // arguments, which that handler never reads.
            if (e.Key == Key.Escape)
                DialogResult = false;
            else if (e.Key == Key.Enter)
                OKButton_Click(null, null);
        }

        private void uxMainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The checks below apply only to new users and only when the tab at index 3 is
            // selected. The work group and start date must be valid before any law profile is
            // requested.
            if (prvIsFromLoaded)
            {
                var osender = sender as TabControl;

                if (osender.SelectedIndex == 3 && ExtendedUser.UserID == 0)
                {
                    //LawControl law control laws aren't any then fetch default laws
                    var msg = new List<string>();
                    if (ExtendedUser.WorkGroupID == 0)
                    {
                        msg.Add(TextResource.Resources.PleaseSelectWorkGroup);
                    }

                    if (ExtendedUser.EmploymentStartDate == null)
                    {
                        msg.Add(TextResource.Resources.PleaseEnterEmploymentStartDate);
                    }
                    else if (ExtendedUser.WorkGroupID > 0)
                    {
                        //افزودن شرط تاریخ آغاز هفته کاری
                        var profileStartDate = GlobalData.AuthorizedWorkGroups.First(n => n.WorkGroupID == ExtendedUser.WorkGroupID).ProfileStartDate;

                        if (ExtendedUser.EmploymentStartDate != null)
                        {
                            if (profileStartDate > ExtendedUser.EmploymentStartDate)
                            {
                                msg.Add(TextResource.Resources.EmploymentStartDateLessThanProfileStartDate + " : " + ShamsiDate.FromGregorian(profileStartDate).ToString());
                            }
                        }
                    }

                    // Laws are fetched only when none are loaded. Once filled, switching tabs does
                    // not fetch them again. Changing the organization clears them, and choosing
                    // another work group reloads them through the property handler.
                    if (msg.Count == 0)
                    {
                        if (ExtendedUser.Laws == null || ExtendedUser.Laws.Count == 0)
                        {
                            uxBusyIndicator.Show(TextResource.Resources.LoadingData, 1);
                            prvClientWorkGroup.GetWorkGroupProfileAsync(GlobalData.CurrentUser.Token, ExtendedUser.WorkGroupID.Value, ExtendedUser.EmploymentStartDate.Value);
                        }

                    }
                    else
                    {
                        uxValidationSummary.Show(msg.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Clearing ThumbImage here means the next OK sends the user with no image.
        /// </summary>
        private void uxRemoveImage_Click(object sender, RoutedEventArgs e)
        {
            ExtendedUser.ThumbImage = null;
        }
    }
}
