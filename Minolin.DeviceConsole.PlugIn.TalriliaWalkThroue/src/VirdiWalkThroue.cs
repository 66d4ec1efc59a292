/*
 * Implements a face-terminal plug-in whose only device, ID 1, is a JPEG file picked from disk.
 * QueryDevices advertises that device and GetFingerprintData wraps the chosen file's bytes in a
 * small length-prefixed record. GetFingerDataFormTerminal raises
 * OnGetIdentificationDataFormTerminal and returns the data its handler put on the event args. The
 * remaining interface methods report Result.Ok with null, false, zero or empty outputs.
 */
using Solmevel.PlugInManagement;
using Microsoft.Win32;
using Minolin.DeviceConsole.UI.PlugIn;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.PlugIn.TalriliaWalkThroue
{
    /// <summary>
    /// Registers the class under the Talrilia face-terminal category with face identification.
    /// </summary>
    [DeviceCategory(DeviceCategoryID.Talrilia_FaceTerminal, "TalriliaFace", IdentificationType.Face)]
    public class VirdiWalkThroue : Solmevel.PlugInManagement.PlugIn, ILocalDevice
    {
        public override Version Version
        {
            get
            {
                return new Version(1, 0);
            }
        }
        public override string UniqueKey
        {
            get
            {
                return "VirdiWalkThroue";
            }
        }
        /// <summary>
        /// Raised synchronously by GetFingerDataFormTerminal; the handler supplies the data through
        /// the event args.
        /// </summary>
        public event EventHandler<OnIdentificationDataFormTerminalEventArgs> OnGetIdentificationDataFormTerminal;

        /// <summary>
        /// Never reports a duplicate, so every new face entry is accepted.
        /// </summary>
        public Result CheckDuplicate(List<IdentificationInfo> infos,  IdentificationInfo newInfo, out bool duplicate)
        {
            duplicate = false;
            return Result.Ok;
        }

        public Result CheckDuplicate(byte[][] Templates, byte[] Template, out bool duplicate)
        {
            duplicate = false;
            return Result.Ok;
        }

        /// <summary>
        /// An empty list means no parameter is flagged.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>() { };
        }

        public Result ExecuteCommand(string command, string commandParameters, out string result)
        {
            result = null;
            return Result.Ok;
        }

        public Result ExtractFinger(IdentificationInfo info, out byte[][] Templates)
        {
            Templates = null;
            return Result.Ok;
        }

        public Result GetQuality(IdentificationInfo info, out byte quality)
        {
            quality = 0;
            return Result.Ok;
        }

        public Result GetSettingUI(Action onExit, out UserControl usercontolSetting)
        {
            usercontolSetting = null;
            return Result.Ok;
        }

        /// <summary>
        /// Only device 1, the one QueryDevices returns, opens a file picker; any other ID, or a
        /// cancelled dialog, yields a null Template, still with Result.Ok.
        /// </summary>
        public Result GetFingerprintData(LocalDeviceKey deviceKey, int UserID, int fingerID, out byte[] Template)
        {
            if (deviceKey.DeviceID == 1)
            {
                OpenFileDialog op = new OpenFileDialog();
                op.FileName = "Pictuer";
                op.Filter = "Pictuer(.Jpeg)|*.jpg;*.jpeg;*.jpe";
                if (op.ShowDialog() == true)
                {
                    using (FileStream stream = new FileStream(op.FileName, FileMode.Open)) 
                    {
                        var data = new byte[stream.Length];
                        // Reads the whole file in one call, with its length cast to int.
                        stream.Read(data, 0, (int)stream.Length);
                        using (var ms = new MemoryStream())
                        {
                            BinaryWriter writer = new BinaryWriter(ms);

                            // The record is an int 1, then an int byte count, then the raw JPEG;
                            // BinaryWriter writes each int as four little-endian bytes, so a
                            // 2048-byte file gives 4 + 4 + 2048 = 2056 bytes.
                            writer.Write(1);
                            writer.Write((int)stream.Length);
                            writer.Write(data);

                            Template = ms.ToArray();
                        }
                    }
                }
                else
                {
                    Template = null;
                }
               
            }
            else
            {
                Template = null;
            }
            return Result.Ok;

        }

        public Result GetFingerDataFormTerminal(int deviceID, int UserID, int fingerID, out byte[] Template)
        {
            // Starts with null IdentificationInfo; the returned template is whatever the event
            // handler assigns there.
            OnIdentificationDataFormTerminalEventArgs e = new OnIdentificationDataFormTerminalEventArgs(0, IdentificationType.Face, null);
             OnGetIdentificationDataFormTerminal(this,e);
            Template = e.IdentificationInfo.IdentificationData;
                return Result.Ok;
            }

        /// <summary>
        /// No merging: info is always null.
        /// </summary>
        public Result MergeFinger(byte[][] Templates, int userID, out IdentificationInfo info)
        {
            info = null;
            return Result.Ok;
        }

        public Result QueryDevices(out List<LocalDeviceKey> deviceKeys)
        {
            deviceKeys = new List<LocalDeviceKey>();
            // Device ID 1 here must match the check in GetFingerprintData.
            deviceKeys.Add(new LocalDeviceKey() { DeviceID = 1, DeviceName = "Walk Throue File Jpg" });
            return Result.Ok;
        }

        /// <summary>
        /// The file device has no serial, so data is always null.
        /// </summary>
        public Result ReadSerial(LocalDeviceKey selectedDevice, out long? data)
        {
            data = null;
            return Result.Ok;
        }
    }
}
