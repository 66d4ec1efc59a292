// Stand-in for CZKEM, the COM object of the ZK terminal SDK (zkemkeeper.dll), for the ZK plug-ins.
// It holds no protocol: Connect_Net joins the plain in-memory terminal kept for that address, the
// calls answer from it, and Terminal.Punch plays someone clocking at it (in a run: each line
// "<enroll number> <in/out mode> <verify mode>" added to <ZKEMKEEPER_INPUT>/<ip>_<port>.txt).
// Only the members that the plug-ins call are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace zkemkeeper
{
    /// <summary>
    /// Ties each CZKEM session to one shared Terminal per ip:port, and every read or change of that
    /// terminal's collections happens under a lock on the terminal object. ReadAllGLogData copies
    /// the log into the session's own queue, and SSR_GetGeneralLogData then takes one record per
    /// call until the queue is empty and it answers false. Every call passes its outcome through
    /// Succeeded, so GetLastError reports only the latest call. Punch copies the session list under
    /// the lock and raises the events after releasing it.
    /// </summary>
    public delegate void _IZKEMEvents_OnAttTransactionExEventHandler(string EnrollNumber, int IsInValid, int AttState, int VerifyMethod, int Year, int Month, int Day, int Hour, int Minute, int Second, int WorkCode);

    [System.Runtime.InteropServices.Guid("00853A19-BD51-419B-9269-2DABE57EB61F")]
    public partial class CZKEM
    {
        Terminal prvTerminal;
        int prvEventMask;
        int prvLastError;
        Queue<Terminal.Record> prvLogs;

        public event _IZKEMEvents_OnAttTransactionExEventHandler OnAttTransactionEx;

        public bool Connect_Net(string IPAdd, int Portl)
        {
            // This Connect_Net never fails and opens no connection: any address gets a terminal,
            // created on first use. The SDK's call returns false when no device answers at that
            // address.
            prvTerminal = Terminal.At(IPAdd, Portl);
            lock (prvTerminal)
                prvTerminal.Sessions.Add(this);
            return Succeeded(true);
        }

        public void Disconnect()
        {
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Sessions.Remove(this);
            prvTerminal = null;
        }

        /// <summary>
        /// Bit 1 of the mask asks for the attendance events.
        /// </summary>
        public bool RegEvent(int dwMachineNumber, int EventMask)
        {
            prvEventMask = EventMask;
            return Succeeded(prvTerminal != null);
        }

        public bool EnableDevice(int dwMachineNumber, bool bFlag)
        {
            if (prvTerminal != null)
                prvTerminal.Enabled = bFlag;
            return Succeeded(prvTerminal != null);
        }

        public void GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = prvLastError;
        }

        public bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var now = DateTime.Now + prvTerminal.ClockOffset;
            dwYear = now.Year; dwMonth = now.Month; dwDay = now.Day;
            dwHour = now.Hour; dwMinute = now.Minute; dwSecond = now.Second;
            return true;
        }

        public bool GetDeviceInfo(int dwMachineNumber, int dwInfo, ref int dwValue)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvTerminal.Info.TryGetValue(dwInfo, out dwValue);
            return true;
        }

        /// <summary>
        /// Takes a copy of the terminal's log for SSR_GetGeneralLogData to read record by record.
        /// </summary>
        public bool ReadAllGLogData(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvLogs = new Queue<Terminal.Record>(prvTerminal.Log);
            return true;
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode, out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            var found = prvLogs != null && prvLogs.Count > 0;
            var r = found ? prvLogs.Dequeue() : new Terminal.Record();
            dwEnrollNumber = r.EnrollNumber;
            dwVerifyMode = r.VerifyMode;
            dwInOutMode = r.InOutMode;
            dwYear = r.Time.Year; dwMonth = r.Time.Month; dwDay = r.Time.Day;
            dwHour = r.Time.Hour; dwMinute = r.Time.Minute; dwSecond = r.Time.Second;
            if (found)
                dwWorkCode = r.WorkCode;
            return Succeeded(found);
        }

        public bool SSR_GetUserInfo(int dwMachineNumber, string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            Terminal.User user = null;
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Users.TryGetValue(dwEnrollNumber, out user);
            Name = user?.Name;
            Password = user?.Password;
            Privilege = user?.Privilege ?? 0;
            Enabled = user?.Enabled ?? false;
            return Succeeded(user != null);
        }

        bool Succeeded(bool result)
        {
            // -1 is the SDK's code for a failed or unanswered call.
            prvLastError = result ? 0 : -1;
            return result;
        }

        internal void Raise(Terminal.Record r)
        {
            var handler = OnAttTransactionEx;
            if (handler != null && (prvEventMask & 1) != 0)
                handler(r.EnrollNumber, 0, r.InOutMode, r.VerifyMode, r.Time.Year, r.Time.Month, r.Time.Day, r.Time.Hour, r.Time.Minute, r.Time.Second, r.WorkCode);
        }
    }

    /// <summary>
    /// The plain terminal behind an address: its attendance log, users, settings and clock, and
    /// the sessions connected to it.
    /// </summary>
    public class Terminal
    {
        static readonly Dictionary<string, Terminal> Terminals = new Dictionary<string, Terminal>();

        public class Record
        {
            public string EnrollNumber;
            public int VerifyMode, InOutMode, WorkCode;
            public DateTime Time;
        }

        public class User
        {
            public string Name, Password;
            public int Privilege;
            public bool Enabled;
        }

        internal readonly List<CZKEM> Sessions = new List<CZKEM>();
        public readonly List<Record> Log = new List<Record>();
        public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
        public readonly Dictionary<int, int> Info = new Dictionary<int, int>();
        public TimeSpan ClockOffset;
        public bool Enabled = true;

        public static Terminal At(string ip, int port)
        {
            lock (Terminals)
            {
                Terminal t;
                if (!Terminals.TryGetValue(ip + ":" + port, out t))
                {
                    Terminals.Add(ip + ":" + port, t = new Terminal());
                    var folder = Environment.GetEnvironmentVariable("ZKEMKEEPER_INPUT");
                    if (!string.IsNullOrEmpty(folder))
                        t.prvInput = new Timer(t.ReadInput, Path.Combine(folder, ip + "_" + port + ".txt"), 1000, 1000);
                }
                return t;
            }
        }

        Timer prvInput;
        int prvInputLines;

        void ReadInput(object file)
        {
            if (!File.Exists((string)file))
                return;
            foreach (var line in File.ReadAllLines((string)file).Skip(prvInputLines))
            {
                prvInputLines++;
                var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 3)
                    Punch(parts[0], int.Parse(parts[1]), int.Parse(parts[2]), DateTime.Now);
            }
        }

        /// <summary>
        /// Someone clocks at the terminal: the record joins its log and each connected session that
        /// asked for the events raises OnAttTransactionEx.
        /// </summary>
        public void Punch(string enrollNumber, int inOutMode, int verifyMode, DateTime time)
        {
            var r = new Record { EnrollNumber = enrollNumber, InOutMode = inOutMode, VerifyMode = verifyMode, Time = time };
            CZKEM[] sessions;
            lock (this)
            {
                Log.Add(r);
                sessions = Sessions.ToArray();
            }
            foreach (var s in sessions)
                s.Raise(r);
        }
    }
}
