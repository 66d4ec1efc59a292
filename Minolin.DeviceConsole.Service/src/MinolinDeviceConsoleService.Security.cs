/*
 * Serves client requests for access templates, audit logs, clearing logs and license details, and
 * provides the helpers for group and access trees, login tokens, permission checks and audit
 * logging. Each request handler passes a lambda to RunWithCheck together with its event args. The
 * lambda opens a table adapter's connection, returns InvalidDatabase if that fails, and closes the
 * connection in a finally block. A token is 8 random bytes that also serve as the DES key and IV
 * for its stored time stamp. ValidateToken decrypts that stamp, checks it against the
 * TokenExpirationTimeout setting, then writes a new stamp, so each valid call restarts the expiry
 * window. AddLog writes an audit row with the caller's remote address and can join a transaction
 * the caller already holds.
 */
using Solmevel;
using Solmevel.PlugInManagement;
using static Solmevel.ProgramHelper;
using Solmevel.ServiceModel;
using Solmevel.ServiceProcess;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.DeviceConsole.Service.ServiceDataSetTableAdapters;
using Minolin.DeviceConsole.Service.ServiceHost;
using Minolin.DeviceConsole.DbOperation;
using Minolin.Framework;
using Result = Minolin.DeviceConsole.ClientSocket.Result;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Text;
using static Minolin.DeviceConsole.Service.ClientSocketService;
using Action = Minolin.DeviceConsole.DbOperation.Action;

namespace Minolin.DeviceConsole.Service
{
    public partial class MinolinDeviceConsoleService : System.ServiceProcess.ServiceBase
    {

        #region event
        /// <summary>
        /// With ID 0 the handler returns one template holding the whole access tree. Otherwise it
        /// returns the templates matching ID and Name, rejected as TooManyData when there are more
        /// than the PersonnelSearchResultOutPut setting allows. GetDetail decides whether each
        /// template also carries its access tree.
        /// </summary>
        private void prvClientSocketService_OnGetAccessTemplate(object sender, ClientSocketService.OnGetAccessTemplateEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                // Only the template adapter's connection is opened and closed here; the detail
                // adapter runs its queries through its own Connection.
                AccessTemplateTableAdapter adapter = new AccessTemplateTableAdapter();
                AccessesTableAdapter accessTemplateDetailAdapter = new AccessesTableAdapter();
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    // This return happens before the try/finally below, so Close is never called
                    // on a connection that failed to open.
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Error);
                    return Result.InvalidDatabase;
                }

