// Stand-in for FP_CLOCK, the COM object of the Talrilia clock OCX (FP_CLOCKLib), for the 052 plug-ins
// and, through the AxFP_CLOCK stand-in, for 071.
// It holds no protocol: SetIPAddress and OpenCommPort join the plain in-memory terminal kept for that
// address, the calls answer from it, and Terminal.Punch plays someone clocking at it. Only the
// members that the plug-ins and 071 call are here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace FP_CLOCKLib
{
    public class FP_CLOCK
    {
        string prvAddress;
        int prvPort;
        Terminal prvTerminal;
        int prvLastError;
        Queue<Terminal.Record> prvLogs;
        Queue<KeyValuePair<int, Terminal.Backup>> prvUsers;

        public bool SetIPAddress(ref string IPAddress, int dwPortNumber, int dwPassWord)
        {
            prvAddress = IPAddress;
            prvPort = dwPortNumber;
            // The password is ignored, and only an empty or null address fails. The real OCX
            // passes the password on to the device when it connects.
            return Succeeded(!string.IsNullOrEmpty(IPAddress));
        }

        public bool OpenCommPort(int dwMachineNumber)
        {
            // Always succeeds, with no network connection. The real OCX fails here when no device
            // answers at the address and port set before.
            prvTerminal = Terminal.At(prvAddress, prvPort);
            return Succeeded(true);
        }

        public void CloseCommPort()
        {
            prvTerminal = null;
        }

        public bool GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = prvLastError;
            return true;
        }

        public bool EnableDevice(int dwMachineNumber, int bFlag)
        {
            if (prvTerminal != null)
                prvTerminal.Enabled = bFlag != 0;
            return Succeeded(prvTerminal != null);
        }

        public bool SetDeviceTime(int dwMachineNumber)
        {
            if (prvTerminal != null)
                prvTerminal.ClockOffset = TimeSpan.Zero;
            return Succeeded(prvTerminal != null);
        }

        public bool GetDeviceTime(int dwMachineNumber, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwDayOfWeek)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var now = DateTime.Now + prvTerminal.ClockOffset;
            dwYear = now.Year; dwMonth = now.Month; dwDay = now.Day;
            dwHour = now.Hour; dwMinute = now.Minute; dwDayOfWeek = (int)now.DayOfWeek;
            return true;
        }

        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            // Only these status numbers get a count from the in-memory terminal. Any other status
            // gives 0 here rather than a value read from a device.
            lock (prvTerminal)
                dwValue = dwStatus == 2 ? prvTerminal.Users.Count : dwStatus == 8 || dwStatus == 6 ? prvTerminal.Log.Count : 0;
            return true;
        }

        public bool GetProductCode(int dwMachineNumber, ref string lpszProductCode)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lpszProductCode = prvTerminal.ProductCode;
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

        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue)
        {
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Info[dwInfo] = dwValue;
            return Succeeded(prvTerminal != null);
        }

        /// <summary>
        /// Takes a copy of the terminal's log for GetAllGLogDataWithSecond to read record by record.
        /// </summary>
        public bool ReadAllGLogData(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvLogs = new Queue<Terminal.Record>(prvTerminal.Log);
            return true;
        }

        /// <summary>
        /// Error 6 tells that no record is left.
        /// </summary>
        public bool GetAllGLogDataWithSecond(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwWorkCode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
        {
            if (prvLogs == null || prvLogs.Count == 0)
                return Failed(6);
            var r = prvLogs.Dequeue();
            // The enrolling machine number is always 1 and the work code always 0, not values
            // stored with the record as the real device reports them.
            dwTMachineNumber = dwMachineNumber; dwEnrollNumber = r.EnrollNumber; dwEMachineNumber = 1;
            dwVerifyMode = r.VerifyMode; dwWorkCode = 0; dwInOutMode = r.InOutMode;
            dwYear = r.Time.Year; dwMonth = r.Time.Month; dwDay = r.Time.Day;
            dwHour = r.Time.Hour; dwMinute = r.Time.Minute; dwSecond = r.Time.Second;
            return Succeeded(true);
        }

        /// <summary>
        /// When set, ReadGeneralLogData marks the records it takes as read.
        /// </summary>
        public bool ReadMark { get; set; }

        /// <summary>
        /// Takes a copy of the records not yet read for GetGeneralLogDataWithSecond.
        /// </summary>
        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
            {
                prvLogs = new Queue<Terminal.Record>(prvTerminal.Log.Where(r => !r.Read));
                if (ReadMark)
                    foreach (var r in prvLogs)
                        r.Read = true;
            }
            return true;
        }

        public bool GetGeneralLogDataWithSecond(int dwMachineNumber, ref int dwTMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwVerifyMode, ref int dwWorkCode, ref int dwInOutMode, ref int dwYear, ref int dwMonth, ref int dwDay, ref int dwHour, ref int dwMinute, ref int dwSecond)
        {
            return GetAllGLogDataWithSecond(dwMachineNumber, ref dwTMachineNumber, ref dwEnrollNumber, ref dwEMachineNumber, ref dwVerifyMode, ref dwWorkCode, ref dwInOutMode, ref dwYear, ref dwMonth, ref dwDay, ref dwHour, ref dwMinute, ref dwSecond);
        }

        public bool EmptyGeneralLogData(int dwMachineNumber)
        {
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Log.Clear();
            return Succeeded(prvTerminal != null);
        }

        /// <summary>
        /// Takes a copy of the enrolled backups for GetAllUserID to read one by one.
        /// </summary>
        public bool ReadAllUserID(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvUsers = new Queue<KeyValuePair<int, Terminal.Backup>>(prvTerminal.Users.SelectMany(u => u.Value.Backups.Values.Select(b => new KeyValuePair<int, Terminal.Backup>(u.Key, b))));
            return true;
        }

        /// <summary>
        /// Error 6 tells that no backup is left.
        /// </summary>
        public bool GetAllUserID(int dwMachineNumber, ref int dwEnrollNumber, ref int dwEMachineNumber, ref int dwBackupNumber, ref int dwMachinePrivilege, ref int dwEnable)
        {
            if (prvUsers == null || prvUsers.Count == 0)
                return Failed(6);
            var b = prvUsers.Dequeue();
            dwEnrollNumber = b.Key; dwEMachineNumber = b.Value.EMachineNumber; dwBackupNumber = b.Value.BackupNumber;
            // dwEnable is always 0 here, not a per-user flag read from the device as in the real
            // OCX.
            dwMachinePrivilege = b.Value.Privilege; dwEnable = 0;
            return Succeeded(true);
        }

        /// <summary>
        /// A template comes and goes as an int array in a VARIANT; card (11) and password (10) as the number.
        /// </summary>
        public bool SetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, int dwMachinePrivilege, ref object dwEnrollData, int dwPassWord)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var data = dwEnrollData is VariantWrapper w ? w.WrappedObject : dwEnrollData;
            lock (prvTerminal)
                prvTerminal.User(dwEnrollNumber).Backups[dwBackupNumber] = new Terminal.Backup { BackupNumber = dwBackupNumber, EMachineNumber = dwEMachineNumber, Privilege = dwMachinePrivilege, Data = (data as int[])?.ToArray(), Number = dwPassWord };
            return true;
        }

        public bool GetEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber, ref int dwMachinePrivilege, ref object dwEnrollData, ref int dwPassWord)
        {
            var b = Find(dwEnrollNumber, dwBackupNumber);
            if (b == null)
                return false;
            dwMachinePrivilege = b.Privilege;
            dwEnrollData = b.Data?.ToArray();
            dwPassWord = b.Number;
            return true;
        }

        /// <summary>
        /// Backup number 12 deletes the whole user.
        /// </summary>
        public bool DeleteEnrollData(int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
            {
                Terminal.Person user;
                if (!prvTerminal.Users.TryGetValue(dwEnrollNumber, out user))
                    return Failed(1);
                if (dwBackupNumber == 12)
                    return Succeeded(prvTerminal.Users.Remove(dwEnrollNumber));
                return Succeeded(user.Backups.Remove(dwBackupNumber));
            }
        }

        public bool EmptyEnrollData(int dwMachineNumber)
        {
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Users.Clear();
            return Succeeded(prvTerminal != null);
        }

        public bool SetUserName(int dwCommType, int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, ref object dwUserName)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvTerminal.User(dwEnrollNumber).Name = (dwUserName is VariantWrapper w ? w.WrappedObject : dwUserName) as string;
            return true;
        }

        public bool GetUserName(int dwCommType, int dwMachineNumber, int dwEnrollNumber, int dwEMachineNumber, ref object dwUserName)
        {
            Terminal.Person user = null;
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Users.TryGetValue(dwEnrollNumber, out user);
            if (!Succeeded(user != null && user.Name != null))
                return false;
            dwUserName = user.Name;
            return true;
        }

        /// <summary>
        /// Copies the user's photo into the caller's buffer, giving its size.
        /// </summary>
        public bool GetEnrollPhotoCS(int dwMachineNumber, int dwEnrollNumber, ref int dwPhotoSize, IntPtr ptrPhotoData)
        {
            Terminal.Person user = null;
            if (prvTerminal != null)
                lock (prvTerminal)
                    prvTerminal.Users.TryGetValue(dwEnrollNumber, out user);
            if (!Succeeded(user != null && user.Photo != null))
                return false;
            dwPhotoSize = user.Photo.Length;
            Marshal.Copy(user.Photo, 0, ptrPhotoData, user.Photo.Length);
            return true;
        }

        public bool SetEnrollPhotoCS(int dwMachineNumber, int dwEnrollNumber, int dwPhotoSize, IntPtr ptrPhotoData)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var photo = new byte[dwPhotoSize];
            Marshal.Copy(ptrPhotoData, photo, 0, dwPhotoSize);
            lock (prvTerminal)
                prvTerminal.User(dwEnrollNumber).Photo = photo;
            return true;
        }

        Terminal.Backup Find(int enrollNumber, int backupNumber)
        {
            Terminal.Person user = null;
            Terminal.Backup backup = null;
            if (prvTerminal != null)
                lock (prvTerminal)
                    if (prvTerminal.Users.TryGetValue(enrollNumber, out user))
                        user.Backups.TryGetValue(backupNumber, out backup);
            Succeeded(backup != null);
            return backup;
        }

        bool Succeeded(bool result)
        {
            // 1 is the code of a failed or unanswered call, 0 of success.
            prvLastError = result ? 0 : 1;
            return result;
        }

        bool Failed(int error)
        {
            prvLastError = error;
            return false;
        }
    }

    /// <summary>
    /// The plain terminal behind an address: its users with their backups, log, settings and clock.
    /// </summary>
    public class Terminal
    {
        static readonly Dictionary<string, Terminal> Terminals = new Dictionary<string, Terminal>();

        public class Record
        {
            public int EnrollNumber, VerifyMode, InOutMode;
            public DateTime Time;
            public bool Read;
        }

        public class Backup
        {
            public int BackupNumber, EMachineNumber, Privilege, Number;
            public int[] Data;
        }

        public class Person
        {
            public string Name;
            public byte[] Photo;
            public readonly Dictionary<int, Backup> Backups = new Dictionary<int, Backup>();
        }

        public readonly List<Record> Log = new List<Record>();
        public readonly Dictionary<int, Person> Users = new Dictionary<int, Person>();
        public readonly Dictionary<int, int> Info = new Dictionary<int, int>();
        public string ProductCode = "";
        public TimeSpan ClockOffset;
        public bool Enabled = true;

        public static Terminal At(string ip, int port)
        {
            lock (Terminals)
            {
                Terminal t;
                if (!Terminals.TryGetValue(ip + ":" + port, out t))
                    Terminals.Add(ip + ":" + port, t = new Terminal());
                return t;
            }
        }

        internal Person User(int enrollNumber)
        {
            Person p;
            if (!Users.TryGetValue(enrollNumber, out p))
                Users.Add(enrollNumber, p = new Person());
            return p;
        }

        /// <summary>
        /// Someone clocks at the terminal: the record joins its log.
        /// </summary>
        public void Punch(int enrollNumber, int inOutMode, int verifyMode, DateTime time)
        {
            lock (this)
                Log.Add(new Record { EnrollNumber = enrollNumber, InOutMode = inOutMode, VerifyMode = verifyMode, Time = time });
        }
    }
}
