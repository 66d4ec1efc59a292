/*
 * Adds a bindable IsDetailView flag to the InOutControl data it inherits, raising a change
 * notification on every assignment so bound controls refresh.
 */
using Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.Time.Silverlight.Request
{
    public class InOutViewModel : InOutControl
    {
        bool prvIsDetailView;
        public bool IsDetailView
        {
            get
            {
                return prvIsDetailView;
            }
            set
            {
                prvIsDetailView = value;
                RaisePropertyChanged("IsDetailView");
            }
        }
    }
}
