using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Minolin.Core
{

    /// <summary>
    /// Wrapper class for system Dictionary for the purposes of serialization
    /// </summary>
    [CollectionDataContract(Name = "p", ItemName = "i", KeyName = "k", ValueName = "v", Namespace = "minolin")]
    [Serializable]
    public class EntityValueDictionary : Dictionary<string, object>
    {
        public EntityValueDictionary() : base() { }
        /// <summary>
        /// Needed so binary-style deserialization can rebuild the dictionary contents.
        /// </summary>
        protected EntityValueDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
