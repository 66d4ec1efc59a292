using Solmevel.PlugInManagement;
using System;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.Service.PlugIn
{
    /// <summary>
    /// Results arrive through the events below; the Get methods return only a status code.
    /// </summary>
    public interface IDevicePlugIn : IRemoteDevicePlugIn, IAdvancedPlugIn, IDisposable
    {
        /// <summary>
        /// Traffic received
        /// </summary>
        event EventHandler<TrafficAvailableEventArgs> TrafficReceived;
        /// <summary>
        /// Identification requested
        /// </summary>
        event EventHandler<IdentificationRequestEventArgs> IdentificationRequest;
        /// <summary>
        /// Verify requested
        /// </summary>
        event EventHandler<VerifyRequestEventArgs> VerifyRequest;
        /// <summary>
        /// USer authenticated
        /// </summary>
        event EventHandler<UserAuthenticationRequestEventArgs> UserAuthenticationRequest;
        /// <summary>
        /// Admin existence request
        /// </summary>
        event EventHandler<DeviceAdminRequestEventArgs> AdminRequest;
        /// <summary>
        /// get traffics between two datetime by isnew
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        Result GetTraffics(DateTime? from, DateTime? to, LogType? type);
        /// <summary>
        /// Get new traffice
        /// </summary>
        /// <returns></returns>
        Result GetNewTraffics();
        /// <summary>
        /// Get supported custom traffic modes By device
        /// </summary>
        /// <param name="customTraffics"></param>
        /// <returns></returns>
        Result GetCustomTrafficTypes(out List<CustomTrafficType> customTraffics);
        /// <summary>
        /// Get Supported standard traffic modes by device
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        Result GetSupportedStandardTrafficTypes(out List<TrafficType> types);
        /// <summary>
        /// Get valid identification types
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        Result GetSupportedIdentificationTypes(out List<DeviceIdentificationType> types);
        /// <summary>
        /// Clear traffics that terminal is read by system
        /// </summary>
        /// <returns></returns>
        Result ClearTraffics();
        /// <summary>
        /// Get supported identification modes like card and filgerprint or others
        /// </summary>
        /// <returns></returns>
        Result GetSupportedIdentificationMode(out List<IdentificationMode> modes);
        /// <summary>
        /// Get informations of each user in device, user data contain identificaton info like fingerprint or card number and...
        /// </summary>
        /// <param name="employeeReadyCallback"></param>
        /// <param name="moreDetail"></param>
        /// <returns></returns>
        Result GetEmployeeSummaryInformations(Action<Employee> employeeReadyCallback, bool moreDetail);
        /// <summary>
        /// Get Employee details of employees that are determined by employee codes parameter
        /// </summary>
        /// <param name="employeeCodes"></param>
        /// <param name="employeeReadyCallback">
        /// call backs for each employee data
        /// <br></br>
        /// input parameter is employee data polled from device
        /// <br></br>
        /// return parameter is cancel operation when data polled from device please return false
        /// </param>
        /// <returns></returns>
        Result GetEmployees(List<long> employeeCodes, Func<Employee, bool> employeeReadyCallback);
        /// <summary>
        /// Add or update employee information in device
        /// </summary>
        /// <param name="employee"></param>
        /// <param name="overwrite">overwrite employee </param>
        /// <returns></returns>
        Result SetEmployee(bool overwrite, Employee employee);
        /// <summary>
        /// Bulk form of SetEmployee; overwrite has the same meaning as in the single form.
        /// </summary>
        Result SetEmployee(bool overwrite, List<Employee> employee);
        /// <summary>
        /// Delete one employee or all employee in device
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <returns></returns>
        Result DeleteEmployee(long? employeeCode);
        /// <summary>
        /// delete list of employee bycode
        /// </summary>
        /// <param name="employeeCode"></param>
        /// <returns></returns>
        Result DeleteEmployee(List<long> employeeCodes);
        /// <summary>
        /// Get employee extra proparty schema to show in device admin area.
        /// ExtraSchema not supported by any device.
        /// </summary>
        /// <param name="culture">culture === null represent invariant culture</param>
        /// <param name="extraProparty"></param>
        /// <returns></returns>
        Result GetEmployeeExtraPropartySchema(string culture, out SettingInfo extraProparty);
        /// <summary>
        /// Get common setting of device Datetime and Language and Terminal Mode and Terminal Time Zone
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        Result GetGeneralSettings(out GeneralSettings setting);
        /// <summary>
        /// Progress and the final outcome are reported through progressReport rather than a return
        /// value.
        /// </summary>
        void MarkTraffic(object mark, IProgressReport progressReport);
        Result SetGeneralSetting(GeneralSettings setting);
        /// <summary>
        /// Get device special setting like identification method, terminal mode and ...
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        Result GetSpecialSettings(List<string> settingRequest, out Dictionary<string, string> setting);
        /// <summary>
        /// Get all speciall setting schema of device in current culture
        /// </summary>
        /// <param name="culture">culture === null represent invariant culture</param>
        /// <param name="settingSchema"></param>
        /// <returns></returns>
        Result GetSpecialSettingSchema(string culture, out SettingInfo settingSchema);
        /// <summary>
        /// set special setting like terminal mode, identification method and ...
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        Result SetSpecialSetting(Dictionary<string, string> setting);
        /// <summary>
        /// Convert special binary traffic data to Traffic
        /// </summary>
        /// <param name="traffics"></param>
        /// <returns></returns>
        Result ConvertFileTraffic(byte[] treafficData, out List<TrafficLog> traffics);
        /// <summary>
        /// Enroll employee identification info from device
        /// </summary>
        /// <param name="employeeID"></param>
        /// <param name="fingerID"></param>
        /// <param name="identificationType"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo);
        /// <summary>
        /// Execute command of any device
        /// </summary>
        /// <param name="commandName"></param>
        /// <param name="commandData"></param>
        /// <param name="commandOutput"></param>
        /// <returns></returns>
        Result ExecuteDeviceCommand(string commandName, string commandData, out string commandOutput);
        /// <summary>
        /// lcd device display
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        Result DisplayMessage(string message);
        /// <summary>
        /// Get device info
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns></returns>
        Result GetDeviceInfo(out DeviceInfo deviceInfo);
        /// <summary>
        /// Begin operation
        /// </summary>
        /// <returns></returns>
        Result BeginOperation();
        /// <summary>
        /// End operation
        /// </summary>
        /// <returns></returns>
        Result EndOperation();
        /// <summary>
        /// If lose connection then try to reconnect
        /// </summary>
        /// <returns></returns>
        Result CheckAndReconnect();
        /// <summary>
        /// Collect the newest error define for plug-in
        /// </summary>
        /// <param name="culture"></param>
        /// <returns></returns>
        List<PlugInError> GetError(string culture);
        /// <summary>
        /// remove all error description include custom errors
        /// </summary>
        void CleanError();
        /// <summary>
        /// Get category of each plug In
        /// </summary>
        /// <returns></returns>
        CategoryDevice[] GetCategoty();
        /// <summary>
        /// method can send smart card pattern to device to write
        /// </summary>
        /// <returns></returns>
        Result SendCardPattern(List<SmartCardKey> keys);
        /// <summary>
        /// update device with new firmware
        /// </summary>
        /// <returns></returns>
        Result UpdateDevice(string fileName, Action<double> progress);
        Result GetSerialNumber(out string serial);
        Result FormatMemory();
        /// <summary>
        /// when device need time zone, this method update TimeZoneInfo
        /// </summary>
        /// <returns></returns>
        Result SetTimeZone(TimeZoneInfo timeZone);
        /// <summary>
        /// This property determine plugin have capability to receive traffic real time from device or not(false imply system will continously pull traffic from device).
        /// </summary>
        bool RealTimeTraffic { get; set; }

        /// <summary>
        /// If you want system to call Event TrafficReceived of plugin for updating device time periodically 
        /// </summary>
        bool UpdatedDeviceTimePeriodically { get; set; }
        // Operations of the service's device handlers (021); DevicePlugIn gives each a default body.
        Result ClearEmployees();
        Result ClearLogs();
        Employee CurrentEmployee { get; }
        DeviceInfo DeviceInfo { get; }
        Result ExecuteExtraCommands(int commandID);
        Dictionary<string, ExtraSettingInfo> ExtraSettings { get; }
        Result FormatDevice();
        Result GetEmployeesInfo(int employeeID, string culture, out SettingInfo info);
        Result Import(long size, int total, int part, string fileName, byte[] data);
        Result ReadCardID(out uint cardID);
        Result ReadEMployee(out Employee employee, bool writeCard, bool seeIDFromDevice, long? cardNumber);
        Result ReadTrafficRegistry(string folder);
        Result RetrieveEmployeeInfos(out List<Employee> employees);
        Dictionary<string, string> SystenlInformation { get; }
        Result Update();
        Result SendEMployee(Employee employee, bool writeCard, bool toDestinationDevice, long? cardNumber);
        Result DeleteEmployee(bool writeCard, long? cardNumber);
        Result UpdateFirmWare(long size, int totalPart, int part, string fileName, byte[] file);
    }
}
