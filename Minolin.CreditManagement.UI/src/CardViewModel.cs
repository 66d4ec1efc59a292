/*
 * Holds the bindable state of the card-registration window: the group list and chosen group, the
 * credit amount, the running flag with its button label, the read serial numbers and the reading
 * message's visibility. Values go through DataEntity's GetValue and SetValue. Setting End or
 * CardRegistered also rewrites the matching button text, so the labels follow the flags.
 * CardExtraViewModel is one row of the serial list.
 */
using Solmevel;
using Minolin.CreditManagement.ClientSocket;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Minolin.CreditManagement.UI
{
    public class CardViewModel : DataEntity
    {
        /// <summary>
        /// Assigning End and CardRegistered here also fills StartEndText and ExitCancelText, so
        /// both buttons have text before any action.
        /// </summary>
        public CardViewModel()
        {
            MessageVisibility = Visibility.Collapsed;
            End = true;
            CardRegistered = false;
            SerialNumbers = new ObservableCollection<CardExtraViewModel>();
        }
        public List<Group> Groups
        {
            get { return GetValue<List<Group>>(); }
            set { SetValue(value); }
        }
        public Group SelectedGroup
        {
            get { return GetValue<Group>(); }
            set
            {
                SetValue(value);
            }
        }
        /// <summary>
        /// Nullable so the field may be left empty; the window sends a credit of 0 when it is null.
        /// </summary>
        public long? Amount
        {
            get { return GetValue<long?>(); }
            set
            {
                SetValue(value);
            }
        }

        public bool End
        {
            get { return GetValue<bool>(); }
            set
            {
                // True means reading is stopped, so the button offers the start text; false shows
                // the stop text.
                if(value)
                {
                    StartEndText = "شروع";
                }
                else
                {
                    StartEndText = "پایان";
                }
                SetValue(value);
            }
        }
        public string StartEndText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public ObservableCollection<CardExtraViewModel> SerialNumbers
        {
            get { return GetValue<ObservableCollection<CardExtraViewModel>>(); }
            set { SetValue(value); }
        }
        public bool CardRegistered
        {
            get { return GetValue<bool>(); }
            set
            {
                if (value)
                {
                    ExitCancelText = "خروج";
                }
                else
                {
                    ExitCancelText = "انصراف";
                }
                SetValue(value);
            }
        }
        public string ExitCancelText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public Visibility MessageVisibility
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }
    }
    public class CardExtraViewModel:DataEntity
    {
        public string SerialNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public string Description
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Set once the server answered an add request for this row; such rows are skipped on the
        /// next OK.
        /// </summary>
        public bool Done
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
    }
}
