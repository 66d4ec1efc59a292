/*
 * Bits for kinds of data to transfer; they combine, e.g. AttLog|AttPhoto is 5.
 */
namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{
    public enum TableFlag
    {
        None = 0,
        AttLog = 1,
        OpLog = 2,
        AttPhoto = 4,
        EnrollFP = 8,
        EnrollUser = 16,
        FPImag = 32,
        ChgUser = 64,
        ChgFP = 128,
    }
}
