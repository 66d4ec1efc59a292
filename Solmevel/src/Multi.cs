using System;
using System.Collections.Generic;

namespace Solmevel
{
    /// <summary>
    /// Creates Multi tuples with their item types inferred.
    /// </summary>
    public static class Multi
    {
        public static Multi<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
        {
            return new Multi<T1, T2>(item1, item2);
        }

        public static Multi<T1, T2, T3, T4> Create<T1, T2, T3, T4>(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            return new Multi<T1, T2, T3, T4>(item1, item2, item3, item4);
        }
    }

    /// <summary>
    /// A pair compared by its items, so it serves as a dictionary key.
    /// </summary>
    [Serializable]
    public class Multi<T1, T2> : IEquatable<Multi<T1, T2>>
    {
        public Multi(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        /// <summary>
        /// Items are set only in the constructor, so the hash of a key stays fixed while it is in a
        /// dictionary.
        /// </summary>
        public T1 Item1 { get; private set; }

        public T2 Item2 { get; private set; }

        public bool Equals(Multi<T1, T2> other)
        {
            // Without an == overload, other != null is a reference check; the default comparers
            // treat two null items as equal.
            return other != null && EqualityComparer<T1>.Default.Equals(Item1, other.Item1) && EqualityComparer<T2>.Default.Equals(Item2, other.Item2);
        }

        public override bool Equals(object obj)
        {
            // A null or an object of any other type gives false.
            return Equals(obj as Multi<T1, T2>);
        }

        public override int GetHashCode()
        {
            // For example, item hashes 1 and 2 give 1 * 31 + 2 = 33, and swapped they give 63, so
            // order counts. A null item hashes as 0.
            return EqualityComparer<T1>.Default.GetHashCode(Item1) * 31 + EqualityComparer<T2>.Default.GetHashCode(Item2);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", Item1, Item2);
        }
    }

    /// <summary>
    /// Four items compared by value.
    /// </summary>
    [Serializable]
    public class Multi<T1, T2, T3, T4> : IEquatable<Multi<T1, T2, T3, T4>>
    {
        public Multi(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
        }

        public T1 Item1 { get; private set; }

        public T2 Item2 { get; private set; }

        public T3 Item3 { get; private set; }

        public T4 Item4 { get; private set; }

        public bool Equals(Multi<T1, T2, T3, T4> other)
        {
            return other != null && EqualityComparer<T1>.Default.Equals(Item1, other.Item1) && EqualityComparer<T2>.Default.Equals(Item2, other.Item2)
                && EqualityComparer<T3>.Default.Equals(Item3, other.Item3) && EqualityComparer<T4>.Default.Equals(Item4, other.Item4);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Multi<T1, T2, T3, T4>);
        }

        public override int GetHashCode()
        {
            // The same 31-multiplier chain as the pair, from Item1 to Item4; overflow wraps unless
            // compiled checked.
            int h = EqualityComparer<T1>.Default.GetHashCode(Item1);
            h = h * 31 + EqualityComparer<T2>.Default.GetHashCode(Item2);
            h = h * 31 + EqualityComparer<T3>.Default.GetHashCode(Item3);
            return h * 31 + EqualityComparer<T4>.Default.GetHashCode(Item4);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2}, {3})", Item1, Item2, Item3, Item4);
        }
    }
}
