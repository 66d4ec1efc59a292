/*
 * Sets up an 8-bit CRC, with a register one byte wide.
 */
namespace Minolin.Framework
{
	public class CRC8 : CRCBase
	{
		public CRC8() : base(8) { }
	}
}
