/*
 * Defines a two-valued choice between sequential and custom extraction.
 */
using System.Web;
using System.Security.Cryptography;

namespace Minolin.Time.Web.Web_Services
{
    public enum ExtractType
    {
        Sequential,
        Custom,
    }
}
