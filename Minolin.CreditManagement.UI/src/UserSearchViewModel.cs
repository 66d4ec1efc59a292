/*
 * Holds the state of a user search form. The first-name, last-name and user-name criteria each
 * have a checkbox flag, an integer combo-box value and a text value. The access template and
 * status criteria follow the same flag-plus-value shape, and the results go into Users, with a
 * separate Count. All values live in the DataEntity base under string keys equal to the property
 * names, read with GetValue and written with SetValue.
 */
using System.Collections.ObjectModel;
using Solmevel;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.UI
{
    public class UserSearchViewModel : DataEntity
    {
        /// <summary>
        /// Sets the starting form state through the property setters, so each initial value is
        /// stored in the base under its key. The status criterion starts checked and true, the
        /// three combo-box values start at -1, and no access template is selected.
        /// </summary>
        public UserSearchViewModel()
        {
            StatusCheckBox = true;
            FirstNameComboBox = -1;
            LastNameComboBox = -1;
            UserNameComboBox = -1;
            SelectedAccessTemplate = null;
            Status = true;
        }
        public User SelectedUser
        {
            get { return GetValue<User>("SelectedUser"); }
            set { SetValue("SelectedUser", value); }
        } 
        public ObservableCollection<User> Users
        {
            get { return GetValue<ObservableCollection<User>>("Users"); }
            set { SetValue("Users", value); }
        }
        /// <summary>
        /// Count is stored on its own; nothing here keeps it equal to the number of items in Users.
        /// </summary>
        public int Count
        {
            get { return GetValue<int>("Count"); }
            set { SetValue("Count", value); }
        }

        public bool FirstNameCheckBox
        {
            get { return GetValue<bool>("FirstNameCheckBox"); }
            set { SetValue("FirstNameCheckBox", value); }
        }
        public int FirstNameComboBox
        {
            get { return GetValue<int>("FirstNameComboBox"); }
            set { SetValue("FirstNameComboBox", value); }
        }
        public string FirstName
        {
            get { return GetValue<string>("FirstName"); }
            set { SetValue("FirstName", value); }
        }

        public bool LastNameCheckBox
        {
            get { return GetValue<bool>("LastNameCheckBox"); }
            set { SetValue("LastNameCheckBox", value); }
        }
        public int LastNameComboBox
        {
            get { return GetValue<int>("LastNameComboBox"); }
            set { SetValue("LastNameComboBox", value); }
        }
        public string LastName
        {
            get { return GetValue<string>("LastName"); }
            set { SetValue("LastName", value); }
        }

        public bool UserNameCheckBox
        {
            get { return GetValue<bool>("UserNameCheckBox"); }
            set { SetValue("UserNameCheckBox", value); }
        }
        public int UserNameComboBox
        {
            get { return GetValue<int>("UserNameComboBox"); }
            set { SetValue("UserNameComboBox", value); }
        }
        public string UserName
        {
            get { return GetValue<string>("UserName"); }
            set { SetValue("UserName", value); }
        }


        public bool AccessTemplateCheckBox
        {
            get { return GetValue<bool>("AccessTemplateCheckBox"); }
            set { SetValue("AccessTemplateCheckBox", value); }
        }

        public bool StatusCheckBox
        {
            get { return GetValue<bool>("StatusCheckBox"); }
            set { SetValue("StatusCheckBox", value); }
        }

        /// <summary>
        /// The setter only stores the value under its key and does nothing else.
        /// </summary>
        public bool Status
        {
            get { return GetValue<bool>("Status"); }
            set
            {
                SetValue("Status", value);
            }
        }

        /// <summary>
        /// The list that SelectedAccessTemplate is chosen from; the constructor clears the
        /// selection but does not fill this collection.
        /// </summary>
        public ObservableCollection<AccessTemplate> AccessTemplates
        {
            get { return GetValue<ObservableCollection<AccessTemplate>>("AccessTemplates"); }
            set { SetValue("AccessTemplates", value); }
        }

        public AccessTemplate SelectedAccessTemplate
        {
            get { return GetValue<AccessTemplate>("SelectedAccessTemplate"); }
            set { SetValue("SelectedAccessTemplate", value); }
        }
    }

}
