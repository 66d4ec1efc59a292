/*
 * Holds one option's UserID, PersonelCode, FullName and InCycle flag, and IsAutoRefer and UserID
 * may be left null.
 */
namespace Minolin.Time.Organization
{
    public class DelegateOption
    {
        public bool? IsAutoRefer { get; set; }

        public bool InCycle { get; set; }

        public string PersonelCode { get; set; }

        public string FullName { get; set; }

        public int? UserID { get; set; }
    }
}
