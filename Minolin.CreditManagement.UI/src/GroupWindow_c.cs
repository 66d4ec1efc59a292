/*
 * Drives a dialog that creates a new customer group or edits an existing one, filling its view
 * model from a Group and sending the result to the server through a client socket. The
 * constructors subscribe to the socket's add and edit completion events and load any group being
 * edited into the view model. The register button validates the form, builds a fresh Group with
 * its GroupSetting and calls either EditGroupAsync or AddGroupAsync depending on whether
 * OriginalGroup is set. The completion handlers then close the dialog on success, show the
 * server's message on failure, or reload the server's copy when the edit is rejected as out of
 * date. The view model is the shared state: the handlers read NewGroup and OriginalGroup, which
 * only the constructor and the register button set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Minolin.CreditManagement.ClientSocket;
using Minolin.Presentation.Controls;
using System.Windows.Controls;
using Solmevel;
using Solmevel.Presentation;

namespace Minolin.CreditManagement.UI
{
    public partial class GroupWindow
    {

        /// <summary>
        /// Created once per window in the parameterless constructor; its completion events are how
        /// the results of every add or edit call come back to this window.
        /// </summary>
        ClientSocketClass prvClientSocket;

        /// <summary>
        /// Used for adding a group: OriginalGroup stays unset, so the register button later takes
        /// the add path.
        /// </summary>
        public GroupWindow()
        {
            InitializeComponent();

            this.GroupWindowViewModel = new GroupWindowViewModel();
            // The socket is wired to both completion handlers before any request can be made, so a
            // reply always finds this window's handlers attached.
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvClientSocket.EditGroupCompleted+= prvClientSocket_EditGroupCompleted;
            prvClientSocket.AddGroupCompleted += prvClientSocket_AddGroupCompleted;

            // Bindings in the markup resolve against this view model, so it must exist before
            // DataContext is assigned.
            DataContext = GroupWindowViewModel;
           
        }


        /// <summary>
        /// Chains to the parameterless constructor first, so the view model and the socket already
        /// exist before the edited group is loaded into them.
        /// </summary>
        public GroupWindow(Group groupEdit)
            : this()
        {
            // Setting OriginalGroup is what later switches the register button to EditGroupAsync,
            // and it is the version the server compares against.
            GroupWindowViewModel.OriginalGroup = groupEdit;

            GroupWindowViewModel.GroupName = GroupWindowViewModel.OriginalGroup.Name;

            // Only non-target groups carry Settings; a target group leaves the type selector and
            // all credit fields at the view model's defaults.
            if (GroupWindowViewModel.OriginalGroup != null && !GroupWindowViewModel.OriginalGroup.Target)
            {
                // Selector value 1 marks a group with settings; 0 is the target type, and negative
                // values mean nothing is chosen.
                GroupWindowViewModel.SelectedTypeGroup = 1;

                GroupWindowViewModel.GiftCreditSpecificationType = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditSpecificationType;

                if(GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditGift!=null)
                {
                    // Rows are numbered from 1 in dictionary order; each key becomes
                    // SpecificAmount and each value becomes GiftAmont of one editable row.
                    int row = 1;
                    // The collection is replaced only when the saved group has a gift table;
                    // otherwise whatever the view model started with is kept.
                    GroupWindowViewModel.CreditGifts = new ObservableCollection<CreditViewModel>();

                    GroupWindowViewModel.CreditGifts.AddRange(GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditGift.Select(n =>
                    {
                        var item = new CreditViewModel(false);
                        item.NumberRow = row++;
                        item.GiftAmont = n.Value;
                        item.SpecificAmount = n.Key;
                        return item;
                    }));
                }

                // A missing date maps to a null DateTime?, so the date fields show as empty rather
                // than a default date.
                GroupWindowViewModel.GiftCreditStartDate = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditStartDate == null ?
                    default(Nullable<DateTime>) : GroupWindowViewModel.OriginalGroup.Settings.GiftCreditStartDate.Value;
                GroupWindowViewModel.GiftCreditEndDate = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditEndDate == null ?
                    default(Nullable<DateTime>) : GroupWindowViewModel.OriginalGroup.Settings.GiftCreditEndDate.Value;

                GroupWindowViewModel.GiftCreditAmount = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditAmount;
                GroupWindowViewModel.GiftCardExpirationSpecificationType = GroupWindowViewModel.OriginalGroup.Settings.GiftCardExpirationSpecificationType;
                GroupWindowViewModel.CountDayChargeGift = GroupWindowViewModel.OriginalGroup.Settings.GiftCardExpirationDays;

                GroupWindowViewModel.CreditExpirationSpecificationType = GroupWindowViewModel.OriginalGroup.Settings.CreditExpirationSpecificationType;

                if (GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditExpiration != null)
                {
                    // The expiration table reuses the same row type, with the dictionary value
                    // stored in GiftAmont, so both grids can be edited the same way.
                    int row = 1;
                    GroupWindowViewModel.CreditOriginals = new ObservableCollection<CreditViewModel>();

                    GroupWindowViewModel.CreditOriginals.AddRange(GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditExpiration.Select(n =>
                    {
                        var item = new CreditViewModel(false);
                        item.NumberRow = row++;
                        item.GiftAmont = n.Value;
                        item.SpecificAmount = n.Key;
                        return item;
                    }));
                }
                
                GroupWindowViewModel.CountDayChargeOriginal = GroupWindowViewModel.OriginalGroup.Settings.CreditExpirationDays;

            }
           
        }

       
        /// <summary>
        /// Validates the form and sends either an add or an edit request; it returns early after
        /// showing the first failing check, so at most one error is shown per click.
        /// </summary>
        private void uxRegisterButten_Click(object sender, RoutedEventArgs e)
        {

            Group group;
            // An edit always sends a fresh Group rather than changing OriginalGroup, so the shown
            // group stays untouched until the server confirms; an add stores the new object in
            // NewGroup so the completion handler can assign its ID.
            if (GroupWindowViewModel.OriginalGroup != null)
            {
                group = new Group();
            }
            else
            {
                group = GroupWindowViewModel.NewGroup = new Group();
            }

            // The type and name checks apply to both group types; everything inside the next
            // branch applies only to groups with settings.
            if (GroupWindowViewModel.SelectedTypeGroup < 0)
            {
                ExMessageBoxWpf.Show("امکان ثبت گروه وجود ندارد,لطفا یک نوع برای گروه انتخاب کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
            }
            else if (string.IsNullOrEmpty(GroupWindowViewModel.GroupName))
            {
                ExMessageBoxWpf.Show("لطفا یک نام برای گروه انتخاب کنید", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
            }
            else
            {
                if (GroupWindowViewModel.SelectedTypeGroup > 0)
                {

                    // With a time interval both dates are required, so the .Value reads in the
                    // next check cannot fail.
                    if(GroupWindowViewModel.IsTimeInterval &&(
                        !GroupWindowViewModel.GiftCreditStartDate.HasValue ||
                        !GroupWindowViewModel.GiftCreditEndDate.HasValue))
                    {
                        ExMessageBoxWpf.Show("لطفا تارخ شروع و پایان هدیه را نعیین کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }


                    // Equal dates are rejected too: a start and end on the same moment gives no
                    // valid interval.
                    if (
                        GroupWindowViewModel.IsTimeInterval &&
                        GroupWindowViewModel.GiftCreditStartDate.Value >= GroupWindowViewModel.GiftCreditEndDate.Value)
                    {
                        ExMessageBoxWpf.Show("تاریخ شروع نمیتواند از تاریخ پایان بزگتر باشد.", "هشدار", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }


                    // The null check comes before the positive check because a null count would
                    // make the comparison below false and let the form through.
                    if (GroupWindowViewModel.IsSpecificDaysExpiration && !GroupWindowViewModel.CountDayChargeOriginal.HasValue )
                    {
                        ExMessageBoxWpf.Show("لطفا روزها شارژ اصلی را نعیین کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }

                    if (GroupWindowViewModel.IsSpecificDaysExpiration && GroupWindowViewModel.CountDayChargeOriginal<=0)
                    {
                        ExMessageBoxWpf.Show("تعداد روزهای اعتبار شارژ اصلی باید بزگتر از صفر باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }

                    
                    // Gift expiration days are checked only when gift credit is enabled and
                    // expiration is by day count; the null check guards the .Value read two checks
                    // below.
                    if (!GroupWindowViewModel.IsWithoutGiftCredit && GroupWindowViewModel.IsSpecificDays && !GroupWindowViewModel.CountDayChargeGift.HasValue )
                    {
                        ExMessageBoxWpf.Show("لطفا روزها شارژ هدیه را نعیین کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }

                    if (!GroupWindowViewModel.IsWithoutGiftCredit && GroupWindowViewModel.IsSpecificDays && GroupWindowViewModel.CountDayChargeGift.Value <=0)
                    {
                        ExMessageBoxWpf.Show("تعداد روز های اعتبار شارژ هدیه باید بزگتر از صفر باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }


                    // Grouping by SpecificAmount finds repeated amounts: rows with amounts 100,
                    // 200, 100 form a group of two for 100, so the table is rejected.
                    if (GroupWindowViewModel.CreditGifts != null && GroupWindowViewModel.IsGiftCreditTable)
                    {
                        List<IGrouping<long, CreditViewModel>> groupeds = GroupWindowViewModel.CreditGifts.GroupBy(n => n.SpecificAmount).ToList();
                        if (groupeds.Any(n => n.ToList().Count>1))
                        {
                            ExMessageBoxWpf.Show(" مبالق اعتباری هدیه در جدول نمیتواند تکراری باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                            return;
                        }


                        // Both columns must be at least 1; a row with SpecificAmount 500 and
                        // GiftAmont 0 fails here.
                        if (GroupWindowViewModel.CreditGifts.Any(n => n.GiftAmont <=0 || n.SpecificAmount <= 0))
                        {
                            ExMessageBoxWpf.Show(" مبالق اعتباری هدیه در جدول نمیتواند کمتر از یک باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                            return;
                        }
                    }
                    else  if (GroupWindowViewModel.IsGiftCreditTable )
                    {
                        ExMessageBoxWpf.Show("لطفا جدول مبالق اعتباری هدیه را پر کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }


                    // Same duplicate and positive-value rules as the gift table, applied to the
                    // expiration table when that mode is selected.
                    if (GroupWindowViewModel.CreditOriginals != null && GroupWindowViewModel.IsCreditAmountTable)
                    {
                        List<IGrouping<long, CreditViewModel>> groupeds = GroupWindowViewModel.CreditOriginals.GroupBy(n => n.SpecificAmount).ToList();
                        if (groupeds.Any(n => n.ToList().Count>1))
                        {
                            ExMessageBoxWpf.Show(" مبالق اعتباری زمانی شارژ در جدول نمیتواند تکراری باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                            return;
                        }


                        if (GroupWindowViewModel.CreditOriginals.Any(n => n.GiftAmont <= 0 || n.SpecificAmount <= 0))
                        {
                            ExMessageBoxWpf.Show(" مبالق اعتباری زمانی شارژ در جدول نمیتواند کمتر از یک باشد", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                            return;
                        }
                    }
                    else if (GroupWindowViewModel.IsCreditAmountTable)
                    {
                        ExMessageBoxWpf.Show("لطفا جدول مبالق اعتباری زمانی شارژ را پر کنید", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                        return;
                    }
                }
                
                // The name is trimmed only when copied; the emptiness check above looks at the
                // untrimmed text.
                group.Name = GroupWindowViewModel.GroupName.Trim();
                if (GroupWindowViewModel.SelectedTypeGroup == 0)
                {
                    // Target groups are sent with no settings at all, whatever the credit fields
                    // on the form still hold.
                    group.Target = true;
                    group.Settings = null;
                }
                else
                {
                    group.Target = false;
                    group.Settings = new GroupSetting();


                    group.Settings.GiftCreditSpecificationType = GroupWindowViewModel.GiftCreditSpecificationType;

                    if (GroupWindowViewModel.CreditGifts != null)
                    {
                        // The table is converted even when table mode is not selected; grouping
                        // first keeps ToDictionary from throwing on repeated amounts, taking the
                        // first row's GiftAmont for each amount.
                        group.Settings.SpecialCreditGift = GroupWindowViewModel.CreditGifts.GroupBy(n=>
                            n.SpecificAmount).ToDictionary(g=>g.Key,g=>g.First().GiftAmont);
                    }

                    // Dates and day counts are copied only when set, so unset fields keep the
                    // defaults of a new GroupSetting.
                    if(GroupWindowViewModel.GiftCreditStartDate.HasValue)
                    {
                        group.Settings.GiftCreditStartDate = GroupWindowViewModel.GiftCreditStartDate.Value;
                    }
                    if (GroupWindowViewModel.GiftCreditEndDate.HasValue)
                    {
                        group.Settings.GiftCreditEndDate = GroupWindowViewModel.GiftCreditEndDate.Value;
                    }

                    group.Settings.GiftCreditAmount = GroupWindowViewModel.GiftCreditAmount;
                    group.Settings.GiftCardExpirationSpecificationType = GroupWindowViewModel.GiftCardExpirationSpecificationType;
                    if (GroupWindowViewModel.CountDayChargeGift.HasValue)
                    {
                        group.Settings.GiftCardExpirationDays = GroupWindowViewModel.CountDayChargeGift.Value;
                    }
                    group.Settings.CreditExpirationSpecificationType = GroupWindowViewModel.CreditExpirationSpecificationType;

                    if (GroupWindowViewModel.CreditOriginals != null)
                    {
                        // The expiration dictionary holds int values, so each row's GiftAmont is
                        // cast to int; repeated amounts again keep only the first row.
                        group.Settings.SpecialCreditExpiration = GroupWindowViewModel.CreditOriginals.GroupBy(n =>
                            n.SpecificAmount).ToDictionary(g => g.Key, g => (int)g.First().GiftAmont);
                    }

                    if (GroupWindowViewModel.CountDayChargeOriginal.HasValue)
                    {
                        group.Settings.CreditExpirationDays = GroupWindowViewModel.CountDayChargeOriginal.Value;
                    }

                }

                if (GroupWindowViewModel.OriginalGroup != null)
                {
                    // The edit call gets both the new values and OriginalGroup; the server's
                    // answer arrives in prvClientSocket_EditGroupCompleted, not as a return value.
                    prvClientSocket.EditGroupAsync(App.Token, ref group, GroupWindowViewModel.OriginalGroup, null);
                }
                else
                {
                    // The reply arrives in prvClientSocket_AddGroupCompleted, which writes the
                    // assigned ID into NewGroup.
                    prvClientSocket.AddGroupAsync(App.Token, group, null);
                }
            }
            
        }

        /// <summary>
        /// Only an add sets NewGroup, so this handler relies on the add path of the register button
        /// having run first.
        /// </summary>
        void prvClientSocket_AddGroupCompleted(object sender, ClientSocketClass.AddGroupCompletedEventArgs e)
        {
            // A non-null Error means the call itself failed, so there is no Result to read and a
            // generic communication error is shown instead.
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    // The server-assigned ID is written into the same object stored in NewGroup,
                    // so the caller can read the saved group from the view model after the dialog
                    // closes.
                    GroupWindowViewModel.NewGroup.ID = e.GroupID;
                    
                   
                    // Setting DialogResult closes a window opened with ShowDialog and reports
                    // success to its caller.
                    DialogResult = true;
                }
                else
                {
                    // App.GetMessage turns the result code into text for the user; the window
                    // stays open so the form can be changed and sent again.
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                }
            }
            else
            {
                ExMessageBoxWpf.Show("خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
            }
        }

        /// <summary>
        /// On success, OriginalGroup is updated in place rather than replaced, so any other holder
        /// of that Group object sees the saved values too.
        /// </summary>
        private void prvClientSocket_EditGroupCompleted(object sender, ClientSocketClass.EditGroupCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.Success)
                {
                    GroupWindowViewModel.OriginalGroup.Name = e.Group.Name;
                    GroupWindowViewModel.OriginalGroup.Settings = e.Group.Settings;
                    GroupWindowViewModel.OriginalGroup.Target = e.Group.Target;

                    DialogResult = true;
                }
                else if (e.Result == Result.GroupVersionInvalid)
                {
                    // The form is refilled from the server's copy and the window stays open, which
                    // discards what the user typed and lets them review the change before sending
                    // again.
                    GroupWindowViewModel.OriginalGroup = e.Group;

                    GroupWindowViewModel.GroupName = GroupWindowViewModel.OriginalGroup.Name;

                    if (GroupWindowViewModel.OriginalGroup != null && !GroupWindowViewModel.OriginalGroup.Target)
                    {
                        GroupWindowViewModel.SelectedTypeGroup = 1;

                        GroupWindowViewModel.GiftCreditSpecificationType = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditSpecificationType;

                        // Unlike the constructor, both tables are always replaced here, becoming
                        // empty when the server's copy has no dictionary, so old rows cannot carry
                        // over.
                        int row = 1;
                        GroupWindowViewModel.CreditGifts = new ObservableCollection<CreditViewModel>();

                        if (GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditGift != null)
                        GroupWindowViewModel.CreditGifts.AddRange(GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditGift.Select(n =>
                        {
                            var item = new CreditViewModel(false);
                            item.NumberRow = row++;
                            item.GiftAmont = n.Value;
                            item.SpecificAmount = n.Key;
                            return item;
                        }));

                        GroupWindowViewModel.GiftCreditStartDate = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditStartDate == null ?
                            default(Nullable<DateTime>) : GroupWindowViewModel.OriginalGroup.Settings.GiftCreditStartDate.Value;
                        GroupWindowViewModel.GiftCreditEndDate = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditEndDate == null ?
                            default(Nullable<DateTime>) : GroupWindowViewModel.OriginalGroup.Settings.GiftCreditEndDate.Value;

                        GroupWindowViewModel.GiftCreditAmount = GroupWindowViewModel.OriginalGroup.Settings.GiftCreditAmount;
                        GroupWindowViewModel.GiftCardExpirationSpecificationType = GroupWindowViewModel.OriginalGroup.Settings.GiftCardExpirationSpecificationType;
                        GroupWindowViewModel.CountDayChargeGift = GroupWindowViewModel.OriginalGroup.Settings.GiftCardExpirationDays;

                        GroupWindowViewModel.CreditExpirationSpecificationType = GroupWindowViewModel.OriginalGroup.Settings.CreditExpirationSpecificationType;

                        // The row counter is shared with the gift table above and must be reset,
                        // or expiration rows would continue its numbering.
                        row = 1;
                        GroupWindowViewModel.CreditOriginals = new ObservableCollection<CreditViewModel>();

                        if (GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditExpiration != null)
                        GroupWindowViewModel.CreditOriginals.AddRange(GroupWindowViewModel.OriginalGroup.Settings.SpecialCreditExpiration.Select(n =>
                        {
                            var item = new CreditViewModel(false);
                            item.NumberRow = row++;
                            item.GiftAmont = n.Value;
                            item.SpecificAmount = n.Key;
                            return item;
                        }));

                        GroupWindowViewModel.CountDayChargeOriginal = GroupWindowViewModel.OriginalGroup.Settings.CreditExpirationDays;

                    }

                    
                }
                else
                {
                    ExMessageBoxWpf.Show(App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
                }
            }
            else
            {
                ExMessageBoxWpf.Show("خطای ارتباط با سرویس", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error, this);
            }
        }

        /// <summary>
        /// Closes the dialog and reports to the caller that nothing was saved; any request already
        /// sent is not cancelled.
        /// </summary>
        private void uxCanselButten_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// Set once in the parameterless constructor and used as DataContext; both constructors,
        /// the register button and the handlers all read and write the form through it.
        /// </summary>
        public GroupWindowViewModel GroupWindowViewModel { get; set; }
    }
}
