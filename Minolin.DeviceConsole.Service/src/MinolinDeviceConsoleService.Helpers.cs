using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;

namespace Minolin.DeviceConsole.Service
{
    /// <summary>How a batch of traffic parameters came in (TrafficBatch.Type).</summary>
    public enum TrafficBatchType : short
    {
        ByDevice = 0,
        ByUser = 1,
    }

    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>A plug-in's setting type in the contract's form.</summary>
        private static ClientSocket.SettingType SettingConverter(PlugIn.SettingType type)
        {
            switch (type)
            {
                case PlugIn.SettingType.Text: return ClientSocket.SettingType.String;
                case PlugIn.SettingType.Numeric: return ClientSocket.SettingType.Number;
                case PlugIn.SettingType.List: return ClientSocket.SettingType.List;
                default: return ClientSocket.SettingType.None;
            }
        }

        /// <summary>The device check on the connection and transaction another adapter holds.</summary>
        private bool CheckUserAccessToDevice(int userID, int deviceID, TableAdapterBase adapter)
        {
            return CheckUserAccessToDevice(userID, deviceID, new DeviceTableAdapter { Connection = adapter.Connection, Transaction = adapter.Transaction });
        }

        /// <summary>The employee in the plug-ins' form with its identification data (as SendEmployeeToDevice hands it to the device); null when there is none.</summary>
        private static PlugIn.Employee GetPlugInEmployee(int employeeID)
        {
            var row = new EmployeeTableAdapter().GetEmployee(employeeID).FirstOrDefault();
            if (row == null)
                return null;
            return new PlugIn.Employee
            {
                EmployeeCode = row.Code,
                FullName = row.IsFullNameNull() ? null : row.FullName,
                ImageData = row.IsPictureNull() ? null : row.Picture,
                Inclusive = row.Inclusive,
                EmployeeMessage = row.IsPersonalMessageNull() ? null : row.PersonalMessage,
                IdentificationType = (PlugIn.IdentificationMode)(row.IdentificationType == 0 ? 1 : row.IdentificationType),
                IdentificationInfos = new IdentificationInfoTableAdapter().GetEmployeeIdentificationInfos(employeeID, null).Select(n => new PlugIn.IdentificationInfo { IdentificationType = (PlugIn.DeviceIdentificationType)n.IdentificationInfoTypeID, IdentificationData = n.Data }).ToList(),
            };
        }

        /// <summary>
        /// The employee's mode when the device gets every kind of data the mode names; otherwise the
        /// kinds the device gets, any one of them (Unknown when it gets none).
        /// </summary>
        private static IdentificationMode GetIdentificationMode(IdentificationMode mode, PlugIn.DeviceIdentificationType[] types)
        {
            var order = new[] { "Card", "Password", "Fingerprint", "Face", "Iris" };
            var kinds = order.Where(k => types.Any(t => t.ToString() == k)).ToList();
            var named = order.Where(k => mode.ToString().Contains(k)).ToList();
            if (named.Count > 0 && named.All(kinds.Contains))
                return mode;
            IdentificationMode any;
            if (kinds.Count == 0)
                return IdentificationMode.Unknown;
            return Enum.TryParse(string.Join("Or", kinds), out any) ? any : (IdentificationMode)Enum.Parse(typeof(IdentificationMode), kinds[0]);
        }

