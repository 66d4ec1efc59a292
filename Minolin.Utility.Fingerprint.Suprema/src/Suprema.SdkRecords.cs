/*
 * Declares the managed forms of the native SDK records and the event arguments built from them.
 * The native context lives in a SafeHandle subclass, so BS2_ReleaseContext runs when the handle is
 * disposed or finalized. The structs use sequential layout with Pack = 1, so their field order and
 * sizes must match the native records byte for byte. Helper members turn their fixed byte arrays
 * into numbers, text, times and addresses. UserBlob reaches native arrays of cards, fingerprints
 * and faces through pointers and counts, reading them with Read and writing them into memory taken
 * from an UnmanagedMemoryScope.
 */
using System;
using System.Runtime.InteropServices;

namespace Minolin.Utility.Fingerprint.Suprema
{
    /// <summary>
    /// The SDK context that BS2_AllocateContext returns; releasing the handle frees the context.
    /// </summary>
    public class SafeHandleContext : SafeHandle
    {
        [DllImport("BS_SDK_V2.dll", EntryPoint = "BS2_ReleaseContext", CallingConvention = CallingConvention.Cdecl)]
        static extern void ReleaseContext(IntPtr context);

        /// <summary>
        /// The handle starts at zero and is owned. P/Invoke sets the real value when a native call
        /// returns this type, and ownership makes the SafeHandle call ReleaseHandle once for a
        /// valid value.
        /// </summary>
        public SafeHandleContext() : base(IntPtr.Zero, true)
        {
        }

        public override bool IsInvalid
        {
            // A zero handle means no context was allocated, so ReleaseHandle is never called for
            // it.
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            ReleaseContext(handle);
            // ReleaseContext returns nothing, so success is always reported and the runtime will
            // not retry the release.
            return true;
        }
    }

    public enum DeviceAction
    {
        Found,
        Accept,
        Connect,
        Disconnect,
        Verify,
        Identify,
        Authorize
    }

    /// <summary>
    /// One terminal callback of the SDK: the terminal, its information when it could be read, and
    /// for Verify and Identify the request's sequence and template.
    /// </summary>
    public class DeviceActionArgs : EventArgs
    {
        /// <summary>
        /// The sequence, card and template parameters default to zero or null, so callbacks other
        /// than Verify and Identify can pass only the first three arguments.
        /// </summary>
        public DeviceActionArgs(Device device, DeviceInfo? deviceInfo, DeviceAction action, UInt16 seq = 0, byte isCard = 0, byte cardType = 0, byte[] templetData = null, byte format = 0)
        {
            Device = device;
            Info = deviceInfo;
            Action = action;
            Seq = seq;
            IsCard = isCard;
            CardType = cardType;
            TempletData = templetData;
            Format = format;
        }

        public Device Device { get; private set; }
        public DeviceInfo? Info { get; private set; }
        public DeviceAction Action { get; private set; }
        public UInt16 Seq { get; private set; }
        public byte IsCard { get; private set; }
        public byte CardType { get; private set; }
        public byte[] TempletData { get; private set; }
        public byte Format { get; private set; }
    }

    /// <summary>
    /// One log record that a terminal sends while it is online.
    /// </summary>
    public class EventLogArg : EventArgs
    {
        public EventLogArg(uint id, uint userID, Device device, DateTime dateTime, ushort code)
        {
            ID = id;
            UserID = userID;
            Device = device;
            Time = dateTime;
            Code = code;
        }

        public uint ID { get; private set; }
        public uint UserID { get; private set; }
        public Device Device { get; private set; }
        public DateTime Time { get; private set; }
        public ushort Code { get; private set; }
    }

    public class UserDatabaseInfo
    {
        public int User { get; set; }
        public int Card { get; set; }
        public int Finger { get; set; }
        public int Face { get; set; }
    }

    public class DeviceTypes
    {
    }