                try
                {

                    // The single template has no ID or Name set; its tree is built from every row
                    // that GetRawAccesses returns.
                    if (e.ID == 0)
                    {
                        e.accessTemplates = new List<AccessTemplate>();
                        e.accessTemplates.Add(new AccessTemplate()
                        {
                            AccessTemplateDetails = GetHierarchyAccess(null, accessTemplateDetailAdapter.GetRawAccesses())
                        });
                    }
                    else
                    {
                        // The rows are counted before any are fetched. If the setting row is
                        // missing, First throws; if its value is not numeric, int.Parse throws;
                        // the catch below turns either into DatabaseError. With a setting of 100,
                        // a count of 101 gives TooManyData and a count of 100 passes, because the
                        // test is strictly greater.
                        ServiceDataSet.SettingsDataTable settingTable = new SettingsTableAdapter().GetSetting("PersonnelSearchResultOutPut");
                        int personnelSearchResultOutPut = int.Parse(settingTable.First().Value);
                        if (Convert.ToInt32(adapter.GetFilteredAccessTemplatesCount(e.ID, e.Name)) > personnelSearchResultOutPut)
                        {
                            return Result.TooManyData;
                        }
                        // With detail, each template row triggers a further GetData query plus a
                        // recursive tree build, so the cost grows with the number of templates.
                        if (e.GetDetail) {
                            e.accessTemplates = adapter.GetFilteredAccessTemplates(e.ID, e.Name).Select(n => new AccessTemplate
                            {
                                ID = n.ID,
                                Name = n.Name,
                                Timestamp = n.Timestamp,
                                AccessTemplateDetails = GetHierarchyAccess(null, accessTemplateDetailAdapter.GetData(n.ID))
                               
                            }).ToList();
                        }
                        else
                        {
                            // Without detail, AccessTemplateDetails stays unset on every returned
                            // template.
                            e.accessTemplates = adapter.GetFilteredAccessTemplates(e.ID, e.Name).Select(n => new AccessTemplate
                            {
                                ID = n.ID,
                                Name = n.Name,
                                Timestamp = n.Timestamp
                            }).ToList();
                        }
                      
                    }

                }
                catch (Exception ex)
                {
                    // Every failure inside the try, including a bad setting value, is reported to
                    // the client as DatabaseError.
                    Program.Logger.AddLog("OnGetAccessTemplate", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    // Runs on every exit from the try, including the TooManyData return, so the
                    // connection never stays open.
                    connection.Close();
                }
                return Result.Ok;
            }, e,false);
        }

        /// <summary>
        /// Returns logs filtered by entity, action, date range, description and user. The size cap
        /// is read from the DeviceSearchResultOutPut setting, and the same connection and error
        /// pattern applies as for access templates.
        /// </summary>
        private void prvClientSocketService_OnGetLogList(object sender, ClientSocketService.OnGetLogListEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                LogTableAdapter adapter = new LogTableAdapter();
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Error);
                    return Result.InvalidDatabase;
                }

                try
                {

                    ServiceDataSet.SettingsDataTable settingTable = new SettingsTableAdapter().GetSetting("DeviceSearchResultOutPut");
                    int maxGet= int.Parse(settingTable.First().Value);
                    // Strictly greater than the cap is rejected, so exactly maxGet rows are still
                    // returned.
                    if (Convert.ToInt32(adapter.GetFilteredLogsCount(e.EntityID, e.ActionID, e.StartDate, e.EndDate, e.Description, e.UserID)) >maxGet)
                    {
                        return Result.TooManyData;
                    }
                    // Only these seven columns are copied into each Log; any other column of the
                    // row is dropped.
                    e.Logs = adapter.GetFilteredLogs(e.EntityID, e.ActionID, e.StartDate, e.EndDate, e.Description, e.UserID).Select(n => new Log
                    {
                        ActionID = n.ActionID,
                        ComputerName = n.ComputerName,
                        Description = n.Description,
                        EntityID = n.EntityID,
                        IPAddress = n.IPAddress,
                        LogDate = n.LogDate,
                        UserID = n.UserID
                    }).ToList();

                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("OnGetLogList", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Ok;
            }, e,false);
        }

        /// <summary>
        /// Deletes every log row and records the ClearLogs action in one transaction. After a
        /// commit, the only log row left is the audit entry for this clearing; after a failure,
        /// nothing changes.
        /// </summary>
        private void prvClientSocketService_OnClearServiceLog(object sender, ServiceHostOperationEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                LogTableAdapter adapter = new LogTableAdapter();
              
                System.Data.SqlClient.SqlConnection connection = adapter.Connection;
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    Program.Logger.AddLog("Connot open connection", ex, Solmevel.LoggingLevel.Error);
                    return Result.InvalidDatabase;
                }
                // The transaction can only start once Open has succeeded. It must be set on the
                // adapter before DeleteAllLogs, because a command on a connection with a pending
                // transaction has to carry that transaction.
                System.Data.SqlClient.SqlTransaction transaction = connection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
                adapter.Transaction = transaction;
                try
                {
                  
                    adapter.DeleteAllLogs();
                    
                    // The audit row is inserted after the delete, so the delete does not remove
                    // it. Passing the transaction makes AddLog use the same connection and commit
                    // or roll back together with the delete.
                    AddLog(userID, Entity.Operator, Action.ClearLogs, prvClientSocketService.OperationContext, transaction);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // The rollback undoes the delete when AddLog or the commit throws, so the logs
                    // are never cleared without an audit record.
                    transaction.Rollback();
                    Program.Logger.AddLog("OnClearServiceLog", ex);
                    return Result.DatabaseError;
                }
                finally
                {
                    connection.Close();
                }
                return Result.Ok;
            }, e,false);
        }


        /// <summary>
        /// Builds one LicenseInfo per limitation code that GetPluginLimitition returns for each
        /// plug-in type. Plug-ins that share a code are merged into a single entry, and two extra
        /// entries may follow for server mode and remote identification.
        /// </summary>
        private void PrvClientSocketService_OnGetLicenseInfos(object sender, ClientSocketService.OnGetLicenseInfosEventArgs e)
        {
            RunWithCheck((userID, hasNullAccess) =>
            {
                try
                {
                    // An instance of each plug-in is created only to read its runtime type and
                    // Description.
                    ICollection<string> plugIns = this.prvPlugInFactory.GetPlugIns();
                    Dictionary<short, LicenseInfo> PlugInDic = new Dictionary<short, LicenseInfo>();
                    DeviceTypeTableAdapter deviceTypeAdapter = new DeviceTypeTableAdapter();
                    foreach (string plugInKey in plugIns)
                    {
                        IDevicePlugIn plugIn = this.prvPlugInFactory.CreatePlugInInstance(plugInKey);
                        Type type = plugIn.GetType();
                        short plugInLimitition = GetPluginLimitition(type);
                        // With prvHasSerial, HaveLicense and Limitation come from prvLimitation.
                        // Without it, only plug-in classes listed in NotHasSerialPluginHide get
                        // device types and a fixed limitation, and all other plug-ins are listed
                        // with limitation 0 and no device types.
                        if (prvHasSerial)
                        {
                            var deviceType = deviceTypeAdapter.GetDeviceTypeByPlugInKey(plugInKey).FirstOrDefault();
                            // Merging example: a first plug-in "A" with device type 3 gives " A"
                            // and [3]; a second plug-in "B" with the same code and device type 7
                            // turns this into " A\r\n B" and [3, 7].
                            if (PlugInDic.ContainsKey(plugInLimitition))
                            {
                                PlugInDic[plugInLimitition].Discription += "\r\n " + plugIn.Description;
                                if (deviceType != null)
                                {
                                    // DeviceTypes is null when the first plug-in for this code had
                                    // no device type row, so the list starts empty in that case.
                                    var deviceTypes = (PlugInDic[plugInLimitition].DeviceTypes ?? new int[0]).ToList();
                                    deviceTypes.Add(deviceType.ID);
                                    PlugInDic[plugInLimitition].DeviceTypes = deviceTypes.ToArray();
                                }
                            }
                            else
                            {
                                // The first plug-in seen for a code fixes HaveLicense and
                                // Limitation; later plug-ins with the same code only add to the
                                // description and the device types.
                                PlugInDic.Add(plugInLimitition, new LicenseInfo
                                {
                                    DeviceTypes = deviceType != null ? new int[] { deviceType.ID } : null,
                                    Discription = " " + plugIn.Description,
                                    HaveLicense = prvLimitation.ContainsKey(plugInLimitition),
                                    Limitation = prvLimitation.ContainsKey(plugInLimitition) ? prvLimitation[plugInLimitition] : 0
                                });
                            }

                        }
                        else
                        {
                            // Type.ToString gives the full type name, which must match an entry of
                            // NotHasSerialPluginHide exactly.
                            var className = plugIn.GetType().ToString();
                            if(NotHasSerialPluginHide.Any(n=>n== className) )
                            {
                                var deviceType = deviceTypeAdapter.GetDeviceTypeByPlugInKey(plugInKey).FirstOrDefault();
                                if (PlugInDic.ContainsKey(plugInLimitition))
                                {
                                    PlugInDic[plugInLimitition].Discription += "\r\n " + plugIn.Description;
                                    if (deviceType != null)
                                    {
                                        var deviceTypes = (PlugInDic[plugInLimitition].DeviceTypes ?? new int[0]).ToList();
                                        deviceTypes.Add(deviceType.ID);
                                        PlugInDic[plugInLimitition].DeviceTypes = deviceTypes.ToArray();
                                    }
                                }
                                else
                                {
                                    // For these listed plug-ins, HaveLicense and Limitation are
                                    // fixed values and do not depend on prvLimitation.
                                    PlugInDic.Add(plugInLimitition, new LicenseInfo
                                    {
                                        DeviceTypes = deviceType != null ? new int[] { deviceType.ID } : null,
                                        Discription = " " + plugIn.Description,
                                        HaveLicense = true,
                                        Limitation = 5
                                    });
                                }

                            }
                            else
                            {
                                // No device type lookup is made here. Merged descriptions are
                                // wrapped in parentheses and DeviceTypes stays null.
                                if (PlugInDic.ContainsKey(plugInLimitition))
                                {
                                    PlugInDic[plugInLimitition].Discription += "\r\n (" + plugIn.Description + ")";
                                }
                                else
                                {
                                    PlugInDic.Add(plugInLimitition, new LicenseInfo
                                    {
                                        DeviceTypes = null,
                                        Discription = " " + plugIn.Description,
                                        HaveLicense = true,
                                        Limitation = 0
                                    });
                                    

                                }

                            }
                            

                        }
                        
                    }
                    // These entries are added only when the serial flag is set and the code
                    // appears in prvLimitation. Dictionary.Add throws if a plug-in already
                    // produced the same code.
                    if (prvHasSerial)
                    {
                        if (prvLimitation.ContainsKey((short)ServiceHost.Limitation.Server))
                        {
                            PlugInDic.Add((short)ServiceHost.Limitation.Server, new LicenseInfo
                            {
                                DeviceTypes = null,
                                Discription = " Server Mode",
                                HaveLicense = true,
                                Limitation = 0
                            });
                        }
                    }
                    if (prvHasSerial)
                    {
                        if (prvLimitation.ContainsKey((short)ServiceHost.Limitation.RemoteIdentification))
                        {
                            PlugInDic.Add((short)ServiceHost.Limitation.RemoteIdentification, new LicenseInfo
                            {
                                DeviceTypes = null,
                                Discription = " Get Remote identification",
                                HaveLicense = true,
                                Limitation = 0
                            });
                        }
                    }
                    // e.LicenseInfos is assigned only if the loop and both additions finish
                    // without throwing.
                    e.LicenseInfos = PlugInDic.Values.ToList();
                }
                catch (Exception ex)
                {
                    // The error is only logged. The handler still returns Ok, and e.LicenseInfos
                    // keeps whatever value it already had.
                    Program.Logger.AddLog("GetLicenseInfos", ex);
                }

                return Result.Ok;
            }, e,false);
        }


        #endregion


        #region ClientSocket private method


        /// <summary>
        /// Appends the ancestor IDs of groupID to parents, nearest first, by following ParentID
        /// through src. If src holds 5→3, 3→1 and 1 has no parent, a call with 5 adds 3 and then 1.
        /// First throws if a group or one of its ancestors is missing from src.
        /// </summary>
        private void GetParents(List<int> parents, int groupID, List<Group> src)
        {
            Group group = src.First(n => n.ID == groupID);
            if (group.ParentID.HasValue)
            {
                parents.Add(group.ParentID.Value);
                GetParents(parents, group.ParentID.Value, src);
            }
        }

        /// <summary>
        /// Fills the tree depth first, running one GetFilteredGroups query for each node, leaves
        /// included. A group with no children keeps SubGroups as null, not an empty list.
        /// </summary>
        private void GetHierarchyGroup(Group parent, int userID, GroupTableAdapter adapter)
        {
            var row=adapter.GetFilteredGroups(null, parent.ID, null, userID);
            if (row.Count > 0)
            {
                parent.SubGroups = new List<Group>();
                foreach (var source in row)
                {
                    var child = new Group
                    {
                        ID = source.ID,
                        Name = source.Name,
                        ParentID = source.IsParentIDNull() ? new int?() : source.ParentID,
                        Scheduling = source.IsSchedulingDataNull() ? null : ClientSocket.Scheduling.Deserialize(source.SchedulingData),
                        HasAccess= userID == 1? true: !source.IsGroupIDNull()
                    };
                    parent.SubGroups.Add(child);
                    GetHierarchyGroup(child, userID, adapter);
                }
            }
        }

        /// <summary>
        /// Checks the schedule, rejects a name that GetDuplicateGroup counts under the same
        /// ParentID, then inserts the group and its subgroups recursively. It returns the first
        /// non-Ok result, and rows inserted before a failing subgroup are not removed here.
        /// </summary>
        private Result AddGroup(Group group,int userID, GroupTableAdapter adapter, GroupAccessTableAdapter accessAdapter, Dictionary<int, ClientSocket.Scheduling> groupSchedulings = null)
        {
            if (group.Scheduling!=null && !group.Scheduling.Validate()) {
                return Result.WrongShift;
            }

            int count = Convert.ToInt32(adapter.GetDuplicateGroup(group.Name, null, group.ParentID));
            if (count > 0) return Result.DuplicateAccess;
            // The value InsertGroup returns is used as the new group's ID and becomes the parent
            // ID for its subgroups.
            int id= Convert.ToInt32(adapter.InsertGroup(group.Name, group.ParentID, group.Scheduling == null ? null : group.Scheduling.Serialize(),group.PublicMessage));
            // Every inserted group is recorded with its schedule, null schedules included. A
            // repeated ID would make Dictionary.Add throw.
            if (groupSchedulings!=null)
            {
                groupSchedulings.Add(id, group.Scheduling);
            }
            // User 1 gets no GroupAccess row; any other user is granted each group it creates.
            if (userID != 1)
            {
                accessAdapter.Insert( userID,id);
            }
            group.ID = id;
            if (group.SubGroups != null)
                foreach (var item in group.SubGroups)
                {
                    // Any ParentID the caller put on a child is overwritten, so the tree shape
                    // alone decides the parent links.
                    item.ParentID = id;
                    Result r= AddGroup(item,userID,adapter, accessAdapter, groupSchedulings);
                    if (r!= Result.Ok) return r;
                }
            return Result.Ok;


        }

        /// <summary>
        /// Inserts the given access and then its descendants, depth first, all under one template
        /// ID. AccessTemplateDetails must not be null at any level, because a foreach over null
        /// throws.
        /// </summary>
        private void AddAccess(AccessTemplateDetail parent, int accessTemplateID, AccessTemplateDetailTableAdapter adapter)
        {
            adapter.Insert(parent.AccessID, accessTemplateID);
            foreach (var item in parent.AccessTemplateDetails)
            {
                AddAccess(item, accessTemplateID, adapter);
            }

        }

        /// <summary>
        /// Turns the flat access table into a tree. It picks the rows whose ParentID equals
        /// parentID, or the rows with a null ParentID when parentID is null, and recurses on each.
        /// Rows (1,null), (2,1) and (3,1) become node 1 with children 2 and 3, and every leaf gets
        /// an empty list. Each recursion rescans the whole table.
        /// </summary>
        private List<AccessTemplateDetail> GetHierarchyAccess(int? parentID, ServiceDataSet.AccessesDataTable source)
        {
            return source.Where(n => 
            {
                if (!n.IsParentIDNull())
                {
                    // When parentID is null, comparing it with a row's int ParentID gives false,
                    // so only top-level rows match at the first level.
                    return n.ParentID == parentID;
                }
                else
                {
                    return parentID==null;
                   
                }
                   
                
            }).Select(n =>
                new AccessTemplateDetail
                {
                    AccessID = n.AccessID,
                    IsGranted = n.IsGranted,
                    AccessTemplateDetails = GetHierarchyAccess(n.AccessID, source)
                }).ToList();
        }


        #endregion

        #region static method
        /// <summary>
        /// The convenience overloads call the full version and throw away the outputs they do not
        /// return.
        /// </summary>
        private Result ValidateToken(byte[] token)
        {
            int userID;
            return ValidateToken(token, out userID);
        }
        private Result ValidateToken(byte[] token,out int userID)
        {
            bool hasNullAccess;
            return ValidateToken(token, out userID, out hasNullAccess);
        }
        /// <summary>
        /// Checks a client token and returns the matching user. Every failure sets userID to -1 and
        /// hasNullAccess to false, except TokenExpired, which still reports the user.
        /// </summary>
        private Result ValidateToken(byte[] token, out int userID, out bool hasNullAccess)
        {
            UserExtraTableAdapter adapter = new UserExtraTableAdapter();
            var connection = adapter.Connection;
            try
            {
                connection.Open();
            }
            catch (Exception ex)
            {
                userID = -1;
                hasNullAccess = false;
                Program.Logger.AddLog("Connot open connection", ex);
                return Result.InvalidDatabase;
            }
            // Guards the case where Open returned without error but the connection is not open;
            // that also gives InvalidDatabase.
            if (connection.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    // The settings adapter is given the already open connection, so reading the
                    // setting needs no second connection.
                    SettingsTableAdapter settingsAdapter = new SettingsTableAdapter();
                    settingsAdapter.Connection = connection;
                    var user = adapter.GetUserByToken(token).FirstOrDefault();
                    if (user == null)
                    {
                        userID = -1;
                        hasNullAccess = false;
                        return Result.InvalidToken;
                    }

                    // A missing TokenExpirationTimeout setting rejects every token as
                    // InvalidToken, not as DatabaseError.
                    var tokenExpirationTimeOut = settingsAdapter.GetSetting("TokenExpirationTimeout").FirstOrDefault();
                    if (tokenExpirationTimeOut == null)
                    {
                        userID = -1;
                        hasNullAccess = false;
                        return Result.InvalidToken;
                    }
                    string tokenTimeStringPhrase = string.Empty;
                    try
                    {
                        // The stored TokenHit holds the last-use time, encrypted with the token as
                        // both key and IV, so only the same token decrypts it.
                        tokenTimeStringPhrase = Decrypt(user.TokenHit, token, token);
                        DateTime tokenDate = DateTime.Parse(tokenTimeStringPhrase);
                        // The token expires once the elapsed minutes reach the timeout. With a
                        // timeout of 30 and a stored time of 10:00, a check at 10:30 gives 30 ≥
                        // 30, so the token has expired.
                        if (int.Parse(tokenExpirationTimeOut.Value) <= (DateTime.Now - tokenDate).TotalMinutes)
                        {
                            userID = user.ID;
                            hasNullAccess = user.HasNullAccess;
                            return Result.TokenExpired;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Covers decryption errors, time strings that cannot be parsed and a
                        // timeout setting that is not numeric; all of them become InvalidToken.
                        Program.Logger.AddLog("Decrypt token hint error.", ex, Solmevel.LoggingLevel.Error);
                        userID = -1;
                        hasNullAccess = false;
                        return Result.InvalidToken;
                    }

                    hasNullAccess = user.HasNullAccess;
                    userID = user.ID;

                    // Storing the current time makes the expiry window slide with each valid call.
                    // The format keeps only minutes, so a call at 10:00:50 stores 10:00, and a
                    // check at 10:30:10 then counts about 30.2 minutes and reports the token as
                    // expired.
                    var newtokenHit = Encrypt(DateTime.Now.ToString("yyyy/MM/dd HH:mm"), token, token);
                    adapter.UpdateUserToken(newtokenHit, token, user.UserName);
                    return Result.Ok;
                }
                catch (Exception ex)
                {
                    // An error in the lookup or the update reports DatabaseError, and the finally
                    // block still closes the connection.
                    Program.Logger.AddLog("ValidateToken", ex);
                    userID = -1;
                    hasNullAccess = false;
                    return Result.DatabaseError;
                }
                finally
                {
                    connection.Close();
                }
            }
            else
            {
                userID = -1;
                hasNullAccess = false;
                return Result.InvalidDatabase;
            }

        }

        /// <summary>
        /// User 1 passes without a database query. Any other user needs UserHasAccess to count at
        /// least one row for this id, and a query failure gives DatabaseError, not HasNotAccess.
        /// </summary>
        private Result HasAccess(int id, int userID)
        {
            if (userID == 1)
            {
                return Result.Ok;
            }
            try
            {
                MethodAccessTableAdapter adapter = new MethodAccessTableAdapter();
                int count =Convert.ToInt32(adapter.UserHasAccess(id, userID));
                if (count > 0)
                {
                    return Result.Ok;
                }
                else
                {
                    return Result.HasNotAccess;
                }

            }
            catch (Exception ex)
            {
                Program.Logger.AddLog("HasAccess error", ex);
                return Result.DatabaseError;
            }

        }

        /// <summary>
        /// The token also serves as the DES key and IV, which need exactly 8 bytes. tokenHit stores
        /// the creation time in the same form that ValidateToken later decrypts.
        /// </summary>
        private void GenerateToken(out byte[] token, out byte[] tokenHit)
        {
            // The token is 64 bits from a cryptographic random source.
            token = new byte[8];
            using (var randomGenerator = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                randomGenerator.GetBytes(token);
            }
            tokenHit = Encrypt(DateTime.Now.ToString("yyyy/MM/dd HH:mm"), token, token);
        }

        /// <summary>
        /// Writes the string through a DES CryptoStream into memory and returns the cipher bytes.
        /// Null or empty input throws before any cryptographic object is created.
        /// </summary>
        private byte[] Encrypt(string value, byte[] key, byte[] iv)
        {
            byte[] encrypted = null;

            // Check arguments.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
            }

            // Create the streams used for encryption.
            using (var cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                using (var msEncrypt = new System.IO.MemoryStream())
                {
                    using (var csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, cryptoProvider.CreateEncryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        using (var swEncrypt = new System.IO.StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(value);
                        }
                        // The StreamWriter has been disposed by this point, which flushes the
                        // final padded block through the CryptoStream. MemoryStream.ToArray still
                        // works on a closed stream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }

        /// <summary>
        /// Reverses Encrypt with the same key and IV. A wrong key usually fails the padding check
        /// and throws CryptographicException, which ValidateToken's inner catch turns into
        /// InvalidToken.
        /// </summary>
        private string Decrypt(byte[] value, byte[] key, byte[] iv)
        {
            string decrypted = null;

            // Check arguments.
            if (value == null || value.Length == 0)
            {
                throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
            }

            // Create the streams used for decryption.                
            using (var cryptoProvider = new System.Security.Cryptography.DESCryptoServiceProvider())
            {
                using (var msDecrypt = new System.IO.MemoryStream(value))
                {
                    using (var csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, cryptoProvider.CreateDecryptor(key, iv), System.Security.Cryptography.CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new System.IO.StreamReader(csDecrypt))
                        {

                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            decrypted = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return decrypted;
        }

        /// <summary>
        /// Returns the 20-byte SHA-1 digest of the UTF-8 bytes of password, so equal passwords
        /// always give equal hashes.
        /// </summary>
        private static byte[] HashPassword(string password)
        {
            byte[] hashData = Encoding.UTF8.GetBytes(password);

            var sha1 = new System.Security.Cryptography.SHA1Managed();
            return sha1.ComputeHash(hashData);
        }

        /// <summary>
        /// Inserts one audit row with the user, entity and action codes, the local time, the
        /// caller's remote address, an empty string for the next column and an optional
        /// description.
        /// </summary>
        private void AddLog(int userID, Entity entity, Action action, OperationContext context, SqlTransaction tr = null, string descriptionAction = "")
        {
            LogTableAdapter adapter = new LogTableAdapter();
            if (tr != null)
            {
                // With tr, the insert joins the caller's connection and transaction and commits or
                // rolls back with it. Without tr, it runs on the adapter's own connection outside
                // any transaction.
                adapter.Connection = tr.Connection;
                adapter.Transaction = tr;
            }


            // The address comes from the incoming WCF message properties of the given
            // OperationContext, so this needs a context from a live request.
            RemoteEndpointMessageProperty prop = context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            adapter.InsertLog(userID, (int)entity, (int)action, DateTime.Now, prop.Address, string.Empty, descriptionAction);

        }
        #endregion

    }
}
