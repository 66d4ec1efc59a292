/*
 * Keeps a set of enum flags in one 32-bit integer that several async callers can change. Each
 * change first claims _StartSet by switching it from 0 to 1, swaps in the new flag word with
 * compare-and-exchange, and then releases the claim. A caller that loses either race awaits _Wait,
 * and every call that finishes signals _Wait so waiting callers try again. Reads take no claim and
 * only test bits of the current word.
 */
using Minolin.Sdk.Welnebex;
using System;
using System.Threading.Tasks;

namespace Minolin.Sdk.Welnebex
{
    class Status<TEMPState> where TEMPState:Enum
    {
        volatile Int32 _Flags;
        volatile Int32 _StartSet;
        AwaitableWaitHandler _Wait;
        public Status()
        {
            _Flags = 0;
            _Wait = new AwaitableWaitHandler();
        }

        public Boolean this[TEMPState status]
        {
            get
            {
                Int32 value = Convert.ToInt32(status);
                return this[value];
            }
        }

        /// <summary>
        /// True when every bit in input is set, so a combined value needs all of its bits, and 0
        /// always returns true.
        /// </summary>
        public Boolean this[Int32 input]
        {
            get
            {
                return (input & _Flags) == input;
            }
        }

        /// <summary>
        /// With WaitUntilSet false, a failed attempt still awaits _Wait once before returning
        /// false. With it true, the method keeps retrying until the bits are set.
        /// </summary>
        public async Task<Boolean> TrySetFlag(TEMPState status, Boolean WaitUntilSet = false)
        {
            Int32 flags = _Flags;
            Int32 extension = Convert.ToInt32(status);
            Int32 value = 0;
            Boolean result = false;
            do
            {
                value = System.Threading.Interlocked.CompareExchange(ref _StartSet, 1, 0);

                if (value == 0)
                {
                    flags = _Flags;
                    value = System.Threading.Interlocked.CompareExchange(ref _Flags, flags | extension, flags);
                    // The second read of _Flags confirms that the word still holds the new value
                    // after the swap.
                    result = (value == flags) && _Flags == (flags | extension);
                    System.Threading.Interlocked.Exchange(ref _StartSet,0);
                }
                if(result == false)
                {
                    await _Wait;
                }
            } while (!result & WaitUntilSet == true);
            _Wait.Set();
            return result;
        }
        /// <summary>
        /// Sets status only while the notFlog bits are clear. The expected value has those bits
        /// removed, so the exchange fails if any of them is set. Example: _Flags 0b011 and notFlog
        /// 0b010 give an expected value of 0b001, which differs from 0b011, so nothing changes.
        /// </summary>
        public async Task<Boolean> TrySetFlag(TEMPState status,TEMPState notFlog, Boolean WaitUntilSet)
        {
            Int32 flags = 0;
            Int32 extension = Convert.ToInt32(status);
            Int32 value = 0;
            Boolean result = false;
            do
            {
                value = System.Threading.Interlocked.CompareExchange(ref _StartSet, 1, 0);

                if (value == 0)
                {
                    flags = _Flags & ~Convert.ToInt32(notFlog);
                    value = System.Threading.Interlocked.CompareExchange(ref _Flags, flags | extension, flags);
                    result = (value == flags) && _Flags == (flags | extension);
                    System.Threading.Interlocked.Exchange(ref _StartSet, 0);
                }
                if (result == false)
                {
                    await _Wait;
                }
            } while (!result & WaitUntilSet == true);
            _Wait.Set();
            return result;
        }
        /// <summary>
        /// Unlike the set methods, this one always loops until the bits are cleared.
        /// </summary>
        public async Task<Boolean> TryRemoveFlag(TEMPState status)
        {
            Int32 flags = _Flags;
            Int32 remove = Convert.ToInt32(status);
            Int32 value = 0;
            Boolean result = false;
            do
            {
                value = System.Threading.Interlocked.CompareExchange(ref _StartSet, 1, 0);

                if (value == 0)
                {
                    flags = _Flags;
                    value = System.Threading.Interlocked.CompareExchange(ref _Flags, flags & ~remove, flags);

                    result = (value == flags) && _Flags == (flags & ~remove);

                    System.Threading.Interlocked.Exchange(ref _StartSet, 0);

                }
                if (result == false)
                {
                    await _Wait;
                }
            } while (!result);
            _Wait.Set();
            return result;
        }

        /// <summary>
        /// Bit 0 is written first, so the lowest bit appears on the left: flags 5 give "1010"
        /// followed by 28 zeros.
        /// </summary>
        public override string ToString()
        {
            Char[] chars = new Char[32];
            Int32 position = 0x01;
            for (Int32 i = 0; i < 32; i++)
            {
                if ((_Flags & position) == 0)
                {
                    chars[i] = '0';
                }
                else
                {
                    chars[i] = '1';
                }
                position <<= 1;
            }

            String Buffer = $"State : {new String(chars)}";
            return Buffer;
        }
    }
}
