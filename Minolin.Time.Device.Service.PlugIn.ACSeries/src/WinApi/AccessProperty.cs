/*
 * Defines sequential-layout value types that are marshaled to and from a native device API,
 * covering users, credentials, access rights, pictures and callback payloads. Nested data lives in
 * unmanaged HGlobal memory behind IntPtr fields. Property setters allocate a fresh block and copy
 * the value in with StructureToPtr or Marshal.Copy; getters copy it back out with PtrToStructure
 * or Marshal.Copy. The caller owns these blocks and frees them with Release. Release frees only
 * the blocks a struct points to directly, plus UserInfo.Release for the UserInfo embedded in
 * UserData; blocks reached through those pointers need their own Release calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Minolin.Time.Device.Service.PlugIn.WinApi
{
    /// <summary>
    /// Wraps a 32-bit flag word: bit 0 is exposed as PacketCrypto and the other bits as Reserved.
    /// </summary>
    public struct InitFlag
    {
        private uint prvFlag;
        public bool PacketCrypto
        {
            get
            {
                // Tests bit 0 alone: a word of 0x5 gives true and 0x4 gives false.
                return (this.prvFlag & (1 << 0)) == 1;
            }
            set
            {
                // Sets or clears only bit 0 and leaves the other 31 bits as they were.
                this.prvFlag = value ? this.prvFlag | (1u << 0) : this.prvFlag & ~(1u << 0);
            }
        }

        public uint Reserved
        {
            get
            {
                return this.prvFlag & ~(1u << 0);
            }
            set
            {
                this.prvFlag = this.prvFlag & (value | 1u);
            }
        }
    }

    /// <summary>
    /// Length-plus-pointer buffer holding prvLength bytes at prvData. Setting it through this type
    /// always pairs length zero with a null pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UnmanagedData : IReleasable
    {
        private int prvLength;
        private IntPtr prvData;
        public byte[] Bytes
        {
            get
            {
                // Returns a copy; a zero length gives an empty array, not null.
                var result = new byte[this.prvLength];
                if (this.prvLength != 0)
                {
                    Marshal.Copy(this.prvData, result, 0, this.prvLength);
                }
                return result;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    this.prvLength = 0;
                    this.prvData = IntPtr.Zero;
                }
                else
                {
                    this.prvLength = value.Length;
                    // Each set allocates a new block and overwrites the pointer without reading
                    // the previous one.
                    this.prvData = Marshal.AllocHGlobal(this.prvLength);
                    Marshal.Copy(value, 0, this.prvData, this.prvLength);
                }
            }
        }

        /// <summary>
        /// Encoding is the project's enum here, and unrecognised values return null. prvLength is a
        /// byte count, so the Unicode branch halves it: 10 bytes are read as 5 UTF-16 characters.
        /// </summary>
        public string GetString(Encoding encoding)
        {
            if (this.prvLength == 0)
            {
                return "";
            }

            switch (encoding)
            {
                case Encoding.Ansi:
                    return Marshal.PtrToStringAnsi(this.prvData, this.prvLength);
                case Encoding.Unicode:
                    return Marshal.PtrToStringUni(this.prvData, this.prvLength / 2);
                default:
                    return null;
            }
        }

        public void SetString(string str, Encoding encoding)
        {
            if (string.IsNullOrEmpty(str))
            {
                this.prvData = IntPtr.Zero;
                this.prvLength = 0;
            }
            else
            {
                switch (encoding)
                {
                    case Encoding.Ansi:
                        {
                            this.prvLength = str.Length;
                            this.prvData = Marshal.StringToHGlobalAnsi(str);
                            break;
                        }
                    case Encoding.Unicode:
                        {
                            // Stores a byte count, so "abc" gives 6. The terminator that
                            // StringToHGlobalUni appends lies beyond that count.
                            this.prvLength = str.Length * 2;
                            this.prvData = Marshal.StringToHGlobalUni(str);
                            break;
                        }
                    default:
                        {
                            this.prvData = IntPtr.Zero;
                            this.prvLength = 0;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Frees prvData; Marshal.FreeHGlobal does nothing for a zero pointer, so empty values are
        /// safe to release.
        /// </summary>
        public void Release()
        {
            Marshal.FreeHGlobal(this.prvData);
        }
    }

    /// <summary>
    /// Date and time stored one field per unit. ToDateTime throws ArgumentOutOfRangeException for
    /// out-of-range fields such as Month 0 or Day 31 in April.
    /// </summary>
    public struct DateTimeInfo
    {
        public ushort Year;
        public byte Month;
        public byte Day;
        public byte Hour;
        public byte Min;
        public byte Sec;
        byte Reserved;
        public DateTime ToDateTime()
        {
            return new DateTime(this.Year, this.Month, this.Day, this.Hour, this.Min, 0);
        }
    }
    /// <summary>
    /// Access rights whose group and date are held by pointer, while AccessDateType sits inline
    /// between them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AccessAuthority : IReleasable
    {
        private IntPtr prvAccessGroup;
        public AccessDateType AccessDateType;
        private IntPtr prvAccessDate;
        public UnmanagedData AccessGroup
        {
            get
            {
                return (UnmanagedData)Marshal.PtrToStructure(this.prvAccessGroup, typeof(UnmanagedData));
            }
            set
            {
                this.prvAccessGroup = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UnmanagedData)));
                Marshal.StructureToPtr(value, this.prvAccessGroup, false);
            }
        }

        public AccessDate AccessDate
        {
            get
            {
                return (AccessDate)Marshal.PtrToStructure(this.prvAccessDate, typeof(AccessDate));
            }
            set
            {
                // Allocates a block the size of AccessDate and copies the value in; Release frees
                // it along with the group block.
                this.prvAccessDate = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AccessDate)));
                Marshal.StructureToPtr(value, this.prvAccessDate, false);
            }
        }
        public void Release()
        {
            Marshal.FreeHGlobal(this.prvAccessDate);
            Marshal.FreeHGlobal(this.prvAccessGroup);
        }
    }

    /// <summary>
    /// Up to five card IDs. prvRFID marshals inline as exactly five pointers, each to an
    /// UnmanagedData block, and prvCardNum says how many slots are in use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CardData : IReleasable
    {
        private uint prvCardNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        private IntPtr[] prvRFID;
        public UnmanagedData[] CardIDs
        {
            get
            {
                // Reads only the first prvCardNum slots, each as a copy of the UnmanagedData it
                // points to.
                var result = new UnmanagedData[this.prvCardNum];
                for (var i = 0; i < this.prvCardNum; i++)
                {
                    result[i] = (UnmanagedData)Marshal.PtrToStructure(this.prvRFID[i], typeof(UnmanagedData));
                }
                return result;
            }
            set
            {
                // A fresh five-slot array is created on every set, so unused slots stay zero. Two
                // IDs fill slots 0 and 1 and set prvCardNum to 2; a sixth ID throws
                // IndexOutOfRangeException.
                this.prvRFID = new IntPtr[5];
                if (value == null || value.Length == 0)
                {
                    this.prvCardNum = 0;
                }
                else
                {
                    this.prvCardNum = (uint)value.Length;
                    for (var i = 0; i < this.prvCardNum; i++)
                    {
                        this.prvRFID[i] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UnmanagedData)));
                        Marshal.StructureToPtr(value[i], this.prvRFID[i], false);
                    }
                }
            }
        }
        public void Release()
        {
            // Frees all five slots, including zero ones, which FreeHGlobal ignores.
            foreach (var data in this.prvRFID)
            {
                Marshal.FreeHGlobal(data);
            }
        }
    }
    /// <summary>
    /// Fingerprint settings with inline fields; the exported data is held by pointer. Reserved
    /// occupies two bytes between DuressFingerIndex and IsCheckSimilarFinger. The bool field
    /// marshals by default as a 4-byte Win32 BOOL.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FingerData : IReleasable
    {
        public SecurityLevel SecurityLevel;
        public byte DuressFingerIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        byte[] Reserved;
        public bool IsCheckSimilarFinger;
        private IntPtr prvExportData;

        public ExportData ExportData
        {
            get
            {
                return (ExportData)Marshal.PtrToStructure(this.prvExportData, typeof(ExportData));
            }
            set
            {
                this.prvExportData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ExportData)));
                Marshal.StructureToPtr(value, this.prvExportData, false);
            }
        }
        public void Release()
        {
            Marshal.FreeHGlobal(this.prvExportData);
        }
    }

    /// <summary>
    /// Same length-plus-pointer shape as UnmanagedData, but with an unsigned length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TemplateBlock : IReleasable
    {
        private uint prvLength;
        private IntPtr prvData;

        public byte[] Data
        {
            get
            {
                // Returns an empty array for zero length; otherwise it copies prvLength bytes out
                // of unmanaged memory.
                var ret = new byte[this.prvLength];
                if (this.prvLength != 0)
                {
                    Marshal.Copy(this.prvData, ret, 0, (int)this.prvLength);
                }
                return ret;
            }
            set
            {
                if (value == null || value.Length == 0)
                {
                    this.prvData = IntPtr.Zero;
                    this.prvLength = 0;
                }
                else
                {
                    this.prvLength = (uint)value.Length;
                    this.prvData = Marshal.AllocHGlobal((int)this.prvLength);
                    Marshal.Copy(value, 0, this.prvData, (int)this.prvLength);
                }
            }
        }

        public void Release()
        {
            Marshal.FreeHGlobal(this.prvData);
        }
    }

    /// <summary>
    /// A finger entry whose templates form one contiguous unmanaged array of TemplateBlock.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FingerBlock : IReleasable
    {
        private uint prvLength;
        public FingerID FingerID;
        private IntPtr prvTemplateInfo;

        public TemplateBlock[] TemplateInfoes
        {
            get
            {
                // Always reads exactly two entries; GetTemplateInfoes reads another count.
                return this.GetTemplateInfoes(2);
            }
            set
            {
                this.SetTemplateInfoes(value);
            }
        }

        /// <summary>
        /// Walks the array by the marshaled size of TemplateBlock: with size S, entry i is read
        /// from the base pointer plus i*S.
        /// </summary>
        public TemplateBlock[] GetTemplateInfoes(byte samplePerFinger)
        {
            var result = new TemplateBlock[samplePerFinger];
            var prt = this.prvTemplateInfo;
            var size = Marshal.SizeOf(typeof(TemplateBlock));
            for (var i = 0; i < samplePerFinger; i++)
            {
                result[i] = (TemplateBlock)Marshal.PtrToStructure(prt, typeof(TemplateBlock));
                prt += size;
            }
            return result;
        }

        public void SetTemplateInfoes(TemplateBlock[] templates)
        {
            // prvLength records the marshaled size of FingerBlock itself and is set on every call,
            // including the empty case.
            this.prvLength = (uint)Marshal.SizeOf(typeof(FingerBlock));
            if (templates == null || templates.Length == 0)
            {
                this.prvTemplateInfo = IntPtr.Zero;
            }
            else
            {
                var count = templates.Length;
                var size = Marshal.SizeOf(typeof(TemplateBlock));
                // One block of count*size bytes, so three templates of size S occupy 3S. Release
                // frees this outer block, not each template's own data.
                this.prvTemplateInfo = Marshal.AllocHGlobal(count * size);
                var ptr = this.prvTemplateInfo;
                for (int i = 0; i < count; i++)
                {
                    Marshal.StructureToPtr(templates[i], ptr, false);
                    ptr += size;
                }
            }
        }

        public void Release()
        {
            Marshal.FreeHGlobal(this.prvTemplateInfo);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct UserAuthData : IReleasable
    {
        private IntPtr prvPassword;
        private IntPtr prvCardData;
        private IntPtr prvFinger;
        public UnmanagedData Password
        {
            get
            {
                return (UnmanagedData)Marshal.PtrToStructure(this.prvPassword, typeof(UnmanagedData));
            }
            set
            {
                this.prvPassword = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UnmanagedData)));
                Marshal.StructureToPtr(value, this.prvPassword, false);
            }
        }

        public CardData CardIDs
        {
            get
            {
                return (CardData)Marshal.PtrToStructure(this.prvCardData, typeof(CardData));
            }
            set
            {
                this.prvCardData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CardData)));
                Marshal.StructureToPtr(value, this.prvCardData, false);
            }
        }

        public FingerData FingerData
        {
            get
            {
                return (FingerData)Marshal.PtrToStructure(this.prvFinger, typeof(FingerData));
            }
            set
            {
                this.prvFinger = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FingerData)));
                Marshal.StructureToPtr(value, this.prvFinger, false);
            }
        }
        public void Release()
        {
            Marshal.FreeHGlobal(this.prvFinger);
            Marshal.FreeHGlobal(this.prvCardData);
            Marshal.FreeHGlobal(this.prvPassword);
        }
    }

    /// <summary>
    /// Image bytes with a four-character inline format field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PictureData : IReleasable
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        private string prvFormat;
        private uint prvLength;
        private IntPtr prvData;
        public byte[] Data
        {
            get
            {
                // Unlike UnmanagedData, a null pointer gives null rather than an empty array.
                if (this.prvData == IntPtr.Zero)
                {
                    return null;
                }

                var ret = new byte[this.prvLength];
                Marshal.Copy(this.prvData, ret, 0, (int)this.prvLength);
                return ret;
            }
            set
            {
                // Set to "jpg" on every set, even for empty data; it fits the four-character field
                // with its terminator.
                this.prvFormat = "jpg";
                if (value == null || value.Length == 0)
                {
                    this.prvData = IntPtr.Zero;
                    this.prvLength = 0;
                }
                else
                {
                    this.prvLength = (uint)value.Length;
                    this.prvData = Marshal.AllocHGlobal((int)this.prvLength);
                    Marshal.Copy(value, 0, this.prvData, (int)this.prvLength);
                }
            }
        }
        public void Release()
        {
            Marshal.FreeHGlobal(this.prvData);
        }
    }

    /// <summary>
    /// User record in which the name, unique ID and access rights are each held by pointer, and
    /// Reserved supplies three inline bytes after Property.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UserInfo : IReleasable
    {
        public uint UserID;
        private IntPtr prvUserName;
        private IntPtr prvUniqueID;
        public UserProperty Property;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        private byte[] Reserved;
        private IntPtr prvAccessAuthority;
        public UnmanagedData UserName
        {
            get
            {
                return (UnmanagedData)Marshal.PtrToStructure(this.prvUserName, typeof(UnmanagedData));
            }
            set
            {
                this.prvUserName = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UnmanagedData)));
                Marshal.StructureToPtr(value, this.prvUserName, false);
            }
        }
        public UnmanagedData UniqueID
        {
            get
            {
                return (UnmanagedData)Marshal.PtrToStructure(this.prvUniqueID, typeof(UnmanagedData));
            }
            set
            {
                this.prvUniqueID = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UnmanagedData)));
                Marshal.StructureToPtr(value, this.prvUniqueID, false);
            }
        }

        public AccessAuthority AccessAuthority
        {
            get
            {
                return (AccessAuthority)Marshal.PtrToStructure(this.prvAccessAuthority, typeof(AccessAuthority));
            }
            set
            {
                this.prvAccessAuthority = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AccessAuthority)));
                Marshal.StructureToPtr(value, this.prvAccessAuthority, false);
            }
        }

        public void Release()
        {
            // Frees only the three UnmanagedData and AccessAuthority blocks themselves; the
            // buffers inside them need their own Release.
            Marshal.FreeHGlobal(this.prvUserName);
            Marshal.FreeHGlobal(this.prvUniqueID);
            Marshal.FreeHGlobal(this.prvAccessAuthority);
        }
    }

    /// <summary>
    /// UserInfo is embedded by value, while the auth and picture data are held by pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UserData : IReleasable
    {
        public UserInfo UserInfo;
        private IntPtr prvAuthData;
        private IntPtr prvPictureData;
        public UserAuthData AuthData
        {
            get
            {
                return (UserAuthData)Marshal.PtrToStructure(this.prvAuthData, typeof(UserAuthData));
            }
            set
            {
                this.prvAuthData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UserAuthData)));
                Marshal.StructureToPtr(value, this.prvAuthData, false);
            }
        }

        public PictureData PictureData
        {
            get
            {
                return (PictureData)Marshal.PtrToStructure(this.prvPictureData, typeof(PictureData));
            }
            set
            {
                this.prvPictureData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(PictureData)));
                Marshal.StructureToPtr(value, this.prvPictureData, false);
            }
        }

        public void Release()
        {
            Marshal.FreeHGlobal(this.prvAuthData);
            Marshal.FreeHGlobal(this.prvPictureData);
            // UserInfo is inline, so its own pointers are freed through its Release rather than by
            // this struct.
            UserInfo.Release();
        }
    }

    /// <summary>
    /// Read-only callback payload: one pointer whose target type is chosen by DataType.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CallbackParam1
    {
        private CallbackDataType prvDataType;
        private IntPtr prvUserInfo;
        public CallbackDataType DataType
        {
            get
            {
                return this.prvDataType;
            }
        }

        /// <summary>
        /// Each getter checks DataType and throws InvalidOperationException when it names a
        /// different payload, for example reading UserInfo while DataType is AccessLog.
        /// </summary>
        public UserInfo UserInfo
        {
            get
            {
                if (this.prvDataType == CallbackDataType.UserInfo)
                {
                    return (UserInfo)Marshal.PtrToStructure(this.prvUserInfo, typeof(UserInfo));
                }
                throw new InvalidOperationException();
            }
        }

        public UserData UserData
        {
            get
            {
                if (this.prvDataType == CallbackDataType.UserData)
                {
                    // The same pointer is read here as a full UserData, whose first field is an
                    // inline UserInfo.
                    return (UserData)Marshal.PtrToStructure(this.prvUserInfo, typeof(UserData));
                }
                throw new InvalidOperationException();
            }
        }

        public AccessLogData AccessLogData
        {
            get
            {
                if (this.prvDataType == CallbackDataType.AccessLog)
                {
                    return (AccessLogData)Marshal.PtrToStructure(this.prvUserInfo, typeof(AccessLogData));
                }
                throw new InvalidOperationException();
            }
        }
    }
}
