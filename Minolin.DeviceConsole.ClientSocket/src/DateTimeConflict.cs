/*
 * Data contract telling whether a date conflict exists, with the last date and two nullable dates:
 * the last one without a conflict and the new one that conflicts.
 */
using System;
using System.Runtime.Serialization;
using Solmevel;

namespace Minolin.DeviceConsole.ClientSocket
{
    [DataContract(Namespace = "http://www.devicevendor.example/deviceconsole/clientsocket/entities")]
    public class DateTimeConflict
    {
        [DataMember]
        public DateTime LastDate { get; set; }

        [DataMember]
        public bool HasDateTimeConflict { get; set; }

        /// <summary>
        /// Nullable, so a receiver must handle null when no such date is sent.
        /// </summary>
        [DataMember]
        public DateTime? LastDateWithoutConflict { get; set; }

        [DataMember]
        public DateTime? NewDateWithConflict { get; set; }
    }
}
