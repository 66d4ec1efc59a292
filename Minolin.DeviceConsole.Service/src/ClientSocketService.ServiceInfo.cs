/*
 * Each IClientSocket operation here is handed to whoever subscribes to its matching public event,
 * and the class itself builds no answer. The operation copies its private delegate field, builds
 * an event-args object that holds MethodBase.GetCurrentMethod() and the inputs, and invokes the
 * delegate. It then copies the out-values and the result from that object. With no subscriber,
 * outputs get null or neutral defaults and the result is Result.NoHandler. The add/remove
 * accessors of each event are the only writers of those delegate fields shown here. Default and
 * HtmlPage instead serve static files from an "Html" folder under the application base directory,
 * but only when IsWebAccess is true.
 */
using Solmevel.ServiceModel;
using System.Collections.Generic;
using Minolin.DeviceConsole.ClientSocket;
using System.ServiceModel.Web;
using System.IO;
using System;
using System.Reflection;
using System.ServiceModel;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService : SoapRestService<IClientSocket, BasicHttpBinding>, IClientSocket
    {
        #region Result IClientSocket.GetIdentificationFromTerminal(byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType idenType, out TerminalIdentificationInfo info)
        /// <summary>
        /// Uses prvOnGetIdentificationFromTerminal, whose subscription accessor is not part of this
        /// code. The handler receives the token, device, employee, finger, state data and
        /// identification type, and fills IdentificationInfo and ReturnValue on the args.
        /// </summary>
        Result IClientSocket.GetIdentificationFromTerminal(byte[] token, int deviceID, long employeeCode, byte fingerID, byte[] stateData, DeviceIdentificationType idenType, out TerminalIdentificationInfo info)
        {
            // The delegate is read once into a local so that the null check and the call use the
            // same value, even if a remove on another thread clears the field between them.
            var ev = prvOnGetIdentificationFromTerminal;
            if (ev != null)
            {
                OnGetIdentificationFromTerminalEventArgs e = new OnGetIdentificationFromTerminalEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, employeeCode, fingerID, stateData, idenType);
                // If several handlers are subscribed, they all run in order on the same args
                // object, so the values copied out below are whatever the last handler left there.
                ev(this, e);
                info = e.IdentificationInfo;
                return e.ReturnValue;
            }
            else
            {
                // An out parameter must be assigned on every path, so without a subscriber the
                // caller gets null and can tell the cause apart through Result.NoHandler.
                info = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region public Result GetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, out List<Device> devices)
        /// <summary>
        /// Declared public, so it can be called directly as well as through the interface. A null
        /// identificationType is passed to the handler unchanged, and any filtering on it is left
        /// to that handler.
        /// </summary>
        public Result GetDeviceByCategory(byte[] token, int categoryID, DeviceIdentificationType? identificationType, out List<Device> devices)
        {
            var ev = prvOnGetDeviceByCategoty;
            if (ev != null)
            {
                OnGetDeviceByCategotyEventArgs e = new OnGetDeviceByCategotyEventArgs(MethodBase.GetCurrentMethod(), token, categoryID, identificationType);
                ev(this, e);
                devices = e.devices;
                return e.ReturnValue;
            }
            else
            {
                devices = null;
                return Result.NoHandler;
            }
        }

        #region public event EventHandler<OnGetDeviceByCategotyEventArgs> OnGetDeviceByCategoty
        /// <summary>
        /// Combine with a null field returns just the new handler. Removing the last handler sets
        /// the field back to null, which sends later calls down the NoHandler path.
        /// </summary>
        public event EventHandler<OnGetDeviceByCategotyEventArgs> OnGetDeviceByCategoty
        {
            add
            {
                this.prvOnGetDeviceByCategoty = (EventHandler<OnGetDeviceByCategotyEventArgs>)EventHandler.Combine(this.prvOnGetDeviceByCategoty, value);
            }
            remove
            {
                this.prvOnGetDeviceByCategoty = (EventHandler<OnGetDeviceByCategotyEventArgs>)EventHandler.Remove(this.prvOnGetDeviceByCategoty, value);
            }
        }
        #endregion
        #endregion

        #region Result IClientSocket.GetDatabaseVersion(byte[] token, out string version)
        public event EventHandler<OnGetDatabaseVersionEventArgs> OnGetDatabaseVersion
        {
            add
            {
                this.prvOnGetDatabaseVersion = (EventHandler<OnGetDatabaseVersionEventArgs>)EventHandler.Combine(this.prvOnGetDatabaseVersion, value);
            }
            remove
            {
                this.prvOnGetDatabaseVersion = (EventHandler<OnGetDatabaseVersionEventArgs>)EventHandler.Remove(this.prvOnGetDatabaseVersion, value);
            }
        }
        /// <summary>
        /// The token is the only input. The version string is whatever the handler writes to
        /// e.version.
        /// </summary>
        Result IClientSocket.GetDatabaseVersion(byte[] token, out string version)
        {
            var ev = prvOnGetDatabaseVersion;
            if (ev != null)
            {
                OnGetDatabaseVersionEventArgs e = new OnGetDatabaseVersionEventArgs(MethodBase.GetCurrentMethod(), token);
                ev(this, e);
                version = e.version;
                return e.ReturnValue;
            }
            else
            {
                version = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Result IClientSocket.GetServiceVersion(byte[] token, out string version)
        public event EventHandler<OnGetServiceVersionEventArgs> OnGetServiceVersion
        {
            add
            {
                this.prvOnGetServiceVersion = (EventHandler<OnGetServiceVersionEventArgs>)EventHandler.Combine(this.prvOnGetServiceVersion, value);
            }
            remove
            {
                this.prvOnGetServiceVersion = (EventHandler<OnGetServiceVersionEventArgs>)EventHandler.Remove(this.prvOnGetServiceVersion, value);
            }
        }
        /// <summary>
        /// Same shape as GetDatabaseVersion, but it goes through its own event. A handler attached
        /// to one of the two never answers the other.
        /// </summary>
        Result IClientSocket.GetServiceVersion(byte[] token, out string version)
        {
            var ev = prvOnGetServiceVersion;
            if (ev != null)
            {
                OnGetServiceVersionEventArgs e = new OnGetServiceVersionEventArgs(MethodBase.GetCurrentMethod(), token);
                ev(this, e);
                version = e.version;
                return e.ReturnValue;
            }
            else
            {
                version = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Result IClientSocket.GetLicenseInfos(byte[] token, out List<LicenseInfo> licenseInfos)
        public event EventHandler<OnGetLicenseInfosEventArgs> OnGetLicenseInfos
        {
            add
            {
                this.prvOnGetLicenseInfos = (EventHandler<OnGetLicenseInfosEventArgs>)EventHandler.Combine(this.prvOnGetLicenseInfos, value);
            }
            remove
            {
                this.prvOnGetLicenseInfos = (EventHandler<OnGetLicenseInfosEventArgs>)EventHandler.Remove(this.prvOnGetLicenseInfos, value);
            }
        }
        /// <summary>
        /// The list the handler puts in LicenseInfos is passed back to the caller as the same
        /// object, and null stays null.
        /// </summary>
        Result IClientSocket.GetLicenseInfos(byte[] token, out List<LicenseInfo> licenseInfos)
        {
            var x = prvOnGetLicenseInfos;
            if (x != null)
            {
                OnGetLicenseInfosEventArgs e = new OnGetLicenseInfosEventArgs(MethodBase.GetCurrentMethod(), token);
                x(this, e);
                licenseInfos = e.LicenseInfos;
                return e.ReturnValue;
            }
            else
            {
                licenseInfos = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Result IClientSocket.CheckDateTimeConflict(byte[] token, out DateTimeConflict dateTimeConflict)
        public event EventHandler<OnCheckDateTimeConflictEventArgs> OnCheckDateTimeConflict
        {
            add
            {
                this.prvOnCheckDateTimeConflict = (EventHandler<OnCheckDateTimeConflictEventArgs>)EventHandler.Combine(this.prvOnCheckDateTimeConflict, value);
            }
            remove
            {
                this.prvOnCheckDateTimeConflict = (EventHandler<OnCheckDateTimeConflictEventArgs>)EventHandler.Remove(this.prvOnCheckDateTimeConflict, value);
            }
        }
        /// <summary>
        /// The handler decides whether a conflict exists and returns it through DateTimeConflict.
        /// Null is what the caller sees when there is no subscriber, and also when a handler leaves
        /// the property unset.
        /// </summary>
        Result IClientSocket.CheckDateTimeConflict(byte[] token, out DateTimeConflict dateTimeConflict)
        {
            var ev = prvOnCheckDateTimeConflict;
            if (ev != null)
            {
                OnCheckDateTimeConflictEventArgs e = new OnCheckDateTimeConflictEventArgs(MethodBase.GetCurrentMethod(), token);
                ev(this, e);
                dateTimeConflict = e.DateTimeConflict;
                return e.ReturnValue;
            }
            else
            {
                dateTimeConflict = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Result IClientSocket.GetActiveUsers(byte[] token, out Operator[] users)
        public event EventHandler<OnGetActiveUsersEventArgs> OnGetActiveUsers
        {
            add
            {
                this.prvOnGetActiveUsers = (EventHandler<OnGetActiveUsersEventArgs>)EventHandler.Combine(this.prvOnGetActiveUsers, value);
            }
            remove
            {
                this.prvOnGetActiveUsers = (EventHandler<OnGetActiveUsersEventArgs>)EventHandler.Remove(this.prvOnGetActiveUsers, value);
            }
        }
        /// <summary>
        /// The handler's Users array is passed back as is, and the method adds no filtering of its
        /// own.
        /// </summary>
        Result IClientSocket.GetActiveUsers(byte[] token, out Operator[] users)
        {
            var ev = prvOnGetActiveUsers;
            if (ev != null)
            {
                OnGetActiveUsersEventArgs e = new OnGetActiveUsersEventArgs(MethodBase.GetCurrentMethod(), token);
                ev(this, e);
                users = e.Users;
                return e.ReturnValue;
            }
            else
            {
                users = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Stream IClientSocket.Default()
        /// <summary>
        /// Returns the Default.html page from the Html folder. It returns null when web access is
        /// off or when the file cannot be opened.
        /// </summary>
        Stream IClientSocket.Default()
        {
            if (IsWebAccess)
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "Html";
                FileStream fs;
                // The content type is set before the open is tried, so it stays "text/html" even
                // when the open fails and null is returned.
                WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
                path = path + @"\Default.html";
                try
                {
                    // FileMode.Open throws when the file is missing. The empty catch below turns
                    // that, and any other I/O failure, into a null return. The open stream goes
                    // back to the caller, which must read and close it.
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                    return fs;
                }
                catch {}
            }
            return null;
        }
        #endregion

        #region Stream IClientSocket.HtmlPage(string filename, string type)
        /// <summary>
        /// Maps a file name and a type word to a file in the Html folder and sets the matching
        /// response content type. It returns null when web access is off, the file cannot be
        /// opened, or the resolved path falls outside the folder.
        /// </summary>
        Stream IClientSocket.HtmlPage(string filename, string type)
        {
            if (IsWebAccess)
            {
                string path = AppDomain.CurrentDomain.BaseDirectory + "Html";
                FileStream fs;
                // An empty or null filename serves Default.html, and in that case type is never
                // read.
                if (string.IsNullOrEmpty(filename))
                {
                    WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
                    path = path + @"\Default.html";
                }
                else
                {
                    // The type is trimmed and lower-cased before each comparison, so " PNG " picks
                    // the png branch. A type matching none of the branches leaves path as the bare
                    // Html directory and sets no content type.
                    if (type.Trim().ToLower() == "html")
                    {
                        WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
                        path = path + @"\" + filename + ".html";
                    }
                    else if (type.Trim().ToLower() == "java")
                    {
                        // The word "java" selects a .js file served as application/javascript.
                        WebOperationContext.Current.OutgoingResponse.ContentType = "application/javascript";
                        path = path + @"\" + filename + ".js";
                    }
                    else if (type.Trim().ToLower() == "stylesheet")
                    {
                        WebOperationContext.Current.OutgoingResponse.ContentType = "text/css";
                        path = path + @"\" + filename + ".css";
                    }
                    else if (type.Trim().ToLower() == "png")
                    {
                        WebOperationContext.Current.OutgoingResponse.ContentType = "image/png";
                        path = path + @"\" + filename + ".png";
                    }
                    else if (type.Trim().ToLower() == "gif")
                    {
                        WebOperationContext.Current.OutgoingResponse.ContentType = "image/gif";
                        path = path + @"\" + filename + ".gif";
                    }
                    else if (type.Trim().ToLower() == "svg")
                    {
                        WebOperationContext.Current.OutgoingResponse.ContentType = "image/svg+xml";
                        path = path + @"\" + filename + ".svg";
                    }
                }
                // Any failure in resolving or opening the path falls into the empty catch and ends
                // in a null return.
                try
                {
                    // With a base directory of C:\App\, basePath becomes C:\App\Html\. The trim
                    // and then one added separator make sure it ends in exactly one separator,
                    // however BaseDirectory was written.
                    string basePath = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "Html").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    string fullPath = Path.GetFullPath(path);
                    // GetFullPath folds ".." segments, so filename "..\x" with type "html"
                    // resolves to C:\App\x.html, which fails this test. The trailing separator in
                    // basePath also rejects a sibling like C:\App\HtmlOld\, and the bare directory
                    // C:\App\Html left by an unknown type. The comparison ignores case.
                    if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        return null;
                    // The normalized fullPath is opened rather than path, so the file opened is
                    // the one that passed the prefix test.
                    fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read);
                    return fs;
                }
                catch {}
            }
            // Reached when web access is off or when the try above failed.
            return null;
        }
        #endregion

        #region Result IClientSocket.CheckUpdateUI(out List<UpdateFileUI> files)
        public event EventHandler<OnCheckUpdateUIEventArgs> OnCheckUpdateUI
        {
            add
            {
                this.prvOnCheckUpdateUI = (EventHandler<OnCheckUpdateUIEventArgs>)EventHandler.Combine(this.prvOnCheckUpdateUI, value);
            }
            remove
            {
                this.prvOnCheckUpdateUI = (EventHandler<OnCheckUpdateUIEventArgs>)EventHandler.Remove(this.prvOnCheckUpdateUI, value);
            }
        }
        /// <summary>
        /// Takes no token. Unlike the version and license calls, the result comes from e.Result and
        /// not from e.ReturnValue.
        /// </summary>
        Result IClientSocket.CheckUpdateUI(out List<UpdateFileUI> files)
        {
            var x = prvOnCheckUpdateUI;
            if (x != null)
            {
                OnCheckUpdateUIEventArgs e = new OnCheckUpdateUIEventArgs(MethodBase.GetCurrentMethod());
                x(this, e);
                files = e.Files;
                return e.Result;
            }
            else
            {
                files = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Result IClientSocket.GetUpdateUI(UpdateFileUI fileUI, int part, out byte[] file, out bool IsLastPart)
        public event EventHandler<OnGetUpdateUIEventArgs> OnGetUpdateUI
        {
            add
            {
                this.prvOnGetUpdateUI = (EventHandler<OnGetUpdateUIEventArgs>)EventHandler.Combine(this.prvOnGetUpdateUI, value);
            }
            remove
            {
                this.prvOnGetUpdateUI = (EventHandler<OnGetUpdateUIEventArgs>)EventHandler.Remove(this.prvOnGetUpdateUI, value);
            }
        }
        /// <summary>
        /// part is handed to the handler as given, and the method does no range check. The handler
        /// returns the bytes for that part in File and says in IsLastPart whether more parts
        /// follow.
        /// </summary>
        Result IClientSocket.GetUpdateUI(UpdateFileUI fileUI, int part, out byte[] file, out bool IsLastPart)
        {
            var x = prvOnGetUpdateUI;
            if (x != null)
            {
                OnGetUpdateUIEventArgs e = new OnGetUpdateUIEventArgs(MethodBase.GetCurrentMethod(), fileUI, part);
                x(this, e);
                file = e.File;
                IsLastPart = e.IsLastPart;
                return e.Result;
            }
            else
            {
                file = null;
                // IsLastPart is true when there is no handler, so a caller that requests parts
                // until IsLastPart is set stops after this one empty reply.
                IsLastPart = true;
                return Result.NoHandler;
            }
        }
        #endregion


        #region public Result LoginEmployee(long employeecode, string password, string culture, out Minolin.DeviceConsole.ClientSocket.Employee employee)
        public event EventHandler<OnLoginEmployeeEventArgs> OnLoginEmployee
        {
            add
            {
                this.prvOnLoginEmployee = (EventHandler<OnLoginEmployeeEventArgs>)EventHandler.Combine(this.prvOnLoginEmployee, value);
            }
            remove
            {
                this.prvOnLoginEmployee = (EventHandler<OnLoginEmployeeEventArgs>)EventHandler.Remove(this.prvOnLoginEmployee, value);
            }
        }
        /// <summary>
        /// Takes an employee code and password rather than a token. Both are passed to the handler,
        /// along with the culture, and the method itself checks neither. Employee is null when
        /// there is no subscriber.
        /// </summary>
        public Result LoginEmployee(long employeecode, string password, string culture, out Minolin.DeviceConsole.ClientSocket.Employee employee)
        {
            var x = prvOnLoginEmployee;
            if (x != null)
            {
                OnLoginEmployeeEventArgs e = new OnLoginEmployeeEventArgs(MethodBase.GetCurrentMethod(), employeecode, password, culture);
                x(this, e);
                employee = e.Employee;
                return e.Result;
            }
            else
            {
                employee = null;
                return Result.NoHandler;
            }

        }
        #endregion


        #region public Result GetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage)
        public event EventHandler<OnGetEmployeeTrafficLogsEventArgs> OnGetEmployeeTrafficLogs
        {
            add
            {
                this.prvOnGetEmployeeTrafficLogs = (EventHandler<OnGetEmployeeTrafficLogsEventArgs>)EventHandler.Combine(this.prvOnGetEmployeeTrafficLogs, value);
            }
            remove
            {
                this.prvOnGetEmployeeTrafficLogs = (EventHandler<OnGetEmployeeTrafficLogsEventArgs>)EventHandler.Remove(this.prvOnGetEmployeeTrafficLogs, value);
            }
        }
        /// <summary>
        /// All filter values, nullable or not, go into the args unchanged. The handler fills the
        /// page of logs, the total count and IsLastPage.
        /// </summary>
        public Result GetEmployeeTrafficLogs(long employeeCode, string password, int? deviceID, DateTime? startDate, DateTime? endDate, bool onlyNonTransferredTraffic, bool? isValid, int pageNumber, out List<Traffic> trafficLogs, out int totalLogs, out bool IsLastPage)
        {
            var x = prvOnGetEmployeeTrafficLogs;
            if (x != null)
            {
                OnGetEmployeeTrafficLogsEventArgs e = new OnGetEmployeeTrafficLogsEventArgs(MethodBase.GetCurrentMethod(), employeeCode, password, deviceID, startDate, endDate, onlyNonTransferredTraffic, isValid, pageNumber);
                x(this, e);
                trafficLogs = e.TrafficLogs;
                totalLogs = e.TotalLogs;
                IsLastPage = e.IsLastPage;
                return e.Result;
            }
            else
            {
                trafficLogs = null;
                // Without a handler the reply reads as an empty result: a total of 0 and
                // IsLastPage true, with a null list alongside Result.NoHandler.
                totalLogs = 0;
                IsLastPage = true;
                return Result.NoHandler;
            }
        }
        #endregion

    }
}
