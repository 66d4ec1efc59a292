using Minolin.Sdk.Welnebex.Structure;
using Minolin.Sdk.Welnebex.WebSocket;
using System;
using System.Collections.Concurrent;
using System.Text;

namespace Minolin.Sdk.Welnebex
{
    /// <summary>
    /// ورودی کیت: شنونده وب سوکت که دستگاه ها به آن وصل می شوند
    /// <para>Listens on one port; each terminal upgrades to a WebSocket and names its serial in its
    /// first packet. A serial keeps one IDevice for the life of the listener, so a reconnect binds
    /// the new socket to the same object.</para>
    /// </summary>
    public class SDKWelnebex
    {
        private Http prvHttp;
        private readonly ConcurrentDictionary<string, WelnebexDevice> prvDevices = new ConcurrentDictionary<string, WelnebexDevice>();

        /// <summary>
        /// شنونده راه اندازی شده
        /// </summary>
        public bool IsInitializer { get; private set; }
        /// <summary>
        /// اولین اتصال یک سریال جدید
        /// </summary>
        public event ConnectedDevice ONewDeviceConnection;
        /// <summary>
        /// اتصال دوباره دستگاهی که سریال آن شناخته شده است
        /// </summary>
        public event ConnectedDevice OnConnected;
        public event SystemLog OnLogSystem;

        /// <summary>
        /// دستگاه متصل با این سریال، یا null
        /// </summary>
        public IDevice this[string serial]
            => serial != null && prvDevices.TryGetValue(serial, out var device) && device.IsConnected ? device : null;

        /// <summary>
        /// راه اندازی شنونده روی پورت
        /// </summary>
        public void Initializer(UInt16 port)
        {
            prvHttp = new Http();
            prvHttp.OnLogSystem += Log;
            prvHttp.Initialize(port);
            IsInitializer = true;
            Accept();
        }

        private void Log(string log, SystemLogType logType) => OnLogSystem?.Invoke(log, logType);

        private async void Accept()
        {
            while (true)
            {
                var request = await prvHttp.GetHttpRequestAsync();
                if (request != null)
                    Connect(request);
            }
        }

        private async void Connect(HttpRequest request)
        {
            try
            {
                var socket = await request.AcceptWebSocke();
                if (socket == null)
                {
                    request.Response.State = 400;
                    request.Response.StateMessage = "Bad Request";
                    await request.Response.Send();
                    return;
                }
                socket.OnLogSystem += Log;
                var data = await socket.ReceiveAsync();
                var hello = data == null ? null : TripleDESCrypto.Decrypt<Packet>(Encoding.UTF8.GetString(data));
                if (string.IsNullOrEmpty(hello?.Serial))
                {
                    Log("Connection without serial closed", SystemLogType.Error);
                    socket.Close();
                    return;
                }
                bool isNew = false;
                var device = prvDevices.GetOrAdd(hello.Serial, serial =>
                {
                    isNew = true;
                    var created = new WelnebexDevice(serial);
                    created.OnLogSystem += Log;
                    return created;
                });
                await device.Attach(socket);
                if (isNew)
                    ONewDeviceConnection?.Invoke(device);
                else
                    OnConnected?.Invoke(device);
            }
            catch (Exception ex)
            {
                Log("Connect " + ex.Message, SystemLogType.Error);
            }
        }
    }
}
