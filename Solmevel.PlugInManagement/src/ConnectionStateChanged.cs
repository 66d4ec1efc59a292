using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Connection states.
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// The connection link is off.
        /// </summary>
        Disconnected,
        /// <summary>
        /// The connection is closing.
        /// </summary>
        Disconnecting,
        /// <summary>
        /// The connection is establishing.
        /// </summary>
        Connecting,
        /// <summary>
        /// The connection medium is opened and the device is answering requests.
        /// </summary>
        Connected,
        /// <summary>
        /// An exceptional state and the plug-in tries to reconnect.
        /// </summary>
        Reconnecting,
        /// <summary>
        /// A wrong password is sent to the device
        /// </summary>
        WrongPassword,
        /// <summary>
        /// The device is not recognized.
        /// </summary>
        WrongDevice,
        Established,
        Failed,
        Listening,
        OK,
        Ok,
        Fail,
        Online,
        Offline,
        WaitingForConnection,
        InvalidConnectionInfo,
        InternalError,
        Disconnect,
        ReadyToRun,
        UnautheraizedError,
        ConnectedWithoutDevice,
        CouldNotConnect,
        Review
    }

    /// <summary>
    /// The part of the host a connection state change belongs to.
    /// </summary>
    public enum ControlerContext
    {
        General,
        Bussiness
    }

    /// <summary>
    /// Connection status changed event handler.
    /// </summary>
    /// <param name="sender">
    /// Event sender.
    /// </param>
    /// <param name="e">
    /// Event data.
    /// </param>
    public delegate void ConnectionStateChangedEventHandler(object sender, ConnectionStateChangedEventArgs e);

    /// <summary>
    /// Event data for connection status changed event.
    /// </summary>
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance by specifying the state.
        /// </summary>
        /// <param name="state">
        /// Represents connection state.
        /// </param>
        public ConnectionStateChangedEventArgs(ConnectionState state)
        {
            // The state is fixed once the args are created; a new args object is needed for every
            // transition.
            this.ConnectionState = state;
        }

        /// <summary>
        /// Gets the conection state.
        /// </summary>
        public ConnectionState ConnectionState { get; private set; }

        /// <summary>
        /// The part of the host the change belongs to; General unless the raiser sets it.
        /// </summary>
        public ControlerContext Contoxt { get; set; }
    }
}
