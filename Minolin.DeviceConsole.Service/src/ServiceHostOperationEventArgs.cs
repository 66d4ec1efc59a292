/*
 * Gives operation event arguments an optional numeric method ID and a byte-array token. A static
 * constructor reads the MethodIDAttribute from each IClientSocket method and stores its ID under
 * the ClientSocketService method that implements it. Each instance then looks up the method it was
 * given.
 */
using Solmevel.ServiceModel;
using System.Collections.Generic;
using System.Reflection;
using Minolin.DeviceConsole.ClientSocket;
using static Solmevel.ProgramHelper;

namespace Minolin.DeviceConsole.Service
{
    public class ServiceHostOperationEventArgs : HostOperationEventArgs
    {
        static readonly Dictionary<MethodBase, int> MethodInfoes;
        static ServiceHostOperationEventArgs()
        {
            InterfaceMapping map = typeof(ClientSocketService).GetInterfaceMap(typeof(IClientSocket));
            MethodInfoes = new Dictionary<MethodBase, int>();
            for (int i = 0; i < map.TargetMethods.Length; i++)
            {
                // InterfaceMethods and TargetMethods are parallel arrays, so index i pairs an
                // interface method with its implementation, and methods without the attribute are
                // skipped.
                var r = map.InterfaceMethods[i].GetCustomAttributes(typeof(MethodIDAttribute), true);
                if (r.Length > 0)
                {
                    MethodInfoes.Add(map.TargetMethods[i], ((MethodIDAttribute)r[0]).ID);
                }
            }
        }

        public ServiceHostOperationEventArgs(MethodBase method = null, byte[] token = null)
        {
            this.Token = token;
            // A null method, a method without the attribute, or the interface method instead of
            // the implementing one all leave MethodID null.
            if (method != null && MethodInfoes.ContainsKey(method))
            {
                this.MethodID = MethodInfoes[method];
            }
            this.Token = token;
        }
        public int? MethodID { get; private set; }
        public byte[] Token { get; private set; }
        public Result ReturnValue { get; set; }
    }
}
