/*
 * Declares the numeric codes used with the FKAttend attendance library and the native entry points
 * that TalriliaSDK binds from FKAttend.dll and FKPwdCardEncDec.dll. Connect takes a machine number
 * and network parameters. Every other FKAttend entry point takes an int handle index as its first
 * argument. Enrollment data travels in caller-allocated byte arrays, and single records come back
 * through ref parameters. The enums give names to the plain int values those calls exchange.
 */
using System;
using System.Runtime.InteropServices;

namespace Minolin.DeviceConsole.PlugIn.TalriliaDFace.SDK
{
    /// <summary>
    /// Values 18 and 19 have no member, so casting them yields unnamed enum values.
    /// </summary>
    public enum VerifyMode
    {
        Finger = 1,
        Password = 2,
        Card = 3,
        FingerAndPassword = 4,
        FingerAndCard = 5,
        FingerAndPassword2 = 6,
        FingerAndCard2 = 7,
        Uknown2 = 8,
        PasswordAndCard = 9,
        Uknown3 = 10,
        Uknown4 = 11,
        Uknown5 = 12,
        Uknown6 = 13,
        Uknown7 = 14,
        Uknown8 = 15,
        Uknown9 = 16,
        Uknown10 = 17,
        Face = 20,
        FaceAndCard = 21,
        FaceAndPassword = 22,
        FaceAndCard2 = 23,
        FaceAndPassword2 = 24,
        FaceAndFinger = 25,
        /// <summary>
        /// MaskMode is 64, well above the 1 to 25 range of the other members.
        /// </summary>
        MaskMode= 64
    }

    public enum ProductInfo
    {
        SerialNumber = 1,
        BackupNumber = 2,
        ProductCode = 3,
        ProductName = 4,
        ProductWeb = 5,
        ProductDate = 6,
        ProductSendto = 7
    }

    public enum ProtocolType
    {
        /// <summary>
        /// These numbers suit the int anProtocolType parameter of Connect after a cast.
        /// </summary>
        TCP = 0,
        UDP = 1
    }
    public enum Privilege
    {
        None = 0,
        All = 1,
    }

    public enum BackupNumberType
    {
        Finger_0 = 0,
        Finger_1 = 1,
        Finger_2 = 2,
        Finger_3 = 3,
        Finger_4 = 4,
        Finger_5 = 5,
        Finger_6 = 6,
        Finger_7 = 7,
        Finger_8 = 8,
        Finger_9 = 9,
        Password = 10,
        /// <summary>
        /// Members without a value continue from Password = 10: Card is 11, FACE is 12 and
        /// PALMVEIN_0 to PALMVEIN_3 are 13 to 16. Inserting a member here would shift them and
        /// change the ints sent to the device.
        /// </summary>
        Card,
        FACE,
        PALMVEIN_0,
        PALMVEIN_1,
        PALMVEIN_2,
        PALMVEIN_3,
        VEIN_0 = 20,
        NewVertionFACE = 30,
        PHOTO = 50
    }

    public enum ErrorCode
    {
        /// <summary>
        /// Success is the only positive code, and every failure listed is zero or negative.
        /// </summary>
        Success = 1,
        NoSupport = 0,
        UnknowNError = -1,
        NoOpenComm = -2,
        WriteFail = -3,
        ReadFail = -4,
        InvalidParam = -5,
        NonCarryout = -6,
        DataArrayEnd = -7,
        DataArrayNone = -8,
        Memory = -9,
        MisPassword = -10,
        MemoryOver = -11,
        DataDouble = -12,
        ManageRover = -14,
        FPDataVersion = -15
    }

    class TalriliaSDK
    {
        [DllImport("FKAttend.dll", EntryPoint = "FK_LoadGeneralLogData", CharSet = CharSet.Ansi)]
        public static extern int LoadGeneralLogData(int anHandleIndex, int anReadMark);

        /// <summary>
        /// Each call fills the four ref parameters with one record's fields. The runtime marshals
        /// the ref DateTime as an OLE automation DATE.
        /// </summary>
        [DllImport("FKAttend.dll", EntryPoint = "FK_GetGeneralLogData", CharSet = CharSet.Ansi)]
        public static extern int GetGeneralLogData(int anHandleIndex, ref int apnEnrollNumber, ref int apnVerifyMode, ref int apnInOutMode, ref DateTime apnDateTime);

        [DllImport("FKAttend.dll", EntryPoint = "FK_EnableDevice", CharSet = CharSet.Ansi)]
        public static extern int EnableDevice(int anHandleIndex, byte anEnableFlag);

        [DllImport("FKAttend.dll", EntryPoint = "FK_GetLastError", CharSet = CharSet.Ansi)]
        public static extern int GetLastError(int anHandleIndex);

        /// <summary>
        /// CharSet.Ansi makes the runtime pass astrIpAddress as an ANSI string.
        /// </summary>
        [DllImport("FKAttend.dll", EntryPoint = "FK_ConnectNet", CharSet = CharSet.Ansi)]
        public static extern int Connect(int anMachineNo, string astrIpAddress, int anNetPort, int anTimeOut, int anProtocolType, int anNetPassword, int anLicense);

