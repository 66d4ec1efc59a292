using System;
using System.Runtime.InteropServices;

namespace Minolin.Utility.Fingerprint.Suprema
{
    /// <summary>
    /// Pack = 1 on every struct here makes the managed layout match the native one byte for byte,
    /// with no padding inserted. Adding, removing or reordering a field shifts every later offset
    /// and corrupts what the driver reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Face
    {
        public byte faceIndex;
        public byte templateIndex;
        /// <summary>
        /// This keeps data starting at offset 4: 1 + 1 + 2 = 4, so the whole struct is 4 + 51200 =
        /// 51204 bytes.
        /// </summary>
        public ushort reserved;
        /// <summary>
        /// The marshaller always copies exactly 50 * 1024 = 51200 bytes. When writing, the array
        /// must be allocated at that length before the struct is passed to native code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50 * 1024)]
        public byte[] data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceConfig
    {
        public byte securityLevel;          //	Security Level(1: Lowest, 2: Low, 3: Normal, 4: High, 5: Highest)
        public byte lightCondition;             //	Environmental condition of the ambient light (1: Indoor, 2: Outdoor, 3: High. See below)
        public byte enrollThreshold;            //	Template quality threshold for Enrollment (1: Lowest, 2: Low, 3: Normal, 4: High, 5: Highest)
        public byte detectSensitivity;          //	Sensitivity for detecting face (1: Lowest, 2: Low, 3: Normal, 4: High, 5: Highest)
        /// <summary>
        /// This two-byte value follows the four one-byte fields, so it sits at offset 4 with Pack =
        /// 1.
        /// </summary>
        public ushort enrollTimeout;        //	Face capture timeout for Enrollment (seconds)
        public byte lfdLevel;               //	Level of Liveness Feature Detection (0: Disable, 1: LFD 1, 2: LFD 2)
        public byte quickEnrollment;        //	Whether using Quick Enrollment (0: Disable, 1: 1-Touch Enroll, 2: 1-Shot Enroll)
        public byte previewOption;          //	Option that decides whether the image of the preview be exposed to the host (0: “Don’t show”, 1: “Show to host” plus “Microphone”, 2: “Show to host” plus “Disable Microphone”)
        public byte checkDuplicate;         //	Option that decides whether there is a level duplicate at every registration
        public byte operationMode;              //	Face processing mode at identification (0: Speed, 1: Speed mid(n/a for FaceStation2), 2: Accuracy mid(n/a for FaceStation2), 3: Accuracy)
        public byte maxRotation;                //	Maximum angle of rotation
        /// <summary>
        /// Nested structs are laid out inline. FaceWidth and SearchRange add 4 bytes each, so a
        /// change to either one moves wideSearch and everything after it.
        /// </summary>
        public FaceWidth faceWidth;     //	Distance between the two eyes
        public SearchRange searchRange; //	to limitle start and end of camera view area.
        public DetectDistance detectDistance;   //	to adjust detection distance
        public byte wideSearch;                 //  wide barcode search option
        public byte unused;                     //	52 + 2(padding)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] reserved;                 //	66 + 14(padding) = 80
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceExWarped
    {
        public byte faceIndex;
        public byte numOfTemplate;      //	Number of template saved in 'data' field. This value must be set corresponding to data's block count.
                                        //	Max value depends on 'templateExMaxNum' of 'SystemInfoExt'.
                                        //	If this value is 0, then evenif the data has valid blocks, all of them will be ignored(Treat as no data).
		                                //	If this value is not 0, then all blocks will be treated as valid data.
        public byte flag;
        public byte reserved;
        /// <summary>
        /// Only the first imageLen bytes of imageData are meaningful. Keep it at most 40 * 1024 =
        /// 40960, the size of the fixed buffer.
        /// </summary>
        public uint imageLen;           //  Length of image data
        /// <summary>
        /// This is a ushort and could hold up to 65535, but irImageData holds only 30 * 1024 =
        /// 30720 bytes. Values above that do not fit the buffer.
        /// </summary>
        public ushort irImageLen;           //	Length of IR image data
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] unused;               //	RESERVED_LENGTH*2 + 8
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40 * 1024)]
        public byte[] imageData;            //Warped Image Data. Max length is 40K bytes. (MAX_FACE_WARPED_IMAGE_LEN)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30 * 1024)]
        public byte[] irImageData;          //IR Image Data. Max length is 30K bytes. (MAX_FACE_IR_IMAGE_LEN)
        /// <summary>
        /// Always 20 entries are marshalled, whatever numOfTemplate says. Entries past
        /// numOfTemplate are still copied.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public TemplateEx[] templateEx;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceWidth
    {
        public ushort min;
        public ushort max;
    }

