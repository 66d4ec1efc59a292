namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// How a traffic log was paid.
/// </summary>
public enum PaymentType : byte
{
    Unknown,
    Pos,
    Credit
}

/// <summary>
/// The unit a tariff charges by (Tariff.TimingType).
/// </summary>
public enum TariffTimingType : byte
{
    HourlyTariff,
    DailyTariff,
    WeeklyTariff
}
