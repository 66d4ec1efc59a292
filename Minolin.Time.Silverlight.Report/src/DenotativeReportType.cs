namespace Minolin.Time.Silverlight.Report
{
    /// <summary>
    /// ViewModel.SelectedDenotativeReportTypeID: type 2 covers the one day from FromDate (its end
    /// date is disabled).
    /// </summary>
    public enum DenotativeReportType
    {
        FromFirstOfDayToFirstOfDay = 2
    }
}
