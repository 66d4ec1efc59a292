/*
 * Row model for one incomplete traffic record, with EntranceDate kept as a Shamsi-calendar text
 * copy of EntranceDateTime for display.
 */
using System;
using Solmevel.Localization;


namespace Minolin.CreditManagement.UI
{
    public class IncompleteTrafficViewModel: Solmevel.Presentation.PresentationEntity
    {
        #region Methodes

        #region Overrides
        /// <summary>
        /// After the base notification runs, a change to EntranceDateTime recomputes EntranceDate
        /// from its date part in yyyy/MM/dd form, so the time of day does not appear in that
        /// string. Changes to any other property leave it alone.
        /// </summary>
        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs arg)
        {
                base.OnPropertyChanged(arg);

            if (arg.PropertyName == nameof(IncompleteTrafficViewModel.EntranceDateTime))
            {
                this.EntranceDate = ShamsiDate.FromGregorian(this.EntranceDateTime.Date).ToString("yyyy/MM/dd");
            }

        }

        #endregion
        #endregion

        #region Props
        public string CardSerialNumber { get => this.GetValue<string>(); set => this.SetValue(value); }
        
        public DateTime EntranceDateTime { get => this.GetValue<DateTime>(); set => this.SetValue(value); }

        public string EntranceDate { get => this.GetValue<string>(); set => this.SetValue(value); }

        public int RelayId { get => this.GetValue<int>(); set => this.SetValue(value); }

        /// <summary>
        /// RelayId and RelayIndex are passed back unchanged to RegisterExitTransactionAsync.
        /// </summary>
        public byte RelayIndex { get => this.GetValue<byte>(); set => this.SetValue(value); }

        public string ItemName { get => this.GetValue<string>(); set => this.SetValue(value); }

        public string CustomerFullName { get => this.GetValue<string>(); set => this.SetValue(value); }
        #endregion
    }
}
