using System;

namespace Solmevel.PlugInManagement
{
    /// <summary>
    /// Indicates the type of the message.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// The message is just an information.
        /// </summary>
        Info,
        /// <summary>
        /// The message is a log of the plug-in progress.
        /// </summary>
        Log,
        /// <summary>
        /// The message announces a plug-in error.
        /// </summary>
        Error,
        Warning,
        Debug,
        Trace,
        Information,
        FatalError,
        Notification,
        Inform,
        Warnning,
        Detail,
        Success,
        Resive,
        Forward,
        ErrorMessage,
        GeneralLog,
        Exclamation
    }

    /// <summary>
    /// This event argument is used to send a message from plug-in to plug-in host.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the message text.
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Gets the message type.
        /// </summary>
        public MessageType MessageType { get; private set; }

        /// <summary>
        /// Initializes a new instance of the PlugIn.MessageEventArgs class.
        /// </summary>
        /// <param name="text">
        /// The text of the message to be sent through host.
        /// </param>
        /// <param name="messageType">
        /// The type of the message.
        /// </param>
        /// <param name="uniqueKey">
        /// The unique key of the plug-in that sends the message.
        /// </param>
        public MessageEventArgs(string text, MessageType messageType, string uniqueKey)
        {
            // The unique key is passed in, not set later, because SendMessage builds the args with
            // the sender's key.
            this.Text = text;
            this.MessageType = messageType;
            UniqueKey = uniqueKey;
        }

        /// <summary>
        /// Gets unique key of a plug-in. This property is used to find which plug-in send a message.
        /// </summary>
        public string UniqueKey { get; internal set; }
    }
}
