/*
 * Hosts TimeSiteStandIn as the site's General and User services on fixed loopback ports and hosts
 * JsonService as a REST endpoint, then posts JSON login requests and checks what JsonService
 * forwards and answers. xUnit makes a new test class instance for each test, so each test gets its
 * own hosts and TimeSiteStandIn and closes them in Dispose. Tests set the captcha setting and the
 * sign-in answer first and then read back what SignIn received.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using Minolin.Time.Web.Web_Clients;
using Minolin.Time.Web.Web_Services;
using Xunit;

namespace Minolin.Web.Tests
{
    /// <summary>The sign-in side of the Time web site's General and User services, answering as the test sets.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TimeSiteStandIn : IGeneralService, IUserService
    {
        /// <summary>
        /// Returned as the IsCaptchaEnabled setting; the tests switch it between the strings False
        /// and True.
        /// </summary>
        public string CaptchaEnabled = "False";
        public Minolin.Time.Web.Web_Clients.Result SignInAnswer;
        public int SignInID = -1;
        public string SignInUser;

        public Dictionary<string, string> GetSettings() { return new Dictionary<string, string> { { "IsCaptchaEnabled", CaptchaEnabled } }; }
        /// <summary>
        /// Records the user name and ID it was called with and returns whatever SignInAnswer holds.
        /// </summary>
        public Minolin.Time.Web.Web_Clients.Result SignIn(string userName, byte[] password, int id, string text) { SignInUser = userName; SignInID = id; return SignInAnswer; }
        /// <summary>
        /// Only GetSettings and SignIn are used by these tests; every other operation throws
        /// NotSupportedException.
        /// </summary>
        public List<Law> GetDefaultLaws(byte[] token) { throw new NotSupportedException(); }
        public Minolin.Time.Web.Web_Clients.Result GetUserMonth(byte[] token, int userID, DateTime d) { throw new NotSupportedException(); }
        public bool GetProductAbilityLimitation(out bool[] abilities, out Dictionary<string, uint> limitations, out string serial) { throw new NotSupportedException(); }
        public CaptchaImage GetCaptcha() { throw new NotSupportedException(); }
        public UserSummary GetUserSummary(byte[] token, int userID) { throw new NotSupportedException(); }
        public List<UserSummary> GetUserSummaries(byte[] token, byte organizationID, int? officeID, int? workGroupID) { throw new NotSupportedException(); }
        public UserIdentity GetUserIdentity(byte[] token, string personnelCode) { throw new NotSupportedException(); }
        public List<UserAccessProfile> GetUserAccessProfile(byte[] token) { throw new NotSupportedException(); }
        public Minolin.Time.Web.Web_Clients.Result UpdatePassword(byte[] token, byte[] oldPassword, byte[] newPassword, int userID) { throw new NotSupportedException(); }
    }

    public class MobileWebTests : IDisposable
    {
        /// <summary>
        /// Fixed ports, so these hosts cannot open while another process holds them.
        /// </summary>
        private const string JsonAddress = "http://127.0.0.1:18862/JsonService.svc";
        /// <summary>
        /// Created with the test instance and given to ServiceHost as the single service object.
        /// </summary>
        private readonly TimeSiteStandIn prvSite = new TimeSiteStandIn();
        private readonly ServiceHost prvSiteHost;
        private readonly WebServiceHost prvJsonHost;

        public MobileWebTests()
        {
            // Hosting an instance needs InstanceContextMode.Single, which the attribute on the
            // class gives.
            prvSiteHost = new ServiceHost(prvSite);
            prvSiteHost.AddServiceEndpoint(typeof(IGeneralService), new BasicHttpBinding(), "http://127.0.0.1:18861/GeneralService.svc");
            prvSiteHost.AddServiceEndpoint(typeof(IUserService), new BasicHttpBinding(), "http://127.0.0.1:18861/UserService.svc");
            prvSiteHost.Open();
            // WebServiceHost adds the web HTTP behavior, so operations are reached at
            // JsonService.svc/ followed by the operation name.
            prvJsonHost = new WebServiceHost(typeof(JsonService), new Uri(JsonAddress));
            prvJsonHost.AddServiceEndpoint(typeof(IJsonService), new WebHttpBinding(), "");
            prvJsonHost.Open();
        }

        public void Dispose()
        {
            // Closes the JSON host first, then the host it calls.
            prvJsonHost.Close();
            prvSiteHost.Close();
        }

        /// <summary>
        /// Sends the JSON body with an application/json content type and returns the raw response
        /// text.
        /// </summary>
        private static string Post(string operation, string json)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return client.UploadString(JsonAddress + "/" + operation, json);
            }
        }

        [Fact]
        public void JsonLoginAnswersTheSiteErrorAsMessage()
        {
            // A wrong-password answer from the site is expected to come back as IsSuccess false
            // with its English message.
            prvSite.SignInAnswer = new Minolin.Time.Web.Web_Clients.Result { IsSucceeded = false, ErrorType = ErrorType.UsernameOrPassIsWrong };

            string answer = Post("Login", "{\"Username\":\"ali\",\"Password\":\"secret\",\"ID\":7,\"Text\":\"AB12C\"}");

            Assert.Contains("\"IsSuccess\":false", answer);
            Assert.Contains("\"Message\":\"The user name or password is wrong\"", answer);
            Assert.Equal("ali", prvSite.SignInUser);
            Assert.Equal(0, prvSite.SignInID); // captcha off: the captcha ID is not sent on
        }

        [Fact]
        public void JsonLoginSendsTheCaptchaWhenTheSiteAsksForIt()
        {
            // With the captcha setting on, the captcha ID 7 from the request is expected to reach
            // SignIn.
            prvSite.CaptchaEnabled = "True";
            prvSite.SignInAnswer = new Minolin.Time.Web.Web_Clients.Result { IsSucceeded = false, ErrorType = ErrorType.validationWrong };

            string answer = Post("Login", "{\"Username\":\"ali\",\"Password\":\"secret\",\"ID\":7,\"Text\":\"AB12C\"}");

            // The validationWrong error is expected to map to the captcha message.
            Assert.Equal(7, prvSite.SignInID);
            Assert.Contains("\"Message\":\"The captcha is wrong\"", answer);
        }
    }
}
