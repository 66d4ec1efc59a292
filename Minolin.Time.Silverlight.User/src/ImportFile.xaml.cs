/*
 * Lets the user pick a text or CSV file of comma-separated user rows and loads them into the
 * ImportExtend object that is this control's data context. On construction it asks the general
 * service for saved wizard data and, if the user agrees, copies users, organization and
 * authentication type from it. Browsing stores the chosen file and enables the load button.
 * Loading turns each line into an ImportUser, clamps start dates and pads or trims personnel
 * codes, collects rejected lines, removes repeated codes and shows one summary message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using Solmevel.Silverlight.Controls;

namespace Minolin.Time.Silverlight.User
{
    public partial class ImportFile : UserControl
    {
        private General.GeneralServiceReference.GeneralServiceClient prvGeneralClient = new General.GeneralServiceReference.GeneralServiceClient();
        private ImportExtend prvImport;
        /// <summary>
        /// Set only by a successful browse, which is also what enables uxCallButton, so the load
        /// handler reads a file that has already been chosen.
        /// </summary>
        private FileInfo prvFile;

        public ImportFile(ImportExtend import)
        {
            this.InitializeComponent();
            // The handler is attached before GetWizardDataAsync is called, so the completion event
            // cannot be missed.
            prvGeneralClient.GetWizardDataCompleted += new EventHandler<General.GeneralServiceReference.GetWizardDataCompletedEventArgs>(prvGeneralClient_GetWizardDataCompleted);
            prvImport = import;
            this.DataContext = prvImport;
            prvGeneralClient.GetWizardDataAsync();
        }

        private void prvGeneralClient_GetWizardDataCompleted(object sender, General.GeneralServiceReference.GetWizardDataCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result != null && e.Result.Length > 0)
                {
                    try
                    {
                        // The question is asked only when the service returned a non-empty result;
                        // errors and empty results leave the import untouched.
                        SolmevelMessageBox.Show(global::Minolin.Time.TextResource.Resources.ConfirmToLoadLastWizardData, string.Empty, MessageBoxButtons.YesNo, r =>
                        {
                            if (r == DialogResult.Yes)
                            {
                                try
                                {
                                    // Only three properties are copied from the deserialized
                                    // object, so the prvImport instance bound as DataContext stays
                                    // the same object; any failure here is ignored.
                                    var d = GlobalClass.Deserialize<ImportExtend>(e.Result);
                                    prvImport.Users = d.Users;
                                    // The saved organization is matched by OrganizationID against
                                    // GlobalData.AuthorizedOrganizations, so the selection is an
                                    // instance from that list, or null when no match exists.
                                    prvImport.SelectedOrganization = d.SelectedOrganization == null ? null : GlobalData.AuthorizedOrganizations.FirstOrDefault(m => m.OrganizationID == d.SelectedOrganization.OrganizationID);
                                    prvImport.AuthenticationTypeID = d.AuthenticationTypeID;
                                }
                                catch { }
                            }
                        });
                    }
                    catch { }
                }
            }
        }

        private void uxBrowesButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "(*.TXT)Text File|*.txt|(*.CSV)Comma Separated|*.csv";

            if (dlg.ShowDialog() == true)
            {
                // Out of browser the full path is shown; in the browser only the file name is
                // stored in FilePath.
                if (Application.Current.IsRunningOutOfBrowser)
                {
                    prvImport.FilePath = dlg.File.FullName;
                }
                else
                {
                    prvImport.FilePath = dlg.File.Name;
                }
                
                prvFile = dlg.File;
                uxCallButton.IsEnabled = true;
            }
        }

        private void uxCallButton_Click(object sender, RoutedEventArgs e)
        {
            List<string> WrongRecs = new List<string>();
            // Counts rows whose start date was raised to the application start date, so one
            // warning can be shown for all of them.
            int employmentStartDateError = 0;
            using (StreamReader sr = prvFile.OpenText())
            {
                while (!sr.EndOfStream)
                {
                    string item = sr.ReadLine();
                    string[] items = item.Split(',');
                    // Columns 0 to 6 are required, so a line needs at least seven fields; shorter
                    // lines, including blank ones, go straight to WrongRecs.
                    if (items.Length > 6)
                    {
                        try
                        {
                            ImportUser user = new ImportUser();
                            user.PersonelCode = items[0].Trim();
                            user.FirstName = items[1].Trim();
                            user.LastName = items[2].Trim();
                            user.NationalCode = string.IsNullOrEmpty(items[3].Trim()) ? null : items[3].Trim();
                            // The raw field is compared, so only exactly "0" or a case-insensitive
                            // "false" gives false; any other text, including an empty field, gives
                            // true.
                            user.Gender = (items[4] == "0" || items[4].ToLower() == "false") ? false : true;
                            string empStartDate = items[5].Trim();
                            // An empty start date becomes the current time; otherwise it must
                            // match yyyy/MM/dd, and a mismatch throws and sends the whole line to
                            // WrongRecs.
                            DateTime setEmploymentStartDate = empStartDate == "" ? DateTime.Now : DateTime.ParseExact(empStartDate, "yyyy/MM/dd", null);
                            // Dates before the application start date are replaced by it and
                            // counted rather than rejected.
                            if (setEmploymentStartDate.Date < GlobalData.Settings.ApplicationStartDate.Value.Date)
                            {
                                setEmploymentStartDate = GlobalData.Settings.ApplicationStartDate.Value;
                                employmentStartDateError++;
                            }
                            user.EmploymentStartDate = setEmploymentStartDate;
                            // The end date is required and uses the same format, so an empty or
                            // malformed seventh field rejects the line.
                            user.EmploymentEndDate = DateTime.ParseExact(items[6].Trim(), "yyyy/MM/dd", null);
                            if (items.Length > 7)
                            {
                                user.FatherName = items[7].Trim();
                            }
                            if (items.Length > 8)
                            {
                                // A bad birth date is ignored and leaves BirthDate unset instead
                                // of rejecting the line.
                                try
                                {
                                    user.BirthDate = DateTime.ParseExact(items[8].Trim(), "yyyy/MM/dd", null);
                                }
                                catch { }
                            }
                            if (items.Length > 9)
                            {
                                user.CellPhone = items[9].Trim();
                            }
                            if (items.Length > 10)
                            {
                                user.HomePhone = items[10].Trim();
                            }
                            if (items.Length > 11)
                            {
                                user.EmergencyPhone = items[11].Trim();
                            }
                            if (items.Length > 12)
                            {
                                user.Email = items[12].Trim();
                            }
                            if (items.Length > 13)
                            {
                                user.Address = items[13].Trim();
                            }
                            user.IsSelected = true;
                            // UserName takes the raw first column, before the personnel code is
                            // padded or cut below.
                            user.UserName = items[0];
                            // With MaxPersonelCodeLength 6, "123" becomes "000123" through
                            // long.Parse, and "12345678" loses its first two characters to give
                            // "345678"; a short code that is not a number throws and the line is
                            // rejected.
                            if (user.PersonelCode.Length < GlobalData.Settings.MaxPersonelCodeLength)
                            {
                                user.PersonelCode = long.Parse(user.PersonelCode).ToString
                                                    ("D" + GlobalData.Settings.MaxPersonelCodeLength);
                            }
                            else if (user.PersonelCode.Length > GlobalData.Settings.MaxPersonelCodeLength)
                            {
                                user.PersonelCode = user.PersonelCode.Remove(0, user.PersonelCode.Length - GlobalData.Settings.MaxPersonelCodeLength);
                            }

                            // Users are appended to the existing list, so users loaded earlier
                            // from wizard data stay in it.
                            prvImport.Users.Add(user);
                        }
                        catch (Exception)
                        {
                            WrongRecs.Add(item);
                        }
                    }
                    else
                    {
                        WrongRecs.Add(item);
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            // The check uses the whole Users list, so the "all rows invalid" text appears only
            // when the list is empty after this load.
            if (prvImport.Users.Count == 0)
            {
                sb.Append(global::Minolin.Time.TextResource.Resources.ImportUserRowsHasInvalid);
            }
            else
            {
                if (employmentStartDateError > 0)
                {
                    sb.Append(global::Minolin.Time.TextResource.Resources.SomeUsersEmploymentStartDateLessThanApplicationStartDate);
                }
                if (WrongRecs.Count > 0)
                {
                    sb.AppendLine(global::Minolin.Time.TextResource.Resources.ImportUserSomeRowsHasInvalid);
                    foreach (var record in WrongRecs)
                    {
                        sb.AppendLine(record);
                    }
                }

                // Grouping uses the normalized personnel code, so "123" and "000123" count as the
                // same code.
                var dup = from u in prvImport.Users
                          group u by u.PersonelCode into uG
                          select new { Count = uG.Count(), Items = uG.ToList() };
                if (dup.Any(m => m.Count > 1))
                {
                    foreach (var dups in dup)
                    {
                        // Walking down to index 1 keeps the first occurrence of each code, so for
                        // codes A, B, A only the second A is removed; these removals add no text
                        // to the message.
                        for (int i = dups.Count - 1; i > 0; i--)
                        {
                            prvImport.Users.Remove(dups.Items[i]);
                        }
                    }
                }
            }
            // A message is shown only when there is something to report; a clean load with no
            // clamped dates shows nothing.
            if (sb.Length > 0)
            {
                SolmevelMessageBox.Show(sb.ToString());
            }
        }
    }
}
