/*
 * Combinable search-scope flags; the user search control tests only the JustDelegate bit.
 */
using System;

namespace Minolin.Time.Silverlight.Controls
{
    [Flags]
    public enum SearchMode
    {
        Nothing = 0x0,
        UnderControl = 0x01,
        UnderPosition = 0x02,
        JustDelegate = 0x04,
    }
}
