// Solmevel.ServiceProcess types that 025, 026 and 027 use: a Windows service that hosts itself as its WCF service.
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Xml;
using Solmevel.ServiceModel;

namespace Solmevel.ServiceProcess
{
    /// <summary>
    /// Host behaviour plus the message and buffer limits of the hosted endpoint's binding.
    /// </summary>
    public class ServiceOptions : ServiceOptionsClass
    {
        public long? MaxReceivedMessageSize { get; set; }
        public long? MaxBufferPoolSize { get; set; }
        public int? MaxBufferSize { get; set; }
        public XmlDictionaryReaderQuotas ReaderQuotas { get; set; }
    }

    /// <summary>
    /// A Windows service that is itself the WCF service of TContract: OnStart hosts this instance
    /// (one instance, concurrent calls) on TBinding at the address GetWcfSettings gives, OnStop closes it.
    /// </summary>
    public abstract class WcfHostedService<TContract, TBinding> : ServiceBase
        where TContract : class
        where TBinding : Binding, new()
    {
        private ServiceHost prvHost;

        protected abstract void GetWcfSettings(out string baseAddress, out ServiceOptions serviceOptions);

        protected override void OnStart(string[] args)
        {
            GetWcfSettings(out var address, out var options);
            var host = new ServiceHost(this, new Uri(address));
            var behavior = host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            behavior.InstanceContextMode = InstanceContextMode.Single;
            behavior.ConcurrencyMode = ConcurrencyMode.Multiple;
            behavior.UseSynchronizationContext = false;
            var binding = new TBinding();
            if (options != null)
            {
                behavior.IncludeExceptionDetailInFaults = options.IncludeExceptionDetail;
                SetProperty(binding, "MaxReceivedMessageSize", options.MaxReceivedMessageSize);
                SetProperty(binding, "MaxBufferPoolSize", options.MaxBufferPoolSize);
                SetProperty(binding, "MaxBufferSize", options.MaxBufferSize);
                SetProperty(binding, "ReaderQuotas", options.ReaderQuotas);
            }
            host.AddServiceEndpoint(typeof(TContract), binding, "");
            try
            {
                host.Open();
                prvHost = host;
            }
            catch (Exception e)
            {
                // The service's own work goes on without its control endpoint.
                host.Abort();
                Trace.TraceError("Opening the service endpoint " + address + " failed: " + e.Message);
            }
        }

        protected override void OnStop()
        {
            var host = prvHost;
            prvHost = null;
            if (host == null)
                return;
            if (host.State == CommunicationState.Faulted)
                host.Abort();
            else
                host.Close();
        }

        static void SetProperty(Binding binding, string name, object value)
        {
            var property = binding.GetType().GetProperty(name);
            if (value != null && property != null && property.CanWrite)
                property.SetValue(binding, Convert.ChangeType(value, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
        }
    }
}
