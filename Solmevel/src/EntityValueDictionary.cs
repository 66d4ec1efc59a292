using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solmevel
{
    /// <summary>
    /// The property values of a DataEntity, in a form the data contract and binary serializers
    /// both carry.
    /// </summary>
    [CollectionDataContract(Name = "p", ItemName = "i", KeyName = "k", ValueName = "v", Namespace = "solmevel")]
    [Serializable]
    public class EntityValueDictionary : Dictionary<string, object>
    {
        public EntityValueDictionary() : base() { }

        protected EntityValueDictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
