/*
 * Forwards the client's service operations to a WCF channel in three styles: a blocking call, an
 * event-based Async method and a Begin/End pair. Blocking and Begin/End members pass their
 * arguments straight to Channel from the WcfClientBase base. Each Async method gives InvokeAsync a
 * begin lambda, an end lambda, a completion event, the caller's userState and its own arguments.
 * The arguments reach the begin lambda as an object array unpacked by position. The end lambda
 * returns the Result and any out values as an array in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using Solmevel.ServiceModel;

namespace Minolin.DeviceConsole.ClientSocket
{
    public partial class ClientSocketClass : WcfClientBase<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        #region Services

        #region Login & Logout

        #endregion

        #region Departmen -- Group

        #endregion

        #region Device -- Group

        #endregion

        #region RetransferTrafficsAsync



        /// <summary>
        /// The five trailing arguments become a[0] to a[4] in the begin lambda, so their order here
        /// must match its casts: token, start date, end date, flag, template list. A null date
        /// boxes as null and comes back as null through the DateTime? cast, while a[3] unboxes to
        /// bool and never sees null because the parameter is a plain bool.
        /// </summary>
        public void RetransferTrafficsAsync(byte[] token, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic,
            List<TransfferTemplate> template, object userState)
        {
            InvokeAsync(
                (a, b, c) => Channel.BeginRetransferTraffics((byte[])a[0], (DateTime?)a[1], (DateTime?)a[2], (bool)a[3], (List<TransfferTemplate>)a[4]
                    , b, c),
                n =>
                {
                    // The array has only the Result, because EndRetransferTraffics has no out
                    // values.
                    var result = Channel.EndRetransferTraffics(n);
                    return new object[] { result };
                },
                RetransferTrafficsCompleted, userState,
                token, startDate, endDate, onlyNonTransferredTraffic, template);
        }

        /// <summary>
        /// The Begin/End pair passes straight to the channel. The caller must pass the IAsyncResult
        /// returned here to EndRetransferTraffics to collect the Result or any fault the call
        /// raised.
        /// </summary>
        public IAsyncResult BeginRetransferTraffics(byte[] token, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, List<TransfferTemplate> template, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginRetransferTraffics(token, startDate, endDate, onlyNonTransferredTraffic, template, callback, asyncState);

        }

        public Result EndRetransferTraffics(IAsyncResult result)
        {
            return Channel.EndRetransferTraffics(result);
        }

        #endregion

        #region GetIdentificationFromTerminal

        public event EventHandler<GetIdentificationFromTerminalCompletedEventArgs> GetIdentificationFromTerminalCompleted;

        /// <summary>
        /// Blocks until the channel replies. identificationInfo is filled through the out parameter
        /// alongside the returned Result.
        /// </summary>
        public Result GetIdentificationFromTerminal(byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData,
            DeviceIdentificationType identype, out TerminalIdentificationInfo identificationInfo)
        {
            return this.Channel.GetIdentificationFromTerminal(token, deviceID, employeeCode, fingerID, stateData, identype, out identificationInfo);
        }

        public void GetIdentificationFromTerminalAsync(byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType identype, object userState)
        {
            // Six arguments are packed in declaration order. The begin lambda unboxes them as
            // byte[], int, long, byte, byte[] and DeviceIdentificationType, which the typed
            // parameters guarantee, so reordering the trailing list would throw
            // InvalidCastException.
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetIdentificationFromTerminal((byte[])a[0], (int)a[1], (long)a[2], (byte)a[3], (byte[])a[4], (DeviceIdentificationType)a[5], b, c),
                n =>
                {
                    TerminalIdentificationInfo info;
                    // The out value goes into a typed local first, because an object[] slot cannot
                    // be passed as an out TerminalIdentificationInfo. Following the asynchronous
                    // pattern, the End call takes its outs before the IAsyncResult.
                    var result = this.Channel.EndGetIdentificationFromTerminal(out info, n);
                    return new object[] { result, info };
                },
                this.GetIdentificationFromTerminalCompleted, userState,
                token, deviceID, employeeCode, fingerID, stateData, identype);
        }

        public IAsyncResult BeginGetIdentificationFromTerminal(byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType identype, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetIdentificationFromTerminal(token, deviceID, employeeCode, fingerID, stateData, identype, callback, asyncState);
        }

        public Result EndGetIdentificationFromTerminal(out TerminalIdentificationInfo info, IAsyncResult result)
        {
            return this.Channel.EndGetIdentificationFromTerminal(out info, result);
        }

        #endregion

        #region GetDeviceByCategory

        public event EventHandler<GetDeviceByCategoryCompletedEventArgs> GetDeviceByCategoryCompleted;

        public Result GetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, out List<Device> devices)
        {
            return this.Channel.GetDeviceByCategory(token, categoryID, identificationType, out devices);
        }

        /// <summary>
        /// identificationType is nullable. A null boxes as null, and the DeviceIdentificationType?
        /// cast turns it back into null instead of throwing, so the channel receives null.
        /// </summary>
        public void GetDeviceByCategoryAsync(byte[] token, int categoryID, DeviceIdentificationType? identificationType, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetDeviceByCategory((byte[])a[0], (int)a[1], (DeviceIdentificationType?)a[2], b, c),
                n =>
                {
                    List<Device> devices;
                    var result = this.Channel.EndGetDeviceByCategory(out devices, n);
                    // The devices list goes into slot 1 after the Result, the same two-slot layout
                    // as the other single-out operations.
                    return new object[] { result, devices };
                },
                this.GetDeviceByCategoryCompleted, userState,
                token, categoryID, identificationType);
        }

        public IAsyncResult BeginGetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDeviceByCategory(token, categoryID, identificationType, callback, asyncState);

        }

        public Result EndGetDeviceByCategory(out List<Device> devices, IAsyncResult result)
        {
            return Channel.EndGetDeviceByCategory(out devices, result);
        }

        #endregion

        #region GetDatabaseVersion

        public event EventHandler<GetDatabaseVersionCompletedEventArgs> GetDatabaseVersionCompleted;

        public Result GetDatabaseVersion(byte[] token, out string version)
        {
            return this.Channel.GetDatabaseVersion(token, out version);
        }

        /// <summary>
        /// Only the token is packed, so the begin lambda reads just a[0]. The version string
        /// returned through the End out value goes into slot 1.
        /// </summary>
        public void GetDatabaseVersionAsync(byte[] token, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetDatabaseVersion((byte[])a[0], b, c),
                n =>
                {
                    string version;
                    var result = this.Channel.EndGetDatabaseVersion(out version, n);
                    return new object[] { result, version };
                },
                this.GetDatabaseVersionCompleted, userState,
                token);
        }

        /// <summary>
        /// Overload for callers without state. It passes null as userState to the full overload.
        /// </summary>
        public void GetDatabaseVersionAsync(byte[] token)
        {
            GetDatabaseVersionAsync(token, null);
        }

        public IAsyncResult BeginGetDatabaseVersion(byte[] token, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetDatabaseVersion(token, callback, asyncState);
        }

        public Result EndGetDatabaseVersion(out string version, IAsyncResult result)
        {
            return this.Channel.EndGetDatabaseVersion(out version, result);
        }


        #endregion

        #region GetServiceVersion

        public event EventHandler<GetServiceVersionCompletedEventArgs> GetServiceVersionCompleted;
        public Result GetServiceVersion(byte[] token, out string version)
        {
            return this.Channel.GetServiceVersion(token, out version);
        }

        /// <summary>
        /// Same layout as the database version call: token in a[0], then Result and version string
        /// in slots 0 and 1.
        /// </summary>
        public void GetServiceVersionAsync(byte[] token, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetServiceVersion((byte[])a[0], b, c),
                n =>
                {
                    string version;
                    var result = this.Channel.EndGetServiceVersion(out version, n);
                    return new object[] { result, version };
                },
                GetServiceVersionCompleted, userState,
                token);
        }

        public void GetServiceVersionAsync(byte[] token)
        {
            GetServiceVersionAsync(token, null);
        }

        public IAsyncResult BeginGetServiceVersion(byte[] token, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetServiceVersion(token, callback, asyncState);
        }

        public Result EndGetServiceVersion(out string version, IAsyncResult result)
        {
            return this.Channel.EndGetServiceVersion(out version, result);
        }
        #endregion

        #region GetLicenseInfos

        public event EventHandler<GetLicenseInfosCompletedEventArgs> GetLicenseInfosCompleted;

        public Result GetLicenseInfos(byte[] token, out List<LicenseInfo> licenseInfos)
        {
            return this.Channel.GetLicenseInfos(token, out licenseInfos);
        }

        public void GetLicenseInfosAsync(byte[] token, object userState)
        {
            // The license list from the End out value goes into slot 1 after the Result.
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetLicenseInfos((byte[])a[0], b, c),
                n =>
                {
                    List<LicenseInfo> licenseInfos;
                    var result = this.Channel.EndGetLicenseInfos(out licenseInfos, n);
                    return new object[] { result, licenseInfos };
                },
                this.GetLicenseInfosCompleted, userState,
                token);
        }

        public void GetLicenseInfosAsync(byte[] token)
        {
            GetLicenseInfosAsync(token, null);
        }

        public IAsyncResult BeginGetLicenseInfos(byte[] token, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetLicenseInfos(token, callback, asyncState);
        }

        public Result EndGetLicenseInfos(out List<LicenseInfo> licenseInfos, IAsyncResult result)
        {
            return this.Channel.EndGetLicenseInfos(out licenseInfos, result);
        }

        #endregion

        #region NewVersion

        public event EventHandler<CheckUpdateUICompletedEventArgs> CheckUpdateUICompleted;

        /// <summary>
        /// Takes no token, unlike the token-based operations in this class.
        /// </summary>
        public Result CheckUpdateUI(out List<UpdateFileUI> files)
        {
            return this.Channel.CheckUpdateUI(out files);
        }

        public void CheckUpdateUIAsync(object userState)
        {
            // No trailing arguments are passed, so the argument array is empty and the begin
            // lambda forwards only the callback and state.
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginCheckUpdateUI(b, c),
                n =>
                {
                    List<UpdateFileUI> files;
                    var result = this.Channel.EndCheckUpdateUI(out files, n);
                    return new object[] { result, files };
                },
                this.CheckUpdateUICompleted, userState);
        }

        public IAsyncResult BeginCheckUpdateUI(AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginCheckUpdateUI(callback, asyncState);
        }

        public Result EndCheckUpdateUI(out List<UpdateFileUI> updateFileUIs, IAsyncResult result)
        {
            return this.Channel.EndCheckUpdateUI(out updateFileUIs, result);
        }

        public event EventHandler<GetUpdateUICompletedEventArgs> GetUpdateUICompleted;

        public Result GetUpdateUI(UpdateFileUI fileUI, int part, out byte[] file, out bool IsLastPart)
        {
            return this.Channel.GetUpdateUI(fileUI, part, out file, out IsLastPart);
        }

        /// <summary>
        /// fileUI travels as a[0] and the part number as a[1], unboxed to int.
        /// </summary>
        public void GetUpdateUIAsync(UpdateFileUI fileUI, int part, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetUpdateUI((UpdateFileUI)a[0], (int)a[1], b, c),
                n =>
                {
                    byte[] file;
                    bool isLastPart;
                    // EndGetUpdateUI takes its two outs before the IAsyncResult. The array puts
                    // them after the Result in that order, giving three slots: Result, file bytes,
                    // last-part flag.
                    var result = this.Channel.EndGetUpdateUI(out file,
                                                             out isLastPart,
                                                             n);
                    return new object[] { result, file, isLastPart };
                },
                this.GetUpdateUICompleted, userState,
                fileUI, part);
        }

        public IAsyncResult BeginGetUpdateUI(UpdateFileUI fileUI, int part, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetUpdateUI(fileUI, part, callback, asyncState);
        }

        public Result EndGetUpdateUI(out byte[] file, out bool IsLastPart, IAsyncResult result)
        {
            return this.Channel.EndGetUpdateUI(out file, out IsLastPart, result);
        }

        /// <summary>
        /// The service's catch-all GET page.
        /// </summary>
        public Stream Default()
        {
            return this.Channel.Default();
        }



        #endregion

        #region Web Login

        /// <summary>
        /// The result array holds { Result, Employee }.
        /// </summary>
        public event EventHandler<LoginEmployeeCompletedEventArgs> LoginEmployeeCompleted;

        /// <summary>
        /// Authenticates with an employee code, password and culture instead of a token, and
        /// returns the Employee through the out parameter.
        /// </summary>
        public Result LoginEmployee(long employeecode, string password, string culture, out Employee employee)
        {
            return this.Channel.LoginEmployee(employeecode, password, culture, out employee);
        }

        public void LoginEmployeeAsync(long employeecode, string password, string culture, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginLoginEmployee((long)a[0], (string)a[1], (string)a[2], b, c),
                n =>
                {
                    Employee employee;
                    var result = this.Channel.EndLoginEmployee(out employee, n);
                    return new object[] { result, employee };
                },
                this.LoginEmployeeCompleted, userState,
                employeecode, password, culture);
        }

        public IAsyncResult BeginLoginEmployee(long employeecode, string password, string culture, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginLoginEmployee(employeecode, password, culture, callback, asyncState);
        }

        public Result EndLoginEmployee(out Employee em, IAsyncResult result)
        {
            return this.Channel.EndLoginEmployee(out em, result);
        }

        public event EventHandler<GetEmployeeTrafficLogsCompletedEventArgs> GetEmployeeTrafficLogsCompleted;

        /// <summary>
        /// Also uses employee code and password instead of a token. The logs, a total count and a
        /// last-page flag come back through three outs.
        /// </summary>
        public Result GetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage)
        {
            return this.Channel.GetEmployeeTrafficLogs(employeeCode, password,
                deviceID,
                startDate,
                endDate,
                onlyNonTransferredTraffic,
                isValid,
                pageNumber,
                out trafficLogs,
                out totalLogs,
                out IsLastPage);
        }

        public void GetEmployeeTrafficLogsAsync(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginGetEmployeeTrafficLogs((long)a[0], (string)a[1], (int?)a[2], (DateTime?)a[3], (DateTime?)a[4], (bool)a[5], (bool?)a[6], (int)a[7], b, c),
                n =>
                {
                    List<Traffic> trafficLogs;
                    int totalLogs;
                    bool IsLastPage;
                    // The local named parameters holds the operation's Result, which goes into
                    // slot 0. The array has four slots in order: Result, logs, total, last-page
                    // flag.
                    var parameters = this.Channel.EndGetEmployeeTrafficLogs(out trafficLogs, out totalLogs, out IsLastPage, n);
                    return new object[] { parameters, trafficLogs, totalLogs, IsLastPage };
                },
                this.GetEmployeeTrafficLogsCompleted,
                userState,
                employeeCode,
                password,
                deviceID,
                startDate,
                endDate,
                onlyNonTransferredTraffic,
                isValid,
                pageNumber);
        }

        public IAsyncResult BeginGetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetEmployeeTrafficLogs(employeeCode, password,
                deviceID,
                startDate,
                endDate,
                onlyNonTransferredTraffic,
                isValid,
                pageNumber,
                callback, asyncState);
        }

        public Result EndGetEmployeeTrafficLogs(out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage, IAsyncResult result)
        {
            return this.Channel.EndGetEmployeeTrafficLogs(out trafficLogs, out totalLogs, out IsLastPage, result);
        }

        #endregion

        #region CheckDateTimeConflict

        public event EventHandler<CheckDateTimeConflictCompletedEventArgs> CheckDateTimeConflictCompleted;

        public Result CheckDateTimeConflict(byte[] token, out DateTimeConflict dateTimeConflict)
        {
            return this.Channel.CheckDateTimeConflict(token, out dateTimeConflict);
        }

        public void CheckDateTimeConflictAsync(byte[] token, object userState)
        {
            // The token goes into a[0]. The DateTimeConflict from the End out value goes into slot
            // 1 after the Result.
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginCheckDateTimeConflict((byte[])a[0], b, c),
                n =>
                {
                    DateTimeConflict dateTimeConflict;
                    var result = this.Channel.EndCheckDateTimeConflict(out dateTimeConflict, n);
                    return new object[] { result, dateTimeConflict };
                },
                this.CheckDateTimeConflictCompleted, userState,
                token);
        }

        /// <summary>
        /// Overload for callers without state. It passes null as userState.
        /// </summary>
        public void CheckDateTimeConflictAsync(byte[] token)
        {
            CheckDateTimeConflictAsync(token, null);
        }

        public IAsyncResult BeginCheckDateTimeConflict(byte[] token, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginCheckDateTimeConflict(token, callback, asyncState);
        }

        public Result EndCheckDateTimeConflict(out DateTimeConflict dateTimeConflict, IAsyncResult result)
        {
            return this.Channel.EndCheckDateTimeConflict(out dateTimeConflict, result);
        }

        #endregion

        #region HtmlPage
        /// <summary>
        /// The result array holds only the Stream in slot 0.
        /// </summary>
        public event EventHandler<HtmlPageCompletedEventArgs> HtmlPageCompleted;
        #region synchronous

        /// <summary>
        /// Returns the Stream itself instead of a Result and takes no token, so this operation has
        /// no Result to check.
        /// </summary>
        public Stream HtmlPage(string filename, string type)
        {
            return this.Channel.HtmlPage(filename, type);
        }

        #endregion

        #region asynchronous

        public void HtmlPageAsync(string filename, string type, object userState)
        {
            this.InvokeAsync(
                (a, b, c) => this.Channel.BeginHtmlPage((string)a[0], (string)a[1], b, c),
                n =>
                {
                    var Parameters = this.Channel.EndHtmlPage(n);
                    return new object[] { Parameters };
                },
                this.HtmlPageCompleted, userState,
                filename, type);
        }

        /// <summary>
        /// EndHtmlPage gives the Stream as its return value, so the async path has no out values to
        /// gather.
        /// </summary>
        public IAsyncResult BeginHtmlPage(string filename, string type, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginHtmlPage(filename, type, callback, asyncState);
        }

        public Stream EndHtmlPage(IAsyncResult result)
        {
            return this.Channel.EndHtmlPage(result);
        }

        #endregion

        #endregion

        #endregion
    }
}
