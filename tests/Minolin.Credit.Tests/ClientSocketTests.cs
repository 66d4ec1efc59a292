/*
 * Runs the ClientSocketClass proxy and the ApplicationCallback host against in-process WCF
 * endpoints on loopback ports picked at run time. The first test hosts LoginService under the
 * IClientSocket contract name over BasicHttpBinding. It drives Login and then the Async/Completed
 * check-in ping through the proxy. The second test opens the callback host and calls it through a
 * ChannelFactory channel, first with no subscriber and then through Begin/End with one. Each test
 * closes its host in finally, so the port is released even when an assertion fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Minolin.CreditManagement.ClientSocket;
using Solmevel.ServiceModel;
using Xunit;

namespace Minolin.Credit.Tests
{
    /// <summary>
    /// Stands in for 040's server: Login and the check-in ping of the IClientSocket contract, under
    /// the contract's wire name and namespace.
    /// </summary>
    [ServiceContract(Name = "IClientSocket", Namespace = "http://www.vendor.example/creditManagement/client")]
    public interface ILoginService
    {
        [OperationContract]
        Result Login(string userName, byte[] password, out byte[] token, out User user);

        [OperationContract]
        Result UpdateUserCheckIn(byte[] token);
    }

    /// <summary>
    /// ServiceHost is given a ready-made LoginService object below, and WCF accepts such a
    /// singleton instance only in Single instance mode; otherwise Open throws.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class LoginService : ILoginService
    {
        /// <summary>
        /// Accepts only the name admin with a password of exactly 20 bytes, whatever their content.
        /// Both out values are set to null first, so a refused login returns a null token and user.
        /// </summary>
        public Result Login(string userName, byte[] password, out byte[] token, out User user)
        {
            token = null;
            user = null;
            if (userName != "admin" || password.Length != 20)
                return Result.WrongUserNameOrPassword;
            token = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            user = new User { ID = 1, UserName = userName, FirstName = "Sara" };
            return Result.Succeed;
        }

        /// <summary>
        /// Accepts only a non-null 8-byte token whose first byte is 1, which matches the token
        /// Login hands out; anything else gives InvalidToken.
        /// </summary>
        public Result UpdateUserCheckIn(byte[] token)
        {
            return token != null && token.Length == 8 && token[0] == 1 ? Result.Succeed : Result.InvalidToken;
        }
    }

    public class ClientSocketTests
    {
        private static string FreeAddress(string path)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/" + path;
        }

        [Fact]
        public void ProxyLogsInAndPingsWithTheToken()
        {
            var address = FreeAddress("CreditManagement");
            var host = new ServiceHost(new LoginService(), new Uri(address));
            host.AddServiceEndpoint(typeof(ILoginService), new BasicHttpBinding(), "");
            host.Open();
            try
            {
                var client = new ClientSocketClass(address, new BindingOptionsClass { SendTimeout = TimeSpan.FromSeconds(20) });
                // A 1-byte password fails the length check in LoginService.Login, so the result is
                // WrongUserNameOrPassword and the token stays null.
                Assert.Equal(Result.WrongUserNameOrPassword, client.Login("admin", new byte[1], out byte[] token, out User user));
                Assert.Null(token);
                Assert.Equal(Result.Succeed, client.Login("admin", new byte[20], out token, out user));
                Assert.Equal("Sara", user.FirstName);

                // The UI's check-in ping goes through the Async/Completed form.
                var done = new ManualResetEventSlim();
                // The handler stores the event args and sets done; the assertions read args only
                // after done.Wait has returned true.
                ClientSocketClass.UpdateUserCheckInCompletedEventArgs args = null;
                client.UpdateUserCheckInCompleted += (s, e) => { args = e; done.Set(); };
                // Started from a pool thread so the completion is not posted to the test runner's
                // synchronization context.
                Task.Run(() => client.UpdateUserCheckInAsync(token, null)).Wait();
                // Waits up to 20 s for the Completed event; a false result means the reply never
                // arrived and the test fails here rather than on a null args.
                Assert.True(done.Wait(20000));
                Assert.Null(args.Error);
                Assert.Equal(Result.Succeed, args.Result);
                client.Close();
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void CallbackHostHandsCardReadsToItsSubscriberAndReturnsItsAnswer()
        {
            var address = FreeAddress("CallBack");
            // The callback host is built on the free address, and the client channel below must
            // use the same address and BasicHttpBinding to reach it.
            var callback = new ApplicationCallback(address);
            // Opened from a pool thread so the host does not capture the runner's context.
            Task.Run(() => callback.Open()).Wait();
            var factory = new ChannelFactory<IApplicationCallback>(new BasicHttpBinding(), address);
            try
            {
                var service = factory.CreateChannel();
                // Without a subscriber the read is not handled.
                Assert.Equal(Result.NoHandler, service.CardDataReceived("1234567", 1));

                string serial = null;
                int typeCode = 0;
                // The subscriber fills e.ReturnValue, and the host returns it as the operation's
                // Result; here CardIsExpired, checked after End.
                callback.OnCardDataReceived += (s, e) =>
                {
                    serial = e.SerialNumber;
                    typeCode = e.CardDrawTypeCode;
                    e.ReturnValue = Result.CardIsExpired;
                };
                // The service calls through Begin/End, as 040 forwards a local reader's card.
                var call = service.BeginCardDataReceived("7654321", 2, null, null);
                Assert.Equal(Result.CardIsExpired, service.EndCardDataReceived(call));
                Assert.Equal("7654321", serial);
                Assert.Equal(2, typeCode);
            }
            finally
            {
                // The factory is aborted before the callback host is closed, so no channel is left
                // open on the host being shut down.
                factory.Abort();
                callback.Close();
            }
        }
    }
}
