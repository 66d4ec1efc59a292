using CustomHelper.Work;
using CustomHelper.Work.Framework;
using Solmevel;
using Solmevel.PlugInManagement;
using Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Progressing;
using Minolin.DeviceConsole.Service.Properties;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.ServiceContract;
using Minolin.Framework.Helper;
using Minolin.Installer;
using Minolin.FormActivation.Socket;
using Minolin.FormActivation.Socket.Server;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.ServiceProcess;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using PostSmsService;
namespace Minolin.DeviceConsole.Service
{
  public partial class MinolinDeviceConsoleService : ServiceBase
  {
    private Result ReTransferTraffics(ClientSocketService.OnRetransferTrafficsEventArgs e)
    {
      return CheckAccessLevelIfAuth(e.Signature, e.NationalCode, new Func<int, bool, Result>((userID, hasNullAccess) =>
      {
        ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter1 = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
        ServiceDataSetTableAdapters.DeviceTableAdapter tableAdapter2 = new ServiceDataSetTableAdapters.DeviceTableAdapter();
        SqlConnection connection = tableAdapter1.Connection;
        tableAdapter2.Connection = connection;
        try
        {
          connection.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
          return Result.DataBaseConnectionFail;
        }
        try
        {
          Progress progress = Progress.NewWork(userID, e.MethodID.Value, new int?());
          if (e.Templates != null)
          {
            List<TransfferTemplate> list1 = e.Templates.Where<TransfferTemplate>((Func<TransfferTemplate, bool>)(n => n.DeviceIDs != null)).ToList<TransfferTemplate>();
            ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter3 = tableAdapter1;
            DateTime? startDate = e.StartDate;
            DateTime? endDate1 = e.EndDate;
            // The end date is pushed forward one day so the query takes in the whole last day. A
            // range ending on the 10th reaches up to the start of the 11th. A null end date stays
            // null.
            DateTime? endDate2 = endDate1.HasValue ? new DateTime?(endDate1.GetValueOrDefault().AddDays(1.0)) : new DateTime?();
            bool onlyNonTransferredTraffic = e.OnlyNonTransferredTraffic;
            ServiceDataSet.DeviceEmployeeSuccessFullLogDataTable successFullLogDataTable = tableAdapter3.GetTrafficsForTransfer(startDate, endDate2, onlyNonTransferredTraffic);
            ServiceDataSet.DeviceDataTable devices = tableAdapter2.GetDevices();
            // The progress total assumes every record is visited once per template. For example, 3
            // templates and 200 records give 600 steps, which is why the counter ticks even for
            // records a template skips.
            progress.MaxCount = list1.Count * successFullLogDataTable.Count;
            foreach (TransfferTemplate template in list1)
            {
              if (template.DeviceIDs != null)
              {
                SqlConnection sqlConnection = new SqlConnection();
                try
                {
                  sqlConnection.ConnectionString = template.GetConnectionString();
                  sqlConnection.Open();
                }
                catch (Exception ex)
                {
                  Program.Logger.AddLog("SetToTablesLogs Can Not Open Conection To Sql " + template.GetConnectionString(), ex, LoggingLevel.Normal);
                  return Result.SQLServerConactionFail;
                }
                try
                {
                  using (IEnumerator<ServiceDataSet.DeviceEmployeeSuccessFullLogRow> enumerator = successFullLogDataTable.GetEnumerator())
                  {
                    while (enumerator.MoveNext())
                    {
                      ServiceDataSet.DeviceEmployeeSuccessFullLogRow log = enumerator.Current;
                      // An AllTraffics template takes every record. Otherwise a record must carry
                      // a device ID that is in the template's list. Records with a null device ID
                      // are taken only by AllTraffics templates.
                      if (template.AllTraffics || !log.IsDeviceIDNull() && template.DeviceIDs.Any<int>((Func<int, bool>)(n => n == log.DeviceID)))
                      {
                        DeviceProfile plugIn = (DeviceProfile)null;
                        // The plug-in is optional here. Without one, the external command gets a
                        // null DeviceCustomID.
                        if (this.prvPlugIns.ContainsKey(log.DeviceID))
                          plugIn = this.prvPlugIns[log.DeviceID];
                        ServiceDataSet.DeviceRow deviceRow = log.IsDeviceIDNull() ? (ServiceDataSet.DeviceRow)null : devices.FirstOrDefault<ServiceDataSet.DeviceRow>((Func<ServiceDataSet.DeviceRow, bool>)(n => n.ID == log.DeviceID));
                        if (deviceRow == null)
                          Program.Logger.AddLog("SetToTablesLogs Quary GetCommand Device Is Null", LoggingLevel.Abort);
                        SqlCommand sqlCommand = (SqlCommand)null;
                        try
                        {
                          // Each record is sent on its own command. A failure is logged with its
                          // parameter values and the loop goes on, so one bad record doesn't stop
                          // the rest of the template.
                          sqlCommand = template.GetCommand(deviceRow != null ? deviceRow.Name : "", log.EmployeeCode, log.IsFaceShotNull() ? (byte[])null : log.FaceShot, (ClientSocket.TrafficType)log.TrafficTypeID, (ClientSocket.IdentificationType)log.IdentificationType, log.CheckDateTime, log.TrafficTypeCustomCode, plugIn?.DeviceCustomID, Program.Logger);
                          sqlCommand.Connection = sqlConnection;
                          int num = (int)sqlCommand.ExecuteNonQuery();
                          // A record is marked transferred only after the external insert
                          // succeeds. It is matched by check time and employee code.
                          tableAdapter1.UpdateIsTransfer(new bool?(true), new DateTime?(log.CheckDateTime), log.EmployeeCode);
                        }
                        catch (Exception ex)
                        {
                          string str = string.Empty;
                          if (sqlCommand?.Parameters != null)
                          {
                            foreach (SqlParameter parameter in sqlCommand.Parameters)
                              str += string.Format("ParameterName : {0} Value:{1}", (object)parameter.ParameterName, parameter.Value);
                          }
                          Program.Logger.AddLog("SetToTablesLogs Quary GetCommand device:" + (deviceRow != null ? deviceRow.Name : (string)null) + " CommandText:" + (sqlCommand != null ? sqlCommand.CommandText : (string)null) + " Parameters=" + str, ex, LoggingLevel.Normal);
                        }
                      }
                      progress.AtomicAddConter(1f);
                    }
                  }
                }
                catch (Exception ex)
                {
                  Program.Logger.AddLog("SetToTablesLogs Quary ExtionException " + template.GetConnectionString(), ex, LoggingLevel.Normal);
                  return Result.SQLServerConactionFail;
                }
                finally
                {
                  // This closes the local connection after each template, not the external
                  // sqlConnection. Later UpdateIsTransfer calls then run on a closed adapter
                  // connection, and the adapter opens and closes it itself.
                  connection.Close();
                }
              }
            }
          }
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("ReTransferTraffics Con not ", ex, LoggingLevel.High);
          return Result.SQLServerConactionFail;
        }
        finally
        {
          // Runs on every exit path, so the progress entry always ends as Successfull, even when
          // the method returns a failure code.
          Progress.SetResult(userID, e.MethodID.Value, new int?(), Result.Successfull);
          connection.Close();
        }
        return Result.Successfull;
      }));
    }

