/*
 * Date exchanged with host handlers: they fill it for the Get events and receive it from
 * SetLastCurrentDateTime.
 */
using System;

namespace Minolin.Activation.Helper
{
    public class DateTimeEventArgs : EventArgs
    {
        public DateTime? DateTime { get; set; }
    }
}
