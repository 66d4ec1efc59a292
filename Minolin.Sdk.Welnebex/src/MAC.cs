/*
 * Holds a MAC address in two forms at once: six bytes for display and per-byte access, and the
 * same bytes packed big-endian into a long, which drives equality, hashing and ordering. Both the
 * indexer and FromString keep the two forms in step, and the implicit string conversions go
 * through FromString and ToString.
 */
using System;

namespace Minolin.Sdk.Welnebex
{
    public class MAC : IComparable<MAC>
    {
        public MAC()
        {
            prvMacBytes = new byte[6];
        }
        private byte[] prvMacBytes;
        /// <summary>
        /// The packed value has byte 0 in bits 40 to 47 and byte 5 in bits 0 to 7. The top two
        /// bytes of the long stay zero.
        /// </summary>
        private long prvMacNumber;

        /// <summary>
        /// Reads outside 0 to 5 give null. Writes outside that range, or with a null value, change
        /// nothing.
        /// </summary>
        public byte? this[int Index]
        {
            get
            {
                if (Index >= 0 && Index < 6)
                {
                    return prvMacBytes[Index];
                }
                else return null;
            }
            set
            {
                if (Index >= 0 && Index < 6 && value is byte valid)
                {
                    prvMacBytes[Index] = valid;
                    long macPart = valid;
                    long removeMask = 0xFF;
                    // Through the indexer, byte i goes into bits (5-i)*8 upward, so byte 0 is the
                    // highest, as FromString packs it, and the same address built the two ways
                    // gives the same number.
                    macPart = macPart << ((5 - Index) * 8);
                    removeMask = removeMask << ((5 - Index) * 8);

                    // The mask clears the byte's old eight bits before the new ones are OR-ed in.
                    // Example: writing 0xAB at index 4 shifts by 8, giving 0xAB00 and the mask
                    // 0xFF00.
                    prvMacNumber = (prvMacNumber & ~removeMask) | macPart;
                }
            }
        }

        /// <summary>
        /// Accepts pairs of hex digits separated by '-', '_', '*' or ',', with optional spaces
        /// around the separators. The pattern is unanchored, so the first matching run inside a
        /// longer string is used, and null is returned when nothing matches.
        /// </summary>
        public static MAC FromString(string mac)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(
             @"(?<P1>[0-9,A-F,a-f]{2})\s*[-,_,\*]\s*" + "(?<P2>[0-9,A-F,a-f]{2})\\s*[-,_,\\*]\\s*" +
             "(?<P3>[0-9,A-F,a-f]{2})\\s*[-,_,\\*]\\s*(?<P4>[0-9,A-F,a-f]{2})\\s*[-,_,\\*]\\s*" +
             "(?<P5>[0-9,A-F,a-f]{2})\\s*[-,_,\\*]\\s*(?<P6>[0-9,A-F,a-f]{2})",
             System.Text.RegularExpressions.RegexOptions.Compiled);
            var match = regex.Match(mac);
            if (match.Success)
            {
                MAC macAddress = new MAC();
                for (int i = 0; i < 6; i++)
                {
                    byte temp = byte.Parse(match.Groups[$"P{i + 1}"].Value, System.Globalization.NumberStyles.HexNumber);
                    macAddress.prvMacBytes[i] = temp;
                    // Shifting before OR-ing packs the first group highest, so "00-1A-2B-3C-4D-5E"
                    // ends up as 0x001A2B3C4D5E.
                    macAddress.prvMacNumber <<= 8;
                    macAddress.prvMacNumber |= temp;
                }
                return macAddress;
            }
            else
                return null;
        }

        public override string ToString()
        {
            // The output is always uppercase and hyphen-separated with two digits per byte,
            // whatever separator the input used.
            string buff = $"{prvMacBytes[0]:X2}-{prvMacBytes[1]:X2}-{prvMacBytes[2]:X2}-{prvMacBytes[3]:X2}-{prvMacBytes[4]:X2}-{prvMacBytes[5]:X2}";
            return string.Format(buff);
        }

        public override bool Equals(object obj)
        {
            // Arguments that are not a MAC fall back to object's reference equality.
            if(obj is MAC mAC)
            {
                if (mAC is null)
                    return false;
                return (mAC.prvMacNumber == (prvMacNumber));
            }
            else return base.Equals(obj);
        }
        public bool Equals(MAC mAC)
        {
            if (mAC is null)
                return false;
            return (mAC.prvMacNumber == (prvMacNumber));
        }

        /// <summary>
        /// The hash comes from the packed number, so equal MACs hash the same.
        /// </summary>
        public override int GetHashCode() => prvMacNumber.GetHashCode();

        /// <summary>
        /// A null or non-MAC argument compares as 0, the same result as an equal address.
        /// </summary>
        public int CompareTo(object obj)
        {
            if(obj is MAC mAC)
            {
                if (mAC == null)
                    return 0;
                else
                    return prvMacNumber.CompareTo(mAC.prvMacNumber);
            }
            else
                return 0;
        }

        public int CompareTo(MAC other)
        {
            if (other == null)
                return 0;
            else
                return prvMacNumber.CompareTo(other.prvMacNumber);
        }

        /// <summary>
        /// Returns null for text that FromString cannot match, instead of throwing.
        /// </summary>
        public static implicit operator MAC(string n)
        {
            return FromString(n);
        }
        public static implicit operator string(MAC n)
        {
            return n.ToString();
        }
    }
}
