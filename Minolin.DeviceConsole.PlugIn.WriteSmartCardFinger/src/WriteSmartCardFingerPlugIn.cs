/*
 * Extracts per-finger templates from enrolled fingerprint data and writes them, behind a fixed
 * header, to a smart card through a connected reader. QueryDevices must run before WriteCard: it
 * fills prvDevices, and WriteCard returns Result.Device for any DeviceID not found there.
 * ExtractFinger yields the ten-slot array that WriteCard writes in slot order. Exceptions in
 * extraction and device querying are reported through SendMessage and end in Result.NotOk.
 */
using System.Collections.Generic;
using System.Data;
using Solmevel.PlugInManagement;
using System;
using System.Linq;
using Minolin.Utility.Mifare.Union;
using Minolin.Utility.Fingerprint.Union;
using Minolin.DeviceConsole.UI.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.WriteSmartCardFinger
{
    public class WriteSmartCardFingerPlugIn : Solmevel.PlugInManagement.PlugIn, ILocalWriteCardFinger
    {
        private Minolin.Utility.Mifare.Union.UCBioApi prvUCBioApiCard;
        /// <summary>
        /// Keyed by the DeviceID that QueryDevices hands out; only QueryDevices fills it.
        /// </summary>
        private Dictionary<int, Minolin.Utility.Mifare.Union.UCBioApi.InputDevice> prvDevices;

        public WriteSmartCardFingerPlugIn() : base()
        {
            prvUCBioApiCard = new Minolin.Utility.Mifare.Union.UCBioApi();
            prvDevices = new Dictionary<int, Minolin.Utility.Mifare.Union.UCBioApi.InputDevice>();
        }

        public Result ExtractFinger(IdentificationInfo info, int userID, out byte[][] fingers)
        {
            try
            {
                List<ExportData> exportList;
                using (UnmanegedMemoryScope mngd = UnmanegedMemoryScope.Begin())
                {
                    exportList = Minolin.Utility.Fingerprint.Union.UCBioApi.Extract(Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToExportData(info.IdentificationData, mngd), mngd);
                }

                // Slot n-1 holds finger ID n; fingers with no template stay null.
                fingers = new byte[10][];

                foreach (ExportData item in exportList)
                {
                    byte[] imageFInal = Minolin.Utility.Fingerprint.Union.UCBioApi.ConvertToArray(item, (uint)userID);

                    byte[] template = new byte[400];
                    // The template is the 400 bytes starting at offset 56, so the converted array
                    // must be at least 456 bytes long, or Copy throws and the catch returns NotOk.
                    Array.Copy(imageFInal, 56, template, 0, 400);
                    FingerBlock[] fingerInfo = item.GetFingerInfo();
                    // Only the first finger block's ID decides the slot.
                    int fingerIndex = (int)fingerInfo[0].FingerID;
                    
                    // ID 10 lands in index 9; IDs above 10 are dropped.
                    if (fingerIndex <= 10)
                        fingers[fingerIndex - 1] = template;
                }

                return Result.Ok;
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }
            fingers = null;
            return Result.NotOk;
        }

        public Result WriteCard(LocalDeviceKey selectedDevice, int userID, List<Minolin.DeviceConsole.UI.PlugIn.SmartCardKey> sectrorkeys, byte[][] fingers)
        {
            if (prvDevices.ContainsKey(selectedDevice.DeviceID))
            {
                Minolin.Utility.Mifare.Union.UCBioApi.InputDevice dev = prvDevices[selectedDevice.DeviceID];

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms);
                    // Header, little-endian: 4-byte user ID, 2-byte template length, 10 zero
                    // bytes, a 4-byte constant, one byte, 3 zero bytes, then the same uint twice,
                    // 32 bytes in all.
                    bw.Write(userID);
                    bw.Write((short)400);
                    bw.Write(new byte[10]);
                    bw.Write(707406378);
                    bw.Write((byte)1);
                    bw.Write(new byte[] { 0, 0, 0,});


                    bw.Write(3775333910);
                    bw.Write(3775333910);

                    foreach (byte[] item in fingers)
                    {
                        // Null slots become 400 zero bytes so every finger keeps a fixed offset;
                        // ten fingers give 32 + 4000 = 4032 bytes.
                        bw.Write(item ?? new byte[400]);
                    }

                    // KeyType 0 maps to KeyA and any other value to KeyB; any reply but
                    // ApiReturn.Ok falls through to NotOk.
                    if (dev.WriteSmartCard(sectrorkeys.Select(m => new Minolin.Utility.Mifare.Union.SmartCardKey() { Key = m.KeyType == 0 ? UseKey.KeyA : UseKey.KeyB, Value = m.Value }).ToArray(), ms.ToArray()) == ApiReturn.Ok)
                        return Result.Ok; 
                }
            }
            else
            {
                return Result.Device;
            }

            return Result.NotOk;
        }

        public Result QueryDevices(out List<LocalDeviceKey> DeviceKeys)
        {
            try
            {
                DeviceKeys = new List<LocalDeviceKey>();
                Minolin.Utility.Mifare.Union.UCBioApi.InputDevice[] _BioDev = prvUCBioApiCard.GetConnectedDevices();

                // When no reader is connected, prvDevices keeps its earlier entries and an empty
                // list is returned with Ok.
                if (_BioDev.Length > 0)
                {
                    prvDevices.Clear();
                    for (int i = 0; i < _BioDev.Length; i++)
                    {
                        if (_BioDev[i].Name.IndexOf("FOH02") >= 0)
                        {
                            // The key is the position in the full connected list, so IDs can skip
                            // numbers when non-matching readers sit between matching ones.
                            prvDevices.Add(i, _BioDev[i]);
                            LocalDeviceKey dev = new LocalDeviceKey();
                            dev.DeviceID = i;
                            // The suffix is the count of matches so far, so the second matching
                            // reader ends in "1".
                            dev.DeviceName = _BioDev[i].Name + DeviceKeys.Count.ToString();
                            DeviceKeys.Add(dev);
                        }
                    }
                }

                return Result.Ok;
            }
            catch (Exception ex)
            {
                SendMessage(ex.Message, MessageType.Error);
            }

            DeviceKeys = null;
            return Result.NotOk;
        }

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            // No parameters are checked; the result list is always empty.
            checkResults = new List<ParameterCheckResult>();
        }

        public override string UniqueKey
        {
            get { return "WriteSmartCardFingerPlugIn"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string Description
        {
            get { return "Virdi"; }
        }
    }
}
