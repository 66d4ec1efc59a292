/*
 * Holds one traffic log entry as an immutable record whose nullable fields may be absent.
 */
namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// Being a record, two reports with equal fields compare as equal.
/// </summary>
public record TrafficLogReport(DateTime DateTime, string CarPlate, string? CardNumber, byte Type, int? TotalPrice, string? TariffName, bool? PaymentType, int? RemainingCredit, string? ParkingName);
