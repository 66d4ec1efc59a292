/*
 * Provides the device-management service layer: static methods that read and change devices, their
 * parameters and device-side user data through typed DeviceDataSet table adapters. The read
 * methods map adapter rows to plain result objects. When a read fails, most of them return a
 * sentinel instead of throwing, typically a single item with ID -1, and -2 where "not found" is
 * told apart. The write methods share one pattern: open the adapter's connection, begin a
 * ReadCommitted transaction, run the update and its audit log inside it, then commit or roll back
 * and always close the connection. AddDevice and EditDevice also hold the DeviceAsync lock, so
 * that two callers cannot both pass the duplicate checks before either writes. Several list
 * readers cap their output with UserUtil.GetDeviceCount or UserUtil.GetUserCount applied to the
 * full row count.
 */
using Minolin.Time.Device.Service;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Log;
using Minolin.Time.Setting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading;

namespace Minolin.Time.Device
{
    /// <summary>
    /// Stateless apart from the DeviceAsync lock. Each call creates its own table adapters and
    /// connection, so calls do not share database state except through a transaction a caller
    /// passes in.
    /// </summary>
    public static class DeviceClass
    {
        /// <summary>
        /// Lock object taken with Monitor in AddDevice and EditDevice only. The other writers run
        /// without it.
        /// </summary>
        private static volatile object DeviceAsync = new Object();

        /// <summary>
        /// Lists the devices the actor may see, chosen by the actor's role ID. On any exception,
        /// the result is a single DeviceTree with ID -1 and name "NAN".
        /// </summary>
        public static List<DeviceTree> GetAuthorizedDevices(int actorID)
        {

            List<DeviceTree> res = new List<DeviceTree>();

            try
            {
                // A null role, or a role not matched below, leaves the empty table created next,
                // so the method returns an empty list rather than the sentinel.
                byte? roleID = UserUtil.GetRoleIDByUserID(actorID);

                var devices = new DeviceDataSet.DeviceDataTable();

                switch (roleID)
                {
                    // Roles 1, 2 and 3 share one query, role 4 has its own per-actor query, and
                    // role 5 gets every device with no actor filter.
                    case 1:
                    case 2:
                    case 3:
                        devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetAuthorizedDevicesByNonRoleID4(actorID);
                        break;
                    case 4:
                        devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetAuthorizedDevicesByRoleID4(actorID);
                        break;
                    case 5:
                        devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetDevices();
                        break;

                    default:
                        break;
                }

                // A null LastTrafficUpdate column maps to a null LastUpdate. Reading the typed
                // column directly would throw for a null cell.
                res.AddRange(devices.Select<DeviceDataSet.DeviceRow, DeviceTree>(n => new DeviceTree
                {
                    DeviceID = n.DeviceID,
                    DeviceName = n.DeviceName,
                    ZoneID = n.ZoneID,
                    LastUpdate = n.IsLastTrafficUpdateNull() ? (DateTime?) null : n.LastTrafficUpdate
                }));

            }
            catch
            {
                // Marker returned when the role lookup or a query throws. Callers can tell it from
                // real data by DeviceID -1.
                res.Add(new DeviceTree
                {
                    DeviceID = -1,
                    DeviceName = "NAN"
                });
            }

            return res;
        }

