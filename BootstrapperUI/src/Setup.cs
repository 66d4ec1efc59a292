/*
 * Stores the installer's progress as one SetupState bit set and exposes each flag, or each
 * combination of flags, through an indexer.
 */
using System;

namespace BootstrapperUI
{
    public class Setup
    {
        private SetupState prvState;
        public bool this[SetupState state]
        {
            // A query is true only when every bit in the mask is set. With Install|Start (0x05)
            // stored, asking for Install|Start gives true, while Uninstall|Start (0x06) masks to
            // 0x04 and gives false. The setter adds or clears only the given bits.
            get { return (prvState & state) == state; }
            set
            {
                if (value)
                    prvState = prvState | state;
                else
                    prvState &= ~state;
            }
        }

    }
    [Flags]
    public enum SetupState : byte
    {
        None = 0,
        Install = 0x00000001,
        Uninstall = 0x00000002,
        Start = 0x00000004,
        Complete = 0x00000008,
        Error = 0x00000010,
    }
}
