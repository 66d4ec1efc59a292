/*
 * Exception signalling the product is not activated; without arguments it uses a default message.
 */
using System;

namespace Minolin.Activation.Helper
{
    [Serializable]
    public class NotActivatedException : Exception
    {
        public NotActivatedException() : base("Product is not activated") { }
        public NotActivatedException(string message) : base(message) { }
        /// <summary>
        /// Rebuilds the exception from serialized data, which the Serializable attribute requires
        /// for deserialization.
        /// </summary>
        protected NotActivatedException(System.Runtime.Serialization.SerializationInfo info,
                     System.Runtime.Serialization.StreamingContext context)
                     : base(info, context) { }
    }
}
