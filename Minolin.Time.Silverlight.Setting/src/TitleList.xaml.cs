/*
 * Lists the authorized titles with their usage counts in a grid grouped by organization, and lets
 * the user add, edit and remove them. On Loaded it asks the organization service for usage counts.
 * The completion inner-joins them with GlobalData.AuthorizedTitles to build the grid source. Add
 * and edit open TitleWindow and patch the local list only when it closes with success. Remove asks
 * for confirmation, calls the service, and on success drops the title from both the global cache
 * and the grid. The Progress event is raised with true before each service call and with false
 * when it completes, so the host can show busy state.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solmevel.Silverlight;
using Solmevel.Silverlight.Controls;
using Minolin.Time.Silverlight.General;
using Minolin.Time.TextResource;
using OrganizationServiceReference = Minolin.Time.Silverlight.General.OrganizationServiceReference;

#endregion Using Directives

namespace Minolin.Time.Silverlight.Setting
{
    public partial class TitleList : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Created only outside the designer, so in the design tool it stays null. Loaded makes the
        /// same check before using it.
        /// </summary>
        private OrganizationServiceReference.OrganizationServiceClient prvOrganizationClient;
        // Starts empty, so a row added before the initial load finishes has a source to go
        // into; the load replaces it.
        private ObservableCollection<TitleUsedCountInfo> prvTitleGridSource = new ObservableCollection<TitleUsedCountInfo>();

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The parameterless form shows every button.
        /// </summary>
        public TitleList()
            : this(false)
        {
        }

        /// <param name="isWizardMode">در حالت ویزارد فقط دکمه ایجاد کاربرهای مجاز نمایش داده می شوند</param>
        public TitleList(bool isWizardMode)
        {
            InitializeComponent();

            if (!DesignerProperties.IsInDesignTool)
            {
                prvOrganizationClient = new OrganizationServiceReference.OrganizationServiceClient();
                prvOrganizationClient.GetAuthorizedTitleUsedCountCompleted += new EventHandler<OrganizationServiceReference.GetAuthorizedTitleUsedCountCompletedEventArgs>(prvOrganizationClient_GetAuthorizedTitleUsedCountCompleted);
                prvOrganizationClient.RemoveTitleCompleted += new EventHandler<OrganizationServiceReference.RemoveTitleCompletedEventArgs>(prvOrganizationClient_RemoveTitleCompleted);
                // Inside the designer check, so the design tool always shows both buttons.
                if (isWizardMode)
                    uxEditTitleButton.Visibility = uxRemoveTitleButton.Visibility = Visibility.Collapsed;
            }
        }

        #endregion Constructor

        #region Event Handlers

        private void prvOrganizationClient_GetAuthorizedTitleUsedCountCompleted(object sender, OrganizationServiceReference.GetAuthorizedTitleUsedCountCompletedEventArgs e)
        {
            // Busy state is cleared first, whatever the outcome.
            OnProgress(false, string.Empty);
            if (e.Error == null)
            {
                //  اگر یک آیتم داشته باشیم که متعلق به سازمان آی 1 باشد به معنای بروز مشکل در همسان سازی نام سازمان هاست
                if (e.Result.Count == 1 && e.Result[0].TitleID == -1)
                {
                    SolmevelMessageBox.Show(TextResource.Resources.FetchException);
                }
                else
                {
                    //  در جریان محاسبه آیتم های مجاز قرار می گیرند
                    var winner = from title in GlobalData.AuthorizedTitles
                                 join titleUsedCunt in e.Result
                                 on title.TitleID equals titleUsedCunt.TitleID
                                 select new TitleUsedCountInfo
                                 {
                                     TitleID = title.TitleID,
                                     TitleName = GlobalData.XmlConverter.Convert(title.TitleName),
                                     UsedCount = titleUsedCunt.UsedCount,
                                     OrganizationID = title.OrganizationID
                                 };

                    // The join is inner. For example, authorized titles {1,2,3} with count rows
                    // {2,3,4} give rows 2 and 3 only. Replacing the collection also discards any
                    // row added before the load finished.
                    prvTitleGridSource = new ObservableCollection<TitleUsedCountInfo>(winner);
                    // The grid must be rebuilt because the old view wraps the previous collection.
                    RefreshTitleGridView();
                }
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.ServerConnentionError);
            }
        }

        private void prvOrganizationClient_RemoveTitleCompleted(object sender, OrganizationServiceReference.RemoveTitleCompletedEventArgs e)
        {
            OnProgress(false, string.Empty);
            if (e.Error == null)
            {
                if (e.Result.IsSucceeded)
                {
                    //  اگر حذف با موفقیت انجام شد که دیگر نیازی به بررسی دوباره نیست، از همین لیست کشیده می شود
                    GlobalData.AuthorizedTitles.RemoveBy(n => n.TitleID == ((OrganizationServiceReference.Title)e.UserState).TitleID);

                    // The user state is the row handed to RemoveTitleAsync. Removing it from the
                    // observable collection updates the paged view without a rebuild.
                    prvTitleGridSource.Remove((TitleUsedCountInfo)e.UserState);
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

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Raises Progress only when a handler is attached.
        /// </summary>
        private void OnProgress(bool isShow, string message)
        {
            if (Progress != null)
                Progress(this, new ProgressEventArgs(isShow, message));
        }

        private void uxAddTitleButton_Click(object sender, RoutedEventArgs e)
        {
            var form = new TitleWindow(null);
            // Closed fires on both OK and Cancel, so only a true DialogResult adds a row.
            // TitleWindow has already added the title to the global cache. The new row's UsedCount
            // is left at its default.
            form.Closed += (a, b) =>
                {
                    if (form.DialogResult.HasValue && form.DialogResult.Value)
                    {
                        prvTitleGridSource.Add(new TitleUsedCountInfo
                        {
                            OrganizationID = form.UserTitle.OrganizationID,
                            TitleID = form.UserTitle.TitleID,
                            TitleName = form.UserTitle.TitleName
                        });
                        // Rebuilding places the new row under its organization's group.
                        RefreshTitleGridView();
                    }
                };

            form.Show();
        }

        private void uxEditTitleButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxTitleDataGrid.SelectedItem != null)
            {
                var item = uxTitleDataGrid.SelectedItem as OrganizationServiceReference.Title;
                var form = new TitleWindow(item);
                form.Closed += (a, b) =>
                    {
                        if (form.DialogResult.HasValue && form.DialogResult.Value)
                        {
                            // The row changes only after the server accepted the edit. The refresh
                            // moves it to another group if its organization changed.
                            item.OrganizationID = form.UserTitle.OrganizationID;
                            item.TitleName = form.UserTitle.TitleName;
                            RefreshTitleGridView();
                        }
                    };

                form.Show();
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void uxRemoveTitleButton_Click(object sender, RoutedEventArgs e)
        {
            if (uxTitleDataGrid.SelectedItem != null)
            {
                // The removal runs in the callback and only after Yes. The selected row is read at
                // that point.
                SolmevelMessageBox.Show(TextResource.Resources.ConfirmRemove, TextResource.Resources.Warning, MessageBoxButtons.YesNo, r =>
                {
                    if (r == DialogResult.Yes)
                    {
                        var titleUsedCount = uxTitleDataGrid.SelectedItem as TitleUsedCountInfo;
                        OnProgress(true, TextResource.Resources.Removing);
                        // The row is passed as user state so the completion knows which row to
                        // drop.
                        prvOrganizationClient.RemoveTitleAsync(GlobalData.CurrentUser.Token, titleUsedCount.TitleID, titleUsedCount);
                    }
                });
            }
            else
            {
                SolmevelMessageBox.Show(TextResource.Resources.PleaseSelectTheItem);
            }
        }

        private void RefreshTitleGridView()
        {
            // Clearing ItemsSource first makes the grid rebind to the new view instead of keeping
            // stale groups.
            uxTitleDataGrid.ItemsSource = null;

            var view = new PagedCollectionView(prvTitleGridSource);
            // Groups rows by OrganizationID. GroupHeaderRequest turns each group key into a
            // readable name.
            view.GroupDescriptions.Add(new PropertyGroupDescription("OrganizationID"));
            uxTitleDataGrid.ItemsSource = view;
        }

        private void GroupHeaderRequest(object sender, GroupHeaderRequestEventArgs e)
        {
            // The group name is the boxed OrganizationID, unboxed as a byte. First throws if no
            // authorized organization has that ID.
            var organID = (byte)e.CollectionViewGroup.Name;
            var org = GlobalData.AuthorizedOrganizations.First(n => n.OrganizationID == organID);
            e.HeaderText = GlobalData.XmlConverter.Convert(org.OrganizationName);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire each time the control enters the visual tree, so the data is
            // reloaded each time. No load happens while logging off.
            if (!GlobalData.IsLoggingOff)
            {
                if (!DesignerProperties.IsInDesignTool)
                {
                    OnProgress(true, TextResource.Resources.LoadingData);
                    prvOrganizationClient.GetAuthorizedTitleUsedCountAsync(GlobalData.CurrentUser.Token);
                }
            }
        }

        #endregion Private Methods

        #region Progress

        /// <summary>
        /// Carries show/hide requests for a busy display. Each call raises it with true before
        /// starting and with false in its completion.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Progress;
        #endregion Progress
    }
}
