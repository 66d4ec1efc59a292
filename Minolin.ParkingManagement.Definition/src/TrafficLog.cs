/*
 * Immutable record of one traffic entry, with nullable customer, payment, device and duration
 * fields.
 */
using System;

namespace Minolin.ParkingManagement.Definition;

/// <summary>
/// Record equality compares the Image array by reference, so two logs whose images hold equal bytes
/// in separate arrays are unequal.
/// </summary>
public record TrafficLog(long ID, DateTime DateTime, long? CustomerID, string CarPlate, byte Type,
    long? TariffID, int? TotalPrice, string CardNumber, bool? IsReturned, long? UserID, byte? PaymentType,
    long? DeviceID, long? PosID, byte[] Image, int? RemainingCredit, long ParkingID, TimeSpan? Duration);
