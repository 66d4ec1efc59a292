/*
 * Holds the new credit expiry date picked in CardGroupValidityExtentionDateWindow; null means no
 * date has been chosen yet, which that window's OK button refuses.
 */
using Solmevel;
using Solmevel.Localization;
using Solmevel.Presentation;
using Solmevel.Presentation.Commands;
using System;

namespace Minolin.CreditManagement.UI
{
    public class CardGroupValidityExtentionDateViewModel : DataEntity
    {
        public DateTime? NewCreditExpireDate
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
    }
}
