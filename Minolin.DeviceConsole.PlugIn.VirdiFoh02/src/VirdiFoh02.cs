/*
 * Exposes USB fingerprint readers whose name contains "FOH02" as an ILocalDevice plug-in, with all
 * template work done by one shared UCBioApi instance. The abstract base leaves only TemplateFormat
 * open, and each subclass picks a format that is applied to the API before extraction or capture.
 * QueryDevices rebuilds the device map that GetFingerprintData and ReadSerial look up by DeviceID,
 * so it has to run before them. Both capture methods show the Message dialog modally, and the
 * terminal one routes its requests through the OnGetIdentificationDataFormTerminal event. Methods
 * with a try block report exceptions through SendMessage and return Result.Error.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.UI.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Minolin.DeviceConsole.PlugIn.VirdiFoh02
{
    public abstract class VirdiFoh02 : Solmevel.PlugInManagement.PlugIn , ILocalDevice
    {
        #region constractor
        /// <summary>
        /// Keyed by each device's index in the latest GetConnectedDevices array; the same index is
        /// the DeviceID handed out in LocalDeviceKey.
        /// </summary>
        Dictionary<int, UCBioApi.InputDevice> prvDevices = new Dictionary<int, UCBioApi.InputDevice>();
        private const int FingerHeader = 125998;
        /// <summary>
        /// Shared by every call and every dialog; released in Dispose.
        /// </summary>
        UCBioApi prvUCBioAPI = new UCBioApi();

        public VirdiFoh02()
        {

        }
        #endregion

        #region plugIn
            #region override member
        public override string PlugInKey { get { return "USB_VIRDI_FOH02"; } }
        /// <summary>
        /// Accepts any parameter table: the result list is always empty.
        /// </summary>
        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }
        public override string Description { get { return "this PalugIn Read Fingerprint"; } }

        public override void Dispose()
        {
            this.prvUCBioAPI.Dispose();
        }
        public override string UniqueKey { get { return "c625a9b9-7b37-478f-b7e0-6d188addd7c3"; } }

        public override Version Version { get { return new Version(1, 0, 0, 0); } }
        #endregion override member 
        #endregion PlugIn

        #region UCB
        public Result CheckDuplicate( byte[][] fingers ,byte[] finger, out bool duplicate)
        {
            duplicate = false;
            return Result.Error;
        }
        public Result CheckDuplicate(List<IdentificationInfo> infos,IdentificationInfo newinfo, out bool duplicate)
        {
            duplicate = false;
            return Result.Error;
        }
        /// <summary>
        /// Only Finger-type info is measured, after converting its data to export form inside an
        /// unmanaged-memory scope. Other types and exceptions end with quality 0 and Result.Error.
        /// </summary>
        public Result GetQuality(IdentificationInfo info, out byte quality)
        {
            try
            {
                if (info.IdentificationType == IdentificationType.Finger)
                {
                    using (UnmanegedMemoryScope unmanegedMemory = UnmanegedMemoryScope.Begin())
                    {
                        quality = UCBioApi.GetQuality(UCBioApi.ConvertToExportData(info.IdentificationData, unmanegedMemory));
                    }
                    return Result.Successful;
                }
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }
            quality = 0;
            return Result.Error;
        }
        public Result ExtractFinger(IdentificationInfo info, out byte[][] fingers)
        {
            try
            {
                this.prvUCBioAPI.SetTemplateFormat(this.TemplateFormat);
                // Ten slots, one per finger position: an export whose first finger block has
                // FingerID n in 1..10 goes to slot n-1.
                fingers = new byte[10][];

                using (UnmanegedMemoryScope unmanegedMemory = UnmanegedMemoryScope.Begin())
                {
                    var export = UCBioApi.ConvertToExportData(info.IdentificationData, unmanegedMemory);
                    var exports = UCBioApi.Extract(export, unmanegedMemory);
                    List<byte[]> sender = new List<byte[]>();
                    // Only the first ten exports are looked at; exports whose ID is outside 1..10
                    // are kept in sender in their original order.
                    for (int i = 0; i < 10; i++)
                    {
                        if (exports.Count > i)
                        {
                            var fingerBlocks = exports[i].GetFingerInfo();
                            int num = (int)fingerBlocks[0].FingerID;

                            // A later export with the same ID replaces an earlier one in its slot.
                            if (num >= 1 && num < 11)
                            {
                                fingers[num - 1] = UCBioApi.ConvertToArray(exports[i]); ;
                            }
                            else
                            {
                                sender.Add(UCBioApi.ConvertToArray(exports[i]));
                            }
                        }
                    }
                    // برای نال باکسی های کبیومتریک
                    int sNum = 0;
                    int counetr = 0;
                    // Fills empty slots, lowest first, with the exports that had no usable ID, and
                    // leaves slots null once those run out. Example: exports with IDs 1, 0 and 2
                    // give slot 0 the first export, slot 1 the third, and slot 2 the ID-0 export.
                    for (; sNum < 10; sNum++)
                    {
                        if (fingers[sNum] == null)
                        {
                            if (sender.Count > counetr)
                            {
                                fingers[sNum] = sender[counetr];
                                counetr++;
                            }
                        }
                    }
                }
                return Result.Successful;
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }
            fingers = null;
            return Result.Error;
        }
        /// <summary>
        /// Supplied by each subclass and passed to SetTemplateFormat before extraction and capture.
        /// </summary>
        public abstract TemplateFormat TemplateFormat { get; }
        /// <summary>
        /// An unknown DeviceID returns Error without showing a dialog. A true dialog result with a
        /// combined Result returns it serialized with UserID. True without a Result (after Cancel)
        /// returns Successful with a null finger, and any other outcome returns Error.
        /// </summary>
        public Result GetFingerprintData(LocalDeviceKey deviceKey, int UserID, int fingerID, out byte[] finger)
        {
            try
            {
                if (this.prvDevices.ContainsKey(deviceKey.DeviceID))
                {
                    UCBioApi.InputDevice device = this.prvDevices[deviceKey.DeviceID];
                    this.prvUCBioAPI.SetTemplateFormat(this.TemplateFormat);
                    Message message = new Message(this.prvUCBioAPI, device, (FingerID)fingerID,null);
                    if (message.ShowDialog() == true)
                    {
                        if (message.Result != null)
                        {
                            finger = this.prvUCBioAPI.ConvertToArray(message.Result, (uint)UserID);
                            return Result.Successful;
                        }
                        else
                        {
                            finger = null;
                            return Result.Successful;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }
            finger = null;
            return Result.Error;
        }
        /// <summary>
        /// Null slots are skipped and the rest are merged into one Finger IdentificationInfo
        /// carrying userID. A null array throws inside the try and yields Error.
        /// </summary>
        public Result MergeFinger(byte[][] fingers, int userID, out IdentificationInfo info)
        {
            try
            {
                List<ExportData> list = new List<ExportData>();
                using (UnmanegedMemoryScope unmanegedMemory = UnmanegedMemoryScope.Begin())
                {
                    for (int i = 0; i < fingers.Length; i++)
                    {
                        if (fingers[i] != null)
                        {
                            list.Add(UCBioApi.ConvertToExportData(fingers[i], unmanegedMemory));
                        }
                    }
                    info = new IdentificationInfo { IdentificationData = UCBioApi.ConvertToArray(UCBioApi.Merge(list, unmanegedMemory), (uint)userID), IdentificationType = IdentificationType.Finger };
                }
                return Result.Successful;
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }
            info = null;
            return Result.Error;
        }
        public Result QueryDevices(out List<LocalDeviceKey> DeviceKeys)
        {
            try
            {
                DeviceKeys = new List<LocalDeviceKey>();
                var devices = this.prvUCBioAPI.GetConnectedDevices();
                // With no devices at all, the previous map is kept and the method still returns
                // Successful with an empty list.
                if (devices.Length != 0)
                {
                    this.prvDevices.Clear();
                    for (int i = 0; i < devices.Length; i++)
                    {
                        if (devices[i].Name.IndexOf("FOH02") > -1)
                        {
                            this.prvDevices.Add(i, devices[i]);
                            // The name gets the count of keys added so far, so two matching
                            // readers named X become X0 and X1. DeviceID stays the index in the
                            // full list: for [other, FOH02, FOH02] the IDs are 1 and 2.
                            LocalDeviceKey key = new LocalDeviceKey { DeviceID = i, DeviceName = (devices[i].Name + DeviceKeys.Count.ToString())};
                            //  i دلیلش اینه که اسم دیوایس ها یکسال باشه
                            DeviceKeys.Add(key);
                        }
                    }
                }
                return Result.Successful;
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }
            DeviceKeys = null;
            return Result.Error;
        }
        /// <summary>
        /// Raised on the dialog's worker thread once per terminal call. After the handlers return,
        /// the dialog reads StateData, Quality, Image and IdentificationInfo from the same args
        /// object.
        /// </summary>
        public event EventHandler<OnIdentificationDataFormTerminalEventArgs> OnGetIdentificationDataFormTerminal;
        public Result GetFingerDataFormTerminal(int deviceID, int UserID, int fingerID, out byte[] finger)
        {
                // For each call the function builds fresh args with the finger ID and the previous
                // StateData, raises the event synchronously, and returns those args to the dialog.
                Message message = new Message(this.prvUCBioAPI, null, (FingerID)fingerID, (n) => { var e = new OnIdentificationDataFormTerminalEventArgs((byte)fingerID,IdentificationType.Finger, n); this.OnGetIdentificationDataFormTerminal(this, e); return e; });
                // Same outcome rules as GetFingerprintData, except that it returns
                // IdentificationInfo's data instead of a combined Result.
                if (message.ShowDialog() == true)
                {
                    if (message.IdentificationInfo != null)
                    {
                        finger = message.IdentificationInfo.IdentificationData;
                        return Result.Successful;
                    }
                    else
                    {
                        finger = null;
                        return Result.Successful;
                    }
                }
                finger = null;
                return Result.Error;
           
        }
        public Result ReadSerial(LocalDeviceKey selectedDevice, out long? data)
        {
            if (this.prvDevices.ContainsKey(selectedDevice.DeviceID))
            {
                var device = this.prvDevices[selectedDevice.DeviceID];
                // If the device read fails, the method returns Error with data as ReadSerial left
                // it.
                if (device.ReadSerial(out data) == ApiReturn.Successful)
                {
                    return Result.Successful;
                }
            }
            else
            {
                data = null;
                return Result.Error_DeviceNotAvailable;
            }
            return Result.Error;
        }
        public Result ExecuteCommand(string command, string commandParameters, out string result)
        {
            result = null;
            return Result.NotSupported;
        }
        public Result GetSettingUI(Action onExit, out UserControl usercontolSetting)
        {
            usercontolSetting = null;
            return Result.NotSupported;
        }
        #endregion UCB
    }
    /// <summary>
    /// Subclasses differ only in the TemplateFormat they return; this one uses UNION.
    /// </summary>
    [DeviceCategory(1, "Card", IdentificationType.Card)]
    [DeviceCategory(2, "VirdiCompatible", IdentificationType.Finger)]
    public class VirdiFoh02UNION400 : VirdiFoh02  // TemplateFormat.UNION
    {
        public override TemplateFormat TemplateFormat { get { return TemplateFormat.UNION;} }
    }
     [DeviceCategory(6, "ISO19784-1:2005 500B", IdentificationType.Finger)]
    public class VirdiFoh02ISO500 : VirdiFoh02  //TemplateFormat.ISO_500
    {
        public override TemplateFormat TemplateFormat { get { return TemplateFormat.ISO_500; } }
    }
    [DeviceCategory(7, "ISO19784-1:2005 600B", IdentificationType.Finger)]
    public class VirdiFoh02ISO600 : VirdiFoh02  //TemplateFormat.ISO_600
    {
        public override TemplateFormat TemplateFormat { get { return TemplateFormat.ISO_600; } }
    }
}
