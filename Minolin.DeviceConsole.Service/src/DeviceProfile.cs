using Minolin.DeviceConsole.Service.PlugIn;
using System;
using Client=Minolin.DeviceConsole.ClientSocket;
using System.Threading;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>
    /// Links a loaded plug-in instance to its device type and plug-in key.
    /// </summary>
    class DeviceProfile
    {
        public DeviceProfile(int deviceTypeID, string plugInKey,IDevicePlugIn plugInInstance)
        {
            this.DeviceTypeID = deviceTypeID;
            this.PlugInKey = plugInKey;
            this.Device = plugInInstance;
        }

        public string PlugInKey { get; private set; }

        public int DeviceTypeID { get; private set; }

        public IDevicePlugIn Device { get; private set; }

        /// <summary>
        /// Runs func only when no other RunSafe call on this profile is in progress; a concurrent
        /// caller gets SocketOperatinProcessing at once instead of waiting.
        /// </summary>
        public ClientSocket.Result RunSafe(Func<ClientSocket.Result> func)
        {
            // The flag moves from 0 to -1 atomically so that only one caller wins.
            if (Interlocked.CompareExchange(ref this.prvIsAquired, -1, 0) == 0)
            {
                // The flag goes back to 0 even when func throws, so later calls still run.
                try
                {
                    return func.Invoke();
                }
                finally
                {
                    this.prvIsAquired = 0;
                }
            }
            else
            {
                // *** Another operation is Progressing***
                return ClientSocket.Result.SocketOperatinProcessing;
            }
        }

        /// <summary>The same guard for device calls that hand back several values.</summary>
        public object[] RunSafe(Func<object[]> func)
        {
            if (Interlocked.CompareExchange(ref this.prvIsAquired, -1, 0) == 0)
            {
                try
                {
                    return func.Invoke();
                }
                finally
                {
                    this.prvIsAquired = 0;
                }
            }
            return new object[] { ClientSocket.Result.SocketOperatinProcessing, null };
        }

        /// <summary>The same guard for device calls that give the plug-in's result.</summary>
        public Result RunSafe(Func<Result> func)
        {
            if (Interlocked.CompareExchange(ref this.prvIsAquired, -1, 0) == 0)
            {
                try
                {
                    return func.Invoke();
                }
                finally
                {
                    this.prvIsAquired = 0;
                }
            }
            return Result.Busy;
        }

        /// <summary>The same guard for device calls that give nothing back (ending an operation).</summary>
        public void RunSafe(System.Action action)
        {
            RunSafe(() => { action(); return (object[])null; });
        }

        private int prvIsAquired;

        public int? DeviceCustomID { get; set; }

        public string DeviceName
        {
            get; set;
        }
    }
   
}
