/*
 * Runs a small TCP listener that reads one chunk from each incoming connection, parses it as an
 * HTTP request and queues it for consumers. Initialize binds the socket and starts the accept
 * loop, which hands each connection to ConvertRequast without awaiting it, so several connections
 * can be read and parsed at the same time. Parsed requests go into an awaitable queue that
 * GetHttpRequestAsync drains, and each request object carries its connection socket. Close closes
 * the listening socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Minolin.Sdk.Welnebex.WebSocket
{
    class Http
    {
        private String[] _Methods;
        private volatile Socket _Socket;
        public String HttpVersion { get; set; }
        private AwaitableQueue<HttpRequest> _httpRequests;
        public Http()
        {
            _Methods = new String[]
            {
                "GET","PUT","HEAD","POST","DELETE","CONNECT","OPTIONS","TRACE"
            };
            _httpRequests = new AwaitableQueue<HttpRequest>();
        }
        
        public event SystemLog OnLogSystem;
        /// <summary>
        /// مقدار دهی پورت
        /// </summary>
        public void Initialize(UInt16 port)
        {
            // Listens on every IPv4 interface at the given port, with a backlog of 1500 pending
            // connections.
            _Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Any, Convert.ToInt32(port));
            _Socket.Bind(iPEndPoint);
            _Socket.Listen(1500);
            // Not awaited: GetClient is async void and keeps running after Initialize returns.
            GetClient();
        }
        /// <summary>
        /// Loops as long as the listener stays bound. A null result from AcceptAsync just moves on
        /// to the next accept.
        /// </summary>
        private async void GetClient()
        {
            do
            {
                Socket socket = await AcceptAsync();
                if(socket != null) ConvertRequast(socket);
                OnLogSystem?.Invoke("Next AcceptAsync",SystemLogType.Info);
            } while (_Socket.IsBound);
        }

        /// <summary>
        /// A single-pass state machine over the text. NextPart says which part is being read now,
        /// and FindPart collects a bit for each part that has been completed.
        /// </summary>
        private async void ConvertRequast(Socket socket)
        {
            OnLogSystem?.Invoke("ConvertRequast Start", SystemLogType.Info);
            StateHttpParts FindPart = StateHttpParts.None;
            StateHttpParts NextPart = StateHttpParts.Method;
            Byte[] data;
            try
            {
                data = await ReceiveAsync(socket);
            }
            catch (SocketException)
            {
                // The client reset the connection before its request arrived.
                socket.Close();
                return;
            }
            // A null result means EndReceive gave no count, and the socket is left as it is.
            if (data == null)
                return;
            // A zero-byte read gives an empty string, which the loop skips, so nothing is queued.
            String request = Encoding.UTF8.GetString(data);
            String method = String.Empty;
            String url = String.Empty;
            String version = String.Empty;
            String Body = String.Empty;
            Dictionary<String,String> Headers = new Dictionary<string, string>();
            StringBuilder builder = new StringBuilder();
            String HeaderKey = String.Empty;
            Boolean HeaderFind = false;
            Int32 Next = 0;
            while (Next < request.Length)
            {
                switch (NextPart)
                {
                    case StateHttpParts.Method:
                        // The method and the URL each end at the first space. The collected text
                        // becomes that part and the builder is reset.
                        if (request[Next] == ' ')
                        {
                            method = builder.ToString();
                            NextPart = StateHttpParts.Url;
                            FindPart = StateHttpParts.Method;
                            builder.Clear();
                        }
                        else
                        {
                            builder.Append(request[Next]);
                        }
                        break;
                    case StateHttpParts.Url:
                        if (request[Next] == ' ')
                        {
                            url = builder.ToString();
                            NextPart = StateHttpParts.Version;
                            FindPart |= StateHttpParts.Url;
                            builder.Clear();
                        }
                        else
                        {
                            builder.Append(request[Next]);
                        }
                        break;
                    case StateHttpParts.Version:
                        // A CR or LF ends the version. An LF right after a CR is skipped, so CRLF
                        // counts as one line end.
                        if (request[Next] == '\r' || request[Next] == '\n')
                        {
                            version = builder.ToString();
                            NextPart = StateHttpParts.Header;
                            FindPart |= StateHttpParts.Version;
                            builder.Clear();
                            if(request[Next] == '\r')
                                if (Next + 1 < request.Length && request[Next + 1] == '\n')
                                    Next += 1;
                        }
                        else
                        {
                            builder.Append(request[Next]);
                        }
                        break;
                    case StateHttpParts.Header:
                        // A line end closes a header only after a colon has been seen on that
                        // line, so later colons, as in "Host: a:80", stay in the value.
                        if ((request[Next] == '\r' || request[Next] == '\n') && HeaderFind)
                        {
                            if (request[Next] == '\r')
                                if (Next + 1 < request.Length && request[Next + 1] == '\n')
                                    Next += 1;
                            String HeaderValue = builder.ToString().Trim();
                            // Repeated header names are joined with ", " in arrival order. Keys
                            // keep their exact case and spacing; only values are trimmed.
                            if (Headers.TryGetValue(HeaderKey, out String PreviousValue))
                                Headers[HeaderKey] = PreviousValue + ", " + HeaderValue;
                            else
                                Headers.Add(HeaderKey, HeaderValue);
                            builder.Clear();
                            Int32 NextTwo = 1;
                            // Looks past the line end for another LF among the following CR/LF
                            // characters, which marks the blank line. Example: in "Host:
                            // x\r\n\r\nhi" the first CRLF is consumed, the scan finds '\r' and
                            // then '\n', Next lands on that LF, and after Next++ the body starts
                            // at 'h'.
                            while (Next + NextTwo < request.Length && ( request[Next + NextTwo] == '\r' || request[Next + NextTwo] == '\n'))
                            {
                                if (request[Next + NextTwo] == '\n')
                                {
                                    Next += NextTwo;
                                    NextPart = StateHttpParts.Body;
                                    FindPart |= StateHttpParts.Header;
                                    break;
                                }
                                NextTwo++;
                            }
                            HeaderFind = false;
                        }
                        else if (request[Next] == ':' && HeaderFind == false)
                        {
                            HeaderKey = builder.ToString();
                            builder.Clear();
                            HeaderFind = true;
                        }
                        else
                        {
                            builder.Append(request[Next]);
                        }
                        break;
                    case StateHttpParts.Body:
                        // The rest of the text is the body. Setting Next to the length ends the
                        // loop.
                        Body = request.Substring(Next);
                        Next = request.Length;
                        break;
                    default:throw new Exception();
                }
                Next++;
            }
            // HasFlag needs all three bits, so a request is queued only when the method, URL and
            // version were all read. Headers and body are optional.
            if (FindPart.HasFlag(StateHttpParts.Method | StateHttpParts.Url | StateHttpParts.Version))
            {
                HttpRequest httpRequest = new HttpRequest(method,url,Headers,Body,socket);
                _httpRequests.Add(httpRequest);
            }
            OnLogSystem?.Invoke("ConvertRequast Start", SystemLogType.Info);
        }

        public async Task<HttpRequest> GetHttpRequestAsync()
        {
            OnLogSystem?.Invoke("GetHttpRequestAsync Call", SystemLogType.Info);
            // Waits on the queue. When the await yields true, Current holds the request to return;
            // otherwise the result is null.
            if(await (IAwaiterCollection<HttpRequest>)_httpRequests)
            {
                OnLogSystem?.Invoke("GetHttpRequestAsync return", SystemLogType.Info);
                return _httpRequests.Current;
            }
            return null;
        }

        private async Task<Socket> AcceptAsync()
        {
            OnLogSystem?.Invoke("AcceptAsync Call", SystemLogType.Info);
            // The callback ends the accept on the listener passed as async state, and yields null
            // if that state is not a Socket.
            CTask<Socket> cTask = new CTask<Socket>((n) =>
             {
                 OnLogSystem?.Invoke("AcceptAsync return socket", SystemLogType.Info);
                 return (n.AsyncState as Socket)?.EndAccept(n);
             });
            _Socket.BeginAccept(cTask.AsyncCallback, _Socket);
            return await cTask;
        }

        private async Task<Byte[]> ReceiveAsync(Socket socket)
        {
            // Only one receive is issued, so the request is whatever arrived in that read, at most
            // 14336 bytes.
            var Buffer = new Byte[14336];
            CTask<Int32?> cTaskReseve = new CTask<Int32?>((n) =>
            {
                OnLogSystem?.Invoke("ReceiveAsync return Data", SystemLogType.Info);
                return (n.AsyncState as Socket)?.EndReceive(n);
            });
            socket.BeginReceive(Buffer,0,14336,SocketFlags.None,cTaskReseve.AsyncCallback,socket);
            Int32? Size = await cTaskReseve;
            if(Size is Int32 valid)
            {
                // Copies only the bytes that were actually received.
                return Buffer.Take(valid).ToArray();
            }
            return null;
        }
        public  void Close()
        {
            _Socket.Close();
        }
    }
}
