using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using Minolin.Time.Silverlight.General;
using Minolin.Time.Silverlight.General.UserServiceReference;
using Xunit;
using WorkGroup = Minolin.Time.Silverlight.General.WorkGroupServiceReference;

namespace Minolin.SilverlightGeneral.Tests
{
    // The User service's SignIn as the server side declares it, signing in one known user.
    [ServiceContract(Name = "UserService", Namespace = "")]
    public interface IUserServer
    {
        [OperationContract(Action = "urn:UserService/SignIn", ReplyAction = "urn:UserService/SignInResponse")]
        Minolin.Time.Framework.Result SignIn(string userName, byte[] password, int id, string text);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class UserServer : IUserServer
    {
        public Minolin.Time.Framework.Result SignIn(string userName, byte[] password, int id, string text)
        {
            if (userName == "admin" && password.SequenceEqual(new byte[] { 7, 9 }) && text == "K4P")
                return new Minolin.Time.Framework.Result { IsSucceeded = true, Value = "token-" + id };
            return new Minolin.Time.Framework.Result { IsSucceeded = false, ErrorType = Minolin.Time.Framework.ErrorType.WrongPassword };
        }
    }

    public class UserAndWorkGroupTests
    {
        // The login screen's call: the User reference's client (its parts spread over several
        // files) carries the credentials and hands back the server's Result.
        [Fact]
        public void SignInAnswersThroughTheUserServiceClient()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/Web%20Services/UserService.svc";
            listener.Stop();
            var host = new ServiceHost(new UserServer());
            host.AddServiceEndpoint(typeof(IUserServer), new BasicHttpBinding(), address);
            host.Open();
            var client = new UserServiceClient(new BasicHttpBinding(), new EndpointAddress(address));
            try
            {
                var signedIn = ProxyTests.Await<SignInCompletedEventArgs>(h => client.SignInCompleted += h,
                    () => client.SignInAsync("admin", new byte[] { 7, 9 }, 3, "K4P"));
                Assert.True(signedIn.Result.IsSucceeded);
                Assert.Equal("token-3", signedIn.Result.Value);

                var refused = ProxyTests.Await<SignInCompletedEventArgs>(h => client.SignInCompleted += h,
                    () => client.SignInAsync("admin", new byte[] { 1 }, 3, "K4P"));
                Assert.False(refused.Result.IsSucceeded);
                Assert.Equal(ErrorType.WrongPassword, refused.Result.ErrorType);
            }
            finally
            {
                client.Abort();
                host.Abort();
            }
        }

        // A grid names the reference's columns by their display attributes, which read the texts
        // of 104 Minolin.Time.TextResource through its resource classes.
        [Fact]
        public void WorkGroupColumnsAreNamedFromTheTextResource()
        {
            Func<Type, string, string> name = (t, p) => t.GetProperty(p).GetCustomAttribute<DisplayAttribute>().GetName();
            Assert.Equal("Work group name", name(typeof(WorkGroup.WorkGroupInfo), "WorkGroupName"));
            Assert.Equal("Calendar type", name(typeof(WorkGroup.WorkGroupInfo), "CalendarType"));
        }

        // A law edited on screen goes to the WorkGroup service as LawData with its values and ID,
        // and the service's LawData loads back into the screen's LawInfo.
        [Fact]
        public void EditedLawTravelsAsWorkGroupLawDataAndLoadsBack()
        {
            var law = new LawInfo(new Minolin.Time.Silverlight.General.GeneralServiceReference.Law { LawID = 81, DefaultValue = "30", LawName = "Overtime" });
            Assert.Equal("30", law.CurrentValue);
            law.CurrentValue = "45";
            law.IsChanged = true;

            var data = (WorkGroup.LawData)law;
            Assert.Equal(81, data.LawID);
            Assert.Equal("45", data.CurrentValue);
            Assert.True(data.IsChanged);
            Assert.False(data.IsDefault);

            law.LoadLawData(new WorkGroup.LawData { LawID = 81, CurrentValue = "30", IsDefault = true, StartDate = new DateTime(2026, 3, 21) });
            Assert.Equal("30", law.CurrentValue);
            Assert.True(law.IsDefault);
            Assert.False(law.IsChanged);
            Assert.Equal(new DateTime(2026, 3, 21), law.StartDate);
        }

        // The organisation chart's editor: removing the second of two positions just added (both
        // still without an ID) takes out that one, not the first.
        [Fact]
        public void RemovingANewPositionTakesOutThatOneNotItsNewSibling()
        {
            var root = new PositionTree { PositionID = 1, Children = new ObservableCollection<PositionTree>() };
            var first = new PositionTree(root) { StatusID = 1, Children = new ObservableCollection<PositionTree>() };
            var second = new PositionTree(root) { StatusID = 1, Children = new ObservableCollection<PositionTree>() };
            root.Children.Add(first);
            root.Children.Add(second);

            second.Remove();
            Assert.Same(first, Assert.Single(root.Children));
        }

        // Moving the second of two positions just added (both still without an ID) left puts its
        // new parent where it stood, after the first.
        [Fact]
        public void MovingANewPositionLeftKeepsItsPlaceAfterItsNewSibling()
        {
            var root = new PositionTree { PositionID = 1, Children = new ObservableCollection<PositionTree>() };
            var first = new PositionTree(root) { StatusID = 1, Children = new ObservableCollection<PositionTree>() };
            var second = new PositionTree(root) { StatusID = 1, Children = new ObservableCollection<PositionTree>() };
            root.Children.Add(first);
            root.Children.Add(second);

            second.MoveLeft();
            Assert.Equal(2, root.Children.Count);
            Assert.Same(first, root.Children[0]);
            Assert.Same(second, Assert.Single(root.Children[1].Children));
        }

        // Moving the root left puts a new empty root above it; a child moved left after that gets
        // a new empty parent under the old root.
        [Fact]
        public void AChildMovesLeftAfterItsRootDid()
        {
            var root = new PositionTree { PositionID = 1, PositionName = "Board", Children = new ObservableCollection<PositionTree>() };
            var child = new PositionTree(root) { PositionID = 2, ParentID = 1, Children = new ObservableCollection<PositionTree>() };
            root.Children.Add(child);

            root.MoveLeft();
            var oldRoot = Assert.Single(root.Children);
            Assert.Equal("Board", oldRoot.PositionName);

            child.MoveLeft();
            var inserted = Assert.Single(oldRoot.Children);
            Assert.Equal(1, inserted.StatusID);
            Assert.Same(child, Assert.Single(inserted.Children));
        }
    }
}
