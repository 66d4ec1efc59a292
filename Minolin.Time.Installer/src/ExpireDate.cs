/*
 * Holds activation and last-update timestamps, storing each in UTC and returning it as local time,
 * with null passed through unchanged.
 */
using System;

namespace Minolin.Time.Installer
{
    [Serializable]
    public class ExpireDate
    {
        [NonSerialized]
        private DateTime? prvActivationDate;
        /// <summary>
        /// ToUniversalTime treats a value of Unspecified kind as local time before converting it.
        /// </summary>
        public DateTime? ActivationDate { get => prvActivationDate?.ToLocalTime(); set => prvActivationDate = value?.ToUniversalTime(); }
        [NonSerialized]
        private DateTime? prvLastUpdate;
        public DateTime? LastUpdate { get => prvLastUpdate?.ToLocalTime(); set => prvLastUpdate = value?.ToUniversalTime(); }
    }
}
