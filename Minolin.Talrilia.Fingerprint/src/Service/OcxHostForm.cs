/*
 * Hosts two ActiveX controls on a Windows Forms form. axFPCLOCK_Svr receives log records pushed by
 * devices and raises them through OnReceiveGLogData. axFP_CLOCK connects to one configured device
 * at a time and reads its stored log. Both read methods follow the same sequence: set the address,
 * open the port, call EnableDevice with 0, read, call EnableDevice with 1 and close the port. Each
 * record goes to a caller callback as a Traffic. Because both methods share the single axFP_CLOCK
 * control, their calls must not overlap; the service runs them on one dispatcher thread.
 */
using AxFP_CLOCKLib;
using AxFPCLOCK_SVRLib;
using Solmevel;
using Minolin.Talrilia.Fingerprint.IPC;
using System;
using System.Windows.Forms;
using static AxFPCLOCK_SVRLib._DFPCLOCK_SvrEvents_OnReceiveGLogDataEventHandler;

namespace Minolin.Talrilia.Fingerprint.Service
{
    public partial class OcxHostForm : Form
    {
        public OcxHostForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Program.Logger.AddLog($"Listening to port {Program.InternalData.ServicePort}");
        }

        /// <summary>
        /// Forwards each pushed record to subscribers first and only then calls SendResultandTime
        /// with the record's link index, device ID and enroll number. As a result, the service's
        /// handler has returned before the device gets its reply.
        /// </summary>
        private void axFPCLOCK_Svr1_OnReceiveGLogData(object sender, AxFPCLOCK_SVRLib._DFPCLOCK_SvrEvents_OnReceiveGLogDataEvent e)
        {
            Program.Logger.AddLog("Device Receive Online log " + e.astrDeviceIP, LoggingLevel.Debug);
            OnReceiveGLogData?.Invoke(this, e);
            axFPCLOCK_Svr.SendResultandTime(e.linkindex, e.vnDeviceID, e.anSEnrollNumber, 1);
        }


        /// <summary>
        /// Reads the clock control's last error code and turns it into text through
        /// TalriliaDevice.FormErrorStr for failure log messages.
        /// </summary>
        private string GetLastError()
        {
            int error = 0;
            axFP_CLOCK.GetLastError(ref error);
            return TalriliaDevice.FormErrorStr(error);
        }

        /// <summary>
        /// Reads records through ReadGeneralLogData and GetGeneralLogDataWithSecond, with ReadMark
        /// set to true first, and calls trafficAvailable once per record. Returns true when the
        /// read completes and false after any logged failure, without throwing.
        /// </summary>
        public bool GetNewTraffics(DeviceEntity entity, System.Action<Traffic> trafficAvailable)
        {
            // Records whether the port was opened, so the catch block knows whether to re-enable
            // the device and close the port.
            bool commPortOpen = false;
            try
            {
                string address = entity.IpAddress.ToString();
                // The entity's ID also serves as the machine number in every later control call.
                if (!axFP_CLOCK.SetIPAddress(ref address, (int)entity.Port, 0))
                {
                    {
                        Program.Logger.AddLog($"SetIPAddress Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()})");
                        return false;
                    }
                }
                else
                {

                    if (!axFP_CLOCK.OpenCommPort((int)entity.ID))
                    {
                        Program.Logger.AddLog($"OpenCommPort Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()})");
                        return false;
                    }
                    else
                    {
                        commPortOpen = true;
                        axFP_CLOCK.ReadMark = true;
                        // If EnableDevice with 0 fails, the port is closed without the matching
                        // call with 1.
                        if (!axFP_CLOCK.EnableDevice((int)entity.ID, 0))
                        {
                            axFP_CLOCK.CloseCommPort();
                            Program.Logger.AddLog($"EnableDevice Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()}).");
                            return false;
                        }
                        if (axFP_CLOCK.ReadGeneralLogData((int)entity.ID))
                        {
                            int dwTMachineNumber = 0, dwEnrollNumber = 0, dwEMachineNumber = 0, dwIsInvalid = 0, idwVerifyMode = 0, idwInOutMode = 0, syear = 0, smon = 0, sday = 0, shour = 0, sminute = 0, ssecond = 0;

                            // The loop runs until the control returns false. Each true call leaves
                            // one record's fields in the ref variables.
                            while (axFP_CLOCK.GetGeneralLogDataWithSecond((int)entity.ID, ref dwTMachineNumber, ref dwEnrollNumber, ref dwEMachineNumber, ref idwVerifyMode, ref dwIsInvalid, ref idwInOutMode, ref syear, ref smon, ref sday, ref shour, ref sminute, ref ssecond))
                            {
                                // DateTime comes from the device's clock fields, and
                                // ReceiveDateTime from this machine's clock. An impossible date
                                // such as month 0 throws, which ends the read through the catch
                                // below.
                                Traffic traffic = new Traffic()
                                {
                                    DateTime = new DateTime(syear, smon, sday, shour, sminute, ssecond),
                                    DeviceID = entity.ID,
                                    PersonelCode = dwEnrollNumber,
                                    ReceiveDateTime = DateTime.Now
                                };
                                TalriliaDevice.InitializeTraffic(traffic, idwVerifyMode, idwInOutMode, entity.DeviceTypeID);
                                // An exception from trafficAvailable also lands in the catch
                                // below, so the rest of this device's records are not read.
                                trafficAvailable(traffic);
                            }
                        }
                        else
                        {

                            // A failed read still calls EnableDevice with 1 and closes the port,
                            // as the success path does.
                            axFP_CLOCK.EnableDevice((int)entity.ID, 1);
                            axFP_CLOCK.CloseCommPort();
                            Program.Logger.AddLog($"ReadGeneralLogData Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()}).");
                            return false;
                        }

                        axFP_CLOCK.EnableDevice((int)entity.ID, 1);
                        axFP_CLOCK.CloseCommPort();
                        return true;
                    }


                }



            }
            catch (Exception exp)
            {
                // Any exception is logged. Once the port is open, the device is re-enabled and the
                // port closed before returning false.
                Program.Logger.AddLog($"GetNewTraffics Device Name:{entity.Name} IP:{entity.IpAddress} Exception", exp);
                if (commPortOpen)
                {
                    axFP_CLOCK.EnableDevice((int)entity.ID, 1);
                    axFP_CLOCK.CloseCommPort();
                }
                return false;
            }
        }

