/*
 * Binds a UDP socket to every local address on the given port as it is constructed and starts an
 * endless receive loop. Each datagram's bytes, with the sender's IP address as text, go to the
 * dispatch callback the caller supplies.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace VelteVia
{
    /// <summary>
    /// Listens on the CCommands port for what the terminals send: answers to commands, live
    /// traffic and server-mode requests.
    /// </summary>
    public class UDPReceiver
    {
        public delegate void OnlineEventHandler(string traffic, string deviceIP);
        public delegate void ServerModeEventHandler(byte[] data, CUDP.ServerModeDataType dataType, ulong? personelCode, CUDP.ServerModeCommand command, string IP);

        private readonly UdpClient prvClient;
        private readonly Action<byte[], string> prvDispatch;

        internal UDPReceiver(int port, Action<byte[], string> dispatch)
        {
            prvDispatch = dispatch;
            prvClient = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            // Receive is async void, so the constructor returns at its first await and dispatch
            // then runs on the continuations.
            Receive();
        }

        private async void Receive()
        {
            while (true)
            {
                UdpReceiveResult result;
                try
                {
                    result = await prvClient.ReceiveAsync();
                }
                catch (SocketException)
                {
                    // A socket error on one receive is skipped and the loop waits for the next
                    // datagram.
                    continue;
                }
                prvDispatch(result.Buffer, result.RemoteEndPoint.Address.ToString());
            }
        }
    }
}
