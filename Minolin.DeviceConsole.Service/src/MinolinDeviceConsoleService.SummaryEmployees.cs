/*
 * Serves one page of a filtered employee summary to the client socket service. It opens the
 * employee adapter's connection and reads the page size from the settings table. It then counts
 * the matching employees to work out the page count and loads the requested page of rows into
 * e.Employees. A second pass fills each employee's group IDs, admin device IDs and identification
 * infos. That pass runs three queries ordered by employee ID over the page's IDs and routes their
 * rows through a dictionary keyed by ID. For userID 1 the count and page queries take no userID;
 * other users go through queries that take userID, and may also get rows from a null-group query
 * appended.
 */
using Solmevel;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.Service;
using Minolin.DeviceConsole.ClientSocket;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Runtime;
using System.ServiceModel.Web;
using System.ServiceProcess;

using System.IO.Compression;
using Minolin.Form.Activation.Socket;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : ServiceBase
    {
        /// <summary>
        /// Results are written into e rather than returned. The return value is InternalError if
        /// the connection cannot be opened, Error if anything later throws (after logging it), and
        /// Success otherwise, including when the requested page lies past the end.
        /// </summary>
        private Result ClientSocketService_OnGetSummaryEmployees(int userID, bool hasNullAccess, ClientSocketService.OnGetSummaryEmployeesEventArgs e)
        {
            // Every later query, including the hand-built SqlCommands, runs on this one
            // connection, which is opened here and closed in the finally block.
            ServiceDataSetTableAdapters.EmployeeTableAdapter empTA = new ServiceDataSetTableAdapters.EmployeeTableAdapter();
            SqlConnection conn = empTA.Connection;
            // Opening has its own try so that a failure returns InternalError without entering the
            // block whose finally closes the connection.
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Normal);
                return Result.InternalError;
            }
            try
            {
                // Page size comes from the PersonnelSearchResultOutPut setting. A missing row
                // makes First throw, a non-numeric value makes Parse throw, and a value of 0 makes
                // the page-count division throw; each of these ends in the catch that returns
                // Error.
                int ePageOutPut = int.Parse(new ServiceDataSetTableAdapters.SettingsTableAdapter()
                                        .GetSetting("PersonnelSearchResultOutPut").First().Value);
                // For userID 1 the count and page queries take no userID; every other user goes
                // through the queries in the else branch, which take userID.
                if (userID == 1)
                {
                    int rowCount = 0;

                    // A negative GroupID selects the subgroup queries, which receive the group
                    // negated (-5 becomes 5). A null or non-negative GroupID is passed unchanged
                    // to the plain queries.
                    if (e.GroupID != null && e.GroupID < 0)
                        rowCount = Convert.ToInt32(empTA.GetFilteredEmployeeCountBySubgroup(e.GroupID * -1, e.ID, e.EmployeeCode, e.FullName,
                            (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.JustAdmin));
                    else
                        rowCount = Convert.ToInt32(empTA.GetFilteredEmployeesCount(e.ID, e.EmployeeCode, e.FullName,
                            (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.GroupID, e.JustAdmin));

                    // Page count is a ceiling division: 45 rows at 20 per page gives dividend 2
                    // and remainder 5, so 3 pages.
                    int dividend = rowCount / ePageOutPut;
                    int remainder = rowCount % ePageOutPut;
                    int pageCount = dividend + (remainder > 0 ? 1 : 0);

                    e.TotalEmployees = rowCount;

                    // Asking past the last page returns an empty list flagged as the last page.
                    // With zero matching rows pageCount is 0, so any page of 1 or more takes this
                    // exit.
                    if (e.Page > pageCount)
                    {
                        e.IsLastPage = true;
                        e.Employees = new List<Employee>();
                        return Result.Success;
                    }

                    // Pages are 1-based: page 2 at 20 per page gives startIndex 20 and finishIndex
                    // 40, and the paging query receives both bounds.
                    int startIndex = (e.Page - 1) * ePageOutPut;
                    int finishIndex = e.Page * ePageOutPut;

                    ServiceDataSet.EmployeeDataTable emps =
                        (e.GroupID != null && e.GroupID < 0) ?
                        empTA.GetFilteredEmployeeBySubgroupPaging(e.ID, e.EmployeeCode, e.FullName, (int)(e.GroupID * -1), (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.JustAdmin,
                        startIndex, finishIndex) :
                        empTA.GetFilteredEmployeePaging(e.ID, e.EmployeeCode, e.FullName,
                        (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.GroupID, e.JustAdmin,
                        startIndex, finishIndex);

                    // inList gathers the page's IDs as ", 3 , 7 " and so on, to be spliced into
                    // the IN clauses of the three detail queries.
                    string inList = string.Empty;

                    e.Employees = new List<Employee>();
                    // Each entry holds the very list instances stored on that Employee (groups,
                    // admin devices, identification infos), so filling them through the dictionary
                    // fills the returned objects. Add throws on a repeated ID, which the outer
                    // catch turns into Error.
                    Dictionary<int, Tuple<List<int>, List<int>, List<IdentificationInfo>>> empDic = new Dictionary<int, Tuple<List<int>, List<int>, List<IdentificationInfo>>>();
                    foreach (ServiceDataSet.EmployeeRow empRow in emps)
                    {
                        Employee emp = new Employee();

                        emp.ID = empRow.ID;
                        emp.IsActive = empRow.IsActive;
                        emp.Code = empRow.Code;
                        // Nullable columns are tested with the Is...Null methods before reading,
                        // because reading a null column through the typed row property throws.
                        emp.FullName = empRow.IsFullNameNull() ? string.Empty : empRow.FullName;
                        emp.Timestamp = empRow.IsTimestampNull() ? null : empRow.Timestamp;
                        // The stored integer is cast straight to IdentificationType with no range
                        // check.
                        emp.IdentificationType = (IdentificationType)empRow.IdentificationType;
                        emp.Inclusive = empRow.Inclusive;
                        emp.PersonalMessage = empRow.IsPersonalMessageNull() ? null : empRow.PersonalMessage;

                        inList += string.Format(", {0} ", empRow.ID);

                        emp.IdentificationInfos = new List<IdentificationInfo>();
                        emp.GroupIDs = new List<int>();
                        emp.AdminDeviceIDs = new List<int>();

                        e.Employees.Add(emp);
                        empDic.Add(emp.ID, new Tuple<List<int>, List<int>, List<IdentificationInfo>>(emp.GroupIDs, emp.AdminDeviceIDs, emp.IdentificationInfos));
                    }

                    ServiceDataSetTableAdapters.EmployeeGroupTableAdapter empGTA
                        = new ServiceDataSetTableAdapters.EmployeeGroupTableAdapter();

                    ServiceDataSetTableAdapters.DeviceAdminTableAdapter devATA
                        = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();

                    ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter idInfoTA
                        = new ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter();

                    ServiceDataSetTableAdapters.CategoryTableAdapter catTA
                        = new ServiceDataSetTableAdapters.CategoryTableAdapter();

                    empGTA.Connection = conn;
                    devATA.Connection = conn;
                    idInfoTA.Connection = conn;

                    SqlCommand empGCmd = new SqlCommand();
                    SqlCommand devACmd = new SqlCommand();
                    SqlCommand inforCmd = new SqlCommand();

                    empGCmd.Connection = inforCmd.Connection = devACmd.Connection = conn;
                    // Removes the leading comma, leaving " 3 , 7 ".
                    inList = inList.Remove(0, 1);

                    // All three queries are ordered by EmployeeID so the readers below see each
                    // employee's rows together.
                    empGCmd.CommandText = "SELECT EmployeeID,GroupID FROM EmployeeGroup Where EmployeeID in (" + inList + ") order by EmployeeID";
                    devACmd.CommandText = "SELECT EmployeeID,DeviceID FROM DeviceAdmin Where EmployeeID in (" + inList + ") order by EmployeeID";
                    inforCmd.CommandText = "SELECT EmployeeID,CategoryID, IdentificationInfoTypeID FROM IdentificationInfo WHERE EmployeeID in ("
                        + inList + ") order by EmployeeID";

                    SqlDataReader empGDR = empGCmd.ExecuteReader();

                    int currEmpID = 0;
                    int prevEmpID = 0;
                    List<int> empGroups = null;
                    List<IdentificationInfo> empInfors = null;
                    // Because rows come grouped by employee, the dictionary is looked up only when
                    // the ID changes, and that list is reused for the following rows. prevEmpID
                    // starts at 0, so the first row triggers a lookup for any nonzero ID.
                    while (empGDR.Read())
                    {
                        currEmpID = empGDR.GetInt32(0);
                        if (currEmpID != prevEmpID)
                        {
                            empGroups = empDic[currEmpID].Item1;
                            prevEmpID = currEmpID;
                        }
                        empGroups.Add(empGDR.GetInt32(1));
                    }
                    // Each reader is closed before the next command executes, because all three
                    // commands share the one connection.
                    empGDR.Close();

                    // empGroups is reused here to hold each employee's admin device list (Item2).
                    // prevEmpID is reset so the first device row does a fresh lookup.
                    empGroups = null;
                    prevEmpID = 0;
                    SqlDataReader devADR = devACmd.ExecuteReader();
                    while (devADR.Read())
                    {
                        currEmpID = devADR.GetInt32(0);
                        if (currEmpID != prevEmpID)
                        {
                            empGroups = empDic[currEmpID].Item2;
                            prevEmpID = currEmpID;
                        }
                        empGroups.Add(devADR.GetInt32(1));
                    }
                    devADR.Close();

                    empGroups = null;
                    prevEmpID = 0;
                    SqlDataReader infoR = inforCmd.ExecuteReader();
                    while (infoR.Read())
                    {
                        currEmpID = infoR.GetInt32(0);
                        if (currEmpID != prevEmpID)
                        {
                            // This reader follows the same grouping pattern, targeting the
                            // identification list (Item3).
                            empInfors = empDic[currEmpID].Item3;
                            prevEmpID = currEmpID;
                        }

                        // Each row becomes a CategoryID plus the third column cast to
                        // DeviceIdentificationType.
                        empInfors.Add(new IdentificationInfo { CategoryID = infoR.GetInt32(1), IdentificationTypeID = (DeviceIdentificationType)infoR.GetInt32(2) });
                    }
                    infoR.Close();

                    // This is the last page when the rows up to this page cover the total: page 3
                    // at 20 per page is 60, which is at least 45.
                    e.IsLastPage = (ePageOutPut * e.Page) >= e.TotalEmployees;
                }
                else
                {
                    // Both counts are summed into the total below. The null-access count stays 0
                    // unless hasNullAccess is set and GroupID is null or non-negative.
                    int filterEmployeeByAccessCount = 0, filterEmployeeByNullAccessCount = 0;
                    if (hasNullAccess)
                    {
                        if (e.GroupID != null && e.GroupID < 0)
                            filterEmployeeByAccessCount = Convert.ToInt32(empTA.GetFilteredEmployeesByAccessAndSugroupCount(userID, e.ID, (e.GroupID * -1),
                                e.EmployeeCode, e.FullName, (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.JustAdmin));
                        else
                        {
                            filterEmployeeByNullAccessCount = Convert.ToInt32(empTA.GetFilteredEmployeesByAccessAndNullCount(userID, e.ID, e.EmployeeCode, e.FullName,
                                (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.GroupID, e.JustAdmin));

                            filterEmployeeByAccessCount = Convert.ToInt32(empTA.GetFilteredEmoloyeeByAccessCount(userID, e.ID, e.EmployeeCode, e.FullName,
                                (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.GroupID, e.JustAdmin));

                            // The access count is subtracted here and added back in the total. For
                            // example, 50 and 30 leave 20 here, and the total comes out as 50.
                            filterEmployeeByNullAccessCount -= filterEmployeeByAccessCount;
                        }
                    }
                    else
                    {
                        if (e.GroupID != null && e.GroupID < 0)
                            filterEmployeeByAccessCount = Convert.ToInt32(empTA.GetFilteredEmployeesByAccessAndSugroupCount(userID, e.ID, (e.GroupID * -1),
                                e.EmployeeCode, e.FullName, (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.JustAdmin));
                        else
                            filterEmployeeByAccessCount = Convert.ToInt32(empTA.GetFilteredEmoloyeeByAccessCount(userID, e.ID, e.EmployeeCode, e.FullName,
                                (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.GroupID, e.JustAdmin));
                    }

                    // This total drives the page count and is returned as TotalEmployees.
                    int filterEmployeeCount = filterEmployeeByNullAccessCount + filterEmployeeByAccessCount;

                    int dividend = filterEmployeeCount / ePageOutPut;
                    int remainder = filterEmployeeCount % ePageOutPut;
                    int pageCount = dividend + (remainder > 0 ? 1 : 0);

                    e.TotalEmployees = filterEmployeeCount;

                    // This is the same past-the-end exit as in the userID 1 branch.
                    if (e.Page > pageCount)
                    {
                        e.IsLastPage = true;
                        e.Employees = new List<Employee>();
                        return Result.Success;
                    }

                    int startIndex = (e.Page - 1) * ePageOutPut;
                    int finishIndex = e.Page * ePageOutPut;


                    // These two values are the range passed to the null-group paging query,
                    // counted from the end of the access-filtered rows. Both stay 0 when the page
                    // ends within those rows.
                    int accessStartIndex = 0;
                    int accessFinishIndex = 0;

                    // Example with 30 access rows at 20 per page. Page 2 (20 to 40) ends past 30
                    // but starts before it, so the range is 0 to 10. Page 3 (40 to 60) starts past
                    // 30, so the range is 10 to 30.
                    if (finishIndex > filterEmployeeByAccessCount)
                    {
                        if (startIndex > filterEmployeeByAccessCount)
                        {
                            accessStartIndex = startIndex - filterEmployeeByAccessCount;
                            accessFinishIndex = accessStartIndex + ePageOutPut;
                        }
                        else
                        {
                            accessFinishIndex = finishIndex - filterEmployeeByAccessCount;
                        }
                    }

                    // The access-filtered page query receives the full startIndex and finishIndex,
                    // not the adjusted range.
                    ServiceDataSet.EmployeeDataTable emps =
                        (e.GroupID != null && e.GroupID < 0) ?
                        empTA.GetFilteredEmployeeByAccessAndSubgroupPaging(userID, e.ID, e.EmployeeCode, e.FullName, (int)(e.GroupID * -1),
                            (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.JustAdmin, startIndex, finishIndex) :
                        empTA.GetFilteredEmployeebyAccessPaging(userID, e.ID, e.EmployeeCode, e.FullName,
                            (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.GroupID, e.JustAdmin, startIndex, finishIndex);

                    string inList = string.Empty;

                    e.Employees = new List<Employee>();
                    Dictionary<int, Tuple<List<int>, List<int>, List<IdentificationInfo>>> empDic = new Dictionary<int, Tuple<List<int>, List<int>, List<IdentificationInfo>>>();
                    foreach (ServiceDataSet.EmployeeRow empRow in emps)
                    {
                        Employee emp = new Employee();

                        emp.ID = empRow.ID;
                        emp.IsActive = empRow.IsActive;
                        emp.Code = empRow.Code;
                        emp.FullName = empRow.IsFullNameNull() ? string.Empty : empRow.FullName;
                        emp.Timestamp = empRow.IsTimestampNull() ? null : empRow.Timestamp;
                        emp.IdentificationType = (IdentificationType)empRow.IdentificationType;
                        emp.Inclusive = empRow.Inclusive;
                        emp.PersonalMessage = empRow.IsPersonalMessageNull() ? null : empRow.PersonalMessage;

                        inList += string.Format(", {0} ", empRow.ID);

                        emp.IdentificationInfos = new List<IdentificationInfo>();
                        emp.GroupIDs = new List<int>();
                        emp.AdminDeviceIDs = new List<int>();

                        e.Employees.Add(emp);
                        empDic.Add(emp.ID, new Tuple<List<int>, List<int>, List<IdentificationInfo>>(emp.GroupIDs, emp.AdminDeviceIDs, emp.IdentificationInfos));
                    }

                    // Null-group rows are added only when hasNullAccess is set and GroupID is null
                    // or 0. They come after the access-filtered rows and go through the same
                    // mapping, inList and dictionary, so their details are filled too.
                    if (hasNullAccess && (e.GroupID == null || e.GroupID == 0))
                    {
                        ServiceDataSet.EmployeeDataTable empByNullGroup
                            = empTA.GetFilteredEmployeeByNullGroupPaging(e.ID, e.EmployeeCode, e.FullName,
                                (int?)e.IdentificationType, e.CategoryID, (int?)e.DeviceIdentificationType, e.JustAdmin,
                                accessStartIndex, accessFinishIndex);
                        foreach (ServiceDataSet.EmployeeRow empRow in empByNullGroup)
                        {
                            Employee emp = new Employee();

                            emp.ID = empRow.ID;
                            emp.IsActive = empRow.IsActive;
                            emp.Code = empRow.Code;
                            emp.FullName = empRow.IsFullNameNull() ? string.Empty : empRow.FullName;
                            emp.Timestamp = empRow.IsTimestampNull() ? null : empRow.Timestamp;
                            emp.IdentificationType = (IdentificationType)empRow.IdentificationType;
                            emp.Inclusive = empRow.Inclusive;
                            emp.PersonalMessage = empRow.IsPersonalMessageNull() ? null : empRow.PersonalMessage;

                            inList += string.Format(", {0} ", empRow.ID);

                            emp.IdentificationInfos = new List<IdentificationInfo>();
                            emp.GroupIDs = new List<int>();
                            emp.AdminDeviceIDs = new List<int>();

                            e.Employees.Add(emp);
                            empDic.Add(emp.ID, new Tuple<List<int>, List<int>, List<IdentificationInfo>>(emp.GroupIDs, emp.AdminDeviceIDs, emp.IdentificationInfos));
                        }
                    }

                    ServiceDataSetTableAdapters.EmployeeGroupTableAdapter empGTA
                        = new ServiceDataSetTableAdapters.EmployeeGroupTableAdapter();

                    ServiceDataSetTableAdapters.DeviceAdminTableAdapter devATA
                        = new ServiceDataSetTableAdapters.DeviceAdminTableAdapter();

                    ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter idInfoTA
                        = new ServiceDataSetTableAdapters.IdentificationInfoExtraTableAdapter();

                    ServiceDataSetTableAdapters.CategoryTableAdapter catTA
                        = new ServiceDataSetTableAdapters.CategoryTableAdapter();

                    empGTA.Connection = conn;
                    devATA.Connection = conn;
                    idInfoTA.Connection = conn;

                    SqlCommand empGCmd = new SqlCommand();
                    SqlCommand devACmd = new SqlCommand();
                    SqlCommand inforCmd = new SqlCommand();

                    empGCmd.Connection = inforCmd.Connection = devACmd.Connection = conn;

                    // Unlike the userID 1 branch, the leading comma is removed only when inList is
                    // non-empty.
                    inList = inList.Remove(0, inList.Length > 0 ? 1 : 0);

                    empGCmd.CommandText = "SELECT EmployeeID,GroupID FROM EmployeeGroup Where EmployeeID in (" + inList + ") order by EmployeeID";
                    devACmd.CommandText = "SELECT EmployeeID,DeviceID FROM DeviceAdmin Where EmployeeID in (" + inList + ") order by EmployeeID";
                    // This query is also ordered by IdentificationInfoTypeID, so each employee's
                    // infos come out in type order.
                    inforCmd.CommandText = "SELECT EmployeeID,CategoryID, IdentificationInfoTypeID FROM IdentificationInfo WHERE EmployeeID in ("
                        + inList + ") order by EmployeeID,IdentificationInfoTypeID";

                    SqlDataReader empGDR = empGCmd.ExecuteReader();

                    int currEmpID = 0;
                    int prevEmpID = 0;
                    List<int> empGroups = null;
                    List<IdentificationInfo> empInfors = null;
                    while (empGDR.Read())
                    {
                        currEmpID = empGDR.GetInt32(0);
                        if (currEmpID != prevEmpID)
                        {
                            empGroups = empDic[currEmpID].Item1;
                            prevEmpID = currEmpID;
                        }
                        empGroups.Add(empGDR.GetInt32(1));
                    }
                    empGDR.Close();

                    empGroups = null;
                    prevEmpID = 0;
                    SqlDataReader devADR = devACmd.ExecuteReader();
                    while (devADR.Read())
                    {
                        currEmpID = devADR.GetInt32(0);
                        if (currEmpID != prevEmpID)
                        {
                            empGroups = empDic[currEmpID].Item2;
                            prevEmpID = currEmpID;
                        }
                        empGroups.Add(devADR.GetInt32(1));
                    }
                    devADR.Close();

                    empGroups = null;
                    prevEmpID = 0;
                    SqlDataReader infoR = inforCmd.ExecuteReader();
                    while (infoR.Read())
                    {
                        currEmpID = infoR.GetInt32(0);
                        if (currEmpID != prevEmpID)
                        {
                            empInfors = empDic[currEmpID].Item3;
                            prevEmpID = currEmpID;
                        }

                        empInfors.Add(new IdentificationInfo { CategoryID = infoR.GetInt32(1), IdentificationTypeID = (DeviceIdentificationType)infoR.GetInt32(2) });
                    }
                    infoR.Close();

                    // The last-page rule is the same as in the userID 1 branch, applied to the
                    // combined total.
                    e.IsLastPage = (ePageOutPut * e.Page) >= e.TotalEmployees;
                }
            }
            catch (Exception ex)
            {
                // Any failure after the connection opens is logged and reported as Error. This
                // covers settings, queries, casts and dictionary lookups.
                Program.Logger.AddLog("OnGetSummaryEmployees", ex, Solmevel.LoggingLevel.Normal);
                return Result.Error;
            }
            finally
            {
                // Runs on every path after a successful open, including the early past-the-end
                // returns.
                conn.Close();
            }
            return Result.Success;
        }
    }
}