        /// <summary>
        /// Follows the same sequence as GetNewTraffics but reads through ReadAllGLogData and
        /// GetAllGLogDataWithSecond and does not set ReadMark. The service's scheduled pass uses
        /// this method.
        /// </summary>
        public bool GetTraffics(DeviceEntity entity, System.Action<Traffic> trafficAvailable)
        {
            bool commPortOpen = false;
            try
            {
                string address = entity.IpAddress.ToString();
                if (!axFP_CLOCK.SetIPAddress(ref address, (int)entity.Port, 0))
                {
                    {
                        Program.Logger.AddLog($"SetIPAddress Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()})");
                        return false;
                    }
                }
                else
                {

                    if (!axFP_CLOCK.OpenCommPort((int)entity.ID))
                    {
                        Program.Logger.AddLog($"OpenCommPort Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()})");
                        return false;
                    }
                    else
                    {
                        commPortOpen = true;
                        // On EnableDevice failure only the port is closed; the call with 1 is not
                        // made.
                        if (!axFP_CLOCK.EnableDevice((int)entity.ID, 0))
                        {
                            axFP_CLOCK.CloseCommPort();
                            Program.Logger.AddLog($"EnableDevice Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()}).");
                            return false;
                        }
                        if (axFP_CLOCK.ReadAllGLogData((int)entity.ID))
                        {
                            int dwTMachineNumber = 0, dwEnrollNumber = 0, dwEMachineNumber = 0, dwIsInvalid = 0, idwVerifyMode = 0, idwInOutMode = 0, syear = 0, smon = 0, sday = 0, shour = 0, sminute = 0, ssecond = 0;

                            // Each true return fills the ref variables with one record; the loop
                            // ends when the control returns false.
                            while (axFP_CLOCK.GetAllGLogDataWithSecond((int)entity.ID, ref dwTMachineNumber, ref dwEnrollNumber, ref dwEMachineNumber, ref idwVerifyMode, ref dwIsInvalid, ref idwInOutMode, ref syear, ref smon, ref sday, ref shour, ref sminute, ref ssecond))
                            {
                                // An invalid device date or time makes this constructor throw,
                                // ending the read through the catch below.
                                Traffic traffic = new Traffic()
                                {
                                    DateTime = new DateTime(syear, smon, sday, shour, sminute, ssecond),
                                    DeviceID = entity.ID,
                                    PersonelCode = dwEnrollNumber,
                                    ReceiveDateTime = DateTime.Now
                                };
                                TalriliaDevice.InitializeTraffic(traffic, idwVerifyMode, idwInOutMode, entity.DeviceTypeID);
                                // Exceptions thrown by the callback, such as a failed database
                                // insert, propagate to the catch below.
                                trafficAvailable(traffic);
                            }
                        }
                        else
                        {

                            // The failure path re-enables the device and closes the port before
                            // returning false.
                            axFP_CLOCK.EnableDevice((int)entity.ID, 1);
                            axFP_CLOCK.CloseCommPort();
                            Program.Logger.AddLog($"ReadGeneralLogData Device Name:{entity.Name} IP:{entity.IpAddress} Error({GetLastError()}).");
                            return false;
                        }

                        axFP_CLOCK.EnableDevice((int)entity.ID, 1);
                        axFP_CLOCK.CloseCommPort();
                        return true;
                    }


                }



            }
            catch (Exception exp)
            {
                // Catches device, date and callback exceptions alike. The device is re-enabled and
                // the port closed only if OpenCommPort had succeeded.
                Program.Logger.AddLog($"GetNewTraffics Device Name:{entity.Name} IP:{entity.IpAddress} Exception", exp);
                if (commPortOpen)
                {
                    axFP_CLOCK.EnableDevice((int)entity.ID, 1);
                    axFP_CLOCK.CloseCommPort();
                }
                return false;
            }
        }
    }
}