        /// <summary>
        /// Stamps the device's last traffic update with the local current time. Returns false when
        /// no row matched deviceID or when the update throws, and true otherwise.
        /// </summary>
        public static bool UpdateLastTrafficRetrival(int deviceID, SqlTransaction tr = null)
        {
            bool res = true;

            DeviceDataSetTableAdapters.DeviceTableAdapter a = new DeviceDataSetTableAdapters.DeviceTableAdapter();

            // A caller's transaction is only usable if the adapter runs on the same connection, so
            // both Connection and Transaction are taken from tr. Without tr, the adapter uses its
            // own connection.
            if (tr != null)
            {
                a.Connection = tr.Connection;
                a.Transaction = tr;
            }

            try
            {
                var op = a.UpdateLastTrafficUpdate(DateTime.Now, deviceID);

                // Zero affected rows means no device has this ID. For example, deviceID 999 with
                // no such row returns false without any exception.
                if (op == 0)
                {
                    res = false;
                }
            }
            catch 
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Enables or disables a device in one transaction together with its audit log entry. The
        /// returned Result reports success, an unknown error, or the mapped exception.
        /// </summary>
        public static Result UpdateDeviceStatus(int deviceID, bool state, int actorID)
        {
            Result res = new Result();

            DeviceDataSetTableAdapters.DeviceTableAdapter a = new DeviceDataSetTableAdapters.DeviceTableAdapter();

            var conn = a.Connection;
            try
            {
                // If Open throws, the exception is mapped into res and the State check below skips
                // all database work, so res is returned with the open error.
                conn.Open();
            }
            catch (Exception ex)
            {
                Utility.SetResultByException(res, Entity.Device, ex);
            }

            if (conn.State == ConnectionState.Open)
            {
                // ReadCommitted transaction on the adapter's own connection. Only the adapter's
                // Transaction needs to be set, because its Connection is already conn.
                var tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                a.Transaction = tr;
                try
                {
                    var affectedRows = a.UpdateDeviceStatus(state,deviceID);

                    // Exactly one row must change. Zero rows, meaning the device was not found,
                    // are rolled back and reported as UnknownError.
                    if (affectedRows == 1)
                    {
                        // The enable or disable log entry is written with tr, so it commits or
                        // rolls back together with the status change.
                        if(state)
                            LogClass.AddLog(actorID, LogAction.EnableDevice, Entity.Device, deviceID, tr);
                        else
                            LogClass.AddLog(actorID, LogAction.DisableDevice, Entity.Device, deviceID, tr);
                        tr.Commit();
                        res.IsSucceeded = true;
                    }
                    else
                    {
                        tr.Rollback();
                        res.ErrorType = ErrorType.UnknownError;
                    }
                }
                catch (Exception ex)
                {
                    // Rollback comes before mapping the exception. The failure log below is
                    // written without tr, so it is not undone by this rollback.
                    tr.Rollback();
                    bool logIt;
                    Utility.SetResultByException(res, Entity.Device, ex, out logIt);

                    // Utility.SetResultByException decides through logIt whether this exception
                    // deserves a failure log entry.
                    if (logIt)
                    {
                        if (state)
                            LogClass.AddLog(actorID, LogAction.EnableDeviceFail, Entity.Device, deviceID);
                        else
                            LogClass.AddLog(actorID, LogAction.DisableDeviceFail, Entity.Device, deviceID);
                    }
                }
                finally
                {
                    // Runs on success, failure and rollback alike, so the connection opened above
                    // is closed on every path that opened it.
                    conn.Close();
                }
            }
            return res;
        }

        /// <summary>
        /// Creates a device and its parameter values after a licence check and duplicate checks. It
        /// returns every problem found as a separate Result, or one successful Result whose Value
        /// is the new device ID as a string.
        /// </summary>
        public static List<Result> AddDevice(Device device, int actorID)
        {
            List<Result> res = new List<Result>();

            // Tri-state result: null ends the method with LicenseDecodingError, true ends it with
            // MaxLicensedDeviceReached, and only false goes on to the database.
            bool? tmp = UserUtil.DeviceLimitationReached();

            if(tmp == null)
            {
                res.Add(new Result
                {
                    IsSucceeded = false,
                    ErrorType = ErrorType.LicenseDecodingError
                });

                return res;
            }
            

            if (tmp == true)
            {
                res.Add(new Result
                {
                    IsSucceeded = false,
                    ErrorType = ErrorType.MaxLicensedDeviceReached
                });

                return res;
            }
            


            // True while this thread holds DeviceAsync. The outer finally reads it so that
            // Monitor.Exit runs exactly once, whether the lock was released early on success or is
            // still held after an error.
            bool minolin_shalatebeg_anjam_mishe = false;
            DeviceDataSetTableAdapters.DeviceTableAdapter a = new DeviceDataSetTableAdapters.DeviceTableAdapter();
            DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter b = new DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter();

            var conn = a.Connection;
            // Both adapters must share conn, because a transaction can only be attached to
            // commands on its own connection.
            b.Connection = conn;

            // The flag is set right after entering, so any exception from here on still reaches
            // the finally that releases the lock.
            Monitor.Enter(DeviceAsync);
            minolin_shalatebeg_anjam_mishe = true;
            try
            {
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                // An open failure adds one mapped Result, and the State check below then skips all
                // checks and inserts.
                Result temp = new Result();
                Utility.SetResultByException(temp, Entity.Device, ex);
                res.Add(temp);
            }

            if (conn.State == ConnectionState.Open)
            {
                var tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                a.Transaction = tr;
                b.Transaction = tr;

                try
                {
                    // Counts devices that already have this name in the same zone. A null count
                    // makes .Value throw, and that lands in the catch below.
                    Int32? alarm = a.CheckDeviceNameDuplicateForAdd(device.DeviceName, device.ZoneID);

                    if (alarm.Value > 0)
                    {
                        res.Add(new Result { ErrorType = ErrorType.DuplicateDeviceName });
                    }

                    // Each parameter value is checked against other devices. Null is passed for
                    // the device ID because the new device has none yet. Every clash adds its own
                    // Result carrying the parameter's Description.
                    foreach (DeviceParameter item in device.Parameters)
                    {
                        alarm = a.CheckParameterDuplicate(item.ParameterValue, null, item.ParameterID);

                        if (alarm.Value > 0)
                        {
                            res.Add(new Result { ErrorType = ErrorType.TimeAndAttendanceDB_ERROR_DUPLICATE_ENTRY, Value = item.Description });
                        }
                    }

                    // Nothing is inserted unless all checks passed. For example, a duplicate name
                    // plus two clashing parameters return three error Results and no device.
                    if(res.Count == 0)
                    {
                        // InsertDevice returns the new key as a scalar object, converted here to
                        // int and used for the parameter rows and the log.
                        int deviceId = Convert.ToInt32(a.InsertDevice(device.DeviceTypeID, device.DeviceName, device.ZoneID));

                        foreach (DeviceParameter item in device.Parameters)
                        {
                            // Parameter rows are written in the same transaction as the device
                            // row, so a failure here rolls back the device insert too.
                            b.InsertDeviceParameter(deviceId, item.ParameterID, item.ParameterValue);
                        }
                        // The lock is released here, before logging and commit. Clearing the flag
                        // stops the outer finally from calling Monitor.Exit a second time.
                        Monitor.Exit(DeviceAsync);
                        minolin_shalatebeg_anjam_mishe = false;

                        LogClass.AddLog(actorID, LogAction.InsertNewDevice, Entity.Device, deviceId, tr);
                        tr.Commit();

                        res.Add(new Result
                        {
                            IsSucceeded = true,
                            Value = deviceId.ToString()
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Rollback undoes the device and parameter inserts. The failure log has a null
                    // entity ID, because no device ID exists after a rollback.
                    tr.Rollback();
                    Result temp = new Result();
                    bool logIt;
                    Utility.SetResultByException(temp, Entity.Device, ex, out logIt);
                    res.Add(temp);

                    if (logIt)
                    {
                        LogClass.AddLog(actorID, LogAction.InsertNewDeviceFail, Entity.Device, null);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            }
            finally
            {
            // Releases the lock only if the success path did not already release it, for example
            // after an open failure, failed checks or an exception.
            if (minolin_shalatebeg_anjam_mishe == true)
            {
                Monitor.Exit(DeviceAsync);
            }
            }
            return res;
        }

        /// <summary>
        /// Deletes a device and logs the deletion in one transaction. Zero deleted rows roll back
        /// and give UnknownError.
        /// </summary>
        public static Result RemoveDevice(int deviceID, int actorID)
        {
            Result res = new Result();

            DeviceDataSetTableAdapters.DeviceTableAdapter a = new DeviceDataSetTableAdapters.DeviceTableAdapter();

            var conn = a.Connection;
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Utility.SetResultByException(res, Entity.Device, ex);
            }

            if (conn.State == ConnectionState.Open)
            {
                var tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                a.Transaction = tr;
                try
                {
                    // Delete returns the affected row count. Any positive count is treated as
                    // success, unlike UpdateDeviceStatus, which needs exactly one row.
                    if (a.Delete(deviceID) > 0)
                    {
                        LogClass.AddLog(actorID, LogAction.DeleteDevice, Entity.Device, deviceID, tr);
                        tr.Commit();
                        res.IsSucceeded = true;
                    }
                    else
                    {
                        tr.Rollback();
                        res.ErrorType = ErrorType.UnknownError;
                    }
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    bool logIt;
                    Utility.SetResultByException(res, Entity.Device, ex, out logIt);

                    if (logIt)
                    {
                        // The failure log carries a null entity ID rather than deviceID.
                        LogClass.AddLog(actorID, LogAction.DeleteDeviceFail, Entity.Device, null);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            return res;
        }

        /// <summary>
        /// Updates a device and its parameter values under DeviceAsync, with the same lock,
        /// connection and result handling as AddDevice.
        /// </summary>
        public static List<Result> EditDevice(Device device, int actorID)
        {
            bool minolin_shalatebeg_anjam_mishe = false;
            List<Result> res = new List<Result>();
            DeviceDataSetTableAdapters.DeviceTableAdapter a = new DeviceDataSetTableAdapters.DeviceTableAdapter();
            DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter b = new DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter();

            var conn = a.Connection;
            b.Connection = conn;

            Monitor.Enter(DeviceAsync);
            minolin_shalatebeg_anjam_mishe = true;
            try
            {
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Result temp = new Result();
                Utility.SetResultByException(temp, Entity.Device, ex);
                res.Add(temp);
            }

            if (conn.State == ConnectionState.Open)
            {
                var tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                a.Transaction = tr;
                b.Transaction = tr;

                try
                {
                    // The edit variant of the name check takes the device's own ID, which is how
                    // it differs from the add variant that takes a zone.
                    Int32? alarm = a.CheckDeviceNameDuplicateForEdit(device.DeviceID, device.DeviceName);

                    if (alarm.Value > 0)
                    {
                        res.Add(new Result { ErrorType = ErrorType.DuplicateDeviceName });
                    }

                    foreach (DeviceParameter item in device.Parameters)
                    {
                        // The device's own ID is passed here, where AddDevice passes null.
                        alarm = a.CheckParameterDuplicate(item.ParameterValue, device.DeviceID, item.ParameterID);

                        if (alarm.Value > 0)
                        {
                            // For a parameter clash, this Result's Value carries the ParameterID,
                            // while AddDevice puts the parameter's Description there.
                            res.Add(new Result {  ErrorType = ErrorType.TimeAndAttendanceDB_ERROR_DUPLICATE_ENTRY, Value = item.ParameterID.ToString()});
                        }
                    }
                    
                    if (res.Count == 0)
                    {
                        // Parameter values are updated only if the device row itself was updated,
                        // that is, only when its ID exists.
                        if (a.UpdateDevice(device.DeviceTypeID, device.DeviceName, device.ZoneID, device.DeviceID) > 0)
                        {
                            foreach (DeviceParameter item in device.Parameters)
                            {
                                // Each existing parameter row is updated in place by device and
                                // parameter ID. No parameter rows are inserted or deleted here.
                                b.UpdateParameterValue(item.ParameterValue, device.DeviceID, item.ParameterID);
                            }
                            // The lock is released before the log and commit, and the flag is
                            // cleared so the outer finally skips a second exit.
                            Monitor.Exit(DeviceAsync);
                            minolin_shalatebeg_anjam_mishe = false;

                            LogClass.AddLog(actorID, LogAction.EditDevice, Entity.Device, device.DeviceID, tr);
                            tr.Commit();
                            res.Add(new Result {
                                IsSucceeded = true
                            });
                        }
                        else
                        {
                            // When the device row is not found, UnknownError is added and the
                            // outer finally releases the still-held lock.
                            res.Add(new Result { ErrorType = ErrorType.UnknownError });
                        }
                    }
                }
                catch (Exception ex)
                {
                    tr.Rollback();
                    Result temp = new Result();
                    bool logIt;
                    Utility.SetResultByException(temp, Entity.Device, ex, out logIt);
                    res.Add(temp);

                    if (logIt)
                    {
                        LogClass.AddLog(actorID, LogAction.EditDeviceFail, Entity.Device, null);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            }
            finally
            {
            if (minolin_shalatebeg_anjam_mishe == true)
            {
                Monitor.Exit(DeviceAsync);
            }
            }
            return res;
        }

        /// <summary>
        /// Replaces device-side data for a batch of users in one transaction: fingerprints, face
        /// image, password, admin flag and authentication type. The whole batch commits or rolls
        /// back together, with one log entry for the batch.
        /// </summary>
        public static Result UpdateUserDeviceInformation(List<UserDeviceInformation> users, int actorID)
        {
            Result res = new Result();

            DeviceDataSetTableAdapters.UserTableAdapter urAdapter = new DeviceDataSetTableAdapters.UserTableAdapter();
            DeviceDataSetTableAdapters.FingerPrintTableAdapter fpAdapter = new DeviceDataSetTableAdapters.FingerPrintTableAdapter();

            // The user adapter is moved onto the fingerprint adapter's connection so both can join
            // the same transaction.
            var conn = fpAdapter.Connection;
            urAdapter.Connection = conn;

            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Utility.SetResultByException(res, Entity.User, ex);
            }

            if (conn.State == ConnectionState.Open)
            {
                var tr = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                urAdapter.Transaction = tr;
                fpAdapter.Transaction = tr;

                try
                {
                    foreach (var item in users)
                    {
                        // The numeric ID is zero-padded to the configured code length. For
                        // example, UserID 42 with MaxPersonelCodeLength 6 gives "000042".
                        string personelCode = item.UserID.ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
                        // If no user has this code, userID.Value throws and the catch rolls back
                        // every user processed so far.
                        var userID = urAdapter.GetUserIDByPersonelCode(personelCode);

                        // Deleting before inserting replaces the stored set, so a user sent with
                        // an empty FingerPrints list ends with no fingerprints.
                        fpAdapter.DeleteUserFingerPrints(userID.Value);
                        foreach (var fp in item.FingerPrints)
                        {
                            fpAdapter.InsertUserFingerPrint(userID.Value, fp, 0);
                        }
                        urAdapter.UpdateUserDeviceSettings(item.FaceImage, item.Password, item.IsDeviceAdmin, item.AuthenticationTypeID, userID.Value);
                    }

                    // One EditDevice log entry, with entity User and no ID, covers the whole
                    // batch.
                    LogClass.AddLog(actorID, LogAction.EditDevice, Entity.User, null, tr);
                    res.IsSucceeded = true;
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    // Rolls back every user in the batch, not only the one that failed.
                    tr.Rollback();
                    bool logIt;
                    Utility.SetResultByException(res, Entity.User, ex, out logIt);

                    if (logIt)
                    {
                        LogClass.AddLog(actorID, LogAction.EditDeviceFail, Entity.User, null);
                    }
                }
                finally
                {
                    conn.Close();
                }
            }

            return res;
        }

        /// <summary>
        /// Loads one device with its parameter values. DeviceID -2 with name "Not Found" means no
        /// row, and DeviceID -1 with name "Nan" means an exception.
        /// </summary>
        public static Device GetDevice(int deviceID)
        {
            Device device = new Device();

            try
            {
                var devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetDevice(deviceID);
                var parameterAdapter = new DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter();

                // Only the first row is used. The parameter list is filled only when the device
                // exists.
                if (devices.Count > 0)
                {
                    device.DeviceID = devices[0].DeviceID;
                    device.DeviceName = devices[0].DeviceName;
                    device.DeviceTypeID = devices[0].DeviceTypeID;
                    device.ZoneID = devices[0].ZoneID;
                    // Each parameter row is mapped to a DeviceParameter with its value and
                    // description.
                    device.Parameters = parameterAdapter.GetDeviceParameterInfo(deviceID).Select<DeviceDataSet.DeviceParameterInfoRow, DeviceParameter>(n => new DeviceParameter
                    {
                        ParameterID = n.ParameterID,
                        ParameterName = n.ParameterName,
                        ParameterValue = n.ParameterValue,
                        Description = n.Description
                    }).ToList();
                }
                else
                {
                    device.DeviceID = -2;
                    device.DeviceName = "Not Found";
                }
               
            }
            catch
            {
                device.DeviceID = -1;
                device.DeviceName = "Nan";
            }

            return device;

        }

        /// <summary>
        /// Lists all device types. On an exception, the list holds one entry with ID -1 and name
        /// "Nan".
        /// </summary>
        public static List<DeviceType> GetDeviceTypes()
        {
            List<DeviceType> res = new List<DeviceType>();

            try
            {
                var a = new DeviceDataSetTableAdapters.DeviceTypeTableAdapter().GetDevicesType();
                foreach (var item in a)
                {
                    res.Add(new DeviceType
                    {
                        DeviceTypeID = (byte)item.DeviceTypeID,
                        DeviceTypeName = item.DeviceTypeName
                    });
                }

            }
            catch
            {
                res.Add(new DeviceType
                {
                    DeviceTypeID = -1,
                    DeviceTypeName = "Nan"
                });
            }

            return res;
        }

        /// <summary>
        /// Builds a DeviceInfo per device in the zone, taking the IP address and port from that
        /// device's parameter rows. On any exception, including a port that does not parse, the
        /// whole list is replaced by one entry with ID -1.
        /// </summary>
        public static List<DeviceInfo> GetDeviceInfosByZoneID(int zoneID)
        {
            List<DeviceInfo> res = new List<DeviceInfo>();
            try
            {
                var devAdapter = new DeviceDataSetTableAdapters.DeviceInfoTableAdapter();
                var paramAdapter = new DeviceDataSetTableAdapters.DeviceParametersTableAdapter();

                // All parameter rows for the zone are read in one query and matched to devices in
                // memory below, instead of one query per device.
                var parameters = paramAdapter.GetDeviceParameters(zoneID);

                var devices = devAdapter.GetDeviceInfoByZoneID(zoneID);

                // GroupJoin keeps devices that have no parameter rows. Such a device gets an empty
                // IP string and a null port.
                res.AddRange(devices.GroupJoin(parameters, n => n.DeviceID, m => m.DeviceID, (a, b) => new { Row = a, Group = b })
                                    .Select(n => new DeviceInfo
                                    {
                                        DeviceID = n.Row.DeviceID,
                                        DeviceTypeID = n.Row.DeviceTypeID,
                                        DeviceIP = n.Group.Any(m => m.ParameterName == "IPAddress") ? n.Group.First(m => m.ParameterName == "IPAddress").ParameterValue : "",
                                        DeviceName = n.Row.DeviceName,
                                        DevicePort = n.Group.Any(m => m.ParameterName == "Port") ? ushort.Parse(n.Group.First(m => m.ParameterName == "Port").ParameterValue) : (ushort?)null,
                                        DevicStatus = n.Row.DeviceStatus,
                                        DeviceTypeName = n.Row.DeviceTypeName
                                    }).Take(
                        UserUtil.GetDeviceCount(devices.Count)));

            }
            catch
            {
                res.Add(new DeviceInfo
                {
                    DeviceID = -1,
                    DeviceName = "Nan"
                });
            }

            return res;
        }

        /// <summary>
        /// Lists an organization's devices, capped by UserUtil.GetDeviceCount of the row count. On
        /// an exception, it returns one DeviceTree with ID -1 and no name.
        /// </summary>
        public static List<DeviceTree> GetDevicesTreeByOrganization(byte organizationID)
        {
            List<DeviceTree> res;

            try
            {
                var devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetDevicesByOrganizationID(organizationID);

                res = devices.Select(n => new DeviceTree
                {
                    DeviceID = n.DeviceID,
                    DeviceName = n.DeviceName,
                    ZoneID = n.ZoneID
                }).Take(UserUtil.GetDeviceCount(devices.Count)).ToList();
            }
            catch
            {
                res = new List<DeviceTree>();
                res.Add(new DeviceTree
                {
                    DeviceID = -1
                });
            }

            return res;
        }

        /// <summary>
        /// Lists devices, optionally filtered by device type, for actors with role 4 or 5. Any
        /// other role, or a null role, yields an empty list.
        /// </summary>
        public static List<DeviceTree> GetDevicesTree(int? deviceTypeID, int actorID)
        {
            List<DeviceTree> res;

            try
            {
                byte? roleID = UserUtil.GetRoleIDByUserID(actorID);

                var devices = new DeviceDataSet.DeviceDataTable();

                switch (roleID)
                {
                    case 4:
                        devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetDevicesByDeviceTypeIDAndRoleID4(deviceTypeID, actorID);
                        break;
                    case 5:
                        devices = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetDevicesByDeviceTypeIDAndRoleID5(deviceTypeID);
                        break;
                    default:
                        break;
                }

                
                // The cap is computed from the filtered row count, so the list holds at most what
                // UserUtil.GetDeviceCount returns for that count.
                res = devices.Select(n => new DeviceTree
                {
                    DeviceID = n.DeviceID,
                    DeviceName = n.DeviceName,
                    ZoneID = n.ZoneID
                }).Take(UserUtil.GetDeviceCount(devices.Count)).ToList();
            }
            catch
            {
                res = new List<DeviceTree>();
                res.Add(new DeviceTree
                {
                    DeviceID = -1
                });
            }

            return res;
        }

        /// <summary>
        /// Lists the parameter definitions of a device type, without values. The ID is narrowed to
        /// byte. On an exception, it returns one entry with ID -1 and name "Nan".
        /// </summary>
        public static List<DeviceParameter> GetDeviceParameters(int deviceTypeID)
        {
            List<DeviceParameter> res = new List<DeviceParameter>();

            try
            {
                var a = new DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter().GetDeviceParametersByDeviceTypeID(deviceTypeID);

                foreach (var item in a)
                {
                    res.Add(new DeviceParameter
                    {
                        ParameterID = (byte)item.ParameterID,
                        ParameterName = item.ParameterName,
                        Description = item.Description
                    });
                }
            }
            catch
            {
                res.Add(new DeviceParameter
                {
                    ParameterID = -1,
                    ParameterName = "Nan"
                });

            }

            return res;
        }

        /// <summary>
        /// Lists the devices in the user's monitor info, capped by UserUtil.GetDeviceCount of the
        /// row count. On an exception, it returns one entry with ID -1 and name "Nan".
        /// </summary>
        public static List<DeviceTree> GetDeviceByUser(int userID)
        {
            List<DeviceTree> res;

            try
            {
                var devices = new DeviceDataSetTableAdapters.DeviceMonitorInfoTableAdapter().GetDeviceMonitorInfo(userID);

                res = devices.Select(n => new DeviceTree
                {
                    DeviceID = n.DeviceID,
                    DeviceName = n.DeviceName,
                    ZoneID = n.ZoneID
                }).Take(UserUtil.GetDeviceCount(devices.Count)).ToList();

            }
            catch (Exception)
            {
                res = new List<DeviceTree>();
                res.Add(new DeviceTree
                {
                    DeviceID = -1,
                    DeviceName = "Nan"
                });
            }

            return res;
        }

        /// <summary>
        /// Returns per-zone device counts for roles 3, 4 and 5, and an empty list for any other
        /// role. This method has no try/catch, so adapter exceptions reach the caller.
        /// </summary>
        public static List<ZoneDeviceUsedCount> GetZoneDeviceUsedCount(int actorID)
        {
            var adapter = new DeviceDataSetTableAdapters.ZoneDeviceUsedCountTableAdapter();

            var roleID = UserUtil.GetRoleIDByUserID(actorID);

            var dt = new DeviceDataSet.ZoneDeviceUsedCountDataTable();

            switch (roleID)
            {
                case 3:
                    adapter.FillZoneDeviceUsedCountByRole3(dt, actorID);
                    break;
                case 4:
                    adapter.FillZoneDeviceUsedCountByRole4(dt, actorID);
                    break;
                case 5:
                    adapter.FillZoneDeviceUsedCount(dt);
                    break;
                default:
                    break;
            }

            return dt.Select(n => new ZoneDeviceUsedCount
            {
                ZoneID = n.ZoneID,
                Count = n.Count
            }).ToList();
        }




        /// <summary>
        /// Lists an office's users as of today's date, capped by UserUtil.GetUserCount. On an
        /// exception, it returns one entry with UserID -1.
        /// </summary>
        public static List<DeviceUser> GetUsers(int officeID)
        {
            List<DeviceUser> users;

            try
            {
                var a = new DeviceDataSetTableAdapters.DeviceUserTableAdapter().GetUsersByOfficeID(DateTime.Today, officeID);

                users = a.Select(n => new DeviceUser
                {
                    FirstName = n.FirstName,
                    LastName = n.LastName,
                    PersonelCode = n.PersonelCode,
                    UserID = n.UserID,
                    WorkGroupID = n.WorkGroupID
                }).Take(UserUtil.GetUserCount(a.Count, false)).ToList();
            }
            catch
            {
                users = new List<DeviceUser>();
                users.Add(new DeviceUser
                {
                    UserID = -1
                });
            }

            return users;
        }

        /// <summary>
        /// Lists users by optional work group and office, each with an employment status derived
        /// from their employment history. On any failure, it returns one entry with UserID -1.
        /// </summary>
        public static List<UserClientInformation> GetDeviceUsersByFilter(int? workGroupID, int? officeID)
        {
            List<UserClientInformation> users;

            try
            {

                var a = new DeviceDataSetTableAdapters.DeviceUserTableAdapter().GetUsersByFilter(DateTime.Today, workGroupID, officeID);

                users = a.Select(n => new UserClientInformation
                {
                    FirstName = n.FirstName,
                    LastName = n.LastName,
                    OfficeID = n.OfficeID,
                    UserID = long.Parse(n.PersonelCode),
                    ZoneID = n.ZoneID,
                    StatusID = 1
                }).ToList();

                var adp = new DeviceDataSetTableAdapters.EmploymentHistoryTableAdapter();
                var maxPersonelLength = TimeSettings.Instance.MaxPersonelCodeLength;
                foreach (var item in users)
                {
                    // The parsed ID is padded back to the configured length to query by code.
                    // Leading zeros lost by long.Parse are restored this way only when they come
                    // from padding.
                    var dt = adp.GetLastEmploymentHistoryByPersonelCode(item.UserID.ToString("D" + maxPersonelLength), DateTime.Today).FirstOrDefault();

                    if (dt == null)
                    {
                        // With no history record as of today, the first record is used instead. A
                        // user with no history at all makes First throw, which gives the sentinel
                        // list.
                        dt = adp.GetFirstEmploymentHistoryByPersonelCode(item.UserID.ToString("D" + maxPersonelLength)).First();
                    }

                    item.EmploymentStatusID = UserUtil.GetEmploymentStatusID(dt.StartDate, dt.EndDate, dt.IsExpireDateNull() == true ? (DateTime?)null : dt.ExpireDate);
                }




                // The cap is applied after every user's status lookup, so the lookups run for rows
                // that are then dropped.
                users = users.Take(UserUtil.GetUserCount(a.Count, false)).ToList();
            }
            catch
            {
                users = new List<UserClientInformation>();
                users.Add(new UserClientInformation
                {
                    UserID = -1
                });
            }

            return users;
        }

        /// <summary>
        /// Wraps the given bytes in a single IdentificationProfile.
        /// </summary>
        private static List<IdentificationProfile> GetUserClientPassword(byte[] password)
        {
            List<IdentificationProfile> res = new List<IdentificationProfile>();

            res.Add(new IdentificationProfile
            {
                Data = password
            });


            return res;
        }

        /// <summary>
        /// Looks up one user in the given organization by personnel code. UserID -2 means no user
        /// or no match in that organization, and -1 means an exception.
        /// </summary>
        public static UserClientInformation GetDeviceUserByPersonelCode(string personelCode, byte organizationID)
        {
            UserClientInformation client = new UserClientInformation();

            try
            {
                var userID = UserUtil.GetUserIDByPersonelCode(personelCode);

                // A null or non-positive ID from the lookup counts as "not found", like a user
                // outside the organization.
                if (userID == null || userID <= 0)
                {
                    client.UserID = -2;
                }
                else
                {
                    var a = new DeviceDataSetTableAdapters.DeviceUserTableAdapter().GetUserByOrganizationID(DateTime.Today, userID.Value, organizationID).FirstOrDefault();

                    if (a != null)
                    {
                        client.FirstName = a.FirstName;
                        client.LastName = a.LastName;
                        client.OfficeID = a.OfficeID;
                        client.UserID = long.Parse(a.PersonelCode);
                        client.ZoneID = a.ZoneID;
                        // A null admin column reads as false instead of throwing.
                        client.IsDeviceAdmin = a.IsIsDeviceAdminNull() ? false : a.IsDeviceAdmin;
                        client.StatusID = 1;
                        byte dummy = 0;

                        // GetEmploymentStatusID also returns a second value through out, which is
                        // discarded here.
                        client.EmploymentStatusID = UserUtil.GetEmploymentStatusID(userID.Value, out dummy);
                    }
                    else
                    {
                        client.UserID = -2;
                    }
                }


            }
            catch
            {
                client.UserID = -1;
            }

            return client;
        }

        /// <summary>
        /// Lists a zone's devices, capped by UserUtil.GetDeviceCount of the row count. On an
        /// exception, it returns one Device with ID -1.
        /// </summary>
        public static List<Device> GetDevicesByZone(int zoneID)
        {
            List<Device> devices;

            try
            {
                var a = new DeviceDataSetTableAdapters.DeviceTableAdapter().GetDevicesByZoneID(zoneID);

                devices = a.Select(n => new Device
                {
                    DeviceID = n.DeviceID,
                    DeviceName = n.DeviceName,
                    DeviceTypeID= n.DeviceTypeID,
                    ZoneID = n.ZoneID
                }).
                Take(UserUtil.GetDeviceCount(a.Count)).ToList();
            }
            catch
            {
               devices = new List<Device>();
                devices.Add(new Device
                {
                    DeviceID = -1
                });
            }

            return devices;
        }

        /// <summary>
        /// Resolves a device-reported ID to a user. StatusID is 1 when found, 2 when not found and
        /// 3 on an exception. Only a found user gets names, office, admin flag and isActive filled
        /// in.
        /// </summary>
        public static UserClientInformation CheckUserExist(int userID, bool isActive)
        {
            UserClientInformation temp = new UserClientInformation();

            try
            {
                DeviceDataSet.UserRow user = null;

                // MappingType 1 reads the ID as a zero-padded personnel code. Any other value
                // reads it as a card serial that is valid today.
                if (TimeSettings.Instance.MappingType == 1)
                {
                    string personelCode = userID.ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
                    user = new DeviceDataSetTableAdapters.UserTableAdapter().GetUserByPersonelCode(personelCode).FirstOrDefault();
                }
                else
                {
                    user = new DeviceDataSetTableAdapters.UserTableAdapter().GetUserByCardSerial(DateTime.Today, userID.ToString()).FirstOrDefault();
                }
                

                if(user != null)
                {
                    temp.FirstName = user.FirstName;
                    temp.LastName = user.LastName;
                    temp.StatusID = 1;
                    temp.UserID = userID;
                    temp.OfficeID = user.OfficeID;
                    temp.IsDeviceAdmin = user.IsIsDeviceAdminNull() == true ? false : user.IsDeviceAdmin;
                    temp.IsActive = isActive;
                }
                else
                {
                    temp.StatusID = 2;
                }
            }
            catch
            {
                temp.StatusID = 3;
            }

            return temp;
        }

        /// <summary>
        /// Loads a user's device-side data: cards, fingerprints, face image, password and
        /// authentication type. A user that is not found leaves every field at its default, and an
        /// exception sets UserID to -1.
        /// </summary>
        public static UserDeviceInformation GetUserDeviceInformation(int userID)
        {
            UserDeviceInformation temp = new UserDeviceInformation();

            try
            {
                DeviceDataSet.DeviceUserRow user = null;

                // The ID is mapped as a personnel code or as a card serial, in the same way as
                // CheckUserExist.
                if (TimeSettings.Instance.MappingType == 1)
                {
                    string personelCode = userID.ToString("D" + TimeSettings.Instance.MaxPersonelCodeLength);
                    user = new DeviceDataSetTableAdapters.DeviceUserTableAdapter().GetUserByPersonelCode(DateTime.Today, personelCode).FirstOrDefault();
                }
                else
                {
                    user = new DeviceDataSetTableAdapters.DeviceUserTableAdapter().GetUserByCardSerial(DateTime.Today, userID.ToString()).FirstOrDefault();
                }

                if (user != null)
                {
                    temp.AuthenticationTypeID = user.AuthenticationTypeID;
                    // Only cards valid today are taken, and each serial string is converted to its
                    // ASCII bytes.
                    temp.Cards = new DeviceDataSetTableAdapters.CardTableAdapter().GetUserCards(user.UserID, DateTime.Today).Select (m => Encoding.ASCII.GetBytes(m.CardSerial)).ToList();
                    // Null image and password columns become null instead of throwing.
                    temp.FaceImage = user.IsThumbImageNull() == true? null: user.ThumbImage;
                    temp.FingerPrints = new DeviceDataSetTableAdapters.FingerPrintTableAdapter().GetUserFingerPrints(user.UserID).Select(m => m.Data).ToList();
                    temp.IsDeviceAdmin = user.IsIsDeviceAdminNull() == true ? false : user.IsDeviceAdmin;
                    temp.Password = user.IsDevicePasswordNull() == true ? null : user.DevicePassword;
                    temp.UserName = string.Format("{0} {1}",user.FirstName, user.LastName);
                    temp.IsDeviceAdmin = user.IsIsDeviceAdminNull() == true ? false : user.IsDeviceAdmin;
                }
            }
            catch
            {
                temp.UserID = -1;
            }

            return temp;
        }

        /// <summary>
        /// Returns a device's name, organization and zone. A null DeviceName means no row, and on
        /// an exception DeviceName holds the exception message.
        /// </summary>
        public static DeviceTraffic GetDeviceTraffic(int deviceID)
        {
            DeviceTraffic temp = new DeviceTraffic();

            try
            {
                var a = new DeviceDataSetTableAdapters.DeviceTrafficTableAdapter().GetDeviceTraffic(deviceID).FirstOrDefault();

                if (a != null)
                {
                    temp.DeviceName = a.DeviceName;
                    temp.OrganizationID = a.OrganizationID;
                    temp.ZoneID = a.ZoneID;
                }
                else
                {
                    temp.DeviceName = null;
                }
            }
            catch (Exception ex)
            {
                temp.DeviceName = ex.Message;
            }

            return temp;
        }

        /// <summary>
        /// Reports whether the device and the user share an organization. A null count or any
        /// exception gives false, and only a count above zero gives true.
        /// </summary>
        public static bool CheckDeviceUserSameOrganization(int deviceID, int userID)
        {
            int? count = 0;
            try
            {
                count = (int?)new DeviceDataSetTableAdapters.DeviceTableAdapter().CheckDeviceUserSameOrganization(deviceID, userID);
            }
            catch
            {

            }

            return count.HasValue ? count.Value > 0 == true ? true : false : false;
        }

        /// <summary>
        /// Lists active devices with their plug-in keyword and all parameter name/value pairs. On
        /// failure, it returns one entry with ID -1 whose keyword holds the exception message and
        /// stack trace.
        /// </summary>
        public static List<Service.DeviceInfo> GetActiveDevices()
        {
            List<Service.DeviceInfo> res = null;
            var devAdapter = new DeviceDataSetTableAdapters.DeviceSimpleInfoTableAdapter();
            var deviceParameterAdapter = new DeviceDataSetTableAdapters.DeviceParameterInfoTableAdapter();

            try
            {
                // One parameter query runs per device row while the list is built. A failure in
                // any of them replaces the whole result with the error entry.
                res = devAdapter.GetDeviceSimpleInfo().Select(n => new Service.DeviceInfo
                {
                    DeviceID = n.DeviceID,
                    PlugInKeyword = n.PlugInKeyword,
                    Parameters = deviceParameterAdapter.GetDeviceParameterInfo(n.DeviceID).Select(m => new Service.DeviceParameter
                    {
                        Name = m.ParameterName,
                        Value = m.ParameterValue
                    }).ToList()
                }).ToList();
            }
            catch (Exception ex)
            {
                res = new List<Service.DeviceInfo>();
                res.Add(new Service.DeviceInfo
                {
                    DeviceID = -1,
                    PlugInKeyword = ex.Message + ":\r\n" + ex.StackTrace
                });
            }

            // Ensures the caller never receives null, even though both branches above already
            // assign a list.
            if (res == null)
            {
                res = new List<Service.DeviceInfo>();
            }

            return res;
        }

        public static Result AddUserMonitoringDevice(List<UserMonitoringDevice> items, int actorID)
        {
            return new Result { IsSucceeded = true };
        }

        public static Result UpdateUserMonitoringDevice(List<UserMonitoringDevice> items, int actorID)
        {
            return new Result { IsSucceeded = true };
        }

    }
}
