using System;
using System.ComponentModel;

namespace Solmevel.Silverlight
{
    /// <summary>
    /// An object that reports its own and its children's changes to the object holding it, which
    /// sets the name it is held under and its index in a collection.
    /// </summary>
    public interface INotification
    {
        event PropertyChangedEventHandler PropertyChanged;
        event SubPropertyChangedEventHandler SubPropertyChanged;
        String ParentName { get; set; }
        Int32 Index { get; set; }
    }
}
