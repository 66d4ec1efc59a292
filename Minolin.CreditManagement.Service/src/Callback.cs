/*
 * Holds one registered callback endpoint: its URL, an optional reader ID, an ApplicationCallback
 * client built from that URL, and a LastCheck time set when the object is created.
 */
using System;
using Minolin.CreditManagement.ClientSocket;

namespace Minolin.CreditManagement.Service
{
    public class Callback
    {
        public Callback(int? readerID, string url)
        {
            ReaderID = readerID;
            Url = url;
            AppCallback = new ApplicationCallback(url);
            LastCheck = DateTime.Now;
        }
        public int? ReaderID { get; set; }
        public string Url { get; private set; }
        public IApplicationCallback AppCallback { get; private set; }
        public DateTime LastCheck { get; set; }
    }
}
