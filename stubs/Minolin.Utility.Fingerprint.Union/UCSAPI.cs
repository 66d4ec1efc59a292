// Stand-in for the Virdi UNION access-terminal server API (native UCSAPI behind the
// Minolin.Utility.Fingerprint.Union wrapper). No terminal hardware or native library is
// reached: the server is started and stopped in memory, and replies for terminals are kept
// here instead of being sent. A terminal is a Terminal object: it keeps the users and punches
// given to it, connects to the running server and answers user writes and deletes through the
// server's callback, as a terminal on the network does. Only the members the plug-ins call
// are present.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Minolin.Utility.Fingerprint.Union
{
    public delegate UIntPtr CallbackEventHandler(uint terminalID, CallbackEventType eventType, IntPtr wparam, IntPtr lparam);

    public static class UCSAPI
    {
        static readonly object prvLock = new object();
        static CallbackEventHandler prvCallback;
        static readonly Dictionary<uint, AuthenticationResult> prvAuthResults = new Dictionary<uint, AuthenticationResult>();
        static readonly Dictionary<uint, PrivateMessage> prvMessages = new Dictionary<uint, PrivateMessage>();

        public static UnisError ServerStart(int maxTerminal, uint port, ref InitFlag flag, CallbackEventHandler callback)
        {
            lock (prvLock)
            {
                if (prvCallback != null || callback == null)
                    return UnisError.RET_ERROR;
                prvCallback = callback;
                return UnisError.RET_SUCCESS;
            }
        }

        public static UnisError ServerStop()
        {
            lock (prvLock)
            {
                if (prvCallback == null)
                    return UnisError.RET_ERROR;
                prvCallback = null;
                prvAuthResults.Clear();
                prvMessages.Clear();
                return UnisError.RET_SUCCESS;
            }
        }

        public static UnisError SendAuthResultToTerminal(uint terminalID, ref AuthenticationResult result)
        {
            lock (prvLock)
            {
                if (prvCallback == null)
                    return UnisError.RET_ERROR;
                prvAuthResults[terminalID] = result;
                return UnisError.RET_SUCCESS;
            }
        }

        public static UnisError SendPrivateMessageToTerminal(int clientID, uint terminalID, int option, ref PrivateMessage message)
        {
            lock (prvLock)
            {
                if (prvCallback == null)
                    return UnisError.RET_ERROR;
                prvMessages[terminalID] = message;
                return UnisError.RET_SUCCESS;
            }
        }
    
        public static UnisError AddUserToTerminal(int clientID, uint terminalID, bool overwrite, ref UserData userData)
        {
            var user = userData;
            return Answer(terminalID, CallbackEventType.User, terminal =>
            {
                lock (terminal.Users)
                {
                    if (!overwrite && terminal.Users.ContainsKey(user.UserInfo.UserID))
                        return UnisError.RET_USER_EXIST;
                    terminal.Users[user.UserInfo.UserID] = user;
                    return UnisError.RET_SUCCESS;
                }
            });
        }

        public static UnisError DeleteUserFromTerminal(int clientID, uint terminalID, uint userID)
        {
            return Answer(terminalID, CallbackEventType.DeleteUser, terminal =>
            {
                lock (terminal.Users)
                    return terminal.Users.Remove(userID) ? UnisError.RET_SUCCESS : UnisError.RET_USER_NOT_FOUND;
            });
        }

        public static UnisError GetUserInfoListFromTerminal(int clientID, uint terminalID, out UserInfo[] users)
        {
            users = null;
            var terminal = Find(terminalID);
            if (terminal == null)
                return UnisError.RET_ERROR;
            lock (terminal.Users)
                users = terminal.Users.Values.Select(n => n.UserInfo).ToArray();
            return UnisError.RET_SUCCESS;
        }

        public static UnisError GetUserDataFromTerminal(int clientID, uint terminalID, uint userID, out UserData userData)
        {
            userData = default(UserData);
            var terminal = Find(terminalID);
            if (terminal == null)
                return UnisError.RET_ERROR;
            lock (terminal.Users)
                return terminal.Users.TryGetValue(userID, out userData) ? UnisError.RET_SUCCESS : UnisError.RET_USER_NOT_FOUND;
        }

        /// <summary>The terminal's punches from the given index on.</summary>
        public static UnisError GetAccessLogFromTerminal(int clientID, uint terminalID, uint fromIndex, out AccessLog[] logs)
        {
            logs = null;
            var terminal = Find(terminalID);
            if (terminal == null)
                return UnisError.RET_ERROR;
            lock (terminal.Logs)
                logs = terminal.Logs.Skip((int)Math.Min(fromIndex, int.MaxValue)).ToArray();
            return UnisError.RET_SUCCESS;
        }

        static readonly Dictionary<uint, Terminal> prvTerminals = new Dictionary<uint, Terminal>();

        static Terminal Find(uint terminalID)
        {
            lock (prvLock)
                return prvCallback != null && prvTerminals.TryGetValue(terminalID, out var terminal) ? terminal : null;
        }

        /// <summary>
        /// Takes the request when the terminal is on line; the terminal does the work and answers
        /// through the callback afterwards, with the outcome in the CallbackParam0 at wparam.
        /// </summary>
        static UnisError Answer(uint terminalID, CallbackEventType eventType, Func<Terminal, UnisError> work)
        {
            var terminal = Find(terminalID);
            if (terminal == null)
                return UnisError.RET_ERROR;
            ThreadPool.QueueUserWorkItem(o => Raise(terminalID, eventType, (uint)work(terminal), null));
            return UnisError.RET_SUCCESS;
        }

        static void Raise(uint terminalID, CallbackEventType eventType, uint param, object data)
        {
            CallbackEventHandler callback;
            lock (prvLock)
                callback = prvCallback;
            if (callback == null)
                return;
            var wparam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CallbackParam0)));
            var lparam = data == null ? IntPtr.Zero : Marshal.AllocHGlobal(data is byte[] bytes ? bytes.Length : Marshal.SizeOf(data));
            try
            {
                Marshal.StructureToPtr(new CallbackParam0 { Param = param }, wparam, false);
                if (data is byte[] raw)
                    Marshal.Copy(raw, 0, lparam, raw.Length);
                else if (data != null)
                    Marshal.StructureToPtr(data, lparam, false);
                callback(terminalID, eventType, wparam, lparam);
            }
            finally
            {
                Marshal.FreeHGlobal(wparam);
                if (lparam != IntPtr.Zero)
                    Marshal.FreeHGlobal(lparam);
            }
        }

        /// <summary>A terminal on the network, with the users and punches it keeps.</summary>
        public class Terminal
        {
            public Terminal(uint terminalID, string ipAddress)
            {
                TerminalID = terminalID;
                IPAddress = System.Net.IPAddress.Parse(ipAddress);
            }

            public uint TerminalID { get; private set; }
            public System.Net.IPAddress IPAddress { get; private set; }
            public Dictionary<uint, UserData> Users { get; } = new Dictionary<uint, UserData>();
            public List<AccessLog> Logs { get; } = new List<AccessLog>();

            /// <summary>Connects to the running server, which hears of it with its address.</summary>
            public void Connect()
            {
                lock (prvLock)
                    prvTerminals[TerminalID] = this;
                // The address goes as a native int, whose bytes lie in reverse order.
                Raise(TerminalID, CallbackEventType.CT_MESSAGE, 0, IPAddress.GetAddressBytes().Reverse().ToArray());
            }

            public void Disconnect()
            {
                Raise(TerminalID, CallbackEventType.CT_CLOSE, 0, null);
                lock (prvLock)
                    prvTerminals.Remove(TerminalID);
            }

            /// <summary>Someone identifies on the terminal: the punch is kept and sent to the server.</summary>
            public void Punch(uint userID, AuthType authMode, DateTime time)
            {
                AccessLog log;
                lock (Logs)
                {
                    lock (Users)
                        log = new AccessLog { Index = (uint)Logs.Count, UserID = userID, AuthMode = authMode, IsAuthorized = Users.ContainsKey(userID) };
                    log.DateTime = new DateTimeInfo { Year = (ushort)time.Year, Month = (byte)time.Month, Day = (byte)time.Day, Hour = (byte)time.Hour, Min = (byte)time.Minute, Sec = (byte)time.Second };
                    Logs.Add(log);
                }
                Raise(TerminalID, CallbackEventType.RealTimeAccessLog, 0, log);
            }
        }
    }
}
