/*
 * A bindable model for an add-operator form. It holds name and user-name text, two pairs of flags,
 * a list of access templates with a selected one, a group tree and a group search string. Every
 * property reads and writes through DataEntity's GetValue and SetValue under a string key equal to
 * its own name. The model has no fields of its own and no logic.
 */
using System.Collections.ObjectModel;
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.DeviceConsole.UI
{
    public class AddOperatorViewModel : DataEntity
    {
        public string FirstName
        {
            // The key string must match in the getter and the setter; a typo in either would make
            // the property read a slot it never writes.
            get { return GetValue<string>("FirstName"); }
            set { SetValue("FirstName", value); }
        }

        public string LastName
        {
            get { return GetValue<string>("LastName"); }
            set { SetValue("LastName", value); }
        }

        public string UserName
        {
            get { return GetValue<string>("UserName"); }
            set { SetValue("UserName", value); }
        }

        public bool IsHasNullAccess
        {
            get { return GetValue<bool>("IsHasNullAccess"); }
            set { SetValue("IsHasNullAccess", value); }
        }

        public bool IsHasNullAccessEnable
        {
            get { return GetValue<bool>("IsHasNullAccessEnable"); }
            set { SetValue("IsHasNullAccessEnable", value); }
        }

        public bool IsAccessTemplateEnable
        {
            get { return GetValue<bool>("IsAccessTemplateEnable"); }
            set { SetValue("IsAccessTemplateEnable", value); }
        }

        public ObservableCollection<AccessTemplate> AccessTemplates
        {
            get { return GetValue<ObservableCollection<AccessTemplate>>("AccessTemplates"); }
            set { SetValue("AccessTemplates", value); }
        }

        public AccessTemplate SelectedItem
        {
            get { return GetValue<AccessTemplate>("SelectedItem"); }
            set { SetValue("SelectedItem", value); }
        }
        public ObservableCollection<ItemTreeEntity> Groups
        {
            get { return GetValue<ObservableCollection<ItemTreeEntity>>("Groups"); }
            set { SetValue("Groups", value); }
        }

        public string GroupNameSearch
        {
            get { return GetValue<string>("GroupNameSearch"); }
            set { SetValue("GroupNameSearch", value); }
        }
    }
}
