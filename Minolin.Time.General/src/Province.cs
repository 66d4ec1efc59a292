/*
 * Plain record for a province, linked to a country by a byte CountryID.
 */
namespace Minolin.Time.General
{
    public class Province
    {
        public int ProvinceID { get; set; }
        public byte CountryID { get; set; }
        public string ProvinceName { get; set; }
    }
}
