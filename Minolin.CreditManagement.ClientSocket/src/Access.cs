/*
 * Serializable entity with an integer ID, a name and an optional parent ID, each stored in the
 * base DataEntity's named value slots through GetValue and SetValue.
 */
using System.Runtime.Serialization;

namespace Minolin.CreditManagement.ClientSocket
{
    [DataContract(Namespace = "http://schemas.example/creditmanagement/clientsocket/entities")]
    public class Access : Solmevel.DataEntity
    {
        [DataMember]
        public int ID
        {
            get { return GetValue<int>("ID"); }
            set { SetValue<int>("ID", value); }
        }

        [DataMember]
        public string Name
        {
            get { return GetValue<string>("Name"); }
            set { SetValue<string>("Name", value); }
        }


        /// <summary>
        /// Nullable, so an entry without a parent serializes as null rather than zero.
        /// </summary>
        [DataMember]
        public int? ParentID
        {
            get { return GetValue<int?>("ParentID"); }
            set { SetValue<int?>("ParentID", value); }
        }
    }
}
