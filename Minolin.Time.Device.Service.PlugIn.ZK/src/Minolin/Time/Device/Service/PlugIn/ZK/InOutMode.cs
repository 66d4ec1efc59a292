namespace Minolin.Time.Device.Service.PlugIn.ZK
{
    /// <summary>
    /// Attendance state codes sent by the terminal in AttState; the numeric values must match the
    /// device's, and 99 means no state.
    /// </summary>
    public enum InOutMode
    {
        CheckIn = 0,
        CheckOut = 1,
        BreakOut = 2,
        BreakIn = 3,
        /// <summary>
        /// Over-time in
        /// </summary>
        OtIn = 4,
        /// <summary>
        /// Over-time out
        /// </summary>
        OtOut = 5,
        /// <summary>
        /// No Status
        /// </summary>
        Normal = 99
    }
}
