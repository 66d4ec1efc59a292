/*
 * Names IPv4 address classes A to E, valued 0 to 4 by default.
 */
namespace Solmevel.Silverlight
{
    public enum IpV4Class
    {
        A,
        B,
        C,
        D,
        E
    }
}
