namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Duress handling; zero turns it off, others combine door opening and alarm.
    /// </summary>
    public enum ThreatState
    {
        /// <summary>
        /// غیر فعال
        /// </summary>
        Disable = 0,
        /// <summary>
        /// اعلام و باز کردن
        /// </summary>
        OpenDoorAndAlarm = 1,
        /// <summary>
        /// فقط اعلام
        /// </summary>
        JustAlarm = 2,
        /// <summary>
        /// فقط باز کردن
        /// </summary>
        JustOpenDoor = 3
    }
}
