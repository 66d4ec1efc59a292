using System.ServiceModel;
using Minolin.Client.Definition;
using Minolin.Web.Activation.Socket;
using Xunit;

namespace Minolin.Web.Tests
{
    public class ActivationTests
    {
        [Fact]
        public void ActivationServiceRefusesWithoutTheLicenceLibrary()
        {
            var service = new MinolinActivationService();

            // No licence here: the serial check cannot run, so no serial is registered.
            Assert.Equal(Result.ServiceError, service.CreateRegistry("123456", "654321", 16));

            // The maker's activation server is a setting, pointed at this machine, where none answers.
            string code;
            Assert.Throws<EndpointNotFoundException>(() => service.GetActivationCode("123456", out code));
        }
    }
}
