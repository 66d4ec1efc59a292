/*
 * Immutable record of a credit entry, where every field except ID is nullable.
 */
using System;

namespace Minolin.ParkingManagement.Definition;
public record Credit(
    long ID,
    long? CustomerID,
    int? Price,
    DateTime? DateTime,
    byte? PaymentTypeID);
