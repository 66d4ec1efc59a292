/*
 * Places a header struct T at the start of the unmanaged block and packs variable data after it.
 * Reads copy the header into BaseStruct once. Writes need BeginWrite first, then Write calls that
 * advance a shared cursor and return each item's address, then EndWrite to copy BaseStruct back
 * into the header.
 */
using System;
using System.Runtime.InteropServices;

namespace Solmevel.Http
{
    public class StructBaseSafeHandle<T> : MemorySafeHandle where T : struct
    {
        public static readonly int BaseLength = Marshal.SizeOf(typeof(T));

        private IntPtr? prvIndex;
        protected T BaseStruct;
        private bool prvBaseRead = false;

        protected StructBaseSafeHandle(){}
        protected StructBaseSafeHandle(int length) : base(length)
        {

        }

        protected void CheckStructRead()
        {
            if(!prvBaseRead)
            {
                prvBaseRead = true;
                BaseStruct = (T)Marshal.PtrToStructure(handle, typeof(T));
            }
        }

        protected void BeginWrite()
        {
            // The cursor starts just past the header. With a 16-byte T, the first item lands at
            // offset 16.
            prvIndex = handle + BaseLength;
        }

        protected void EndWrite()
        {
            Marshal.StructureToPtr(BaseStruct, handle, false);
            prvIndex = null;
        }

        protected IntPtr WriteStruct<S>(S? str) where S : struct
        {
            if (!str.HasValue)
            {
                return IntPtr.Zero;
            }
            Type structType = typeof(S);
            Marshal.StructureToPtr(str, prvIndex.Value, false);
            IntPtr ret = prvIndex.Value;
            // Items follow one another by their marshaled size, with no alignment padding added.
            prvIndex = prvIndex + Marshal.SizeOf(structType);
            return ret;
        }
        protected IntPtr WriteArray(byte[] arr)
        {
            Marshal.Copy(arr, 0, prvIndex.Value, arr.Length);
            IntPtr ret = prvIndex.Value;
            prvIndex = prvIndex + arr.Length;
            return ret;
        }
        protected IntPtr WriteArray<S>(S[] arr) where S : struct
        {
            if(arr == null)
            {
                return IntPtr.Zero;
            }
            // Returns the first element's address, or the unchanged cursor if the array is empty.
            IntPtr ret = prvIndex.Value;
            foreach(S a in arr)
            {
                WriteStruct<S>(a);
            }
            return ret;
        }
        protected IntPtr WriteStringUnicode(string str)
        {
            if(string.IsNullOrEmpty(str))
            {
                return IntPtr.Zero;
            }
            IntPtr ret = prvIndex.Value;
            Marshal.Copy(str.ToCharArray(), 0, prvIndex.Value, str.Length);
            // Writes UTF-16 chars plus a two-byte null terminator, so a 5-char string takes 12
            // bytes.
            Marshal.WriteInt16(prvIndex.Value + str.Length * 2, (short)0);
            prvIndex = prvIndex + (str.Length * 2 + 2);
            return ret;
        }
    }
}
