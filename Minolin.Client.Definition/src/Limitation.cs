/*
 * Data-contract entity pairing an integer Value with a DataType, both read and written through the
 * DataEntity base's keyed GetValue and SetValue.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.Client.Definition
{
    [Serializable]
    [DataContract(Namespace = "http://www.vendor.example/client/entities")]
    [KnownType(typeof(DataType))]
    public class Limitation : DataEntity
    {
        public int Value
        {
            get { return GetValue<int>("Value"); }
            set { SetValue("Value", value); }
        }

        public DataType Type
        {
            get { return GetValue<DataType>("Type"); }
            set { SetValue("Type", value); }
        }
    }

    /// <summary>
    /// Each member's number equals the byte size of the matching C# type: byte 1, short 2, int 4.
    /// </summary>
    [DataContract(Namespace = "http://www.vendor.example/client/entities")]
    public enum DataType : byte
    {
        [EnumMember]
        Byte = 1,
        [EnumMember]
        Short = 2,
        [EnumMember]
        Int = 4
    }
}
