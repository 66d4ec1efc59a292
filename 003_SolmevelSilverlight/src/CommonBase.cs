using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// Base of the service proxies' data classes: their setters raise PropertyChanged through
    /// RaisePropertyChanged, and a class names the properties its validation covers.
    /// </summary>
    [DataContract]
    public class CommonBase : NotifyChangedBase
    {
        protected void RaisePropertyChanged(String propertyName)
        {
            OnNotifyPropertyChanged(propertyName);
        }

        public virtual ObservableCollection<String> ValidationPropertyNames
        {
            get { return new ObservableCollection<String>(); }
        }
    }
}
