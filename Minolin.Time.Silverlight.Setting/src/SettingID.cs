namespace Minolin.Time.Silverlight.Setting
{
    /// <summary>
    /// The SettingWindow tab a caller opens, by the index its constructor selects.
    /// </summary>
    public enum SettingID : byte
    {
        /// <summary>
        /// The holiday types tab: the day types a calendar marks.
        /// </summary>
        WorkGroupCalendarSetting = 6
    }
}
