/*
 * Thrown by the timer checks when dates or handlers are missing, the clock went back, or the
 * licence expired.
 */
using System;

namespace Minolin.Activation.Helper
{
    public class ExpireActivationException : Exception
    {
        public ExpireActivationException(string message) :base(message)
        {
        }
    }
}
