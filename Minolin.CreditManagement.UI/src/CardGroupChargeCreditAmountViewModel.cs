/*
 * Holds the charge amount typed into CardGroupChargeCreditAmountWindow; null means no amount yet,
 * which that window's OK button rejects.
 */
using Solmevel;
using Solmevel.Localization;
using Solmevel.Presentation;
using Solmevel.Presentation.Commands;

namespace Minolin.CreditManagement.UI
{
    public class CardGroupChargeCreditAmountViewModel : DataEntity
    {
        public long? Amount
        {
            get { return GetValue<long?>(); }
            set { SetValue(value); }
        }
    }
}
