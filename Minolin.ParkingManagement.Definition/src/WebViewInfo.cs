/*
 * Immutable record holding start and end DateTime values and an integer Price.
 */
using System;

namespace Minolin.ParkingManagement.Definition
{
    public record WebViewInfo(DateTime StartDateTime, DateTime EndDateTime, int Price);
}
