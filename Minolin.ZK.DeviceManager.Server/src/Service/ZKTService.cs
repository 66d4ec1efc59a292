/*
 * Implements the HTTP endpoints a device polls, turning each request into an event for the host
 * and each event's outcome into a plain-text reply. GetCdata answers the options handshake,
 * PostCdata takes uploaded tables, GetRequest hands out queued commands and DeviceCommand receives
 * their results. Each method copies the event field to a local before the null check, so an
 * unsubscribe between the check and the call cannot leave it null. In GetCdata, GetRequest and the
 * PostCdata table cases, a Result of Faild, Unauthorized or anything else other than Success
 * becomes HTTP 500, 401 or 403 with an empty body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using Solmevel.ServiceModel;
using System.Net;
using System.Text;

namespace Minolin.ZK.DeviceManager.Server.Service {
	public class ZKTService:WcfSingletonService<IZKTService,WebHttpBinding>,IZKTService {
		//			Phase 1
		public event EventHandler<ConfigInfoRequiredEventArgs> ConfigInfoRequired;
		public event EventHandler<DataAvailableEventArgs<AttendanceData>> AttendanceDataAvailable;
		public event EventHandler<DataAvailableEventArgs<OperationLogData>> OperationLogDataAvailable;
		public event EventHandler<DataAvailableEventArgs<AttendancePhoto>> AttendancePhotoDataAvailable;
		public event EventHandler<DataAvailableEventArgs<UserInfo>> UserInfoAvailable;

		//			Phase 2
		public event EventHandler<CommandRequiredEventArgs> CommandRequired;
		public event EventHandler<DeviceInfoEventArgs> DeviceInfo;
		public event EventHandler<CommandResultEventArgs> CommandResult;

		public ZKTService(string address,BindingOptionsClass bindingOptions)
			:base(address,bindingOptions,null) {}

		/// <summary>
		/// Must run inside a WCF operation, since it reads WebOperationContext.Current. It sets the
		/// reply's content type and returns an empty buffer for the caller to write into.
		/// </summary>
		private MemoryStream PrepareRespose() {
			OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
			response.ContentType = "text/plain";
			return new MemoryStream();
		}

		/// <summary>
		/// Raises ConfigInfoRequired so a handler can fill in the options, then writes them as
		/// name=value lines, each ended by '\n'.
		/// </summary>
		public System.IO.Stream GetCdata(string serialNumber,string options,string version,int languageID) {
			Program.Logger.AddLog($"GetCdata1 serialNumber ={serialNumber}", Solmevel.LoggingLevel.Trace);
			OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
			MemoryStream responseStream = PrepareRespose();
			StreamWriter responseWriter = new StreamWriter(responseStream,Encoding.ASCII);
			ConfigInfoRequiredEventArgs e = new ConfigInfoRequiredEventArgs(serialNumber,options,version,languageID);
			var ConfigInfoRequired = this.ConfigInfoRequired;
			if(ConfigInfoRequired != null) {
				ConfigInfoRequired(this,e);
			}
			// A body is written only on Success; the other branches return the still empty stream
			// with just a status code.
			if(e.Result == Result.Success) {
				Program.Logger.AddLog($"GetCdata2 serialNumber ={serialNumber}", Solmevel.LoggingLevel.Trace);
				responseWriter.Write("GET OPTION FROM:");
				responseWriter.Write(serialNumber);
				responseWriter.Write('\n');

				responseWriter.Write("Stamp=");
				responseWriter.Write(e.AccessLogTimeStamp);
				responseWriter.Write('\n');

				responseWriter.Write("OpStamp=");
				responseWriter.Write(e.OperationLogTimeStamp);
				responseWriter.Write('\n');

				responseWriter.Write("PhotoStamp=");
				responseWriter.Write(e.PhotoLogTimeStamp);
				responseWriter.Write('\n');

				responseWriter.Write("ErrorDelay=");
				responseWriter.Write(e.ErrorDelay.ToString());
				responseWriter.Write('\n');

				responseWriter.Write("Delay=");
				responseWriter.Write(e.Delay.ToString());
				responseWriter.Write('\n');

				responseWriter.Write("TimeZone=");
				// Hours become whole minutes, e.g. 4.5 is sent as 270 and 3.5 as 210; the cast
				// truncates any fraction of a minute.
				responseWriter.Write((int)(e.TimeZone * 60));
				responseWriter.Write('\n');

				responseWriter.Write("TransTimes=");
				if(e.TransTimes != null && e.TransTimes.Count > 0) {
					bool first = true;
					// At most ten times are sent, joined by ';', e.g. 08:30 and 17:00 give
					// '08:30;17:00'. A null or empty list leaves the value blank.
					for(int i = 0; i < 10 && i < e.TransTimes.Count; i++) {
						if(!first)
							responseWriter.Write(";");
						responseWriter.Write(e.TransTimes[i].ToString("hh\\:mm"));
						first = false;
					}
				}
				responseWriter.Write('\n');

				responseWriter.Write("TransInterval=");
				responseWriter.Write(e.TransInterval.ToString());
				responseWriter.Write('\n');

				responseWriter.Write("TransFlag=");
				// Writes one digit per non-None TableFlag value in ascending numeric order, 1 when
				// that flag is set in TransFlags, followed by a fixed '00'. With four values and
				// only the first and third set, the line reads TransFlag=101000.
				TableFlag[] tableFlags = (TableFlag[])Enum.GetValues(typeof(TableFlag));
				foreach(TableFlag flag in tableFlags.Where(n => n != TableFlag.None).OrderBy(n => n)){
					if((e.TransFlags & flag) == 0)
						responseWriter.Write("0"); 
					else
						responseWriter.Write("1"); 
				}
				responseWriter.Write("00");
				responseWriter.Write('\n');

				responseWriter.Write("Realtime=");
				responseWriter.Write(e.RealTimeEnable?"1":"0");
				responseWriter.Write('\n');

				responseWriter.Write("Encrypt=");
				responseWriter.Write(e.EnableEncryption?"1":"0");
				responseWriter.Write('\n');

				// ServerVer is left out entirely when no version is given.
				if(!string.IsNullOrEmpty(e.ServerVersion)) {
					responseWriter.Write("ServerVer=");
					responseWriter.Write(e.ServerVersion);
					responseWriter.Write('\n');
				}
				if(e.DataTypeTimeStamps != null) {
					foreach(KeyValuePair<Table,string> timeStamp in e.DataTypeTimeStamps) {
						// StreamWriter.Write(object) writes the enum's name, so a USERINFO key
						// gives a line such as USERINFOStamp=value.
						responseWriter.Write(timeStamp.Key);
						responseWriter.Write("Stamp");
						responseWriter.Write("=");
						responseWriter.Write(timeStamp.Value);
						responseWriter.Write('\n');
					}
				}
				// Flushes the writer so the stream holds every byte, copies the bytes out only for
				// the trace log, then rewinds so WCF sends from the start.
				responseWriter.Flush();
				responseStream.Position = 0;
				byte[] bytes = new byte[responseStream.Length];
				responseStream.Read(bytes,0,bytes.Length);
				Program.Logger.AddLog($"GetCdata3 serialNumber = {serialNumber} Send : {Encoding.ASCII.GetString(bytes)}", Solmevel.LoggingLevel.Trace);
				responseStream.Position = 0;

			} else if(e.Result == Result.Faild) {
				response.StatusCode = HttpStatusCode.InternalServerError;
			} else if(e.Result == Result.Unauthorized) {
				response.StatusCode = HttpStatusCode.Unauthorized;
			} else {
				response.StatusCode = HttpStatusCode.Forbidden;
			}
			return responseStream;
		}
		/// <summary>
		/// Dispatches an uploaded table to the matching event by the table query value. The event
		/// args parse the body themselves through Initialize.
		/// </summary>
		public System.IO.Stream PostCdata(string serialNumber,string table,string stamp,Stream body) {
			Program.Logger.AddLog($"PostCdata1 serialNumber ={serialNumber} Table:{table}", Solmevel.LoggingLevel.Trace);
			OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
			MemoryStream responseStream = PrepareRespose();
			StreamWriter responseWriter = new StreamWriter(responseStream,Encoding.ASCII);
			Table tableType = Table.None;
			try {
				// Enum.Parse is case-sensitive. An unknown or null table name is answered OK at
				// once, without reading the body or raising any event.
				tableType = (Table)Enum.Parse(typeof(Table),table);
			} catch {
				responseWriter.Write("OK");
				responseWriter.Flush();
				responseStream.Position = 0;
				return responseStream;
			}
			// SMS, USER_SMS and FINGERTMP are accepted without a handler, as is any table whose
			// event has no subscriber. All of these reach the OK fallback below.
			switch(tableType) {
				case Table.ATTLOG: {
						var AttendanceDataAvailable = this.AttendanceDataAvailable;
						if(AttendanceDataAvailable != null) {
							DataAvailableEventArgs<AttendanceData> e = new DataAvailableEventArgs<AttendanceData>();
							e.Initialize(serialNumber,stamp,body);
							AttendanceDataAvailable(this,e);
							// Success writes OK. The other results set an error status and leave
							// the body empty, and that status keeps the fallback below from adding
							// OK.
							switch(e.Result) {
								case Result.Success:
									responseWriter.Write("OK");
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
					}
				case Table.OPERLOG: {
						var OperationLogDataAvailable = this.OperationLogDataAvailable;
						if(OperationLogDataAvailable != null) {
							DataAvailableEventArgs<OperationLogData> e = new DataAvailableEventArgs<OperationLogData>();
							e.Initialize(serialNumber,stamp,body);
							OperationLogDataAvailable(this,e);
							switch(e.Result) {
								case Result.Success:
									responseWriter.Write("OK");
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
					}
				case Table.ATTPHOTO: {
						var AttendancePhotoDataAvailable = this.AttendancePhotoDataAvailable;
						if(AttendancePhotoDataAvailable != null) {
							DataAvailableEventArgs<AttendancePhoto> e = new DataAvailableEventArgs<AttendancePhoto>();
							e.Initialize(serialNumber,stamp,body);
							AttendancePhotoDataAvailable(this,e);
							switch(e.Result) {
								case Result.Success:
									responseWriter.Write("OK");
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
					}
				case Table.SMS:
					break;
				case Table.USER_SMS:
					break;
				case Table.USERINFO: {
						var UserInfoAvailable = this.UserInfoAvailable;
						if(UserInfoAvailable != null) {
							DataAvailableEventArgs<UserInfo> e = new DataAvailableEventArgs<UserInfo>();
							e.Initialize(serialNumber,stamp,body);
							UserInfoAvailable(this,e);
							switch(e.Result) {
								case Result.Success:
									responseWriter.Write("OK");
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
					}
				case Table.FINGERTMP:
					break;
			}
			responseWriter.Flush();
			// A status no handler set reads OK, or 0 on a host that fills it in only when it sends.
			if(responseStream.Length == 0 && (response.StatusCode == HttpStatusCode.OK || response.StatusCode == 0)) {
				responseWriter.Write("OK");
				responseWriter.Flush();
			}
			responseStream.Position = 0;
			byte[] bytes = new byte[responseStream.Length];
			responseStream.Read(bytes,0,bytes.Length);
			responseStream.Position = 0;
			Program.Logger.AddLog($"PostCdata3 serialNumber = {serialNumber} Send : {Encoding.ASCII.GetString(bytes)}", Solmevel.LoggingLevel.Trace);
			return responseStream;
		}
		/// <summary>
		/// Handles a device's command poll. An INFO string, when present, is parsed and raised as
		/// DeviceInfo first; then CommandRequired collects the commands to send.
		/// </summary>
		public System.IO.Stream GetRequest(string serialNumber,string info) {
			Program.Logger.AddLog($"GetRequest1 serialNumber ={serialNumber} Info{info}", Solmevel.LoggingLevel.Trace);
			if(!string.IsNullOrEmpty(info)) {
				var DeviceInfo = this.DeviceInfo;
				if(DeviceInfo != null) {
					DeviceInfo(this,new DeviceInfoEventArgs(serialNumber,info));
				}
			}
			OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
			MemoryStream responseStream = PrepareRespose();
			StreamWriter responseWriter = new StreamWriter(responseStream,Encoding.ASCII);
			var CommandRequired = this.CommandRequired;
			CommandRequiredEventArgs e = new CommandRequiredEventArgs(serialNumber);
			if(CommandRequired != null) {
				CommandRequired(this,e);
			}
			if(e.Result == Result.Success) {
				// With nothing queued the reply is OK. Otherwise each command's ToString text is
				// written back to back, with no separator added here.
				if(e.Commands == null || e.Commands.Count == 0) {
					responseWriter.Write("OK");
				} else {
					foreach(var command in e.Commands) {
						responseWriter.Write(command.ToString());
					}
				}
				responseWriter.Flush();
				responseStream.Position = 0;
			}else if(e.Result == Result.Faild) {
				response.StatusCode = HttpStatusCode.InternalServerError;
			} else if(e.Result == Result.Unauthorized) {
				response.StatusCode = HttpStatusCode.Unauthorized;
			} else {
				response.StatusCode = HttpStatusCode.Forbidden;
			}
			// On the error branches the stream is still empty and at position 0, so the log copy
			// reads nothing.
			byte[] bytes = new byte[responseStream.Length];
			responseStream.Read(bytes,0,bytes.Length);
			responseStream.Position = 0;
			Program.Logger.AddLog($"GetRequest2 serialNumber = {serialNumber} Send : {Encoding.ASCII.GetString(bytes)}", Solmevel.LoggingLevel.Trace);
			return responseStream;
		}
		/// <summary>
		/// Receives a device's report on an executed command. The raw body is handed to
		/// CommandResultEventArgs for the subscribers, and the reply is always OK whatever they do.
		/// </summary>
		public System.IO.Stream DeviceCommand(string serialNumber,System.IO.Stream body) {
			Program.Logger.AddLog($"DeviceCommand1 serialNumber ={serialNumber}", Solmevel.LoggingLevel.Trace);
			var CommandResult = this.CommandResult;
			if(CommandResult != null) {
				CommandResult(this,new CommandResultEventArgs(serialNumber,body));
			}
			MemoryStream responseStream = PrepareRespose();
			StreamWriter responseWriter = new StreamWriter(responseStream,Encoding.ASCII);
			responseWriter.Write("OK");
			responseWriter.Flush();
			responseStream.Position = 0;

			byte[] bytes = new byte[responseStream.Length];
			responseStream.Read(bytes,0,bytes.Length);
			responseStream.Position = 0;
			Program.Logger.AddLog($"DeviceCommand2 serialNumber = {serialNumber} Send : {Encoding.ASCII.GetString(bytes)}", Solmevel.LoggingLevel.Trace);
			return responseStream;
		}
	}
}
