/*
 * Record for one tariff band running from Start to End.
 */
namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// Price and Coefficient are both nullable, and nothing here requires either to be set.
/// </summary>
public record TariffDetail(
    long ID,
    long TariffID,
    int Start,
    int End,
    int? Price,
    float? Coefficient,
    bool IsExtraPrice
);
