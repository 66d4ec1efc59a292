// Stand-in for the Virdi UNION access-terminal server API (native UCSAPI behind the
// Minolin.Utility.Fingerprint.Union wrapper). No terminal hardware or native library is
// reached: the server is started and stopped in memory, and replies for terminals are kept
// here instead of being sent. Only the members the plug-ins call are present.
using System;
using System.Collections.Generic;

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
    }
}
