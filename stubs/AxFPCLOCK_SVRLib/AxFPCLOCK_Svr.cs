// Stand-in for AxFPCLOCK_Svr, the ActiveX control wrapper of the Talrilia log server OCX that 071's
// service hosts in a hidden form to receive the logs terminals report. It holds no protocol: Send
// plays a terminal that reports a log record, each control alive raises OnReceiveGLogData for it,
// and SendResultandTime acknowledges the record of that link. Only the members that 071 calls are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxFPCLOCK_SVRLib
{
    public delegate void _DFPCLOCK_SvrEvents_OnReceiveGLogDataEventHandler(object sender, _DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent e);

    public class _DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent
    {
        public int linkindex;
        public string astrDeviceIP;
        public int anDevicePort;
        public int vnDeviceID;
        public int anSEnrollNumber;
        public int anVerifyMode;
        public int anInOutMode;
        public DateTime anLogDate;

        internal _DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent Copy() => (_DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent)MemberwiseClone();
    }

    public class AxFPCLOCK_Svr : Control, ISupportInitialize
    {
        static readonly List<AxFPCLOCK_Svr> Alive = new List<AxFPCLOCK_Svr>();
        static int LastLink;
        readonly HashSet<int> prvOpenLinks = new HashSet<int>();

        public event _DFPCLOCK_SvrEvents_OnReceiveGLogDataEventHandler OnReceiveGLogData;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            lock (Alive)
                Alive.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            lock (Alive)
                Alive.Remove(this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// The device is told the record of this link arrived; false for a link not open on this control.
        /// </summary>
        public bool SendResultandTime(int linkindex, int vnDeviceID, int anSEnrollNumber, int anResult)
        {
            lock (prvOpenLinks)
                return prvOpenLinks.Remove(linkindex);
        }

        /// <summary>
        /// A terminal reports a log record: each control alive raises OnReceiveGLogData on a link of
        /// its own. Gives how many controls did not acknowledge it.
        /// </summary>
        public static int Send(_DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent record)
        {
            AxFPCLOCK_Svr[] controls;
            lock (Alive)
                controls = Alive.ToArray();
            int unanswered = 0;
            foreach (var c in controls)
            {
                var e = record.Copy();
                lock (c.prvOpenLinks)
                    c.prvOpenLinks.Add(e.linkindex = System.Threading.Interlocked.Increment(ref LastLink));
                c.OnReceiveGLogData?.Invoke(c, e);
                lock (c.prvOpenLinks)
                    if (c.prvOpenLinks.Remove(e.linkindex))
                        unanswered++;
            }
            return unanswered;
        }
    }
}
