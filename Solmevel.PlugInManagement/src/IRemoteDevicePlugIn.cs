using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Provides methods connect and disconnect the device.
    /// </summary>
    public interface IRemoteDevicePlugIn : IAdvancedPlugIn, IPlugIn, IDisposable
    {
        /// <summary>
        /// Occurs when the connection status changes.
        /// </summary>
        event ConnectionStateChangedEventHandler ConnectionStateChanged;
        
        /// <summary>
        /// Connects to the device.
        /// </summary>
        void Connect();

        /// <summary>
        /// Discounnects from the device.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Gets the present connection status.
        /// </summary>
        ConnectionState ConnectionState { get; }
    }
}
