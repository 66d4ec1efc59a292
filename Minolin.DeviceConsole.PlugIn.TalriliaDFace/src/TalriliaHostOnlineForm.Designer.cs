namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace {
  partial class TalriliaHostOnlineForm {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TalriliaHostOnlineForm));
      this.prvAxOnline = new AxRealSvrOcxTcpLib.AxRealSvrOcxTcp();
      ((System.ComponentModel.ISupportInitialize)(this.prvAxOnline)).BeginInit();
      this.SuspendLayout();
      // 
      // prvAxOnline
      // 
      this.prvAxOnline.Enabled = true;
      this.prvAxOnline.Location = new System.Drawing.Point(126, 114);
      this.prvAxOnline.Name = "prvAxOnline";
      this.prvAxOnline.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("prvAxOnline.OcxState")));
      this.prvAxOnline.Size = new System.Drawing.Size(32, 32);
      this.prvAxOnline.TabIndex = 17;
      this.prvAxOnline.Visible = false;
      this.prvAxOnline.OnReceiveGLogData += new AxRealSvrOcxTcpLib._DRealSvrOcxTcpEvents_OnReceiveGLogDataEventHandler(this.prvAxOnline_OnReceiveGLogData);
      // 
      // TalriliaHostOnlineForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(284, 261);
      this.Controls.Add(this.prvAxOnline);      
      this.Name = "TalriliaHostOnlineForm";
      this.Text = "TalriliaHostOnlineForm";      
      ((System.ComponentModel.ISupportInitialize)(this.prvAxOnline)).EndInit();      
      this.ResumeLayout(false);
    }

    #endregion
    internal AxRealSvrOcxTcpLib.AxRealSvrOcxTcp prvAxOnline;
  }
}
