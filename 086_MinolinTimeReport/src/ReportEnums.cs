namespace Minolin.Time.Report
{
    /// <summary>
    /// How a report condition compares a column with its value (the client's ReportServiceReference
    /// copy has the same values).
    /// </summary>
    public enum ConditionType : int
    {
        Less = 0,
        LessOrEqual = 1,
        More = 2,
        MoreOrEqual = 3,
        Equal = 4,
        Inequal = 5,
    }
}
