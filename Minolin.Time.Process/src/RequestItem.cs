/*
 * Data holder for one request: ids, type, rank, verification date and authorization flag.
 */
using System;

namespace Minolin.Time.Process
{
    public class RequestItem
    {
        public int RequestID;
        public int RequestSubTypeID;
        public RequestType RequestTypeID;
        public byte Rank;
        public DateTime RequestVerifyDate;
        public bool IsAuthorized;
    }
}
