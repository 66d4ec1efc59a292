/*
 * Plain record pairing a LawID with a default value held as a string.
 */
namespace Minolin.Time.General
{
    public class LawValue
    {
        public int LawID { get; set; }
        public string DefaultValue { get; set; }
    }
  
}
