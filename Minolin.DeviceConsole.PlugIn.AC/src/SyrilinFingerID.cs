/*
 * Packs up to ten 4-bit finger IDs into one 64-bit value, one nibble per index.
 */
namespace Minolin.DeviceConsole.PlugIn.AC
{
    public class SyrilinFingerID
    {
        public ulong FingerIDs { get; set; }

        public byte this[int index]
        {
            get
            {
                ulong c = 0x0F;

                c = FingerIDs & (c << (index * 4));


                return (byte)(c >> (index * 4));
            }

            set
            {
                if (index >= 10)
                    return;

                ulong hex = 0x0F;

                hex = ~(hex << (index * 4));

                ulong id = value;

                id <<= (index * 4);

                // Clears this index's nibble, then ORs in the value; index 2 with value 5 sets
                // bits 8–11 to 0101.
                FingerIDs = (FingerIDs & hex) | id;
            }
        }
    }
}
