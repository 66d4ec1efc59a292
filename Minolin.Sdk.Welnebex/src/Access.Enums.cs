using System.Runtime.CompilerServices;


namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// اقدام اتی پس بک دستگاه
    /// </summary>
    public enum AntiPassBackState
    {
        /// <summary>
        /// Values follow declaration order: Disable 0, Inside 1, Outside 2. Inserting or reordering
        /// members changes these values.
        /// </summary>
        Disable,
        Inside,
        Outside
    }
    /// <summary>
    /// حالت سنسور درب
    /// </summary>
    /// <remarks></remarks>
    public enum DoorSensorState:byte
    {
        /// <summary>
        /// عدم استفاده
        /// </summary>
        Disable=0,
        /// <summary>
        /// بسته بودن درب در زمان عدم بسته بودن آن 
        /// </summary>
        NormalClosed=1,
        /// <summary>
        /// باز بودن درب در زمان عدم باز بودن آن 
        /// </summary>
        /// <remarks></remarks>
        NormalOpen=2
    }
}
