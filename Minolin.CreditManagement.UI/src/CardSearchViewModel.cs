/*
 * Holds the state of a card search screen: filter switches and values for serial number, group and
 * status, the found cards with the current and multiple selections, a progress value, and the new
 * expiry date and credit amount to apply to cards. Every property reads and writes through the
 * inherited GetValue and SetValue instead of a field of its own, so the base class holds all of
 * this state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Minolin.CreditManagement.UI
{
    public class CardSearchViewModel : Solmevel.DataEntity
    {
        /// <summary>
        /// Starts with the status filter switched on and set to true, with no group chosen and with
        /// empty card collections, so code that fills Cards or SelectedCards can add to them
        /// without checking for null first.
        /// </summary>
        public CardSearchViewModel()
        {
            StatusCheckBox = true;
            SelectedGroup = null;
            // Starts at -1, not at the int default of 0.
            CardSerialNumberComboBox = -1;
            Status = true;
            // SelectedCards is a plain List, while Cards is an ObservableCollection.
            SelectedCards = new List<CardsViewModel>();
            Cards = new ObservableCollection<CardsViewModel>();
        }

        public ObservableCollection<CardsViewModel> Cards
        {
            get => GetValue<ObservableCollection<CardsViewModel>>();
            set => SetValue(value);
        }
        public List<CardsViewModel> SelectedCards
        {
            get => GetValue<List<CardsViewModel>>();
            set => SetValue(value);
        }

        public CardsViewModel SelectedCard
        {
            get => GetValue<CardsViewModel>();
            set => SetValue(value);
        }

        public bool CardSerialNumberCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public int CardSerialNumberComboBox
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string CardSerialNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }


        public bool GroupCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
        public List<ClientSocket.Group> Groups
        {
            get => GetValue<List<ClientSocket.Group>>();
            set => SetValue(value);
        }

        public ClientSocket.Group SelectedGroup
        {
            get => GetValue<ClientSocket.Group>();
            set => SetValue(value);
        }

        public bool StatusCheckBox
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }


        public bool Status
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public double ProgressBarValue
        {
            get => GetValue<double>();
            set => SetValue(value);
        }


        /// <summary>
        /// Nullable, so that no new expiry date can be told apart from a real date; a plain
        /// DateTime would always hold some value.
        /// </summary>
        public DateTime? NewValidityExpireDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Null means no new credit amount has been entered, which is different from an amount of
        /// zero.
        /// </summary>
        public long? NewCreditAmount
        {
            get => GetValue<long?>();
            set => SetValue(value);
        }
    }
}
