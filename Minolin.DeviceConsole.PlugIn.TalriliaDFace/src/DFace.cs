/*
 * Provides the "DFace" plug-in on top of BaseTalrilia. Every override here that returns a Result
 * returns Result.NotSupported. Each out parameter is still given an empty value first, so callers
 * never receive null lists, dictionaries or strings. The members with real behaviour are the fixed
 * version, the UniqueKey built from the IPAddress and Port settings, and MarkTraffic. MarkTraffic
 * only flips a progress report to success once it is nearly complete.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.PlugIn.TalriliaDFace.Properties;
using Minolin.DeviceConsole.PlugIn.TalriliaDFace.SDK;
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace
{
    /// <summary>
    /// Marks the class as a plug-in named "DFace" with the given PluginID, which is passed as is.
    /// </summary>
    [PlugIn("DFace"),
                   PluginID(@"E0exkJQzgZjtzhAYLD2YlXduz0W8GxjAMMSmT6hXd+PrPGa88stE27U/7xj6s88olb7S/ifB9Fn2lQfWPbEL9SyCkBxLYWNvTlO3YYz8Nin4QAlioYpuQMgI+T6+nTjt/Ib6iZiAEjU=")]
    public class DFace : BaseTalrilia
    {
        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override string UniqueKey
        {
            get
            {
                // Joins the two settings as "address:port", for example host A with port 5005
                // gives "A:5005", so two instances aimed at the same endpoint share one key.
                return GetValue("IPAddress").ToString() + ":" + GetValue("Port").ToString();
            }
        }

        public override Result ClearTraffics()
        {
            return Result.NotSupported;
        }

        public override Result ConvertFileTraffic
        (byte[] treafficData,
         out List<TrafficLog> traffics)
        {
            // Out parameters must be assigned before returning, and an empty list lets callers
            // iterate without a null check even though the call is unsupported.
            traffics = new List<TrafficLog>();
            return Result.NotSupported;
        }

        public override Result DisplayMessage(string message)
        {
            return Result.NotSupported;
        }

        public override Result ExecuteDeviceCommand
        (string commandName,
         string commandData,
         out string commandOutput)
        {
            commandOutput = "";
            return Result.NotSupported;
        }

        public override Result GeIdentificationFormTerminal
        (long employeeCode,
         byte fingerID,
         DeviceIdentificationType identificationType,
         ref TerminalIdentificationInfo identificationInfo)
        {
            // identificationInfo is passed by ref and left exactly as the caller supplied it.
            return Result.NotSupported;
        }

        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types)
        {
            types = new List<TrafficType>();
            return Result.NotSupported;
        }

        public override Result GetCustomTrafficTypes
        (out List<CustomTrafficType> customTraffics)
        {
            customTraffics = new List<CustomTrafficType>();
            return Result.NotSupported;
        }

        public override Result GetEmployeeExtraPropartySchema
        (String culture,
         out SettingInfo extraProparty)
        {
            extraProparty = new SettingInfo();
            return Result.NotSupported;
        }

        public override List<PlugInError> GetError(string culture)
        {
            // A new empty list is returned on each call, so no errors are ever reported for any
            // culture.
            return new List<PlugInError>();
        }

        public override Result GetSerialNumber(out string serial)
        {
            serial = "";
            return Result.NotSupported;
        }

        public override Result GetSpecialSettings
        (List<string> settingRequest,
         out Dictionary<string, string> setting)
        {
            setting = new Dictionary<string, string>();
            return Result.NotSupported;
        }

        public override Result GetSpecialSettingSchema
        (string culture,
         out SettingInfo settingSchema)
        {
            settingSchema = new SettingInfo();
            return Result.NotSupported;
        }

        public override Result GetSupportedIdentificationMode
        (out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode>();
            // The out list receives these five modes even though the method's Result is
            // NotSupported, so the list's contents do not depend on the return code.
            modes.Add(IdentificationMode.Card);
            modes.Add(IdentificationMode.Password);
            modes.Add(IdentificationMode.Face);
            modes.Add(IdentificationMode.FingerAndCard);
            modes.Add(IdentificationMode.CardAndFace);
            return Result.NotSupported;
        }

        public override void MarkTraffic
        (object mark,
         IProgressReport progressReport)
        {
            // The null check runs first, so Proscess() is never called on a null report. A value
            // of 99 or 100 sets result to Success, while 98 or less leaves result as it was.
            if (progressReport != null && progressReport.Proscess() > 98)
            {
                progressReport.result = Result.Success;
            }
        }

        public override Result SendCardPattern
        (List<SmartCardKey> keys)
        {
            return Result.NotSupported;
        }

        public override Result SetSpecialSetting
        (Dictionary<string, string> setting)
        {
            return Result.NotSupported;
        }

        public override Result SetTimeZone
        (TimeZoneInfo timeZone)
        {
            return Result.NotSupported;
        }

        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            // The progress callback is never invoked.
            return Result.NotSupported;
        }
    }
}
