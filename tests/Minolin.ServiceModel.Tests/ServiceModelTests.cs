/*
 * Exercises the Solmevel.ServiceModel base classes with the commander contracts: SoapRestService
 * hosts, a WcfClientBase proxy with its event-based async pattern, and WcfSingletonServiceBase as
 * either host or client. Each test opens a host on a port from FreeAddress, calls it over
 * BasicHttpBinding or plain HTTP, asserts what the host recorded, and closes it in finally.
 * CommanderService and CommanderManager record incoming calls in public fields, while
 * CommanderProxy turns begin/end channel calls into a completed event through InvokeAsync, which
 * CallAsync waits for. Further tests cover service options, the REST endpoint with CORS, and
 * unreachable and busy ports.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Minolin.Time.Commander.Socket;
using Solmevel.ServiceModel;
using Xunit;

namespace Minolin.ServiceModel.Tests
{
    // 073's contracts served and called through the Solmevel.ServiceModel bases, the way 021
    // serves IClientSocket, 045 calls it and 076 is both sides of IDeviceManager.
    public class CommanderService : SoapRestService<ICommanderControl, BasicHttpBinding>, ICommanderControl
    {
        /// <summary>
        /// Last start time received by SetProcessSchedule; tests read it after the call returns.
        /// </summary>
        public TimeSpan Start;

        /// <summary>
        /// All three binding limits are raised to int.MaxValue; service options may be null, as
        /// several tests pass.
        /// </summary>
        public CommanderService(string address, ServiceOptionsClass serviceOptions)
            : base(address, new BindingOptionsClass { MaxBufferSize = int.MaxValue, MaxReceivedMessageSize = int.MaxValue, MaxItemsInObjectGraph = int.MaxValue }, serviceOptions)
        {
        }

        public bool SetProcessSchedule(TimeSpan startTime, TimeSpan period)
        {
            Start = startTime;
            return true;
        }

        public bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count)
        {
            // Returns false for a count of zero or less.
            return count > 0;
        }
    }

    public class RequestService : SoapRestService<ICommanderRequest, BasicHttpBinding>, ICommanderRequest
    {
        public bool AllowCors;
        public int Processed;

        public RequestService(string address)
            : base(address, null, null)
        {
        }

        /// <summary>
        /// Allows CORS only while AllowCors is set and the request comes from the single test
        /// origin; any other origin is refused.
        /// </summary>
        protected override void OnCorsRequest(CorsRequestArgs args)
        {
            args.IsAllowed = AllowCors && args.Origin == "http://web.test";
        }

        /// <summary>
        /// Interlocked because each request runs on a host thread while the test reads the count.
        /// </summary>
        public void Process() { Interlocked.Increment(ref Processed); }
        public void AutoTraffic() { }
        public void ProcessTraffic() { }
    }

    public class CommanderProxy : WcfClientBase<ICommanderControlClient, BasicHttpBinding>
    {
        /// <summary>
        /// The 20-second send timeout bounds how long a call to a closed or busy endpoint can
        /// block.
        /// </summary>
        public CommanderProxy(string address, bool useSynchronizationContext = false)
            : base(address, useSynchronizationContext, new BindingOptionsClass { SendTimeout = TimeSpan.FromSeconds(20) })
        {
        }

        /// <summary>
        /// Exposes the protected Channel so a test can abort it and check that the proxy still
        /// works afterwards.
        /// </summary>
        public ICommanderControlClient ClientChannel => Channel;

        public event EventHandler<SetProcessScheduleCompletedEventArgs> SetProcessScheduleCompleted;

        public bool SetProcessSchedule(TimeSpan startTime, TimeSpan period)
        {
            return Channel.SetProcessSchedule(startTime, period);
        }

        public bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count)
        {
            return Channel.SetBackupSchedule(startTime, period, count);
        }

        /// <summary>
        /// InvokeAsync gets a begin delegate that unpacks its argument array (startTime at a[0],
        /// period at a[1]) and an end delegate that packs the return value into results[0] for
        /// SetValues; the event and userState come back on completion.
        /// </summary>
        public void SetProcessScheduleAsync(TimeSpan startTime, TimeSpan period, object userState)
        {
            InvokeAsync(
                (a, callback, state) => Channel.BeginSetProcessSchedule((TimeSpan)a[0], (TimeSpan)a[1], callback, state),
                result => new object[] { Channel.EndSetProcessSchedule(result) },
                SetProcessScheduleCompleted, userState, startTime, period);
        }

        public class SetProcessScheduleCompletedEventArgs : OperationCompletedEventArgs
        {
            public bool Result { get; private set; }

            /// <summary>
            /// Reads the bool the end delegate put first; when the call fails, the closed-port test
            /// finds Result false, its default.
            /// </summary>
            protected override void SetValues(object[] results)
            {
                Result = (bool)results[0];
            }
        }
    }

    // Host or client of the same class, as 076's DeviceManager.
    public class CommanderManager : WcfSingletonServiceBase<ICommanderControl, BasicHttpBinding>, ICommanderControl
    {
        public TimeSpan Period;

        /// <summary>
        /// With isHost true the instance serves calls; with false, each operation forwards over
        /// Channel.
        /// </summary>
        public CommanderManager(bool isHost, string address, ServiceOptionsClass serviceOptions = null)
            : base(isHost, false, address, new BindingOptionsClass(), serviceOptions)
        {
        }

        public bool SetProcessSchedule(TimeSpan startTime, TimeSpan period)
        {
            if (!IsHost)
                return Channel.SetProcessSchedule(startTime, period);
            // Only the host records the period; a client returns the remote result instead.
            Period = period;
            return true;
        }

        public bool SetBackupSchedule(TimeSpan startTime, TimeSpan period, int count)
        {
            if (!IsHost)
                return Channel.SetBackupSchedule(startTime, period, count);
            // The host always throws here, so a client call with exception detail enabled comes
            // back as a fault naming this exception type.
            throw new ArgumentOutOfRangeException("count");
        }
    }

    public class ServiceModelTests
    {
        /// <summary>
        /// Subscribes before starting the call and waits up to 30 seconds for the completed event.
        /// It then unsubscribes so repeated calls on one proxy do not stack handlers. The start
        /// time sent is always one hour.
        /// </summary>
        static CommanderProxy.SetProcessScheduleCompletedEventArgs CallAsync(CommanderProxy proxy, object userState)
        {
            CommanderProxy.SetProcessScheduleCompletedEventArgs args = null;
            var done = new ManualResetEventSlim();
            EventHandler<CommanderProxy.SetProcessScheduleCompletedEventArgs> handler = (s, e) => { args = e; done.Set(); };
            proxy.SetProcessScheduleCompleted += handler;
            proxy.SetProcessScheduleAsync(TimeSpan.FromHours(1), TimeSpan.FromHours(4), userState);
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            proxy.SetProcessScheduleCompleted -= handler;
            return args;
        }

        /// <summary>
        /// Sends a raw HTTP request with an Origin header; a body is written only when json is
        /// non-null, so the OPTIONS request has none. GetResponse throws WebException on error
        /// statuses.
        /// </summary>
        static HttpWebResponse Send(string url, string method, string json, string origin)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Headers["Origin"] = origin;
            if (json != null)
            {
                request.ContentType = "application/json";
                var body = Encoding.UTF8.GetBytes(json);
                using (var stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            return (HttpWebResponse)request.GetResponse();
        }

        [Fact]
        public void SoapCallReachesSingletonHostThroughClientBase()
        {
            var address = CommanderSocketTests.FreeAddress();
            var service = new CommanderService(address, new ServiceOptionsClass { IncludeExceptionDetail = true, EnableMetaData = true });
            // Counted to prove the Opened and Closed events each fire exactly once across the
            // open, two calls and close.
            int opened = 0, closed = 0;
            service.Opened += (s, e) => opened++;
            service.Closed += (s, e) => closed++;
            service.Open();
            try
            {
                var proxy = new CommanderProxy(address);
                Assert.True(proxy.SetProcessSchedule(TimeSpan.FromHours(2), TimeSpan.FromHours(4)));
                Assert.Equal(TimeSpan.FromHours(2), service.Start);
                // The async call sends one hour, so Start moves from two hours to one and the user
                // state comes back unchanged.
                var args = CallAsync(proxy, "state");
                Assert.Null(args.Error);
                Assert.True(args.Result);
                Assert.Equal("state", args.UserState);
                Assert.Equal(TimeSpan.FromHours(1), service.Start);
                proxy.Close();
            }
            finally
            {
                service.Close();
            }
            // Checked after finally so the count includes the Close.
            Assert.Equal(1, opened);
            Assert.Equal(1, closed);
        }

        class CountingContext : SynchronizationContext
        {
            public int Posts;

            /// <summary>
            /// Counts each post, then lets the base class queue the callback so the completion
            /// still runs.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Increment(ref Posts);
                base.Post(d, state);
            }
        }

        [Fact]
        public void AsyncCompletionGoesToCallersContextOnlyWhenAsked()
        {
            var address = CommanderSocketTests.FreeAddress();
            var service = new CommanderService(address, null);
            service.Open();
            // Saved so the test thread's context is restored in finally for later tests.
            var previous = SynchronizationContext.Current;
            var context = new CountingContext();
            try
            {
                SynchronizationContext.SetSynchronizationContext(context);
                // A proxy created with useSynchronizationContext true under the counting context
                // must post its completion exactly once.
                Assert.Null(CallAsync(new CommanderProxy(address, true), null).Error);
                Assert.Equal(1, context.Posts);
                // A proxy created without the flag must not post, so the count stays at one.
                Assert.Null(CallAsync(new CommanderProxy(address), null).Error);
                Assert.Equal(1, context.Posts);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
                service.Close();
            }
        }

        [Fact]
        public void ServiceOptionsSendExceptionDetailAndPublishWsdl()
        {
            var address = CommanderSocketTests.FreeAddress();
            // A SoapRestService host would do, but Mono cannot write the WSDL of its REST endpoint.
            var service = new CommanderManager(true, address, new ServiceOptionsClass { IncludeExceptionDetail = true, EnableMetaData = true });
            service.Open();
            try
            {
                // SetBackupSchedule on the host throws; with IncludeExceptionDetail the fault
                // carries an ExceptionDetail whose Type is the exception's full type name.
                var fault = Assert.Throws<FaultException<ExceptionDetail>>(() => new CommanderProxy(address).SetBackupSchedule(TimeSpan.Zero, TimeSpan.Zero, 1));
                Assert.Equal(typeof(ArgumentOutOfRangeException).FullName, fault.Detail.Type);
                // EnableMetaData publishes WSDL at the base address with the wsdl query, which
                // lists the contract's operations.
                using (var wsdl = new WebClient())
                    Assert.Contains("SetProcessSchedule", wsdl.DownloadString(address + "?wsdl"));
            }
            finally
            {
                service.Close();
            }
        }

        [Fact]
        public void RestEndpointRunsJsonRequestAndAnswersCorsAsAllowed()
        {
            var address = CommanderSocketTests.FreeAddress();
            var service = new RequestService(address) { AllowCors = true };
            service.Open();
            try
            {
                // A JSON POST to rest/Process runs Process once and echoes the allowed origin in
                // Access-Control-Allow-Origin.
                using (var response = Send(address + "rest/Process", "POST", "{}", "http://web.test"))
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Equal("http://web.test", response.Headers["Access-Control-Allow-Origin"]);
                }
                Assert.Equal(1, service.Processed);
                // A preflight OPTIONS answers with the allowed methods and does not run Process,
                // so the count stays at one.
                using (var response = Send(address + "rest/Process", "OPTIONS", null, "http://web.test"))
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    Assert.Contains("PUT", response.Headers["Access-Control-Allow-Methods"]);
                }
                Assert.Equal(1, service.Processed);
                // With CORS refused the POST still runs (count two), but the response carries no
                // allow-origin header.
                service.AllowCors = false;
                using (var response = Send(address + "rest/Process", "POST", "{}", "http://web.test"))
                    Assert.Null(response.Headers["Access-Control-Allow-Origin"]);
                Assert.Equal(2, service.Processed);
            }
            finally
            {
                service.Close();
            }
        }

        [Fact]
        public void ClosedPortIsReportedAndClientRecoversWithNewChannel()
        {
            var address = CommanderSocketTests.FreeAddress();
            // Nothing listens on this port yet, so the synchronous call throws
            // EndpointNotFoundException.
            var proxy = new CommanderProxy(address);
            Assert.Throws<EndpointNotFoundException>(() => proxy.SetProcessSchedule(TimeSpan.Zero, TimeSpan.Zero));
            // The async path reports the same failure in Error instead of throwing, keeps user
            // state 7 and leaves Result false.
            var args = CallAsync(proxy, 7);
            Assert.IsType<EndpointNotFoundException>(args.Error);
            Assert.Equal(7, args.UserState);
            Assert.False(args.Result);

            var service = new CommanderService(address, null);
            service.Open();
            try
            {
                // The same proxy that failed works once a host is up on that address.
                Assert.Null(CallAsync(proxy, 8).Error);
                ((ICommunicationObject)proxy.ClientChannel).Abort();
                // After its channel is aborted the proxy must still complete a call, so Channel
                // cannot hand back the aborted channel.
                Assert.True(proxy.SetProcessSchedule(TimeSpan.FromHours(5), TimeSpan.Zero));
                Assert.Equal(TimeSpan.FromHours(5), service.Start);
            }
            finally
            {
                service.Close();
            }
        }

        [Fact]
        public void HostOnBusyPortFaultsAndClosesWithoutError()
        {
            // Keeps this port bound so the service cannot take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
                var service = new CommanderService(address, null);
                int faulted = 0;
                service.Faulted += (s, e) => faulted++;
                // Open fails on the busy port and raises Faulted once; the following Close must
                // not throw.
                Assert.ThrowsAny<Exception>(() => service.Open());
                Assert.Equal(1, faulted);
                service.Close();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void SingletonServiceBaseClientReachesItsHost()
        {
            var address = CommanderSocketTests.FreeAddress();
            var host = new CommanderManager(true, address);
            host.Open();
            try
            {
                var client = new CommanderManager(false, address);
                // The client instance forwards the call; only the host stores the 30-minute
                // period.
                Assert.True(client.SetProcessSchedule(TimeSpan.Zero, TimeSpan.FromMinutes(30)));
                Assert.Equal(TimeSpan.FromMinutes(30), host.Period);
                client.Close();
            }
            finally
            {
                host.Close();
            }
        }
    }
}
