/*
 * Backs the special relay dialog by building one RelayDetailsViewModel row per relay for the
 * window to edit. On Save, each row is copied into its data model and the models are collected in
 * EditedRelayDetailsList. Save and Cancel end the dialog by setting the window's DialogResult.
 * SpecialRelayWindow.ShowDialog then reads EditedRelayDetailsList when the result is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solmevel;
using Solmevel.Presentation;
using System.Windows;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;
using Microsoft.Win32;
using System.Windows.Controls;
using System.ComponentModel.Design;
using System.Windows.Media.Animation;





namespace Minolin.CreditManagement.UI
{
    public class SpecialRelayViewModel: PresentationEntity
    {
        #region Private Member
        SpecialRelayWindow prvRelayWindow;
        /// <summary>
        /// Holds the caller's own list object when one was used to build the rows, so Save changes
        /// that list in place.
        /// </summary>
        public List<RelayDetailsDataModel> EditedRelayDetailsList;
        #endregion
        #region Constructors
        /// <summary>
        /// Rows come from the first non-empty source: the edited list, then the original list (only
        /// for a non-zero relayId), and otherwise relayCount blank rows.
        /// </summary>
        public SpecialRelayViewModel(int relayId, int relayCount, SpecialRelayWindow relayWindow,
            List<RelayDetailsDataModel> originalRelayDetailsList, List<RelayDetailsDataModel> editedRelayDetailsList)
        {
            RelayId = relayId;
            RelayCount = relayCount;
            prvRelayWindow = relayWindow;
            RelayDetailsList = new ObservableCollection<RelayDetailsViewModel>();

            if (relayId == 0)
            {
                EditedRelayDetailsList = editedRelayDetailsList;
                if (editedRelayDetailsList != null && editedRelayDetailsList.Count() > 0)
                {
                    RelayDetailsList.AddRange(editedRelayDetailsList.Select(n => new RelayDetailsViewModel(n)));

                }
                else
                {
                    EditedRelayDetailsList = new List<RelayDetailsDataModel>();

                    // Blank rows get RelayIndex 0 to relayCount - 1. For example, relayCount 3
                    // gives indexes 0, 1 and 2, and in the default unchecked context the byte cast
                    // turns 256 into 0.
                    for (int i = 0; i < relayCount; i++)
                    {
                        RelayDetailsDataModel item = new RelayDetailsDataModel();
                        item.RelayIndex = (byte)i;

                        RelayDetailsList.Add(new RelayDetailsViewModel(item));

                    }
                }
            }
            else
            {
                RelayDetailsList = new ObservableCollection<RelayDetailsViewModel>();
                if (editedRelayDetailsList != null && editedRelayDetailsList.Count() > 0)
                {
                    EditedRelayDetailsList = editedRelayDetailsList;
                    RelayDetailsList.AddRange(editedRelayDetailsList.Select(n => new RelayDetailsViewModel(n)));
                }

                else if (originalRelayDetailsList != null && originalRelayDetailsList.Count() > 0)
                {
                    EditedRelayDetailsList = originalRelayDetailsList;
                    RelayDetailsList.AddRange(originalRelayDetailsList.Select(n => new RelayDetailsViewModel(n)));

                }

                else
                {
                    // On this path EditedRelayDetailsList stays null until Save creates it.
                    for (int i = 0; i < RelayCount; i++)
                    {
                        RelayDetailsDataModel item = new RelayDetailsDataModel();
                        item.RelayIndex = (byte)i;

                        RelayDetailsList.Add(new RelayDetailsViewModel(item));

                    }
                }
            }
        }
        #endregion
        #region Private Function
        private void Save()
        {
            if (EditedRelayDetailsList == null)
            {
                EditedRelayDetailsList = new List<RelayDetailsDataModel>();
            }

            // Clearing first keeps models from being added twice when the list already held them,
            // as the caller's list reused above does.
            EditedRelayDetailsList.Clear();

            foreach (var item in RelayDetailsList)
            {
                // SaveToObject writes the row's edited values back into its model before the model
                // is collected.
                item.SaveToObject(item.RelayDetailsDataModel);
                EditedRelayDetailsList.Add(item.RelayDetailsDataModel);
            }

            prvRelayWindow.DialogResult = true;
        }
        private void Cancel()
        {
            prvRelayWindow.DialogResult = false;
        }

        #endregion
        #region Properties
        /// <summary>
        /// The row currently selected in the window. The window's TextBox_LostFocus clears this
        /// row's Alias when a row with a different RelayIndex already uses the same non-empty
        /// Alias.
        /// </summary>
        public RelayDetailsViewModel SelectedRelayDetail
        {
            get { return GetValue<RelayDetailsViewModel>("SelectedRelayDetail"); }
            set { SetValue<RelayDetailsViewModel>("SelectedRelayDetail", value); }
        }
        public ObservableCollection<RelayDetailsViewModel> RelayDetailsList
        {
            get { return GetValue<ObservableCollection<RelayDetailsViewModel>>("RelayDetailsList"); }
            set { SetValue<ObservableCollection<RelayDetailsViewModel>>("RelayDetailsList", value); }
        }

        public int RelayId
        {
            get { return GetValue<int>("RelayId"); }
            set { SetValue<int>("RelayId", value); }
        }

        public int RelayIndex
        {
            get { return GetValue<int>("RelayIndex"); }
            set { SetValue<int>("RelayIndex", value); }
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

        /// <summary>
        /// Number of blank rows to create when no list supplies them.
        /// </summary>
        public int RelayCount
        {
            get { return GetValue<int>("RelayCount"); }
            set { SetValue<int>("RelayCount", value); }
        }
        #endregion
    }
}
