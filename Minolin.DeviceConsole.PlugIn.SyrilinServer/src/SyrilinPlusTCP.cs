/*
 * Serves a Syrilin Plus device over TCP in server mode. When the device sends a card, fingerprint,
 * password or personnel code, OnServerModeDevice hands the data to a ServerModeRequest. That
 * request's OneToN, OneToOne and User callbacks raise the plug-in's identification, verification
 * and user-authentication requests and pack the answers into ServerModeRequest.Result. The request
 * object is built on the first server-mode message and kept in prvRequest, so its callbacks and
 * Verification state are shared by later messages and by OnGetAdmin. Cards are written to and read
 * from the user record's sRFID field, and only firmware 6.0.6 or newer is accepted.
 */
using Solmevel.PlugInManagement;
using Minolin.DeviceConsole.Service.PlugIn;
using Minolin.Utility.Fingerprint.Union;
using System;
using System.Linq;
using VelteVia;

namespace Minolin.DeviceConsole.PlugIn.SyrilinServer
{
    [PlugIn("SyrilinPlusTCP")]
    [PluginID("QfVdSGFBi1PpCjoGyGQpkKqyxLu2sezJoeMpb8Lt0+I2I4QQKwqljD2vlDt0nVd0PFHNFVO3WXK4FRpP2E99I2QrxhSRLgVx818o184nldKLo0FysivLRbB6tdiibeIR8MzvOAKvG/3oWqcRUTzy8g==")]
    [PlugInParameter("Port", typeof(UInt16), "Port", DefaultValue = "1000")]
    public sealed class SyrilinPlusTcp : SyrilinTcpBase
    {
        [ResourceBound("Syrilin Plus TCP")]
        private string prvDescription = "";
        /// <summary>
        /// Created by the first OnServerModeDevice call and reused afterwards; OnGetAdmin
        /// dereferences it directly, so that method needs at least one server-mode message to have
        /// arrived before it runs.
        /// </summary>
        private ServerModeRequest prvRequest;
        private const int DisplayMessageTimeout = 2;

        public SyrilinPlusTcp()
        {
            // Makes the command layer encode text with the same encoding this plug-in reports,
            // which the Encoding override fixes to UTF-8.
            CCommands.Encoding = Encoding;
        }

        public override string Description
        {
            get
            {
                return prvDescription;
            }
        }

