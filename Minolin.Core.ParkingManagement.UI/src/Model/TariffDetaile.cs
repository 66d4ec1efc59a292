/*
 * One row of a tariff: a Start-to-End range with an optional price and coefficient and an
 * extra-price flag, tied to its tariff by TariffID.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Minolin.Core.ParkingManagement.UI.Model;

public partial class TariffDetaile : ObservableObject
{
    public TariffDetaile() { }

    /// <summary>
    /// Copies each field from the definition type, so the row can be edited and bound with change
    /// notification.
    /// </summary>
    public TariffDetaile(Minolin.ParkingManagement.Definition.TariffDetail detail)
    {
        ID = detail.ID;
        TariffID = detail.TariffID;
        Start = detail.Start;
        End = detail.End;
        Price = detail.Price;
        Coefficient = detail.Coefficient;
        IsExtraPrice = detail.IsExtraPrice;
    }

    [ObservableProperty]
    private long _ID;

    [ObservableProperty]
    private long _TariffID;

    [ObservableProperty]
    private int _Start;

    [ObservableProperty]
    private int _End;

    [ObservableProperty]
    private int? _Price;

    [ObservableProperty]
    private float? _Coefficient;

    [ObservableProperty]
    private bool _IsExtraPrice;
}
