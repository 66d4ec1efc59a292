/*
 * Reads the site's Web.config from a Site folder beside the test binaries, finds the given
 * service's element by full type name and opens a ServiceHost with one endpoint per configured
 * endpoint. Each endpoint gets a NetTcpBinding or BasicHttpBinding filled from its named binding
 * configuration, and the address is moved onto a free loopback port. Address, TcpAddress and
 * Binding keep what was built, and Channel uses them to make client channels, so the host must
 * open in the constructor before any Channel call. Dispose aborts the host.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Minolin.TimeWeb.Tests
{
    /// <summary>
    /// Opens one of the site's services the way its Web.config declares it: the endpoints, their
    /// bindings and binding settings, at "Web Services/X.svc" on a free loopback port.
    /// </summary>
    internal sealed class WebSite : IDisposable
    {
        /// <summary>
        /// Opened in the constructor and aborted in Dispose.
        /// </summary>
        private readonly ServiceHost prvHost;

        public WebSite(Type serviceType)
        {
            // The config file is opened as an exe configuration through a file map, which reads
            // the system.serviceModel section of Web.config.
            var map = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Site", "Web.config") };
            var section = ServiceModelSectionGroup.GetSectionGroup(ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None));
            // Looked up by the service type's full name, which must match the name attribute in
            // the config.
            var service = section.Services.Services[serviceType.FullName];
            // The space in the folder name is written as %20, as in the site's own service URLs.
            Address = "http://127.0.0.1:" + FreePort() + "/Web%20Services/" + serviceType.Name + ".svc";
            prvHost = new ServiceHost(serviceType, new Uri(Address));
            foreach (ServiceEndpointElement endpoint in service.Endpoints)
            {
                Binding binding;
                // Only netTcpBinding gets a TCP binding; every other binding name is built as
                // BasicHttpBinding.
                if (endpoint.Binding == "netTcpBinding")
                {
                    var tcp = new NetTcpBinding();
                    // Copies the settings of the named binding configuration onto the new binding.
                    section.Bindings.NetTcpBinding.Bindings[endpoint.BindingConfiguration].ApplyConfiguration(tcp);
                    binding = tcp;
                    // The configured absolute address, moved to a free port.
                    var uri = new UriBuilder(endpoint.Address) { Port = FreePort() };
                    TcpAddress = uri.Uri.AbsoluteUri;
                }
                else
                {
                    var http = new BasicHttpBinding();
                    section.Bindings.BasicHttpBinding.Bindings[endpoint.BindingConfiguration].ApplyConfiguration(http);
                    binding = http;
                }
                // With several endpoints, Binding ends up holding the last one built.
                Binding = binding;
                // Searches only the assemblies already loaded; First throws if none of them
                // defines the contract type.
                var contract = AppDomain.CurrentDomain.GetAssemblies().Select(n => n.GetType(endpoint.Contract)).First(n => n != null);
                // Once a TCP address has been set, it is used for this and any later endpoint;
                // otherwise the HTTP base address is used.
                prvHost.AddServiceEndpoint(contract, binding, TcpAddress ?? Address);
            }
            prvHost.Open();
        }

        public string Address { get; private set; }

        public string TcpAddress { get; private set; }

        public Binding Binding { get; private set; }

        public T Channel<T>()
        {
            // Each call makes a new channel factory and channel on the TCP address if there is
            // one, else on the HTTP address.
            return new ChannelFactory<T>(Binding, new EndpointAddress(TcpAddress ?? Address)).CreateChannel();
        }

        public void Dispose()
        {
            // Abort tears the host down at once without waiting for open calls.
            prvHost.Abort();
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped straight away so
            // the host can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
