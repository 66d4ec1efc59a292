/*
 * Stores an IPv4 address as four octets. It can be built from the octets, from a packed 32-bit
 * value or from dotted text, and it can be read back as the IIP octets, as a packed value or as
 * dotted text.
 */
using System;

namespace Minolin.Sdk.Welnebex
{
    public class IPWelnebex : IIP
    {

        private Byte prvNetOne;
        private Byte prvNetTwo;
        private Byte prvHostOne;
        private Byte prvHostTwo;

        public IPWelnebex(Byte netone, Byte nettwo, Byte hostone, Byte hosttwo)
        {
            prvNetOne = netone;
            prvNetTwo = nettwo;
            prvHostOne = hostone;
            prvHostTwo = hosttwo;
        }
        /// <summary>
        /// The first octet is the highest byte, so 0xC0A80001 gives 192.168.0.1.
        /// </summary>
        public IPWelnebex(UInt32 ip)
        {
            prvNetOne = (Byte)(ip >> 24);
            prvNetTwo = (Byte)((ip >> 16) & 0xff);
            prvHostOne = (Byte)((ip >> 8) & 0xff);
            prvHostTwo = (Byte)(ip & 0xff);
        }
        /// <summary>
        /// Fewer than four dot-separated parts throw IndexOutOfRangeException, a part above 255
        /// throws OverflowException, and any parts after the fourth are ignored.
        /// </summary>
        public IPWelnebex(string ip)
        {
            var parts = ip.Split('.');
            prvNetOne = Byte.Parse(parts[0]);
            prvNetTwo = Byte.Parse(parts[1]);
            prvHostOne = Byte.Parse(parts[2]);
            prvHostTwo = Byte.Parse(parts[3]);
        }



        Byte IIP.NetOne => prvNetOne;
        Byte IIP.NetTwo => prvNetTwo;
        Byte IIP.HostOne => prvHostOne;
        Byte IIP.HostTwo => prvHostTwo;

        /// <summary>
        /// Rebuilds the packed value by shifting left eight bits before adding each next octet,
        /// which is the inverse of the UInt32 constructor.
        /// </summary>
        public UInt32 IPAddress
        {
            get
            {
                uint user = prvNetOne;
                user <<= 8;
                user |= prvNetTwo;
                user <<= 8;
                user |= prvHostOne;
                user <<= 8;
                user |= prvHostTwo;
                return user;
            }
        }

        public override string ToString()
        {
            return $"{prvNetOne}.{prvNetTwo}.{prvHostOne}.{prvHostTwo}";
        }
    }
}