    private Result ImportTraffics(ClientSocketService.OnImportTrafficsEventArgs e)
    {
      return MinolinDeviceConsoleService.CheckAccessLevelIfAuth(e.Signature, e.NationalCode, (Func<int, bool, Result>)((userID, hasNullAccess) =>
      {
        ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
        SqlConnection connection = tableAdapter.Connection;
        Result result = Result.Successfull;
        try
        {
          connection.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
          return Result.DataBaseConnectionFail;
        }
        if (e.Traffics != null)
        {
          Progress progress = Progress.NewWork(userID, e.MethodID.Value, new int?());
          try
          {
            e.Results = new List<Result>();
            progress.MaxCount = e.Traffics.Count;
            ServiceDataSet.EmployeeLogTableRow employeeLogTableRow = (ServiceDataSet.EmployeeLogTableRow)null;
            ServiceDataSet.EmployeeLogTableDataTable logTableDataTable = new ServiceDataSet.EmployeeLogTableDataTable();
            logTableDataTable.BeginLoadData();
            foreach (Minolin.DeviceConsole.ClientSocket.Traffic traffic in e.Traffics)
            {
              employeeLogTableRow = logTableDataTable.NewEmployeeLogTableRow();
              employeeLogTableRow.BeginEdit();
              // Drops sub-second precision by cutting the ticks to a whole second (10,000,000
              // ticks per second). For example, 12:00:05.7 is stored as 12:00:05, so re-imported
              // records line up with stored times that have no fraction.
              employeeLogTableRow.CheckDateTime = new DateTime(traffic.TrafficDate.Ticks - traffic.TrafficDate.Ticks % 10000000L);
              int? deviceId = traffic.DeviceID;
              if (deviceId.HasValue)
              {
                ServiceDataSet.EmployeeLogTableRow logTableRow1 = employeeLogTableRow;
                deviceId = traffic.DeviceID;
                logTableRow1.DeviceID = deviceId.Value;
              }
              else
                employeeLogTableRow.SetDeviceIDNull();
              employeeLogTableRow.SetFaceShotNull();
              employeeLogTableRow.EmployeeCode = traffic.EmployeeCode.Value;
              employeeLogTableRow.IdentificationType = (int)traffic.IdentificationType.Value;
              employeeLogTableRow.IsTransferred = false;
              employeeLogTableRow.IsValid = true;
              ServiceDataSet.EmployeeLogTableRow logTableRow2 = employeeLogTableRow;
              deviceId = traffic.DeviceID;
              // This overwrites the DeviceID or null marker set just above with the value or 0. A
              // missing device therefore ends up stored as 0, not as null.
              logTableRow2.DeviceID = deviceId.GetValueOrDefault();
              employeeLogTableRow.ReceiveDate = DateTime.Now;
              ServiceDataSet.EmployeeLogTableRow logTableRow3 = employeeLogTableRow;
              deviceId = traffic.CustomTrafficTypeCode;
              logTableRow3.TrafficTypeCustomCode = deviceId.GetValueOrDefault();
              employeeLogTableRow.TrafficTypeID = (byte)traffic.TrafficType.Value;
              employeeLogTableRow.AcceptChanges();
              logTableDataTable.AddEmployeeLogTableRow(employeeLogTableRow);
              progress.AtomicAddConter(1f);
            }
            bool flag = false;
            // EndInit, AcceptChanges and EndLoadData close the bulk load started by BeginLoadData.
            // The rows already carry accepted state, so the whole table goes to the insert as one
            // batch.
            logTableDataTable.EndInit();
            logTableDataTable.AcceptChanges();
            logTableDataTable.EndLoadData();
            try
            {
              // The first insert passes false for the flag, and the second attempt passes true.
              // Results are filled only if one of the two succeeds; if both fail, e.Results stays
              // empty while the method still returns Successfull.
              tableAdapter.InsertDeviceEmployeeSuccessFullLog(logTableDataTable, new bool?(false));
              flag = true;
            }
            catch (Exception ex)
            {
              Program.Logger.AddLog(string.Format("Thread Insert Traffic Log To Successfull Table Without Check: {0}", (object)ex), LoggingLevel.Normal);
            }
            if (!flag)
            {
              try
              {
                tableAdapter.InsertDeviceEmployeeSuccessFullLog(logTableDataTable, new bool?(true));
                flag = true;
              }
              catch (Exception ex)
              {
                Program.Logger.AddLog(string.Format("Thread Insert Traffic Log To Successfull Table Without Check: {0}", (object)ex), LoggingLevel.Normal);
              }
            }
            if (flag)
            {
              for (int index = 0; index < e.Traffics.Count; ++index)
                e.Results.Add(Result.Successfull);
            }
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog("ImportTraffics Con not ", ex, LoggingLevel.Normal);
            result = Result.SQLServerConactionFail;
            return result;
          }
          finally
          {
            Progress.SetResult(userID, e.MethodID.Value, new int?(), result);
            connection.Close();
          }
        }
        else
          Program.Logger.AddLog("ImportTraffics Traffics Is NULL", LoggingLevel.Abort);
        return result;
      }));
    }

