/*
 * Flag event payload: true when the service host is unreachable, false after a new activation
 * code.
 */
using System;

namespace Minolin.Activation.Helper
{
    public class FlagEventArgs : EventArgs
    {
        public bool IsSetted { get; set; }
    }
}
