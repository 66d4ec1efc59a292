/*
 * An installer marked with RunInstaller(true). After the base install, it checks the system folder
 * for three DLLs and, if any is missing, silently runs the bundled C++ runtime setup. It also
 * supplies the SQL script for the database: an update script for an existing database, or a
 * creation script for a new one.
 */
using Solmevel;
using Minolin.Installer;
using Minolin.DeviceConsole.Service.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Windows;

namespace Minolin.DeviceConsole.Service
{
    [RunInstaller(true)]
    public class MinolinConsoleServiceInstaller : MinolinInstaller
    {
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);

            string[] prvDlls = new string[] { "MSVCR100.dll", "mfc100.dll", "ADVAPI32.dll" };
            bool Check = false;
            if (Environment.Is64BitOperatingSystem)
            {
                if (Environment.Is64BitProcess)
                {
                    Check = IsExistFile(Environment.SystemDirectory, prvDlls);
                }
                else
                {
                    // A 32-bit process on 64-bit Windows looks in SysWOW64, the folder holding
                    // 32-bit system DLLs, by replacing "system32" in the system directory path.
                    Check = IsExistFile(Environment.SystemDirectory.Replace("system32", "SysWOW64"), prvDlls);
                }
            }
            else
            {
                Check = IsExistFile(Environment.SystemDirectory, prvDlls);
            }

            if (!Check)
            {
                ProcessStartInfo prvProcessStartInfo = new ProcessStartInfo();
                prvProcessStartInfo.CreateNoWindow = false;
                // The setup is read from the base directory. The /q argument is passed to it, and
                // Install waits for it to exit; a start failure is shown in a message box.
                prvProcessStartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\C++ runtime 2008(sp1).exe";
                prvProcessStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                prvProcessStartInfo.Arguments = "/q";
                try
                {
                    using (var process = Process.Start(prvProcessStartInfo))
                    process.WaitForExit();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Install C++ runtime 2008(sp1) Is Fail\n\r" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns false when any listed file is absent from the folder. Every name is checked; the
        /// loop does not stop early.
        /// </summary>
        private bool IsExistFile(string address, string[] dllnames)
        {
            bool result = true;

            foreach (var item in dllnames)
            {
                if (!File.Exists(address + "\\" + item))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// The result depends only on isExistDatabase: the update script for an existing database,
        /// otherwise the creation script.
        /// </summary>
        protected override string GetDatabaseScript(string databaseName, bool isExistDatabase, string version)
        {
            if(isExistDatabase)
            {
                return Properties.Resources.DeviceConsoleUpdateAccess;
            }
            else
            {
                return Properties.Resources.MinolinDeviceConsole;
            }
        }
    }
}
