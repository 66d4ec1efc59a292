/*
 * Plain mutable holder with no logic, grouping a serial, ability flags, limitation bytes, a state
 * flag and a wait handle.
 */
using System.Threading;

namespace Minolin.Activation.Helper
{
  public class AbilityLimitation
  {
    public string Serial { get; set; }
    public byte Length { get; set; }
    /// <summary>
    /// Each Set releases one waiting thread, then the event resets itself.
    /// </summary>
    public AutoResetEvent Event { get; set; }
    public bool[] Abilities { get; set; }
    public byte[] Limitations { get; set; }
    public bool State { get; set; }
  }
}
