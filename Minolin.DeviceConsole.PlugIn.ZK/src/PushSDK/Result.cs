/*
 * Outcome values that event handlers store in the args' Result property.
 */
namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public enum Result
    {
        Success, Faild, Unauthorized
    }
}
