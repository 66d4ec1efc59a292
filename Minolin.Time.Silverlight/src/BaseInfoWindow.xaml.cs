/*
 * Imports users' vacation base data from a comma-separated text file and uploads it to the user
 * service. Browsing for a file parses its lines into FileUsers, then requests the user summaries
 * of the first authorized organization; the completion handler joins them with the file rows by
 * personnel code into Users. OK uploads Users in batches of 20, and each batch's completion sends
 * the next until none remain. The busy indicator is shown when browsing or uploading starts and
 * hidden at the end of each path, including errors.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.IO;
using Minolin.Time.Silverlight.General;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;

namespace Minolin.Time.Silverlight
{
    public partial class BaseInfoWindow : ChildWindow
    {

        #region Private Members
        /// <summary>
        /// Created once per window; both completion events are subscribed in the constructor and
        /// drive the browse and upload flows.
        /// </summary>
        private General.UserServiceReference.UserServiceClient prvUserClient;
        private BaseInfoViewModel prvViewModel;
        #endregion

        public BaseInfoWindow()
        {
            this.InitializeComponent();

            prvUserClient=new General.UserServiceReference.UserServiceClient();
            prvUserClient.ImportUsersBaseInfosCompleted += new EventHandler<General.UserServiceReference.ImportUsersBaseInfosCompletedEventArgs>(PrvUserClient_ImportUsersBaseInfosCompleted);
            prvUserClient.GetUserSummariesCompleted += new EventHandler<General.UserServiceReference.GetUserSummariesCompletedEventArgs>(PrvUserClient_GetUserSummariesCompleted);


            // The window binds to this view model, so assigning Users updates the displayed rows.
            prvViewModel = new BaseInfoViewModel();
            DataContext = prvViewModel;
        }

       
        #region event handlers for webservice call back method

        void PrvUserClient_GetUserSummariesCompleted(object sender, General.UserServiceReference.GetUserSummariesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // A single result carrying UserID -1 is treated as a server-side fetch failure
                // rather than as a user.
                if (e.Result.Count == 1 && e.Result[0].UserID == -1)
                {
                    SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FetchException);
                }
                else
                {
                    // Only users present both on the server and in the file are kept, matched by
                    // personnel code as a number, so "007" and "7" match. A non-numeric code on
                    // either side leaves that row out, and a duplicated code yields one
                    // row per pair.
                    prvViewModel.Users = e.Result.Where(n => IsNumericCode(n.PersonelCode)).Join(prvViewModel.FileUsers.Where(m => IsNumericCode(m.PersonnelCode)), n => long.Parse(n.PersonelCode), m => long.Parse(m.PersonnelCode), (n, m) => new General.UserServiceReference.UserBaseInfo() { PersonnelCode = n.PersonelCode, UserID=n.UserID, FirstName=n.FirstName, LastName=n.LastName, MedicalVacation=m.MedicalVacation, SavedVacation=m.SavedVacation, UsedVacation=m.UsedVacation, EmploymentStartDate=m.EmploymentStartDate}).ToObservableCollection();
                }

                // Hidden here because the indicator stays on from the browse click until this
                // callback.
                uxBusyIndicator.Hide();
            }
            else
            {
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                uxBusyIndicator.Hide();
            }
        }
       
        private void PrvUserClient_ImportUsersBaseInfosCompleted(object sender, General.UserServiceReference.ImportUsersBaseInfosCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // UserState carries the start index of the next batch. With 45 users: OK sends
                // 0–19 with state 20; this handler sends 20–39 with 40, then 40–44 with 60, and at
                // 60 Skip yields nothing, so the indicator is hidden.
                int startIndex = (int)e.UserState;
                var users=prvViewModel.Users.Skip(startIndex).Take(20);
                if (users.Count() > 0)
                {
                    prvUserClient.ImportUsersBaseInfosAsync(GlobalData.CurrentUser.Token, users.ToObservableCollection(), startIndex + 20);
                }
                else
                {
                    uxBusyIndicator.Hide();
                }
            }
            else
            {
                // An error stops the batch chain; batches already sent are not repeated or rolled
                // back.
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.ServerConnentionError);
                uxBusyIndicator.Hide();
            }
        }
        #endregion

        /// <summary>
        /// True for anything long.TryParse accepts, including a leading sign or surrounding
        /// whitespace; false for null, empty, non-digits or values outside the long range.
        /// </summary>
        private static bool IsNumericCode(string code)
        {
            long value;
            return long.TryParse(code, out value);
        }

        #region Control's Click handlers

        private void uxCancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void uxOKButton_Click(object sender, RoutedEventArgs e)
        {
            // With no matched users the click does nothing and no busy indicator is shown.
            if (prvViewModel.Users != null && prvViewModel.Users.Count > 0)
            {
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.WaitMessage);
                // The third argument, 20, becomes the UserState read by the completion handler as
                // the start of the next batch.
                prvUserClient.ImportUsersBaseInfosAsync(GlobalData.CurrentUser.Token, prvViewModel.Users.Take(20).ToObservableCollection(), 20);
            }
        }

        private void uxBrowesButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            // Each pair is a display label followed by its pattern, giving two file types, .txt
            // and .csv.
            dialog.Filter = "(*.TXT)Text File|*.txt|(*.CSV)Comma Separated|*.csv";
            if (dialog.ShowDialog() == true)
            {
                uxBusyIndicator.Show(Minolin.Time.TextResource.Resources.WaitMessage);
                // The full path is used only out of browser; in browser just the file name is
                // shown.
                if (Application.Current.IsRunningOutOfBrowser)
                {
                    prvViewModel.Path = dialog.File.FullName;
                }
                else
                {
                    prvViewModel.Path = dialog.File.Name;
                }
                // Summaries are requested only when the file was read; on failure ReadTextFile has
                // already hidden the indicator.
                if (ReadTextFile(dialog.File))
                {
                    prvUserClient.GetUserSummariesAsync(GlobalData.CurrentUser.Token, GlobalData.AuthorizedOrganizations[0].OrganizationID, null, null);
                }
            }
        }

        #endregion

        private bool ReadTextFile(FileInfo fileInfo)
        {
            // Replaced on each read so rows from an earlier file are not mixed into the join.
            prvViewModel.FileUsers = new ObservableCollection<General.UserServiceReference.UserBaseInfo>();
            if (fileInfo.Exists)
            {
                // Default start date for rows with an empty date column: day 1 of month 1 of the
                // current Shamsi year, not today.
                Solmevel.Silverlight.Localization.ShamsiDate todayDate = new Solmevel.Silverlight.Localization.ShamsiDate(1, 1, Solmevel.Silverlight.Localization.ShamsiDate.Today.Year);
                using (var stream = fileInfo.OpenText())
                {
                    while (!stream.EndOfStream)
                    {
                        // Expected columns: personnel code, Shamsi employment date, used vacation
                        // as H:M, medical vacation count and an optional saved vacation as H:M.
                        string[] splitLine = stream.ReadLine().Split(',');
                        // Lines with fewer than four columns are skipped silently.
                        if (splitLine.Length > 3)
                        {
                            // Any parse failure in a line drops only that line through the empty
                            // catch below.
                            try
                            {
                                General.UserServiceReference.UserBaseInfo user = new General.UserServiceReference.UserBaseInfo();
                                user.PersonnelCode = splitLine[0];
                                if (string.IsNullOrEmpty(splitLine[1]))
                                {
                                    user.EmploymentStartDate = todayDate.ToDateTime();
                                }
                                else
                                {
                                    user.EmploymentStartDate = Solmevel.Silverlight.Localization.ShamsiDate.Parse(splitLine[1]).ToDateTime();
                                }

                                // A value without a colon counts as zero; e.g. "12" gives zero,
                                // while "10:30" gives 10 hours 30 minutes. Hours above 23 are
                                // allowed, so "30:15" gives 1 day 6:15.
                                if (string.IsNullOrEmpty(splitLine[2]) || !splitLine[2].Contains(":"))
                                {
                                    user.UsedVacation = TimeSpan.Zero;
                                }
                                else
                                {
                                    var time = splitLine[2].Split(':');
                                    user.UsedVacation = new TimeSpan(int.Parse(time[0]), time.Length == 1 ? 0 : int.Parse(time[1]), 0);
                                }

                                if (string.IsNullOrEmpty(splitLine[3]))
                                {
                                    user.MedicalVacation = 0;
                                }
                                else
                                {
                                    // Values outside the short range throw, so the line is
                                    // dropped.
                                    user.MedicalVacation = short.Parse(splitLine[3]);
                                }

                                // The fifth column is optional; when it is missing or has no
                                // colon, saved vacation is zero.
                                if (splitLine.Length < 5 || string.IsNullOrEmpty(splitLine[4]) || !splitLine[4].Contains(":"))
                                {
                                    user.SavedVacation = TimeSpan.Zero;
                                }
                                else
                                {
                                    var time = splitLine[4].Split(':');
                                    user.SavedVacation = new TimeSpan(int.Parse(time[0]), time.Length == 1 ? 0 : int.Parse(time[1]), 0);
                                }
                                prvViewModel.FileUsers.Add(user);
                            }
                            catch { }
                        }
                    }
                }
                // True even when no line parsed, in which case the later join leaves Users empty.
                return true;
            }
            else
            {
                // Hidden here because no service call follows to hide it.
                uxBusyIndicator.Hide();
                SolmevelMessageBox.Show(Minolin.Time.TextResource.Resources.FileNotFound);
                return false;
            }
        }

    }
}
