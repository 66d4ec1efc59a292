using System;

namespace Solmevel.Silverlight.Controls
{
    /// <summary>
    /// Arguments of an event whose handler may cancel what is about to happen.
    /// </summary>
    public class CancellableEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
