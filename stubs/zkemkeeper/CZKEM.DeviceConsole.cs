// Stand-in for CZKEM (zkemkeeper.dll): the calls the device console plug-ins 055 and 060 make beyond
// those of CZKEM.cs, keeping what the caller gives (cards, templates, faces, settings) on the same
// plain in-memory terminal and answering from it. Punches reach the session through
// OnAttTransactionEx as they happen, so the real-time log holds nothing left to fetch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace zkemkeeper
{
    public delegate void _IZKEMEvents_OnEnrollFingerExEventHandler(string EnrollNumber, int FingerIndex, int ActionResult, int TemplateLength);

    public partial class CZKEM
    {
        /// <summary>
        /// What the plug-ins store on a terminal beyond its users and log.
        /// </summary>
        class Store
        {
            static int prvCount;
            public readonly string SerialNumber = "ZK" + System.Threading.Interlocked.Increment(ref prvCount).ToString("D6");
            public string FirmwareVersion = "Ver 6.60";
            public readonly Dictionary<string, string> Cards = new Dictionary<string, string>();
            public readonly Dictionary<string, Tuple<int, string>> Templates = new Dictionary<string, Tuple<int, string>>();
            public readonly Dictionary<string, string> Faces = new Dictionary<string, string>();
        }

        static readonly ConditionalWeakTable<Terminal, Store> Stores = new ConditionalWeakTable<Terminal, Store>();

        int prvCommPassword;
        string prvCardNumber;
        Queue<KeyValuePair<string, Terminal.User>> prvUsers;

        /// <summary>
        /// Never raised: enrolling at the terminal is not played.
        /// </summary>
        public event _IZKEMEvents_OnEnrollFingerExEventHandler OnEnrollFingerEx;

        Store Data => Stores.GetValue(prvTerminal, t => new Store());

        public bool SetCommPassword(int CommKey)
        {
            prvCommPassword = CommKey;
            return true;
        }

        public bool GetSerialNumber(int dwMachineNumber, out string dwSerialNumber)
        {
            dwSerialNumber = prvTerminal != null ? Data.SerialNumber : null;
            return Succeeded(prvTerminal != null);
        }

        public bool GetFirmwareVersion(int dwMachineNumber, ref string strVersion)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            strVersion = Data.FirmwareVersion;
            return true;
        }

        /// <summary>
        /// Status 2 is the number of users, 6 the number of attendance records.
        /// </summary>
        public bool GetDeviceStatus(int dwMachineNumber, int dwStatus, ref int dwValue)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                dwValue = dwStatus == 2 ? prvTerminal.Users.Count : dwStatus == 6 ? prvTerminal.Log.Count : 0;
            return true;
        }

        public bool SetDeviceInfo(int dwMachineNumber, int dwInfo, int dwValue)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvTerminal.Info[dwInfo] = dwValue;
            return true;
        }

        /// <summary>
        /// The terminal applies each call at once, so a batch has nothing to hold back.
        /// </summary>
        public bool BeginBatchUpdate(int dwMachineNumber, int UpdateFlag)
        {
            return Succeeded(prvTerminal != null);
        }

        public bool BatchUpdate(int dwMachineNumber)
        {
            return Succeeded(prvTerminal != null);
        }

        /// <summary>
        /// Flag 1 empties the attendance log, 2 the fingerprint templates, 5 the users with all their data.
        /// </summary>
        public bool ClearData(int dwMachineNumber, int DataFlag)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var data = Data;
            lock (prvTerminal)
            {
                if (DataFlag == 1)
                    prvTerminal.Log.Clear();
                if (DataFlag == 2 || DataFlag == 5)
                    data.Templates.Clear();
                if (DataFlag == 5)
                {
                    prvTerminal.Users.Clear();
                    data.Cards.Clear();
                    data.Faces.Clear();
                }
            }
            return true;
        }

        /// <summary>
        /// Takes a copy of the terminal's users for SSR_GetAllUserInfo to read one by one.
        /// </summary>
        public bool ReadAllUserID(int dwMachineNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            lock (prvTerminal)
                prvUsers = new Queue<KeyValuePair<string, Terminal.User>>(prvTerminal.Users);
            return true;
        }

        /// <summary>
        /// Gives the next user read by ReadAllUserID; GetStrCardNumber then answers that user's card.
        /// </summary>
        public bool SSR_GetAllUserInfo(int dwMachineNumber, out string dwEnrollNumber, out string Name, out string Password, out int Privilege, out bool Enabled)
        {
            var found = prvUsers != null && prvUsers.Count > 0;
            var u = found ? prvUsers.Dequeue() : new KeyValuePair<string, Terminal.User>(null, new Terminal.User());
            dwEnrollNumber = u.Key;
            Name = u.Value.Name;
            Password = u.Value.Password;
            Privilege = u.Value.Privilege;
            Enabled = u.Value.Enabled;
            prvCardNumber = null;
            if (found && prvTerminal != null)
                lock (prvTerminal)
                    Data.Cards.TryGetValue(u.Key, out prvCardNumber);
            return Succeeded(found);
        }

        /// <summary>
        /// Adds or replaces the user, with the card last given to SetStrCardNumber.
        /// </summary>
        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var data = Data;
            lock (prvTerminal)
            {
                prvTerminal.Users[dwEnrollNumber] = new Terminal.User { Name = Name, Password = Password, Privilege = Privilege, Enabled = Enabled };
                if (string.IsNullOrEmpty(prvCardNumber))
                    data.Cards.Remove(dwEnrollNumber);
                else
                    data.Cards[dwEnrollNumber] = prvCardNumber;
            }
            return true;
        }

        /// <summary>
        /// Backup number 0-9 deletes that finger, 11 all fingers, 12 the user with all the data.
        /// </summary>
        public bool SSR_DeleteEnrollDataExt(int dwMachineNumber, string dwEnrollNumber, int dwBackupNumber)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var data = Data;
            bool found;
            lock (prvTerminal)
            {
                found = prvTerminal.Users.ContainsKey(dwEnrollNumber);
                foreach (var key in data.Templates.Keys.Where(k => k.StartsWith(dwEnrollNumber + "/")
                    && (dwBackupNumber >= 11 || k == dwEnrollNumber + "/" + dwBackupNumber)).ToList())
                    data.Templates.Remove(key);
                if (dwBackupNumber == 12)
                {
                    prvTerminal.Users.Remove(dwEnrollNumber);
                    data.Cards.Remove(dwEnrollNumber);
                    data.Faces.Remove(dwEnrollNumber);
                }
            }
            return Succeeded(found);
        }

        /// <summary>
        /// The terminal keeps no photos; there is nothing to delete.
        /// </summary>
        public bool DeleteUserPhoto(int dwMachineNumber, string PhotoName)
        {
            return Succeeded(prvTerminal != null);
        }

        public bool SetStrCardNumber(string ACardNumber)
        {
            prvCardNumber = ACardNumber;
            return true;
        }

        public bool GetStrCardNumber(out string ACardNumber)
        {
            ACardNumber = prvCardNumber ?? "0";
            return true;
        }

        public bool ReadAllTemplate(int dwMachineNumber)
        {
            return Succeeded(prvTerminal != null);
        }

        public bool SetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, int Flag, string TmpData)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var data = Data;
            lock (prvTerminal)
                data.Templates[dwEnrollNumber + "/" + dwFingerIndex] = Tuple.Create(Flag, TmpData);
            return true;
        }

        public bool GetUserTmpExStr(int dwMachineNumber, string dwEnrollNumber, int dwFingerIndex, out int Flag, out string TmpData, out int TmpLength)
        {
            Tuple<int, string> t = null;
            if (prvTerminal != null)
            {
                var data = Data;
                lock (prvTerminal)
                    data.Templates.TryGetValue(dwEnrollNumber + "/" + dwFingerIndex, out t);
            }
            Flag = t?.Item1 ?? 0;
            TmpData = t?.Item2;
            TmpLength = t?.Item2.Length ?? 0;
            // A connected terminal without that template answers no data (0), not a failure.
            Succeeded(prvTerminal != null);
            return t != null;
        }

        /// <summary>
        /// The face index (50) is the only face a user has.
        /// </summary>
        public bool SetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, string TmpData, int TmpLength)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var data = Data;
            lock (prvTerminal)
                data.Faces[dwEnrollNumber] = TmpData;
            return true;
        }

        public bool GetUserFaceStr(int dwMachineNumber, string dwEnrollNumber, int dwFaceIndex, ref string TmpData, ref int TmpLength)
        {
            string face = null;
            if (prvTerminal != null)
            {
                var data = Data;
                lock (prvTerminal)
                    data.Faces.TryGetValue(dwEnrollNumber, out face);
            }
            if (face != null)
            {
                TmpData = face;
                TmpLength = face.Length;
            }
            // A connected terminal without that face answers no data (0), not a failure.
            Succeeded(prvTerminal != null);
            return face != null;
        }

        public bool ReadRTLog(int dwMachineNumber)
        {
            return Succeeded(prvTerminal != null);
        }

        /// <summary>
        /// Punches were raised as they came; no buffered event is left.
        /// </summary>
        public bool GetRTLog(int dwMachineNumber)
        {
            return false;
        }

        /// <summary>
        /// Takes a copy of the log from the given time on for SSR_GetGeneralLogData to read.
        /// </summary>
        public bool ReadLastestLogData(int dwMachineNumber, int NewLog, int dwYear, int dwMonth, int dwDay, int dwHour, int dwMinute, int dwSecond)
        {
            if (!Succeeded(prvTerminal != null))
                return false;
            var from = new DateTime(dwYear, dwMonth, dwDay, dwHour, dwMinute, dwSecond);
            lock (prvTerminal)
                prvLogs = new Queue<Terminal.Record>(prvTerminal.Log.Where(r => r.Time >= from));
            return true;
        }
    }
}
