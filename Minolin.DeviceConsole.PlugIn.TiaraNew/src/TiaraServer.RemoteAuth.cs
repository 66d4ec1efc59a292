/*
 * Routes callbacks from the shared static TiaraServerManagerPrivate to the TiaraServer instance
 * registered for a terminal. It also converts identification modes and fingerprint templates
 * between local and terminal formats. The remote authentication handlers look the server up in
 * TiarasPrivate by trimmed terminal name and call the instance's On...Request method, whose
 * filled-in event args decide the answer. They then send that answer, and any message, back to the
 * terminal through the manager's async tasks. The other handlers pass the terminal's reply to
 * ProcessCallback with an ExpectedResult tag and a selector that picks the payload out of the
 * event args. ConvertIdentificationType, ConvertToBinary and ConvertFromBinary translate mode
 * codes and UCBio fingerprint data in both directions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using MinolinTiara.Api;
using MinolinTiara.Api.CallBacks;
using MinolinTiara.Api.Helpers;
using MinolinTiara.Api.Models;

namespace Minolin.DeviceConsole.PlugIn.TiaraNew {
    public abstract partial class TiaraServer : DevicePlugIn {
        private string prvTerminalName = string.Empty;
        private bool prvIsUpdateDateTime = false;

        /// <summary>
        /// Starts each instance with an unsignaled ManualResetEvent, an empty MarkValue list, a
        /// null mark count and the employee flag cleared, then reports the managed thread that ran
        /// the constructor.
        /// </summary>
        public TiaraServer() {
            prvManualResetEvent = new ManualResetEvent(false);
            prvManualResetEvent.Reset();
            prvMarkCount = null;
            prvMarkList = new List<MarkValue>();
            prvIsSetEmployee = false;

            SendMessage($"TiaraServer ThreadID:{Thread.CurrentThread.ManagedThreadId}");
        }

        /// <summary>
        /// A failed traffic-log fetch becomes a successful one with an empty Logs array, so the
        /// GetNewTraffics request completes with zero logs rather than a failure; TrafficLogModel
        /// must be non-null or the assignment throws.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemainedTrafficLogEvent(object sender, LogRequestEventArgs args) {
            if (!args.Result) {
                args.Result = true;
                args.TrafficLogModel.Logs = new TrafficLogDataModel[0];
            }
            // The selector hands the whole TrafficLogModel to ProcessCallback, including the empty
            // one created above.
            ProcessCallback(sender, args.Result, args, (n, s) => n.TrafficLogModel, ExpectedResult.GetNewTraffics);
        }

        /// <summary>
        /// Answers a terminal asking whether an admin exists. The sender must be a DeviceSender or
        /// the cast throws, and when no server is registered under the trimmed name no reply is
        /// sent at all.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemoteAuthAdminExistRequestEvent(object sender) {
            var container = (DeviceSender)sender;
            // The terminal name is trimmed before the lookup, so names are stored without padding.
            if (TiarasPrivate.TryGetValue(container.TerminalName.Trim(), out var server)) {
                var eventArgs = new DeviceAdminRequestEventArgs();
                // OnAdminRequest fills HasAdmin on the args; the flag's value after this call is
                // what the terminal receives.
                server.OnAdminRequest(eventArgs);
                // The reply is addressed with the terminal name as it arrived, untrimmed, even
                // though the lookup used the trimmed form.
                TiaraServerManagerPrivate.RemoteAuthAdminExistenceAsyncTask(container.TerminalName, eventArgs.HasAdmin);
            }
        }

        /// <summary>
        /// Verifies a password typed on a terminal against the requested user; an unknown terminal
        /// name gets no response.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemoteAuthPasswordVerifyEvent(object sender, RemoteAuthRequestEventArgs args) {
            if (TiarasPrivate.TryGetValue(args.TerminalName.Trim(), out var server)) {
                // The password text becomes bytes in the process's default encoding, so the bytes
                // the verify handler sees for non-ASCII text depend on that default.
                var eventArgs = new VerifyRequestEventArgs(Encoding.Default.GetBytes(args.RemoteAuthRequestData.Password), DeviceIdentificationType.Password, args.RemoteAuthRequestData.UserId);
                server.OnVerifyRequest(eventArgs);
                // The response pairs the UserId the terminal asked about with the IsIdentify
                // result set by OnVerifyRequest.
                TiaraServerManagerPrivate.RemoteAuthPasswordVerifyAsyncTask(
                    args.TerminalName, new RemoteAuthResponseContainer(args.RemoteAuthRequestData.UserId, eventArgs.IsIdentify));

                // Unlike the fingerprint and card paths, this message is sent whether or not
                // verification succeeded, and Users is null rather than a list of user IDs.
                // DisplayDuration is DisplayMessageDuration times 1000, so 5 becomes 5000.
                if (!string.IsNullOrEmpty(eventArgs.Message)) {
                    TiaraServerManagerPrivate.SetMessageAsyncTask(
                        args.TerminalName,
                        new MessageDataModel {
                            Message = eventArgs.Message,
                            HiddenDuration = 0,
                            DisplayDuration = DisplayMessageDuration * 1000,
                            Users = null
                        });
                }
            }
        }

        /// <summary>
        /// Handles a fingerprint captured on a terminal. A UserId of 0 means no user was named, so
        /// the server is asked to identify the print; any other UserId asks it to verify the print
        /// against that user.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemoteAuthFingerprintVerifyEvent(object sender, RemoteAuthRequestEventArgs args) {
            if (!TiarasPrivate.TryGetValue(args.TerminalName.Trim(), out var server))
                return;
            // Every UCBioApi object created with the scope belongs to it and is released when the
            // using block ends, so only the managed array from ConvertToArray is passed out of the
            // block.
            using (var ___ = UnmanegedMemoryScope.Begin()) {
                // The raw capture is wrapped as export data in the server's TemplateFormat with
                // FingerID.Unknown, since the terminal does not say which finger was used.
                var export = UCBioApi.ConvertToExportData(args.RemoteAuthRequestData.Fingerprint, server.TemplateFormat, FingerID.Unknown, ___);
                // User ID 0 is embedded in the array because the user is not yet known at this
                // point.
                var value = UCBioApi.ConvertToArray(export, 0);
                if (args.RemoteAuthRequestData.UserId == 0) {
                    var eventArgs = new IdentificationRequestEventArgs(value, DeviceIdentificationType.Fingerprint);
                    server.OnIdentificationRequest(eventArgs);
                    // Translates the mode returned by the identification handler into the
                    // terminal's numbering; a mode with no mapping yields 0.
                    var typeConvert = server.ConvertIdentificationType((int)eventArgs.IdentificationMode, false);
                    // Reads the second base-3 digit of typeConvert - 1 and requires it to be
                    // nonzero, plus a nonzero EmployeeCode. For example 4 gives (3 / 3) % 3 = 1,
                    // so it is allowed, while 10 gives (9 / 3) % 3 = 0, so it is refused. The
                    // unmapped 0 gives (-1 / 3) = 0 under C# truncating division, so it is
                    // refused.
                    var identify = ((typeConvert - 1) / 3) % 3 != 0 && eventArgs.EmployeeCode != 0;
                    // A message is shown only to the identified employee and only when
                    // identification passed.
                    if (!string.IsNullOrEmpty(eventArgs.Message) && identify) {
                        // The message goes through DoWork under the name "SendMessage" with
                        // ExpectedResult.SetMessage, instead of calling SetMessageAsyncTask
                        // directly as the other branches do.
                        server.DoWork(
                            () => TiaraServerManagerPrivate.SetMessageAsyncTask(
                                args.TerminalName,
                                new MessageDataModel {
                                    Message = eventArgs.Message,
                                    HiddenDuration = 0,
                                    DisplayDuration = DisplayMessageDuration * 1000,
                                    Users = new[] { eventArgs.EmployeeCode }
                                }),
                            "SendMessage",
                            ExpectedResult.SetMessage);
                        // Blocks the handler thread for one second after the message request is
                        // issued, before the identification result is sent.
                        Thread.Sleep(1000);
                    }

                    // Returns the employee code the handler found, even when identify is false.
                    TiaraServerManagerPrivate.RemoteAuthFingerprintVerifyAsyncTask(
                        args.TerminalName, new RemoteAuthResponseContainer(eventArgs.EmployeeCode, identify));
                } else {
                    // Verification path: the print is checked against the user the terminal named.
                    var eventArgs = new VerifyRequestEventArgs(value, DeviceIdentificationType.Fingerprint, args.RemoteAuthRequestData.UserId);
                    server.OnVerifyRequest(eventArgs);
                    // The message is shown only on a successful verify, addressed to the requested
                    // UserId.
                    if (!string.IsNullOrEmpty(eventArgs.Message) && eventArgs.IsIdentify) {
                        TiaraServerManagerPrivate.SetMessageAsyncTask(
                            args.TerminalName,
                            new MessageDataModel {
                                Message = eventArgs.Message,
                                HiddenDuration = 0,
                                DisplayDuration = DisplayMessageDuration * 1000,
                                Users = new[] { args.RemoteAuthRequestData.UserId }
                            });
                    }

                    // The response carries the EmployeeCode the verify handler left in the args,
                    // not the requested UserId.
                    TiaraServerManagerPrivate.RemoteAuthFingerprintVerifyAsyncTask(args.TerminalName, new RemoteAuthResponseContainer(eventArgs.EmployeeCode, eventArgs.IsIdentify));
                }
            }
        }

        private static void TiaraServerManagerPrivate_RemoteAuthFaceVerifyEvent(object sender, RemoteAuthRequestEventArgs args) {
        }

        /// <summary>
        /// Handles a card read on a terminal, with the same identify-or-verify split on UserId 0 as
        /// the fingerprint handler.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemoteAuthCardVerifyEvent(object sender, RemoteAuthRequestEventArgs args) {
            if (!TiarasPrivate.TryGetValue(args.TerminalName.Trim(), out var server))
                return;
            if (args.RemoteAuthRequestData.UserId == 0) {
                // The card value is passed as the default-encoding bytes of its ToString text, not
                // as a binary number.
                var eventArgs = new IdentificationRequestEventArgs(Encoding.Default.GetBytes(args.RemoteAuthRequestData.Card.ToString()), DeviceIdentificationType.Card);
                server.OnIdentificationRequest(eventArgs);
                var typeConvert = server.ConvertIdentificationType((int)eventArgs.IdentificationMode, false);
                // Same rule as the fingerprint path but on the third base-3 digit (divide by 9).
                // For example CardFunction maps to 37, giving (36 / 9) % 3 = 1, so it is allowed,
                // while 28 gives (27 / 9) % 3 = 0, so it is refused.
                var identify = ((typeConvert - 1) / 9) % 3 != 0 && eventArgs.EmployeeCode != 0;
                if (!string.IsNullOrEmpty(eventArgs.Message) && identify) {
                    TiaraServerManagerPrivate.SetMessageAsyncTask(
                        args.TerminalName,
                        new MessageDataModel {
                            Message = eventArgs.Message,
                            HiddenDuration = 0,
                            DisplayDuration = DisplayMessageDuration * 1000,
                            Users = new[] { eventArgs.EmployeeCode }
                        });
                }

                // Returns the found employee code together with the identify decision computed
                // above.
                TiaraServerManagerPrivate.RemoteAuthCardVerifyAsyncTask(
                    args.TerminalName, new RemoteAuthResponseContainer(eventArgs.EmployeeCode, identify));
            } else {
                // Verification path for a card presented against a named user.
                var eventArgs = new VerifyRequestEventArgs(
                    Encoding.Default.GetBytes(args.RemoteAuthRequestData.Card.ToString()),
                    DeviceIdentificationType.Card,
                    args.RemoteAuthRequestData.UserId);
                server.OnVerifyRequest(eventArgs);
                if (!string.IsNullOrEmpty(eventArgs.Message) && eventArgs.IsIdentify) {
                    TiaraServerManagerPrivate.SetMessageAsyncTask(
                        args.TerminalName,
                        new MessageDataModel {
                            Message = eventArgs.Message,
                            HiddenDuration = 0,
                            DisplayDuration = DisplayMessageDuration * 1000,
                            Users = new[] { args.RemoteAuthRequestData.UserId }
                        });
                }

                // Here the response echoes the requested UserId, whereas the fingerprint verify
                // branch sends the handler's EmployeeCode.
                TiaraServerManagerPrivate.RemoteAuthCardVerifyAsyncTask(args.TerminalName, new RemoteAuthResponseContainer(args.RemoteAuthRequestData.UserId, eventArgs.IsIdentify));
            }
        }

        /// <summary>
        /// Supplies a terminal with a user's profile for remote authentication: name, image,
        /// identification mode and admin level, as filled in by OnUserAuthenticationRequest.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemoteAuthUserInfoRequestEvent(object sender, UserActionEventArgs args) {
            if (!TiarasPrivate.TryGetValue(args.TerminalName.Trim(), out var server))
                return;
            var eventArgs = new UserAuthenticationRequestEventArgs(args.UserId.UserId);
            server.OnUserAuthenticationRequest(eventArgs);
            var adminLevel = 2;//user
            if (eventArgs.IsAdmin)
                adminLevel = 1; //admin
            var currentDate = new DateModel(StaticHelpers.GetEpochTime(DateTime.Now));

            // The mode is converted to terminal numbering and Inclusive is sent inverted. The
            // final flag reports the user as found only when EmployeeCode is nonzero, so an
            // employee code of 0 means the user is unknown.
            TiaraServerManagerPrivate.RemoteAuthUserInformationAsyncTask(
                args.TerminalName,
                new RemoteAuthUserInfoModel(eventArgs.EmployeeCode,
                    eventArgs.FullName,
                    eventArgs.Image,
                    server.ConvertIdentificationType((int)eventArgs.IdentificationMode, false),
                    adminLevel,
                    false,
                    false,
                    !eventArgs.Inclusive,
                    0), eventArgs.EmployeeCode != 0);
        }

        /// <summary>
        /// Reports a card number read by terminal hardware to the registered instance as an
        /// error-type message, then forwards it to ProcessCallback even when no instance matched.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemoteHardwareCardEvent(object sender, RemoteHardwareCardEventArgs args) {
            var container = (DeviceSender)sender;
            if (TiarasPrivate.TryGetValue(container.TerminalName.Trim(), out var server))
                server.SendMessage("FUK Tiara send for me Card: " + args.Card.CardNumber, MessageType.Error);
            // The selector returns null for null args, but a null Card would still throw when
            // CardNumber is read.
            ProcessCallback(sender, true, args, (n, s) => n?.Card.CardNumber, ExpectedResult.GetIdentificationFormTerminal);
        }

        private static void TiaraServerManagerPrivate_RemoteHardwareFingerprintEvent(object sender, RemoteHardwareFingerprintEventArgs args) {
            // Forwards the raw fingerprint read by the hardware to the pending
            // GetIdentificationFormTerminal request.
            ProcessCallback(sender, true, args, (n, s) => n?.Fingerprint, ExpectedResult.GetIdentificationFormTerminal);
        }

        private static void TiaraServerManagerPrivate_GetSerialEvent(object sender, DeviceSerialEventArgs args) {
            // Passes only the serial string from the device serial model to the waiting
            // GetSerialNumber request.
            ProcessCallback(sender, true, args, (n, s) => n?.DeviceSerialModel.Serial, ExpectedResult.GetSerialNumber);
        }

        private static void TiaraServerManagerPrivate_UpdateResultEvent(object sender, SetActionEventArgs args) {
            // Set-style result with no payload selector, and the only handler here that also
            // passes its own name to ProcessCallback.
            ProcessCallback(sender, args.Result, args, null, ExpectedResult.UpdateDevice, nameof(TiaraServerManagerPrivate_UpdateResultEvent));
        }

        private static void TiaraServerManagerPrivate_SetMessageEvent(object sender, SetActionEventArgs args) {
            // As with SetTimeZone and SetSettingTerminal below, only args.Result is reported,
            // because the selector is null.
            ProcessCallback(sender, args.Result, args, null, ExpectedResult.SetMessage);
        }

        private static void TiaraServerManagerPrivate_SetTimeZoneEvent(object sender, SetActionEventArgs args) {
            ProcessCallback(sender, args.Result, args, null, ExpectedResult.SetTimeZone);
        }

        /// <summary>
        /// Same failure-to-empty conversion as the new-traffic handler, completing
        /// GetFailNewTraffics with zero logs when the fetch failed.
        /// </summary>
        private static void TiaraServerManagerPrivate_RemainedFailLogEvent(object sender, LogRequestEventArgs args) {
            if (!args.Result) {
                args.Result = true;
                args.TrafficLogModel.Logs = new TrafficLogDataModel[0];
            }
            ProcessCallback(sender, args.Result, args, (n, s) => n.TrafficLogModel, ExpectedResult.GetFailNewTraffics);
        }

        /// <summary>
        /// Same conversion again, applied to the GetFailTraffics request.
        /// </summary>
        private static void TiaraServerManagerPrivate_FailLogEvent(object sender, LogRequestEventArgs args) {
            if (!args.Result) {
                args.Result = true;
                args.TrafficLogModel.Logs = new TrafficLogDataModel[0];
            }
            ProcessCallback(sender, args.Result, args, (n, s) => n.TrafficLogModel, ExpectedResult.GetFailTraffics);
        }

        private static void TiaraServerManagerPrivate_TiaraSettingsEvent(object sender, TiaraSettingsEventArgs args) {
            // Hands the terminal's settings object to the pending GetSettingTerminal request
            // together with the terminal's result flag.
            ProcessCallback(sender, args.Result, args, (n, s) => n.TiaraSettings, ExpectedResult.GetSettingTerminal);
        }

        private static void TiaraServerManagerPrivate_SetTiaraSettingsEvent(object sender, SetActionEventArgs args) {
            ProcessCallback(sender, args.Result, args, null, ExpectedResult.SetSettingTerminal);
        }

        /// <summary>
        /// Translates identification-mode codes in both directions. With fromDevice set, a terminal
        /// mode number is turned into a local code; otherwise typeID is read as an
        /// IdentificationMode and turned into a terminal number. Any value without a case returns
        /// 0. Every call in this file passes false.
        /// </summary>
        protected int ConvertIdentificationType(int typeID, bool fromDevice = false) {
            // The device-to-local table is many-to-one (46, 64 and 73 all give 9), so converting a
            // code from the device and back need not return the original number.
            if (fromDevice) {
                switch (typeID) {
                    case 1:  //Fingerprint System Manager[Allow all level users all authentications.]~P~:Finger Print~P~@Z~:Name
                        return 1;
                    case 2:  //Fingerprint Only System Manager~P~:Finger Print Name
                        return 5;
                    case 3:  //Fingerprint Only Fingerprint System Manager[Allow system manager and fingerprint users' fingerprint authentications only.]
                        return 5;
                    case 4:  //Fingerprint Or Card System Manager[Allow all level users' fingerprint and card authentications only.]
                        return 4;
                    case 5:  //Card Only System Manager[Allow to read a card number for PIS system and use card in the server]
                        return 16;
                    case 6:  //Card Only Card System Manager[Allow all level users's card authentications only.]
                        return 17;
                    case 7:  //Fingerprint Or Card Fingerprint System Manager
                        return 4;
                    case 8:  //Card Only Card System Manager
                        return 17;
                    case 9:  //Card Only Card System Manager
                        return 17;
                    case 10: //Card Only
                        return 2;
                    case 11: //Face Only System Manager[Allow all level users' face recognition and fingerprint authentications for backup.]
                        return 8;
                    case 12: //Face or Fingerprint Or Card System Manager[Allow all level users' only one face recognition is necessary, and Fingerprint or Card are allowed]
                        return 11;
                    case 13: //Face + Fingerprint or Card System Manager[Allow all level users' face recognition and fingerprint or card authentications]
                        return 7;
                    case 14: //Face + Fingerprint And Card
                        return 30;
                    case 15: //Face + Fingerprint Or FaceMask
                        return 32;
                    case 16: //Face Only
                        return 10;
                    case 17: //Face or Face + FingerPrint
                        return 32;
                    case 18: //Face + Fingerprint and Card
                        return 32;
                    case 19: //Fingerprint only
                        return 2;
                    case 20: //FingerPrint And FingerPrint or Card
                        return 11;
                    case 21: //Fingerprint And Card
                        return 11;
                    case 22: //Face Only
                        return 10;
                    case 23: //Face and Card 
                        return 31;
                    case 24: //Face And FaceMask
                        return 32;
                    case 25: //FaceMask Only
                        return 10;
                    case 26: //Face Or FaceMask and Card
                        return 32;
                    case 27: //Face Or FaceMask And FP Or Card
                        return 32;
                    case 28: // Password
                    case 55: // Password
                        // Both terminal password modes collapse to the same local code.
                        return 3;
                    case 29: //Face Only
                        return 13;
                    case 30: //Face And (Face Or FP)
                    case 56: //Face And (Face Or Card)    
                    case 57: //Face And (Face Or FP Or Card)
                        return 15;
                    case 31: // Face or ( Face And Card )
                        return 12;
                    case 32: // FP Or Face And Card
                        return 26;
                    case 33: // Card Or Face And FP
                    case 36: // Card Or Face And Password
                    case 59: // Card Or Face And Password
                        return 33;
                    // These two terminal codes share a local code with no label attached.
                    case 60:
                    case 62:
                        return 27;
                    case 34: // Face And Password Or FP
                    case 58: // Face And Password Or Card
                    case 61: // Face And Password Or (FP Or Card)
                        return 14;
                    case 35: // FP And (Face or Card)
                        return 28;
                    case 37: //FP Only
                        return 6;
                    case 38: // FP Or Card
                        return 22;
                    case 39: // FP Or Card Or Face
                        return 23;
                    case 40: // FP Password
                    case 67: // FP Password    
                        return 18;
                    case 41: // FP Or Password
                    case 42: // FP And Password
                    case 44: // FP Password
                    case 45: // FP Password
                    case 50: // FP Or Password
                    case 51: // FP And Password
                    case 68: // FP And(Password Or Card)
                        return 34;
                    case 43: // FP And Card
                    case 52: // FP And Card
                    case 70: // FP And (Card Or Password)
                        return 20;
                    case 46: // Card Only
                    case 64: // Card Only
                    case 73: // Card Only
                        return 9;
                    case 47: // Card Or FP
                        return 24;
                    case 48: // Card And FP
                    case 65: // Card + FP or Password
                    case 66: // Card + FP and Password
                    case 74: // Card + FP or One Time Password
                    case 75: // Card + FP and One Time Password
                    case 76: // Face Or FaceMask And FP Or Card
                        return 25;
                    case 49: // Card Or Password
                        return 19;
                    case 53: // Card Or Password RollCall
                    case 54: // Card Or Password
                    case 69: // FP Or Password Or Card
                    case 71: // FP And Card And Password
                    case 72: // FP And Card Or Password
                    case 77: // FP Or One Time Password Or Card
                    case 78: // FP Or One Time Password And Card
                    case 79: // FP And Card And One Time Password
                    case 80: // FP And Card Or One Time Password
                    case 81: // Card Or One Time Password
                        return 35;
                    // Unlisted terminal codes fall out of the switch to the final return of 0.
                    default:
                        break;
                }
            } else {
                // An int that matches no named IdentificationMode member reaches the default
                // branch, so it also yields 0.
                switch ((IdentificationMode)typeID) {
                    case IdentificationMode.FingerprintOrCard:
                        return 1; 
                    case IdentificationMode.FindgerPrintFunction:
                        return 10;
                    case IdentificationMode.FindgerInputID:
                        return 28;
                    case IdentificationMode.FingerprintOrId:
                        return 4;
                    case IdentificationMode.FingerprintAndId:
                        return 2;
                    case IdentificationMode.CardFunction:
                        return 37;
                    case IdentificationMode.FaceFunction:
                        return 13;
                    case IdentificationMode.FaceFunctionOrId:
                        return 11;
                    case IdentificationMode.FaceFingerPrintId:
                        return 73;
                    case IdentificationMode.FaceMaskFunction:
                        return 25;
                    case IdentificationMode.FaceAndFingerprintOrCard:
                        return 21;
                    case IdentificationMode.FaceAndFingerprintOrInputId:
                        return 31;
                    case IdentificationMode.FaceAndFingerprintFunctionAndInputId:
                        return 29;
                    case IdentificationMode.FaceOrFingerprintOrCardAndInputId:
                        return 61;
                    case IdentificationMode.FaceAndIdAndFinger:
                        return 57;
                    case IdentificationMode.FaceFingerPrintFunctionOrId:
                        return 5;
                    case IdentificationMode.FingerPrintOrFaceMask:
                        return 9;
                    case IdentificationMode.FingerPrintFunctionOrIdOrFaceMask:
                        return 40;
                    case IdentificationMode.FaceMaskAndFingerprintAndId:
                        return 76;
                    case IdentificationMode.FaceMaskAndIdAndFingerprintOrInputId:
                        return 79;
                    case IdentificationMode.FaceAndIdOrInputId:
                        return 66;
                    case IdentificationMode.FingerPrintFunctionFNOrIdOrInputID:
                        return 38;
                    case IdentificationMode.FingerPrintFunctionOrId:
                        return 38;
                    case IdentificationMode.FaceFingerPrintInputIdOrId:
                        return 74;
                    case IdentificationMode.FaceFingerPrintInputIdAndId:
                        return 75;
                    case IdentificationMode.FaceAndFingerprintOrInputIdJudg:
                        return 32;
                    case IdentificationMode.FaceAndInputIdAndId:
                        return 63;
                    case IdentificationMode.FaceOrFingerPrintAndIdOrInputId:
                        return 62;
                    case IdentificationMode.FaceOrIdAndInputId:
                        return 59;
                    case IdentificationMode.FaceFunctionFNOrFunction:
                        return 14;
                    case IdentificationMode.FaceOrFaceMaskAndFingerprintOrInputId:
                        return 26;
                    case IdentificationMode.FingerPrintOrFaceMaskAndFingerprintFunctionOrIdOrInputId:
                        return 27;
                    case IdentificationMode.FaceOrFingerPrintOrId:
                        return 23;
                    case IdentificationMode.FingerPrintOrFaceMaskAndInputIdAndFingerprintOrId:
                        return 41;
                    case IdentificationMode.FaceMaskOrFingerprintOrCardAndInputId:
                        return 81;
                    case IdentificationMode.FingerPrintFunctionFNOrIdOrInputIDOneTime:
                        return 72;
                    case IdentificationMode.FingerPrintFunctionOrIdOrInputIDOneTime:
                        return 49;
                    case IdentificationMode.FingerPrintFunctionOneTimeOrFunctionIdJudg:
                        return 47;
                    case IdentificationMode.FingerPrintOrFaceMaskAndInputIdAndFingerprintOrIdOneTime:
                        return 67;
                    default: break;
                }
            }
            // Callers in this file feed the 0 into the base-3 digit checks, where it always leads
            // to refusal.
            return 0;
        }

        /// <summary>
        /// Packs a user's fingerprints into one UCBio binary tagged with userID. Any exception,
        /// including a Template shorter than two TemplateSize blocks, is logged and returns null,
        /// so callers must check for null.
        /// </summary>
        private byte[] ConvertToBinary(FingerprintModel[] fingers, int userID) {
            byte[] result;
            try {
                using (var ___ = UnmanegedMemoryScope.Begin()) {
                    var exports = new List<ExportData>();
                    foreach (var finger in fingers) {
                        // Each Template holds two samples back to back. With a TemplateSize of
                        // 400, for example, bytes 0-399 go to temp1 and bytes 400-799 go to temp2.
                        byte[] temp1 = new byte[(int)TemplateSize], temp2 = new byte[(int)TemplateSize];
                        Buffer.BlockCopy(finger.Template, 0, temp1, 0, (int)TemplateSize);
                        Buffer.BlockCopy(finger.Template, (int)TemplateSize, temp2, 0, (int)TemplateSize);
                        // The local finger index is mapped to the UCBio finger ID, then narrowed
                        // to a byte before the enum cast.
                        exports.Add(UCBioApi.ConvertToExportData(temp1, temp2, TemplateFormat, (FingerID)(byte)ConvertFingerID(finger.Index, true), ___));
                    }
                    // All per-finger exports are merged into one record, which ConvertToArray then
                    // serializes with userID cast to uint.
                    var merge = UCBioApi.Merge(exports, ___);
                    result = UCBioApi.ConvertToArray(merge, (uint)userID);
                }
            } catch (Exception ex) {
                SendMessage("ConvertToBinary Message:" + ex.Message + " InnerException:" + ex.InnerException?.Message, MessageType.Error);
                return null;
            }
            return result;
        }

        /// <summary>
        /// Reverses ConvertToBinary: parses a UCBio binary into one FingerprintModel per finger,
        /// stamped with the given userID. Exceptions from the API are not caught here and reach the
        /// caller.
        /// </summary>
        protected FingerprintModel[] ConvertFromBinary(byte[] data, int userID) {
            FingerprintModel[] result = null;
            using (var ___ = UnmanegedMemoryScope.Begin()) {
                var export = UCBioApi.ConvertToExportData(data, ___);
                // The extracted templates are used only to read each finger's quality, and are
                // indexed in the same order as the finger info.
                var eTemplates = UCBioApi.Extract(export, ___);
                result = new FingerprintModel[export.FingerNumber];
                var fingers = export.GetFingerInfo();
                for (int i = 0; i < result.Length; i++) {
                    result[i] = new FingerprintModel();
                    // Fetches the finger's sample blocks, using the sample count recorded in the
                    // export.
                    var blocks = fingers[i].GetTemplateInfoes(export.SamplesPerFinger);
                    // Uses the reverse direction of the finger-ID mapping applied in
                    // ConvertToBinary.
                    result[i].Index = ConvertFingerID((int)fingers[i].FingerID, false);
                    result[i].Quality = (int)UCBioApi.GetQuality(eTemplates[i]);
                    result[i].UserId = userID;
                    // The sample blocks are concatenated in order. With two samples of
                    // TemplateSize bytes each, this rebuilds the two-part layout that
                    // ConvertToBinary splits.
                    result[i].Template = blocks.SelectMany((n) => n.GetData()).ToArray();
                }
            }
            return result;
        }

    }
}
