/*
 * Immutable pairing of an InvalidReason with an integer value; the one-argument constructor sets
 * Value to 0.
 */
namespace Minolin.Time.Process
{
    public class ValidationInfo
    {
        public readonly InvalidReason Reason;
        public readonly int Value;

        public ValidationInfo(InvalidReason reason, int value)
        {
            this.Reason = reason;
            this.Value = value;
        }

        public ValidationInfo(InvalidReason reason)
            : this(reason, 0)
        {
        }
    }
}