    /// <summary>
    /// Receives a device log file in numbered parts, keyed by user, so one user can have only one
    /// upload in progress. After the last part (MaxPart - 1), the device plug-in turns the whole
    /// file into records.
    /// </summary>
    private Result ConvertFileTraffic(ClientSocketService.OnConvertFileTrafficEventArgs e)
    {
      return CheckAccessLevelIfAuth(e.Signature, e.NationalCode, new Func<int, bool, Result>((userID, hasNullAccess) =>
      {
        bool flag = false;
        try
        {
          // The upload map and its timer are created lazily on the first upload.
          if (prvStreamFirmwareDevices == null)
          {
            prvStreamFirmwareDevices = new Dictionary<int, Firmware>();
            prvStreamFirmwareTimeout = new Timer(new TimerCallback(StreamFirmwareTimeout));
          }

          if (prvStreamFirmwareDevices.ContainsKey(userID))
          {
            var firmwareFile = prvStreamFirmwareDevices[userID];
            // Parts must arrive in strict order. A repeated or skipped part is refused, and the
            // partial file is kept so the client can resend the right part.
            if (firmwareFile.LastPart + 1 == e.Part)
            {
              firmwareFile.LastSend = new long?(DateTime.Now.Ticks);
              firmwareFile.LastPart = e.Part;
              firmwareFile.StreamFirmware.Write(e.File, 0, e.File.Length);
              firmwareFile.StreamFirmware.Flush();
            }
            else
            {
              return Result.CannotAppendFirmware;
            }
          }
          else
          {
            // The first part for a user opens the temporary file and starts the 5-second idle
            // check. This branch does not set LastPart, so it keeps its initial value.
            string address = string.Format(@"{0}\trafficlog{1}", FirmwareDevice,userID);
            FileStream fileStream = new FileStream(address, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            Firmware file = new Firmware(fileStream, address);
            prvStreamFirmwareDevices.Add(userID, file);
            file.StreamFirmware.Write(e.File, 0, e.File.Length);
            file.LastSend = new long?(DateTime.Now.Ticks);
            file.StreamFirmware.Flush();
            prvStreamFirmwareTimeout.Change(5000, -1);
          }

          // The last part may also be the first one, which lets a single-part file convert in the
          // same call.
          if (e.Part == e.MaxPart - 1)
          {
            DeviceProfile profile;

            if (prvPlugIns.ContainsKey(e.DeviceID))
            {
              profile = prvPlugIns[e.DeviceID];
            }
            else
            {
              return Result.DeviceIDNotFound;
            }

            if (profile != null)
            {
              Firmware firmwareFile = prvStreamFirmwareDevices[userID];

              // Rewinds to the start so the whole file is read back. Writes left the position at
              // the end.
              firmwareFile.StreamFirmware.Seek(0, SeekOrigin.Begin);


              byte[] data = new byte[firmwareFile.StreamFirmware.Length];
              firmwareFile.StreamFirmware.Read(data, 0, (int)firmwareFile.StreamFirmware.Length);
              List<Minolin.DeviceConsole.Service.PlugIn.TrafficLog> trafficLogs = new List<Minolin.DeviceConsole.Service.PlugIn.TrafficLog>();
              profile.Device.ConvertFileTraffic(data, out trafficLogs);

              firmwareFile.StreamFirmware.Close();
              firmwareFile.StreamFirmware.Dispose();
              prvStreamFirmwareDevices.Remove(userID);
              File.Delete(firmwareFile.Address);

              // A missing employee code becomes 0. Every record takes the device ID from the
              // request, not from the file.
              e.Traffics = trafficLogs.Select<Minolin.DeviceConsole.Service.PlugIn.TrafficLog, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<Minolin.DeviceConsole.Service.PlugIn.TrafficLog, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
              {
                FaceShot = n.FaceShot,
                EmployeeCode = new long?(n.EmployeeCode.HasValue ? n.EmployeeCode.Value : 0L),
                TrafficDate = n.TrafficDate,
                TrafficType = new ClientSocket.TrafficType?(n.TrafficType),
                IdentificationType = new ClientSocket.IdentificationType?(n.IdentificationType),
                DeviceID = new int?(e.DeviceID)
              })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
            }
            else
            {
              return Result.DeviceIDNotFound;
            }

          }
          return Result.Successfull;
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("UpalodLogFile", ex, LoggingLevel.Normal);
          // On any exception, the finally block drops this user's partial file, so the client must
          // restart from part 0.
          flag = true;
          return Result.CouldNotSendNextFirmware;
        }
        finally
        {
          if (flag)
          {
            if (prvStreamFirmwareDevices.ContainsKey(userID))
            {
              Firmware file = prvStreamFirmwareDevices[userID];
              file.StreamFirmware.Close();
              file.StreamFirmware.Dispose();
              prvStreamFirmwareDevices.Remove(userID);
              File.Delete(file.Address);
            }
          }
        }
      }));
    }

