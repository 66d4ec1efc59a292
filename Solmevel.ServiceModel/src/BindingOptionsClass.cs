using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

namespace Solmevel.ServiceModel
{
    /// <summary>
    /// Quotas and timeouts for the binding of a host or a client. A value left unset keeps the
    /// binding's own default.
    /// </summary>
    public class BindingOptionsClass
    {
        public int? MaxBufferSize { get; set; }
        public long? MaxReceivedMessageSize { get; set; }
        public long? MaxBufferPoolSize { get; set; }
        public XmlDictionaryReaderQuotas ReaderQuotas { get; set; }
        public TimeSpan? ReceiveTimeout { get; set; }
        public TimeSpan? SendTimeout { get; set; }
        public TimeSpan? CloseTimeout { get; set; }
        public int? MaxItemsInObjectGraph { get; set; }

        /// <summary>
        /// Creates the binding with these options; null options give the plain binding.
        /// </summary>
        internal static TBinding CreateBinding<TBinding>(BindingOptionsClass options) where TBinding : Binding, new()
        {
            var binding = new TBinding();
            if (options != null)
                options.ApplyTo(binding);
            return binding;
        }

        internal void ApplyTo(Binding binding)
        {
            // The size quotas sit on each binding type, not on Binding itself.
            SetProperty(binding, "MaxBufferSize", MaxBufferSize);
            SetProperty(binding, "MaxReceivedMessageSize", MaxReceivedMessageSize);
            SetProperty(binding, "MaxBufferPoolSize", MaxBufferPoolSize);
            SetProperty(binding, "ReaderQuotas", ReaderQuotas);
            if (ReceiveTimeout.HasValue)
                binding.ReceiveTimeout = ReceiveTimeout.Value;
            if (SendTimeout.HasValue)
                binding.SendTimeout = SendTimeout.Value;
            if (CloseTimeout.HasValue)
                binding.CloseTimeout = CloseTimeout.Value;
        }

        /// <summary>
        /// MaxItemsInObjectGraph belongs to the serializer of each operation of the endpoint.
        /// </summary>
        internal static void ApplyTo(ServiceEndpoint endpoint, BindingOptionsClass options)
        {
            if (options == null || !options.MaxItemsInObjectGraph.HasValue)
                return;
            foreach (var operation in endpoint.Contract.Operations)
            {
                var serializer = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (serializer != null)
                    serializer.MaxItemsInObjectGraph = options.MaxItemsInObjectGraph.Value;
            }
        }

        static void SetProperty(Binding binding, string name, object value)
        {
            if (value == null)
                return;
            var property = binding.GetType().GetProperty(name);
            if (property != null && property.CanWrite)
                property.SetValue(binding, property.PropertyType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, property.PropertyType), null);
        }
    }
}