        protected override void OnServerModeDevice(byte[] data, CUDP.ServerModeDataType dataType, ulong? personelCode, CUDP.ServerModeCommand command, string IP)
        {
            // The handler is built once, with the device address, port and the value 6000 passed
            // at that moment; the callbacks attached here serve every later message.
            if (prvRequest == null)
            {
                prvRequest = new ServerModeRequest(SyrilinSDK, IPDevice, PortDevice, 6000);
                // One-to-many callback: an EmployeeCode of 0 from the handlers becomes a null
                // Code, so 0 is treated as no employee; for example, code 0 gives Code null and
                // code 42 gives Code 42.
                prvRequest.OneToN += (info, type) =>
                {
                    var result = new ServerModeRequest.Result();

                    var args = new IdentificationRequestEventArgs(info, type);

                    OnIdentificationRequest(args);
                    result.Code = args.EmployeeCode == 0 ? (long?)null : args.EmployeeCode;

                    result.Mode = args.IdentificationMode;
                    return result;
                };
                // One-to-one callback: passes the claimed code along with the captured data, then
                // returns the handler's code and its IsIdentify verdict.
                prvRequest.OneToOne += (info, type, code) =>
                {
                    var args = new VerifyRequestEventArgs(info, type, code);

                    OnVerifyRequest(args);

                    return new ServerModeRequest.Result()
                    {
                        Code = args.EmployeeCode,
                        IsIdentify = args.IsIdentify
                    };
                };

                // Looks a user up by code alone and returns the admin flag, identification mode
                // and full name together with the code.
                prvRequest.User += (code) =>
                {
                    var args = new UserAuthenticationRequestEventArgs(code);

                    OnUserAuthenticationRequest(args);

                    return new ServerModeRequest.Result()
                    {
                        Code = args.EmployeeCode,
                        IsAdmin = args.IsAdmin,
                        Mode = args.IdentificationMode,
                        Name = args.FullName
                    };
                };
            }
            try
            {
                // Messages whose source IP differs from the configured device are ignored,
                // including the SendResult call below.
                if (IP == IPDevice)
                {
                    // SendResult receives every command from the device before its payload is
                    // handled, including commands the switch does nothing with.
                    prvRequest.SendResult(command);
                    switch (command)
                    {
                        // For command value 7, an empty clsUserInfo is sent straight back through
                        // the SDK instead of going through prvRequest.
                        case (CUDP.ServerModeCommand)7:
                            {
                                var sendUser = new clsUserInfo();
                                SyrilinSDK.ServerModeSendResultToDevice(IPDevice, (int)PortDevice, false, BlockingTimeout, 3, command, false, sendUser, true);
                                break;
                            }
                        case CUDP.ServerModeCommand.Card:
                            // Card and fingerprint payloads are converted by prvRequest and then
                            // matched one-to-many, or one-to-one for the WithVerify commands.
                            prvRequest.CardOneToN(prvRequest.ConvertCard(data));
                            break;
                        case CUDP.ServerModeCommand.CardWithVerify:
                            prvRequest.CardOneToOne(prvRequest.ConvertCard(data));
                            break;
                        case CUDP.ServerModeCommand.FP_Data:
                            prvRequest.FingerOneToN(prvRequest.ConvertFinger(data));
                            break;
                        case CUDP.ServerModeCommand.FP_DataWithVerify:
                            prvRequest.FingerOneToOne(prvRequest.ConvertFinger(data));
                            break;
                        case CUDP.ServerModeCommand.PasswordWithVerify:
                            prvRequest.PasswordOneToOne(prvRequest.ConvertPassword(data));
                            break;
                        // A typed personnel code: personelCode must have a value here, otherwise
                        // reading Value throws and the catch block below reports it as a warning.
                        case CUDP.ServerModeCommand.Code:
                            {
                                var args = new UserAuthenticationRequestEventArgs((long)personelCode.Value);
                                OnUserAuthenticationRequest(args);
                                if (args.Find)
                                {
                                    // Verification is set before HandleRequest so the request can
                                    // use it. If handling fails, it is cleared so that this user
                                    // does not carry over to the next message, and the device is
                                    // asked to try again.
                                    prvRequest.Verification = new UserVerification(args.EmployeeCode, args.IdentificationMode, false);

                                    if (!prvRequest.HandleRequest(ServerModeRequest.HandleType.User))
                                    {
                                        prvRequest.Verification = null;

                                        prvRequest.SendTryAgain();
                                    }
                                }
                                else
                                {
                                    prvRequest.SendTryAgain();
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the warning text holds the exception message, the
                // inner message (empty when there is none) and the data type.
                SendMessage(string.Format("ServerMode Exception Message:{0} InnerException:{1} dataType:{2}", ex.Message, ex.InnerException?.Message, dataType), MessageType.Warning);
            }
        }

        /// <summary>
        /// Asks the device for an identifier through the SDK input box and treats the entry as a
        /// user code. Non-numeric input or 0 returns false. Otherwise the result is
        /// prvRequest.Verification.Identified, which is replaced with an admin verification only
        /// when the user is found and is an admin; in every other case the verification already
        /// stored is read.
        /// </summary>
        private bool OnGetAdmin()
        {
            string userIdString;
            SyrilinSDK.ShowInputBox("شناسه خود را وارد کنید", "", null, 8, IPDevice, (int)PortDevice, true, 10000, 1, out userIdString);
            long userId = 0;
            if (long.TryParse(userIdString, out userId))
            {
                if (userId != 0)
                {
                    var eventArgs = new UserAuthenticationRequestEventArgs(userId);

                    OnUserAuthenticationRequest(eventArgs);

                    if (eventArgs.Find && eventArgs.IsAdmin)
                    {
                        prvRequest.Verification = new UserVerification(eventArgs.EmployeeCode, eventArgs.IdentificationMode, true);

                        prvRequest.HandleRequest(ServerModeRequest.HandleType.None);
                    }
                    return prvRequest.Verification.Identified;
                }
            }
            return false;
        }

        public override CUDP.EncodingType Encoding
        {
            get { return CUDP.EncodingType.Utf8; }
        }

        public override bool IsCorrectFirmware(Version version)
        {
            // Accepts 6.0.6 or later; for example 6.0.6, 6.1.5, 6.2.9 and 7.0.0 pass.
            return version >= new Version(6, 0, 6);
        }

        #region Operation

        /// <summary>
        /// Takes the employee's first Card identification entry, converts its binary-string data
        /// and stores the first resulting card in sRFID. It returns true whenever a Card entry
        /// exists, even if the conversion yields no card and sRFID stays unchanged, and false when
        /// there is no Card entry; typeI is not touched.
        /// </summary>
        public override bool SetCard(ref clsUserInfo userInfo, ref DeviceIdentificationType typeI, Employee employee)
        {
            var data = employee.IdentificationInfos.FirstOrDefault(n => n.IdentificationType == DeviceIdentificationType.Card);
            if (data != null)
            {
                string card = CommonUtility.ConvertCardsFromBinaryStrings(data.IdentificationData).FirstOrDefault();
                if (card != null)
                {
                    userInfo.sRFID = card;
                }

                return true;
            }
            else
                return false;
        }

        public override string GetCard(ref clsUserInfo userInfo)
        {
            return userInfo.sRFID;
        }
        #endregion

        /// <summary>
        /// Builds a one-to-many result the same way as the OneToN callback, with an EmployeeCode of
        /// 0 becoming a null Code.
        /// </summary>
        private ServerModeRequest.Result HandleOneToN(byte[] info, DeviceIdentificationType type)
        {
            var result = new ServerModeRequest.Result();

            var args = new IdentificationRequestEventArgs(info, type);

            OnIdentificationRequest(args);
            result.Code = args.EmployeeCode == 0 ? (long?)null : args.EmployeeCode;

            result.Mode = args.IdentificationMode;
            return result;
        }

        /// <summary>
        /// Returns the verification handler's code and IsIdentify verdict for data checked against
        /// a claimed code.
        /// </summary>
        private ServerModeRequest.Result HandleOneToOne(byte[] info, DeviceIdentificationType type, long code)
        {
            var args = new VerifyRequestEventArgs(info, type, code);

            OnVerifyRequest(args);

            return new ServerModeRequest.Result()
            {
                Code = args.EmployeeCode,
                IsIdentify = args.IsIdentify
            };
        }

        /// <summary>
        /// Returns code, admin flag, mode and full name for a user looked up by code alone.
        /// </summary>
        private ServerModeRequest.Result HandleUser(long code)
        {
            var args = new UserAuthenticationRequestEventArgs(code);

            OnUserAuthenticationRequest(args);

            return new ServerModeRequest.Result()
            {
                Code = args.EmployeeCode,
                IsAdmin = args.IsAdmin,
                Mode = args.IdentificationMode,
                Name = args.FullName
            };
        }

    }
}
