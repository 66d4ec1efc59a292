using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Indicates a ligic which can be used to create an advanced plug-in. The advanced plug-in
    /// had event supports to connect to plug-in host for messaging and saving and loading
    /// values.
    /// </summary>
    public interface IAdvancedPlugInFactory : IPlugInFactory
    {
        /// <summary>
        /// Occurs when the a plug-in needs to send a message to host.
        /// </summary>
        event EventHandler<MessageEventArgs> Message;
        /// <summary>
        /// Occurs when a plug-in needs to save a sertain value by the plug-in host.
        /// </summary>
        event EventHandler<SaveValueEventArgs> SaveValue;
        /// <summary>
        /// Occurs when a plug-in need to load a saved value from the plug-in host.
        /// </summary>
        event EventHandler<LoadValueEventArgs> LoadValue;
    }
}
