/*
 * Keeps a process-wide, lock-guarded map from user ID to ClientInfo, which holds each signed-in
 * user's duplex callback channel, zone and organization. AddClient must run before Register,
 * because Register fetches the entry by indexer and fills it from the calling session. Unregister
 * clears those fields but keeps the entry, while SignOut removes the entry and then delegates to
 * UserClass. Channels returns a copied list so callers can iterate without holding the lock.
 * RestartService stops and restarts a Windows service by name and reports any failure through the
 * Result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceProcess;
using System.Linq;
using System.Runtime.Serialization;
using Minolin.Time.Framework;
using Minolin.Time.General;
using Minolin.Time.Setting;
using Minolin.Time.User;
using Minolin.Time.Device.Service;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    [ServiceContract(Namespace = "", SessionMode = SessionMode.Required, CallbackContract = typeof(ITrafficCallback))]
    [SilverlightFaultBehavior]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class LogInService
    {
        /// <summary>
        /// Static because each session gets its own service instance, and every session must see
        /// the same client map.
        /// </summary>
        private static readonly Dictionary<int, ClientInfo> ClientsPrivate = new Dictionary<int, ClientInfo>();
        /// <summary>
        /// Every read and write of ClientsPrivate takes this lock, which is the collection's own
        /// SyncRoot.
        /// </summary>
        private static readonly object ClientsSync = ((System.Collections.ICollection)ClientsPrivate).SyncRoot;

        /// <summary>
        /// fill channel List by userID At first Log in:
        /// </summary>
        public static void AddClient(int userID)
        {
            lock (ClientsSync)
            {
                // A repeated AddClient for the same user leaves the existing entry, and any
                // channel already registered on it, untouched.
                if (ClientsPrivate.ContainsKey(userID))
                {
                }
                else
                {
                    ClientsPrivate.Add(userID, new ClientInfo());
                }
            }
        }

        public static List<KeyValuePair<int, ClientInfo>> Channels
        {
            get 
            { 
                List<KeyValuePair<int, ClientInfo>> CP = null;
                lock (ClientsSync)
                {
                    // The list is copied inside the lock, so later adds or removals do not change
                    // it. The ClientInfo objects are still shared, and their fields can change
                    // after the copy.
                    CP = ClientsPrivate.ToList();
                }
                return CP;
            }
        }

        [MethodID((int)EnumMethods.Login_Register)]
        [OperationContract]
        public bool Register(int userID, int? zoneID, byte organizationID)
        {
            try
            {
                ClientInfo ci;
                // The indexer throws if AddClient was never called or SignOut already removed the
                // user. The catch below logs that and returns false. The fields are then set
                // outside the lock.
                lock (ClientsSync) ci = ClientsPrivate[userID];
                ci.OrganizationID = organizationID;
                ci.ZoneID = zoneID;
                // Takes the callback channel of the session making this call, so the service
                // contract needs a duplex, session-based binding.
                ci.Channel = OperationContext.Current.GetCallbackChannel<ITrafficCallback>();
            }
            catch (Exception er)
            {
                Result.Logger.AddLog("Register user", er);
                return false;
            }
            return true;
        }

        [MethodID((int)EnumMethods.Login_UnRegister)]
        [OperationContract]
        public bool Unregister(int userID)
        {
            try
            {
                ClientInfo ci;
                // A user with no entry makes the indexer throw, so the method returns false
                // instead of creating an entry.
                lock (ClientsSync) ci = ClientsPrivate[userID];
                ci.OrganizationID = null;
                ci.ZoneID = null;
                ci.Channel = null;
            }
            catch (Exception er)
            {
                Result.Logger.AddLog("asdas", er);
                return false;
            }
            return true;
        }

        [MethodID((int)EnumMethods.Login_UpdateLastCheckIn)]
        [OperationContract]
        public Result UpdateLastCheckIn(int userID)
        {
            return UserClass.CheckLastCheckIn(userID);
        }

        [MethodID((int) EnumMethods.Login_SignOut)]
        [OperationContract]
        public Result SignOut(int userID)
        {
            lock (ClientsSync)
            {
                // A user with no entry still goes on to UserClass.SignOut below.
                if (ClientsPrivate.ContainsKey(userID))
                {
                    ClientsPrivate.Remove(userID);
                }
            }

            return UserClass.SignOut(userID);
        }

        [MethodID((int)EnumMethods.Login_RestartService)]
        [OperationContract]
        public Result RestartService()
        {
            Result res = new Result();
            try
            {
                ServiceController[] services = ServiceController.GetServices();
                ServiceController service = services.FirstOrDefault(n => n.ServiceName == "MinolinTimeDeviceService");
                if (service != null)
                {
                    service.Stop();
                    // Each wait allows up to 15 seconds. A timeout throws and is reported by the
                    // catch. If no service matches the name, a default Result is returned with no
                    // error set.
                    service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 15));
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 15));
                }
            }
            catch (Exception er)
            {
                res.ErrorType = ErrorType.Error_DAServiceStop;
                // The message and stack trace are joined with CRLF so the caller gets both in one
                // string.
                res.Value = er.Message + "\r\n" + er.StackTrace;
            }
            return res;
        }
    }

    [DataContract]
    public class TrafficCallbackData
    {
        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string DeviceName { get; set; }

        [DataMember]
        public string UserFullName { get; set; }

        [DataMember]
        public string PersonelCode { get; set; }

        [DataMember]
        public int? WorkGroupID { get; set; }

        [DataMember]
        public int? OfficeID { get; set; }

        [DataMember]
        public int? ZoneID { get; set; }

        [DataMember]
        public Byte[] Image { get; set; }

        [DataMember]
        public System.DateTime TrafficDateTime { get; set; }

        [DataMember]
        public TrafficType TrafficType { get; set; }
    }

    /// <summary>
    /// Null fields mean the user has an entry but is not registered, or has unregistered.
    /// </summary>
    public class ClientInfo
    {
        public ITrafficCallback Channel;
        public int? ZoneID;
        public byte? OrganizationID;
    }
}
