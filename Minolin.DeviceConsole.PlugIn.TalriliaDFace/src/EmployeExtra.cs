/*
 * Holds per-user values read from a device. The machine number, backup slot, privilege and enable
 * flag are fixed by the constructor, and an optional multi-face flag stays writable.
 */
using Minolin.DeviceConsole.PlugIn.TalriliaDFace.SDK;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace
{
    public class EmployeExtra
    {
        public EmployeExtra(int Em,
                            int BN,
                            int P,
                            int E)
        {
            EMachineNumber = Em;
            Privilege = P;
            // The raw int is cast without a range check. For example, 11 becomes Card, and an
            // unnamed number such as 40 is kept as an undefined BackupNumberType value.
            BackupNumber = (BackupNumberType)BN;
            Enable = E;
        }

        public int EMachineNumber
        {
            get;
            private set;
        }

        public BackupNumberType BackupNumber
        {
            get;
            private set;
        }

        public int Privilege
        {
            get;
            private set;
        }

        public int Enable
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null until set, and it is the only property here with a public setter.
        /// </summary>
        public int? IsMultiFace
        {
            get;
            set;
        }
    }
}
