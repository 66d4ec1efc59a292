/*
 * Dialog for editing the discount matrix between card groups and item groups. Loading runs as a
 * chain: the constructor requests all groups, and the groups handler splits them into item groups
 * (Target true) and card groups (Target false) before requesting the stored discounts. The
 * discounts handler then builds one DiscountList per card group with one DiscountItem per item
 * group. Saving validates discounts, flattens the matrix back into GroupDiscount records and sends
 * them in one request; a successful reply closes the dialog with true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.Presentation;
using Solmevel.Presentation.Controls;
using Minolin.Presentation.Controls;
using Solmevel;
using Solmevel.ServiceModel;

namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// Interaction logic for GroupDiscountWindow.xaml
    /// </summary>
    public partial class GroupDiscountWindow : Window
    {
        /// <summary>
        /// A single client instance serves all three requests; its completion events are wired once
        /// in the constructor.
        /// </summary>
        ClientSocketClass prvClientSocket;
        GroupDiscountViewModel prvGroupDiscountViewModel;

        public GroupDiscountWindow()
        {
            InitializeComponent();
            prvClientSocket = new ClientSocketClass(LocalSetting.Instance.ServerAddress, App.BindingOptions);
            prvClientSocket.GetGroupsCompleted += new EventHandler<ClientSocketClass.GetGroupsCompletedEventArgs>(prvClientSocket_GetGroupsCompleted);
            prvClientSocket.GetGroupDiscountCompleted += new EventHandler<ClientSocketClass.GetGroupDiscountCompletedEventArgs>(prvClientSocket_GetGroupDiscountCompleted);
            prvClientSocket.SetGroupDiscountCompleted += new EventHandler<ClientSocketClass.SetGroupDiscountCompletedEventArgs>(prvClientSocket_SetGroupDiscountCompleted);
            prvGroupDiscountViewModel = new GroupDiscountViewModel();
            uxBusyIndicator.Show();
            // Starts the load chain; GetGroupsCompleted issues the discounts request, so this one
            // call fills the whole window.
            prvClientSocket.GetGroupsAsync(App.Token, null);
            this.DataContext = prvGroupDiscountViewModel;
        }

        /// <summary>
        /// Handles the save reply. If e.Error is set, the generic message is shown. A non-success
        /// Result shows the message for that result and keeps the window open. Success sets
        /// DialogResult to true, which closes the dialog.
        /// </summary>
        void prvClientSocket_SetGroupDiscountCompleted(object sender, ClientSocketClass.SetGroupDiscountCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    this.DialogResult = true;
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

        }

        /// <summary>
        /// Builds the matrix from the server records, keyed first by CardGroupID and then by
        /// ItemGroupID; a duplicate ItemGroupID within one card group makes ToDictionary throw. Row
        /// and column order come from CardGroups and ItemGroups, not from the records, so
        /// GetGroupsCompleted must have filled those lists first.
        /// </summary>
        void prvClientSocket_GetGroupDiscountCompleted(object sender, ClientSocketClass.GetGroupDiscountCompletedEventArgs e)
        {
            uxBusyIndicator.Hide();
            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    Dictionary<int, Dictionary<int, GroupDiscount>> zResult = e.GroupDiscounts.GroupBy(n => n.CardGroupID).ToDictionary(n =>
                    n.Key, n => n.ToDictionary(s => s.ItemGroupID));
                    // The collection is replaced rather than cleared, so a repeated load starts
                    // from an empty matrix.
                    prvGroupDiscountViewModel.DiscountLists = new ObservableCollection<DiscountList>();
                    foreach (GroupEntity zCardGroup in prvGroupDiscountViewModel.CardGroups)
                    {
                        // Example with card groups A and B, item groups X and Y and one record (A,
                        // X): A gets X filled from the record and a default Y with IsGranted
                        // false. B has no records at all, so both of its items are created with
                        // IsGranted true.
                        if (zResult.ContainsKey(zCardGroup.GroupID))
                        {
                            prvGroupDiscountViewModel.DiscountLists.Add(new DiscountList { ItemGroupID = zCardGroup.GroupID, DiscountItems = new ObservableCollection<DiscountItem>() });
                            foreach (GroupEntity zItemGroup in prvGroupDiscountViewModel.ItemGroups)
                            {
                                if (zResult[zCardGroup.GroupID].ContainsKey(zItemGroup.GroupID))
                                {
                                    GroupDiscount zFill = zResult[zCardGroup.GroupID][zItemGroup.GroupID];
                                    // Count - 1 addresses the list just added above; null Discount
                                    // and Count from the server become 0.
                                    prvGroupDiscountViewModel.DiscountLists[prvGroupDiscountViewModel.DiscountLists.Count - 1].DiscountItems.Add(new DiscountItem
                                    {
                                        ItemGroupID = zFill.ItemGroupID,
                                        IsGranted = zFill.IsGranted,
                                        Discount = zFill.Discount ?? 0,
                                        HasDiscount = zFill.HasDiscount,
                                        IsCountLimited = zFill.HasCount,
                                        Count = zFill.Count ?? 0,
                                        AdvancedSchedulingViewModel = zFill.AdvancedScheduling,
                                        DiscountType = zFill.DiscountType ?? null,
                                    });
                                }
                                else
                                {
                                    // An item group with no record under a card group that does
                                    // have records gets only its ID, so every flag is false and
                                    // every value is 0.
                                    prvGroupDiscountViewModel.DiscountLists[prvGroupDiscountViewModel.DiscountLists.Count - 1].DiscountItems.Add(new DiscountItem { ItemGroupID = zItemGroup.GroupID });
                                }
                            }
                        }
                        else
                        {
                            prvGroupDiscountViewModel.DiscountLists.Add(new DiscountList { ItemGroupID = zCardGroup.GroupID, DiscountItems = new ObservableCollection<DiscountItem>() });
                            // A card group with no records at all gets every item group granted by
                            // default.
                            prvGroupDiscountViewModel.DiscountLists[prvGroupDiscountViewModel.DiscountLists.Count - 1].DiscountItems.AddRange(prvGroupDiscountViewModel.ItemGroups.Select(n => new DiscountItem { ItemGroupID = n.GroupID, IsGranted = true }));
                        }
                    }
                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            else
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }


        #region prvClientSocket_GetGroupsCompleted
        /// <summary>
        /// Splits the groups by Target, publishes the card groups to CardGroupConverter.Default and
        /// then requests the discounts. The busy indicator is left shown here because the discounts
        /// handler hides it. Trim throws on a null group name.
        /// </summary>
        void prvClientSocket_GetGroupsCompleted(object sender, ClientSocketClass.GetGroupsCompletedEventArgs e)
        {

            if (e.Error == null)
            {
                if (e.Result == Result.Succeed)
                {
                    prvGroupDiscountViewModel.ItemGroups = e.Groups.Where(n => n.Target == true).
                        Select(n => new GroupEntity
                        {
                            GroupID = n.ID,
                            Name = n.Name.Trim()
                        }).ToList();
                    prvGroupDiscountViewModel.CardGroups = e.Groups.Where(n => n.Target == false).
                        Select(n => new GroupEntity
                        {
                            GroupID = n.ID,
                            Name = n.Name.Trim()
                        }).ToList();
                    // Assigned before the discounts request is sent.
                    CardGroupConverter.Default.Groups = prvGroupDiscountViewModel.CardGroups;

                    prvClientSocket.GetGroupDiscountsAsync(App.Token, null);

                }
                else
                    ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(e.Result), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }
            else
                ExMessageBoxWpf.ShowMessageBox(this, App.GetMessage(), "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
        }
        #endregion

        /// <summary>
        /// Validates and sends every cell of the matrix, returning silently when the discounts have
        /// not loaded yet. Only items with HasDiscount and DiscountType true are checked. The first
        /// failure shows a message and aborts without sending anything. Items without a discount
        /// are still sent with their current values.
        /// </summary>
        private void SaveDataClick(object sender, RoutedEventArgs e)
        {
            if (prvGroupDiscountViewModel.DiscountLists == null)
                return;
            List<GroupDiscount> zDiscounts = new List<GroupDiscount>();
            foreach (DiscountList zDiscountList in prvGroupDiscountViewModel.DiscountLists)
            {
                foreach (DiscountItem zItem in zDiscountList.DiscountItems)
                {
                    if (zItem.HasDiscount)
                    {
                        // Splitting the number's text at '.' separates integer and fractional
                        // digits, e.g. 12.5 gives "12" and "5" while 100 gives the single part
                        // "100".
                        string[] zSplit = zItem.Discount.ToString().Split('.');
                        if (zItem.DiscountType != null)
                        {
                            if (zItem.DiscountType.Value)
                            {
                                // With a fraction, the integer part may have at most two digits
                                // and the fraction at most two, so 99.99 passes while 123.5 and
                                // 12.345 fail. Without a fraction, the value may be at most 100,
                                // so 100 passes and 150 fails.
                                if (zSplit.Length > 1 && zSplit[0].Length > 2)
                                {
                                    ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام صحیح تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                                    return;
                                }
                                if (zSplit.Length > 1 && zSplit[1].Length > 2)
                                {
                                    ExMessageBoxWpf.ShowMessageBox(this, "تعداد ارقام اعشاری تخفیف نمیتواند بیش از دو رقم باشد.", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                                    return;
                                }
                                if (zSplit.Length == 1 && zItem.Discount > 100)
                                {
                                    ExMessageBoxWpf.ShowMessageBox(this, "رقم تخفیف بزرگتر از حد مجاز است", "خطا", MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                                    return;
                                }
                            }
                        }
                    }

                    // CardGroupID comes from the list's ItemGroupID, which holds the card group's
                    // ID.
                    zDiscounts.Add(new GroupDiscount
                    {
                        CardGroupID = zDiscountList.ItemGroupID,
                        ItemGroupID = zItem.ItemGroupID,
                        IsGranted = zItem.IsGranted,
                        Discount = zItem.Discount,
                        HasDiscount = zItem.HasDiscount,
                        HasCount = zItem.IsCountLimited,
                        Count = zItem.Count,
                        AdvancedScheduling = zItem.AdvancedSchedulingViewModel,
                        DiscountType = zItem.DiscountType,
                    });
                }
            }
            // Stays shown until SetGroupDiscountCompleted hides it.
            uxBusyIndicator.Show();
            prvClientSocket.SetGroupDiscountAsync(App.Token, zDiscounts, null);
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            // Closes the dialog without sending anything.
            this.DialogResult = false;
        }

    }
}