        /// <summary>
        /// This is the only entry point here that returns no status code.
        /// </summary>
        [DllImport("FKAttend.dll", EntryPoint = "FK_DisConnect", CharSet = CharSet.Ansi)]
        public static extern void Disconnect(int anHandleIndex);

        [DllImport("FKAttend.dll", EntryPoint = "FK_GetDeviceTime", CharSet = CharSet.Ansi)]
        public static extern int GetDeviceTime(int anHandleIndex, ref DateTime apnDateTime);

        [DllImport("FKAttend.dll", EntryPoint = "FK_SetDeviceTime", CharSet = CharSet.Ansi)]
        public static extern int SetDeviceTime(int anHandleIndex, DateTime anDateTime);

        [DllImport("FKAttend.dll", EntryPoint = "FK_EmptyGeneralLogData", CharSet = CharSet.Ansi)]
        public static extern int EmptyGeneralLogData(int anHandleIndex);

        /// <summary>
        /// With LPStr on a ref string, the marshaller passes an ANSI copy and converts the native
        /// result back into a new managed string.
        /// </summary>
        [DllImport("FKAttend.dll", EntryPoint = "FK_GetProductData", CharSet = CharSet.Ansi)]
        public static extern int GetProductData(int anHandleIndex, int anDataIndex, [MarshalAs(UnmanagedType.LPStr)] ref string apstrValue);

        [DllImport("FKAttend.dll", EntryPoint = "FK_DeleteEnrollPhoto", CharSet = CharSet.Ansi)]
        public static extern int DeleteEnrollPhoto(int anHandleIndex, int apEnrollNumber);

        [DllImport("FKAttend.dll", EntryPoint = "FK_DeleteEnrollData", CharSet = CharSet.Ansi)]
        public static extern int DeleteEnrollData(int anHandleIndex, int anEnrollNumber, int anBackupNumber);

        [DllImport("FKAttend.dll", EntryPoint = "FK_GetDeviceStatus", CharSet = CharSet.Ansi)]
        public static extern int GetDeviceStatus(int anHandleIndex, int anStatusIndex, ref int apnValue);

        /// <summary>
        /// The byte[] is pinned for the call, so the caller must allocate it; apnPhotoLength passes
        /// a length in and receives one back.
        /// </summary>
        [DllImport("FKAttend.dll", EntryPoint = "FK_GetEnrollPhoto", CharSet = CharSet.Ansi)]
        public static extern int GetEnrollPhoto(int anHandleIndex, int apEnrollNumber, byte[] apPhotoImage, ref int apnPhotoLength);

        [DllImport("FKAttend.dll", EntryPoint = "FK_GetEnrollData", CharSet = CharSet.Ansi)]
        public static extern int GetEnrollData(int anHandleIndex, int anEnrollNumber, int anBackupNumber, ref int apnMachinePrivilege, byte[] apnEnrollData, ref int apnPassword);

        /// <summary>
        /// This entry point comes from a separate DLL, takes no handle, works only on the given
        /// buffer, and takes the password as a 64-bit value.
        /// </summary>
        [DllImport("FKPwdCardEncDec.dll", EntryPoint = "FK_SetPasswordAndCardToEnrollDataBuf", CharSet = CharSet.Ansi)]
        public static extern int SetPasswordAndCardToEnrollDataBuf(byte[] apEnrollData, int anBackupNumber, long adblPassword);

        [DllImport("FKAttend.dll", EntryPoint = "FK_PutEnrollData", CharSet = CharSet.Ansi)]
        public static extern int PutEnrollData(int anHandleIndex, int anEnrollNumber, int anBackupNumber, int anMachinePrivilege, byte[] apnEnrollData, int anPassword);

        [DllImport("FKAttend.dll", EntryPoint = "FK_SaveEnrollData", CharSet = CharSet.Ansi)]
        public static extern int SaveEnrollData(int anHandleIndex);

        [DllImport("FKAttend.dll", EntryPoint = "FK_ReadAllUserID", CharSet = CharSet.Ansi)]
        public static extern int ReadAllUserID(int anHandleIndex);

        /// <summary>
        /// Each call returns one user's enroll number, backup slot, privilege and enable flag
        /// through the ref parameters.
        /// </summary>
        [DllImport("FKAttend.dll", EntryPoint = "FK_GetAllUserID", CharSet = CharSet.Ansi)]
        public static extern int GetAllUserID(int anHandleIndex, ref int apnEnrollNumber, ref int apnBackupNumber, ref int apnMachinePrivilege, ref int apnEnable);

        [DllImport("FKAttend.dll", EntryPoint = "FK_EmptyEnrollData", CharSet = CharSet.Ansi)]
        public static extern int EmptyEnrollData(int anHandleIndex);
    }
}
