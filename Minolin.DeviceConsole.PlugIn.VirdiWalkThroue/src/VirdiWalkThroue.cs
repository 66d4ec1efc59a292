/*
 * Offers one local device (ID 1) whose fingerprint data is a JPEG that the user picks from disk,
 * with trailing bytes appended. QueryDevices lists that device, and GetFingerprintData checks for
 * its ID before opening the file dialog. The other operations report Result.Success and set their
 * out values to empty, false, zero or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using Solmevel.PlugInManagement;
using Microsoft.Win32;
using Minolin.DeviceConsole.UI.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.VirdiWalkThroue
{
    [DeviceCategory( 10, "VirdiWalkThroue", new IdentificationType[] { IdentificationType.Picture })]
    public class VirdiWalkThroue : Solmevel.PlugInManagement.PlugIn, ILocalDevice
    {
        public override Version Version
        {
            get { return new Version(1, 0); }
        }

        public override string UniqueKey
        {
            get { return "VirdiWalkThroue"; }
        }

        public event EventHandler<OnIdentificationDataFormTerminalEventArgs> OnGetIdentificationDataFormTerminal;

        // Reports no duplicate whatever the inputs, so callers always proceed as if the entry is
        // new.
        public Result CheckDuplicate(List<IdentificationInfo> infos, IdentificationInfo newInfo, out bool duplicate)
        {
            duplicate = false;
            return Result.Success;
        }

        public Result CheckDuplicate(byte[][] Templates, byte[] Template, out bool duplicate)
        {
            duplicate = false;
            return Result.Success;
        }

        public override void CheckParameter(System.Data.DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }

        public Result ExecuteCommand(string command, string commandParameters, out string result)
        {
            result = null;
            return Result.Success;
        }

        public Result ExtractFinger(IdentificationInfo info, out byte[][] Templates)
        {
            Templates = null;
            return Result.Success;
        }

        public Result GetQuality(IdentificationInfo info, out byte quality)
        {
            quality = 0;
            return Result.Success;
        }

        public Result GetSettingUI(Action onExit, out UserControl usercontolSetting)
        {
            usercontolSetting = null;
            return Result.Success;
        }

        // Produces data only for device ID 1, the key that QueryDevices returns. Any other ID, or
        // a cancelled dialog, leaves Template null but still returns Result.Success, so callers
        // must check for null rather than rely on the result.
        public Result GetFingerprintData(LocalDeviceKey deviceKey, int UserID, int fingerID, out byte[] Template)
        {
            if (deviceKey.DeviceID == 1)
            {
                OpenFileDialog open = new OpenFileDialog();
                open.FileName = "Pictuer";
                // Only files ending in .jpg, .jpeg or .jpe are listed in the dialog.
                open.Filter = "Pictuer(.Jpeg)|*.jpg;*.jpeg;*.jpe";
                if (open.ShowDialog() == true)
                {
                    using (FileStream fs = new FileStream(open.FileName, FileMode.Open, FileAccess.Read))
                    {
                        // The buffer is sized to the whole file, so the picture is held in memory
                        // in one piece.
                        byte[] bt = new byte[fs.Length];
                        fs.Read(bt, 0, (int)fs.Length);
                        // The capacity leaves exactly 8 extra bytes for the two 4-byte values
                        // written after the picture.
                        using (MemoryStream stream = new MemoryStream(bt.Length + 8))
                        {
                            stream.Write(bt, 0, bt.Length);
                            // For a 1000-byte picture and UserID 5, Template is 1008 bytes: the
                            // picture, then 5 as four bytes, then 12 as four bytes, both in
                            // BitConverter's machine byte order.
                            stream.Write(BitConverter.GetBytes(UserID), 0, 4);
                            stream.Write(BitConverter.GetBytes((uint)12), 0, 4);
                            Template = stream.ToArray();
                        }
                    }
                }
                else
                {
                    Template = null;
                }
            }
            else
                Template = null;
            return Result.Success;
        }

        public Result GetFingerDataFormTerminal(int deviceID, int UserID, int fingerID, out byte[] Template)
        {
            Template = null;
            return Result.Success;
        }

        public Result MergeFinger(byte[][] Templates, int userID, out IdentificationInfo info)
        {
            info = null;
            return Result.Success;
        }

        // Always returns exactly one device, with ID 1.
        public Result QueryDevices(out List<LocalDeviceKey> deviceKeys)
        {
            deviceKeys = new List<LocalDeviceKey>();
            deviceKeys.Add(new LocalDeviceKey { DeviceID = 1, DeviceName = "Walk Throue File Jpg" });
            return Result.Success;
        }

        public Result ReadSerial(LocalDeviceKey selectedDevice, out long? data)
        {
            data = null;
            return Result.Success;
        }
    }
}
