using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VelteVia
{
    /// <summary>
    /// The link half of CUDP: one instance per terminal (DeviceIP, DevicePort). A command goes out
    /// with the 20-byte header of UDP_Add_Header; the terminal answers to the CCommands listening
    /// port with the same header: byte 9 the command, byte 12 the sequence number of the command it
    /// answers, byte 13 its ResultCode, bytes 18-19 the body length and the body from byte 20.
    /// Receive stores the body in the field its command fills and releases BlockingCheck.
    /// </summary>
    public partial class CUDP
    {
        public enum ProtocolType { UDP, TCP, TCP_CLIENT }

        /// <summary>
        /// Result of a command. The terminal sends the same numbers in byte 13 of its answer; the
        /// names without the RC_ prefix are the same values under the names the plug-ins use.
        /// </summary>
        public enum ResultCode : byte
        {
            RC_Success = 0,
            Success = RC_Success,
            RESPONSE_SUCCESSFUL = RC_Success,
            RC_Timeout = 1,
            Timeout = RC_Timeout,
            RC_GeneralFail = 2,
            RC_Skip = 3,
            DuplicateData = 4,
            AlreadyExist = DuplicateData,
            FullFingerCache = 5,
            FingerprintAreaFull = FullFingerCache,
            FullFlash = 6,
            FlashAreaFull = FullFlash
        }

        /// <summary>
        /// Command byte (header byte 9). 113, 115, 117, 144, 145, 162, 173 and 174 are the numbers
        /// CUDP.cs writes directly.
        /// </summary>
        public enum Command : byte
        {
            cmSetTime = 113, cmGetTime = 114, cmSetDate = 115, cmGetDate = 116, cmFactoryDefault = 117,
            cmGetSoftwareVersion = 120, cmGetFingerprintSensorVersion, cmGetSerialNumber, cmSendSerialNo,
            cmGetUsersCount, cmGetPublicKey, cmSetRelay, cmGetRelay, cmResetHardware, cmInvalidateFirmware,
            cmFirmwareUpdate, cmSendFirmwareValidation, cmSetFingerprintSensorAutoSense, cmWriteToFingerPrintSensor,
            cmGetTotalFingerPrintDataLen, cmDownloadFingerPrintData, cmSendVariablesToComputer,
            cmMarkRecord = 144, cmGetRecordsCount = 145,
            cmPressKey = 146, cmShowChoice, cmShowDatabaseIcon, cmSetMenuPassword, cmSetPowerOption, cmGetPowerOption,
            cmSetDateType, cmGetDateType, cmGetSetting, cmSetSetting, cmSetCulture, cmGetCulture,
            cmSetRejectDuplicateCardIDTimeout, cmGetRejectDuplicateCardIDTimeout, cmShowMessage,
            cmMarkRecordByUNIC = 162, cmOnlineTraffic = 163, cmServerMode, cmServerModeResult,
            cmSetKeyboardLock = 173, cmIsMemoryFormatted = 174,
            cmGetLogData = 180, cmGetUserList, cmGetUserData, cmAddUserData, cmDeleteUserData, cmDeleteAllUsersData,
            cmGetFingerPrintData, cmSendUserAndFingerprintData, cmGetMinutiae, cmGetCardID, cmShowInputBox, cmPlaySound,
            cmShowAuthenticationOK, cmSearchDevice, cmFormatMemory, cmSetRegisteredTo, cmAddUserMessage,
            cmAddGroupMessage, cmDeleteAllUserMessages
        }

        public enum KeyCode : byte { }

        /// <summary>
        /// Setting number sent big-endian in the first two body bytes of cmGetSetting/cmSetSetting.
        /// </summary>
        public enum SystemVariable
        {
            Culture = 1, DateType, DayLightSaving, DevicePassword, SecurityPassword, HardwareVersion,
            FingerprintModule, FingerprintInterface, RFActivation, RFModuleActivation, MifareActivation,
            MifareCard, MifareCard1
        }

        public enum AuthenticationMode : byte
        {
            None, Any, Card, CardRFID, Password, Fingerprint, FingerPrit, FindFingerprint, FingerprintCard,
            FingerprintPassword, FingerprintCardPassword, CardPassword, CardRFIDAndFingerPrint, RFIDAndPassword,
            RFIDOrPassword, PasswordFingerprint, AFingerprintOrAPassword, AFindfingerprintOrRFIDcard,
            AnyCorrectCombonationOfTwoAnswers, AnyCorrectCombonationOfThreeAnswers, DeviceHas1N, Aduit,
            AuthenticationCardOnly, AuthenticationCardPlusFingerprint, AuthenticationCardPlusAdmin
        }

        /// <summary>
        /// Request kind of a server-mode packet (Param1) and of its answer. 7 has no name: the
        /// plug-ins handle that request by its number.
        /// </summary>
        public enum ServerModeCommand
        {
            Success, Error, Denied, Info, Card, Code, FP_Data, FP_DataWithVerify = 8, CardWithVerify, PasswordWithVerify,
            MultiCard, SendAttendance, SendAttendanceFP, SendPassVerify, UserCodeVerify, UserCardVerify, UserCardVerifyFP,
            CardVerification, CardIdentification, FingerVerification, FingerIdentification, PasswordVerification,
            PersonnelIDVerification, AdminPasswordVerify, ChangeModeByAdmin, VERIFY_DEVICE_ADMIN,
            MAPPING_ALWAYS_VERIFY, MAPPING_CARD_VERIFY, MAPPING_CARD_IDENTIFY, MAPPING_FINGER_VERIFY,
            MAPPING_FINGER_IDENTIFY, MAPPING_PASSWORD_VERIFY,
            SMGetAdminOK, SMVerfyCard, SMIDSearchCard, SMIDSearchPersonnel, SMIDSearchPersonnelPlusFingerprint,
            SMIDSearchPersonnelPlusFingerprintPlusAdmin, SMIDSearchAndFetchPersonnel
        }

        /// <summary>
        /// Kind of the data of a server-mode packet (Param2).
        /// </summary>
        public enum ServerModeDataType { }

        public enum OperationCode : byte { RDEnterQuery = 1, RDQueryStatus = 2 }

        public enum EncodingType { English, Unicode, UNICODE = Unicode, Utf8 }

        public enum ScreenSaverType : byte { Time = 1 }

        public enum MifareKeyType { Static, Variable }
        public enum MifareFormat { Mifare, Desfire }
        public enum MifareCapacity { Kb1, Kb4, Kb8 }
        public enum MifareAuthType { Key_A, Key_B, Key_AB }

        public CUDP(string deviceIP, int devicePort)
        {
            DeviceIP = deviceIP;
            DevicePort = devicePort;
        }

        public string DeviceIP { get; }
        public int DevicePort { get; set; }
        /// <summary>
        /// False sends without waiting for the answer.
        /// </summary>
        public bool IsBlocking { get; set; } = true;
        /// <summary>
        /// Milliseconds BlockingCheck waits for an answer.
        /// </summary>
        public int BlockingTimeout { get; set; } = 2000;
        public int GlobalRetryCount;

        private readonly ManualResetEvent prvWaitHandle = new ManualResetEvent(false);
        private int LastSentCommand;
        private byte LastSequenceNumber;
        /// <summary>
        /// The terminal's counter of its last server-mode request, echoed in the reply section.
        /// </summary>
        internal int CommandCounter;
        private volatile int prvAnsweredSequence = -1;
        private volatile ResultCode prvAnswerCode;
        /// <summary>
        /// Body of the last answer, for the commands CCommands reads itself.
        /// </summary>
        internal byte[] Answer { get; private set; }

        // Fields the answers fill
        private byte byHour, byMin, bySec, byYear, byMonth, byDay, byMajor, byMinor, byBuild;
        private byte byPublicKey, byDateType, byRejectDuplicateCardIDTimeout;
        private int byCulture, UsersCount, PowerOptionTimeout, PowerOptionStatus;
        private long UnMarkedRecordCount;
        private bool IsFormatted;
        private string sSerial, sFingerprintVersion, sRelayStatus;
        private byte[] FlashMemoryData = new byte[256];
        private byte[] SettingData;
        private int FP_Total_Data_Len, FP_Data_Len;
        private long FP_Total_Data_Len_From_Sensor_Packet;
        private byte[] FingerPrint_Data = new byte[65536];
        private long[] FingerPrintList;

        /// <summary>
        /// Waits for the answer to the last command. An answer that came before the caller reset
        /// the handle is found by its sequence number.
        /// </summary>
        private ResultCode BlockingCheck()
        {
            if (!IsBlocking)
                return ResultCode.RC_Success;
            if (prvAnsweredSequence != LastSequenceNumber && !prvWaitHandle.WaitOne(BlockingTimeout))
                return ResultCode.RC_Timeout;
            return prvAnswerCode;
        }

        /// <summary>
        /// Sends the first length bytes of BA over the transport that CCommands.Protocol, shared by
        /// every CUDP instance, selects: a new UdpClient to DeviceIP and DevicePort, or the socket or
        /// TcpClient registered for DeviceIP, where a missing one or a failed send is dropped and
        /// BlockingCheck decides the outcome. Any other protocol sends nothing.
        /// </summary>
        private void Send(byte[] BA, int length)
        {
            if (CCommands.Protocol == ProtocolType.UDP)
            {
                using (var udcMessageSender = new UdpClient(DeviceIP, DevicePort))
                    udcMessageSender.Send(BA, length);
            }
            else if (CCommands.Protocol == ProtocolType.TCP)
            {
                CTCP.sockets_dic.TryGetValue(DeviceIP, out Socket socket);
                try { socket?.Send(BA, length, SocketFlags.None); }
                catch { }
            }
            else if (CCommands.Protocol == ProtocolType.TCP_CLIENT)
            {
                CTCP_Client.tcp_client_dic.TryGetValue(DeviceIP, out TcpClient client);
                try { client?.GetStream().Write(BA, 0, length); }
                catch { }
            }
        }

        /// <summary>
        /// Sends one command with its body and waits for the answer.
        /// </summary>
        internal ResultCode Transmit(Command command, int param1, int param2, params byte[] body)
        {
            byte[] BA = new byte[20 + body.Length];
            int i = UDP_Add_Header(ref BA, (int)command, param1, param2);
            Array.Copy(body, 0, BA, i, body.Length);
            BA[i - 2] = Convert.ToByte(body.Length / 256);
            BA[i - 1] = Convert.ToByte(body.Length % 256);
            Send(BA, BA.Length);
            prvWaitHandle.Reset();
            return BlockingCheck();
        }

        private static long BigEndian(byte[] body)
        {
            long value = 0;
            foreach (var b in body)
                value = value * 256 + b;
            return value;
        }

        /// <summary>
        /// Takes an answer from the terminal. Answers to an earlier command are dropped.
        /// </summary>
        internal void Receive(byte[] data)
        {
            if (data.Length < 20 || data[12] != LastSequenceNumber)
                return;
            int length = Math.Min(data[18] * 256 + data[19], data.Length - 20);
            byte[] body = new byte[length];
            Array.Copy(data, 20, body, 0, length);
            byte At(int index) => index < body.Length ? body[index] : (byte)0;
            switch ((Command)data[9])
            {
                case Command.cmGetTime: byHour = At(0); byMin = At(1); bySec = At(2); break;
                case Command.cmGetDate: byYear = At(0); byMonth = At(1); byDay = At(2); break;
                case Command.cmGetSoftwareVersion: byMajor = At(0); byMinor = At(1); byBuild = At(2); break;
                case Command.cmGetFingerprintSensorVersion: sFingerprintVersion = Encoding.ASCII.GetString(body); break;
                case Command.cmGetSerialNumber: sSerial = Encoding.ASCII.GetString(body); break;
                case Command.cmGetRelay: sRelayStatus = Encoding.ASCII.GetString(body); break;
                case Command.cmGetUsersCount: UsersCount = (int)BigEndian(body); break;
                case Command.cmGetRecordsCount: UnMarkedRecordCount = BigEndian(body); break;
                case Command.cmIsMemoryFormatted: IsFormatted = At(0) != 0; break;
                case Command.cmGetPublicKey: byPublicKey = At(0); break;
                case Command.cmSendVariablesToComputer: Array.Copy(body, FlashMemoryData, Math.Min(body.Length, 256)); break;
                case Command.cmGetSetting: SettingData = body; break;
                case Command.cmGetDateType: byDateType = At(0); break;
                case Command.cmGetCulture: byCulture = At(0) * 256 + At(1); break;
                case Command.cmGetRejectDuplicateCardIDTimeout: byRejectDuplicateCardIDTimeout = At(0); break;
                case Command.cmGetPowerOption: PowerOptionTimeout = At(0) * 256 + At(1); PowerOptionStatus = At(2); break;
                case Command.cmGetTotalFingerPrintDataLen: FP_Total_Data_Len = (int)BigEndian(body); break;
                case Command.cmDownloadFingerPrintData: AssembleFingerPrintData(data.Take(20 + length).ToArray()); break;
            }
            Answer = body;
            prvAnswerCode = (ResultCode)data[13];
            prvAnsweredSequence = data[12];
            prvWaitHandle.Set();
        }

        // Protocols the wrappers in CUDP.cs call
        public ResultCode ProtocolGetDate() => Transmit(Command.cmGetDate, 0, 0);
        public ResultCode ProtocolGetSerialNumber() => Transmit(Command.cmGetSerialNumber, 0, 0);
        public ResultCode ProtocolGetUsersCount() => Transmit(Command.cmGetUsersCount, 0, 0);
        public ResultCode ProtocolGetPublicKey() => Transmit(Command.cmGetPublicKey, 0, 0);
        public ResultCode ProtocolGetTotalFingerPrintDataLen() => Transmit(Command.cmGetTotalFingerPrintDataLen, 0, 0);
        public ResultCode ProtocolSendSerialNo(byte[] data, int part) => Transmit(Command.cmSendSerialNo, 0, part, data);
        public ResultCode ProtocolInvalidateFirmware(int part) => Transmit(Command.cmInvalidateFirmware, 0, part);
        public ResultCode ProtocolResetHardware(int part) => Transmit(Command.cmResetHardware, 0, part);
        public ResultCode ProtocolSetFingerprintSensorAutoSense(byte AutoSense, int part) => Transmit(Command.cmSetFingerprintSensorAutoSense, 0, part, AutoSense);
        public ResultCode ProtocolSendVariablesToComputer(int page) => Transmit(Command.cmSendVariablesToComputer, page, 0);
        public ResultCode ProtocolDownloadFingerPrintData(int from, int to) => Transmit(Command.cmDownloadFingerPrintData, from, to);

        /// <summary>
        /// The flash offset goes in Param1 (high 16 bits) and Param2 (low 16 bits).
        /// </summary>
        public ResultCode ProtocolFirmwareUpdate(byte[] data, long offset, int part)
            => Transmit(Command.cmFirmwareUpdate, (int)(offset >> 16), (int)(offset & 0xFFFF), data);

        public ResultCode ProtocolSendFirmwareValidation(byte CRC, long LastFlashAddress, int part)
            => Transmit(Command.cmSendFirmwareValidation, 0, part, CRC, (byte)(LastFlashAddress >> 24), (byte)(LastFlashAddress >> 16), (byte)(LastFlashAddress >> 8), (byte)LastFlashAddress);

        /// <summary>
        /// The sensor command is the space-separated hex string the callers build.
        /// </summary>
        public ResultCode ProtocolWriteToFingerPrintSensor(string command, int part)
            => Transmit(Command.cmWriteToFingerPrintSensor, 0, part, command.Split(' ').Select(n => Convert.ToByte(n, 16)).ToArray());

        public ResultCode ProtocolSetRelay(byte RelayID, byte Value, byte Duration, string Password, byte PublicKey)
            => Transmit(Command.cmSetRelay, 0, 0, new byte[] { RelayID, Value, Duration, PublicKey }.Concat(Encoding.ASCII.GetBytes(Password)).ToArray());

        public ResultCode ProtocolGetRelay(string Password, byte PublicKey)
            => Transmit(Command.cmGetRelay, 0, 0, new byte[] { PublicKey }.Concat(Encoding.ASCII.GetBytes(Password)).ToArray());
    }
}
