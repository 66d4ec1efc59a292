/*
 * Extends ProcessedIntervalItem with a single boolean Status.
 */
namespace Minolin.Time.Process
{
    public class UserEmploymentStatusInterval : ProcessedIntervalItem
    {
        public bool Status;
    }
}
