/*
 * Immutable record for one financial log row, holding price as text and type as a raw byte.
 */
using System;

namespace Minolin.ParkingManagement.Definition;

public record FinancialLogReport(DateTime DateTime, byte Type, string CarPlate, string Price, string FirstName, string LastName, string ParkingName);
