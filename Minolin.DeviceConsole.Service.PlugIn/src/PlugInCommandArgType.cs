/*
 * Enumerations for traffic kinds, idle message kinds, traffic set actions, employee and user
 * states, and smart card sector access and key choices.
 */
namespace Minolin.DeviceConsole.Service.PlugIn
{
    public enum TrafficType
    {
        CheckIn = 1,
        CheckOut = 2,
        Unauthorized_CheckIn = 4,
        Unauthorized_CheckOut = 5,
        Retry_CheckIn = 7,
        Retry_CheckOut = 8,
        Unknown = 255
    }

    public enum IdleMessageType
    {
        Unknown = 0,
        Background = 3,
        Foreground = 6,
        Beep = 0xb,
        Repeat = 0xc,
        Vibrate = 0xd,
        Circulate = 0xe
    }

    public enum TrafficSetType
    {
        Delete,
        Append
    }

    public enum EmployeeStatus
    {
        In = 0,
        Out = 1,
        Overlaped = 2,
        Unkown = 3
    }

    public enum UserState
    {
        Disable = 0,
        Enable = 1
    }

    #region SmartCard types

    public enum SmartCardSectorAccicessType
    {
        All,
        One
    }

    public enum SmartCardKeyType
    {
        /// <summary>
        /// A is 0 and B is 1, the same byte values that SmartCardKey.KeyType documents for keys A
        /// and B.
        /// </summary>
        A,
        B
    }

    #endregion
}