    public enum FingerTemplateFormat
    {
        /// <summary>
        /// 255 is the all-ones value of a byte, kept apart from the real formats 0 to 2.
        /// FingerprintConfig.TemplateFormat is a byte, so values are cast between the two types.
        /// </summary>
        UNKNOWN = 255,
        SUPREMA = 0,
        ISO = 1,
        ANSI = 2
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Fingerprint
    {
        public byte index;
        public byte flag;
        public ushort reserved;     //	RESERVED_LENGTH
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256 * 3)]
        public byte[] data;             //	256*3(TEMPLATE_SIZE) + RESERVED_LENGTH + 2(padding) = 772
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FingerprintConfig
    {
        public byte SecurityLevel;      //	Fingerprint security level. The higher the level the lower the false acceptance rate and the higher the false rejection rate. (1: Lowest, 2: Low, 3: Normal, 4: High, 5: Highest)
        public byte FastMode;           //	Fingerprint scanning speed (0: Automatic, 1: Slowest, 2: Slower, 3: Slow, 4: Normal, 5: Fast, 6: Faster, 7 Fastest)
        public byte Sensitivity;        //	Fingerprint sensor sensitivity to detect fingerprints (1: Lowest, 2: Low, 3: Normal, 4: High, 5: Highest)
        public byte SensorMode;         //	Fingerprint sensor mode (0: Manual, 1: Semi-auto mode, 2: Auto mode)
        public byte TemplateFormat;     //	Fingerprint template format (0: SUPREMA Proprietary, 1: ISO19794-2, 2: ANSI378)
        public byte ScanTimeout;        //	Timeout for scanning a fingerprint (second)
        public byte SuccessiveScan;     //	Whether an authentication is successful only when a defined number of fingerprints are scanned successively within a time limit (0: Disabled, 2 ~ 4: Number of successive scan)
        public byte AdvancedEnrollment; //	Whether an enrollment is successful only when fingerprints are scanned uniformly across the fingerprint scanner (0: Disabled, 1: Enabled)
        public byte ShowImage;          //	Whether to show fingerprint images on the screen of the device (0: Disabled, 1: Enabled – just show, 2: Enabled – show and microphone)
        public byte LfdLevel;          //	Value to decide whether to use Liveness Feature Detection algorithm (0: Disable, 1: LFD 1, 2: LFD 2)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] reserved1;
    }

    public enum FingerprintQuality
    {
        /// <summary>
        /// The values are 20 apart and rise with quality, so comparing them as numbers orders them
        /// from low to highest.
        /// </summary>
        QUALITY_LOW = 20,
        QUALITY_STANDARD = 40,
        QUALITY_HIGH = 60,
        UALITY_HIGHEST = 80
    }

    public enum FingerprintTemplateIndex
    {
        /// <summary>
        /// No explicit values are given, so One = 0 and Two = 1. Reordering or inserting members
        /// changes the numbers sent.
        /// </summary>
        One,
        Two
    }

    /// <summary>
    /// The returned pointer is read by native code after the delegate returns. It must point to
    /// memory that stays valid and unmoved, not into a managed object the runtime may move or
    /// collect.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr GetRootCaFilePath(uint deviceID);

