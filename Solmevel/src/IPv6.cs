using System;
using System.Net;
using System.Net.Sockets;

namespace Solmevel
{
    /// <summary>
    /// An IPv6 address (written without brackets).
    /// </summary>
    [Serializable]
    public struct IPv6 : IEquatable<IPv6>
    {
        private readonly byte[] prvBytes;

        private IPv6(byte[] bytes)
        {
            prvBytes = bytes;
        }

        public static bool TryParse(string address)
        {
            IPv6 ip;
            return TryParse(address, out ip);
        }

        public static bool TryParse(string address, out IPv6 ip)
        {
            ip = new IPv6();
            IPAddress parsed;
            // IPAddress also reads IPv4 text; only a text with colons is an IPv6 address here.
            if (string.IsNullOrEmpty(address) || address.IndexOf(':') < 0 || !IPAddress.TryParse(address, out parsed) || parsed.AddressFamily != AddressFamily.InterNetworkV6)
                return false;
            ip = new IPv6(parsed.GetAddressBytes());
            return true;
        }

        public override string ToString()
        {
            return new IPAddress(prvBytes ?? new byte[16]).ToString();
        }

        public bool Equals(IPv6 other)
        {
            return ToString() == other.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is IPv6 && Equals((IPv6)obj);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
