/*
 * Connects a Suprema fingerprint device plugin to its device through `SupremaListener`, using the
 * configured IP address and the `DevicePort` parameter (default 51211). `Connect` runs the base
 * setup, reads the port, creates the device and reports `OK`. If creation throws, it reports the
 * error instead. It starts the timer either way. `CheckAndReconnect` repeats the device creation
 * only while the state is `Failed`. `CheckParameter` flags a port already used in the parameter
 * table. `BioLiteN2` shares the base behaviour unchanged.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.PlugIn.Suprema;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Suprema;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
using System.Linq;

namespace Minolin.DeviceConsole.PlugIn.Suprema
{
    [Minolin.DeviceConsole.Service.PlugIn.PluginID("+5P+6sxjFdl9CGsUT+9/o3D5NicaVr4mFjouj53mGQ+PZVgdCuPX9JtN68MglfR85a54Q2fj4NCmuev7/eWyUhO/SendTIJThFUuVMa0y8+OKuGm0xu19X/2KwEKjJsckiKk9jWZYIjukBQEC9FsgA==")]
    [PlugIn("Suprema(BioLiteNet)")]
    [PlugInParameter("DevicePort", typeof(ushort), DefaultValue = "51211")]
    [PlugInParameter("CheckPeriod", typeof(byte?), DefaultValue = "15")]
    public class BioLiteNet : Suprema
    {
        /// <summary>
        /// Set by `Connect` and reused by `CheckAndReconnect`, so a reconnect before `Connect`
        /// would use port 0.
        /// </summary>
        public ushort prvDevicePort
        {
            get; set;
        }

        public override void Connect()
        {
            base.Connect();

            try
            {
                prvDevicePort = (ushort)GetValue("DevicePort");
                prtDevice = SupremaListener.CreateDevice(prtIPAddress.ToString(), prvDevicePort);
                OnConnectionState(ConnectionState.OK);
            }
            catch (Exception ex)
            {
                SendMessage("Connection error", MessageType.Error, ex);
            }

            // Runs whether or not device creation succeeded, so a failed connection still gets
            // later checks.
            StartTimer();
        }

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            base.CheckParameter(parameterValues, out checkResults);

            // Compares this plugin's port with each row's `DevicePort` text. `ushort.Parse` throws
            // on text like "70000" or "". For example, port 51211 and a row holding "51211" add an
            // `Exist` result.
            ushort lvDevicePort = (ushort)GetValue("DevicePort");
            bool alreadyExist = parameterValues.Rows.Cast<DataRow>().Any(n =>
            {
                ushort lvTempInt = ushort.Parse((string)n["DevicePort"]);
                return lvTempInt == lvDevicePort;
            });

            if (alreadyExist)
            {
                checkResults.Add(new ParameterCheckResult(CheckResult.Exist, "DevicePort"));
            }
        }

        public override Result CheckAndReconnect()
        {
            // Any other state skips recreation; the base result is returned in both cases.
            if (ConnectionState == ConnectionState.Failed)
            {
                try
                {
                    prtDevice = SupremaListener.CreateDevice(prtIPAddress.ToString(), prvDevicePort);
                    OnConnectionState(ConnectionState.OK);
                }
                catch (Exception ex)
                {
                    SendMessage("Connection error", MessageType.Error, ex);
                }
            }

            return base.CheckAndReconnect();
        }
    }

    /// <summary>
    /// Declares only plugin metadata and inherits everything else from `Suprema`.
    /// </summary>
    [Minolin.DeviceConsole.Service.PlugIn.PluginID("+5P+6sxjFdl9CGsUT+9/o3D5NicaVr4mFjouj53mGQ+PZVgdCuPX9PhfjcarSyqhXa2UQLhdEVUyFJfVt8tZfPgsV0bCch5V8Oce2ozbAbT1ou275VNb6pIipPY1mWCI7pAUBAvRbIA=")]
    [PlugIn("Suprema(BioLiteN2)")]
    public class BioLiteN2 : Suprema
    {
    }
}
