/*
 * Bindable state for the incomplete-traffic screen, each property stored through the base class's
 * GetValue and SetValue: the rows shown, the date filter inputs that Search checks, and the
 * selected row whose exit RegisterExitTransaction records.
 */
using Solmevel.Presentation;
using Minolin.CreditManagement.ClientSocket;
using System;

namespace Minolin.CreditManagement.UI
{
    public partial class DisplayIncompleteTrafficViewModel
    {
        public Solmevel.Presentation.ObservableCollection<IncompleteTrafficViewModel> IncompleteTrafficList { get => this.GetValue<Solmevel.Presentation.ObservableCollection<IncompleteTrafficViewModel>>(); set => this.SetValue(value); }

        public bool DateSearchCheckBox { get => this.GetValue<bool>(); set => this.SetValue(value); }

        /// <summary>
        /// Null means no date chosen; Search refuses a checked filter that has no from date.
        /// </summary>
        public DateTime? FromDate { get => this.GetValue<DateTime?>(); set => this.SetValue(value); }
        
        public DateTime? ToDate { get => this.GetValue<DateTime?>(); set => this.SetValue(value); }

        public IncompleteTrafficViewModel SelectedIncompleteTrafficViewModel { get => this.GetValue<IncompleteTrafficViewModel>(); set => this.SetValue(value); }

    }
}
