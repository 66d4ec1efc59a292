/*
 * Carries one text message to event handlers, such as a connection test's outcome.
 */
using System;

namespace Solmevel.Presentation.Controls
{
    public class MessageAvailableEventArgs : EventArgs
    {
        public MessageAvailableEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
