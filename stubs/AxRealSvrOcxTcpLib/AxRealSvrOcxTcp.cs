// Stand-in for AxRealSvrOcxTcp, the ActiveX control of the Talrilia real-time log server OCX that the
// Talrilia plug-ins host in a form. It holds no protocol: OpenNetwork registers the control on its
// port, and Send plays a terminal that reports a log record to that port. Only the members that the
// plug-ins call are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxRealSvrOcxTcpLib
{
    public delegate void _DRealSvrOcxTcpEvents_OnReceiveGLogDataEventHandler(object sender, _DRealSvrOcxTcpEvents_OnReceiveGLogDataEvent e);

    public class _DRealSvrOcxTcpEvents_OnReceiveGLogDataEvent
    {
        public string astrDeviceIP;
        public int anDevicePort;
        public int anDeviceID;
        public int anSEnrollNumber;
        public int anVerifyMode;
        public int anInOutMode;
        public DateTime anLogDate;
        public string astrSerialNo;
    }

    public class AxRealSvrOcxTcp : Control, ISupportInitialize
    {
        static readonly Dictionary<int, List<AxRealSvrOcxTcp>> Listeners = new Dictionary<int, List<AxRealSvrOcxTcp>>();

        public event _DRealSvrOcxTcpEvents_OnReceiveGLogDataEventHandler OnReceiveGLogData;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool OpenNetwork(int anNetPort)
        {
            lock (Listeners)
            {
                List<AxRealSvrOcxTcp> list;
                if (!Listeners.TryGetValue(anNetPort, out list))
                    Listeners.Add(anNetPort, list = new List<AxRealSvrOcxTcp>());
                list.Add(this);
            }
            return true;
        }

        /// <summary>
        /// A terminal reports a log record to the server port: each control open on it raises
        /// OnReceiveGLogData. False when none listens there.
        /// </summary>
        public static bool Send(int serverPort, _DRealSvrOcxTcpEvents_OnReceiveGLogDataEvent record)
        {
            AxRealSvrOcxTcp[] controls;
            lock (Listeners)
            {
                List<AxRealSvrOcxTcp> list;
                controls = Listeners.TryGetValue(serverPort, out list) ? list.ToArray() : new AxRealSvrOcxTcp[0];
            }
            foreach (var c in controls)
                c.OnReceiveGLogData?.Invoke(c, record);
            return controls.Length > 0;
        }
    }
}
