/*
 * Plain data record for a country, holding its numeric ID and display name.
 */
using Minolin.Time.WebResource;

namespace Minolin.Time.General
{
    public class Country
    {
        public int CountryID { get; set; }
        public string CountryName { get; set; }
       
    }
}
