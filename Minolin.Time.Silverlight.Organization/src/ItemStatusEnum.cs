namespace Minolin.Time.Silverlight.Organization
{
    /// <summary>
    /// PositionTree.StatusID as PositionTree sets it: 1 a new node, 3 a removed one, 4 a changed one
    /// (0 unchanged).
    /// </summary>
    public enum ItemStatusEnum : byte
    {
        Inserted = 1,
        Deleted = 3,
        Modified = 4
    }
}
