using System.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI;

/// <summary>
/// Minolin.Core's DataEntity in the form this client's view models use it: every change raises
/// PropertyChanged and then the OnPropertyChanged(PropertyChangedEventArgs) hook, which a view
/// model overrides to react; OnNotifyPropertyChanged raises PropertyChanged alone.
/// </summary>
public abstract class DataEntity : global::Minolin.Core.DataEntity
{
    protected override void OnPropertyChanged(string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void OnPropertyChanged(PropertyChangedEventArgs arg)
    {
    }

    protected void OnNotifyPropertyChanged(string propertyName) => base.OnPropertyChanged(propertyName);
}
