/*
 * Carries the new activation time to ActivationChanged handlers; null after the record is deleted.
 */
using System;

namespace Minolin.Activation.Helper
{
    public class ActivationEventArgs : EventArgs
    {
        public DateTime? DateTime { get; set; }
    }
}
