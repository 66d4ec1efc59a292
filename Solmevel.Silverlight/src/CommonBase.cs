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
        // The screens subscribe on the data classes themselves (item.PropertyChanged += ...).
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { ((System.ComponentModel.INotifyPropertyChanged)this).PropertyChanged += value; }
            remove { ((System.ComponentModel.INotifyPropertyChanged)this).PropertyChanged -= value; }
        }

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
