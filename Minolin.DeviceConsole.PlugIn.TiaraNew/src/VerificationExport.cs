/*
 * Bit flags for verification kinds; Card with Finger gives 0x6.
 */
namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    [System.Flags]
    enum VerificationExport : int
    {
        Password = 0x1,
        Card = 0x2,
        Finger = 0x4,
        Face = 0x8
    }
}
