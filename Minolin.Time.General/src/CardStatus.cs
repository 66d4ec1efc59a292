/*
 * Four card states, stored as a byte and numbered from one.
 */
namespace Minolin.Time.General
{
    public enum CardStatus : byte
    {
        Free = 1,
        Assigned,
        Lost,
        Disabled
    }
}
