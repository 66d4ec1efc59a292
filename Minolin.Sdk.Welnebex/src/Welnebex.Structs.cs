/*
 * Hands out group identifiers numbered 1 to 9 from a process-wide static counter, and returns null
 * once nine have been created.
 */
using Newtonsoft.Json;
using Minolin.Sdk.Welnebex.WebSocket;
using System;

namespace Minolin.Sdk.Welnebex
{
    public class AccessGroupID
    {
        internal static Byte MAXUID = 0;
        private Byte prvUID;
        private AccessGroupID()
        {
            // Reads the counter after Create has incremented it, so the first ID is 1.
            prvUID = MAXUID;
        }
        public Byte UID { get => prvUID; }

        public static AccessGroupID Create()
        {
            if(MAXUID < 9)
            {
                MAXUID++;
                return new AccessGroupID();
            }
            else return null;
        }
    }
}