        /// <summary>
        /// Stores the device's employees (RetrieveEmployeeInfos): a code the database lacks is added
        /// with the device's identification data; a known one gets the device's data only with
        /// OverwriteConflict and not with OnlyAdded; the known ones are answered as conflicts. Each employee is recorded for the device.
        /// </summary>
        private ClientSocket.Result RetrieveEmployeeInfos(ClientSocketService.OnRetrieveEmployeeInfosEventArgs e, DeviceProfile deviceProfile, Progressing.Progress percent, int userID, bool hasNullAccess)
        {
            var result = ClientSocket.Result.Successful;
            try
            {
                if (CheckUserDeviceAccess(userID, hasNullAccess, e.DeviceID))
                    return result = ClientSocket.Result.DeviceAccessDenied;
                if (deviceProfile.Device.BeginOperation() != PlugIn.Result.Successful)
                    return result = ClientSocket.Result.Busy;
                List<PlugIn.Employee> employees;
                var read = deviceProfile.Device.RetrieveEmployeeInfos(out employees);
                deviceProfile.Device.EndOperation();
                if (read != PlugIn.Result.Successful)
                    return result = ClientSocket.Result.Error;
                var categories = prvPlugInAttributes[deviceProfile.PlugInKey];
                var employeeAdapter = new EmployeeTableAdapter();
                var identificationAdapter = new IdentificationInfoTableAdapter();
                var deviceEmployeeAdapter = new DeviceEmployeeTableAdapter();
                percent.MaxCount = employees.Count;
                e.ConflictedEmployeeInfos = new List<ClientSocket.EmployeeInfo>();
                foreach (var employee in employees)
                {
                    int? id = employeeAdapter.GetEmployeeIDByCode(employee.EmployeeCode);
                    bool known = id.HasValue;
                    if (!known)
                        id = employeeAdapter.InsertEmployee(employee.EmployeeCode, employee.FullName, employee.ImageData, true, (int)employee.IdentificationType, employee.EmployeeMessage, employee.Inclusive, null);
                    if (!known || (e.OverwriteConflict && !e.OnlyAdded))
                    {
                        identificationAdapter.DeleteEmployeeIdentificationInfos(id);
                        foreach (var info in employee.IdentificationInfos ?? new List<PlugIn.IdentificationInfo>())
                            identificationAdapter.Insert(categories.FirstOrDefault(c => c.IdentificationTypes.Contains(info.IdentificationType))?.ID ?? 0, id, info.IdentificationData, (int)info.IdentificationType);
                    }
                    deviceEmployeeAdapter.Insert(e.DeviceID, id, false);
                    if (known)
                        e.ConflictedEmployeeInfos.Add(new ClientSocket.EmployeeInfo { Code = employee.EmployeeCode, FullName = employee.FullName, ID = id.Value, HasConflict = true });
                    percent.AtomicAddConter();
                }
                return result;
            }
            finally
            {
                Progressing.Progress.SetResult(userID, e.MethodID.Value, e.DeviceID, result);
            }
        }

        /// <summary>Two texts are the same when they are equal, a missing one counting as empty.</summary>
        private static bool CompareString(string first, string second) => (first ?? string.Empty) == (second ?? string.Empty);

        /// <summary>Two byte arrays are the same when both are missing or they hold the same bytes.</summary>
        private static bool CompareArray(byte[] first, byte[] second) => first == null ? second == null : second != null && first.SequenceEqual(second);

        /// <summary>An operator may add or edit employees when he reaches at least one group (or the employees without a group).</summary>
        private bool CheckUserAccessToEmployee(int userID, OperationContext context, bool hasNullAccess)
        {
            return userID == 1 || hasNullAccess || new GroupAccessTableAdapter().GetUserGroups(userID).Count > 0;
        }
    }

    /// <summary>The chain of parents of an access group, nearest first.</summary>
    internal static class AccessGroupHelper
    {
        public static List<EntityName> GetAccessGroupParent(SqlConnection connection, int accessGroupID, SqlTransaction transaction)
        {
            var parents = new List<EntityName>();
            var adapter = new AccessGroupTableAdapter { Connection = connection, Transaction = transaction };
            var row = adapter.GetAccessGroupRowByIdAccessGroup(accessGroupID).FirstOrDefault();
            while (row != null && row.ParentID.HasValue && !parents.Any(p => p.ID == row.ParentID.Value))
            {
                row = adapter.GetAccessGroupRowByIdAccessGroup(row.ParentID.Value).FirstOrDefault();
                if (row != null)
                    parents.Add(new EntityName { ID = row.AccessGroupID, Name = row.Name });
            }
            return parents;
        }
    }
}
