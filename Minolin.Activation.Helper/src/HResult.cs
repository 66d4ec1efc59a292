/*
 * Result codes from the native library, backed by long so unsigned values such as 0xA0004014 fit
 * and a native return can be cast directly.
 */
namespace Minolin.Activation.Helper
{
    public enum HResult : long
    {
        Succeed = 0x0000000,
        SerialLengthNotEnough = 0xA0004001,
        SerialLengthIsTooLong = 0xA0004002,
        StructLengthNotEnough = 0xA0004003,
        InvalidPointer = 0xA0004004,
        InvalidSignature = 0xA0004005,
        InvalidCharacter = 0xA0004006,
        LengthZero = 0xA0004007,
        InvalidSerial = 0XA0004008,
        OutOfMemory = 0xA0004000,
        InvalidCrc = 0xA0004010,
        InvalidP1 = 0xA0004011,
        InvalidP2 = 0xA0004012,
        InvalidType = 0xA0004013,
        NotActivated = 0xA0004014
    }
}
