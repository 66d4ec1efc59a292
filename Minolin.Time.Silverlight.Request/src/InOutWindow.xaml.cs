/*
 * Shows a window that polls the request service for users currently on vacation or mission and
 * keeps the displayed list in step with the server. Loading creates the client, the view model and
 * a one-shot timer. The timer fires a request, the completion handler merges the result into the
 * bound collection on the UI thread, and then re-arms the timer. Closing sets a flag and disables
 * the timer so polling stops. A report button posts the current user's report parameters through a
 * form on the hosting page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using Solmevel.Silverlight.Controls;
using static Solmevel.Silverlight.Extension;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Minolin.Time.Silverlight.General.RequestServiceReference;
using Minolin.Time.Silverlight.General.ReportServiceReference;
using Minolin.Time.Silverlight.General;

using System.Windows.Browser;
using System.Runtime.Serialization.Json;

namespace Minolin.Time.Silverlight.Request
{
    public partial class InOutWindow : ChildWindow
    {

        /// <summary>
        /// Bound as DataContext; its InOutUsers collection is edited in place rather than replaced,
        /// so list controls bound to it keep their items.
        /// </summary>
        InOutViewModel prvViewModel;
        Timer prvTimer;
        RequestServiceClient prvClient;
        /// <summary>
        /// Set on close so a poll that completes afterwards does not re-arm the timer.
        /// </summary>
        bool prvClosed;

        public InOutWindow()
        {
            InitializeComponent();
        }

        private void ChildWindow_Loaded(object sender, RoutedEventArgs e)
        {
            prvClient = new RequestServiceClient();
            prvClient.GetUsersInVacationMissionCompleted += new
                EventHandler<GetUsersInVacationMissionCompletedEventArgs>(prvClient_GetUsersInVacationMissionCompleted);
            prvViewModel = new InOutViewModel();
            DataContext = prvViewModel;
            prvClosed = false;
            // One-shot timer with a period of Timeout.Infinite: the first poll runs after 1 s, and
            // each later poll is scheduled only by the completion handler.
            prvTimer = new Timer(new TimerCallback(TimerCallback), null, 1000, Timeout.Infinite);
            
        }

        /// <summary>
        /// Runs when a poll returns; all view model updates are marshalled to the UI thread with
        /// Dispatcher.BeginInvoke.
        /// </summary>
        void prvClient_GetUsersInVacationMissionCompleted(object sender, GetUsersInVacationMissionCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                Dispatcher.BeginInvoke(() =>
                {
                    prvViewModel.InMissionCount = e.Result.InMissionCount;
                    prvViewModel.InVacationCount = e.Result.InVacationCount;

                    // With nothing to merge on either side, the server list simply replaces the
                    // current one.
                    if (prvViewModel.InOutUsers == null || prvViewModel.InOutUsers.Count == 0 || e.Result.InOutUsers == null
                        || e.Result.InOutUsers.Count == 0)
                        prvViewModel.InOutUsers = e.Result.InOutUsers;
                    else
                    {
                        // Both lists are sorted by UserID, then StartDate, so a single merge pass
                        // can pair entries with the same key and classify the rest as added or
                        // removed.
                        var oldEnumrator = prvViewModel.InOutUsers.OrderBy(n => n.UserID).ThenBy(n => n.StartDate).ToList().GetEnumerator();
                        var newEnumrator = e.Result.InOutUsers.OrderBy(n => n.UserID).ThenBy(n => n.StartDate).ToList().GetEnumerator();

                        List<InOutUser> itemToInsert = new List<InOutUser>();
                        List<InOutUser> itemToDelete = new List<InOutUser>();

                        // Positions both enumerators on their first item; a List enumerator past
                        // its end reports Current as null, which the loop below treats as an
                        // exhausted side.
                        oldEnumrator.MoveNext();
                        newEnumrator.MoveNext();

                        try
                        {
                            // Continues while either side has items left; each pass advances at
                            // least one enumerator.
                            while (oldEnumrator.Current != null || newEnumrator.Current != null)
                            {
                                if (oldEnumrator.Current == null)
                                {
                                    itemToInsert.Add(newEnumrator.Current);
                                    newEnumrator.MoveNext();
                                    continue;
                                }

                                if (newEnumrator.Current == null)
                                {
                                    itemToDelete.Add(oldEnumrator.Current);
                                    oldEnumrator.MoveNext();
                                    continue;
                                }

                                if (oldEnumrator.Current.UserID == newEnumrator.Current.UserID)
                                {
                                    // Same user and start date is the same entry, so the bound
                                    // item keeps its identity and only its displayed fields are
                                    // refreshed.
                                    if (oldEnumrator.Current.StartDate == newEnumrator.Current.StartDate)
                                    {
                                        InOutUser item = prvViewModel.InOutUsers.First(n => n.UserID == oldEnumrator.Current.UserID && n.StartDate == oldEnumrator.Current.StartDate);
                                        item.StartDate = newEnumrator.Current.StartDate;
                                        item.RequestSubTypeID = newEnumrator.Current.RequestSubTypeID;
                                        item.OfficeID = newEnumrator.Current.OfficeID;
                                        item.FirstName = newEnumrator.Current.FirstName;
                                        item.LastName = newEnumrator.Current.LastName;
                                        item.Image = newEnumrator.Current.Image;
                                        oldEnumrator.MoveNext();
                                        newEnumrator.MoveNext();
                                        continue;
                                    }

                                    // Within one user, the side with the earlier StartDate has no
                                    // partner: an old-only entry is dropped, a new-only entry is
                                    // added.
                                    if (oldEnumrator.Current.StartDate < newEnumrator.Current.StartDate)
                                    {
                                        itemToDelete.Add(oldEnumrator.Current);
                                        oldEnumrator.MoveNext();
                                    }
                                    else
                                    {
                                        itemToInsert.Add(newEnumrator.Current);
                                        newEnumrator.MoveNext();
                                    }
                                    continue;
                                }

                                // Different users: the smaller UserID exists on only one side,
                                // e.g. old 5 against new 7 means user 5 has gone, so the old entry
                                // is deleted.
                                if (oldEnumrator.Current.UserID < newEnumrator.Current.UserID)
                                {
                                    itemToDelete.Add(oldEnumrator.Current);
                                    oldEnumrator.MoveNext();
                                }
                                else
                                {
                                    itemToInsert.Add(newEnumrator.Current);
                                    newEnumrator.MoveNext();
                                }

                            }

                            // Changes are applied only after the merge loop, because that loop
                            // walks sorted copies and must not see the collection change under it.
                            foreach (InOutUser item in itemToDelete)
                                prvViewModel.InOutUsers.Remove(item);

                            foreach (InOutUser item in itemToInsert)
                            {
                                // Inserts each new item before the first existing item whose
                                // StartDate is not later. Example: dates May 5 and May 3 plus a
                                // new May 4 entry give index 1, so the list becomes May 5, May 4,
                                // May 3. With no such item, the new item is appended.
                                InOutUser item2 = prvViewModel.InOutUsers.FirstOrDefault(n => n.StartDate <= item.StartDate);

                                if (item2 == null)
                                    prvViewModel.InOutUsers.Insert(prvViewModel.InOutUsers.Count, item);
                                else
                                    prvViewModel.InOutUsers.Insert(prvViewModel.InOutUsers.IndexOf(item2), item);
                            }
                        }
                        catch
                        { }

                    }

                    // Re-arms the one-shot timer for the next poll 3 s after this result is
                    // applied, so requests never overlap. Polling also stops after a failed call,
                    // because that path does not reach here.
                    if (!prvClosed)
                        prvTimer.Change(3000, Timeout.Infinite);

                });
            }
            else
                Dispatcher.BeginInvoke(() => SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError, null));

        }

        /// <summary>
        /// Runs on a thread pool thread and only starts the asynchronous call; the result arrives
        /// in the completion handler.
        /// </summary>
        void TimerCallback(object state)
        {
            prvClient.GetUsersInVacationMissionAsync(GlobalData.CurrentUser.Token);
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Clears the flag and disables the timer (-1 is Timeout.Infinite) before the base close
        /// runs, stopping further polls.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            prvClosed = true;
            prvTimer.Change(-1, -1);
            base.OnClosed(e);
        }

        /// <summary>
        /// Serializes the report parameters, Base64-encodes them into the page's hidden input and
        /// submits the page's report form.
        /// </summary>
        private void ReporButton_Click(object sender, RoutedEventArgs e)
        {
            ReportParam Param = new ReportParam()
            {
                ReportTemplateInfo = new ReportTemplateInfo()
                {
                    ReportTemplateID = -3
                },
                Token = GlobalData.CurrentUser.Token,
                FullName = string.Format("{0} {1}", GlobalData.CurrentUser.FirstName, GlobalData.CurrentUser.LastName),
                UICulture = GlobalData.UICulture
            };

            HtmlPage.
              Document.GetElementById("hidden").
              SetAttribute("value", Convert.ToBase64String(GlobalClass.Serialize(Param)));

            ((ScriptObject)HtmlPage.Document.GetElementById("reportForm")).Invoke("submit");
        }

    }

}
