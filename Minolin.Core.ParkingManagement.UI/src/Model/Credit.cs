/*
 * One customer credit top-up as the credits tab lists it; each field becomes a property that
 * raises PropertyChanged when set.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class Credit : ObservableObject
{
    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long? _CustomerID;

    [ObservableProperty]
    private int? _Price;

    [ObservableProperty]
    private System.DateTime? _DateTime;

    [ObservableProperty]
    private byte? _PaymentTypeID;
}
