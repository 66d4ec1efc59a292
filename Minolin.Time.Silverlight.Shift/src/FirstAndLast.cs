/*
 * Holds a pair of TimeLine values, a first and a last.
 */
using Minolin.Time.Silverlight.General.ShiftServiceReference;

namespace Minolin.Time.Silverlight.Shift
{
    public class FirstAndLast
    {
        public TimeLine First { get; set; }
        public TimeLine Last { get; set; }
    }
}
