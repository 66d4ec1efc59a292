/*
 * Gives derived classes numeric reads from the limitation bytes that GetAbilitiesLimitations
 * stores in LimitationsInternal.
 */
using System;

namespace Minolin.Activation.Helper
{
    public abstract class LimitationsBase
    {
        internal byte[] LimitationsInternal;
        /// <summary>
        /// Reads length bytes starting at index in BitConverter's machine byte order; lengths 3 and
        /// 5 to 7 are copied into a zeroed 4- or 8-byte buffer, so the high bytes read as zero.
        /// Example on little-endian hardware: bytes 0x10, 0x27 with length 2 give 10000. Length 0
        /// or above 8 throws InvalidOperationException.
        /// </summary>
        protected ulong this[byte index, byte length]
        {
            get
            {
                if (length == 1)
                    return LimitationsInternal[index];
                else if (length == 2)
                    return BitConverter.ToUInt16(LimitationsInternal, index);
                else if (length == 3 || length == 4)
                {
                    if (length == 3)
                    {
                        var _TmpData = new byte[4];
                        Array.Copy(LimitationsInternal, index, _TmpData, 0, 3);
                        return BitConverter.ToUInt32(_TmpData, 0);
                    }
                    else
                        return BitConverter.ToUInt32(LimitationsInternal, index);
                }
                else if (length > 4 && length <= 8)
                {
                    if (length == 8)
                        return BitConverter.ToUInt64(LimitationsInternal, index);
                    else
                    {
                        var _TmpData = new byte[8];
                        Array.Copy(LimitationsInternal, index, _TmpData, 0, length);
                        return BitConverter.ToUInt64(_TmpData, 0);
                    }
                }
                else throw new InvalidOperationException("Too long to convert to number");
            }
        }
    }
}
