namespace Minolin.Core.SDK.SMS;

public static class Extesion
{
    /// <summary>
    /// Pairs items by position and stops at the end of the shorter sequence, so extra items in the
    /// longer one are dropped.
    /// </summary>
    public static IEnumerable<(P1, P2)> TakePeerToPeer<P1, P2>(this IEnumerable<P1> first, IEnumerable<P2> second)
    {
        using var e1 = first.GetEnumerator();
        using var e2 = second.GetEnumerator();
        while (e1.MoveNext() && e2.MoveNext()) //  enumerate both enumerators while neither has ended
        {
            yield return (e1.Current, e2.Current); // combine into a tuple (language feature)
        }
    }
}
