/*
 * Receives traffic events from a device console socket, resolves the employee, stores a traffic
 * record and pushes the event to logged-in clients. A static constructor picks the first device of
 * organization 1 once; if none exists, DeviceID stays null and every event is ignored. Each valid
 * event becomes a TrafficCallbackData with the seconds truncated. The event is persisted when the
 * user is known and history may be updated. It is then queued on thread-pool threads to each
 * matching channel and to the channel keyed int.MaxValue.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using Minolin.Time.Device;
using Minolin.Time.Device.Service;
using Minolin.Time.User;
using Minolin.Time.General;
using Minolin.Time.Traffic;
using Minolin.DeviceConsole.ClientSocket;

namespace Minolin.Time.Silverlight.Web.Web_Services {
    public partial class ApplicationCallbackService : IApplicationCallback {
        static int? DeviceID;
        static ApplicationCallbackService() {
            DeviceID = null;
            DeviceTree deviceTree = DeviceClass.GetDevicesTreeByOrganization(1).FirstOrDefault();
            if (deviceTree != null) {
                DeviceID = deviceTree.DeviceID;
            }
        }

        public void TrafficReceived(DeviceConsole.ClientSocket.Traffic traffic) {
            try {
                // Invalid traffic, a missing employee code or the absence of any device skips all
                // processing.
                if (traffic.IsValid && traffic.EmployeeCode != null && DeviceID != null) {
                    User.UserIdentity identity = UserClass.GetUserIdentity(traffic.EmployeeCode.ToString());
                    // The device's name, organization and zone drive both the payload and which
                    // channels receive it.
                    Device.DeviceTraffic deviceTraffic = DeviceClass.GetDeviceTraffic(DeviceID.Value);
                    // Payload fields stay null for an unknown employee, so the event is still
                    // broadcast with only the code and device data.
                    TrafficCallbackData ti = new TrafficCallbackData {
                        DeviceName = deviceTraffic.DeviceName,
                        TrafficType = (Device.Service.TrafficType) (byte) traffic.TrafficType.Value,
                        UserFullName = identity == null ? null : identity.FirstName + " " + identity.LastName,
                        Image = identity == null ? null : identity.ThumbImage,
                        OfficeID = identity == null ? null : (int?)identity.OfficeID,
                        PersonelCode = traffic.EmployeeCode.ToString(),
                        WorkGroupID = identity == null ? null : (int?) identity.WorkGroupID,
                        ZoneID = identity == null ? null : (int?) identity.ZoneID,
                        FirstName = identity == null ? null : identity.FirstName,
                        LastName = identity == null ? null : identity.LastName,
                        TrafficDateTime = traffic.TrafficDate.AddSeconds(-traffic.TrafficDate.Second)
                    };

                    if (identity != null) {
                        if (UserUtil.CanUpdateHistory(traffic.TrafficDate)) {
                            Traffic.Traffic t = new Traffic.Traffic {
                                Date = traffic.TrafficDate.AddSeconds(-traffic.TrafficDate.Second),
                                DeviceID = DeviceID.Value,
                                TrafficTypeCode = (short)traffic.CustomTrafficTypeCode.Value,
                                TrafficTypeID = traffic.TrafficType == DeviceConsole.ClientSocket.TrafficType.Free ? (byte)1 : ((byte)traffic.TrafficType.Value),
                                UserID = identity.UserID,
                                Image = identity.ThumbImage
                            };
                            // A failed insert is only logged; the event is still delivered to
                            // clients below.
                            if (!TrafficClass.AddTraffic(t, null)) {
                                Framework.Result.Logger.AddLog("Add traffic return false personnelCode: " + traffic.EmployeeCode.ToString(), Solmevel.LoggingLevel.DangerDevelopment);
                            }
                            else {
                                // Only traffic dated before today triggers reprocessing of that
                                // user's past day.
                                if (traffic.TrafficDate.Date < DateTime.Today) {
                                    UserUtil.InvalidUserProcess(identity.UserID, traffic.TrafficDate, null, "TrafficReceived");
                                }
                            }
                        }
                    }
                    else {
                        Framework.Result.Logger.AddLog("in notify getuseridentify is null personnelcode: " + traffic.EmployeeCode.ToString(), Solmevel.LoggingLevel.DangerDevelopment);
                    }

                    if (deviceTraffic.OrganizationID != null) {
                        List<KeyValuePair<int, ClientInfo>> Channels = LogInService.Channels;
                        // A client with no ZoneID receives events from every zone of its
                        // organization; a client with a ZoneID receives only events from that
                        // zone.
                        foreach (KeyValuePair<int, ClientInfo> channel in Channels.Where(n => n.Value.Channel != null && n.Value.OrganizationID == (int?) deviceTraffic.OrganizationID && (n.Value.ZoneID == null || n.Value.ZoneID == deviceTraffic.ZoneID))) {
                            // The ClientInfo is passed as the work item's state. If delivery
                            // throws, its Channel is set to null, so the filter above skips it on
                            // later events.
                            ThreadPool.QueueUserWorkItem(delegate(object n) {
                                try {
                                    ((ClientInfo) n).Channel.OnTraffic(ti);
                                }
                                catch {
                                    ((ClientInfo) n).Channel = null;
                                }
                            }, channel.Value);
                        }
                    }

                    try {
                        // First throws when no int.MaxValue entry exists; the surrounding catch
                        // swallows that, as the inner catch swallows delivery errors.
                        ThreadPool.QueueUserWorkItem(n => {
                            try {
                                ((ITrafficCallback)n).OnTraffic(ti);
                            } catch {
                            }
                        }, LogInService.Channels.First(n => n.Key == int.MaxValue).Value.Channel);
                    }
                    catch {
                    }
                }

                
            }
            catch (Exception ex) {

                // Any exception escaping the steps above is logged with the employee code, and the
                // event is then dropped.
                Framework.Result.Logger.AddLog("In Notify Exception: " + traffic.EmployeeCode?.ToString(), ex, Solmevel.LoggingLevel.DangerDevelopment);
            }

        }
    }
}
