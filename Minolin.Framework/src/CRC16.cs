/*
 * Sets up a 16-bit CRC, with a register two bytes wide.
 */
namespace Minolin.Framework
{
	public class CRC16:CRCBase
	{
		public CRC16():base(16) { }
	}
}
