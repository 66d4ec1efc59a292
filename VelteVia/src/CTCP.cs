/*
 * Accepts TCP connections and keeps each socket in a shared static dictionary, keyed by the remote
 * IP string. Each accepted socket gets its own read loop. The loop reads a 20-byte header, then a
 * body whose length is taken from header bytes 18-19, and passes the whole packet with the IP to
 * the dispatch callback. When the stream ends or throws, the entry is removed only while it still
 * maps to that same socket.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace VelteVia
{
    /// <summary>
    /// TCP mode: the terminals connect to this listener; each socket is kept by the terminal's IP
    /// for CUDP to send on, and what it reads is framed by the 20-byte header and its body length.
    /// </summary>
    public class CTCP
    {
        public delegate void TcpEventHandler(string IP);

        public static ConcurrentDictionary<string, Socket> sockets_dic = new ConcurrentDictionary<string, Socket>();

        private readonly TcpListener prvListener;
        private readonly TcpEventHandler prvConnected;
        private readonly Action<byte[], string> prvDispatch;

        internal CTCP(int port, TcpEventHandler connected, Action<byte[], string> dispatch)
        {
            prvConnected = connected;
            prvDispatch = dispatch;
            prvListener = new TcpListener(IPAddress.Any, port);
            prvListener.Start();
            Accept();
        }

        private async void Accept()
        {
            while (true)
            {
                var socket = await prvListener.AcceptSocketAsync();
                var ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
                // A second connection from the same IP overwrites the entry, so sends go to the
                // newest socket. The older read loop's removal then leaves the newer entry alone.
                sockets_dic[ip] = socket;
                prvConnected?.Invoke(ip);
                Read(socket, ip);
            }
        }

        private async void Read(Socket socket, string ip)
        {
            try
            {
                // Passing true makes disposing the stream also close the socket.
                using (var stream = new NetworkStream(socket, true))
                {
                    byte[] header;
                    while ((header = await ReadExact(stream, 20)) != null)
                    {
                        // Big-endian length, for example header[18]=1, header[19]=4 gives
                        // 20+260=280 bytes; at most 20+65535.
                        var packet = new byte[20 + header[18] * 256 + header[19]];
                        Array.Copy(header, packet, 20);
                        // A zero-length body returns an empty array at once because the loop never
                        // runs.
                        var body = await ReadExact(stream, packet.Length - 20);
                        if (body == null)
                            break;
                        Array.Copy(body, 0, packet, 20, body.Length);
                        prvDispatch(packet, ip);
                    }
                }
            }
            catch (Exception) { }
            ((ICollection<KeyValuePair<string, Socket>>)sockets_dic).Remove(new KeyValuePair<string, Socket>(ip, socket));
        }

        private static async Task<byte[]> ReadExact(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
                if ((n = await stream.ReadAsync(buffer, read, count - read)) == 0)
                    return null;
            return buffer;
        }
    }

    /// <summary>
    /// TCP client mode: connections this side opens to the terminals, kept by IP.
    /// </summary>
    public class CTCP_Client
    {
        public static ConcurrentDictionary<string, TcpClient> tcp_client_dic = new ConcurrentDictionary<string, TcpClient>();
    }
}
