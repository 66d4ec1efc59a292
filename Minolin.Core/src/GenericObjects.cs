/*
 * Declares generic interfaces: a linked wrapper that exposes an item, its index and predecessor,
 * and keyed groups that record a start position.
 */
using System.Collections.Generic;

namespace Minolin.Core;

public interface ICapsulate<T>
    where T : class
{
    int Index { get; }

    T CurrentItem { get; }

    ICapsulate<T> Previous { get; }

    bool IsLast { get; }

    T this[uint pre] { get; }
}

public interface ICountGroup<T>
{
    T Key { get; }

    int Start { get; }

    int Count { get; }
}

public interface IGroupOrder<Tkey, Tsource> : IEnumerable<Tsource>
{
    Tkey Key { get; }

    int Start { get; }
}
