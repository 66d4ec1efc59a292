/*
 * Lists credit groups fetched through a socket client and shows the members of whichever group is
 * selected. Loading the control or pressing refresh requests the groups; the completion handler
 * turns each returned group into a GroupViewModel row in SorceGroups and exposes a default
 * collection view grouped on the Grouping property. Selecting a group requests either its items
 * (Target true) or its cards (Target false), and those completions fill GroupMember. Adding and
 * editing run through a GroupWindow dialog and change only the in-memory list and group objects,
 * while removal goes to the server and drops the row when its completion arrives. Each server
 * request shows the busy indicator, and each completion handler hides it before anything else.
 */
namespace Minolin.CreditManagement.UI
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Solmevel;
    using Solmevel.Presentation.Controls;
    using Minolin.CreditManagement.ClientSocket;
    using Minolin.Presentation.Controls;

    /// <summary>
    /// Interaction logic for GroupListControl.xaml
    /// </summary>
    public partial class GroupListControl : UserControl
    {
        #region Constructors

        /// <summary>
        /// Every control instance gets its own socket client, and all completion handlers are
        /// attached here once, so every request this control starts is answered by the handlers
        /// below.
        /// </summary>
        public GroupListControl()
        {
            InitializeComponent();
            this.prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            this.prvViewModel = new GroupListViewModel();
            // WPF can raise Loaded more than once, for example when the control is put back into a
            // visual tree, and each time the group list is requested again.
            this.Loaded += this.GroupListControl_Loaded;
            this.prvViewModel.PropertyChanged += this.prvViewModel_PropertyChanged;
            this.prvClientSocket.GetGroupsCompleted += this.prvClientSocket_GetGroupsCompleted;
            this.prvClientSocket.GetCardsCompleted += this.prvClientSocket_GetCardsCompleted;
            this.prvClientSocket.GetItemsCompleted += this.prvClientSocket_GetItemsCompleted;
            this.prvClientSocket.RemoveGroupCompleted += this.prvClientSocket_RemoveGroupCompleted;
            // The XAML bindings resolve against the view model from this point on.
            this.DataContext = this.prvViewModel;
        }

        #endregion

        #region Properties

        #endregion

        #region Methods

        private void GroupListControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The busy indicator stays up until GetGroupsCompleted hides it.
            this.uxBusyIndicator.Show();
            this.prvClientSocket.GetGroupsAsync(App.Token);
        }

        private void prvViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of SelectedGroup starts a request. A null selection, such as the one
            // after the list is cleared, requests nothing and leaves the previous members on
            // screen.
            if (e.PropertyName == "SelectedGroup")
            {
                if (this.prvViewModel.SelectedGroup != null)
                {
                    // Item groups are queried by passing the group ID as the last argument with
                    // every other filter null. Card groups use the named groupID argument instead.
                    if (this.prvViewModel.SelectedGroup.Target)
                    {
                        this.uxBusyIndicator.Show();
                        this.prvClientSocket.GetItemsAsync(App.Token, null, null, null, null, null, this.prvViewModel.SelectedGroup.ID);
                    }
                    else
                    {
                        this.uxBusyIndicator.Show();
                        this.prvClientSocket.GetCardsAsync(App.Token, groupID: this.prvViewModel.SelectedGroup.ID);
                    }
                }
            }
        }

        private void uxNewGroupItemButton_Click(object sender, RoutedEventArgs e)
        {
            var groupWindow = new GroupWindow();
            // ShowDialog returns a bool?, so comparing it with true treats both false and null as
            // a cancel.
            if (true == groupWindow.ShowDialog())
            {
                // Before any load has finished, this builds the same grouped view that
                // GetGroupsCompleted builds, so the new row still appears under its Grouping
                // heading.
                if (this.prvViewModel.Groups == null)
                {
                    this.prvViewModel.SorceGroups =
                       new System.Collections.ObjectModel.ObservableCollection<GroupViewModel>();
                    var iCollectionView = CollectionViewSource.GetDefaultView(this.prvViewModel.SorceGroups);
                    iCollectionView.GroupDescriptions.Add(new PropertyGroupDescription("Grouping"));
                    this.prvViewModel.Groups = iCollectionView;
                }

                // Only the local list changes here. The row keeps the dialog's NewGroup instance
                // as its GroupObject.
                this.prvViewModel.SorceGroups.Add(new GroupViewModel()
                {
                    ID = groupWindow.GroupWindowViewModel.NewGroup.ID,
                    Group = groupWindow.GroupWindowViewModel.NewGroup.Name,
                    Target = groupWindow.GroupWindowViewModel.NewGroup.Target,
                    GroupObject = groupWindow.GroupWindowViewModel.NewGroup
                });
            }
        }

        private void uxEditGroupItemButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedGroup != null)
            {
                // The dialog is given the existing Group object, and the values it returns are
                // copied back only when it closes with true.
                var groupWindow = new GroupWindow(this.prvViewModel.SelectedGroup.GroupObject)
                {
                    Title = "ویرایش گروه"
                };
                if (true == groupWindow.ShowDialog())
                {
                    // Type 0 makes the group an item group. Its Settings are set to null, so item
                    // groups carry no gift or expiry settings.
                    if (groupWindow.GroupWindowViewModel.SelectedTypeGroup == 0)
                    {
                        this.prvViewModel.SelectedGroup.Target = true;
                        this.prvViewModel.SelectedGroup.GroupObject.Name = groupWindow.GroupWindowViewModel.GroupName;
                        this.prvViewModel.SelectedGroup.GroupObject.Target = true;

                        this.prvViewModel.SelectedGroup.GroupObject.Settings = null;
                        this.prvViewModel.SelectedGroup.Group = groupWindow.GroupWindowViewModel.GroupName;

                    }
                    else
                    {
                        // Any other type is a card group; its gift and expiry values are written
                        // into its Settings object, made first when the group has none.
                        this.prvViewModel.SelectedGroup.Target = false;

                        this.prvViewModel.SelectedGroup.GroupObject.Name = groupWindow.GroupWindowViewModel.GroupName;
                        this.prvViewModel.SelectedGroup.GroupObject.Target = false;

                        if (this.prvViewModel.SelectedGroup.GroupObject.Settings == null)
                        {
                            this.prvViewModel.SelectedGroup.GroupObject.Settings = new GroupSetting();
                        }

                        this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCreditSpecificationType = groupWindow.GroupWindowViewModel.GiftCreditSpecificationType;
                        // For Amount, the gift table is keyed by SpecificAmount, and a duplicate
                        // amount makes ToDictionary throw ArgumentException. For Date, both dates
                        // must have values, because .Value throws on an empty nullable. Any other
                        // type leaves the earlier gift fields as they were.
                        switch (this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCreditSpecificationType)
                        {
                            case GiftCreditSpecificationType.Amount:
                                this.prvViewModel.SelectedGroup.GroupObject.Settings.SpecialCreditGift = groupWindow.GroupWindowViewModel.CreditGifts.ToDictionary(n => n.SpecificAmount, m => m.GiftAmont);
                                break;

                            case GiftCreditSpecificationType.Date:
                                this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCreditStartDate = groupWindow.GroupWindowViewModel.GiftCreditStartDate.Value;
                                this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCreditEndDate = groupWindow.GroupWindowViewModel.GiftCreditEndDate.Value;
                                this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCreditAmount = groupWindow.GroupWindowViewModel.GiftCreditAmount;

                                break;
                        }

                        this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCardExpirationSpecificationType =
                            groupWindow.GroupWindowViewModel.GiftCardExpirationSpecificationType;
                        // The day count is written only when IsSpecificDays is set; otherwise the
                        // previous GiftCardExpirationDays value stays.
                        if (groupWindow.GroupWindowViewModel.IsSpecificDays)
                        {
                            this.prvViewModel.SelectedGroup.GroupObject.Settings.GiftCardExpirationDays =
                         groupWindow.GroupWindowViewModel.CountDayChargeGift.Value;
                        }

                        this.prvViewModel.SelectedGroup.GroupObject.Settings.CreditExpirationSpecificationType =
                         groupWindow.GroupWindowViewModel.CreditExpirationSpecificationType;

                        switch (this.prvViewModel.SelectedGroup.GroupObject.Settings.CreditExpirationSpecificationType)
                        {
                            case CreditExpirationSpecificationType.Amount:
                                // This reuses the CreditOriginals rows keyed by SpecificAmount, so
                                // a duplicate amount throws here as well.
                                this.prvViewModel.SelectedGroup.GroupObject.Settings.SpecialCreditExpiration = groupWindow.GroupWindowViewModel.CreditOriginals.ToDictionary(n => n.SpecificAmount,
                                      m => (int)m.GiftAmont);
                                break;
                            case CreditExpirationSpecificationType.Date:
                                // The Date case stores a number of days rather than a date range.
                                this.prvViewModel.SelectedGroup.GroupObject.Settings.CreditExpirationDays =
                                    groupWindow.GroupWindowViewModel.CountDayChargeOriginal.Value;
                                break;
                        }

                    }
                }
            }
            else
            {
                // With no selection, the user only gets a warning and nothing is changed.
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا گروهی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
        }

        private void uxRemoveGroup_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.SelectedGroup != null)
            {
                if (MessageResult.Yes == ExMessageBoxWpf.ShowMessageBox(this, "آیا از حذف گروه مورد نظر اطمینان دارید؟",
                    "هشدار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question))
                {
                    // The group is copied into a local variable because RemoveGroupAsync takes it
                    // by ref. The selected row is passed as user state, so the completion handler
                    // removes exactly that row even if the selection changes in the meantime.
                    Group group = this.prvViewModel.SelectedGroup.GroupObject;
                    this.uxBusyIndicator.Show();
                    this.prvClientSocket.RemoveGroupAsync(App.Token, ref group,
                        this.prvViewModel.SelectedGroup);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "لطفا گروهی را انتخاب نمایید", "هشدار", MessageBoxFaButtons.OK,
                    MessageBoxFaIcon.Warning);
            }
        }

        private void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {
            // The indicator is hidden first, so it clears on every path below. A non-null Error
            // means the call itself failed and shows a generic message; otherwise, any result
            // other than success is shown through App.GetMessage.
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.SuccessfullCompleted)
                {
                    // The whole collection is replaced, and GetDefaultView on the new instance
                    // returns a new view. That means the single PropertyGroupDescription is never
                    // added twice.
                    this.prvViewModel.SorceGroups = (from n in e.Groups select new GroupViewModel()
                    {
                        ID=n.ID,
                        Group=n.Name,
                        Target=n.Target,
                        GroupObject = n
                    }).ToObservableCollection();
                    var iCollectionView = CollectionViewSource.GetDefaultView(this.prvViewModel.SorceGroups);
                    iCollectionView.GroupDescriptions.Add(new PropertyGroupDescription("Grouping"));
                    this.prvViewModel.Groups = iCollectionView;
                    // GroupCount is set only here and reset by refresh. Local add and remove leave
                    // it unchanged.
                    this.prvViewModel.GroupCount = e.Groups.Count;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetCardsCompleted(object sender, ClientSocketClass.GetCardsCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.SuccessfullCompleted)
                {
                    // Each card is shown by its SerialNumber.
                    this.prvViewModel.GroupMember = (from n in e.Cards select new GroupMemberViewModel()
                    {
                        ID=n.ID,
                        Name=n.SerialNumber
                    }).ToObservableCollection();
                    this.prvViewModel.GroupMemberCount = this.prvViewModel.GroupMember.Count;
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_GetItemsCompleted(object sender, ClientSocketClass.GetItemsCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.SuccessfullCompleted)
                {
                    // If a successful reply carries null Items, the previous member list and count
                    // are kept.
                    if (e.Items != null)
                    {
                       this.prvViewModel.GroupMember = (from n in e.Items
                                    select new GroupMemberViewModel()
                                    {
                                        ID = n.ID,
                                        Name = n.Name
                                    }).ToObservableCollection();
                        this.prvViewModel.GroupMemberCount = this.prvViewModel.GroupMember.Count;
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Error);
            }
        }

        private void prvClientSocket_RemoveGroupCompleted(object sender, ClientSocketClass.RemoveGroupCompletedEventArgs e)
        {
            this.uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.SuccessfullCompleted)
                {
                    // Removing the row from SorceGroups also removes it from the grouped view. If
                    // the row is already gone, Remove returns false and nothing happens.
                    this.prvViewModel.SorceGroups.Remove((GroupViewModel)e.UserState);
                }
                else if (e.Result == Result.Error)
                {
                    // For Result.Error the user decides whether the row still leaves the list;
                    // this removes the user-state row, as on success.
                    if (MessageResult.Yes == ExMessageBoxWpf.ShowMessageBox(this, "آیا فیلد قبلا پاک شده است,آیا میخواهی آن  جدول پاک  کنم؟", "اطلاعیه", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question))
                    {
                        this.prvViewModel.SorceGroups.Remove((GroupViewModel)e.UserState);
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK,
                        MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(this, "خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK,
                       MessageBoxFaIcon.Error);
            }
        }

        /// <summary>
        /// Refresh empties the existing collections in place and zeroes both counts before
        /// requesting. GetGroupsCompleted then replaces SorceGroups with a new collection.
        /// </summary>
        private void uxRefreshButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.prvViewModel.GroupMember != null)
            {
                this.prvViewModel.GroupMember.Clear();
            }

            this.prvViewModel.GroupMemberCount = 0;
            this.prvViewModel.GroupCount = 0;
            if (this.prvViewModel.SorceGroups != null)
            {
                this.prvViewModel.SorceGroups.Clear();
            }
            uxBusyIndicator.Show();
            this.prvClientSocket.GetGroupsAsync(App.Token);
        }

    

        #endregion

        #region Fields

        /// <summary>
        /// Created in the constructor and used for every request this control makes.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private GroupListViewModel prvViewModel;

        #endregion
    }
}
