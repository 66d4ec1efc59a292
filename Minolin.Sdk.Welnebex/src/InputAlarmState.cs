namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// Zero disables the input alarm; nonzero values pick which output reports it.
    /// </summary>
    public enum InputAlarmState
    {
        /// <summary>
        /// غیر فعال
        /// </summary>
        Disable = 0,
        /// <summary>
        /// اعلام خروجی  یک
        /// </summary>
        AlarmOneOutput = 1,
        /// <summary>
        /// اعلام خروجی دو
        /// </summary>
        AlarmTwoOutput = 2
    }
}
