/*
 * Holds per-employee device values that cannot change after construction. TAI.GetFace reads
 * EMachineNumber from it as the first argument of the photo download call.
 */
namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    public class EmployeExtra
    {
        /// <summary>
        /// The argument order differs from the property order. The second argument becomes
        /// BackupNumber and the third becomes Privilege, so swapping them at a call site silently
        /// swaps the values.
        /// </summary>
        public EmployeExtra(int Em, int BN, int P, int E)
        {
            EMachineNumber = Em;
            Privilege = P;
            BackupNumber = BN;
            Enable = E;
        }

        public int EMachineNumber { get; private set; }
        public int BackupNumber { get; private set; }
        public int Privilege { get; private set; }

        public int Enable { get; private set; }
    }
}