    /// <summary>
    /// The log codes that the plug-ins read. The numbers are the terminal's and could not be checked
    /// against the native SDK here.
    /// </summary>
    public enum EventCode : ushort
    {
        UserAuthenticationSuccessful = 0x1000,
        UNIUserAuthenticationSuccessful = 0x1300
    }

    /// <summary>
    /// How a user proves who they are at the terminal.
    /// </summary>
    public enum AuthenticationMode : byte
    {
        /// <summary>
        /// The values count up from zero, so NoAuthentication is 0 and QRTOnly is 10. Inserting or
        /// reordering members changes the byte for every later member.
        /// </summary>
        NoAuthentication,
        Card,
        Fingerprint,
        Both,
        BiometricOnly,
        IdOnly,
        IdAndBiometric,
        IdOrBiometric,
        IdorBiometric,
        AuthenticationExceptGroup,
        QRTOnly
    }

    /// <summary>
    /// The fixed part of a terminal user: the zero-ended ID text and how many cards, fingerprints
    /// and faces follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct User
    {
        /// <summary>
        /// With Pack = 1 the record takes 38 bytes: 32 for the ID text, 2 for formatID and one for
        /// each of the four byte fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userID;
        public ushort formatID;
        public byte flag;
        public byte numCards;
        public byte numFingers;
        public byte numFaces;

        public long UserID
        {
            get
            {
                long id;
                // TryParse leaves 0 on failure, so a missing, empty or non-numeric ID reads as 0.
                // For example, "1234" followed by zero bytes reads as 1234.
                long.TryParse(userID == null ? "" : System.Text.Encoding.ASCII.GetString(userID).TrimEnd('\0'), out id);
                return id;
            }
            set
            {
                // A long prints as at most 20 characters, such as a minus sign plus 19 digits. The
                // number always fits the 32 bytes, and the remaining bytes stay zero and end the
                // text.
                userID = new byte[32];
                var text = System.Text.Encoding.ASCII.GetBytes(value.ToString());
                Array.Copy(text, userID, text.Length);
            }
        }
    }

    public enum DetectDistance : byte
    {
    }

    public enum ConfigMask : uint
    {
    }

    /// <summary>
    /// Packed with no padding, a Card takes 34 bytes, and Read and Write step through arrays by
    /// that size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Card
    {
        public byte type;
        public byte size;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] data;

        /// <summary>
        /// The card number, kept as its 8 bytes, low byte first.
        /// </summary>
        public static explicit operator long(Card card)
        {
            // Only the first 8 of the 32 bytes are read, in BitConverter's host byte order. On a
            // little-endian host, data starting 0x39, 0x30, followed by zeros, gives 12345.
            return card.data == null ? 0 : BitConverter.ToInt64(card.data, 0);
        }

