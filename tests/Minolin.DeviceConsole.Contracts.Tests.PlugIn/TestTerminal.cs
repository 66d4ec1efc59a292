/*
 * Supplies a network terminal that DevicePlugInFactory can load, so tests can check what the
 * factory reads from its attributes: the key, the two categories, and the Password and CheckPeriod
 * parameters beside the inherited IPAddress and Port. Report raises a traffic through the base
 * class's OnTrafficReceived. When the host marks that traffic, the mark comes back through
 * MarkTraffic into MarkedTraffics. Reconnect only counts its calls, and the remaining device
 * operations do no terminal work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Minolin.DeviceConsole.Service.PlugIn;
using Solmevel.PlugInManagement;

namespace Minolin.DeviceConsole.Contracts.Tests.PlugIn
{
    /// <summary>
    /// A network terminal as the device plug-ins declare one: a key, categories, its own parameters
    /// beside the inherited IPAddress and Port. It reports traffic and records what the host asks.
    /// </summary>
    [PlugIn("TestTerminal")]
    [Category(1, "CardCategory", DeviceIdentificationType.Card)]
    [Category(2, "Fingerprint", DeviceIdentificationType.Fingerprint, DeviceIdentificationType.Card)]
    [PlugInParameter("Password", typeof(int), "Password", DefaultValue = "0")]
    [PlugInParameter("CheckPeriod", typeof(byte), "Check period")]
    public class TestTerminal : ServerDevicePlugIn
    {
        /// <summary>
        /// Holds each mark object MarkTraffic receives, in order; tests read it by reflection and
        /// compare it by reference with the mark passed to Report.
        /// </summary>
        public readonly List<object> MarkedTraffics = new List<object>();
        /// <summary>
        /// Count of Reconnect calls; a test reads it by reflection to show that CheckAndReconnect
        /// did not reconnect.
        /// </summary>
        public int Reconnects;

        public override Version Version => new Version(1, 0);
        public override string UniqueKey => GetValue("IPAddress") + ":" + GetValue("Port");

        public override void CheckParameter(DataTable parameterValues, out List<ParameterCheckResult> checkResults)
        {
            checkResults = new List<ParameterCheckResult>();
        }

        /// <summary>
        /// Reports one traffic the way a terminal's event does.
        /// </summary>
        public void Report(long employeeCode, DateTime date, object mark)
        {
            // The mark travels inside the event arguments, so marking the traffic later can hand
            // the same object back to MarkTraffic.
            OnTrafficReceived(new TrafficAvailableEventArgs(this, null, null, date, employeeCode, TrafficType.CheckIn, 0, null, IdentificationMode.CardOnly, true, true, mark));
        }

        /// <summary>
        /// Only records the mark; the progress report is not used.
        /// </summary>
        public override void MarkTraffic(object mark, IProgressReport progressReport)
        {
            MarkedTraffics.Add(mark);
        }

        protected override Result Reconnect()
        {
            // Counts the call and reports success without opening any connection.
            Reconnects++;
            return Result.Succeed;
        }

        /// <summary>
        /// These device operations do no work: each returns NotSupported and sets any out value to
        /// null.
        /// </summary>
        public override Result GetTraffics(DateTime? from, DateTime? to, LogType? type) => Result.NotSupported;
        public override Result GetNewTraffics() => Result.NotSupported;
        public override Result ClearTraffics() => Result.NotSupported;
        public override Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics) { customTraffics = null; return Result.NotSupported; }
        public override Result GetSupportedStandardTrafficTypes(out List<TrafficType> types) { types = null; return Result.NotSupported; }
        public override Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types) { types = null; return Result.NotSupported; }
        public override Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail) => Result.NotSupported;
        public override Result SetEmployee(bool overwrite, Employee employee) => Result.NotSupported;
        public override Result SetEmployee(bool overwrite, List<Employee> employee) => Result.NotSupported;
        public override Result DeleteEmployee(long? employeeCode) => Result.NotSupported;
        public override Result DeleteEmployee(List<long> employeeCodes) => Result.NotSupported;
        public override Result GetGeneralSettings(out GeneralSettings setting) { setting = null; return Result.NotSupported; }
        public override Result SetGeneralSetting(GeneralSettings setting) => Result.NotSupported;
        public override Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting) { setting = null; return Result.NotSupported; }
        public override Result SetSpecialSetting(Dictionary<string, string> setting) => Result.NotSupported;
        public override Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema) { settingSchema = null; return Result.NotSupported; }
        public override Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput) { commandOutput = null; return Result.NotSupported; }
        public override Result DisplayMessage(string message) => Result.NotSupported;
        public override Result GetDeviceInfo(out DeviceInfo deviceInfo) { deviceInfo = null; return Result.NotSupported; }
        /// <summary>
        /// Connect and Disconnect are empty, so a test needs no network to create and use the
        /// device.
        /// </summary>
        public override void Connect() { }
        public override void Disconnect() { }
        /// <summary>
        /// Beginning and ending an operation both succeed, so a host that wraps calls in them is
        /// not stopped.
        /// </summary>
        public override Result BeginOperation() => Result.Succeed;
        public override Result EndOperation() => Result.Succeed;
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes) { modes = null; return Result.NotSupported; }
        public override Result UpdateDevice(string fileName, Action<double> progress) => Result.NotSupported;
        public override Result SendCardPattern(List<SmartCardKey> keys) => Result.NotSupported;
        public override Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics) { traffics = null; return Result.NotSupported; }
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo) => Result.NotSupported;
        public override Result GetSerialNumber(out string serial) { serial = null; return Result.NotSupported; }
        public override Result SetTimeZone(TimeZoneInfo timeZone) => Result.NotSupported;
        public override Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback) => Result.NotSupported;
        public override Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty) { extraProparty = null; return Result.NotSupported; }
        /// <summary>
        /// An empty error list, so the host sees no pending errors.
        /// </summary>
        public override List<PlugInError> GetError(string culture) => new List<PlugInError>();
        public override void CleanError() { }
    }
}
