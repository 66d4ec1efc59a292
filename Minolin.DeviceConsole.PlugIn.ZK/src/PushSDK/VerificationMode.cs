/*
 * How a punch was verified, as sparse numeric codes.
 */
namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public enum VerificationMode
    {
        Password = 0,

        Fingerprint = 1,
        Card = 4,

        Face = 15,
        Others = 16
    }
}
