/*
 * Holds a pair of DateTime values marking a start and an end.
 */
namespace Minolin.ParkingManagement.MicroService.Classes;
    public class Day
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
