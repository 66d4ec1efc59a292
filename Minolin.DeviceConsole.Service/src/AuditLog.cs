/*
 * Lists what an operator's logged action touched and what it did. Both enums set their first
 * member to 1, so 0 names no member.
 */
namespace Minolin.DeviceConsole.DbOperation
{
    /// <summary>What an operator's logged action touched (Log.Entity).</summary>
    public enum Entity
    {
        /// <summary>
        /// Each later member counts up by one: Group is 2 and Application 9. Reordering shifts the
        /// numbers of the members after it.
        /// </summary>
        Operator = 1,
        Group,
        Device,
        Personnel,
        Traffic,
        Setting,
        Settings,
        Backup,
        Application

    }

    /// <summary>What an operator did (Log.Action).</summary>
    public enum Action
    {
        Add = 1,
        Edit,
        Remove,
        ChangeStatus,
        ChangePassword,
        ResetPassword,
        Grouping,
        ClearLogs,
        ResetSetting,
        Unlock,
        SetGeneralSetting,
        OverwriteDevice,
        UpdateFirmware,
        RemovePersonnel,
        UpdateDevice
    }
}
