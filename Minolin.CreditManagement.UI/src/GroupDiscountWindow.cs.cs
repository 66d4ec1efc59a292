/*
 * View-model types for the group discount window. GroupDiscountViewModel holds the card groups,
 * the item groups and one DiscountList per card group. Each DiscountList holds one DiscountItem
 * per item group, and GroupEntity carries a group's ID and name. Every property reads and writes
 * through the base class's GetValue/SetValue under a string key that matches the property name.
 * DiscountItem.Open hands its scheduling to a CardSchedulingWindow dialog and stores the dialog's
 * scheduling only when the dialog returns true.
 */
using System.Linq;
using Solmevel;
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    public class GroupDiscountViewModel : PresentationEntity
    {
        public GroupDiscountViewModel()
        {

        }

        public double VerticalOffset
        {
            get { return GetValue<double>("VerticalOffset"); }
            set { SetValue("VerticalOffset", value); }
        }

        public double HorizontalOffset
        {
            get { return GetValue<double>("HorizontalOffset"); }
            set { SetValue("HorizontalOffset", value); }
        }

        public System.Collections.Generic.List<GroupEntity> CardGroups
        {
            get { return GetValue<System.Collections.Generic.List<GroupEntity>>("CardGroups"); }
            set { SetValue("CardGroups", value); }
        }

        public System.Collections.Generic.List<GroupEntity> ItemGroups
        {
            get { return GetValue<System.Collections.Generic.List<GroupEntity>>("ItemGroups"); }
            set { SetValue("ItemGroups", value); }
        }

        public ObservableCollection<DiscountList> DiscountLists
        {
            get { return GetValue<ObservableCollection<DiscountList>>("DiscountLists"); }
            set { SetValue("DiscountLists", value); }
        }
    }

    public class DiscountList : PresentationEntity
    {
        /// <summary>
        /// The window stores the card group's ID here, so despite the name this identifies the card
        /// group that DiscountItems belong to.
        /// </summary>
        public int ItemGroupID
        {
            get { return GetValue<int>("ItemGroupID"); }
            set { SetValue("ItemGroupID", value); }
        }
        public ObservableCollection<DiscountItem> DiscountItems
        {
            get { return GetValue<ObservableCollection<DiscountItem>>("DiscountItems"); }
            set { SetValue("DiscountItems", value); }
        }
    }

    public class DiscountItem : PresentationEntity
    {
        public AdvancedScheduling AdvancedSchedulingViewModel
        {
            get { return GetValue<AdvancedScheduling>("AdvancedSchedulingViewModel"); }
            set { SetValue("AdvancedSchedulingViewModel", value); }
        }

        public int ItemGroupID
        {
            get { return GetValue<int>("ItemGroupID"); }
            set { SetValue("ItemGroupID", value); }
        }

        public double Discount
        {
            get { return GetValue<double>("Discount"); }
            set { SetValue("Discount", value); }
        }

        public bool HasDiscount
        {
            get { return GetValue<bool>("HasDiscount"); }
            set { SetValue("HasDiscount", value); }
        }

        public bool IsGranted
        {
            get { return GetValue<bool>("IsGranted"); }
            set { SetValue("IsGranted", value); }
        }

        public bool IsCountLimited
        {
            get { return GetValue<bool>("IsCountLimited"); }
            set { SetValue("IsCountLimited", value); }
        }

        /// <summary>
        /// A ushort holds 0 to 65535; a missing server value is loaded as 0.
        /// </summary>
        public ushort Count
        {
            get { return GetValue<ushort>("Count"); }
            set { SetValue("Count", value); }
        }

        /// <summary>
        /// When true, saving checks Discount's digit counts and upper bound; false or null skips
        /// those checks.
        /// </summary>
        public bool? DiscountType
        {
            get { return GetValue<bool?>("DiscountType"); }
            set { SetValue("DiscountType", value); }
        }

        /// <summary>
        /// Opens the scheduling dialog for this item. A null AdvancedSchedulingViewModel opens it
        /// with null; otherwise the stored scheduling is prepared and its Clone() result, not the
        /// stored instance, is passed in.
        /// </summary>
        public void Open()
        {
            AdvancedScheduling zAdvancedScheduling = null;
            if (AdvancedSchedulingViewModel != null)
            {
                // These selection resets are made on the stored object itself before cloning, so
                // they stay in place even when the dialog is cancelled.
                AdvancedSchedulingViewModel.SelectedSubItem = null;
                if (AdvancedSchedulingViewModel.SubItems != null)
                {
                    foreach (SubItem zSubItem in AdvancedSchedulingViewModel.SubItems)
                    {
                        // In Daily mode each sub item preselects its first sub-sub item, or null
                        // if that list is empty; otherwise, or when it has no list, its selection
                        // is cleared.
                        if (zSubItem.SubSubItems != null && AdvancedSchedulingViewModel.Daily)
                        {
                            zSubItem.SelectedSubSubItem = zSubItem.SubSubItems.FirstOrDefault();
                        }
                        else
                        {
                            zSubItem.SelectedSubSubItem = null;
                        }
                    }
                }
                zAdvancedScheduling = (AdvancedScheduling)AdvancedSchedulingViewModel.Clone();
            }

            CardSchedulingWindow zCardSchedulingWindow = new CardSchedulingWindow(zAdvancedScheduling);
            var zResult = zCardSchedulingWindow.ShowDialog();
            // ShowDialog returns bool?, and a null result counts as cancel, leaving
            // AdvancedSchedulingViewModel unchanged.
            if (zResult ?? false)
            {
                // Before the edited scheduling is stored, selections are cleared at the top level,
                // on each sub item and on each of its sub-sub items, so no selection state is kept
                // with the saved value.
                zCardSchedulingWindow.SchedulingSelectiveMonth.SelectedSubItem = null;
                if (zCardSchedulingWindow.SchedulingSelectiveMonth.SubItems != null)
                {
                    foreach (SubItem zSubItem in zCardSchedulingWindow.SchedulingSelectiveMonth.SubItems)
                    {
                        zSubItem.SelectedSubSubItem = null;
                        if (zSubItem.SubSubItems != null)
                        {
                            foreach (SubItem zSubSubItem in zSubItem.SubSubItems)
                            {
                                zSubSubItem.SelectedSubSubItem = null;
                            }
                        }
                    }
                }
                this.AdvancedSchedulingViewModel = zCardSchedulingWindow.SchedulingSelectiveMonth;
            }
        }
    }

    /// <summary>
    /// Derives from DataEntity rather than PresentationEntity; the windows build these from server
    /// groups with trimmed names.
    /// </summary>
    public class GroupEntity : DataEntity
    {
        public int GroupID
        {
            get { return GetValue<int>("GroupID"); }
            set { SetValue("GroupID", value); }
        }

        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue("Name", value); }
        }
    }
}
