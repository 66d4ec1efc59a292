/*
 * Sets up a 64-bit CRC, with a register eight bytes wide.
 */
namespace Minolin.Framework
{
	public class CRC64:CRCBase
	{
		public CRC64():base(64) { }
	}
}
