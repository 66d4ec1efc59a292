/*
 * Holds the editable state of the user dialog: the access template list, the chosen template and
 * the three name fields. Each of these is stored through the base DataEntity's keyed GetValue and
 * SetValue calls, under a key spelled the same as the property. OrginalUser is a plain property
 * that selects the mode. While it is null the dialog adds a user, so PasswordEnabled is true and
 * the save-and-exit button is visible. Once UserWindow assigns the user being edited, both flip.
 */
using Minolin.CreditManagement.ClientSocket;
using System.Collections.Generic;
using System.Windows;
using Solmevel;

namespace Minolin.CreditManagement.UI
{
    public class UserViewModel: DataEntity
    {
        /// <summary>
        /// The key string must stay identical in the getter and setter, or reads will not see what
        /// was written.
        /// </summary>
        public List<AccessTemplate> AccessTemplates
        {
            get
            {
                return GetValue<List<AccessTemplate>>("AccessTemplates");
            }
            set
            {
                SetValue<List<AccessTemplate>>("AccessTemplates", value);
            }
        }
        /// <summary>
        /// The key keeps the property's triple-s spelling, so renaming one without the other splits
        /// the stored value.
        /// </summary>
        public AccessTemplate SelectedAccesssTemplate
        {
            get
            {
                return GetValue<AccessTemplate>("SelectedAccesssTemplate");
            }
            set
            {
                SetValue<AccessTemplate>("SelectedAccesssTemplate", value);
            }
        }
        public string FirstName
        {
            get
            {
                return GetValue<string>("FirstName");
            }
            set
            {
                SetValue<string>("FirstName", value);
            }
        }
        public string LastName
        {
            get
            {
                return GetValue<string>("LastName");
            }
            set
            {
                SetValue<string>("LastName", value);
            }
        }
        public string UserName
        {
            get
            {
                return GetValue<string>("UserName");
            }
            set
            {
                SetValue<string>("UserName", value);
            }
        }

        /// <summary>
        /// Not stored through SetValue; UserWindow assigns it only when editing and reads its ID,
        /// Status and Password when saving.
        /// </summary>
        public User OrginalUser { get; set; }

        /// <summary>
        /// Password entry is allowed only when adding, since editing reuses the stored password.
        /// </summary>
        public bool PasswordEnabled
        {
            get
            {
                return (OrginalUser == null);
            }
        }
        /// <summary>
        /// Collapsed in edit mode, leaving edits to the path that passes no exit flag.
        /// </summary>
        public Visibility SaveExitButtonVisibility
        {
            get
            {
                return OrginalUser == null ? Visibility.Visible : Visibility.Collapsed;
            }
        }
	}
}
