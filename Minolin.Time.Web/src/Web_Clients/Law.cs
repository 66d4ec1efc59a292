/*
 * Describes one Law record as a data contract, holding an ID, a name, a string default value, Byte
 * type codes, nullable parent, unit and group values and boolean flags, with no behaviour of its
 * own.
 */
using System;

namespace Minolin.Time.Web.Web_Clients
{
    [Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Law", Namespace = "http://schemas.datacontract.org/2004/07/Minolin.Time.General")]
    public class Law
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Int32 LawID { get; set; }

        /// <summary>
        /// DefaultValue is a String, so any parsing into a number, date or flag falls to the
        /// caller.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String DefaultValue { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.String LawName { get; set; }

        /// <summary>
        /// Nullable, so null stands for no parent value; this class does no check on what a set
        /// value points to.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> ParentID { get; set; }

        /// <summary>
        /// LawTypeID and ControlTypeID are Bytes that always carry a value (0 when missing), while
        /// UnitTypeID below may be null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte LawTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Byte ControlTypeID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Byte> UnitTypeID { get; set; }

        /// <summary>
        /// The five booleans are independent and default to false when absent; nothing here rules
        /// out combinations such as IsIrregular and IsOrdinary both true.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsSystemic { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsPermanent { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Int32> Group { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsHourly { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsIrregular { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Boolean IsOrdinary { get; set; }
    }
}
