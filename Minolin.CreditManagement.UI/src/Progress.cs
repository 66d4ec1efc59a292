namespace Minolin.CreditManagement.UI
{
    /// <summary>
    /// State of a row's running work (SpecialSubItemEntity.IsInProgress).
    /// </summary>
    [System.Flags]
    public enum Progress
    {
        None = 0,
        IsInProgress = 1,
        IsCancelSupport = 2,
        IsProgressBarShow = 4
    }
}
