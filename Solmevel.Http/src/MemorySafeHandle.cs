/*
 * Wraps a block of unmanaged memory from Marshal.AllocHGlobal in a SafeHandle, so the runtime
 * frees it with FreeHGlobal when the handle is disposed or finalized. A zero pointer counts as
 * invalid.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

namespace Solmevel.Http
{
    public class MemorySafeHandle : SafeHandle
    {
        protected MemorySafeHandle() : base(IntPtr.Zero, true)
        {

        }

        public MemorySafeHandle(int byteLength) : base(IntPtr.Zero, true)
        {
            // ByteLength stays 0 when the protected constructor is used, since nothing is
            // allocated there.
            SetHandle(Marshal.AllocHGlobal(byteLength));
            ByteLength = byteLength;
        }

        public sealed override bool IsInvalid
        {
            get
            {
                return handle == IntPtr.Zero;
            }
        }

        public int ByteLength
        {
            get;
            private set;
        }


        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        protected sealed override bool ReleaseHandle()
        {
            if (!IsInvalid)
            {
                Marshal.FreeHGlobal(handle);
            }

            return true;
        }
    }
}
