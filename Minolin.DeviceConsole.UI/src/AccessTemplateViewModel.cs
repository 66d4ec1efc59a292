/*
 * Holds the state behind the access template list: the search inputs, the result rows and their
 * count, the selected row and the access tree built from it. Changing SelectedAccessItem to a row
 * rebuilds the tree from that template's details, naming nodes through AccessResource. Changing it
 * to null empties and drops the tree. AccessTemplateItemViewModel wraps one service AccessTemplate
 * with bindable ID and Name.
 */
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Solmevel;
using Minolin.Presentation.Markup;
using System.ComponentModel;

namespace Minolin.DeviceConsole.UI
{
    public class AccessTemplateViewModel : DataEntity
    {
        /// <summary>
        /// Assigned by the list control. It must be set before a non-null SelectedAccessItem,
        /// because InitializeAccess reads it for every node.
        /// </summary>
        public Dictionary<Int32, string> AccessResource;

        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            // The tree is rebuilt before the base call passes the change notification on.
            if (arg.PropertyName == nameof(SelectedAccessItem))
            {
                if (SelectedAccessItem != null)
                {
                    AccessTree = ItemTreeEntity.ConvertToItemTree<AccessTemplateDetail>(null, SelectedAccessItem.AccessTemplate.AccessTemplateDetails, "AccessTemplateDetails", null);
                    // InitializeAccess is the callback the scan applies to fill each node's ID,
                    // granted state and name.
                    ItemTreeEntity.ScanningItemTree(AccessTree, InitializeAccess);
                }
                else
                {
                    // The old collection is emptied before being dropped, so anything still bound
                    // to it shows no nodes.
                    AccessTree?.Clear();
                    AccessTree = null;
                }
            }
            base.OnPropertyChanged(arg);
        }
        //fills a tree node from its access detail
        private void InitializeAccess(object objectvalue, ItemTreeEntity item)
        {
            // Unlike the list control's Access method, this does not set IsChildSelected.
            var temp = objectvalue as AccessTemplateDetail;
            item.ObjectID = temp.AccessID;
            item.IsSelected = temp.IsGranted;
            if (this.AccessResource.ContainsKey(temp.AccessID))
            {
                item.NameNode = AccessResource[temp.AccessID];
                
            }
        }

        public AccessTemplateViewModel()
        {
           
            // Starts with an empty collection, so reset's Clear works even before the first
            // search.
            this.AccessTemplates = new ObservableCollection<AccessTemplateItemViewModel>();
          
        }

        public string AccessTemplateName
        {
            get { return this.GetValue<string>(nameof(AccessTemplateName)); }
            set { this.SetValue(nameof(AccessTemplateName), value); }
        }
        public AccessTemplateItemViewModel SelectedAccessItem
        {
            get { return this.GetValue<AccessTemplateItemViewModel>(nameof(SelectedAccessItem)); }
            set { this.SetValue(nameof(SelectedAccessItem), value); }
        }
        public NameIDPair SelectedAccessCondittion
        {
            get { return this.GetValue<NameIDPair>(nameof(SelectedAccessCondittion)); }
            set { this.SetValue(nameof(SelectedAccessCondittion), value); }
        }        
        public ObservableCollection<AccessTemplateItemViewModel> AccessTemplates
        {
            get { return this.GetValue<ObservableCollection<AccessTemplateItemViewModel>>(nameof(AccessTemplates)); }
            set { this.SetValue(nameof(AccessTemplates), value); }
        }
        public ObservableCollection<ItemTreeEntity> AccessTree
        {
            get { return this.GetValue<ObservableCollection<ItemTreeEntity>>("AccessTree"); }
            set { this.SetValue("AccessTree", value); }
        }

        public Int32 AccessCount
        {
            get { return this.GetValue<Int32>(nameof(AccessCount)); }
            set { this.SetValue(nameof(AccessCount), value); }
        }




    }

    public class AccessTemplateItemViewModel : DataEntity
    {

        public Int32 ID { 
            get { return this.GetValue<Int32>(nameof(ID)); }
            set { this.SetValue(nameof(ID), value); }
        }
        
        public String Name
        {
            get { return this.GetValue<String>(nameof(Name)); }
            set { this.SetValue(nameof(Name), value); }
        }
        /// <summary>
        /// A plain property without change notification; it holds the service object that the edit
        /// dialog changes and that tree building reads.
        /// </summary>
        public AccessTemplate AccessTemplate { get; set; }
    }
}
