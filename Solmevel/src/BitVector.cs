namespace Solmevel
{
    /// <summary>
    /// Bit helpers.
    /// </summary>
    public static class BitVector
    {
        /// <summary>
        /// The lowest count bits of value as flags, bit 0 first.
        /// </summary>
        public static bool[] Extract(uint value, int count)
        {
            var bits = new bool[count];
            for (int i = 0; i < count && i < 32; i++)
                bits[i] = (value & (1u << i)) != 0;
            return bits;
        }
    }
}
