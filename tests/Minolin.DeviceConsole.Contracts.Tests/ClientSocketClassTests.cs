/*
 * Opens a small WCF host that serves one operation under the client proxy's contract name and
 * namespace, so a ClientSocketClass pointed at it can run its event-based async pattern end to
 * end. The test starts HtmlPageAsync, waits on a reset event set by the HtmlPageCompleted handler,
 * checks that no error came back and reads the page stream.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Minolin.DeviceConsole.ClientSocket;
using Solmevel.ServiceModel;
using Xunit;

namespace Minolin.DeviceConsole.Contracts.Tests
{
    /// <summary>
    /// The proxy's event-based calls, answered over HTTP by a host that serves only the
    /// operation under test, under the service's contract name.
    /// </summary>
    public class ClientSocketClassTests
    {
        /// <summary>
        /// The contract name and namespace match the proxy's, so the messages the proxy sends
        /// resolve to this operation.
        /// </summary>
        [ServiceContract(Name = "IClientSocket", Namespace = "http://www.calvitro.com/deviceconsole/client")]
        public interface IServedPart
        {
            [OperationContract]
            Stream HtmlPage(string filename, string type);
        }

        /// <summary>
        /// Single instance mode lets the ServiceHost be built around the one ServedPart object
        /// passed to it.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class ServedPart : IServedPart
        {
            public Stream HtmlPage(string filename, string type)
            {
                // Wraps the file name in html tags so the test can see the argument arrived:
                // "Default" yields "<html>Default</html>".
                return new MemoryStream(Encoding.UTF8.GetBytes("<html>" + filename + "</html>"));
            }
        }

        [Fact]
        public void HtmlPageAsyncHandsThePageToTheHandler()
        {
            var address = ApplicationCallbackTests.FreeAddress();
            var host = new ServiceHost(new ServedPart());
            host.AddServiceEndpoint(typeof(IServedPart), new BasicHttpBinding(), address);
            host.Open();
            var proxy = new ClientSocketClass(address, null);
            try
            {
                OperationCompletedEventArgs args = null;
                var done = new ManualResetEventSlim();
                proxy.HtmlPageCompleted += (s, e) => { args = e; done.Set(); };
                proxy.HtmlPageAsync("Default", "html", null);
                Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
                Assert.Null(args.Error);
                // The completed args arrive as the base type, and the cast to the proxy's nested
                // type exposes the page stream as Result.
                using (var reader = new StreamReader(((ClientSocketClass.HtmlPageCompletedEventArgs)args).Result))
                    Assert.Equal("<html>Default</html>", reader.ReadToEnd());
            }
            finally
            {
                proxy.Close();
                host.Close();
            }
        }
    }
}
