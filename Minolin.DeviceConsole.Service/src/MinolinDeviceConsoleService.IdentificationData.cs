/*
 * Resolves the plug-in and search engine for identification and verification requests from client
 * sockets, and collects traffic and blacklist records for a category and time window from the
 * service database. GetDevice chooses an identification type from a category's recognition items
 * and applies a device profile's settings, and GetSearchEngine matches an engine by category and
 * identification type, both either from a given profile or by looking up prvPlugIns by unique key.
 * GetTrafficsData adds employee details from SearchEngine to logged face shots, and
 * GetBlackListData merges face and ID-card blacklists. StreamFirmwareTimeout clears stalled
 * firmware uploads, and CheckAccessLevelIfAuth runs an action only for a validated user signature.
 */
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
    /// <summary>
    /// Builds an identification request for the device. The type defaults to FingerPrint and
    /// changes only when a recognition item matches both the request's identification type and this
    /// category's ID. The matched IdentificationInfoTypeID is converted by member name: the
    /// ClientSocket.IdentificationType name is parsed as a DeviceIdentificationType, so both enums
    /// need a member with that name or Enum.Parse throws.
    /// </summary>
    private Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn GetDevice(
      DeviceProfile device,
      CategoryDevice category,
      ClientSocketService.OnIdentificationRequestEventArgs e)
    {
      DeviceIdentificationType identificationType = DeviceIdentificationType.FingerPrint;
      if (category.RecognitionItems != null)
      {
        IdentificationInfo identificationInfo = category.RecognitionItems.FirstOrDefault<IdentificationInfo>((Func<IdentificationInfo, bool>)(n => n.IdentificationTypeID == (ClientSocket.IdentificationType)e.IdentificationType && n.CategoryID == category.ID));
        if (identificationInfo != null)
          identificationType = (DeviceIdentificationType)Enum.Parse(typeof(DeviceIdentificationType), Enum.GetName(typeof(Minolin.DeviceConsole.ClientSocket.IdentificationType), (object)identificationInfo.IdentificationInfoTypeID));
      }
      // The profile's settings are mapped onto the new request arguments, and that mapped object
      // is returned as the plug-in.
      return new Minolin.DeviceConsole.Service.PlugIn.IdentificationRequestEventArgs(identificationType).MapSettings(device.Setting);
    }

    /// <summary>
    /// The verify request always carries e.Key and FingerPrint, whatever the category's recognition
    /// items contain.
    /// </summary>
    private Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn GetDevice(
      DeviceProfile device,
      CategoryDevice category,
      ClientSocketService.OnVerifyRequestEventArgs e)
    {
      // The null-conditional covers only a null RecognitionItems list, which leaves the nullable
      // without a value.
      ClientSocket.IdentificationType? nullable = category.RecognitionItems?.FirstOrDefault<ClientSocket.IdentificationInfo>((Func<IdentificationInfo, bool>)(n => (int)n.IdentificationTypeID == (int)e.IdentificationType)).IdentificationInfoTypeID;
      if (!nullable.HasValue)
        global::CustomHelper.EnumExtensions.GetDescription<ClientSocket.IdentificationType>(e.IdentificationType);
      else
        global::CustomHelper.EnumExtensions.GetDescription<Minolin.DeviceConsole.ClientSocket.IdentificationType>(nullable.Value);
      return new Minolin.DeviceConsole.Service.PlugIn.VerifyRequestEventArgs(e.Key, DeviceIdentificationType.FingerPrint).MapSettings(device.Setting);
    }

    /// <summary>
    /// Returns the registered plug-in's own device instead of a new request object. The unique key
    /// must belong to an entry in prvPlugIns, because a missed lookup yields a default pair whose
    /// Value is null.
    /// </summary>
    private Minolin.DeviceConsole.Service.PlugIn.IDevicePlugIn GetDevice(
      string unikey,
      CategoryDevice category,
      ClientSocketService.OnVerifyRequestEventArgs e)
    {
      KeyValuePair<int, DeviceProfile> keyValuePair = this.prvPlugIns.FirstOrDefault<KeyValuePair<int, DeviceProfile>>((Func<KeyValuePair<int, DeviceProfile>, bool>)(n => n.Value.Device.UniqueKey == unikey));
      ClientSocket.IdentificationType? nullable = category.RecognitionItems?.FirstOrDefault<ClientSocket.IdentificationInfo>((Func<IdentificationInfo, bool>)(n => (int)n.IdentificationTypeID == (int)e.IdentificationType)).IdentificationInfoTypeID;
      if (!nullable.HasValue)
        global::CustomHelper.EnumExtensions.GetDescription<ClientSocket.IdentificationType>(e.IdentificationType);
      else
        global::CustomHelper.EnumExtensions.GetDescription<Minolin.DeviceConsole.ClientSocket.IdentificationType>(nullable.Value);
      // The device is mapped with the settings stored in the same profile entry that matched the
      // key.
      return keyValuePair.Value.Device.MapSettings(keyValuePair.Value.Setting);
    }

    /// <summary>
    /// Returns the first engine on the profile whose supported category ID equals the request's
    /// category ID and whose supported type equals the request's type, or null if none does. The
    /// identification type is compared after a cast between enums, so it is matched by numeric
    /// value.
    /// </summary>
    private ISearchEngine GetSearchEngine(DeviceProfile device, ClientSocketService.OnIdentificationRequestEventArgs e)
    {
      return ((IEnumerable<ISearchEngine>)device.SearchEngines).FirstOrDefault<ISearchEngine>((Func<ISearchEngine, bool>)(n => n.SupportedCategoryID == ((ClientSocket.CategoryDevice)e.CatetoryDevice).ID && n.SupportedIdentificationType == (Solmevel.PlugInManagement.IdentificationType)e.IdentificationType));
    }

    /// <summary>
    /// Same match as the overload above, but the profile is found in prvPlugIns by device
    /// UniqueKey, so the key must be registered.
    /// </summary>
    private ISearchEngine GetSearchEngine(string unikey, ClientSocketService.OnVerifyRequestEventArgs e)
    {
      KeyValuePair<int, DeviceProfile> keyValuePair = this.prvPlugIns.FirstOrDefault<KeyValuePair<int, DeviceProfile>>((Func<KeyValuePair<int, DeviceProfile>, bool>)(n => n.Value.Device.UniqueKey == unikey));
      return ((IEnumerable<ISearchEngine>)keyValuePair.Value.SearchEngines).FirstOrDefault<ISearchEngine>((Func<ISearchEngine, bool>)(n => n.SupportedCategoryID == ((ClientSocket.CategoryDevice)e.CatetoryDevice).ID && n.SupportedIdentificationType == (Solmevel.PlugInManagement.IdentificationType)e.IdentificationType));
    }

    /// <summary>
    /// Walks the profile's engines in order and returns the first one whose supported type
    /// satisfies the predicate, tested through InvokeAny against identificationInfo. Returns null
    /// when no engine qualifies.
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
    /// Returns null if the connection cannot be opened or if the query or a picture search throws.
    /// It returns an empty array when no log rows match. Otherwise every row's FaceShot becomes a
    /// record, and each record is filled in from SearchEngine.FindDevicePicture. The finally block
    /// closes the adapter's connection on every path after the open succeeds.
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
          // The query takes true as its first argument, the category and window as filters, and
          // null for its two trailing integer parameters. Rows are copied into an array before any
          // search runs.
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
                connection.Close();
                IdentificationPhoto identificationPhoto = this.SearchEngine.FindDevicePicture((Stream)input);
                // A face shot with no matching photo keeps only its FaceShot, and its employee
                // fields stay unset.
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
    /// Builds a blacklist from the category's flags. Face-shot entries are added when IsFaceValid
    /// is set and ID-card entries when IsIdCardValid is set. The result is an empty array when
    /// neither flag is set or no rows fall in the window.
    /// </summary>
    private MinolinDataTraffic[] GetBlackListData(
      int categoryId,
      DateTime start,
      DateTime end)
    {
      Dictionary<DeviceIdentificationType, List<MinolinDataTraffic>> dictionary = new Dictionary<DeviceIdentificationType, List<MinolinDataTraffic>>();
      ServiceDataSetTableAdapters.BlacklistTableAdapter tableAdapter = new ServiceDataSetTableAdapters.BlacklistTableAdapter();
      // First throws if categoryId has no CatoryDevice row. The row is fetched again for the
      // ID-card check.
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
        // ID-card entries copy the employee identity and face shot from each blacklist row.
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
      // Both lists are concatenated into one array, and empty lists are skipped.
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
    /// Timer callback that hands the cleanup work to the thread pool through DelegateWorkHelper
    /// with Wp, so the callback itself returns at once.
    /// </summary>
    private void StreamFirmwareTimeout(object state)
    {
      Action action = (Action)(() =>
        {
          // Takes a snapshot of the keys so that entries can be removed from the dictionary while
          // the loop runs.
          List<int> list = this.prvStreamFirmwareDevices.Keys.ToList<int>();
          foreach (int key in list)
          {
            // LastSend holds a tick count. A device whose last chunk is older than 300 seconds has
            // its stream closed and disposed, its entry removed, and the file at Address deleted.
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
          // Re-arms the timer as a single shot after 5000 ms, since a period of -1 stops it
          // repeating, and only while uploads remain. Once the dictionary is empty, the timer
          // stays idle until something else changes it.
          if (this.prvStreamFirmwareDevices.Count > 0)
            this.prvStreamFirmwareTimeout.Change(5000, -1);
        });


      DelegateWorkHelper.Work(action, DelegateWorkHelper.WorkType.ThreadPool, this.Wp);
    }

    /// <summary>
    /// Gates exeFunc on the caller's signature. A null or empty signature logs the request and
    /// returns Unauthorized. A signature that fails validation for nationalCode returns
    /// UserSignatureNotValidForThisCategory, and a user ID of zero or below returns Fail. Otherwise
    /// exeFunc gets the user ID and the hasNullAccess flag, and its result is returned. Any
    /// exception, including one thrown by exeFunc, is logged and returns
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