    private Result GetTrafficLogs(ClientSocketService.OnGetTrafficLogsEventArgs e)
    {
      return MinolinDeviceConsoleService.CheckAccessLevelIfAuth(e.Signature, e.NationalCode, new Func<int, bool, Result>((userID, hasNullAccess) =>
      {
        if (e.IsValid.GetValueOrDefault())
        {
          ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
          SqlConnection connection = tableAdapter.Connection;
          try
          {
            connection.Open();
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
            return Result.DataBaseConnectionFail;
          }
          try
          {
            // The page size comes from the TrafficSearchResultOutPut setting. First throws if the
            // setting row is missing, and the catch then reports it as SQLServerConactionFail.
            int trafficSearchResultOutPut = int.Parse(new ServiceDataSetTableAdapters.SettingsTableAdapter().GetSetting("TrafficSearchResultOutPut").First<ServiceDataSet.SettingsRow>().Value);
            // User ID 1 sees every record. Other users are limited to what they may access.
            // hasNullAccess is passed through to the query.
            if (userID == 1)
            {
              e.TotalLogs = tableAdapter.GetAdminDeviceEmployeeSuccessfullLogCount(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic).Value;
              // The page bounds are start and end row positions. For example, with a page size of
              // 50, page 3 asks for rows 100 to 150.
              e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeSuccessFullLogRow>)tableAdapter.GetAdminDeviceEmployeeSuccessfullLog(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic, new int?((e.PageNumber - 1) * trafficSearchResultOutPut), new int?(e.PageNumber * trafficSearchResultOutPut))).Select<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
              {
                DeviceID = new int?(n.DeviceID),
                EmployeeCode = new long?(n.EmployeeCode),
                FaceShot = n.FaceShot,
                IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
                TrafficDate = n.TrafficDate,
                TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID),
                TrafficTypeCustomCode = new short?(n.TrafficTypeCustomCode)
              })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
              // The admin path treats an exact fit as the last page (>=). The other path uses >,
              // so when the total is an exact multiple of the page size it reports one more page.
              e.IsLastPage = trafficSearchResultOutPut * e.PageNumber >= e.TotalLogs;
            }
            else
            {
              e.TotalLogs = (int)tableAdapter.GetAccessibleDeviceEmployeeSuccessfullLogCount(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic, userID, new bool?(hasNullAccess));
              e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeSuccessFullLogRow>)tableAdapter.GetAccessibleDeviceEmployeeSuccessfullLog(e.DeviceID, e.EmployeeCode, e.StartDate, e.EndDate, e.OnlyNonTransferredTraffic, userID, hasNullAccess, (e.PageNumber - 1) * trafficSearchResultOutPut, e.PageNumber * trafficSearchResultOutPut)).Select<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
              {
                DeviceID = new int?(n.DeviceID),
                EmployeeCode = new long?(n.EmployeeCode),
                FaceShot = n.FaceShot,
                IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
                TrafficDate = n.TrafficDate,
                TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID),
                TrafficTypeCustomCode = new short?(n.TrafficTypeCustomCode)
              })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
              e.IsLastPage = trafficSearchResultOutPut * e.PageNumber > e.TotalLogs;
            }
          }
          catch (Exception ex)
          {
            Program.Logger.AddLog("OnGetTrafficLogs", ex, LoggingLevel.Normal);
            return Result.SQLServerConactionFail;
          }
          finally
          {
            connection.Close();
          }
          return Result.Successfull;
        }
        // A null or false IsValid reads from the failed-record table. Failed records have no
        // employee code and carry the raw identification info.
        ServiceDataSetTableAdapters.DeviceEmployeeFailLogTableAdapter tableAdapter1 = new ServiceDataSetTableAdapters.DeviceEmployeeFailLogTableAdapter();
        SqlConnection connection1 = tableAdapter1.Connection;
        try
        {
          connection1.Open();
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
          return Result.DataBaseConnectionFail;
        }
        try
        {
          int trafficSearchResultOutPut = int.Parse(new ServiceDataSetTableAdapters.SettingsTableAdapter().GetSetting("TrafficSearchResultOutPut").First<ServiceDataSet.SettingsRow>().Value);
          if (userID == 1)
          {
            e.TotalLogs = tableAdapter1.GetAdminDeviceEmployeeFailLogCount(e.DeviceID, e.StartDate, e.EndDate).Value;
            e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeFailLogRow>)tableAdapter1.GetAdminDeviceEmployeeFailLog(e.DeviceID, e.StartDate, e.EndDate, (e.PageNumber - 1) * trafficSearchResultOutPut, e.PageNumber * trafficSearchResultOutPut)).Select<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
            {
              DeviceID = new int?(n.DeviceID),
              EmployeeCode = new long?(),
              FaceShot = n.FaceShot,
              IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
              TrafficDate = n.CheckDateTime,
              TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID),
              IdentificationInfo = new ClientSocket.IdentificationInfo(n.IdentificationInfo, new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationTypeID), n.CategoryID)
            })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
            e.IsLastPage = trafficSearchResultOutPut * e.PageNumber >= e.TotalLogs;
          }
          else
          {
            e.TotalLogs = (int)tableAdapter1.GetAccessibleDeviceEmployeeFailLogCount(e.DeviceID, e.StartDate, e.EndDate, userID, new bool?(hasNullAccess));
            e.TrafficLogs = ((IEnumerable<ServiceDataSet.DeviceEmployeeFailLogRow>)tableAdapter1.GetAccessibleDeviceEmployeeLog(e.DeviceID, e.StartDate, e.EndDate, userID, hasNullAccess, (e.PageNumber - 1) * trafficSearchResultOutPut, e.PageNumber * trafficSearchResultOutPut)).Select<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>((Func<ServiceDataSet.DeviceEmployeeFailLogRow, Minolin.DeviceConsole.ClientSocket.Traffic>)(n => new Minolin.DeviceConsole.ClientSocket.Traffic()
            {
              EmployeeID = n.EmployeeID,
              DeviceID = new int?(n.DeviceID),
              EmployeeCode = new long?(),
              FaceShot = n.FaceShot,
              IdentificationType = new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationType),
              TrafficDate = n.CheckDateTime,
              TrafficType = new ClientSocket.TrafficType?((ClientSocket.TrafficType)n.TrafficTypeID),
              IdentificationInfo = new ClientSocket.IdentificationInfo(n.IdentificationInfo, new ClientSocket.IdentificationType?((ClientSocket.IdentificationType)n.IdentificationTypeID), n.CategoryID)
            })).ToList<Minolin.DeviceConsole.ClientSocket.Traffic>();
            e.IsLastPage = trafficSearchResultOutPut * e.PageNumber > e.TotalLogs;
          }
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("OnGetTrafficLogs", ex, LoggingLevel.Normal);
          return Result.SQLServerConactionFail;
        }
        finally
        {
          connection1.Close();
        }
        return Result.Successfull;
      }));
    }

    private Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn GetDevice(
      DeviceProfile device,
      CategoryDevice category,
      ClientSocketService.OnIdentificationRequestEventArgs e)
    {
      // Defaults to FingerPrint when the category has no recognition items or no item matches the
      // requested type and category.
      DeviceIdentificationType identificationType = DeviceIdentificationType.FingerPrint;
      if (category.RecognitionItems != null)
      {
        IdentificationInfo identificationInfo = category.RecognitionItems.FirstOrDefault<IdentificationInfo>((Func<IdentificationInfo, bool>)(n => n.IdentificationTypeID == (ClientSocket.IdentificationType)e.IdentificationType && n.CategoryID == category.ID));
        if (identificationInfo != null)
          identificationType = (DeviceIdentificationType)Enum.Parse(typeof(DeviceIdentificationType), Enum.GetName(typeof(Minolin.DeviceConsole.ClientSocket.IdentificationType), (object)identificationInfo.IdentificationInfoTypeID));
      }
      return new Minolin.DeviceConsole.Service.PlugIn.IdentificationRequestEventArgs(identificationType).MapSettings(device.Setting);
    }

    private Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn GetDevice(
      DeviceProfile device,
      CategoryDevice category,
      ClientSocketService.OnVerifyRequestEventArgs e)
    {
      // If RecognitionItems is non-null but has no match, the access to IdentificationInfoTypeID
      // throws a NullReferenceException.
      ClientSocket.IdentificationType? nullable = category.RecognitionItems?.FirstOrDefault<ClientSocket.IdentificationInfo>((Func<IdentificationInfo, bool>)(n => (int)n.IdentificationTypeID == (int)e.IdentificationType)).IdentificationInfoTypeID;
      if (!nullable.HasValue)
        global::CustomHelper.EnumExtensions.GetDescription<ClientSocket.IdentificationType>(e.IdentificationType);
      else
        global::CustomHelper.EnumExtensions.GetDescription<Minolin.DeviceConsole.ClientSocket.IdentificationType>(nullable.Value);
      return new Minolin.DeviceConsole.Service.PlugIn.VerifyRequestEventArgs(e.Key, DeviceIdentificationType.FingerPrint).MapSettings(device.Setting);
    }

    private Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn GetDevice(
      string unikey,
      CategoryDevice category,
      ClientSocketService.OnVerifyRequestEventArgs e)
    {
      // When no plug-in has this unique key, FirstOrDefault gives a default pair whose Value is
      // null, and the return line then throws.
      KeyValuePair<int, DeviceProfile> keyValuePair = this.prvPlugIns.FirstOrDefault<KeyValuePair<int, DeviceProfile>>((Func<KeyValuePair<int, DeviceProfile>, bool>)(n => n.Value.Device.UniqueKey == unikey));
      ClientSocket.IdentificationType? nullable = category.RecognitionItems?.FirstOrDefault<ClientSocket.IdentificationInfo>((Func<IdentificationInfo, bool>)(n => (int)n.IdentificationTypeID == (int)e.IdentificationType)).IdentificationInfoTypeID;
      if (!nullable.HasValue)
        global::CustomHelper.EnumExtensions.GetDescription<ClientSocket.IdentificationType>(e.IdentificationType);
      else
        global::CustomHelper.EnumExtensions.GetDescription<Minolin.DeviceConsole.ClientSocket.IdentificationType>(nullable.Value);
      return keyValuePair.Value.Device.MapSettings(keyValuePair.Value.Setting);
    }

    private ISearchEngine GetSearchEngine(DeviceProfile device, ClientSocketService.OnIdentificationRequestEventArgs e)
    {
      return ((IEnumerable<ISearchEngine>)device.SearchEngines).FirstOrDefault<ISearchEngine>((Func<ISearchEngine, bool>)(n => n.SupportedCategoryID == ((ClientSocket.CategoryDevice)e.CatetoryDevice).ID && n.SupportedIdentificationType == (Solmevel.PlugInManagement.IdentificationType)e.IdentificationType));
    }

    private ISearchEngine GetSearchEngine(string unikey, ClientSocketService.OnVerifyRequestEventArgs e)
    {
      KeyValuePair<int, DeviceProfile> keyValuePair = this.prvPlugIns.FirstOrDefault<KeyValuePair<int, DeviceProfile>>((Func<KeyValuePair<int, DeviceProfile>, bool>)(n => n.Value.Device.UniqueKey == unikey));
      return ((IEnumerable<ISearchEngine>)keyValuePair.Value.SearchEngines).FirstOrDefault<ISearchEngine>((Func<ISearchEngine, bool>)(n => n.SupportedCategoryID == ((ClientSocket.CategoryDevice)e.CatetoryDevice).ID && n.SupportedIdentificationType == (Solmevel.PlugInManagement.IdentificationType)e.IdentificationType));
    }

    /// <summary>
    /// Returns the first engine, in plug-in order, whose type appears in the given list, or null if
    /// none does.
    /// </summary>
    private PlugIn.ISearchEngine GetSearchEngineByDevice(PlugIn.DeviceIdentificationType[] identificationInfo, DeviceProfile plugIn)
    {
      PlugIn.ISearchEngine engine = (PlugIn.ISearchEngine)null;
      foreach (PlugIn.ISearchEngine searchEngine in plugIn.SearchEngines)
      {
        PlugIn.ISearchEngine engine1 = searchEngine;
        if (new Func<PlugIn.DeviceIdentificationType, bool>((PlugIn.DeviceIdentificationType n) => n == engine1.SupportedIdentificationType).InvokeAny<PlugIn.DeviceIdentificationType>(identificationInfo))
        {
          engine = engine1;
          break;
        }
      }
      return engine;
    }

    /// <summary>
    /// Fetches valid records with face shots for a category and time range, then tries to match
    /// each photo to a known employee. Returns null if the database can't be reached or the query
    /// fails.
    /// </summary>
    private MinolinDataTraffic[] GetTrafficsData(int categoryId, DateTime start, DateTime end)
    {
      ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter tableAdapter = new ServiceDataSetTableAdapters.DeviceEmployeeSuccessFullLogTableAdapter();
      SqlConnection connection = tableAdapter.Connection;
      try
      {
        connection.Open();
      }
      catch (Exception ex)
      {
        Program.Logger.AddLog("Connot open connection", ex, LoggingLevel.Normal);
        return (MinolinDataTraffic[])null;
      }
      try
      {
        try
        {
          MinolinDataTraffic[] array = ((IEnumerable<ServiceDataSet.DeviceEmployeeSuccessFullLogRow>)tableAdapter.GetIsValidDeviceEmployeeSuccessfullLogByCategory(true, new int?(categoryId), new DateTime?(start), new DateTime?(end), new int?(), new int?()))
          .Select<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, MinolinDataTraffic>((Func<ServiceDataSet.DeviceEmployeeSuccessFullLogRow, MinolinDataTraffic>)(n => new MinolinDataTraffic()
          {
            FaceShot = n.FaceShot
          })).ToArray<MinolinDataTraffic>();
          if (array.Length != 0)
          {
            foreach (MinolinDataTraffic minolinDataTraffic in array)
            {
              using (MemoryStream input = new MemoryStream(minolinDataTraffic.FaceShot))
              {
                // The matching needs only the in-memory photos, so the database connection is
                // released before the first search.
                connection.Close();
                IdentificationPhoto identificationPhoto = this.SearchEngine.FindDevicePicture((Stream)input);
                if (identificationPhoto != null)
                {
                  minolinDataTraffic.EmployeeCode = identificationPhoto.EmployeeID;
                  minolinDataTraffic.EmployeeName = identificationPhoto.EmployeeName;
                  minolinDataTraffic.EmployeFamilyName = identificationPhoto.EmployeFamilyName;
                  minolinDataTraffic.EmployeeFatherName = identificationPhoto.EmployeeFatherName;
                  minolinDataTraffic.EmployeeSurName = identificationPhoto.EmployeeSurName;
                  minolinDataTraffic.Face = identificationPhoto.Face;
                  minolinDataTraffic.FaceShotFounded = identificationPhoto.FaceShot;
                  minolinDataTraffic.Fingureprint = identificationPhoto.FingurePrint;
                  minolinDataTraffic.Idcard = identificationPhoto.IDCard;
                }
              }
            }
          }
          return array;
        }
        catch (Exception ex)
        {
          Program.Logger.AddLog("OnGetTrafficLogs", ex, LoggingLevel.Normal);
          return (MinolinDataTraffic[])null;
        }
      }
      finally
      {
        tableAdapter.Connection.Close();
      }
    }

    /// <summary>
    /// Collects blacklist entries for each identification type the category allows: face and ID
    /// card. Each type is queried only if the category's flag is set. First throws if the category
    /// ID doesn't exist.
    /// </summary>
    private MinolinDataTraffic[] GetBlackListData(
      int categoryId,
      DateTime start,
      DateTime end)
    {
      Dictionary<DeviceIdentificationType, List<MinolinDataTraffic>> dictionary = new Dictionary<DeviceIdentificationType, List<MinolinDataTraffic>>();
      ServiceDataSetTableAdapters.BlacklistTableAdapter tableAdapter = new ServiceDataSetTableAdapters.BlacklistTableAdapter();
      if (new ServiceDataSetTableAdapters.CatoryDeviceTableAdapter().GetData(new int?(categoryId)).First<ServiceDataSet.CatoryDeviceRow>().IsFaceValid)
      {
        ServiceDataSet.BlacklistDataTable blacklistDataTable = tableAdapter.FceShotBlackList(new int?(categoryId), new DateTime?(start), new DateTime?(end));
        DeviceIdentificationType index = DeviceIdentificationType.Face;
        dictionary.Add(index, new List<MinolinDataTraffic>());
        foreach (ServiceDataSet.BlacklistRow blacklistRow in (TypedTableBase<ServiceDataSet.BlacklistRow>)blacklistDataTable)
          dictionary[index].Add(new MinolinDataTraffic(blacklistRow.FaceShot, "0000000000"));
      }
      if (new ServiceDataSetTableAdapters.CatoryDeviceTableAdapter().GetData(new int?(categoryId)).First<ServiceDataSet.CatoryDeviceRow>().IsIdCardValid)
      {
        ServiceDataSet.BlacklistIdcardDataTable idcardDataTable = tableAdapter.IdCardBlacListOfEmployee(new int?(categoryId), new DateTime?(start), new DateTime?(end));
        DeviceIdentificationType index = DeviceIdentificationType.IDCard;
        dictionary.Add(index, new List<MinolinDataTraffic>());
        foreach (ServiceDataSet.BlacklistIdcardRow blacklistIdcardRow in (TypedTableBase<ServiceDataSet.BlacklistIdcardRow>)idcardDataTable)
          dictionary[index].Add(new MinolinDataTraffic()
          {
            Idcard = blacklistIdcardRow.IDCard,
            EmployeFamilyName = blacklistIdcardRow.FamilyName,
            FaceShotFounded = blacklistIdcardRow.FaceShot,
            EmployeeCode = blacklistIdcardRow.EmployeeID,
            EmployeeName = blacklistIdcardRow.Name,
            EmployeeFatherName = blacklistIdcardRow.FatherName
          });
      }
      List<MinolinDataTraffic> minolinDataTrafficList = new List<MinolinDataTraffic>();
      // Only types that produced entries are added. An empty result gives an empty array, not
      // null.
      if (dictionary.Count<KeyValuePair<DeviceIdentificationType, List<MinolinDataTraffic>>>() > 0)
      {
        foreach (KeyValuePair<DeviceIdentificationType, List<MinolinDataTraffic>> keyValuePair in dictionary)
        {
          if (dictionary[keyValuePair.Key].Count > 0)
            minolinDataTrafficList.AddRange((IEnumerable<MinolinDataTraffic>)keyValuePair.Value);
        }
      }
      return minolinDataTrafficList.ToArray();
    }


    private MinolinDataAccessLog[] GetTrafficLog(int[] deviceIDs, DateTime start, DateTime end)
    {
      return null;
    }

    /// <summary>
    /// Timer callback that removes uploads idle for more than 300 seconds. It re-arms itself every
    /// 5 seconds while any upload is still open, so the timer stops once the map is empty.
    /// </summary>
    private void StreamFirmwareTimeout(object state)
    {
      Action action = (Action)(() =>
        {
          List<int> list = this.prvStreamFirmwareDevices.Keys.ToList<int>();
          foreach (int key in list)
          {
            // LastSend is set whenever an upload entry is added, so .Value has a value here.
            if ((double)(DateTime.Now.Ticks - this.prvStreamFirmwareDevices[key].LastSend.Value) > (double)TimeSpan.FromSeconds(300.0).Ticks)
            {
              if (prvStreamFirmwareDevices.ContainsKey(key))
              {
                Firmware file = prvStreamFirmwareDevices[key];
                file.StreamFirmware.Close();
                file.StreamFirmware.Dispose();
                prvStreamFirmwareDevices.Remove(key);
                File.Delete(file.Address);
              }
            }
          }
          if (this.prvStreamFirmwareDevices.Count > 0)
            this.prvStreamFirmwareTimeout.Change(5000, -1);
        });


      // The cleanup runs on the thread pool, not on the timer thread.
      DelegateWorkHelper.Work(action, DelegateWorkHelper.WorkType.ThreadPool, this.Wp);
    }

    /// <summary>
    /// Runs exeFunc only for a non-empty signature that validates for the national code and maps to
    /// a positive user ID. Any exception, including ones thrown inside exeFunc, comes back as
    /// CheckAccessLevelIfAuthExeption.
    /// </summary>
    public static Result CheckAccessLevelIfAuth(
      byte[] signature,
      string nationalCode,
      Func<int, bool, Result> exeFunc)
    {
      try
      {
        if ((signature != null ? ((IEnumerable<byte>)signature).Count<byte>() : 0) > 0)
        {
          if (ValidationUserSignature.CurrentValidationUserSignature(signature, nationalCode) == null)
            return Result.UserSignatureNotValidForThisCategory;
          bool hasNullAccess = false;
          int trafficSignatureUserID = ValidationUserSignature.GetTrafficSignatureUserID(signature, nationalCode, out hasNullAccess);
          // A user ID of zero or less is treated as an unknown signer.
          if (trafficSignatureUserID <= 0)
            return Result.Fail;
          return exeFunc(trafficSignatureUserID, hasNullAccess);
        }
        Program.Logger.AddLog("Unauthorized user request", LoggingLevel.Normal);
        return Result.Unauthorized;
      }
      catch (Exception ex)
      {
        Program.Logger.AddLog("CheckAccessLevelIfAuth", ex, LoggingLevel.Normal);
        return Result.CheckAccessLevelIfAuthExeption;
      }
    }
  }
}
