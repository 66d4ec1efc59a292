/*
 * Names result codes. Failures are negative, and NoDataAvailable and Sucesss take 0 and 1
 * implicitly because they follow SdkError at -1, before the explicit 4 and 101.
 */
namespace Minolin.ZK.DeviceManager.Client.Service
{
    public enum ErrorCode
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
        NoDataAvailable,
        Sucesss,
        IncorrectParameter = 4,
        BufferError = 101,
    }
}
