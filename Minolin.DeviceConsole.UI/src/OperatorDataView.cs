/*
 * Holds one operator's editable fields (names, status and access template) along with a list of
 * group names, all kept through the base class's GetValue/SetValue except OperatorID, which is a
 * plain field. IsGroupExpandShow and GroupNames have no storage of their own and are computed from
 * Groups on each read. Because of that, the Groups setter and CollectionChange both call
 * OnNotifyPropertyChanged for those two names whenever the list is replaced or its contents
 * change.
 */
using Solmevel;
using System.Collections.Specialized;
using System.Collections.ObjectModel;

namespace Minolin.DeviceConsole.UI
{
    public class OperatorDataView : SpecialSubItemEntity
    {
        public int OperatorID;
        public string FirstName
        {
            get => this.GetValue<string>(); set => this.SetValue(value);
        }
        public string LastName
        {
            get => this.GetValue<string>(); set => this.SetValue(value);
        }
        public string UserName
        {
            get => this.GetValue<string>(); set => this.SetValue(value);
        }

        public bool IsGroupExpandShow
        {
            // True only when there are at least two groups, so ["A"] gives false and a null list
            // gives false.
            get => Groups != null && Groups.Count > 1;
        }
        public string GroupNames
        {
            get
            {
                // Joins the groups with commas, skipping the comma after the last item, so
                // ["A","B","C"] gives "A,B,C"; a null or empty list gives "".
                string ret = "";
                if (Groups != null)
                {
                    for (int i = 0; i < Groups.Count; i++)
                    {
                        ret += Groups[i];
                        if (Groups.Count - 1 != i)
                        {
                            ret += ",";
                        }
                    }
                }
                return ret;
            }

        }
        public ObservableCollection<string> Groups
        {
            get => this.GetValue<ObservableCollection<string>>();
            set
            {
                // Reading Groups here still returns the previous list because SetValue has not run
                // yet, so the handler comes off the old list before it is replaced.
                if (Groups != null)
                {
                    Groups.CollectionChanged -= CollectionChange;
                }
                this.SetValue(value);
                if (value != null)
                {
                    value.CollectionChanged += CollectionChange;
                }
                this.OnNotifyPropertyChanged("IsGroupExpandShow");
                this.OnNotifyPropertyChanged("GroupNames");
            }
        }

        /// <summary>
        /// Subscribed only to the list currently held in Groups; any change to that list's contents
        /// refreshes both derived properties.
        /// </summary>
        private void CollectionChange(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnNotifyPropertyChanged("IsGroupExpandShow");
            this.OnNotifyPropertyChanged("GroupNames");
        }

        public string Status
        {
            get => this.GetValue<string>(); set => this.SetValue(value);
        }

        public string AccessTemplate
        {
            get => this.GetValue<string>(); set => this.SetValue(value);
        }
    }
}
