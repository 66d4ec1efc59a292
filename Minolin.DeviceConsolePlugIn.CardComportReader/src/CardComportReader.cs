/*
 * Exposes the machine's serial COM ports to the plug-in host as card-reader devices. QueryDevices
 * turns each port name of the form COMn into a device key whose DeviceID is n. ReadSerial takes
 * one of those keys, opens COMn, waits for one text line and parses it as the card number. Every
 * fingerprint, duplicate-check, quality, command and setting-UI member returns NotSupported with
 * default out values. No port state is kept between calls, because each read opens and disposes
 * its own SerialPort.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.UI.PlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Controls;
using static Minolin.DeviceConsole.UI.PlugIn.BusinessLogicHelper;
namespace Minolin.DeviceConsolePlugIn.CardComportReader
{

    /// <summary>
    /// The attribute files this plug-in under the Card device category, with Card as its
    /// identification type.
    /// </summary>
    [DeviceCategory((int)DeviceCategory.Card, "Card", IdentificationType.Card)]
    public class CardComportReader : PlugIn, ILocalDevice
    {
        public override string UniqueKey
        {
            get
            {
                return "MinolinComportReaderCard";
            }
        }

        public override string Description
        {
            get
            {
                return "Minolin Comport Reader";
            }
        }

        public override string PlugInKey
        {
            get
            {
                return "MinolinComportReaderCard";
            }
        }

        public override Version Version
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        public event EventHandler<OnIdentificationDataFormTerminalEventArgs> OnGetIdentificationDataFormTerminal;

        /// <summary>
        /// This and each following stub assigns its out value a default before returning, as C#
        /// requires, so callers must check for NotSupported before using the out value.
        /// </summary>
        public Result CheckDuplicate(List<IdentificationInfo> infos, IdentificationInfo newInfo, out bool duplicate)
        {
            duplicate = default(bool);
            return Result.NotSupported;
        }

        public Result CheckDuplicate(byte[][] Templates, byte[] Template, out bool duplicate)
        {
            duplicate = default(bool);
            return Result.NotSupported;
        }

        /// <summary>
        /// No parameters are ever flagged, because the check result list is always returned empty.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }

        public Result ExecuteCommand(string command, string commandParameters, out string result)
        {
            result = default(string);
            return Result.NotSupported;
        }

        public Result ExtractFinger(IdentificationInfo info, int userID, out byte[][] template)
        {
            template = default(byte[][]);
            return Result.NotSupported;
        }

        public Result ExtractFinger(IdentificationInfo info, out byte[][] Templates)
        {
            Templates = default(byte[][]);
            return Result.NotSupported;
        }

        public Result GetQuality(IdentificationInfo info, out byte quality)
        {
            quality = default(byte);
            return Result.NotSupported;
        }

        public Result GetSettingUI(Action onExit, out UserControl usercontolSetting)
        {
            usercontolSetting = default(UserControl);
            return Result.NotSupported;
        }

        public Result GetFingerprintData(LocalDeviceKey deviceKey, int UserID, int fingerID, out byte[] Template)
        {
            Template = default(byte[]);
            return Result.NotSupported;
        }

        public Result GetFingerDataFormTerminal(int deviceID, int UserID, int fingerID, out byte[] Template)
        {
            Template = default(byte[]);
            return Result.NotSupported;
        }

        public Result MergeFinger(byte[][] Templates, int userID, out IdentificationInfo info)
        {
            info = default(IdentificationInfo);
            return Result.NotSupported;
        }

        public Result QueryDevices(out List<LocalDeviceKey> deviceKeys)
        {
            // The pattern needs only "COM" followed by digits somewhere in the name, and the
            // digits become the port number.
            Regex nameRx = new Regex($@"COM(?<PortID>\d+)");
            var list = SerialPort.GetPortNames();
            deviceKeys = new List<LocalDeviceKey>();
            foreach (var item in list)
            {
                var rxResult = nameRx.Match(item);
                if (rxResult.Success)
                {
                    // For example, "COM3" gives portid 3, which produces DeviceID 3 and DeviceName
                    // "Card Reader PORT(COM3)".
                    var portid = int.Parse(rxResult.Groups["PortID"].Value);
                    // COM1 is never offered as a card reader, and names that don't match the
                    // pattern are skipped.
                    if (portid != 1)
                        deviceKeys.Add(new LocalDeviceKey() { DeviceName = ($"Card Reader PORT({item})"), DeviceID = portid });
                }
            }
            return Result.Successful;
        }

        public Result ReadSerial(LocalDeviceKey selectedDevice, out long? data)
        {

            if (selectedDevice != null)
            {
                // The port is rebuilt from DeviceID, so this works only with keys shaped like
                // those from QueryDevices; the line settings are 9600 baud, no parity, 8 data bits
                // and one stop bit.
                using (SerialPort ser = new SerialPort(string.Format("COM{0}", selectedDevice.DeviceID), 9600, Parity.None, 8, StopBits.One))
                {
                    string cord = string.Empty;
                    try
                    {
                        ser.Handshake = Handshake.None;
                        var wait = new AutoResetEvent(false);
                        ser.Open();
                        // The handler runs on a SerialPort event thread, where ReadLine blocks
                        // until a full line arrives; it then stores the line in cord and releases
                        // the wait below.
                        ser.DataReceived += (n, f) =>
                        {
                            cord = ((SerialPort)n).ReadLine();
                            wait.Set();
                        };
                        // The wait lasts at most ten seconds. If no line comes, cord stays empty,
                        // long.Parse throws, and the catch reports DeviceConnectionFailed.
                        wait.WaitOne(10000);
                        ser.Close();
                        // Trim removes line-ending characters and spaces, so a received "12345\r"
                        // parses to 12345.
                        data = long.Parse(cord.Trim());
                        return Result.Successful;
                    }
                    catch
                    {
                        data = null;
                        return Result.DeviceConnectionFailed;
                    }
                }
            }
            data = null;
            return Result.DeviceConnectionFailed;
        }
        public virtual byte[] Conevrt(byte[] vs, int start, int count)
        {
            // This returns up to count bytes taken from index 2 onward in vs.
            return vs.Skip(2).Take(count).ToArray();
        }
    }
}
