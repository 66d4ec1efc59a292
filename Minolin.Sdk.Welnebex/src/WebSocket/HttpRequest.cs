/*
 * Holds one parsed HTTP request and can turn its connection into a WebSocket. IsWebSocke accepts a
 * request only when Connection lists an Upgrade token and Upgrade is websocket. AcceptWebSocke
 * then requires the key and version headers, hashes the key, answers 101 through the paired
 * HttpResponse and wraps the same socket. The SHA1 instance is static and shared by every request
 * under one lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.IO;

namespace Minolin.Sdk.Welnebex.WebSocket
{
    internal class HttpRequest
    {
        /// <summary>
        /// Created on the first handshake and reused; the lock serializes ComputeHash, since one
        /// hash object must not be used by two threads at once.
        /// </summary>
        private static SHA1 _SHA1;
        private static readonly object _SHA1Lock = new object();
        private const string SHA1_GUID_KEY = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private Socket _Socket;
        #region Internal
        internal HttpRequest(string method, string url, Dictionary<string, string> headers, string body, Socket socket)
        {
            Method = method;
            Url = url;
            Headers = headers;
            Body = body;
            Response = new HttpResponse(method, url, socket);
            _Socket = socket;
        }
        #endregion

        #region public
        public string Method { get; }
        public string Url { get; }
        public Dictionary<string, string> Headers { get; }
        public string Body { get; }
        public HttpResponse Response { get; }
        public bool IsWebSocke()
        {
            if (Headers?.ContainsKey("Connection") ?? false)
            {
                var connection = Headers["Connection"];
                // Connection may carry several comma-separated tokens, such as "keep-alive,
                // Upgrade"; each is trimmed and compared ignoring case.
                if (connection != null && Array.Exists(connection.Split(','), t => string.Equals(t.Trim(), "Upgrade", StringComparison.OrdinalIgnoreCase)))
                {
                    if (Headers?.ContainsKey("Upgrade") ?? false)
                    {
                        var upgrade = Headers["Upgrade"];
                        // Unlike the Connection token, this comparison is case-sensitive after
                        // trimming.
                        if (upgrade?.Trim() == "websocket")
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public async Task<WebSocket> AcceptWebSocke()
        {
            if (IsWebSocke())
            {
                if (Headers.ContainsKey("Sec-WebSocket-Key")
                    && Headers.ContainsKey("Sec-WebSocket-Version"))
                {
                    // The accept value is Base64 of SHA-1 over the client key text followed by the
                    // fixed GUID.
                    var key = Encoding.UTF8.GetBytes(Headers["Sec-WebSocket-Key"] + SHA1_GUID_KEY);
                    lock (_SHA1Lock)
                    {
                        if (_SHA1 == null)
                        {
                            _SHA1 = SHA1.Create();
                        }
                        key = _SHA1.ComputeHash(key);
                    }
                    if (Response.Headers == null)
                    {
                        Response.Headers = new Dictionary<string, string>();
                    }
                    // byte.Parse throws for a non-numeric version or one above 255, before any
                    // response is written.
                    var version = byte.Parse(Headers["Sec-WebSocket-Version"]);
                    Response.Headers.Add("Connection", "Upgrade");
                    Response.Headers.Add("Upgrade", "websocket");
                    Response.Headers.Add("Sec-WebSocket-Accept", Convert.ToBase64String(key));
                    // Status 101 keeps HttpResponse.Send from closing the socket, which the
                    // WebSocket then reuses.
                    Response.State = 101;
                    Response.StateMessage = "Switching Protocols";
                    await Response.Send();
                    return new WebSocket(_Socket, Headers["Sec-WebSocket-Key"], version);
                }
            }
            return null;
        }
        #endregion

    }
}
