/*
 * Computes a CRC by bitwise polynomial division over little-endian byte arrays, where index 0 is
 * the lowest byte. GetCRC loads Initial, shifts in data from the last byte's top bit downward, and
 * XORs Poly whenever a bit leaves the register, then shifts in register-width zeros.
 */
using System;

namespace Minolin.Framework
{
	public abstract class CRCBase
	{
		private byte[] prvPoly;
		private byte[] prvInitial;
		private byte[] prvBuffer;

		private static void XOR(byte[] buffer, byte[] poly)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				buffer[i] ^= poly[i];
			}
		}
		/// <summary>
		/// Returns old bit 7 and puts lsb into bit 0; 0x81 with lsb true becomes 0x03 and returns
		/// true.
		/// </summary>
		private static bool Shift(ref byte buffer, bool lsb)
		{
			bool result = (buffer & 0x80) != 0;
			buffer = (byte)((buffer << 1) | (lsb ? 1 : 0));
			return result;
		}
		/// <summary>
		/// Carries move from index 0 upward, so the returned bit is the last byte's top bit.
		/// </summary>
		private static bool Shift(byte[] buffer, bool lsb)
		{
			for (int i = 0; i < buffer.Length; i++)
			{
				lsb = Shift(ref buffer[i], lsb);
			}
			return lsb;
		}
		/// <summary>
		/// Truncates or zero-pads; {0x12} copied into two bytes gives {0x12,0x00}, and null clears
		/// the destination.
		/// </summary>
		private static void SafeSetArray(byte[] destination, byte[] source)
		{
			if (source == null)
			{
				for (int i = 0; i < destination.Length; i++)
				{
					destination[i] = 0;
				}
			}
			else
			{
				int commonLength = Math.Min(destination.Length, source.Length);
				for (int i = 0; i < commonLength; i++)
				{
					destination[i] = source[i];
				}
				if (commonLength < destination.Length)
				{
					for (int i = commonLength; i < destination.Length; i++)
					{
						destination[i] = 0;
					}
				}
			}
		}

		public CRCBase(byte crcBitLength)
		{
			prvBuffer = new byte[crcBitLength / 8];
			prvPoly = new byte[crcBitLength / 8];
			prvInitial = new byte[crcBitLength / 8];
		}
		public byte[] GetCRC(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				throw new ArgumentException("Empty data");
			}

			SafeSetArray(prvBuffer, prvInitial);
			int length = data.Length * 8;
			bool lsb = false;

			for (int i = 0; i < length; i++)
			{
				// Data plus the carry form a ring one bit longer than data, so with the extra
				// shift after the loop the caller's array ends unchanged.
				lsb = Shift(data, lsb);
				if (Shift(prvBuffer, lsb))
				{
					XOR(prvBuffer, prvPoly);
				}
			}

			// One more Shift for the last bit
			lsb = Shift(data, lsb);

			// Register-width zero bits push every data bit through the division.
			length = prvBuffer.Length * 8;
			for (int i = 0; i < length; i++)
			{
				lsb = Shift(prvBuffer, false);
				if (lsb)
				{
					XOR(prvBuffer, prvPoly);
				}
			}

			// Returns the working register itself, which the next call overwrites.
			return prvBuffer;
		}

		public byte[] Poly { get { return prvPoly; } set { SafeSetArray(prvPoly, value); } }
		public byte[] Initial { get { return prvInitial; } set { SafeSetArray(prvInitial, value); } }
	}
}
