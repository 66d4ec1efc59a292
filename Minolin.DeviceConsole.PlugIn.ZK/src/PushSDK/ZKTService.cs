/*
 * Serves a plain-text HTTP endpoint over WebHttpBinding that turns each incoming request into one
 * of the class's events, then turns the event arguments the handlers filled in into the reply.
 * GetCdata, PostCdata, GetRequest and DeviceCommand each build their reply in a fresh MemoryStream
 * from PrepareRespose, write ASCII text into it and rewind it before returning it. GetCdata,
 * PostCdata and GetRequest read back a Result from their arguments: on success they write text,
 * and otherwise they leave the body empty and set the status to 500 for Faild, 401 for
 * Unauthorized and 403 for anything else. Every operation reads WebOperationContext.Current or
 * OperationContext.Current, so it works only while a WCF call is running.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.IO;
using System.Net;
using Minolin.DeviceConsole.PlugIn.ZK.PushSDK;
using Solmevel.ServiceModel;
using System.Text;
using System.Linq;
using System.Collections.Generic;

namespace Minolin.DeviceConsole.PlugIn.ZK.PushSDK
{

    public class ZKTService : WcfSingletonService<IZKTService, WebHttpBinding>, IZKTService
    {
        /// <summary>
        /// Handlers answer by setting properties on the argument objects, and the raising method
        /// reads those properties right after the invoke returns, so a handler must set them before
        /// it returns.
        /// </summary>
        public event EventHandler<ConfigInfoRequiredEventArgs> ConfigInfoRequired;
        public event EventHandler<DataAvailableEventArgs<AttendanceData>> AttendanceDataAvailable;
        public event EventHandler<DataAvailableEventArgs<OperationLogData>> OperationLogDataAvailable;
        public event EventHandler<DataAvailableEventArgs<AttendancePhoto>> AttendancePhotoDataAvailable;
        public event EventHandler<DataAvailableEventArgs<UserInfo>> UserInfoAvailable;
        public event EventHandler<CommandRequiredEventArgs> CommandRequired;
        public event EventHandler<DeviceInfoEventArgs> DeviceInfo;
        public event EventHandler<CommandResultEventArgs> CommandResult;

        /// <summary>
        /// The address and binding options go straight to the base class, and the third base
        /// argument is null.
        /// </summary>
        public ZKTService(string address, BindingOptionsClass bindingOptions) : base(address, bindingOptions, null) { }
        /// <summary>
        /// Sets the current response's content type to text/plain and returns an empty stream at
        /// position zero, so it must run inside an operation.
        /// </summary>
        private MemoryStream PrepareRespose()
        {
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            response.ContentType = "text/plain";
            MemoryStream result = new MemoryStream();

            return result;
        }
        /// <summary>
        /// Builds the option block as key=value lines ended by '\n', using values that
        /// ConfigInfoRequired handlers put into the arguments.
        /// </summary>
        public Stream GetCdata(string serialNumber, string options, string version, int languageID)
        {
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            MemoryStream result = PrepareRespose();
            // The writer is only flushed and never disposed, because disposing it would also close
            // result, which is the stream this method returns.
            StreamWriter sw = new StreamWriter(result, ASCIIEncoding.ASCII);
            ConfigInfoRequiredEventArgs configInfoRequired = new ConfigInfoRequiredEventArgs(serialNumber, options, version, languageID);
            // With no handler attached, Result keeps the value the constructor gave it, and that
            // value alone picks the branch below.
            ConfigInfoRequired?.Invoke(this, configInfoRequired);
            if (configInfoRequired.Result == Result.Success)
            {
                sw.Write("GET OPTION FROM:");
                sw.Write(serialNumber);
                sw.Write('\n');
                sw.Write("Stamp=");
                sw.Write(configInfoRequired.AccessLogTimeStamp);
                sw.Write('\n');
                sw.Write("OpStamp=");
                sw.Write(configInfoRequired.OperationLogTimeStamp);
                sw.Write('\n');
                sw.Write("PhotoStamp=");
                sw.Write(configInfoRequired.PhotoLogTimeStamp);
                sw.Write('\n');
                sw.Write("ErrorDelay=");
                sw.Write(configInfoRequired.ErrorDelay.ToString());
                sw.Write('\n');
                sw.Write("Delay=");
                sw.Write(configInfoRequired.Delay.ToString());
                sw.Write('\n');
                sw.Write("TimeZone=");
                // Hours are turned into whole minutes and truncated toward zero, so 5.5 writes 330
                // and -3.5 writes -210.
                sw.Write((int)(configInfoRequired.TimeZone * 60));
                sw.Write('\n');
                sw.Write("TransTimes=");
                // A null or empty list still writes the key, so the line reads "TransTimes=" with
                // no value.
                if (configInfoRequired.TransTimes != null && configInfoRequired.TransTimes.Count > 0)
                {
                    bool first = true;
                    // At most the first ten entries are written, joined by ';' with none before
                    // the first, for example "08:00;12:30".
                    for (int i = 0; i < 10 && i < configInfoRequired.TransTimes.Count; i++)
                    {
                        if (!first)
                        {
                            sw.Write(";");
                        }
                        // The escaped colon gives a literal ':', and hh is the hours component, so
                        // a span of 1 day 2 hours writes "02:00" and drops the day.
                        sw.Write(configInfoRequired.TransTimes[i].ToString(@"hh\:mm"));
                        first = false;
                    }
                }
                sw.Write('\n');
                sw.Write("TransInterval=");
                sw.Write(configInfoRequired.TransInterval.ToString());
                sw.Write('\n');
                sw.Write("TransFlag=");
                TableFlag[] tableFlags = (TableFlag[])(Enum.GetValues(typeof(TableFlag)));
                // Writes one digit for each TableFlag value other than None, in ascending numeric
                // order, and the digit is 1 when TransFlags shares any bit with that value. With
                // three such values A<B<C and TransFlags holding A and C, the line reads
                // "TransFlag=10100" once the two trailing zeros are added.
                foreach (var tableFlag in tableFlags.Where(n => n != TableFlag.None).OrderBy(n => n))
                {
                    if ((configInfoRequired.TransFlags & tableFlag) == 0)
                    {
                        sw.Write("0");
                    }
                    else
                    {
                        sw.Write("1");
                    }
                }
                sw.Write("00");
                sw.Write('\n');
                sw.Write("Realtime=");
                sw.Write(configInfoRequired.RealTimeEnable ? "1" : "0");
                sw.Write('\n');
                sw.Write("Encrypt=");
                sw.Write(configInfoRequired.EnableEncryption ? "1" : "0");
                sw.Write('\n');
                // The ServerVer line appears only when a non-empty version was supplied.
                if (!string.IsNullOrEmpty(configInfoRequired.ServerVersion))
                {
                    sw.Write("ServerVer=");
                    sw.Write(configInfoRequired.ServerVersion);
                    sw.Write('\n');
                }

                if (configInfoRequired.DataTypeTimeStamps != null)
                {
                    // Each key is written by its enum name, so an ATTLOG entry with value v
                    // becomes "ATTLOGStamp=v". Lines come in the dictionary's enumeration order.
                    foreach (KeyValuePair<Table, string> keyValuePair in configInfoRequired.DataTypeTimeStamps)
                    {
                        sw.Write(keyValuePair.Key);
                        sw.Write("Stamp");
                        sw.Write("=");
                        sw.Write(keyValuePair.Value);
                        sw.Write('\n');
                    }
                }

                sw.Flush();
                result.Position = 0;
                byte[] forSentArray = new byte[result.Length];
                result.Read(forSentArray, 0, forSentArray.Length);
                // The read above leaves Position at the end, and this rewind lets the host send
                // the body from its first byte.
                result.Position = 0;
            }
            else if (configInfoRequired.Result == Result.Faild)
            {
                // In the failure branches nothing is written, so the reply is the status code with
                // an empty body.
                response.StatusCode = HttpStatusCode.InternalServerError;
            }
            else if (configInfoRequired.Result == Result.Unauthorized)
            {
                response.StatusCode = HttpStatusCode.Unauthorized;
            }
            else
            {
                response.StatusCode = HttpStatusCode.Forbidden;
            }

            return result;
        }
        /// <summary>
        /// Reads the caller's address from the remote-endpoint property of the current incoming
        /// message.
        /// </summary>
        public string GetClientIP()
        {
            OperationContext context = OperationContext.Current;
            MessageProperties prop = context.IncomingMessageProperties;
            RemoteEndpointMessageProperty endpoint = prop[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            string ip_address = endpoint.Address;
            return ip_address;
        }
        /// <summary>
        /// Takes uploaded records for the table named by the table argument and hands the raw body
        /// to the event for that table. The reply is "OK" on success or when nothing handled the
        /// upload, and an empty body with an error status when a handler reports failure.
        /// </summary>
        public Stream PostCdata(string serialNumber, string table, string stamp, Stream body)
        {
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            MemoryStream result = PrepareRespose();
            StreamWriter sw = new StreamWriter(result, System.Text.ASCIIEncoding.ASCII);

            Table tableValue = Table.None;
            try
            {
                // Enum.Parse is case-sensitive. A numeric string also parses, and a number with no
                // matching case falls to default below.
                tableValue = (Table)Enum.Parse(typeof(Table), table);
            }
            catch
            {
                // A table name that does not parse, including null, gets "OK" and raises no event.
                sw.Write("OK");
                sw.Flush();
                result.Position = 0;

                return result;
            }

            switch (tableValue)
            {
                case Table.ATTLOG:
                    // Each handler is copied to a local before the null check, so a subscriber
                    // removed on another thread between the check and the call cannot cause a null
                    // invoke.
                    EventHandler<DataAvailableEventArgs<AttendanceData>> attendanceDataAvailable = AttendanceDataAvailable;
                    if (attendanceDataAvailable != null)
                    {
                        DataAvailableEventArgs<AttendanceData> newData = new DataAvailableEventArgs<AttendanceData>();
                        newData.Initialize(serialNumber, stamp, body);
                        attendanceDataAvailable(this, newData);
                        // Only Success writes text. The other results set a non-OK status and
                        // leave the body empty, so the fallback below adds nothing.
                        switch (newData.Result)
                        {
                            case Result.Success:
                                sw.Write("OK");
                                break;
                            case Result.Faild:
                                response.StatusCode = HttpStatusCode.InternalServerError;
                                break;
                            case Result.Unauthorized:
                                response.StatusCode = HttpStatusCode.Unauthorized;
                                break;
                            default:
                                response.StatusCode = HttpStatusCode.Forbidden;
                                break;
                        }
                    }
                    break;
                case Table.OPERLOG:
                    EventHandler<DataAvailableEventArgs<OperationLogData>> operationLogDataAvailable = OperationLogDataAvailable;
                    if (operationLogDataAvailable != null)
                    {
                        DataAvailableEventArgs<OperationLogData> newData = new DataAvailableEventArgs<OperationLogData>();
                        newData.Initialize(serialNumber, stamp, body);
                        operationLogDataAvailable(this, newData);
                        switch (newData.Result)
                        {
                            case Result.Success:
                                sw.Write("OK");
                                break;
                            case Result.Faild:
                                response.StatusCode = HttpStatusCode.InternalServerError;
                                break;
                            case Result.Unauthorized:
                                response.StatusCode = HttpStatusCode.Unauthorized;
                                break;
                            default:
                                response.StatusCode = HttpStatusCode.Forbidden;
                                break;
                        }
                    }
                    break;
                case Table.ATTPHOTO:
                    EventHandler<DataAvailableEventArgs<AttendancePhoto>> attendancePhotoDataAvailable = AttendancePhotoDataAvailable;
                    if (attendancePhotoDataAvailable != null)
                    {
                        DataAvailableEventArgs<AttendancePhoto> newData = new DataAvailableEventArgs<AttendancePhoto>();
                        newData.Initialize(serialNumber, stamp, body);
                        attendancePhotoDataAvailable(this, newData);
                        switch (newData.Result)
                        {
                            case Result.Success:
                                sw.Write("OK");
                                break;
                            case Result.Faild:
                                response.StatusCode = HttpStatusCode.InternalServerError;
                                break;
                            case Result.Unauthorized:
                                response.StatusCode = HttpStatusCode.Unauthorized;
                                break;
                            default:
                                response.StatusCode = HttpStatusCode.Forbidden;
                                break;
                        }
                    }
                    break;
                // SMS, USER_SMS, FINGERTMP, and any parsed table without its own case, raise no
                // event and reach the fallback, so they are answered "OK".
                case Table.SMS:
                    break;
                case Table.USER_SMS:
                    break;
                case Table.USERINFO:
                    EventHandler<DataAvailableEventArgs<UserInfo>> userInfoAvailable = UserInfoAvailable;
                    if (userInfoAvailable != null)
                    {
                        DataAvailableEventArgs<UserInfo> newData = new DataAvailableEventArgs<UserInfo>();
                        newData.Initialize(serialNumber, stamp, body);
                        userInfoAvailable(this, newData);
                        switch (newData.Result)
                        {
                            case Result.Success:
                                sw.Write("OK");
                                break;
                            case Result.Faild:
                                response.StatusCode = HttpStatusCode.InternalServerError;
                                break;
                            case Result.Unauthorized:
                                response.StatusCode = HttpStatusCode.Unauthorized;
                                break;
                            default:
                                response.StatusCode = HttpStatusCode.Forbidden;
                                break;
                        }
                    }
                    break;
                case Table.FINGERTMP:
                    break;
                default:
                    break;
            }
            // The writer buffers, so it is flushed first. Otherwise result.Length could read 0
            // even after "OK" was written.
            sw.Flush();
            // A status no handler set reads OK, or 0 on a host that fills it in only when it sends.
            if (result.Length == 0 && (response.StatusCode == HttpStatusCode.OK || response.StatusCode == 0))
            {
                sw.Write("OK");
                sw.Flush();
            }
            // The Read below moves Position to the end, so the stream is rewound again before it
            // is returned.
            result.Position = 0;
            byte[] forSentArray = new byte[result.Length];
            result.Read(forSentArray, 0, forSentArray.Length);
            result.Position = 0;
            return result;
        }
        /// <summary>
        /// Answers a caller's poll for pending commands. A non-empty info string is first passed to
        /// DeviceInfo handlers, and CommandRequired is raised afterward.
        /// </summary>
        public Stream GetRequest(string serialNumber, string info)
        {
            if (!string.IsNullOrEmpty(info))
            {
                DeviceInfo?.Invoke(this, new DeviceInfoEventArgs(serialNumber, info));
            }
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            MemoryStream result = PrepareRespose();
            StreamWriter sw = new StreamWriter(result, System.Text.ASCIIEncoding.ASCII);
            EventHandler<CommandRequiredEventArgs> commandRequired = CommandRequired;
            CommandRequiredEventArgs commandRequiredData = new CommandRequiredEventArgs(serialNumber);
            // With no handler attached, Result keeps the value CommandRequiredEventArgs starts
            // with.
            commandRequired?.Invoke(this, commandRequiredData);
            if (commandRequiredData.Result == Result.Success)
            {
                // With nothing queued the reply is "OK", which stands for no commands.
                if (commandRequiredData.Commands == null || commandRequiredData.Commands.Count == 0)
                {
                    sw.Write("OK");
                }
                else
                {
                    // Each command's ToString output is written back to back, and no separator is
                    // added here, so any line ending has to come from the command text itself.
                    foreach (var item in commandRequiredData.Commands)
                    {
                        sw.Write(item.ToString());
                    }
                }
                sw.Flush();
                result.Position = 0;
            }
            else if (commandRequiredData.Result == Result.Faild)
            {
                response.StatusCode = HttpStatusCode.InternalServerError;
            }
            else if (commandRequiredData.Result == Result.Unauthorized)
            {
                response.StatusCode = HttpStatusCode.Unauthorized;
            }
            else
            {
                response.StatusCode = HttpStatusCode.Forbidden;
            }
            // In the failure branches the stream is still empty at position zero, so this read
            // copies nothing and the reply has an empty body.
            byte[] forSentArray = new byte[result.Length];
            result.Read(forSentArray, 0, forSentArray.Length);
            result.Position = 0;

            return result;
        }
        /// <summary>
        /// Passes the posted body to CommandResult handlers and always replies "OK", because no
        /// Result is read back from the arguments.
        /// </summary>
        public Stream DeviceCommand(string serialNumber, Stream body)
        {
            CommandResult?.Invoke(this, new CommandResultEventArgs(serialNumber, body));
            MemoryStream result = PrepareRespose();
            StreamWriter sw = new StreamWriter(result, System.Text.ASCIIEncoding.ASCII);
            sw.Write("OK");
            sw.Flush();
            result.Position = 0;
            byte[] forSentArray = new byte[result.Length];
            result.Read(forSentArray, 0, forSentArray.Length);
            result.Position = 0;

            return result;
        }
    }
}
