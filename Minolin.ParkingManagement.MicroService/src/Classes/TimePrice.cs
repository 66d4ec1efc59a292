/*
 * Associates an integer start and end range with an optional price.
 */
namespace Minolin.ParkingManagement.MicroService.Classes
{
    public class TimePrice
    {
        public int Start { get; set; }
        public int End { get; set; }
        public float? Price { get; set; }
    }



}
