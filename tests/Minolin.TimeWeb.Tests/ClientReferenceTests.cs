/*
 * Starts the site, hosts one web service at a time in a WebSite, and calls it through the client's
 * generated service references using the Begin/End pattern. Each test checks that the answer reads
 * into the client's own result and error types, then disposes the WebSite.
 */
using System.ServiceModel;
using Minolin.Time.Silverlight.Web.Web_Services;
using Xunit;
using GeneralClient = Minolin.Time.Silverlight.General.GeneralServiceReference;
using LogInClient = Minolin.Time.Silverlight.General.LogInServiceReference;
using RequestClient = Minolin.Time.Silverlight.General.RequestServiceReference;

namespace Minolin.TimeWeb.Tests
{
    // Answers that the client's references could not read before they were aligned with the site's types.
    public class ClientReferenceTests
    {
        /// <summary>
        /// LogInService is a duplex contract, so its channel needs a callback object; no callback
        /// is triggered here, so both methods do nothing.
        /// </summary>
        private sealed class Callback : LogInClient.LogInServiceCallback
        {
            public void OnTraffic(LogInClient.TrafficCallbackData traffic)
            {
            }

            public void NotifyConnectionState(int deviceID, LogInClient.DeviceConnectionState state)
            {
            }
        }

        [Fact]
        public void TheLogInScreenReceivesTheCaptchaPicture()
        {
            // Each test calls SiteApplication.Start before creating its WebSite.
            SiteApplication.Start();
            using (var site = new WebSite(typeof(GeneralService)))
            {
                var client = site.Channel<GeneralClient.GeneralService>();
                var first = client.EndGetCaptcha(client.BeginGetCaptcha(null, null));
                var second = client.EndGetCaptcha(client.BeginGetCaptcha(null, null));

                Assert.NotEmpty(first.Image);
                // Two requests must give different captcha IDs, and the first must carry a
                // non-empty image.
                Assert.NotEqual(first.ID, second.ID);
            }
        }

        [Fact]
        public void ARequestWithoutATokenIsReadAsAnAuthorizationFailure()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(RequestService)))
            {
                var client = site.Channel<RequestClient.RequestService>();
                // An empty byte array is sent as the token, and the answer must come back as an
                // authorization failure rather than a transport error.
                var result = client.EndRemoveRequest(client.BeginRemoveRequest(new byte[0], 5, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(RequestClient.ErrorType.AuthotorizationFailed, result.ErrorType);
            }
        }

        [Fact]
        public void ASignOutReportsTheDatabaseFailureToTheClient()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(LogInService)))
            {
                // The channel is built from the site's binding and TCP address, with the
                // callback's InstanceContext, and it is aborted after the checks rather than
                // closed.
                var client = new DuplexChannelFactory<LogInClient.LogInService>(new InstanceContext(new Callback()), site.Binding, new EndpointAddress(site.TcpAddress)).CreateChannel();
                var result = client.EndSignOut(client.BeginSignOut(42, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(LogInClient.ErrorType.DBError, result.ErrorType);
                ((IClientChannel)client).Abort();
            }
        }
    }
}