    /// <summary>
    /// No StructLayout attribute is given, so default sequential packing applies instead of Pack =
    /// 1. The fields still fall on natural boundaries (4 + 144 + 1 + 3 = 152 before holidays), so
    /// no padding appears before the array.
    /// </summary>
    public struct HolidayGroup
    {
        public uint id;                 //	Holiday group ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36 * 4)]
        public byte[] name;             //	Holiday group name. RESERVED_LENGTH*4 == 144
        public byte numHolidays;        //	Number of holidays
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] reserved;             //	Reserved flag for user management
        /// <summary>
        /// The marshaller always copies 128 entries. numHolidays says how many of them are in use.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public Holiday[] holidays;      //	Maximum number of holidays which can be defined in a holiday group.
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IClassCard
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] primaryKey;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] secondaryKey;
        /// <summary>
        /// Private fields are marshalled like public ones, so this still occupies its 2 bytes
        /// between the keys and reserved. Total size is 8 + 8 + 2 + 6 = 24.
        /// </summary>
        private ushort startBlockIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IpConfig
    {
        public byte ConnectionMode;     //	IP connection mode (0: Normal, 1: High speed)
        public byte UseDHCP;            //	Whether to use DHCP
        public byte UseDNS;				// Whether to use DNS
        /// <summary>
        /// This pads the four one-byte flags so the address strings start at offset 4.
        /// </summary>
        public byte Reserved;           //	Reserved for byte align
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] IpAddress;          //	Local IP address (String)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Gateway;            //	Gateway IP address (String)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] SubnetMask;         //	Subnet mask (String)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] ServerAddress;      //	Server IP address (String)
        public ushort Port;             //	Port number of a Brainstation2
        public ushort ServerPort;         //	Port number of a server
        public byte MtuSize;            //	MTU size
        public byte Baseband;           //	Baseboard communication mode (0: LAN)
        public byte Reserved2;
        public ushort SSLServerPort;        // (for v5.5.x)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] Reserved3;            //	Reserved for padding
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IpConfigExt
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] dnsAddr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] serverUrl;    //	URL address (String)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        private byte[] reserved;         //	Reserved parameter
    }

    [StructLayout(LayoutKind.Explicit)]
    internal struct MapEventLog
    {
        /// <summary>
        /// Both fields share offset 0, so assigning one replaces the other. Only one array
        /// reference is held at a time.
        /// </summary>
        [FieldOffset(0)]
        public byte[] DATA;
        [FieldOffset(0)]
        public EventLog[] Log;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MifareCard
    {
        /// <summary>
        /// Each 6-byte key is followed by 2 reserved bytes, giving 8-byte slots. That keeps
        /// StartBlockIndex at offset 16 and the total at 24 bytes, the same as IClassCard.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] primaryKey;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserved1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] SecondaryKey;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Reserved2;
        public ushort StartBlockIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Notification
    {
        /// <summary>
        /// The layout is 4 + 4 + 4 + 32 + 2 + 1 + 1 = 48 bytes. userID is a fixed 32-byte field,
        /// not a length-prefixed string.
        /// </summary>
        public uint id;
        public uint dateTime;
        public uint deviceID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userID;
        public ushort code;
        public byte param;
        public byte image;
    }

    /// <summary>
    /// Size = 1 and the shared offset make both names the same byte. Which meaning applies depends
    /// on the context the struct is used in, and writing one changes the other.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 1)]
    public struct NumOfLevelUnion
    {
        [FieldOffset(0)]
        public byte numAccessLevels;
        [FieldOffset(0)]
        public byte numFloorLevels;
    }

    /// <summary>
    /// All callbacks use Cdecl to match the native driver. Any delegate instance handed to native
    /// code must stay referenced from managed code for as long as it is registered; otherwise the
    /// garbage collector may collect it and the driver will call into freed memory.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int OnAcceptableUserID(string uid);

    /// <summary>
    /// With no MarshalAs attribute, the string arrives as a null-terminated ANSI string converted
    /// on each call.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnBarcodeScanned(uint deviceID, string barcode);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnDevice(uint deviceID);

    /// <summary>
    /// templateData points into a buffer the caller supplies. Only dataLen bytes there belong to
    /// the template, so copy exactly that many (for example with Marshal.Copy) during the callback.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnIdentifyUser(uint deviceId, ushort seq, byte format, IntPtr templateData, uint dataLen);

    /// <summary>
    /// The log is passed by reference, so the driver supplies a pointer to one EventLog record. The
    /// int returned goes back to the native caller.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int OnLogReceived(uint deviceID, ref EventLog log);

    //Notification Callback
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnNotification(uint deviceID, ref Notification notification);

    /// <summary>
    /// ConfigMask is marshalled as a 4-byte integer. Its underlying values must fit in 32 bits.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnNotificationConfigChanged(uint deviceID, [MarshalAs(UnmanagedType.I4)]ConfigMask config);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnReadScan(uint deviceID, uint sequence);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate uint PreferMethod(uint deviceID);

    /// <summary>
    /// isCard and cardType are single bytes. data and dataLen follow the same rule as in
    /// OnIdentifyUser: read only dataLen bytes.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnVerifyUser(uint deviceId, ushort seq, byte isCard, byte cardType, IntPtr data, uint dataLen);

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Operators
    {
        /// <summary>
        /// With no CharSet given, char uses the default ANSI marshalling and takes 1 byte here. The
        /// struct is 1 + 1 + 3 = 5 bytes.
        /// </summary>
        private char UserID;              //	User ID
        private byte level;             //	Operator privilege level related with user menu access right.
                                        //	If this value is 0 then the operator is normal user. else the operator is administrator.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        private byte[] reserved;             //	Reserved flag for operator management
        //	HOW TO USE
        //	Copy up to 32 operators into BioStation. BioStation allows up to 32 administrators.
        //	If there are administrators more than 32, remember them as an append.
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SearchRange
    {
        /// <summary>
        /// x is the starting column and width the extent. For example, x = 100 and width = 400
        /// cover columns 100 to 499.
        /// </summary>
        public ushort x;
        public ushort width;
    }

    /// <summary>
    /// The struct is 4 + 4 = 8 bytes. Supported is read as individual bits, so test it with a mask
    /// rather than by equality.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SimpleDeviceInfoEx
    {
        // Bitmask of supported features
        public uint Supported;
        // Reserved
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SmartCardCredentials
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] pin;              //	SmartCard PIN ( only numberic )
        /// <summary>
        /// This is a single flat block of 32 * 48 = 1536 bytes. How much of it is used follows
        /// templateSize and numOfTemplate in the header.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32 * 48)]
        public byte[] templateData;     //	SmartCard Fingerprint template
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SmartCardData
    {
        /// <summary>
        /// Field order here is the order on the card: header, then cardID, credentials and access
        /// data. The header is read first.
        /// </summary>
        public SmartCardHeader Header;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] cardID;       //	SmartCard ID
        public SmartCardCredentials credentials;
        public AccessOnCardData accessOnData;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SmartCardHeader
    {
        /// <summary>
        /// The layout totals 16 bytes: 2 + 2 + 1 + 1 + 2 + 2 + 1 + 1 + 1 + 1 + 1 + 1. The single
        /// reserved byte completes the 16.
        /// </summary>
        public ushort hdrCRC;
        public ushort cardCRC;
        public byte cardType;
        public byte numOfTemplate;
        /// <summary>
        /// This and issueCount are two-byte values at offsets 6 and 8. Moving the one-byte fields
        /// before them changes both offsets.
        /// </summary>
        public ushort templateSize;
        public ushort issueCount; // (used with SmartCard DESFire)
        public byte duressMask;
        public byte cardAuthMode;
        public byte useAlphanumericID;
        public byte cardAuthModeEx;
        public byte numOfFaceTemplate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] reserved;
    }

    /// <summary>
    /// Results from 1 to 5 mean success and every error is negative. A check for success must
    /// accept all five positive codes, not only SUCCESS.
    /// </summary>
    public enum SupremaErrorCode
    {
        SUCCESS = 1,                                // No error
        DURESS_SUCCESS = 2,                         // Fake fingerprint matched
        FIRST_AUTH_SUCCESS = 3,
        SECOND_AUTH_SUCCESS = 4,
        DUAL_AUTH_SUCCESS = 5,
        /// <summary>
        /// Errors are grouped by hundreds (-1xx socket, -2xx packet, -3xx biometric and so on). The
        /// numbers must match the device exactly, so never renumber them. Gaps such as -208, -509
        /// and -713 have no member here.
        /// </summary>
        ERROR_CANNOT_OPEN_SOCKET = -101,        //!< Cannot create a socket
        ERROR_CANNOT_CONNECT_SOCKET = -102,     //!< Cannot connect to a remote host
        ERROR_CANNOT_LISTEN_SOCKET = -103,      //!< Cannot listen on a port
        ERROR_CANNOT_ACCEPT_SOCKET = -104,      //!< Cannot accept a socket
        ERROR_CANNOT_READ_SOCKET = -105,        //!< Cannot read a socket
        ERROR_CANNOT_WRITE_SOCKET = -106,       //!< Cannot write a socket
        ERROR_SOCKET_IS_NOT_CONNECTED = -107,   //!< The remote host has not been connected
        ERROR_SOCKET_IS_NOT_OPEN = -108,        //!< The socket has not been opened
        ERROR_SOCKET_IS_NOT_LISTENED = -109,    //!< The socket has not been listened
        ERROR_SOCKET_IN_PROGRESS = -110,        //!< Operation in progress
        ERROR_IPV4_IS_NOT_ENABLE = -111,        //!< IPv4 is not available on the host
        ERROR_IPV6_IS_NOT_ENABLE = -112,        //!< IPv6 is not available on the host
        ERROR_NOT_SUPPORTED_SPECIFIED_DEVICE_INFO = -113, //!< The function isn't supported for device feature discriminated provided device connection ID.
        ERROR_NOT_ENOUGTH_BUFFER = -114,        // The size of the given buffer is not enough to save the parsing result.
        ERROR_NOT_SUPPORTED_IPV6 = -115,        // Currently Standalone device does not support IPv6
        ERROR_INVALID_ADDRESS = -116,           // Can not get ip address from Domain name

        ERROR_INVALID_PARAM = -200,   //!< Invalid parameter is delivered
        ERROR_INVALID_PACKET = -201,   //!< Invalid packet frame is delivered
        ERROR_INVALID_DEVICE_ID = -202,   //!< Invalid device ID is delivered
        ERROR_INVALID_DEVICE_TYPE = -203,   //!< Unknown device type is delivered
        ERROR_PACKET_CHECKSUM = -204,   //!< Wrong checksum is delivered
        ERROR_PACKET_INDEX = -205,   //!< Unknown packet index is delivered
        ERROR_PACKET_COMMAND = -206,   //!< Unknown packet command is delivered
        ERROR_PACKET_SEQUENCE = -207,   //!< Incorrect packet is delivered (the reply packet is not corresponded with the requested packet)
        ERROR_NO_PACKET = -209,   //!< There is no packet to receive
        ERROR_INVALID_CODE_SIGN = -210,   //!< The given update file does not signed by the current device

        ERROR_EXTRACTION_FAIL = -300,   //!< Fails to extract a quality of acceptable fingerprint template
        ERROR_VERIFY_FAIL = -301,   //!< Fails to verify a scanned fingerprint
        ERROR_IDENTIFY_FAIL = -302,   //!< Fails to identify a scanned fingerprint
        ERROR_IDENTIFY_TIMEOUT = -303,   //!< Timeout to identify a scanned fingerprint
        ERROR_FINGERPRINT_CAPTURE_FAIL = -304,   //!< Fails to scan a fingerprint
        ERROR_FINGERPRINT_SCAN_TIMEOUT = -305,   //!< Timeout to scan a fingerprint
        ERROR_FINGERPRINT_SCAN_CANCELLED = -306,   //!< Cancelled by user
        ERROR_NOT_SAME_FINGERPRINT = -307,   //!< Fails because of not matching advanced enrollment
        ERROR_EXTRACTION_LOW_QUALITY = -308,   //!< Fails to enroll because of low quality of the fingerprint
        ERROR_CAPTURE_LOW_QUALITY = -309,   //!< Scanned image is ignored because of low quality for extracting
        ERROR_CANNOT_FIND_FINGERPRINT = -310,    //!< Can not find fingerprint in the Guide range.
        ERROR_FAKE_FINGER_DETECTED = -311,   //!< A hard/soft fake is tried.
        ERROR_FAKE_FINGER_TRY_AGAIN = -312,   //!< A hard wet tried. Not sure whether it is a fake or a real. Try again.
        ERROR_FAKE_FINGER_SENSOR_ERROR = -313,    //!< Fake fingerprint detection module is in an unknown condtion.
        ERROR_CANNOT_FIND_FACE = -314,  //!< Can not find face in the Guide range.
        ERROR_FACE_CAPTURE_FAIL = -315, //!< Fails during a face acquisition process.
        ERROR_FACE_SCAN_TIMEOUT = -316, //!< Timeout to scan a face
        ERROR_FACE_SCAN_CANCELLED = -317,   //!< Cancelled by user
        ERROR_FACE_SCAN_FAILED = -318,  //!< Fails because of internal error

        ERROR_CANNOT_OPEN_DIR = -400,   //!< Cannot open the folder
        ERROR_CANNOT_OPEN_FILE = -401,   //!< Cannot open or find the file
        ERROR_CANNOT_WRITE_FILE = -402,   //!< Cannot write to the file
        ERROR_CANNOT_SEEK_FILE = -403,   //!< Cannot change position to the file
        ERROR_CANNOT_READ_FILE = -404,   //!< Cannot read the file
        ERROR_CANNOT_GET_STAT = -405,   //!< Cannot get status information about the file
        ERROR_CANNOT_GET_SYSINFO = -406,   //!< Cannot get system information about the file
        ERROR_DATA_MISMATCH = -407,   //!< Written data and Read data are different each other.

        ERROR_INVALID_RELAY = -500,   //!< Specified port does not have relay
        ERROR_CANNOT_WRITE_IO_PACKET = -501,   //!< Cannot send packet to I/O module
        ERROR_CANNOT_READ_IO_PACKET = -502,   //!< Cannot receive packet from I/O module
        ERROR_CANNOT_READ_INPUT = -503,   //!< Cannot get the signal state of input port
        ERROR_READ_INPUT_TIMEOUT = -504,   //!< Timeout to get the signal sate of input port
        ERROR_CANNOT_ENABLE_INPUT = -505,   //!< Cannot enable input port to get the signal state of input port
        ERROR_CANNOT_SET_INPUT_DURATION = -506,   //!< Cannot request setting an input duration to device
        ERROR_INVALID_PORT = -507,   //!< Cannot find relay/input port of specified port number
        ERROR_INVALID_INTERPHONE_TYPE = -508,   //!< Cannot find interphone of specified type
        ERROR_INVALID_LCD_PARAM = -510,
        ERROR_CANNOT_WRITE_LCD_PACKET = -511,
        ERROR_CANNOT_READ_LCD_PACKET = -512,
        ERROR_INVALID_LCD_PACKET = -513,
        ERROR_INPUT_QUEUE_FULL = -520,   //!< Internal input queue has fulled
        ERROR_WIEGAND_QUEUE_FULL = -521,   //!< No space to generate wiegand format
        ERROR_MISC_INPUT_QUEUE_FULL = -522,   //!< Internal misc input queue has fulled
        ERROR_WIEGAND_DATA_QUEUE_FULL = -523,   //!< Internal wiegand data queue has fulled
        ERROR_WIEGAND_DATA_QUEUE_EMPTY = -524,   //!< Internal wiegand data queue is empty

        ERROR_NOT_SUPPORTED = -600,   //!< Device does not support this feature
        ERROR_TIMEOUT = -601,   //!< Timeout
        ERROR_INVALID_DATA_FILE = -700,   //!< Given db file is invalid
        ERROR_TOO_LARGE_DATA_FOR_SLOT = -701,   //!< Given data is too big for db
        ERROR_INVALID_SLOT_NO = -702,   //!< Wrong db index is used to request
        ERROR_INVALID_SLOT_DATA = -703,   //!< Wrong db data is delivered
        ERROR_CANNOT_INIT_DB = -704,   //!< Cannot initalize DB file
        ERROR_DUPLICATE_ID = -705,   //!< Same user ID is already registered
        ERROR_USER_FULL = -706,   //!< Too many users or master/manger are in the device
        ERROR_DUPLICATE_TEMPLATE = -707,   //!< Same fingerprint is already enrolled in the device
        ERROR_FINGERPRINT_FULL = -708,   //!< Device cannot have any more fingerprint template
        ERROR_DUPLICATE_CARD = -709,   //!< Same card is already registered in device DB
        ERROR_CARD_FULL = -710,   //!< Device cannot have any more card id
        ERROR_NO_VALID_HDR_FILE = -711,   //!< HDR file is not valid
        ERROR_INVALID_LOG_FILE = -712,   //!< LOG file is not valid
        ERROR_CANNOT_FIND_USER = -714,   //!< No matched user data for given user ID
        ERROR_ACCESS_LEVEL_FULL = -715,   //!< No space for another access level
        ERROR_INVALID_USER_ID = -716,   //!< Invalid user id
        ERROR_BLACKLIST_FULL = -717,   //!< Blacklist is full
        ERROR_USER_NAME_FULL = -718,   //!< User name is full
        ERROR_USER_IMAGE_FULL = -719,   //!< User image is full
        ERROR_USER_IMAGE_SIZE_TOO_BIG = -720,   //!< User image size is too big
        ERROR_SLOT_DATA_CHECKSUM = -721,   //!< Db check sum is not matched
        ERROR_CANNOT_UPDATE_FINGERPRINT = -722,   //!< Cannot update duress finger when 'Check Duplicate' is on
        ERROR_TEMPLATE_FORMAT_MISMATCH = -723,   //!< Cannot update duress finger when template format is invalid
        ERROR_NO_ADMIN_USER = -724,   //!< Cannot delete last user of administrator level
        ERROR_CANNOT_FIND_LOG = -725,   //!< LOG data is not matched with requsting data
        ERROR_DOOR_SCHEDULE_FULL = -726,   //!< No space for another door schedule data
        ERROR_DB_SLOT_FULL = -727,   //!< Data is too large for the DB slot
        ERROR_ACCESS_GROUP_FULL = -728,   //!< No space for another access group data
        ERROR_ACCESS_SCHEDULE_FULL = -730,   //!< No space for another access schedule data
        ERROR_HOLIDAY_GROUP_FULL = -731,   //!< No space for another holiday group data
        ERROR_HOLIDAY_FULL = -732,   //!< No space for another holiday data
        ERROR_TIME_PERIOD_FULL = -733,   //!< No space for another time period data in the schedule
        ERROR_NO_CREDENTIAL = -734,   //!< User hasn't any credentials
        ERROR_NO_BIOMETRIC_CREDENTIAL = -735,   //!< User hasn't fingerprint template
        ERROR_NO_CARD_CREDENTIAL = -736,   //!< User hasn't card id
        ERROR_NO_PIN_CREDENTIAL = -737,   //!< User hasn't pin code
        ERROR_NO_BIOMETRIC_PIN_CREDENTIAL = -738,   //!< User hasn't fingerprint template or pin code
        ERROR_NO_USER_NAME = -739,   //!< User hasn't user name
        ERROR_NO_USER_IMAGE = -740,   //!< User hasn't user image
        ERROR_READER_FULL = -741,   //!< No space for another reader setting data
        ERROR_CACHE_MISSED = -742,   //!< Cannot find in the cache memory
        ERROR_OPERATOR_FULL = -743,   //!< No space for another operator data
        ERROR_INVALID_LINK_ID = -744,   //!< Wrong relationship is used between cached log data. it would be internal error of device.
        ERROR_TIMER_CANCELED = -745,
        ERROR_USER_JOB_FULL = -746, //!< No space for user job
        ERROR_CANNOT_UPDATE_FACE = -747,   //!< Cannot update fake face
        ERROR_FACE_FULL = -748,   //!< No space for user fake
        ERROR_FLOOR_SCHEDULE_FULL = -749,   //!< No space for floor schedule
        ERROR_CANNOT_FIND_AUTH_GROUP = -750, //!< Cannot find auth group
        ERROR_AUTH_GROUP_FULL = -751, //!< AUTH GROUP is full
        ERROR_USER_PHRASE_FULL = -752,   //!< No space for user phrase
        ERROR_DST_SCHEDULE_FULL = -753,   // No space for daylight saving time
        ERROR_CANNOT_FIND_DST_SCHEDULE = -754,   //	No DST schedule matching user unique ID
        ERROR_INVALID_SCHEDULE = -755,   //	Invalid schedule in access group
        ERROR_CANNOT_FIND_OPERATOR = -756,   // Cannot find operator
        ERROR_DUPLICATE_FINGERPRINT = -757, //	Same fingerprint is already enrolled in the device
        ERROR_DUPLICATE_FACE = -758, //	Same face is already enrolled in the device

        ERROR_INVALID_CONFIG = -800,   //!< Invalid configuation data is trying to use
        ERROR_CANNOT_OPEN_CONFIG_FILE = -801,   //!< Cannot find or open configurtion file
        ERROR_CANNOT_READ_CONFIG_FILE = -802,   //!< Cannot read configurtion file
        ERROR_INVALID_CONFIG_FILE = -803,   //!< Configuration file is crash
        ERROR_INVALID_CONFIG_DATA = -804,   //!< Configuration data is invalid
        ERROR_CANNOT_WRITE_CONFIG_FILE = -805,   //!< Cannot write to configurtion file
        ERROR_INVALID_CONFIG_INDEX = -806, //!< Invalid configuration index

        ERROR_CANNOT_SCAN_FINGER = -900,   //!< Cannot read fingerprint info. because of internal error
        ERROR_CANNOT_SCAN_CARD = -901,   //!< Cannot read card info. because of internal error
        ERROR_CANNOT_OPEN_RTC = -902,   //!< Internal device error
        ERROR_CANNOT_SET_RTC = -903,   //!< Internal device error
        ERROR_CANNOT_GET_RTC = -904,   //!< Internal device error
        ERROR_CANNOT_SET_LED = -905,   //!< Internal device error
        ERROR_CANNOT_OPEN_DEVICE_DRIVER = -906, // Internal device error
        ERROR_CANNOT_FIND_DEVICE = -907, // Internal device error

        ERROR_CANNOT_FIND_DOOR = -1000,   //!< No door setting data
        ERROR_DOOR_FULL = -1001,   //!< No space for another door setting data
        ERROR_CANNOT_LOCK_DOOR = -1002,   //!< Door is already locked
        ERROR_CANNOT_UNLOCK_DOOR = -1003,   //!< Door is already unlocked
        ERROR_CANNOT_RELEASE_DOOR = -1004,   //!< Door is already released

        ERROR_ACCESS_RULE_VIOLATION = -1100,   //!< User's access group doesn't have a certain rule. (any error)
        ERROR_DISABLED = -1101,   //!< User is disabled
        ERROR_NOT_YET_VALID = -1102,   //!< User hasn't start date
        ERROR_EXPIRED = -1103,   //!< User is already expired needed to renewal
        ERROR_BLACKLIST = -1104,   //!< User is in blakclist
        ERROR_CANNOT_FIND_ACCESS_GROUP = -1105,   //!< User has no access group setting
        ERROR_CANNOT_FIND_ACCESS_LEVEL = -1106,   //!< User has no access level setting
        ERROR_CANNOT_FIND_ACCESS_SCHEDULE = -1107,   //!< User has no matached access schedule setting
        ERROR_CANNOT_FIND_HOLIDAY_GROUP = -1108,   //!< User has no matched holiday day setting
        ERROR_CANNOT_FIND_BLACKLIST = -1109,   //!< User's card is same one registered in blcklist
        ERROR_AUTH_TIMEOUT = -1110,   //!< Timeout to wait for user authentication
        ERROR_DUAL_AUTH_TIMEOUT = -1111,   //!< Timeout to wait for 2nd authentication
        ERROR_INVALID_AUTH_MODE = -1112,   //!< User's authentication input is invalid
        ERROR_AUTH_UNEXPECTED_USER = -1113,   //!< User ID is matched, but biometric feature is not same
        ERROR_AUTH_UNEXPECTED_CREDENTIAL = -1114,   //!< User ID is matched, but authentication input is differ work auth mode
        ERROR_DUAL_AUTH_FAIL = -1115,   //!< 2nd user is not same whom wait from 1st user
        ERROR_BIOMETRIC_AUTH_REQUIRED = -1116,   //!< Notify user required to verify biomeric features
        ERROR_CARD_AUTH_REQUIRED = -1117,   //!< Notify user required to verify card
        ERROR_PIN_AUTH_REQUIRED = -1118,   //!< Notify user required to verify pin code
        ERROR_BIOMETRIC_OR_PIN_AUTH_REQUIRED = -1119,   //!< Notify user required to verify biomeric features or pin code
        ERROR_TNA_CODE_REQUIRED = -1120, // Notify user required to input a tna key
        ERROR_AUTH_SERVER_MATCH_REFUSAL = -1121,   //!< Uset is matched on device db, but not to server
        ERROR_CANNOT_FIND_FLOOR_LEVEL = -1122,   //!< No matched floor level setting
        ERROR_AUTH_FAIL = -1123,   //!< User authentication fail
        ERROR_AUTH_GROUP_REQUIRED = -1124, //!< User is required to auth group menu
        ERROR_IDENTIFICATION_REQUIRED = -1125,
        ERROR_ANTI_TAILGATE_VIOLATION = -1126, //!< Anti tailgaing violation

        ERROR_CANNOT_FIND_ZONE = -1200,   //!< No zone setting
        ERROR_ZONE_FULL = -1201,   //!< No space for another zone setting data
        ERROR_HARD_APB_VIOLATION = -1202,   //!< Entry action is restricted by the zone setting
        ERROR_SOFT_APB_VIOLATION = -1203,   //!< Entry action is restricted by the zone setting
        ERROR_HARD_TIMED_APB_VIOLATION = -1204,   //!< Entry action is restricted by the zone setting
        ERROR_SOFT_TIMED_APB_VIOLATION = -1205,   //!< Entry action is restricted by the zone setting
        ERROR_SCHEDULED_LOCK_VIOLATION = -1206,   //!< User's access group doesn't have a certain rule. (unlock)
        ERROR_SCHEDULED_UNLOCK_VIOLATION = -1207,   //!< User's access group doesn't have a certain rule. (lock)
        ERROR_SET_FIRE_ALARM = -1208,   //!< Unlock by fire alarm
        ERROR_TIMED_APB_ZONE_FULL = -1209,   //!< No space for another timed apb zone. enter/exit is conflict.
        ERROR_FIRE_ALARM_ZONE_FULL = -1210,   //!< No space for another fire alarm zone
        ERROR_SCHEDULED_LOCK_UNLOCK_ZONE_FULL = -1211,   //!< No space for another scheduled lock/unlock zone
        ERROR_INACTIVE_ZONE = -1212,   //!< Zone data is exist, but disabled
        ERROR_INTRUSION_ALARM_ZONE_FULL = -1213,   //!< No space for another intrusion alarm zone
        ERROR_CANNOT_ARM = -1214,   //!< Cannot arm because of internal error or some reason
        ERROR_CANNOT_DISARM = -1215,   //!< Cannot disarm because of internal error or some reason
        ERROR_CANNOT_FIND_ARM_CARD = -1216,   //!< Doesn't have arm/disarm card
        ERROR_HARD_ENTRANCE_LIMIT_COUNT_VIOLATION = -1217,
        ERROR_SOFT_ENTRANCE_LIMIT_COUNT_VIOLATION = -1218,
        ERROR_HARD_ENTRANCE_LIMIT_TIME_VIOLATION = -1219,
        ERROR_SOFT_ENTRANCE_LIMIT_TIME_VIOLATION = -1220,
        ERROR_INTERLOCK_ZONE_DOOR_VIOLATION = -1221,
        ERROR_INTERLOCK_ZONE_INPUT_VIOLATION = -1222,
        ERROR_INTERLOCK_ZONE_FULL = -1223,
        ERROR_AUTH_LIMIT_SCHEDULE_VIOLATION = -1224,	//!< Door’s authentication limited by schedule setting.
        ERROR_AUTH_LIMIT_COUNT_VIOLATION = -1225,	//!< The user authenticate many times within time period.
        ERROR_AUTH_LIMIT_USER_VIOLATION = -1226,	//!< Excess of the number of unauthenticated user in zone.
        ERROR_SOFT_AUTH_LIMIT_VIOLATION = -1227,
        ERROR_HARD_AUTH_LIMIT_VIOLATION = -1228,

        ERROR_CARD_IO = -1300,   //!< In/Out error from/to card
        ERROR_CARD_INIT_FAIL = -1301,   //!< Cannot open card, need to check connection or input data
        ERROR_CARD_NOT_ACTIVATED = -1302,   //!< Card is not activated, need to initialize
        ERROR_CARD_CANNOT_READ_DATA = -1303,   //!< In/Out error
        ERROR_CARD_CIS_CRC = -1304,   //!< Card header info is not matched
        ERROR_CARD_CANNOT_WRITE_DATA = -1305,   //!< In/Out error
        ERROR_CARD_READ_TIMEOUT = -1306,   //!< Reqeust to read card, but timeout
        ERROR_CARD_READ_CANCELLED = -1307,   //!< Requsted to read card, but cancelled
        ERROR_CARD_CANNOT_SEND_DATA = -1308,   //!< Cannot send data to device whom is ready to read card
        ERROR_CANNOT_FIND_CARD = -1310, // The requested card is not registered in device

        ERROR_INVALID_PASSWORD = -1400,   //!< Password differ

        ERROR_CAMERA_INIT_FAIL = -1500, // Camera Init Failed
        /// <summary>
        /// These are derived from the -1500 base: -1501, -1502, -1503, -1504, -1505 and -1506.
        /// </summary>
        ERROR_JPEG_ENCODER_INIT_FAIL = ERROR_CAMERA_INIT_FAIL - 1,  // JPEG encoder init failed
        ERROR_CANNOT_ENCODE_JPEG = ERROR_CAMERA_INIT_FAIL - 2,  // JPEG encoding failed
        ERROR_JPEG_ENCODER_NOT_INITIALIZED = ERROR_CAMERA_INIT_FAIL - 3,  // JPEG encoder Not Initialized
        ERROR_JPEG_ENCODER_DEINIT_FAIL = ERROR_CAMERA_INIT_FAIL - 4,  // JPEG encoder Deinit Failed
        ERROR_CAMERA_CAPTURE_FAIL = ERROR_CAMERA_INIT_FAIL - 5,  // Failed to capture image
        ERROR_CANNOT_DETECT_FACE = ERROR_CAMERA_INIT_FAIL - 6, 	// Cannot find faces

        ERROR_FILE_IO = -2000,   //!< File I/O error
        ERROR_ALLOC_MEM = -2002,   //!< Memory allocation error
        ERROR_CANNOT_UPGRADE = -2003,   //!< Fails upgrade
        ERROR_DEVICE_LOCKED = -2004,	//!< Fails operation because of the device is tampered
        ERROR_CANNOT_SEND_TO_SERVER = -2005,	//!< Fails to send data to Suprema Device Manager
        ERROR_NULL_POINTER = -10000,   //!< Null pointer error
        ERROR_UNINITIALIZED = -10001,   //!< SDK isn't intialized
        ERROR_CANNOT_RUN_SERVICE = -10002,   //!< Cannot execute service thread
        ERROR_CANCELED = -10003,   //!< Fingerprint scan request is canceled
        ERROR_EXIST = -10004,   //!< Same data is already eixit, cannot update or add more
        ERROR_ENCRYPT = -10005,   //!< Cannot encrpt data
        ERROR_DECRYPT = -10006,   //!< Cannot decrypt data
        ERROR_DEVICE_BUSY = -10007,   //!< Device is busy
        ERROR_INTERNAL = -10008,   //!< Internal error
        ERROR_INVALID_FILE_FORMAT = -10009,   //!< File format is not matched what SDK expected
        ERROR_INVALID_SCHEDULE_ID = -10010,   //!< Invalid schedule code is used. (0 or over max sch defined)
        ERROR_UNKNOWN_FINGER_TEMPLATE = -10011, //!< Cannot Detect a finger template

        /// <summary>
        /// These codes are listed after the -10000 block, but each name takes its own explicit
        /// value, so position in the list does not matter.
        /// </summary>
        ERROR_SSL_INIT = -3000,   //!< Cannot initialize SSL
        ERROR_SSL_NOT_SUPPORTED = -3001,   //!< A host system does not support SSL
        ERROR_SSL_CANNOT_CONNECT = -3002,   //!< Fails SSL handshake
        ERROR_SSL_ALREADY_CONNECTED = -3003,   //!< SSL negotiation has already established
        ERROR_SSL_INVALID_CERT = -3004,   //!< There is a problem with the supplied client certificate
        ERROR_SSL_VERIFY_CERT = -3005,   //!< There is error verifying the certificate
        ERROR_SSL_INVALID_KEY = -3006,   //!< Not a valid RSA private key or problem with the supplied client certificate
        ERROR_SSL_VERIFY_KEY = -3007   //!< "There is an error verifying the key"
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SystemConfig
    {
        /// <summary>
        /// This 768-byte block leaves timezone at offset 768. The fields after it start there too.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256 * 3)]
        public byte[] notUsed;

        /*! The timezone of the device (only absolute value, -12 <= n <= +12 ) (deprecated) */
        public uint timezone;

        /*! When the device connects to BioStar server, whether the device will sync time with the server (0: Disabled, 1: Enabled) */
        public byte syncTime;

        /*!  Whether to send event log of this device to BioStar server automatically when it connects to the server (0: Disabled, 1: Enabled) */
        public byte serverSync;

        /*!  Whether the device is locked externally (0: Disabled, 1: Enabled) */
        public byte deviceLocked;

        /*! Whether to use the Interphone function of the device (0: Disabled, 1: Enabled) (deprecated) */
        public byte useInterphone;

        /*!  Whether to use USB connetction */
        public byte useUSBConnection;

        /*!  Whether data is saved encrpted in the memory */
        public byte keyEncrypted;

        /*!  Whether enter tna key with schedule program data(deprecated) */
        public byte useJobCode;

        /*!  Admin ID supports alphanumeric or not */
        public byte useAlphanumericID;

        /*!  Camera frequency (0: 50Hz, 1: 60Hz)*/
        public byte cameraFrequency;

        //!  The case of tamper switch is opened, door schedule time, zone apb violation, all user data will be deleted when value TRUE.
        [MarshalAs(UnmanagedType.Bool)]
        public bool secureTamper;

        //!  Reserved, must be false
        [MarshalAs(UnmanagedType.Bool)]
        public bool reserved0;

        //!  GDPR information storage setting
        [MarshalAs(UnmanagedType.Bool)]
        public bool gdprSupport;

        /// <summary>
        /// Although private, this field is marshalled, and it must stay exactly 21 bytes to keep
        /// the total size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        private byte[] Reserved;			//	Reserved for byte align
    }
}
