/*
 * A reduced office record carrying only OfficeID and OfficeName, as in Office.
 */
namespace Minolin.Time.Organization
{
    public class OfficeInfo
    {
        public int OfficeID { get; set; }

        public string OfficeName { get; set; }
    }
}
