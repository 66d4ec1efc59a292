using System;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Flags set over uint; both members are marked reserved and unused.
    /// </summary>
    [Flags]
    enum InitializeFlags: uint
    {
        /// <summary>
        /// Reserved delete no use
        /// </summary>
        None=0,
        /// <summary>
        /// Reserved delete no use
        /// </summary>
        Initialize =1,
    }
}
