namespace Minolin.Core.SDK.SMS;

/// <summary>
/// One octet of a PDU read and written by bit (bit 0 is the lowest) or by an inclusive bit range.
/// </summary>
public struct BitVector8
{
    private byte prvValue;

    public BitVector8(byte value)
    {
        prvValue = value;
    }

    public bool this[int bit]
    {
        get => (prvValue & (1 << bit)) != 0;
        set => prvValue = (byte)(value ? prvValue | (1 << bit) : prvValue & ~(1 << bit));
    }

    /// <summary>
    /// Bits from..to as a number, e.g. [3, 4] of 0x18 is 3.
    /// </summary>
    public byte this[int from, int to]
    {
        get => (byte)((prvValue >> from) & Mask(from, to));
        set => prvValue = (byte)((prvValue & ~(Mask(from, to) << from)) | ((value & Mask(from, to)) << from));
    }

    private static int Mask(int from, int to) => (1 << (to - from + 1)) - 1;

    public static implicit operator byte(BitVector8 vector) => vector.prvValue;

    public static implicit operator BitVector8(byte value) => new BitVector8(value);
}
