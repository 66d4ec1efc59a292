namespace Solmevel.ServiceModel
{
    /// <summary>
    /// Behaviour switches for a host: exception details in faults, and WSDL published over HTTP GET.
    /// </summary>
    public class ServiceOptionsClass
    {
        public bool IncludeExceptionDetail { get; set; }
        public bool EnableMetaData { get; set; }
    }
}
