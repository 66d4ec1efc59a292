/*
 * Hosts a hidden ActiveX TCP control that listens on the port given at construction and re-raises
 * each log record it receives as OnlineEvent with the record's fields.
 */
using System;
using System.Windows.Forms;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace {
  public partial class TalriliaHostOnlineForm : Form {
    public TalriliaHostOnlineForm(int port) {
      InitializeComponent();
      // Must follow InitializeComponent, which creates prvAxOnline.
      prvAxOnline.OpenNetwork(port);
      this.Show();
    }

    public event EventHandler<Args> OnlineEvent;

    void prvAxOnline_OnReceiveGLogData(object sender, AxRealSvrOcxTcpLib._DRealSvrOcxTcpEvents_OnReceiveGLogDataEvent e) {
      // With no subscriber attached, received records are discarded.
      OnlineEvent?.Invoke(this,
        new Args(e.astrDeviceIP, e.anDevicePort, e.anDeviceID, e.anSEnrollNumber,
        e.anVerifyMode, e.anInOutMode, e.anLogDate, e.astrSerialNo)
      );
    }
  }
}
