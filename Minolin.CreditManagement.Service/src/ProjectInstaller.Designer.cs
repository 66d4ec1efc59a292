using System.ComponentModel;
using System.Configuration.Install;

namespace Minolin.CreditManagement.Service
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {

        /// <summary>
        /// Designer نیاز است
        /// </summary>
        private IContainer components = null;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// codeEditor با محتویات این متد را تغییر دهید Designerمتد پشتیبانی 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
