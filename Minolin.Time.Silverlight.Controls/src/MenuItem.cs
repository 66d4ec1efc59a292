namespace Minolin.Time.Silverlight.Controls
{
    /// <summary>
    /// نحوه برخورد با برجستگی ها
    /// </summary>
    public enum LimitType : int
    {
        /// <summary>
        /// کامل
        /// </summary>
        Full = 0,

        /// <summary>
        /// راست
        /// </summary>
        Right = 1,

        /// <summary>
        /// چپ
        /// </summary>
        Left = 2,

        /// <summary>
        /// بدون محدودیت
        /// </summary>
        NoLimit = 3
    }

    /// <summary>
    /// روش نمایش متن محور افقی
    /// </summary>
    public enum LabelType : int
    {
        /// <summary>
        /// نام روز هفته
        /// </summary>
        WeekName = 0,

        /// <summary>
        /// عدد
        /// </summary>
        Numerical = 1,

        /// <summary>
        /// تاریخ 
        /// </summary>
        Date = 2,

        /// <summary>
        /// The date rows of a dated timeline (the temporary shift window's name).
        /// </summary>
        Time_Date = Date,

        /// <summary>
        /// The day names of a weekly shift (the shift window's name: seven rows, one a week day).
        /// </summary>
        Day = WeekName,

        /// <summary>
        /// The numbered days of a periodical shift (the shift window's name).
        /// </summary>
        Week = Numerical
    }

    /// <summary>
    /// رویداد کلیک روی آیتم منو
    /// </summary>
    public delegate void MenuItemClickEventHandler(object sender, MenuItemClickEventArgs e);
}
