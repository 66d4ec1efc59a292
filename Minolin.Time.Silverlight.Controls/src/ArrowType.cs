/*
 * Five byte-sized arrow kinds: none, or a full or half arrow pointing up or down.
 */
namespace Minolin.Time.Silverlight.Controls
{
    public enum ArrowType : byte
    {
        None,
        FullUpArrow,
        FullDownArrow,
        HalfUpArrow,
        HalfDownArrow,
    }
}