        public static explicit operator Card(ulong number)
        {
            var data = new byte[32];
            BitConverter.GetBytes(number).CopyTo(data, 0);
            // type stays 0 and size records the 8 number bytes; the other 24 bytes of data remain
            // zero.
            return new Card { size = 8, data = data };
        }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CSNCard { }
    /// <summary>
    /// Field order defines the native layout. pCard, pFinger and pface point to arrays whose
    /// lengths are the counts held in user.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserBlob
    {
        public User user;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
        public byte[] name;
        public AuthenticationMode Mode;
        public IntPtr pCard;
        public IntPtr pFinger;
        public IntPtr pface;

        /// <summary>
        /// The user's name, kept as zero-ended UTF-8 text.
        /// </summary>
        public string Name
        {
            get { return name == null ? null : System.Text.Encoding.UTF8.GetString(name).TrimEnd('\0'); }
            set
            {
                name = new byte[192];
                var text = System.Text.Encoding.UTF8.GetBytes(value ?? "");
                // At most 191 bytes are copied, so the last of the 192 bytes always stays zero and
                // ends the text.
                Array.Copy(text, name, Math.Min(text.Length, 191));
            }
        }

        public Card[] GetCard()
        {
            // Returns null, not an empty array, when the pointer is zero or the count is zero.
            return Read<Card>(pCard, user.numCards);
        }

        public Fingerprint[] GetFinger()
        {
            return Read<Fingerprint>(pFinger, user.numFingers);
        }

        public Face[] GetFace()
        {
            return Read<Face>(pface, user.numFaces);
        }

        /// <summary>
        /// The cards are copied into memory of the scope, which must outlive the enrolment.
        /// </summary>
        public void SetCard(Card[] cards, UnmanagedMemoryScope scope)
        {
            // The count is stored in a byte, so an array of 256 items would record 0. A null array
            // throws in Write before pCard changes.
            pCard = Write(cards, scope);
            user.numCards = (byte)cards.Length;
        }

        public void SetFinger(Fingerprint[] fingers, UnmanagedMemoryScope scope)
        {
            pFinger = Write(fingers, scope);
            user.numFingers = (byte)fingers.Length;
        }

        public void SetFace(Face[] faces, UnmanagedMemoryScope scope)
        {
            pface = Write(faces, scope);
            user.numFaces = (byte)faces.Length;
        }

        static T[] Read<T>(IntPtr pointer, int count) where T : struct
        {
            // Treating a zero pointer as empty avoids reading native memory that was never set.
            if (pointer == IntPtr.Zero || count == 0)
                return null;
            var size = Marshal.SizeOf(typeof(T));
            var items = new T[count];
            for (int i = 0; i < count; i++)
                items[i] = Marshal.PtrToStructure<T>(pointer + i * size);
            return items;
        }

        static IntPtr Write<T>(T[] items, UnmanagedMemoryScope scope) where T : struct
        {
            var size = Marshal.SizeOf(typeof(T));
            // A single block holds the whole array, so the native side sees one contiguous run of
            // elements.
            var pointer = scope.GetIntPtr(size * items.Length);
            for (int i = 0; i < items.Length; i++)
                Marshal.StructureToPtr(items[i], pointer + i * size, false);
            return pointer;
        }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserBlobEx { }
    /// <summary>
    /// Packed, the record takes 46 bytes: three 4-byte numbers, 32 bytes of user ID text and a
    /// 2-byte code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EventLog
    {
        public uint ID;
        public uint dateTime;
        public uint deviceID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] userID;
        public ushort Code;

        /// <summary>
        /// The record's time, kept by the terminal as seconds since 1970.
        /// </summary>
        public DateTime DateTime
        {
            // The DateTime has Unspecified kind and no time-zone conversion. A stored value of
            // 86400 gives midnight one day after the start of 1970.
            get { return new DateTime(1970, 1, 1).AddSeconds(dateTime); }
        }

        /// <summary>
        /// The user's ID, kept as zero-ended text; null when the record names no user.
        /// </summary>
        public uint? UserID
        {
            get
            {
                uint id;
                var text = userID == null ? "" : System.Text.Encoding.ASCII.GetString(userID).TrimEnd('\0');
                // An empty, negative, non-numeric or out-of-range ID yields null, so records with
                // no user are told apart from user 0.
                return uint.TryParse(text, out id) ? id : (uint?)null;
            }
        }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TemplateEx { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Holiday { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AccessOnCardData { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TNAConfig { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DisplayConfig { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CardConfig { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AUTHConfig { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AUTHConfigExt { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FactoryConfig { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DeviceInfo
    {
        public uint id;
        public ushort Type;
        public byte connectionMode;
        public uint IPi;
        public ushort port;

        /// <summary>
        /// The terminal's address in dotted form.
        /// </summary>
        public string IP
        {
            // IPAddress takes the lowest byte as the first octet, so an IPi of 0x0100007F prints
            // as 127.0.0.1.
            get { return new System.Net.IPAddress(IPi).ToString(); }
        }
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CSP_Schedule { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AccessLevel { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct AccessGroup { }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Door { }
}
