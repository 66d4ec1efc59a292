/*
 * Pairs a numeric ID with a description; readers return a list of these from GetSupportedTypes.
 */
namespace Minolin.CreditManagement.Service.PlugIn
{
    public class SupportedType
    {
        public int ID
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

    }
}
