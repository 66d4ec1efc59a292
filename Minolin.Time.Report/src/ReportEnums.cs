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
        // The kinds the report dialogs send (the client's copy numbers them the same) and the one
        // 102's export handler sets.
        GreaterThanOrEqual = 6,
        Input = 7,
        Integer_Nullable = 8,
        LessThan = 9,
        Relational = 10,
        SqlFunction = 11,
        String = 12,
        using_equal_comparer_final = 13,
        using_greater_comparer_final = 14,
        using_less_comparer_final = 15,
        Date = 16,
        // The presence report's time conditions (100's PresenceList).
        Time = 17,
    }
}
