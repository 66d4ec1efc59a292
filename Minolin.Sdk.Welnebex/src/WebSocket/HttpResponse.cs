/*
 * Serializes a status line, optional headers and a UTF-8 body into one buffer and writes it to the
 * socket with a single asynchronous send. The send uses BeginSend with a CTask callback whose
 * lambda calls EndSend, and the method awaits that CTask. After sending, the socket is closed
 * unless the status is 101.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.IO;

namespace Minolin.Sdk.Welnebex.WebSocket
{
    internal class HttpResponse
    {
        private Socket _Socket;
        internal HttpResponse(string method, string url, Socket socket)
        {
            Method = method;
            Url = url;
            _Socket = socket;
        }

        /// <summary>
        /// نام متد ها 
        /// </summary>
        public string Method { get; }
        public string Url { get; }
        public Dictionary<string, string> Headers { get; set; }
        public string Body { get; set; }
        public int State { get; set; }
        public string StateMessage { get; set; }
        public async Task Send()
        {
            byte[] respanceBody = null;
            // An empty or null Body yields no body bytes and no Content-Length line.
            if (!string.IsNullOrEmpty(Body))
                respanceBody = Encoding.UTF8.GetBytes(Body);

            string respance
                 = string.Format("HTTP/1.1 {0} {1}\r\n", State, StateMessage);
            // When Headers is null, Content-Length, Date and Server are all skipped, so a body
            // would go out without a length.
            if (Headers != null)
            {
                if (respanceBody != null)
                {
                    respance += string.Format("Content-Length: {0}\r\n", respanceBody.Length);
                }
                respance += "Date: " + DateTime.Now.ToUniversalTime().ToString("ddd, dd MMM yyy HH:mm:ss") + " GMT\r\n";
                respance += "Server: CalviTro\r\n";
                foreach (var Key in Headers.Keys)
                {
                    respance += Key + ": " + Headers[Key] + "\r\n";
                }
            }
            // The blank line ends the header block; body bytes follow directly in the same buffer.
            respance += "\r\n";
            var respanceHeader = Encoding.UTF8.GetBytes(respance);
            using (var ms = new MemoryStream())
            {
                ms.Write(respanceHeader, 0, respanceHeader.Length);
                if (respanceBody != null)
                    ms.Write(respanceBody, 0, respanceBody.Length);

                CTask<int> cTaskReseve = new CTask<int>((n) =>
                {
                    return (n.AsyncState as Socket).EndSend(n);
                });
                _Socket.BeginSend(ms.ToArray(), 0, (int)ms.Length, SocketFlags.None
                   , cTaskReseve.AsyncCallback, _Socket);
                await cTaskReseve;
            }
            // Any status except 101 ends the connection after this one response.
            if (State != 101)
            {
                _Socket.Close();
            }

        }
    }




}
