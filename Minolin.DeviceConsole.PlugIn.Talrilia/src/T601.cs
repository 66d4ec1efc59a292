/*
 * Registers the T601 device model as a plug-in derived from BaseTalrilia. Apart from the version,
 * the unique key, GetError and MarkTraffic, the overrides return Result.Unsupported. Every out
 * parameter is first filled with an empty list, dictionary, settings object or string, or in one
 * case with a list of modes, so callers get non-null values from this class.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Minolin.DeviceConsole.PlugIn.Talrilia
{
    [PlugIn("T601")]
    [PluginID("R+1aTmPmgicuSRlWtanozDDQQGiZRxBdcxr/PziSqewfQNDauJtGBfGWd2rlS82qdvMa0ewEIu6X/oMGDMGCLsjYuod0tpxsURp5syz8A9MG6iJz8YWiZWwt2ia3wy84KX8Hq7VcziM=")]
    public class T601 : BaseTalrilia
    {
        public override System.Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string UniqueKey
        {
            get
            {
                // The key is rebuilt on every read from the stored IPAddress and Port settings,
                // joined by a colon. Two entries with the same address and port therefore get
                // equal keys. If GetValue returns null for either setting, ToString throws.
                return GetValue("IPAddress").ToString() + ":" + GetValue("Port").ToString();
            }
        }

        public override Result ClearTraffics()
        {
            return Result.Unsupported;
        }

        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics)
        {
            // C# requires the out value to be assigned. An empty list is used here so that callers
            // can iterate it without a null check.
            traffics = new List<TrafficLog>();
            return Result.Unsupported;
        }

        public override Result DisplayMessage(string message)
        {
            return Result.Unsupported;
        }

        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput)
        {
            // An empty string rather than null, in line with the other out values in this class.
            commandOutput = "";
            return Result.Unsupported;
        }

        /// <summary>
        /// identificationInfo is passed by ref and left exactly as the caller supplied it.
        /// </summary>
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            return Result.Unsupported;

        }

        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.Unsupported;
        }

        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty)
        {
            extraProparty = new SettingInfo();
            return Result.Unsupported;
        }

        public override List<PlugInError> GetError(string culture)
        {
            // No plug-in errors are reported. The empty list lets callers loop over the result
            // without checking for null.
            return new List<PlugInError>();
        }

        public override Result GetSerialNumber(out string serial)
        {
            serial = "";
            return Result.Unsupported;
        }

        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting)
        {
            setting = new Dictionary<string, string>();
            // The empty dictionary means no requested setting is answered, whatever settingRequest
            // contains.
            return Result.Unsupported;
        }

        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema)
        {
            settingSchema = new SettingInfo();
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
            // mark is ignored. The && skips a null report before Proscess is called. Only a
            // progress above 98 sets the result to Succeed, so 99 or 100 count as done, while 98
            // leaves the result unchanged.
            if (progressReport != null && progressReport.Proscess() > 98)
                progressReport.result = Result.Succeed;
        }

        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.Unsupported;
        }

        public override Result SetSpecialSetting(Dictionary<string, string> setting)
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
    }
}
