/*
 * Starts MinolinCreditManagementService once per test class through its private PrepareService and
 * probes it two ways. Some tests call it through the ClientSocketClass proxy and check the Result
 * each call gets with no database or licence. Others invoke private helpers such as HasAccess,
 * GetExtentionValidDuration and GetGiftAmount by reflection, passing an object[] so that out
 * parameters can be read back from it. The fixture keeps the exception that stopped the start.
 * Dispose closes the client endpoint the service keeps in its private prvClientSocketService
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.Service;
using Solmevel.ServiceModel;
using Xunit;
using IServerSocket = Minolin.CreditManagement.Service.IClientSocket;

namespace Minolin.Credit.Tests
{
    /// <summary>
    /// 040 started as its OnStart does: PrepareService opens the client endpoint at the
    /// BindingAddress setting (127.0.0.1) and wires every handler; with no SQL Server here it then
    /// stops at the device query, as the code lets that exception out, and the endpoint stays open.
    /// </summary>
    public sealed class CreditServiceFixture : IDisposable
    {
        public MinolinCreditManagementService Service { get; } = new MinolinCreditManagementService();
        public Exception StartError { get; }

        public CreditServiceFixture()
        {
            try
            {
                // Reflection wraps anything thrown inside PrepareService in
                // TargetInvocationException. Its inner exception is kept for the start test, and
                // the constructor still succeeds so the other tests can use the endpoint opened
                // before the failure.
                Call(Service, "PrepareService");
            }
            catch (TargetInvocationException ex)
            {
                StartError = ex.InnerException;
            }
        }

        public ClientSocketClass Proxy()
        {
            // The service's own BindingAddress setting (its Properties.Settings is internal).
            var settings = typeof(MinolinCreditManagementService).Assembly.GetType("Minolin.CreditManagement.Service.Properties.Settings");
            // Default is the static settings instance, and the string indexer returns the
            // BindingAddress value as object, so it must be cast to string.
            var address = (string)((System.Configuration.SettingsBase)settings.GetProperty("Default").GetValue(null))["BindingAddress"];
            return new ClientSocketClass(address, new BindingOptionsClass());
        }

        public static object Call(object target, string method, params object[] args)
        {
            // Finds only non-public instance methods. A misspelled name makes GetMethod return
            // null and the call fail with NullReferenceException. Invoke writes out and ref
            // parameters back into args, which the tests read afterwards.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        public void Dispose()
        {
            // host?.Close tolerates a null field, which is the case if the start failed before the
            // host was created.
            var host = (ClientSocketService)typeof(MinolinCreditManagementService).GetField("prvClientSocketService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Service);
            host?.Close();
        }
    }

    public class CreditServiceTests : IClassFixture<CreditServiceFixture>
    {
        private readonly CreditServiceFixture prvFixture;

        public CreditServiceTests(CreditServiceFixture fixture)
        {
            prvFixture = fixture;
        }

        [Fact]
        public void ServiceStartStopsAtTheDatabaseAfterOpeningItsEndpoint()
        {
            Assert.IsType<System.Data.SqlClient.SqlException>(prvFixture.StartError);
        }

        [Fact]
        public void ProxyCallReachesItsHandlerWhichFailsAtTheDatabase()
        {
            var proxy = prvFixture.Proxy();
            // A non-null 8-byte token gets the call past the login check into its handler, so the
            // failure reported is the database one, ConnectionFailed, with null output lists.
            var result = proxy.GetCustomers(new byte[8], null, null, null, null, null, null, null, out var customers, out var cards);
            Assert.Equal(Result.ConnectionFailed, result);
            Assert.Null(customers);
        }

        [Fact]
        public void LoginIsRefusedWithoutALicence()
        {
            var proxy = prvFixture.Proxy();
            // The password is sent as the 20-byte SHA-1 hash of the UTF-8 text.
            var password = new SHA1Managed().ComputeHash(Encoding.UTF8.GetBytes("admin"));
            Assert.Equal(Result.ProductIsNotActivated, proxy.Login("admin", password, out var token, out var user));
            Assert.Null(token);
        }

        [Fact]
        public void CheckActivationAnswersNotActivatedWithoutALicence()
        {
            Assert.Equal(Result.ActivationFailed, prvFixture.Proxy().CheckActivation(out var abilities, out var limitations));
            Assert.Null(limitations);
        }

        [Fact]
        public void RestoredOperationWithoutTokenIsRefusedBeforeItsQuery()
        {
            var proxy = prvFixture.Proxy();
            // With a null token each call is refused as NotLoggedInError before any query runs, so
            // no database error can appear.
            Assert.Equal(Result.NotLoggedInError, proxy.GetCards(null, null, "0001", null, null, null, out var cards));
            Assert.Equal(Result.NotLoggedInError, proxy.CreditTransfer(null, 1, 2, 100, null));
            Assert.Equal(Result.NotLoggedInError, proxy.GetUsers(null, null, null, null, null, null, out var users));
            // With an 8-byte token the call reaches its query instead, so the missing database
            // shows as ConnectionFailed.
            Assert.Equal(Result.ConnectionFailed, proxy.RefundCard(new byte[8], 1, 100));
        }

        [Fact]
        public void OperationCarriesTheRightOfItsContractMethod()
        {
            // GetInterfaceMap pairs each contract method with its implementing method at the same
            // index. Implementation finds the index by name in InterfaceMethods and takes the same
            // slot in TargetMethods.
            var map = typeof(ClientSocketService).GetInterfaceMap(typeof(IServerSocket));
            MethodInfo Implementation(string name) => map.TargetMethods[Array.FindIndex(map.InterfaceMethods, m => m.Name == name)];
            // The expected right is read from the contract method's MethodIDAttribute. The event
            // args built from the implementing method must report that same ID, and Logout must
            // report null.
            int right = typeof(IServerSocket).GetMethod("CreditTransfer").GetCustomAttribute<MethodIDAttribute>().ID;

            Assert.Equal(right, new ServiceHostOperationEventArgs(Implementation("CreditTransfer"), new byte[8]).MethodID);
            Assert.Null(new ServiceHostOperationEventArgs(Implementation("Logout"), new byte[8]).MethodID);
        }

        [Fact]
        public void AccessCheckGrantsTheFirstUserAndReportsAnOutageAsFailedNotAsDenied()
        {
            // Both calls pass 40 and a user ID. User 1 is granted Success even without a database,
            // while for user 2 the outage comes back as Failed rather than as a denial.
            Assert.Equal(Result.Success, CreditServiceFixture.Call(prvFixture.Service, "HasAccess", 40, 1));
            Assert.Equal(Result.Failed, CreditServiceFixture.Call(prvFixture.Service, "HasAccess", 40, 2));
        }

        [Fact]
        public void ExtensionDurationComesFromTheHighestTierNotAboveTheAmount()
        {
            // The tiers are given out of order, so the method has to pick by key, not by position.
            // With amount 250 the highest key not above it is 100, giving 60 days.
            var setting = new Setting
            {
                CreditExpirationSpecificationType = CreditExpirationSpecificationType.ChargeValue,
                SpecialCreditExpiration = new Dictionary<long, int> { { 500, 90 }, { 100, 60 }, { 10, 30 } },
            };
            // The args layout is setting, amount and two out slots; index 2 receives the duration
            // in days after Invoke.
            var args = new object[] { setting, 250L, null, null };
            Assert.True((bool)CreditServiceFixture.Call(prvFixture.Service, "GetExtentionValidDuration", args));
            Assert.Equal(60, args[2]);

            args = new object[] { setting, 5L, null, null };
            // Amount 5 is below every tier key (10, 100, 500), so no tier applies and the method
            // returns false.
            Assert.False((bool)CreditServiceFixture.Call(prvFixture.Service, "GetExtentionValidDuration", args));

            // In CreditExpireDays mode the fixed CreditExpirationDays value applies whatever the
            // amount, so 5 now gives 45 days and true.
            setting.CreditExpirationSpecificationType = CreditExpirationSpecificationType.CreditExpireDays;
            setting.CreditExpirationDays = 45;
            args = new object[] { setting, 5L, null, null };
            Assert.True((bool)CreditServiceFixture.Call(prvFixture.Service, "GetExtentionValidDuration", args));
            Assert.Equal(45, args[2]);
        }

        [Fact]
        public void GiftComesFromTheAmountTierOrTheGiftPeriod()
        {
            var setting = new Setting
            {
                GiftCreditSpecificationType = GiftCreditSpecificationType.Special,
                SpecialCreditGift = new Dictionary<long, long> { { 1000, 300 }, { 100, 10 }, { 500, 100 } },
            };
            // Amount 700 is at or above keys 100 and 500 but below 1000; the highest of those,
            // 500, gives a gift of 100.
            var args = new object[] { setting, 700L, null, null };
            CreditServiceFixture.Call(prvFixture.Service, "GetGiftAmount", args);
            Assert.Equal(100L, args[2]);

            // Amount 50 is below every tier key, so the gift slot stays null.
            args = new object[] { setting, 50L, null, null };
            CreditServiceFixture.Call(prvFixture.Service, "GetGiftAmount", args);
            Assert.Null(args[2]);

            setting.GiftCreditSpecificationType = GiftCreditSpecificationType.Period;
            setting.GiftCreditAmount = 20;
            // In Period mode the fixed GiftCreditAmount of 20 is given when today falls in the
            // period; here the period runs from yesterday to today.
            setting.GiftCreditStartDate = DateTime.Today.AddDays(-1);
            setting.GiftCreditEndDate = DateTime.Today;
            args = new object[] { setting, 50L, null, null };
            CreditServiceFixture.Call(prvFixture.Service, "GetGiftAmount", args);
            Assert.Equal(20L, args[2]);

            // With the end date moved to yesterday, today lies outside the period, so no gift is
            // given whatever the amount.
            setting.GiftCreditEndDate = DateTime.Today.AddDays(-1);
            args = new object[] { setting, 50L, null, null };
            CreditServiceFixture.Call(prvFixture.Service, "GetGiftAmount", args);
            Assert.Null(args[2]);
        }
    }
}
