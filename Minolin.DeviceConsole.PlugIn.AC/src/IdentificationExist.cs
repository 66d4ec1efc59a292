/*
 * Bit flags for the identification methods present; members combine with bitwise OR.
 */
using System;

namespace Minolin.DeviceConsole.PlugIn.AC
{
    [Flags]
    public enum IdentificationExist
    {
        None = 0,
        Password = 1,
        Card = 2,
        Fingerprint = 4,
        Face = 8,
        /// <summary>
        /// Equals 22, so it also sets the Card and Fingerprint bits.
        /// </summary>
        WalkThroue = 2 + 4 + 16,
        /// <summary>
        /// Equals 50, sharing the Card bit and bit 16 with WalkThroue.
        /// </summary>
        Iris = 2 + 16 + 32,
    }
}
