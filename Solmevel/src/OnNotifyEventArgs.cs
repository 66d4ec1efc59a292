using System;

namespace Solmevel
{
    /// <summary>
    /// Raised in the running instance of a program when another instance was started.
    /// </summary>
    public class OnNotifyEventArgs : EventArgs
    {
        public OnNotifyEventArgs(string[] arguments)
        {
            Arguments = arguments;
        }

        /// <summary>
        /// The command line the new instance was started with.
        /// </summary>
        public string[] Arguments { get; private set; }
    }
}
