/*
 * Checks that ServiceReferences.ClientConfig, found next to the test assembly, has an endpoint for
 * every generated service client's contract. It reads the config's client endpoints into a map
 * from contract to address. It then finds the client classes by reflection over the client
 * assembly. For each contract's ConfigurationName it asserts that an entry exists, that it points
 * at the loopback host and that its path ends in that service's .svc file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Xml.Linq;
using Xunit;

namespace Minolin.SilverlightGeneral.Tests
{
    public class EndpointTests
    {
        // The host program reads ServiceReferences.ClientConfig as its configuration, and a client
        // made with its default constructor takes the endpoint whose contract is its contract's
        // ConfigurationName. (Mono cannot resolve contracts from a configuration file itself.)
        [Fact]
        public void EveryClientsContractHasAnEndpointAtTheTimeSiteOnThisMachine()
        {
            var config = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceReferences.ClientConfig"));
            // ToDictionary throws on a repeated contract attribute, so two endpoints for one
            // contract fail the test here rather than one silently winning.
            var endpoints = config.Descendants("client").Elements("endpoint").ToDictionary(e => (string)e.Attribute("contract"), e => (string)e.Attribute("address"));
            Type[] types;
            try { types = typeof(Minolin.Time.Silverlight.General.OrganizationServiceReference.OrganizationServiceClient).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            // A client is recognised as a type whose base class is generic over an interface, that
            // is a communication object and that has a parameterless constructor; contracts
            // without a ConfigurationName are then dropped.
            var contracts = types.Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericArguments()[0].IsInterface
                    && typeof(ICommunicationObject).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => t.BaseType.GetGenericArguments()[0].GetCustomAttribute<ServiceContractAttribute>())
                .Where(a => a.ConfigurationName != null).ToList();
            // Asserting one known contract keeps an empty reflection result from letting the loop
            // below pass with nothing checked.
            Assert.Contains(contracts, a => a.ConfigurationName == "OrganizationServiceReference.OrganizationService");
            foreach (var contract in contracts)
            {
                Assert.True(endpoints.ContainsKey(contract.ConfigurationName), contract.ConfigurationName);
                var address = new Uri(endpoints[contract.ConfigurationName]);
                Assert.Equal("127.0.0.1", address.Host);
                // The second dotted part of the name gives the file, so
                // OrganizationServiceReference.OrganizationService must end in
                // /OrganizationService.svc.
                Assert.EndsWith("/" + contract.ConfigurationName.Split('.')[1] + ".svc", address.AbsolutePath);
            }
        }
    }
}
