/*
 * Pairs a TitleID with an integer UsedCount for that title.
 */
namespace Minolin.Time.Organization
{
    public class TitleUsedCount
    {
        public int TitleID { get; set; }
        public int UsedCount { get; set; }
    }
}
