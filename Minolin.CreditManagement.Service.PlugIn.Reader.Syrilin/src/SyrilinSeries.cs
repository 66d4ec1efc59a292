/*
 * Bridges Syrilin card readers on UDP to the plug-in host as IReaderPlugIn instances, one
 * SyrilinSeries per reader identified by IP address and port. All instances share one static
 * CCommands object, which the first Connect builds and the last Disconnect drops. Connect probes
 * the device on a pool thread, registers the instance by IP in the static Instances map on
 * success, reports the connection state and starts a one-shot ten-second timer; its
 * CheckAndReconnect callback probes again and re-arms the timer. Requests the device starts arrive
 * in the static OnServerModeDeviceDispatcher, which routes them by sender IP to the matching
 * instance. That instance turns card reads into OnCardDrown events and answers each handled
 * command back to the device.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using Solmevel;
using Solmevel.PlugInManagement;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using VelteVia;

namespace Minolin.CreditManagement.Service.PlugIn.Reader.Syrilin
{
    /// <summary>
    /// The attribute name matches the value returned by PlugInKey.
    /// </summary>
    [PlugIn("SyrilinSeries")]
    public class SyrilinSeries : Solmevel.PlugInManagement.PlugIn, IReaderPlugIn
    {
        /// <summary>
        /// Raised for each card read from the device, with the card number passed as a decimal
        /// string.
        /// </summary>
        public event CardDrownEventHandler OnCardDrown;
        /// <summary>
        /// Registered readers keyed by device IP and shared by all instances; the static dispatcher
        /// uses it to route device traffic, and Disconnect drops the SDK once it is empty.
        /// </summary>
        private static ConcurrentDictionary<string, SyrilinSeries> Instances = new ConcurrentDictionary<string, SyrilinSeries>();


        /// <summary>
        /// Last state passed to OnConnectionState, exposed through the ConnectionState property.
        /// </summary>
        private ConnectionState prvConnectionState;
        /// <summary>
        /// Created by the first Connect and set back to null by the last Disconnect;
        /// CheckAndReconnect does nothing while it is null.
        /// </summary>
        private static CCommands SyrilinSDK = null;
        // One lock for all readers: they share the one SyrilinSDK listener.
        private static readonly object SyrilinSDKLock = new object();
        /// <summary>
        /// Blocking mode and timeout handed to most SDK calls made here.
        /// </summary>
        private static bool IsBlocking = true;
        private static int BlockingTimeout = 2000;

        public int DeviceID { get; set; }
        public int Port { get; set; }
        public string IPAddress { get; set; }
        
        /// <summary>
        /// Returns an empty list, so the reader declares no supported types.
        /// </summary>
        public List<SupportedType> GetSupportedTypes()
        {
            List<SupportedType> types = new List<SupportedType>();

            return types;
        }

        /// <summary>
        /// Adds a Critical result for IPAddress when any row in parameterValues has the same IP as
        /// this reader, e.g. rows for readers A and B while this one is B. Any reads rows in order
        /// and stops at the first match. Each row it visits writes its IP and Port into the
        /// properties, so the original values are saved first and written back at the end. A Port
        /// cell that is not a valid ushort string makes ushort.Parse throw out of this method.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
            SendMessage($"Syrilin {IPAddress} {typeof(IPv4)}",MessageType.Debug);
            var ip = IPAddress;
            var port = (ushort)Port;
            if (parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                var nIp = (string)n["IPAddress"];
                var nPort = ushort.Parse((string)n["Port"]);
                Port = nPort;
                IPAddress = (string)n["IPAddress"];
                return nIp == ip;
            }))
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Critical, "IPAddress"));
            }
            IPAddress = ip.ToString();
            Port = port;
        }

        /// <summary>
        /// Stores the new state before raising ConnectionStateChanged, so handlers that read
        /// ConnectionState see the new value.
        /// </summary>
        private void OnConnectionState(ConnectionState connectionState)
        {
            prvConnectionState = connectionState;
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(prvConnectionState));
        }

        private void CardDrown(CardDrawnEventArgs arg)
        {
            OnCardDrown?.Invoke(this, arg);
        }

        /// <summary>
        /// Identifies the reader by its IP and port joined with a colon.
        /// </summary>
        public override string UniqueKey { get => IPAddress + ":" + Port.ToString(); }
        public override string Description { get => "Card Reader Syrilin"; }
        public override string PlugInKey { get => "SyrilinSeries"; }
        public override Version Version { get => new Version(1,0,0,0); }

        
        /// <summary>
        /// Returns at once; the SDK creation, the probe and the timer setup run on a thread-pool
        /// thread. The outcome is reported only through ConnectionStateChanged or, on an exception,
        /// an error message.
        /// </summary>
        public void Connect()
        {          
            ThreadPool.QueueUserWorkItem(n =>
            {
                try
                {
                    var result = CUDP.ResultCode.Success;
                    // Creating the SDK and probing under the shared lock means two readers
                    // connecting at once build only one CCommands.
                    lock (SyrilinSDKLock)
                    {
                        if (SyrilinSDK == null)
                        {
                            CCommands.Protocol = CUDP.ProtocolType.UDP;
                            // The SDK listens on the port one below the device port, e.g. device
                            // port 5005 gives 5004; because it is built once, the first reader to
                            // connect fixes this port for all readers.
                            SyrilinSDK = new CCommands(Port-1, OnLiveTrafficLogDispatcher, OnServerModeDeviceDispatcher, s => { });
                        }
                        result = SyrilinSDK.ShowDatabaseIcon((byte)CUDP.OperationCode.RDEnterQuery, IPAddress, Port, IsBlocking, BlockingTimeout, 3);
                    }
                    if (result == CUDP.ResultCode.Success)
                    {
                        OnConnectionState(ConnectionState.Connected);
                        // The first instance registered for an IP keeps the entry; a later reader
                        // with the same IP is not added.
                        if (!Instances.ContainsKey(IPAddress))
                        {
                            Instances.TryAdd(IPAddress, this);
                        }
                    }
                    else
                    {
                        OnConnectionState(ConnectionState.Failed);
                    }
                    // Each instance creates its timer once and afterwards only re-arms it; a due
                    // time of 10000 ms with period -1 fires CheckAndReconnect a single time.
                    if (TimerReconect == null)
                    {
                        TimerReconect = new Timer(CheckAndReconnect);
                    }
                    TimerReconect.Change(10000, -1);
                }
                catch (Exception ex)
                {
                    SendMessage($"Connection Error- unreachable network :{ex}", Solmevel.PlugInManagement.MessageType.Error);
                }
            });
        }

        /// <summary>
        /// Live traffic logs from the SDK are received and ignored.
        /// </summary>
        public static void OnLiveTrafficLogDispatcher(string traffic, string deviceIP)
        {

        }
        /// <summary>
        /// Called by the SDK for every request a device starts; the sender IP is trimmed before the
        /// lookup. An unknown sender is logged through the first registered instance, or dropped
        /// silently when no instance is registered.
        /// </summary>
        private static void OnServerModeDeviceDispatcher(byte[] data, CUDP.ServerModeDataType dataType, ulong? personelCode, CUDP.ServerModeCommand command, string IP)
        {
            if (Instances.TryGetValue(IP.Trim(), out SyrilinSeries series))
            {
                series.OnServerModeDevice(data, dataType, personelCode, command, IP);
            }
            else
            {
                if (Instances.Count > 0)
                    Instances.First().Value.SendMessage($"Server Mode Device Dispatcher {IP}", MessageType.Debug);
            }
        }
        /// <summary>
        /// Handles one request from this instance's device. Card commands raise OnCardDrown and
        /// show args.Message on the device, while admin and personnel commands are answered with a
        /// fixed authentication mode. Commands not listed get no reply, and exceptions are logged
        /// at debug level instead of being rethrown into the SDK.
        /// </summary>
        private void OnServerModeDevice(byte[] data, CUDP.ServerModeDataType dataType, ulong? personelCode, CUDP.ServerModeCommand command, string IP)
        {
            try
            {
                if (IP == IPAddress)
                {
                    Random rnd = new Random();

                    switch (command)
                    {
                        case CUDP.ServerModeCommand.SMGetAdminOK:
                            clsUserInfo UserInfoAdmin = new clsUserInfo();

                            // Answers the admin request with an empty clsUserInfo and logs it as a
                            // bypass.
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress, Port, IsBlocking, BlockingTimeout, 3, command, false, UserInfoAdmin, true);
                            SendMessage("By pass Admin", MessageType.Debug);

                            break;
                        case CUDP.ServerModeCommand.SMVerfyCard:
                            clsUserInfo UserInfoCard = new clsUserInfo();
                            long cardNumber = 0;
                            // The bytes are read big-endian into one number, e.g. {0x01, 0x2C}
                            // gives 1*256+44 = 300.
                            for (int i = 0; i < data.Length; i++)
                            {
                                cardNumber = cardNumber * 256 + data[i];
                            }
                            // The device is answered only after the OnCardDrown subscribers have
                            // run, and the text shown is args.Message as they left it.
                            CardDrawnEventArgs args = new CardDrawnEventArgs(cardNumber.ToString(), 1);
                            CardDrown(args);
                            bool finfer = false;
                            UserInfoCard.AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardOnly;
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress, Port, true, BlockingTimeout, 3, command, finfer, UserInfoCard, true);
                            SyrilinSDK.ShowMessage(args.Message, 3, IPAddress, Port, IsBlocking, BlockingTimeout, 3);
                            break;
                        // Decodes the card and raises the event as SMVerfyCard does, but passes 5
                        // instead of 3 as the last argument of both SDK calls.
                        case CUDP.ServerModeCommand.SMIDSearchCard:
                            clsUserInfo UserInfoCardSearch = new clsUserInfo();
                            long searchCardNumber = 0;
                            for (int i = 0; i < data.Length; i++)
                            {
                                searchCardNumber = searchCardNumber * 256 + data[i];
                            }

                            CardDrawnEventArgs args1 = new CardDrawnEventArgs(searchCardNumber.ToString(), 1);
                            CardDrown(args1);
                            bool finfer1 = false;
                            SendMessage("Match CardID With PersonnelID", MessageType.Debug);
                            UserInfoCardSearch.AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardOnly;
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress, Port, true, BlockingTimeout, 5, command, finfer1, UserInfoCardSearch, true);
                            SyrilinSDK.ShowMessage(args1.Message, 3, IPAddress, Port, IsBlocking, BlockingTimeout, 5);
                            break;
                        // Each personnel search is answered with a new PersonnelID from Random and
                        // the authentication mode set in its own case.
                        case CUDP.ServerModeCommand.SMIDSearchPersonnel:
                            clsUserInfo UserInfoPersonnel = new clsUserInfo();
                            UserInfoPersonnel.PersonnelID = rnd.Next();
                            UserInfoPersonnel.AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardPlusFingerprint;
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress.ToString(), Port, IsBlocking, BlockingTimeout, 3, command, false, UserInfoPersonnel, true);
                            break;
                        case CUDP.ServerModeCommand.SMIDSearchPersonnelPlusFingerprint:
                            clsUserInfo UserInfoPersonnelPlusFingerprint = new clsUserInfo();
                            UserInfoPersonnelPlusFingerprint.PersonnelID = rnd.Next();
                            UserInfoPersonnelPlusFingerprint.AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardPlusFingerprint;
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress.ToString(), Port, IsBlocking, BlockingTimeout, 3, command, false, UserInfoPersonnelPlusFingerprint, true);

                            break;
                        case CUDP.ServerModeCommand.SMIDSearchPersonnelPlusFingerprintPlusAdmin:
                            clsUserInfo UserInfoPersonnelPlusFingerprintPlusAdmin = new clsUserInfo();
                            UserInfoPersonnelPlusFingerprintPlusAdmin.PersonnelID = rnd.Next();
                            UserInfoPersonnelPlusFingerprintPlusAdmin.AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardPlusAdmin;
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress.ToString(), Port, IsBlocking, BlockingTimeout, 3, command, false, UserInfoPersonnelPlusFingerprintPlusAdmin, true);
                            break;
                        case CUDP.ServerModeCommand.SMIDSearchAndFetchPersonnel:
                            clsUserInfo UserInfoAndFetchPersonnel = new clsUserInfo();
                            UserInfoAndFetchPersonnel.PersonnelID = rnd.Next();
                            UserInfoAndFetchPersonnel.AuthenticationMode = CUDP.AuthenticationMode.AuthenticationCardOnly;
                            SyrilinSDK.ServerModeSendResultToDevice(IPAddress, Port, IsBlocking, BlockingTimeout, 3, command, false, UserInfoAndFetchPersonnel, true);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                SendMessage($"ServerMode Exception Message:{ex.Message} InnerException:{ex.InnerException?.Message} dataType:{dataType}", MessageType.Debug);
            }
        }

        public ConnectionState ConnectionState => prvConnectionState;
        /// <summary>
        /// Unregisters this reader and logs whether an entry was removed. Once no reader is left,
        /// it drops the shared SDK so the next Connect builds a new one, listening on a port
        /// derived from that reader's Port.
        /// </summary>
        public void Disconnect()
        {
            Instances.TryRemove(IPAddress, out var ins);
            SendMessage($"{IPAddress} syrilin:{ins != null } Disconect", MessageType.Error);
            if (Instances.Count == 0)
            {
                SyrilinSDK = null;
            }
        }

        Timer TimerReconect = null;
        /// <summary>
        /// Timer callback. It stops the timer while it queries the device status so runs cannot
        /// overlap, updates the state and the registration as Connect does, then re-arms the timer
        /// for another ten seconds. While SyrilinSDK is null it does nothing and the timer is not
        /// re-armed.
        /// </summary>
        public void CheckAndReconnect(object s)
        {
            if (SyrilinSDK != null)
            {
                try
                {
                    TimerReconect.Change(-1, -1);

                    var result = CUDP.ResultCode.Success;
                    lock (this)
                    {
                        result = SyrilinSDK.ShowDatabaseIcon((byte)CUDP.OperationCode.RDQueryStatus, IPAddress, Port, IsBlocking, BlockingTimeout, 3);
                    }
                    if (result == CUDP.ResultCode.Success)
                    {
                        OnConnectionState(ConnectionState.Connected);
                        if (!Instances.ContainsKey(IPAddress))
                        {
                            Instances.TryAdd(IPAddress, this);
                        }
                    }
                    else
                    {
                        OnConnectionState(ConnectionState.Failed);
                    }
                    TimerReconect.Change(10000, -1);
                }
                catch (Exception ex)
                {
                    SendMessage($"CheckAndReconnect Exception: {ex}", Solmevel.PlugInManagement.MessageType.Debug);
                }
            }
        }

        private const int CountTry = 3;

        /// <summary>
        /// Raised by OnConnectionState after every probe, even when the state has not changed.
        /// </summary>
        public event ConnectionStateChangedEventHandler ConnectionStateChanged;
    }
}
