/*
 * Immutable reservation record holding tariff, place, start and end times, customer and price,
 * compared by value.
 */
using System;

namespace Minolin.ParkingManagement.Definition;
public record Reserve(
long ID, 
long TariffID, 
byte PaymentTypeID, 
String PlaceNumber, 
DateTime Start, 
DateTime End, 
long CustomerID, 
int Price);
