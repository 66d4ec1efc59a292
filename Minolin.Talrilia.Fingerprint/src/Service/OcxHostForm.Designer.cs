namespace Minolin.Talrilia.Fingerprint.Service
{
    partial class OcxHostForm
    {
        /// <summary>
        ///  events which can bubble up to parent form.
        /// </summary>
        public event AxFPCLOCK_SVRLib._DFPCLOCK_SvrEvents_OnReceiveGLogDataEventHandler OnReceiveGLogData;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OcxHostForm));
            this.axFPCLOCK_Svr = new AxFPCLOCK_SVRLib.AxFPCLOCK_Svr();
            this.axFP_CLOCK = new AxFP_CLOCKLib.AxFP_CLOCK();
            ((System.ComponentModel.ISupportInitialize)(this.axFPCLOCK_Svr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFP_CLOCK)).BeginInit();
            this.SuspendLayout();
            // 
            // axFPCLOCK_Svr
            // 
            this.axFPCLOCK_Svr.Enabled = true;
            this.axFPCLOCK_Svr.Location = new System.Drawing.Point(87, 92);
            this.axFPCLOCK_Svr.Name = "axFPCLOCK_Svr";
            this.axFPCLOCK_Svr.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFPCLOCK_Svr.OcxState")));
            this.axFPCLOCK_Svr.Size = new System.Drawing.Size(100, 50);
            this.axFPCLOCK_Svr.TabIndex = 0;
            this.axFPCLOCK_Svr.OnReceiveGLogData += new AxFPCLOCK_SVRLib._DFPCLOCK_SvrEvents_OnReceiveGLogDataEventHandler(this.axFPCLOCK_Svr1_OnReceiveGLogData);
            // 
            // axFP_CLOCK
            // 
            this.axFP_CLOCK.Enabled = true;
            this.axFP_CLOCK.Location = new System.Drawing.Point(87, 174);
            this.axFP_CLOCK.Name = "axFP_CLOCK";
            this.axFP_CLOCK.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFP_CLOCK.OcxState")));
            this.axFP_CLOCK.Size = new System.Drawing.Size(100, 50);
            this.axFP_CLOCK.TabIndex = 1;
            // 
            // OcxHostForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.axFP_CLOCK);
            this.Controls.Add(this.axFPCLOCK_Svr);
            this.Name = "OcxHostForm";
            this.Text = "OcxHostForm";
            ((System.ComponentModel.ISupportInitialize)(this.axFPCLOCK_Svr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFP_CLOCK)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AxFP_CLOCKLib.AxFP_CLOCK axFP_CLOCK;
        private AxFPCLOCK_SVRLib.AxFPCLOCK_Svr axFPCLOCK_Svr;
    }
}
