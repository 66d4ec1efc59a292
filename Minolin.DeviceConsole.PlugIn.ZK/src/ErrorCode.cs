/*
 * Result codes: negative values are failures, zero means no data available, and positive values
 * cover success, a bad parameter or a buffer error.
 */
namespace Minolin.DeviceConsole.PlugIn.ZK
{
    enum ErrorCode
    {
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
        Sucesss = 1,
        IncorrectParameter = 4,

        BufferError = 101
    }
}
