namespace Minolin.CreditManagement.UI.UserControls
{
    /// <summary>
    /// The line-end bytes the RF card reader sends after each serial number.
    /// </summary>
    public enum Pair : byte
    {
        LF = 10,
        CR = 13
    }
}
