/*
 * Registers the TAI device model as a BaseTalrilia plug-in. Most overrides return
 * Result.Unsupported. Unlike T601, they set out parameters to null, so callers cannot assume a
 * non-null value. The working part is face photo transfer. GetFace has the SDK write an enrolled
 * photo into an unmanaged buffer and copies it into a byte array, and SetFace copies a byte array
 * into an unmanaged buffer and uploads it. Both free the buffer on each normal return. Failures
 * are reported through SendMessage with the IP address and either a ToErrorString text or the bad
 * size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Solmevel;
using Solmevel.PlugInManagement;
using System.Windows.Forms;
using Minolin.DeviceConsole.Service.PlugIn;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    [PlugIn("TAI")]
    [PluginID("4m1ko/PcryLE+kW2tndoznyYC5Mg/cMLtwip/LknlPokiXzN+6kVgjlwBMSdlzDi1tq4dNaeqI3HWMT1t4yYka9+GOT8lR9346cwrrdL8H3RMpvtp6OljWdTXcM7u6lq")]
    public class TAI : BaseTalrilia
    {
        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string UniqueKey
        {
            get
            {
                // This uses the same format as T601, so a T601 entry and a TAI entry with the same
                // address and port produce equal keys.
                return GetValue("IPAddress").ToString() + ":" + GetValue("Port").ToString();
            }
        }
        public override Result ClearTraffics()
        {
            return Result.Unsupported;
        }

        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            // The value is null rather than an empty list. The same holds for each out value in
            // this class except modes.
            traffics = null;
            return Result.Unsupported;
        }

        public override Result DisplayMessage(string message)
        {

            return Result.Unsupported;
        }

        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            commandOutput = null;
            return Result.Unsupported;
        }

        /// <summary>
        /// identificationInfo is returned to the caller unchanged.
        /// </summary>
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            return Result.Unsupported;
        }

        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = null;
            return Result.Unsupported;
        }

        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            extraProparty = null;
            return Result.Unsupported;
        }

        public override List<PlugInError> GetError(string culture)
        {
            return new List<PlugInError>();
        }

        public override Result GetSerialNumber(out string serial)
        {
            serial = null;
            return Result.Unsupported;
        }

        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            modes.Add(IdentificationMode.FingerPrint);
            modes.Add(IdentificationMode.Pass);
            modes.Add(IdentificationMode.FingerPrintORPass);
            modes.Add(IdentificationMode.Face);
            modes.Add(IdentificationMode.Card);
            return Result.Unsupported;
        }

        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            // This follows the same rule as T601: a non-null report whose progress is above 98 is
            // marked Succeed.
            if (progressReport != null && progressReport.Proscess() > 98)
                progressReport.result = Result.Succeed;
        }

        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.Unsupported;
        }

        public override Result SetTimeZone(TimeZoneInfo timeZone)
        {
            return Result.Unsupported;
        }

        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            return Result.Unsupported;
        }

        /// <summary>
        /// extra must not be null, because EMachineNumber is read from it. code is cast to int, so
        /// employee codes beyond the int range wrap before they reach the SDK.
        /// </summary>
        protected override byte[] GetFace(int DeviceID, long code, EmployeExtra extra,ref bool isSuccess)
        {
            // The SDK writes the photo's byte length into ph. Because it starts at 0, a successful
            // call that never sets ph yields an empty array.
            int ph =0;
            // This is a fixed 400800-byte unmanaged buffer for the SDK to write into. Each return
            // path below frees it before leaving the method.
            var ptr =  Marshal.AllocHGlobal(400800);
            // The assignment stores the SDK result, so isSuccess ends up true exactly when
            // the call succeeded. Only the later branches change it.
            if ((isSuccess = prvSDK.Instance.GetEnrollPhotoCS(extra.EMachineNumber, (int)code, ref ph, ptr))==false)
            {
                // The cast throws InvalidCastException if the stored IPAddress value is of another
                // type.
                var Address = (Solmevel.IPv4)GetValue("IPAddress");
                // error starts at 0. If GetLastError leaves it untouched, the message reads
                // "Success".
                int error = 0;
                prvSDK.Instance.GetLastError(ref error);
                SendMessage(string.Format("Get GetEnrollPhotoCS in IP Address({0}) Fail (Error {1})", Address, error.ToErrorString()), MessageType.Error);
                Marshal.FreeHGlobal(ptr);
                return null;
            }
            else if (ph < 0 || ph > 400800)
            {
                isSuccess = false;
                var Address = (Solmevel.IPv4)GetValue("IPAddress");
                SendMessage(string.Format("Get GetEnrollPhotoCS in IP Address({0}) Fail (Invalid photo size {1})", Address, ph), MessageType.Error);
                Marshal.FreeHGlobal(ptr);
                return null;
            }
            else
            {
                byte[] photo = new byte[ph];
                // Exactly ph bytes are copied. With ph = 0 the caller gets an empty array, not
                // null, and isSuccess stays true.
                Marshal.Copy(ptr, photo, 0, ph);
                Marshal.FreeHGlobal(ptr);
                return photo;
            }
        }

        /// <summary>
        /// face must not be null, because its Length is read before the SDK is called. The upload
        /// passes DeviceID rather than the machine number taken from EmployeExtra.
        /// </summary>
        protected override void SetFace(int DeviceID, long code, byte[] face, int pass, int fingerId, bool isAdmin, ref bool isSuccess)
        {
            // The buffer is at least 400800 bytes and grows to fit larger photos, so the copy
            // always fits. For example, a 500000-byte photo gets a 500000-byte buffer.
            var ptr = Marshal.AllocHGlobal(Math.Max(400800, face.Length));
            Marshal.Copy(face, 0, ptr, face.Length);

            // The same assignment as in GetFace applies here, and the code is cast to int,
            // so values beyond int range wrap.
            if ( (isSuccess = prvSDK.Instance.SetEnrollPhotoCS(DeviceID, (int)code, face.Length, ptr))==false)
            {
                var Address = (Solmevel.IPv4)GetValue("IPAddress");
                int error = 0;
                prvSDK.Instance.GetLastError(ref error);
                SendMessage(string.Format("set setEnrollPhotoCS EmployeeCode={0} in IP Address({1}) Fail (Error {2})", code, Address, error.ToErrorString()), MessageType.Error);
            }
            // The buffer is freed after the upload on both the success path and the failure path.
            Marshal.FreeHGlobal(ptr);
        }

        protected override TrafficType ConvertTrafficType(int wEvent)
        {
            // Every event value maps to Enter, and wEvent is never examined.
            return TrafficType.Enter;
        }
    }
}
