/*
 * Two plain records: an employment type with its name and systemic flag, and a usage count keyed
 * by the same byte type ID.
 */
namespace Minolin.Time.General
{
    public class EmploymentType
    {
        public byte EmploymentTypeID { get; set; }
        public string EmploymentTypeName { get; set; }
        public bool IsSystemic { get; set; }
    }
    public class EmploymentTypeUsedCount
    {
        
        public byte EmploymentTypeID { get; set; }
        public int UsedCount { get; set; }
    }
}
