/*
 * Pairs raw identification bytes with the kind of identification they hold.
 */
namespace Minolin.DeviceConsole.UI.PlugIn
{
    public class IdentificationInfo
    {
        public IdentificationType IdentificationType;
        public byte[] IdentificationData;
    }
}
