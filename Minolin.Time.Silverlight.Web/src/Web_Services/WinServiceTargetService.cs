/*
 * Receives device events and passes them on to logged-in client callbacks. Notify looks up the
 * user behind a traffic log, stores the traffic and may reprocess a past day for that user. It
 * then queues OnTraffic calls on the thread pool for the matching LogInService.Channels entries
 * and for the entry keyed int.MaxValue. NotifyConnectionState forwards connection changes the same
 * way. UpdateDeviceTraffic queues a background pass that pulls traffic logs from connected devices
 * and then processes each valid user.
 */
using Solmevel;
using Minolin.Time.Device;
using Minolin.Time.Device.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Web.Configuration;
using System.ServiceModel.Activation;

namespace Minolin.Time.Silverlight.Web.Web_Services
{
    /// <summary>
    /// A single instance serves every call, and ConcurrencyMode.Multiple lets calls overlap, so the
    /// shared Channels collection may be read by several calls at the same time.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(
            InstanceContextMode = InstanceContextMode.Single,
            ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class WinServiceTargetService : IDeviceServiceTarget
    {
        public bool Notify(int deviceID, TrafficLog data)
        {
            // Stays true unless AddTraffic returns false; an exception is logged by the outer
            // catch and true is still returned.
            var result = true;
            try
            {
                // When the lookup returns null, every person-derived field of the callback data is
                // null, but clients still get the device name, traffic type, time and personnel
                // code.
                var person = Minolin.Time.User.UserClass.GetUserIdentity(data.UserID.ToString());

                var deviceTraffic = Minolin.Time.Device.DeviceClass.GetDeviceTraffic(deviceID);
                // One TrafficCallbackData object is built and shared by every queued callback
                // below.
                var ti = new TrafficCallbackData()
                {
                    UserFullName = person == null ? null : person.FirstName + " " + person.LastName,
                    DeviceName = deviceTraffic.DeviceName,
                    TrafficType = data.TrafficType,
                    OfficeID = person == null ? (int?)null : person.OfficeID,
                    PersonelCode = data.UserID.ToString(),
                    WorkGroupID = person == null ? (int?)null : person.WorkGroupID,
                    ZoneID = person == null ? (int?)null : person.ZoneID,
                    Image = person == null ? null : person.ThumbImage,
                    FirstName = person == null ? null : person.FirstName,
                    LastName = person == null ? null : person.LastName,
                    TrafficDateTime = data.TrafficDateTime,
                };

                // Traffic is stored only for a known user; an unknown code is just logged.
                if (person != null)
                {
                    if (!Minolin.Time.Traffic.TrafficClass.AddTraffic
                        (new Minolin.Time.Traffic.Traffic()
                        {
                            Date = data.TrafficDateTime,
                            DeviceID = deviceID,
                            TrafficTypeCode = (short)data.TrafficTypeCode,
                            TrafficTypeID = (byte)data.TrafficType,
                            UserID = person.UserID,
                            Image = person.ThumbImage,
                        }, null))
                    {
                        Minolin.Time.Framework.Result.Logger.AddLog("Add traffic return false personnelCode: " + data.UserID.ToString());
                        result = false;
                    }
                    else if (data.TrafficDateTime.Date < DateTime.Today)
                    {
                        // For traffic dated before today, such as yesterday's punch arriving late,
                        // CanUpdateHistory decides whether InvalidUserProcess is run for that user
                        // and date.
                        if (Minolin.Time.General.UserUtil.CanUpdateHistory(data.TrafficDateTime))
                        {
                            Minolin.Time.General.UserUtil.InvalidUserProcess(person.UserID, data.TrafficDateTime, null, "Notify");
                        }
                    }
                }
                else
                {
                    Minolin.Time.Framework.Result.Logger.AddLog("in notify getuseridentify is null personnelcode: "+data.UserID.ToString());
                }
                // Clients are notified only when the device has an organization. A client with no
                // ZoneID gets every zone of its organization. With a device in organization 5,
                // zone 2, a client set to organization 5 with no zone is notified, while one set
                // to zone 3 is not.
                if (deviceTraffic.OrganizationID.HasValue)
                {
                    var list = LogInService.Channels;
                    foreach (var item in list
                        .Where(n => n.Value.Channel != null &&
                            n.Value.OrganizationID == deviceTraffic.OrganizationID &&
                            (!n.Value.ZoneID.HasValue ||
                            n.Value.ZoneID == deviceTraffic.ZoneID)))
                    {
                        // Each call runs on its own pool thread, so a slow client does not hold up
                        // Notify. On failure the channel is set to null, so the Channel != null
                        // filter skips that client in later notifications.
                        ThreadPool.QueueUserWorkItem(n =>
                            {
                                try
                                {
                                    ((ClientInfo)n).Channel.OnTraffic(ti);
                                }
                                catch
                                {
                                    ((ClientInfo)n).Channel = null;
                                }
                            }, item.Value);
                    }
                }
                // The entry keyed int.MaxValue gets every traffic, whatever its organization. If
                // no such entry exists, First throws, and this catch swallows it so the result is
                // still returned.
                try
                {
                    ThreadPool.QueueUserWorkItem(n =>
                        {
                            try
                            {
                                ((ITrafficCallback)n).OnTraffic(ti);
                            }
                            catch { }
                        }, LogInService.Channels.First(n => n.Key == int.MaxValue)
                        .Value.Channel);
                }
                catch { }
            }
            catch (Exception ex)
            {
                Minolin.Time.Framework.Result.Logger.AddLog("In Notify Exception: " + data.UserID.ToString(), ex);
            }
            return result;
        }

        public List<Device.Service.DeviceInfo> GetActiveDevices()
        {
            return DeviceClass.GetActiveDevices();
        }

        public void NotifyConnectionState(int deviceID, DeviceConnectionState state)
        {
            var list = LogInService.Channels;
            // The int.MaxValue entry is always included; any other entry is included when
            // CheckDeviceUserSameOrganization accepts the device ID and that entry's key.
            foreach (var item in list.Where(n => n.Key == int.MaxValue || Minolin.Time.Device.DeviceClass.CheckDeviceUserSameOrganization(deviceID, n.Key)))
            {
                // Failures here are swallowed and, unlike in Notify, the channel is not cleared.
                ThreadPool.QueueUserWorkItem(n =>
                {
                    try
                    {
                        ((ITrafficCallback)n).NotifyConnectionState(deviceID, state);
                    }
                    catch { }
                }, item.Value.Channel);
            }
        }

        public void SendMessage(string message, MessageType messageType)
        {
        }

        public void UpdateDeviceTraffic()
        {
            // Returns at once; the fetching and processing run on a pool thread.
            ThreadPool.QueueUserWorkItem(DoUpdateDeviceTraffic);
        }
        /// <summary>
        /// Runs in two phases: it fetches traffic logs, then processes users. The second phase
        /// still runs when the first fails.
        /// </summary>
        private void DoUpdateDeviceTraffic(object state)
        {
            TryLog(": Start DoUpdateDeviceTraffic\r\n");
            List<int> checkUsers;
            try
            {
                // The service address comes from the WinServiceAddress app setting.
                IDeviceManager manager = new DeviceManager(false, WebConfigurationManager.AppSettings["WinServiceAddress"]);
                int[] deviceIDs;
                var connectResult = manager.GetConnectedDevices(out deviceIDs);
                // Only the device IDs reported by a successful query are fetched; any other error
                // code is written to the log.
                if (connectResult == DeviceErrorType.None)
                {
                    var result = DeviceService.GetTrafficLogsStatic(deviceIDs.ToList(), null);
                    if (!result.IsSucceeded)
                    {
                        // "System.Log" is a relative path, so it resolves against the process's
                        // current directory. A failure to write here is caught by the catch below,
                        // not ignored as in TryLog.
                        System.IO.File.AppendAllText("System.Log", 
                            DateTime.Now.ToString() + ": " + result.ErrorType + "\r\n" + 
                                    (result.Value == null ? "" : result.Value) + "\r\n");
                    }
                }
                else
                {
                    System.IO.File.AppendAllText("System.Log", DateTime.Now.ToString() + ": Error: " + connectResult.ToString() + "\r\n");
                }
            }
            catch (Exception ex)
            {
                TryLog(": UpdateTraffic: " + ex.Message + "\r\n" + ex.StackTrace + "\r\n");
            }
            checkUsers = null;
            try
            {
                checkUsers = Minolin.Time.User.UserClass.GetValidUsers();
            }
            catch (Exception ex)
            {
                TryLog(": PrepareProcess:" + ex.Message + "\r\n" + ex.StackTrace + "\r\n");
            }
            // checkUsers is null when GetValidUsers threw, so processing is skipped.
            if (checkUsers == null)
                return;
            foreach (var id in checkUsers)
            {
                // Each valid user is processed in turn, tagged "Win Service".
                Minolin.Time.General.GlobalClass.TryProcess(id, "Win Service");
            }
        }

        /// <summary>
        /// Appends the current time and text to System.Log; a failed write is ignored.
        /// </summary>
        private static void TryLog(string text)
        {
            try
            {
                // Callers begin the text with its own separator, so ": Start
                // DoUpdateDeviceTraffic" is written as the timestamp followed by ": Start
                // DoUpdateDeviceTraffic".
                System.IO.File.AppendAllText("System.Log", DateTime.Now.ToString() + text);
            }
            catch { }
        }
    }
}
