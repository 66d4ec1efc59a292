/*
 * Plain record for a position, with a nullable ParentID and a byte Level.
 */
namespace Minolin.Time.General
{
    public class Position
    {
        public int PositionID { get; set; }
        public int? ParentID { get; set; }
        public string PositionName { get; set; }
        public byte Level { get; set; }
    }
}
