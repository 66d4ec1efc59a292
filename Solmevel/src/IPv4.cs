using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Solmevel
{
    /// <summary>
    /// An IPv4 address kept as one 32-bit number, first octet in the high byte.
    /// </summary>
    [DataContract(Namespace = "solmevel")]
    [Serializable]
    public struct IPv4 : IEquatable<IPv4>
    {
        private static readonly Regex AddressRegex = new Regex("^" + CommonRegex.GeneralIpV4Address + "$");

        [DataMember(Name = "a")]
        private uint prvAddress;

        public IPv4(byte first, byte second, byte third, byte fourth)
        {
            prvAddress = ((uint)first << 24) | ((uint)second << 16) | ((uint)third << 8) | fourth;
        }

        /// <summary>
        /// An address from its number; isReversed says the number holds the first octet in the
        /// low byte (as BinaryReverse gives it).
        /// </summary>
        public IPv4(uint address, bool isReversed)
        {
            prvAddress = isReversed ? Reverse(address) : address;
        }

        /// <summary>
        /// The address as a number, first octet in the high byte.
        /// </summary>
        public uint Binary
        {
            get { return prvAddress; }
        }

        /// <summary>
        /// The address as a number, first octet in the low byte (network byte order read on a
        /// little-endian machine).
        /// </summary>
        public uint BinaryReverse
        {
            get { return Reverse(prvAddress); }
        }

        /// <summary>
        /// A multicast (class D) address: 224.0.0.0 to 239.255.255.255.
        /// </summary>
        public bool IsMulticast
        {
            get { return (prvAddress >> 28) == 0xE; }
        }

        /// <summary>
        /// An address a single host can be given: first octet 1 to 223 (not the "this network"
        /// block, multicast, reserved or broadcast).
        /// </summary>
        public bool IsValidForNodeAssignment
        {
            get
            {
                var first = prvAddress >> 24;
                return first >= 1 && first <= 223;
            }
        }

        public uint ToUInt32()
        {
            return prvAddress;
        }

        public static IPv4 Parse(string address)
        {
            IPv4 ip;
            if (!TryParse(address, out ip))
                throw new FormatException("Invalid IPv4 address.");
            return ip;
        }

        public static bool TryParse(string address)
        {
            IPv4 ip;
            return TryParse(address, out ip);
        }

        public static bool TryParse(string address, out IPv4 ip)
        {
            ip = new IPv4();
            if (address == null)
                return false;
            address = address.Trim();
            if (!AddressRegex.IsMatch(address))
                return false;
            var parts = address.Split('.');
            ip = new IPv4(byte.Parse(parts[0]), byte.Parse(parts[1]), byte.Parse(parts[2]), byte.Parse(parts[3]));
            return true;
        }

        private static uint Reverse(uint v)
        {
            return (v >> 24) | ((v >> 8) & 0xFF00) | ((v << 8) & 0xFF0000) | (v << 24);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", prvAddress >> 24, (prvAddress >> 16) & 0xFF, (prvAddress >> 8) & 0xFF, prvAddress & 0xFF);
        }

        public bool Equals(IPv4 other)
        {
            return prvAddress == other.prvAddress;
        }

        public override bool Equals(object obj)
        {
            return obj is IPv4 && Equals((IPv4)obj);
        }

        public override int GetHashCode()
        {
            return (int)prvAddress;
        }

        public static bool operator ==(IPv4 left, IPv4 right)
        {
            return left.prvAddress == right.prvAddress;
        }

        public static bool operator !=(IPv4 left, IPv4 right)
        {
            return left.prvAddress != right.prvAddress;
        }
    }
}
