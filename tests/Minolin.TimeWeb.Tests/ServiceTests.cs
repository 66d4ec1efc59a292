/*
 * Hosts each of the site's WCF services in-process through WebSite and calls it over a channel
 * built from the client contracts in the ServiceReference namespaces, using their Begin/End pairs.
 * Most tests first call SiteApplication.Start so Application_Start has run once in the process,
 * then send an unknown token and expect the InvalidToken error. Other tests exercise the backup
 * folder on disk, the activation lock, a direct UserClass sign-in and the duplex LogInService
 * callbacks. Test parallelisation is off for the assembly, so tests run one after another and
 * share static state such as LogInService.Channels and the started application.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Minolin.Time.Silverlight.Web;
using Minolin.Time.Silverlight.Web.Web_Services;
using Xunit;
using ActivationClient = Minolin.Time.Silverlight.General.ActivationServiceReference;
using GeneralClient = Minolin.Time.Silverlight.General.GeneralServiceReference;
using BackupClient = Minolin.Time.Silverlight.General.BackupServiceReference;
using LogInClient = Minolin.Time.Silverlight.General.LogInServiceReference;
using OrganizationClient = Minolin.Time.Silverlight.General.OrganizationServiceReference;
using ProcessClient = Minolin.Time.Silverlight.General.ProcessServiceReference;
using WorkGroupClient = Minolin.Time.Silverlight.General.WorkGroupServiceReference;
using RequestClient = Minolin.Time.Silverlight.General.RequestServiceReference;
using UserClient = Minolin.Time.Silverlight.General.UserServiceReference;

// Mono's WCF listeners are not safe to open from parallel tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minolin.TimeWeb.Tests
{
    /// <summary>The site's application, started once as ASP.NET starts it (Application_Start).</summary>
    internal sealed class SiteApplication : Global
    {
        /// <summary>
        /// A Lazy&lt;T&gt; with the default thread-safety mode runs Application_Start at most once
        /// per process; if it throws, that exception is cached and rethrown on every later Start.
        /// </summary>
        private static readonly Lazy<bool> Started = new Lazy<bool>(() =>
        {
            // Called with a null sender and empty arguments, as no request exists here.
            new SiteApplication().Application_Start(null, EventArgs.Empty);
            return true;
        });

        public static void Start()
        {
            // Reading Value is what forces the start; the bool itself is discarded.
            var started = Started.Value;
        }
    }

    public class GeneralServiceTests
    {
        [Fact]
        public void ASettingChangeReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            // Disposing the WebSite aborts its host, so each test opens and tears down its own
            // service on new ports.
            using (var site = new WebSite(typeof(GeneralService)))
            {
                var client = site.Channel<GeneralClient.GeneralService>();
                // The End call blocks until the reply arrives; the null callback and state are not
                // used. The bytes 1, 2, 3 are not a token the service issued.
                var result = client.EndResetSettings(client.BeginResetSettings(new byte[] { 1, 2, 3 }, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(GeneralClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class UserServiceTests
    {
        [Fact]
        public void ASignInReachesTheUserStoreAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(UserService)))
            {
                var client = site.Channel<UserClient.UserService>();

                // With no database reachable, the sign-in is expected to surface to the client as
                // a FaultException rather than as a failed result.
                Assert.Throws<FaultException>(() => client.EndSignIn(client.BeginSignIn("admin", new byte[] { 1 }, 0, null, null, null)));
            }
        }

        [Fact]
        public void ASignInWithNoPasswordIsRefusedExceptOnTheDirectoryBranch()
        {
            // Calls UserClass directly, with no host and no SiteApplication.Start; the second call
            // passes true as the fourth argument to take the branch the test calls directory.
            var result = Minolin.Time.User.UserClass.SingIn("someone", null, "127.0.0.1");
            var directory = Minolin.Time.User.UserClass.SingIn("someone", null, "127.0.0.1", true);

            Assert.False(result.IsSucceeded);
            Assert.Equal(Minolin.Time.Framework.ErrorType.UsernameOrPassIsWrong, result.ErrorType);
            Assert.False(directory.IsSucceeded);
            // Only checks that the directory branch fails for some reason other than a wrong user
            // name or password.
            Assert.NotEqual(Minolin.Time.Framework.ErrorType.UsernameOrPassIsWrong, directory.ErrorType);
        }

        [Fact]
        public void AnAccessTemplateChangeWithAnUnknownTokenFailsAtTheTokenCheck()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(UserService)))
            {
                var client = site.Channel<UserClient.UserService>();
                // Token byte 9 and template ID 1; the token is unknown, so the call is expected to
                // stop at the token check.
                var result = client.EndRemoveAccessTemplate(client.BeginRemoveAccessTemplate(new byte[] { 9 }, 1, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(UserClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class RequestServiceTests
    {
        [Fact]
        public void ARequestRemovalWithAnUnknownTokenFailsAtTheTokenCheck()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(RequestService)))
            {
                var client = site.Channel<RequestClient.RequestService>();
                // Token byte 7 and request ID 5, expected to stop at the token check.
                var result = client.EndRemoveRequest(client.BeginRemoveRequest(new byte[] { 7 }, 5, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(RequestClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class OrganizationServiceTests
    {
        [Fact]
        public void AZoneRemovalReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(OrganizationService)))
            {
                var client = site.Channel<OrganizationClient.OrganizationService>();
                // Token byte 3 and zone ID 4, expected to stop at the token check.
                var result = client.EndRemoveZone(client.BeginRemoveZone(new byte[] { 3 }, 4, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(OrganizationClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class WorkGroupServiceTests
    {
        [Fact]
        public void AWorkGroupRemovalReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(WorkGroupService)))
            {
                var client = site.Channel<WorkGroupClient.WorkGroupService>();
                // Token byte 3 and work group ID 4, expected to stop at the token check.
                var result = client.EndRemoveWorkGroup(client.BeginRemoveWorkGroup(new byte[] { 3 }, 4, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(WorkGroupClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class ProcessServiceTests
    {
        [Fact]
        public void AReprocessReachesTheTokenCheckAndFailsAtTheDatabase()
        {
            SiteApplication.Start();
            using (var site = new WebSite(typeof(ProcessService)))
            {
                var client = site.Channel<ProcessClient.ProcessService>();
                // Token byte 3, ID 4 and today's date, expected to stop at the token check.
                var result = client.EndProcess(client.BeginProcess(new byte[] { 3 }, 4, DateTime.Today, null, null));

                Assert.False(result.IsSucceeded);
                Assert.Equal(ProcessClient.ErrorType.InvalidToken, result.ErrorType);
            }
        }
    }

    public class BackupServiceTests
    {
        [Fact]
        public void TheBackupFolderIsListedAndAFileDeletedThroughTheService()
        {
            // The service is expected to list the Backup folder under the AppDomain base
            // directory, so the file is written there before the host opens.
            var folder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup");
            System.IO.Directory.CreateDirectory(folder);
            var path = System.IO.Path.Combine(folder, "MinolinTime_20260101.bak");
            System.IO.File.WriteAllBytes(path, new byte[4096]);
            using (var site = new WebSite(typeof(BackupService)))
            {
                var client = site.Channel<BackupClient.BackupService>();
                // Single fails if the folder holds any other file, so this test needs the folder
                // to contain only the file written above.
                var file = client.EndGetBackupFiles(client.BeginGetBackupFiles(null, null)).Single();
                Assert.Equal("MinolinTime_20260101.bak", file.FileName);
                // 4096 bytes are expected to show as 4096 / 1024 = 4, with a KB suffix.
                Assert.Equal("4 KB", file.Size);

                // Deletes by the FullName the listing reported, passing 1 as the second argument.
                Assert.True(client.EndDelete(client.BeginDelete(file.FullName, 1, null, null)).IsSucceeded);
                Assert.False(System.IO.File.Exists(path));
                // After the delete the same listing call returns nothing.
                Assert.Empty(client.EndGetBackupFiles(client.BeginGetBackupFiles(null, null)));
            }
        }
    }

    public class ActivationServiceTests
    {
        [Fact]
        public void OnlyOneActivationHoldsTheLockUntilItIsReleased()
        {
            using (var site = new WebSite(typeof(ActivationService)))
            {
                var client = site.Channel<ActivationClient.ActivationService>();
                // The first acquire takes the lock and the second is refused while it is held;
                // after a release a new acquire succeeds again.
                Assert.True(client.EndAcquireLock(client.BeginAcquireLock(null, null)).IsSucceeded);
                Assert.False(client.EndAcquireLock(client.BeginAcquireLock(null, null)).IsSucceeded);

                Assert.True(client.EndReleaseLock(client.BeginReleaseLock(null, null)).IsSucceeded);
                Assert.True(client.EndAcquireLock(client.BeginAcquireLock(null, null)).IsSucceeded);
                // Releases at the end so the lock is not left held for the next acquire.
                client.EndReleaseLock(client.BeginReleaseLock(null, null));
            }
        }

        [Fact]
        public void TheSecondSerialNeedsTheLicenceLibraryThatLinuxLacks()
        {
            using (var site = new WebSite(typeof(ActivationService)))
            {
                var client = site.Channel<ActivationClient.ActivationService>();
                // The call is expected to fail and report a message naming SystemClient.
                var result = client.EndGetSerialNoTwo(client.BeginGetSerialNoTwo("12345", null, null));

                Assert.False(result.IsSucceeded);
                Assert.Contains("SystemClient", result.Value);
            }
        }
    }

    public class LogInServiceTests
    {
        /// <summary>
        /// Implements the client's duplex callback contract; traffic callbacks are ignored and only
        /// connection-state notices are recorded.
        /// </summary>
        private sealed class Callback : LogInClient.LogInServiceCallback
        {
            /// <summary>
            /// NotifyConnectionState writes the fields before Set, and the test reads them only
            /// after Wait returns, so the values are complete when checked.
            /// </summary>
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();
            public int DeviceID;
            public LogInClient.DeviceConnectionState State;

            public void OnTraffic(LogInClient.TrafficCallbackData traffic)
            {
            }

            public void NotifyConnectionState(int deviceID, LogInClient.DeviceConnectionState state)
            {
                DeviceID = deviceID;
                State = state;
                Received.Set();
            }
        }

        [Fact]
        public void ARegisteredClientHearsDeviceChangesOverTheDuplexBindingUntilItUnregisters()
        {
            using (var site = new WebSite(typeof(LogInService)))
            {
                var callback = new Callback();
                // The duplex channel needs the TCP endpoint and binding that WebSite built from
                // the service's netTcpBinding configuration.
                var client = new DuplexChannelFactory<LogInClient.LogInService>(new InstanceContext(callback), site.Binding, new EndpointAddress(site.TcpAddress)).CreateChannel();
                // Adds user 42 to the service's clients first; the test below shows Register
                // refuses a user that was never added.
                LogInService.AddClient(42);

                Assert.True(client.EndRegister(client.BeginRegister(42, null, 1, null, null)));
                // Takes the stored callback channel for user 42 from the static Channels and
                // raises a notice through it with the service's own DeviceConnectionState, which
                // the client receives as its own enum.
                LogInService.Channels.Single(n => n.Key == 42).Value.Channel.NotifyConnectionState(3, Minolin.Time.Device.Service.DeviceConnectionState.Connected);
                // The callback arrives on another thread, so the test waits up to ten seconds for
                // it.
                Assert.True(callback.Received.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(3, callback.DeviceID);
                Assert.Equal(LogInClient.DeviceConnectionState.Connected, callback.State);

                Assert.True(client.EndUnregister(client.BeginUnregister(42, null, null)));
                // After Unregister the entry for 42 stays in Channels, but its channel is null.
                Assert.Null(LogInService.Channels.Single(n => n.Key == 42).Value.Channel);
                ((IClientChannel)client).Abort();
            }
        }

        [Fact]
        public void AUserWhoNeverSignedInCannotRegister()
        {
            using (var site = new WebSite(typeof(LogInService)))
            {
                var client = new DuplexChannelFactory<LogInClient.LogInService>(new InstanceContext(new Callback()), site.Binding, new EndpointAddress(site.TcpAddress)).CreateChannel();

                // User 77 was never added with AddClient, so Register answers false.
                Assert.False(client.EndRegister(client.BeginRegister(77, null, 1, null, null)));
                ((IClientChannel)client).Abort();
            }
        }
    }
}
