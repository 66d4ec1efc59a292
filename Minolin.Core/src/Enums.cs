/*
 * Shared enumerations and delegates for the core library: result and error codes, logging levels,
 * a parent-child test, a property-changing callback and serialization modes.
 */
namespace Minolin.Core;

public enum AResult : byte
{
    Success,
    DatabaseException,
    InvalidSerial,
    NotFound,
    AccessDenied,
    InvalidPartID
}

/// <summary>
/// Codes from 0xA0000000 upward exceed int.MaxValue, so the enum needs a long base to hold them.
/// </summary>
public enum HResult : long
{
    Succeed = 0x00000000,
    SerialLengthNotEnough = 0xA0000001,
    SerialLengthIsTooLong = 0xA0000002,
    StructLengthNotEnough = 0xA0000003,
    InvalidPointer = 0xA0000004,
    InvalidSignature = 0xA0000005,
    InvalidCharacter = 0xA0000006,
    LengthZero = 0xA0000007,
    InvalidSerial = 0xA0000008,
    OutOfMemory = 0xA0000000,
    InvalidCrc = 0xA0000010,
    InvalidP1 = 0xA0000011,
    InvalidP2 = 0xA0000012,
    InvalidType = 0xA0000013,
    NotActivated = 0xA0000014,
}

public enum LoggingLevel
{
    Level1,
    Level2,
    Level3,
    Verbose,
    Unimportant,
    Important,
    Warning,
    Error,
    Critical,
    Fatal
}

public delegate bool ParentChildRelation<T>(T parent, T child)
    where T : class;

public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

public enum SerializationType
{
    Text,
    Binary,
    Encrypted,
    /// <summary>
    /// Json has the same underlying value as Binary, so a value of 1 compares equal to both names.
    /// </summary>
    Json = Binary
}
