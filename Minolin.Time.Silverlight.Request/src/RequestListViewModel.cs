/*
 * Holds the state a request list view binds to: the request and category collections and the
 * current selection of each. Every property reads and writes through the base class's GetValue and
 * SetValue under a string key matching the property name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Solmevel.Silverlight;
using Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.Time.Silverlight.Request
{
    public class RequestListViewModel : NotifyPropertyChangedBase
    {
        public RequestInfo SelectedRequestInfo
        {
            get { return GetValue<RequestInfo>("SelectedRequestInfo"); }
            set { SetValue("SelectedRequestInfo", value); }
        }

        public RequestCategory SelectedRequestCategory
        {
            get { return GetValue<RequestCategory>("SelectedRequestCategory"); }
            set { SetValue("SelectedRequestCategory", value); }
        }

        public ObservableCollection<RequestInfo> RequestInfoes
        {
            // Getter and setter must keep the same key string, since that key is the only link
            // between them.
            get { return GetValue<ObservableCollection<RequestInfo>>("RequestInfoes"); }
            set { SetValue("RequestInfoes", value); }
        }

        public List<RequestCategory> RequestCategories
        {
            get { return GetValue<List<RequestCategory>>("RequestCategories"); }
            set { SetValue("RequestCategories", value); }
        }
    }
}
