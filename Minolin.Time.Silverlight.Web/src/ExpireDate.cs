/*
 * Holds an activation date and a last-update time, stored in UTC and returned in local time, with
 * null passing through unchanged both ways; the fields are NonSerialized, so runtime serialization
 * carries neither value.
 */
using System;

namespace Minolin.Time.Silverlight.Web {
    [Serializable]
    public class ExpireDate {
        [NonSerialized]
        DateTime? prvActivationDate;
        [NonSerialized]
        DateTime? prvLastUpdate;
        
        public DateTime? ActivationDate {
            get { return prvActivationDate?.ToLocalTime(); }
            set { prvActivationDate = value?.ToUniversalTime(); }
        }

        public DateTime? LastUpdate {
            get { return prvLastUpdate?.ToLocalTime(); }
            set { prvLastUpdate = value?.ToUniversalTime(); }
        }
    }
}
