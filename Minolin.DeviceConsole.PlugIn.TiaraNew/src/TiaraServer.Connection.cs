/*
 * Connects terminals to one shared Tiara SDK server manager and turns the SDK's asynchronous
 * requests into blocking plug-in calls. The first Connect, made while the shared TiarasPrivate
 * registry is empty, creates the manager, subscribes its events and starts the timer and the
 * manager. Each instance then registers itself under its terminal name, and Disconnect stops and
 * drops the manager once the registry is empty. Requests either wait on prvManualResetEvent after
 * clearing prvResultCall and setting prvExpectedResult, or hand a request lambda and an expected
 * result kind to DoWork, which supplies the typed reply. Fingerprint capture from the terminal
 * takes two calls: the first keeps the sample in StateData and the second compares against it.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Solmevel.PlugInManagement;
using Minolin.Utility.Fingerprint.Union;
using System.Collections.Concurrent;
using MinolinTiara.Api;
using MinolinTiara.Api.Models;
using MinolinTiara.Protocol.Messaging.Tiara_V1;
using MinolinTiara.Protocol;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew
{
    using DateTime = System.DateTime;
    using Minolin.DeviceConsole.Service.PlugIn;
    using ConnectionState = Solmevel.PlugInManagement.ConnectionState;
    using System.Drawing;
    using System.IO;
    using Timer = System.Timers.Timer;

    public abstract partial class TiaraServer : DevicePlugIn
    {
        #region Work with event by SDK

        /// <summary>
        /// Sends a firmware file to the terminal and blocks until the event is set or the wait
        /// expires, then maps prvResultCall to a Result. The file size picks the SDK call and the
        /// wait length.
        /// </summary>
        public override Result UpdateDevice(string fileName, Action<double> progress)
        {
            // Locking this instance keeps two waits from sharing prvManualResetEvent and
            // prvResultCall at once, and it also orders them against the SendMarkTraffic step in
            // Disconnect.
            lock (this)
            {
                // Clearing the result and resetting the event before the request goes out keeps a
                // reply from an earlier call from being read as this one's.
                this.prvResultCall = null;
                this.prvManualResetEvent.Reset();
                var fileInfo = new FileInfo(fileName);
                var call = false;
                // The threshold is 1024 * 10240 = 10,485,760 bytes. A 12,582,912-byte file takes
                // the software branch, while a file of exactly 10,485,760 bytes takes the kernel
                // branch.
                if (fileInfo.Length > 1024 * 10240)
                {
                    // Records which reply kind is awaited before the request is sent, so the reply
                    // can't arrive before this value is set.
                    prvExpectedResult = ExpectedResult.UpdateDevice;
                    SendMessage("start Update Software File Name:" + fileName);
                    // The returned task is not awaited; completion is seen only through the event.
                    // The progress callback is invoked without a null check, so progress must not
                    // be null.
                    TiaraServerManagerPrivate.UpdateSoftwareAsyncTask(prvTerminalName, fileName,(n,s)=> 
                    {
                        progress(s.Percent);
                    });
                    // 1000 * 60 * 15 = 900,000 ms, or 15 minutes. WaitOne returns false if the
                    // event is not set within that time.
                    call = this.prvManualResetEvent.WaitOne(1000 * 60 * 15);
                }
                else
                {
                    prvExpectedResult = ExpectedResult.UpdateDevice;
                    SendMessage("start Update Kernel File Name:" + fileName);
                    TiaraServerManagerPrivate.UpdateKernelAsyncTask(prvTerminalName, fileName, (n, s) =>
                    {
                       progress(s.Percent);
                    });
                    // Kernel updates wait 1000 * 60 * 5 = 300,000 ms, or 5 minutes.
                    call = this.prvManualResetEvent.WaitOne(1000 * 60 * 5);
                }
                // A null result covers two cases: the wait expired, or the event was set without a
                // result being stored. The messages differ, but both return Timeout.
                if (this.prvResultCall == null)
                {
                    if (!call)
                    {
                        SendMessage("Update timeout", MessageType.Error);
                    }
                    else
                    {
                        SendMessage("Update fail", MessageType.Error);
                    }
                    return Result.Timeout;
                }
                else if (((bool?)prvResultCall) == true)
                {
                    // Only a stored value of true counts as success.
                    return Result.Done;
                }
                else
                {
                    // Any stored value other than true is reported as NotResetReaderForJob.
                    SendMessage("Returned false", MessageType.Error);
                    return Result.NotResetReaderForJob;
                }
            }
        }

        /// <summary>
        /// Sends a serial number request and lets DoWork wait for the GetSerialNumber reply, which
        /// DoWork writes into serial.
        /// </summary>
        public override Result GetSerialNumber(out string serial)
        {
            var result = DoWork( 
               () => 
               {
                   TiaraServerManagerPrivate.GetDeviceSerialAsyncTask(prvTerminalName);
               },
               out serial,
               "GetSerialNumber",
               ExpectedResult.GetSerialNumber);
            return result;
        }

        /// <summary>
        /// Reads DeviceName and Port, starts the shared manager if none is registered yet, checks
        /// whether this terminal is online and registers this instance under its terminal name.
        /// </summary>
        public override void Connect()
        {
            prvTerminalName = (string)GetValue("DeviceName");
            // The stored Port value must be a boxed ushort, because unboxing any other type throws
            // InvalidCastException.
            prvPort = (ushort)GetValue("Port");
            // The registry lock makes the empty check, the manager creation and TryAdd one step,
            // so two instances connecting at once cannot both create a manager.
            lock (TiarasPrivate)
            {

                // The count is read before this instance is added, so only a Connect made while
                // the registry is empty builds and starts a manager.
                if (TiarasPrivate.Count == 0)
                {
                    // The listening port goes into the shared settings from whichever instance
                    // connects first. Later instances' Port values do not change it.
                    TiaraSettings.Instance.Port = (ushort)prvPort;
                    TiaraUacManager uacManager = new TiaraUacManager();
                    // User authentication requests from terminals are routed to ConnectDevices.
                    uacManager.UserAuth = ConnectDevices;
                    SendMessage("Connect ");
                    TiaraServerManagerPrivate = new MinolinTiara.Api.TiaraServerManager(TiaraSettings.Instance, uacManager);
                    // All handlers are attached before Start, so no event the manager raises after
                    // starting finds them missing.
                    TiaraServerManagerPrivate.DeviceInfoEvent +=TiaraServerManagerPrivate_DeviceInfoEvent;
                    TiaraServerManagerPrivate.DeleteAllUsersEvent += TiaraServerManagerPrivate_DeleteAllUsersEvent;
                    TiaraServerManagerPrivate.AddUserEvent += TiaraServerManagerPrivate_AddUserEvent;
                    TiaraServerManagerPrivate.UserListEvent += TiaraServerManagerPrivate_UserListEvent;
                    TiaraServerManagerPrivate.UserInfoEvent += TiaraServerManagerPrivate_UserInfoEvent;
                    TiaraServerManagerPrivate.TrafficLogEvent += TiaraServerManagerPrivate_TrafficLogEvent;
                    TiaraServerManagerPrivate.LiveTrafficLogEvent += TiaraServerManagerPrivate_LiveTrafficLogEvent;
                    TiaraServerManagerPrivate.SetDateTimeEvent += TiaraServerManagerPrivate_SetDateTimeEvent;
                    TiaraServerManagerPrivate.DeviceLogEvent += TiaraServerManagerPrivate_DeviceLogEvent;
                    TiaraServerManagerPrivate.StorageInfoEvent += TiaraServerManagerPrivate_StorageInfoEvent;
                    TiaraServerManagerPrivate.UpdateUserEvent += TiaraServerManagerPrivate_UpdateUserEvent;
                    TiaraServerManagerPrivate.DeleteUserEvent += TiaraServerManagerPrivate_DeleteUserEvent;
                    TiaraServerManagerPrivate.GetDateTimeInfoEvent += TiaraServerManagerPrivate_GetDateTimeInfoEvent;
                    TiaraServerManagerPrivate.DeviceConnectionClosedEvent += TiaraServerManagerPrivate_DeviceConnectionClosedEvent;
                    TiaraServerManagerPrivate.MassUserRemoveEvent += TiaraServerManagerPrivate_MassUserRemoveEvent;
                    TiaraServerManagerPrivate.MassUserInsertEvent += TiaraServerManagerPrivate_MassUserInsertEvent;
                    TiaraServerManagerPrivate.BatchMarkTrafficLogSyncedEvent += TiaraServerManagerPrivate_BatchMarkTrafficLogSyncedEvent;
                    TiaraServerManagerPrivate.RemainedTrafficLogEvent += TiaraServerManagerPrivate_RemainedTrafficLogEvent;
                    TiaraServerManagerPrivate.MarkTrafficLogSyncedEvent += TiaraServerManagerPrivate_MarkTrafficLogSyncedEvent;
                    TiaraServerManagerPrivate.BatchMarkFailLogSyncedEvent += TiaraServerManagerPrivate_BatchMarkFailLogSyncedEvent;
                    TiaraServerManagerPrivate.RemoteAuthAdminExistRequestEvent += TiaraServerManagerPrivate_RemoteAuthAdminExistRequestEvent;
                    TiaraServerManagerPrivate.RemoteAuthCardVerifyEvent += TiaraServerManagerPrivate_RemoteAuthCardVerifyEvent;
                    TiaraServerManagerPrivate.RemoteAuthFaceVerifyEvent += TiaraServerManagerPrivate_RemoteAuthFaceVerifyEvent;
                    TiaraServerManagerPrivate.RemoteAuthFingerprintVerifyEvent += TiaraServerManagerPrivate_RemoteAuthFingerprintVerifyEvent; 
                    TiaraServerManagerPrivate.RemoteAuthPasswordVerifyEvent += TiaraServerManagerPrivate_RemoteAuthPasswordVerifyEvent;
                    TiaraServerManagerPrivate.RemoteAuthUserInfoRequestEvent += TiaraServerManagerPrivate_RemoteAuthUserInfoRequestEvent;
                    TiaraServerManagerPrivate.UpdateResultEvent += TiaraServerManagerPrivate_UpdateResultEvent;
                    TiaraServerManagerPrivate.MassUserInfoSummaryEvent += TiaraServerManagerPrivate_MassUserInfoSummaryEvent;
                    TiaraServerManagerPrivate.RemoteHardwareFingerprintEvent += TiaraServerManagerPrivate_RemoteHardwareFingerprintEvent;
                    TiaraServerManagerPrivate.RemoteHardwareCardEvent += TiaraServerManagerPrivate_RemoteHardwareCardEvent;
                    TiaraServerManagerPrivate.GetSerialEvent += TiaraServerManagerPrivate_GetSerialEvent;
                    TiaraServerManagerPrivate.SetTimeZoneEvent += TiaraServerManagerPrivate_SetTimeZoneEvent;
                    TiaraServerManagerPrivate.SetDateEvent += TiaraServerManagerPrivate_SetDateEvent;
                    TiaraServerManagerPrivate.SetMessageEvent += TiaraServerManagerPrivate_SetMessageEvent;
                    TiaraServerManagerPrivate.FailLogEvent += TiaraServerManagerPrivate_FailLogEvent;
                    TiaraServerManagerPrivate.RemainedFailLogEvent += TiaraServerManagerPrivate_RemainedFailLogEvent;
                    TiaraServerManagerPrivate.TiaraSettingsEvent += TiaraServerManagerPrivate_TiaraSettingsEvent;
                    TiaraServerManagerPrivate.SetTiaraSettingsEvent += TiaraServerManagerPrivate_SetTiaraSettingsEvent;

                    // The timer fires once every MarkTrafficCheckPeriod.
                    TimeSetTimer.Interval = MarkTrafficCheckPeriod.TotalMilliseconds;
                    TimeSetTimer.Start();

                    SendMessage("Call TiaraServerManagerPrivate.Start()",MessageType.Detail);
                    TiaraServerManagerPrivate.Start();
                }

                //برای چک حالت دستگاه، از لیست دیوایس ها در نرم افزار اس دی کی استفاده می شود
                try
                {
                    // .Result blocks until the status list arrives and rethrows failures wrapped
                    // in AggregateException. First throws when the terminal is not in the list,
                    // and both cases land in the catch below.
                    var statusList = TiaraServerManagerPrivate.GetStatusAsyncTask().Result;
                    var status = statusList.First(n =>n.TerminalName == prvTerminalName);
                    // A terminal that is listed but offline leaves the connection state unchanged.
                    if (status.IsOnline)
                    {
                        SendMessage("Device State From Sdk List :" + prvTerminalName +" find.", MessageType.Error);
                        OnConnectionState(ConnectionState.Connected);
                    }
                }
                catch (Exception e)
                {
                    SendMessage("Device State From Sdk List :" + prvTerminalName + " do not Exist.", MessageType.Error,e);
                }
                // TryAdd fails when the terminal name is already registered. This instance then
                // stays out of the registry, but any Connected state set above remains.
                if (!TiarasPrivate.TryAdd(prvTerminalName, this))
                {
                    SendMessage("Device Name :"+ prvTerminalName + " already connected.", MessageType.Error);
                }
            }
        }

        /// <summary>
        /// Tears down this terminal only if it was still registered, then stops the shared manager
        /// once the registry is empty.
        /// </summary>
        public override void Disconnect()
        {
            TiaraServer value;
            // TryRemove succeeds for only one caller per name, so the teardown steps below run at
            // most once per registration.
            if (TiarasPrivate.TryRemove(prvTerminalName, out value))
            {
                // Live traffic logging is stopped before the pending traffic marks are sent and
                // before the terminal is closed.
                TiaraServerManagerPrivate.StopLiveTrafficLogAsyncTask(prvTerminalName);

                lock (this)
                {
                    // Runs under the same lock as UpdateDevice, so it does not overlap a pending
                    // update wait on this instance.
                    SendMarkTraffic();
                }
                TiaraServerManagerPrivate.CloseTerminalAsyncTask(prvTerminalName);
                OnConnectionState(ConnectionState.Disconnected);
                SendMessage("Close Terminal (Disconnect)", MessageType.Error);
            }
            lock (this)
            {
                // An empty registry means no terminal still uses the manager. Setting it to null
                // makes the next Connect create a new one.
                if (TiarasPrivate.Count == 0)
                    if (TiaraServerManagerPrivate != null)
                    {
                        TiaraServerManagerPrivate.Stop();
                        TiaraServerManagerPrivate = null;
                    }
            }
        }

        /// <summary>
        /// Reports Done only while the connection state is Connected and does no device work.
        /// </summary>
        public override Result BeginOperation()
        {
            if (ConnectionState == ConnectionState.Connected)
            {
                return Result.Done;
            }
            return Result.NotConnected;
        }

        /// <summary>
        /// After employee data has been set, issues one more serial number request and discards its
        /// result and reply, then clears the flag. The method returns Done whatever that request
        /// returns.
        /// </summary>
        public override Result EndOperation()
        {
            if (prvIsSetEmployee)
            {
                string serial;
                var result = DoWork(
                   () =>
                   {
                       TiaraServerManagerPrivate.GetDeviceSerialAsyncTask(prvTerminalName);
                   },
                   out serial,
                   "GetSerialNumber",
                   ExpectedResult.GetSerialNumber);
                prvIsSetEmployee = false;
            }
            return Result.Done;
        }

        /// <summary>
        /// Returns a fixed list of identification modes, including Repeater, without asking the
        /// terminal.
        /// </summary>
        public override Result GetSupportedIdentificationMode(out List<IdentificationMode> modes)
        {
            modes = new List<IdentificationMode> 
            {
                IdentificationMode.EmployeeFinger,
                IdentificationMode.EmployeePassword,
                IdentificationMode.EmployeeCard,
                IdentificationMode.EmployeeFingerPassword,
                IdentificationMode.EmployeeFingerCard,
                IdentificationMode.EmployeeFingerCardPassword,
                IdentificationMode.EmployeeCardFinger,
                IdentificationMode.EmployeeCardPassword,
                IdentificationMode.EmployeeCardFingerPassword,
                IdentificationMode.EmployeeId,
                IdentificationMode.EmployeeFingerId,
                IdentificationMode.EmployeeIdFinger,
                IdentificationMode.EmployeeIdPassword,
                IdentificationMode.EmployeePasswordId,
                IdentificationMode.EmployeeIdFingerPassword,
                IdentificationMode.EmployeeIdPasswordFinger,
                IdentificationMode.EmployeeCardFace,
                IdentificationMode.EmployeeCardFingerID,
                IdentificationMode.EmployeeCardIDFinger,
                IdentificationMode.EmployeeIdCard, 
                IdentificationMode.EmployeeIdCardFinger,
                IdentificationMode.EmployeeCardIDFingerPassword,
                IdentificationMode.EmployeeCardFingerPasswordID,
                IdentificationMode.EmployeeCardFingerIDPassword,
                IdentificationMode.EmployeeCardIDPasswordFinger,
                IdentificationMode.EmployeeCardPasswordFingerID,
                IdentificationMode.EmployeeCardPasswordIDFinger,
                IdentificationMode.Repeater,
                IdentificationMode.EmployeeFace, 
                 IdentificationMode.EmployeeFingerPasswordID, 
                 IdentificationMode.EmployeeFingerIDPassword,
                 IdentificationMode.EmployeeIdFingerCard, 
                 IdentificationMode.EmployeeIdCardFingerPassword,
                 IdentificationMode.EmployeeCardId,
                 IdentificationMode.EmployeeIdCardPassword,
                 IdentificationMode.EmployeeIdFingerCardPassword

            };
            return Result.Done;
        }

        /// <summary>
        /// Card patterns are never sent to this terminal type.
        /// </summary>
        public override Result SendCardPattern(List<SmartCardKey> keys)
        {
            return Result.NotSupported;
        }

        #endregion

        /// <summary>
        /// Fills in the terminal name from the DeviceName setting on first use, then builds
        /// "name:port". For example, the name Gate1 and port 9000 give "Gate1:9000".
        /// </summary>
        public override string UniqueKey
        {
            get
            {
                if (string.IsNullOrEmpty(prvTerminalName))
                {
                    prvTerminalName = (string)GetValue("DeviceName");
                }
                return $"{prvTerminalName}:{(ushort)prvPort}";
            }
        }

        public override Version Version => new Version(1,0,0,0);

        /// <summary>
        /// Captures an identification sample from the terminal by remote request. Fingerprint and
        /// card serial are handled; every other type sets identificationInfo to null and returns
        /// NotSupported.
        /// </summary>
        public override Result GeIdentificationFormTerminal(long employeeCode, byte fingerID, DeviceIdentificationType identificationType, ref TerminalIdentificationInfo identificationInfo)
        {
            var result = Result.NotSupported;
            switch (identificationType)
            {
                case DeviceIdentificationType.FingerId:
                    // The capture request and its wait go through DoWork with a timeout argument
                    // of 10000. The reply, or null, comes back in remoteFingerprint.
                    result = DoWork<RemoteHardwareFingerprint>(
                        () =>
                        {
                            TiaraServerManagerPrivate.RemoteFingerprintRequestAsyncTask(prvTerminalName,
                                (byte)RemoteHardwareOption.Capture);                          
                        },                
                        out var remoteFingerprint,
                        "GeIdentificationFormTerminal",
                        ExpectedResult.GetIdentificationFormTerminal,10000);

                    // A 126x146 "No Image" placeholder is drawn and saved as JPEG into Image every
                    // time, whether or not a fingerprint arrived.
                    var image = new Bitmap(126,146);
                    using (Graphics gfx = Graphics.FromImage(image))
                    using (Font font = new Font("Arial", 15))
                    {
                        gfx.FillRectangle(new SolidBrush(Color.FromArgb(153,217,234)), new RectangleF(0, 0, 126, 146));
                        gfx.DrawString("No", font, Brushes.Red, new PointF(55, 50));                     
                        gfx.DrawString("Image", font, Brushes.Red, new PointF(40, 70));
                    }

                    using (var memoryStream = new MemoryStream())
                    {
                        image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                        identificationInfo.Image = memoryStream.ToArray();
                    }

                    // With no fingerprint, only the placeholder image changes, and the DoWork
                    // result is returned.
                    if (remoteFingerprint != null)
                    {
                        // StateData holds the sample kept by an earlier call. When present, this
                        // call verifies the new sample against it instead of storing a new one.
                        if (identificationInfo.StateData != null)
                        {
                            using (var unmanagedMemoryScope = UnmanegedMemoryScope.Begin())
                            {
                                // Both samples are converted with the same template format and
                                // finger ID. The converted data is used only inside this scope's
                                // using block.
                                var exportDataSample = UCBioApi.ConvertToExportData(remoteFingerprint.Fingerprint, this.TemplateFormat, (FingerID)fingerID, unmanagedMemoryScope);
                                var exportDataTemplet = UCBioApi.ConvertToExportData(identificationInfo.StateData, this.TemplateFormat, (FingerID)fingerID, unmanagedMemoryScope);

                                // Quality always comes from the new sample, whether or not the two
                                // samples match.
                                identificationInfo.Quality = UCBioApi.GetQuality(exportDataSample);


                                UcbioApi.SetTemplateFormat(this.TemplateFormat);
                                var fingerprintDataSource = UcbioApi.ConvertToFingerprintData(exportDataSample);
                                var fingerprintDataSource2 = UcbioApi.ConvertToFingerprintData(exportDataTemplet);

                                // IdentificationInfo is built only when the two samples match. A
                                // mismatch leaves it unchanged, and the DoWork result is still
                                // returned.
                                if (UcbioApi.Equals(fingerprintDataSource, fingerprintDataSource2))
                                {
                                    identificationInfo.IdentificationInfo = new IdentificationInfo();
                                    identificationInfo.IdentificationInfo.IdentificationType = DeviceIdentificationType.FingerId;
                                    // The stored and new samples are combined into one export and
                                    // tagged with the employee code cast to uint. Codes above
                                    // 4,294,967,295 keep only their low 32 bits, so 4,294,967,297
                                    // becomes 1.
                                    identificationInfo.IdentificationInfo.IdentificationData =
                                        UCBioApi.ConvertToArray(
                                            UCBioApi.ConvertToExportData(identificationInfo.StateData, remoteFingerprint.Fingerprint, this.TemplateFormat,(FingerID)fingerID, unmanagedMemoryScope)
                                            ,(uint)employeeCode
                                            );
                                }
                            }
                        }
                        else
                        {
                            // This is the first call of the pair. It records the quality and keeps
                            // the raw sample in StateData so the next call can compare against it.
                            using (var unmanagedMemoryScope = UnmanegedMemoryScope.Begin())
                            {
                                var exportDataSample = UCBioApi.ConvertToExportData(remoteFingerprint.Fingerprint, this.TemplateFormat, (FingerID)fingerID, unmanagedMemoryScope);
                                identificationInfo.Quality = UCBioApi.GetQuality(exportDataSample);
                                identificationInfo.StateData = remoteFingerprint.Fingerprint;
                            }
                        }

                    }
                break;
                case DeviceIdentificationType.SmartCardSN:
                    // Requests a card read with the same 10000 timeout argument. The card serial
                    // comes back as a string, or null.
                    result = DoWork<string>(
                        () =>
                        {
                            TiaraServerManagerPrivate.RemoteCardRequestAsyncTask(prvTerminalName,
                                (byte)RemoteHardwareOption.Capture);
                        },
                        out var card,
                        "GeIdentificationFormTerminal",
                        ExpectedResult.GetIdentificationFormTerminal,10000);
                    // A null card leaves identificationInfo as it was. Otherwise the single serial
                    // is packed into binary identification data.
                    if (card != null)
                    {
                        identificationInfo.IdentificationInfo = new IdentificationInfo
                        {
                            IdentificationData = CommonUtility.ConvertCardsToBinary(new[] { card }),
                            IdentificationType = identificationType
                        };

                    }
                    break;
                case DeviceIdentificationType.EmployeeId:
                     // Because identificationInfo is passed by ref, the caller's own variable is
                     // set to null here and in the cases below.
                     identificationInfo = null;
                     result = Result.NotSupported;
                    break;
                case DeviceIdentificationType.FingerAndCard:
                     identificationInfo = null;
                     result = Result.NotSupported;
                    break;

                default:
                    identificationInfo = null;
                    result = Result.NotSupported;
                    break;
            }
            return result;

        }

    }

}
