/*
 * Dialog that creates or edits an access template. It loads the template's details from the user
 * service, shows them as a permission tree and, on OK, sends an add or edit request. Each
 * asynchronous call shows the busy indicator; its completed handler hides it and reports errors.
 * On success the handler may update GlobalData.AuthorizedAccessTemplates and closes the dialog
 * with DialogResult true. Editing, and caching a newly added template, both require that the
 * current user already holds every access the template grants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General.UserServiceReference;

namespace Minolin.Time.Silverlight.Setting
{
    public partial class AccessWindow : ChildWindow
    {
        /// <summary>
        /// An AccessTemplateID of 0 marks a new template; after the fetch this object also carries
        /// Details and the DetailTrees built from them.
        /// </summary>
        public ExtendedAccessTemplate ExtendedAccessTemplate;

        UserServiceClient prvUserClient = new UserServiceClient();

        /// <summary>
        /// A null info opens the window in add mode; otherwise the known fields are copied and the
        /// details are fetched on load.
        /// </summary>
        public AccessWindow(AccessTemplateInfo accessTemplateInfo)
        {
            InitializeComponent();


            //----------------------
            prvUserClient.GetAccessTemplateCompleted += new EventHandler<GetAccessTemplateCompletedEventArgs>(prvUserClient_GetAccessTemplateCompleted);
            prvUserClient.AddAccessTemplateCompleted += new EventHandler<AddAccessTemplateCompletedEventArgs>(prvUserClient_AddAccessTemplateCompleted);
            prvUserClient.EditAccessTemplateCompleted += new EventHandler<EditAccessTemplateCompletedEventArgs>(prvUserClient_EditAccessTemplateCompleted);
            //----------------------

            if (accessTemplateInfo == null)
            {
                ExtendedAccessTemplate = new ExtendedAccessTemplate()
                {
                };
            }
            else
            {
                // An existing template keeps its organization.
                uxOrganizationsComboBox.IsEnabled = false;
                ExtendedAccessTemplate = new ExtendedAccessTemplate()
                {
                    AccessTemplateID = accessTemplateInfo.AccessTemplateID,
                    AccessTemplateName = accessTemplateInfo.AccessTemplateName,
                    OrganizationID = accessTemplateInfo.OrganizationID,
                    Status = accessTemplateInfo.Status
                };
            }
        }

        void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            uxBusyIndicator.Show(TextResource.Resources.LoadingData,1);
            // Runs for new templates too, with ID 0; the result supplies the detail list the tree
            // is built from.
            prvUserClient.GetAccessTemplateAsync(GlobalData.CurrentUser.Token, ExtendedAccessTemplate.AccessTemplateID);

        }

        void prvUserClient_EditAccessTemplateCompleted(object sender, EditAccessTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // First throws InvalidOperationException if the edited template is not in the
                    // cached list.
                    AccessTemplateInfo accessTemplateInfo = GlobalData.AuthorizedAccessTemplates.First(n => n.AccessTemplateID == ExtendedAccessTemplate.AccessTemplateID);
                    accessTemplateInfo.AccessTemplateName = ExtendedAccessTemplate.AccessTemplateName;
                    accessTemplateInfo.OrganizationID = ExtendedAccessTemplate.OrganizationID;
                    DialogResult = true;
                }
                else
                {
                    // The error type's name is used as the resource key; a name with no resource
                    // yields a null message.
                    SolmevelMessageBox.Show(TextResource.Resources.ResourceManager.GetString(e.Result.ErrorType.ToString()));
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void prvUserClient_AddAccessTemplateCompleted(object sender, AddAccessTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    // The new template is cached only when the user holds all of its granted
                    // accesses; the dialog closes with true either way.
                    if(IsLowAccess())
                    {
                        // The new ID arrives as text in Value; int.Parse throws if it is not an
                        // integer.
                        int accessTemplateID = int.Parse( e.Result.Value);
                        ExtendedAccessTemplate.AccessTemplateID = accessTemplateID;
                        GlobalData.AuthorizedAccessTemplates.Add(new AccessTemplateInfo()
                        {
                            AccessTemplateID = accessTemplateID,
                            AccessTemplateName = ExtendedAccessTemplate.AccessTemplateName,
                            OrganizationID = ExtendedAccessTemplate.OrganizationID,
                            Status = true
                        });
                    }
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

        void prvUserClient_GetAccessTemplateCompleted(object sender, GetAccessTemplateCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                // The handler treats an AccessTemplateID of -1 as a failed fetch and leaves
                // DataContext unset.
                if (e.Result.AccessTemplateID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    ExtendedAccessTemplate.Details = e.Result.Details;
                    // Building the tree sets parent states from their leaves without starting
                    // propagation.
                    ExtendedAccessTemplate.DetailTrees = AccessTemplateDetailTree.GetTree(ExtendedAccessTemplate.Details);
                    DataContext = ExtendedAccessTemplate;
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        void uxOKButton_Click(object sender, RoutedEventArgs e)
        {

            List<string> ErrorMessageList = new List<string>();

            // Null or whitespace-only names are rejected; otherwise the stored name is trimmed
            // before it is saved.
            if (ExtendedAccessTemplate.AccessTemplateName == null || ExtendedAccessTemplate.AccessTemplateName.Trim() == string.Empty)
                ErrorMessageList.Add(TextResource.Resources.PleaseEnterAccessTemplateName);
            else
                ExtendedAccessTemplate.AccessTemplateName = ExtendedAccessTemplate.AccessTemplateName.Trim();

            // 0 means no organization has been chosen.
            if (ExtendedAccessTemplate.OrganizationID == 0)
                ErrorMessageList.Add(TextResource.Resources.PleaseSelectOrganization);


            if (ErrorMessageList.Count == 0)
            {
                // Must come before the request is built: it copies the tree's check states into
                // Details, which the request then carries.
                ExtendedAccessTemplate.UpdateAccess();

                AccessTemplate accessTemplate = new AccessTemplate()
                {
                    AccessTemplateID = ExtendedAccessTemplate.AccessTemplateID,
                    AccessTemplateName = ExtendedAccessTemplate.AccessTemplateName,
                    Details = ExtendedAccessTemplate.Details,
                    OrganizationID = ExtendedAccessTemplate.OrganizationID,
                    Status = true
                };

                // New templates are sent without the IsLowAccess check; only edits are refused
                // here.
                if (ExtendedAccessTemplate.AccessTemplateID == 0)
                {
                    uxBusyIndicator.Show(TextResource.Resources.Inserting, 1);
                    prvUserClient.AddAccessTemplateAsync(GlobalData.CurrentUser.Token, accessTemplate, GlobalData.CurrentUser.UserID);
                }
                else
                {
                    if(IsLowAccess())
                    {
                        uxBusyIndicator.Show(TextResource.Resources.Updating,1);
                        prvUserClient.EditAccessTemplateAsync(GlobalData.CurrentUser.Token, accessTemplate, GlobalData.CurrentUser.UserID);
                    }
                    else
                    {
                        uxValidationSummary.Show(new[]{TextResource.Resources.NotAccessAccordingToRole});
                    }
                }
            }
            else
            {
                uxValidationSummary.Show(ErrorMessageList.ToArray());
            }
        }

        void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult.
            Close();
        }

        /// <summary>
        /// Returns whether the current user holds every access this template grants. Example: the
        /// template grants 1, 2 and 5 and the user's profile grants 1 and 5, so the join matches 2
        /// of 3 and the result is false. A template that grants nothing gives 0 == 0, which is
        /// true.
        /// </summary>
        bool IsLowAccess()
        {
            //بررسی اینکه اگز مدیر کل می خواهد از همه دسترسی ها استفاده کند
            if (GlobalData.CurrentUser.UserID == int.MinValue || GlobalData.CurrentUser.UserID == int.MaxValue)
                return true;
            //---------------------------------
            // در ادامه بررسی می شود که آیا تمام دسترسی هایی که برای گزینه های مختلف تنظیم شده، خود کاربر جاری هم داشته است و صحیح است تغییرات را ثبت کنیم؟
            //---------------------------------

            //فقط دست رسی هایی که تیک خورده است مورد نظر است
            var yourGrantedAccesses = ExtendedAccessTemplate.Details.Where(n => n.IsGranted).ToList();

            //دسترسی های کاربر جاری
            var userGrantedAccessCount = (from a in GlobalData.UserAccessProfile.Where(n => n.IsGranted)
                                          join b in yourGrantedAccesses on a.AccessID equals b.AccessID
                                          select new
                                          {
                                              // Every matching pair counts, so an AccessID
                                              // repeated in either list adds extra matches.
                                              a = a.AccessID,
                                              b = b.AccessID
                                          }).Count();

            //تعداد دسترسی های صاحب الگو باید باید برابر تعداد دسترسی هایی باشد که کاربر جاری نیز در اختیار دارد
            return (userGrantedAccessCount == yourGrantedAccesses.Count);
        }
    }
}
