/*
 * Plain data record for a city, linked to its province through ProvinceID.
 */
using Minolin.Time.WebResource;

namespace Minolin.Time.General
{
    public class City
    {
        public int CityID { get; set; }
        public int ProvinceID { get; set; }
        public string CityName { get; set; }
    }
}
