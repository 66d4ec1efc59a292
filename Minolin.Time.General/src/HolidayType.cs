/*
 * Plain record for a holiday type with its name, systemic flag, colour string and description.
 */
namespace Minolin.Time.General
{
    public class HolidayType
    {
        public byte HolidayTypeID { get; set; }
        public string HolidayTypeName { get; set; }
        public bool IsSystemic { get; set; }
        public string Color { get; set; }
        public string Description { get; set; }
    }
}
