/*
 * Named values for the integer codes read through the SDK's GetLastError. The server classes check
 * failed reads against Sucesss and NoDataAvailable.
 */
namespace Minolin.DeviceConsole.PlugIn.VF600Server
{
    enum ErrorCode
    {
        IncorrectParameter = 4,
        BufferError = 101,
        Failed = -100,
        IncorrectLength = -10,
        UnableToConnect = -7,
        IncorrectPassword = -6,
        AlreadyExists = -5,
        NotEnoughSpace = -4,
        SizeError = -3,
        FileError = -2,
        SdkError = -1,
        NoDataAvailable = 0,
        Sucesss = 1
    }
}
