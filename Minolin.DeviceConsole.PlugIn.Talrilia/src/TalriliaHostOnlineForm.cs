using System.Windows.Forms;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    /// <summary>
    /// Hosts the real-time log server control: InstanceOnline opens it on the online port, and each
    /// log record a terminal reports there is raised as OnlineEvent.
    /// </summary>
    public class TalriliaHostOnlineForm : TalriliaHostForm
    {
        readonly AxRealSvrOcxTcpLib.AxRealSvrOcxTcp prvAxOnline = new AxRealSvrOcxTcpLib.AxRealSvrOcxTcp();

        public TalriliaHostOnlineForm()
        {
            prvAxOnline.Visible = false;
            prvAxOnline.OnReceiveGLogData += (s, e) => OnOnlineEvent(new Args(e.astrDeviceIP, e.anDevicePort, e.anDeviceID, e.anSEnrollNumber, e.anVerifyMode, e.anInOutMode, e.anLogDate, 0, null));
            Controls.Add(prvAxOnline);
        }

        /// <summary>
        /// 1 once the control listens on the port, else 0.
        /// </summary>
        public override int InstanceOnline(int port)
        {
            return prvAxOnline.OpenNetwork(port) ? 1 : 0;
        }
    }
}
