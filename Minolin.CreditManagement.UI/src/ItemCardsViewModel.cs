/*
 * View model for one item-card row in a SpecialRelaySettingsWindow, keeping card, relay, item and
 * naming values in the base class's keyed property store. A Remove command reaches the base
 * handler only after the user answers Yes in a box owned by that window. A new CardID looks up its
 * serial in CardsList and passes it, with the row's item and relay values, to the window's static
 * view model for checking. When that check flags the card, a warning appears and ResetCardId
 * clears the card shortly after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Solmevel;
using Solmevel.Presentation;
using System.Windows;
using Minolin.Presentation.Controls;
using Minolin.CreditManagement.ClientSocket;
using System.Windows.Controls;




namespace Minolin.CreditManagement.UI
{
    public class ItemCardsViewModel : PresentationEntity
    {
        /// <summary>
        /// Owner window for this row's message boxes; its Dispatcher is used once ResetCardId turns
        /// true, so it must be set by then.
        /// </summary>
        SpecialRelaySettingsWindow prvSpecialRelaySettingsWindow;

        #region Constructors
        /// <summary>
        /// cardsList is kept by reference as CardsList, the list that CardID lookups search. A
        /// non-null itemCard is copied into the properties by LoadObject and also kept as
        /// ItemCardsDataModel.
        /// </summary>
        public ItemCardsViewModel(ItemCardsDataModel itemCard, SpecialRelaySettingsWindow specialRelaySettingsWindow,List<Card> cardsList)
        {
            
            CardsList = new List<Card>();
            CardsList = cardsList;


            prvSpecialRelaySettingsWindow = specialRelaySettingsWindow;

            if (itemCard != null)
            {
                this.LoadObject(itemCard);
                ItemCardsDataModel = itemCard;
            }
            else
            {
                itemCard = new ItemCardsDataModel();
            }
        }
        #endregion
        public bool ResetCardId
        {
            get { return GetValue<bool>("ResetCardId"); }
            set { SetValue<bool>("ResetCardId", value); }
        }
        public string CardSerial
        {
            get { return GetValue<string>("CardSerial"); }
            set { SetValue<string>("CardSerial", value); }
        }
        public ItemCardsDataModel ItemCardsDataModel
        {
            get { return GetValue<ItemCardsDataModel>("ItemCardsDataModel"); }
            set { SetValue<ItemCardsDataModel>("ItemCardsDataModel", value); }
        }
        public List<Card> CardsList
        {
            get { return GetValue<List<Card>>("CardsList"); }
            set { SetValue<List<Card>>("CardsList", value); }
        }
        public int? CardID
        {
            get { return GetValue<int?>("CardID"); }
            set { SetValue<int?>("CardID", value); }
        }
        public int RelayID
        {
            get { return GetValue<int>("RelayID"); }
            set { SetValue<int>("RelayID", value); }
        }
        public byte RelayIndex
        {
            get { return GetValue<byte>("RelayIndex"); }
            set { SetValue<byte>("RelayIndex", value); }
        }
        public int ItemID
        {
            get { return GetValue<int>("ItemID"); }
            set { SetValue<int>("ItemID", value); }
        }
        public int ItemCardsId
        {
            get { return GetValue<int>("ItemCardsId"); }
            set { SetValue<int>("ItemCardsId", value); }
        }
        public bool IsPublic
        {
            get { return GetValue<bool>("IsPublic"); }
            set { SetValue<bool>("IsPublic", value); }
        }
        public string DeviceName
        {
            get { return GetValue<string>("DeviceName"); }
            set { SetValue<string>("DeviceName", value); }
        }
        public string Alias
        {
            get { return GetValue<string>("Alias"); }
            set { SetValue<string>("Alias", value); }
        }
        protected override void OnExecuteCommand(object parameters)
        {
            // Only Remove asks for confirmation; every other parameter goes straight to the base
            // handler. The answer is turned into text by concatenating an empty string, and only
            // the text Yes lets the removal through. A null parameter throws on ToString.
            if (parameters.ToString() == "Command:Remove")
            {
                if (ItemCardsId == 0)
                {
                    if ((ExMessageBoxWpf.Show("آیا مطمئن هستید؟",
                "اخطار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, prvSpecialRelaySettingsWindow) + ""
                == "Yes"))
                    {
                        base.OnExecuteCommand(parameters);
                    }
                }
                else
                {
                    if ((ExMessageBoxWpf.Show("آیا مطمئن هستید؟",
    "اخطار", MessageBoxFaButtons.YesNo, MessageBoxFaIcon.Question, prvSpecialRelaySettingsWindow) + ""
    == "Yes"))
                    {
                        base.OnExecuteCommand(parameters);
                    }
                }
            }
            else
            {
                base.OnExecuteCommand(parameters);
            }

        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
        {
            base.OnPropertyChanged(arg);

            if (arg.PropertyName == "CardID")
            {
                bool isNotNull;
                // A null CardID, including the one the reset below writes, skips the check, so
                // clearing the card starts no second check.
                if (CardID != null)
                {
                    // No check runs while the settings view model reports its page load as not
                    // completed.
                    if (!SpecialRelaySettingsWindow.
                        specialRelaySettingsViewModel.pageLoadNotCompleted)
                    {
                        // CardSerial becomes the SerialNumber of the first card whose ID equals
                        // CardID, or null when no card matches.
                        CardSerial = CardsList.FirstOrDefault(n=>n.ID == CardID)?.SerialNumber;
                        SpecialRelaySettingsWindow.specialRelaySettingsViewModel.
                            checkCardSerialNumber(CardSerial, (int)CardID,
                            ItemID, RelayID, RelayIndex, out isNotNull,CardsList);

                        // checkCardSerialNumber sets isNotNull; true means this card is rejected,
                        // so the user is warned and the choice is undone.
                        if (isNotNull)
                        {
                            ExMessageBoxWpf.Show("شماره سریال کارت نمی تواند تکراری باشد!", "اخطار",
                            MessageBoxFaButtons.OK, MessageBoxFaIcon.Question,
                            prvSpecialRelaySettingsWindow);

                            ResetCardId = true;
                        }
                    }
                }
            }

            if (arg.PropertyName == "ResetCardId")
            {
                if (ResetCardId)
                {
                    // A thread-pool thread waits 50 ms and then posts CardID = null to the
                    // window's dispatcher with BeginInvoke, so the clear runs after the current
                    // CardID change has been handled instead of inside it. Example: after a
                    // rejected card is picked, the warning shows, then about 50 ms later CardID
                    // becomes null and the null branch above does nothing.
                    System.Threading.ThreadPool.QueueUserWorkItem(
                    delegate
                    {
                        System.Threading.Thread.Sleep(50);
                        prvSpecialRelaySettingsWindow.Dispatcher.BeginInvoke((Action)delegate
                        {
                            CardID = null;
                        });
                    });
                }
            }
        }
    }
}
