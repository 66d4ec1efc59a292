// Stand-in for CZKEM (zkemkeeper.dll): the calls the ZK device manager 026 makes beyond those of the
// plug-ins, answering from the same plain in-memory terminal.
using System;

namespace zkemkeeper
{
    public partial class CZKEM
    {
        /// <summary>
        /// Empties the terminal's attendance log.
        /// </summary>
        public bool ClearGLog(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvTerminal.Log.Clear();
            return true;
        }

        /// <summary>
        /// Sets the terminal's clock to this computer's time.
        /// </summary>
        public bool SetDeviceTime(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            prvTerminal.ClockOffset = TimeSpan.Zero;
            return true;
        }

        public bool SetDeviceTime2(int dwMachineNumber, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            prvTerminal.ClockOffset = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond) - DateTime.Now;
            return true;
        }

        /// <summary>
        /// The terminal applies what was set at once; refreshing has nothing left to do.
        /// </summary>
        public bool RefreshData(int dwMachineNumber)
        {
            return Succeeded(prvTerminal != null);
        }
    }
}
