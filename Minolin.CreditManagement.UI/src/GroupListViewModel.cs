/*
 * Holds the bindable state of the group list screen, storing each value in DataEntity under a key
 * string equal to its property name. GroupListControl watches for a SelectedGroup change and keeps
 * Groups as a grouped view over SorceGroups. The counts are plain numbers it sets itself.
 */
namespace Minolin.CreditManagement.UI
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Solmevel;

    public class GroupListViewModel : DataEntity
    {
        #region Constructors

        #endregion

        #region Properties

        public int GroupCount
        {
            get { return this.GetValue<int>("GroupCount"); }
            set { this.SetValue<int>("GroupCount", value); }
        }

        public int GroupMemberCount
        {
            get { return this.GetValue<int>("GroupMemberCount"); }
            set { this.SetValue<int>("GroupMemberCount", value); }
        }

        public GroupViewModel SelectedGroup
        {
            get { return this.GetValue<GroupViewModel>("SelectedGroup"); }
            set { this.SetValue<GroupViewModel>("SelectedGroup", value); }
        }

        /// <summary>
        /// This is the view the list shows, not the raw collection. It is replaced whenever
        /// SorceGroups gets a new instance.
        /// </summary>
        public ICollectionView Groups
        {
            get { return this.GetValue<ICollectionView>("Groups"); }
            set { this.SetValue<ICollectionView>("Groups", value); }
        }

        public ObservableCollection<GroupViewModel> SorceGroups
        {
            get { return this.GetValue<ObservableCollection<GroupViewModel>>("SorceGroups"); }
            set { this.SetValue<ObservableCollection<GroupViewModel>>("SorceGroups", value); }
        }

        public ObservableCollection<GroupMemberViewModel> GroupMember
        {
            get { return this.GetValue<ObservableCollection<GroupMemberViewModel>>("GroupMember"); }
            set { this.SetValue<ObservableCollection<GroupMemberViewModel>>("GroupMember", value); }
        }

        #endregion
    }
}
