/*
 * Immutable record holding a traffic entry's time, plate, type and card number.
 */
using System;

namespace Minolin.ParkingManagement.Definition;

public record LastTrafficLog(DateTime DateTime, string CarPlate, byte Type, string CardNumber);
