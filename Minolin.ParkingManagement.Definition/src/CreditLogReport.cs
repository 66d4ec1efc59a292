/*
 * Immutable record for one credit log row; price and remaining credit may be null.
 */
using System;

namespace Minolin.ParkingManagement.Definition;

public record CreditLogReport(DateTime DateTime, int? Price, string FirstName, string LastName, int? RemainingCredit);
