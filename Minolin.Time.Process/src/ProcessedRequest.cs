using System;
using System.Collections.Generic;

namespace Minolin.Time.Process
{
    /// <summary>
    /// A stretch of time that requests cover: the requests themselves (Items, by verify date) or,
    /// once filtered, the one request type and law (subtype) that applies to it.
    /// </summary>
    public class ProcessedRequest
    {
        public DateTime Start, End;
        public int RequestID;
        public RequestType RequestTypeID;
        public int RequestSubTypeID;
        public bool IsValid;
        public readonly List<RequestItem> Items = new List<RequestItem>();
    }

    /// <summary>
    /// A special time window of a law profile (night work, holiday hours ...): ID is stored with
    /// each daily occurred item, LawID names the law.
    /// </summary>
    public class SpecialTimeItem
    {
        public int ID;
        public int LawID;
        public DateTime Start, End;
        public LawProfile LawProfile;
        public readonly List<OccuredItem> OccuredItems = new List<OccuredItem>();
    }

    /// <summary>
    /// What a traffic span means beyond presence.
    /// </summary>
    public enum TrafficExtraMeaning : byte
    {
        None = 0,
    }
}
