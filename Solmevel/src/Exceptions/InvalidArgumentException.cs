using System;

namespace Solmevel.Exceptions
{
    /// <summary>
    /// An argument whose value the method cannot use.
    /// </summary>
    [Serializable]
    public class InvalidArgumentException : ArgumentException
    {
        public InvalidArgumentException(string message) : base(message) { }
    }
}
