/*
 * View model for one relay row in the special relay dialog. It takes its values from a
 * RelayDetailsDataModel through the base LoadObject and adds the selection and progress flags of
 * SpecialSubItemEntity. SpecialRelayViewModel builds one row per data model and later writes each
 * row back into its model.
 */
using System.ComponentModel;
using Solmevel;
using Solmevel.Presentation;
using System.Windows;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;
using System.Windows.Controls;




namespace Minolin.CreditManagement.UI
{
    public class RelayDetailsViewModel: SpecialSubItemEntity
    {
        #region Constructors
        /// <summary>
        /// Only a non-null relay is loaded into the properties and kept as RelayDetailsDataModel.
        /// </summary>
        public RelayDetailsViewModel(RelayDetailsDataModel relay)
        {
            if (relay != null)
            {
                this.LoadObject(relay);
                RelayDetailsDataModel = relay;
            }
            else
            {
                relay = new RelayDetailsDataModel();
            }
        }
        #endregion
        /// <summary>
        /// SpecialRelayViewModel.Save passes this model to SaveToObject and adds it to the edited
        /// list, so it is the object the dialog hands back.
        /// </summary>
        public RelayDetailsDataModel RelayDetailsDataModel
        {
            get { return GetValue<RelayDetailsDataModel>("RelayDetailsDataModel"); }
            set { SetValue<RelayDetailsDataModel>("RelayDetailsDataModel", value); }
        }
        public int? RelayId
        {
            get { return GetValue<int?>("RelayId"); }
            set { SetValue<int?>("RelayId", value); }
        }
        public byte? RelayIndex
        {
            get { return GetValue<byte?>("RelayIndex"); }
            set { SetValue<byte?>("RelayIndex", value); }
        }

        public string Alias
        {
            get { return GetValue<string>("Alias"); }
            set { SetValue<string>("Alias", value); }
        }
        public string DeviceName
        {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue<string>("DeviceName", value); }
        }
        public bool RelayChecked
        {
            get { return GetValue<bool>("RelayChecked"); }
            set { SetValue<bool>("RelayChecked", value); }
        }

        public bool DisableRelayEdit
        {
            get { return GetValue<bool>("DisableRelayEdit"); }
            set { SetValue<bool>("DisableRelayEdit", value); }
        }

        public string DisplayName
        {
            get { return GetValue<string>("DisplayName"); }
            set { SetValue<string>("DisplayName", value); }
        }
    }
}
