namespace Minolin.Talrilia.Fingerprint.Service
{
    partial class MinolinTalriliaFingerprintService
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "MinolinTFingerDeviceService";
        }

        #endregion
    }
}
