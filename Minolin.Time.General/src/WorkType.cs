/*
 * Plain record for a work type with a byte ID, a name and a colour string.
 */
namespace Minolin.Time.General
{
    public class WorkType
    {
        public byte WorkTypeID { get; set; }
        public string WorkTypeName { get; set; }
        public string Color { get; set; }
    }
}
