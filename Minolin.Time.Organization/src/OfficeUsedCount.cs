/*
 * Pairs an OfficeID with an integer UsedCount for that office.
 */
namespace Minolin.Time.Organization
{
    public class OfficeUsedCount
    {
        public int OfficeID { get; set; }
        public int UsedCount { get; set; }
    }
}
