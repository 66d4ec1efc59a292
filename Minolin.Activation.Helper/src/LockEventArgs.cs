/*
 * Host handlers set IsAcquired to let the activation timer contact the licence service.
 */
using System;

namespace Minolin.Activation.Helper
{
    public class LockEventArgs : EventArgs
    {
        public bool IsAcquired { get; set; }
    }
}
