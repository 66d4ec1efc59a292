/*
 * Installer component marked with RunInstaller so that installer tools pick it up. It gives the
 * MinolinInstaller base an ApplicationSettings object through GetInstance and keeps a designer
 * container, which is created in InitializeComponent and released in Dispose.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Solmevel;
using Solmevel.Presentation;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Markup;
using Minolin.Installer;
using Minolin.DeviceConsole.UI;

namespace Minolin.DeviceConsole.UI.Installer
{
    [RunInstaller(true)]
    public class InstallerUIConfig : MinolinInstaller
    {
        private System.ComponentModel.IContainer components = null;
        public InstallerUIConfig()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnCommitted(System.Collections.IDictionary savedState)
        {
            base.OnCommitted(savedState);
        }


        /// <summary>
        /// Each call builds a new settings object, and building one creates the default export
        /// template when none is stored.
        /// </summary>
        protected override FileSettings GetInstance()
        {
            return new ApplicationSettings();
        }


        /// <summary>
        /// Disposes the container only when disposing is true and the container exists, then always
        /// passes the call on to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code


        /// <summary>
        /// Initialization
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        #endregion
    }
}
