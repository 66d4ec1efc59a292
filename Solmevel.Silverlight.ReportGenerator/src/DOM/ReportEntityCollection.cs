using System;
using System.Collections.Generic;
using System.Collections;

namespace Solmevel.Silverlight.ReportGenerator.DOM
{
  /// <summary>
  /// Report entity collection.
  /// </summary>
  /// <typeparam name="T">Type of collection.</typeparam>
  [Solmevel.Silverlight.Serialization.XmlSerializable()]
  public class ReportEntityCollection<T> : ReportEntity
    , System.Collections.IList, System.Collections.Generic.IList<T>
    where T : ReportEntity
  {
    /// <summary>
    /// Initialize a new instance of ReportEntityCollection[T] class.
    /// </summary>
    /// <param name="root">Sets the Root property with instnace.</param>
    public ReportEntityCollection(Report root)
      : base(root)
    {
      // This list is the only storage; every generic and non-generic member forwards to it, and
      // items are kept as given, including null, with no check of their Root.
      prvInternalList = new List<T>();
    }

    #region IList<T> Members
    /// <summary>
    /// Determines the index of a specific item in the IList<T>
    /// </summary>
    /// <param name="item">The object to locate in the IList<T></param>
    /// <returns>The index of item if found in the list; otherwise, -1.</returns>
    public int IndexOf(T item)
    {
      return prvInternalList.IndexOf(item);
    }

    /// <summary>
    /// Inserts an item to the IList<T> at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which item should be inserted.</param>
    /// <param name="item">The object to insert into the IList<T>.</param>
    public void Insert(int index, T item)
    {
      // An index equal to Count appends; any index below zero or above Count throws
      // ArgumentOutOfRangeException.
      prvInternalList.Insert(index, item);
    }

    /// <summary>
    /// Removes the IList<T> item at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the item to remove.</param>
    public void RemoveAt(int index)
    {
      prvInternalList.RemoveAt(index);
    }

    /// <summary>
    /// Gets or sets the element at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index of the element to get or set.</param>
    /// <returns></returns>
    public T this[int index]
    {
      get { return prvInternalList[index]; }
      set { prvInternalList[index] = value; }
    }
    #endregion

    #region ICollection<T> Members
    /// <summary>
    /// Adds an item to the ICollection<T>.
    /// </summary>
    /// <param name="item">The object to add to the ICollection<T>.</param>
    public void Add(T item)
    {
      prvInternalList.Add(item);
    }

    /// <summary>
    /// Removes all items from the ICollection<T>.
    /// </summary>
    public void Clear()
    {
      prvInternalList.Clear();
    }

    /// <summary>
    /// Determines whether the ICollection<T> contains a specific value.
    /// </summary>
    /// <param name="item">The object to locate in the ICollection<T>.</param>
    /// <returns>
    /// true if item is found in the ICollection<T>; otherwise, false.
    /// </returns>
    public bool Contains(T item)
    {
      return prvInternalList.Contains(item);
    }

    /// <summary>
    /// Copies the elements of the ICollection<T> to an Array, starting at a particular Array index.
    /// </summary>
    /// <param name="array">The one-dimensional Array that is the destination of the elements copied from ICollection<T>. The Array must have zero-based indexing.</param>
    /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
    public void CopyTo(T[] array, int arrayIndex)
    {
      prvInternalList.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Gets the number of elements contained in the ICollection<T>.
    /// </summary>
    public int Count
    {
      get { return prvInternalList.Count; }
    }

    /// <summary>
    /// Gets a value indicating whether the ICollection<T> is read-only.
    /// </summary>
    public bool IsReadOnly
    {
      // Always writable: no member here rejects changes.
      get { return false; }
    }

    /// <summary>
    /// Removes the first occurrence of a specific object from the ICollection<T>.
    /// </summary>
    /// <param name="item">The object to remove from the ICollection<T>.</param>
    /// <returns>true if item was successfully removed from the ICollection<T> otherwise, false. This method also returns false if item is not found in the original ICollection<T>.</returns>
    public bool Remove(T item)
    {
      // Only the first match is removed; a missing item returns false without throwing.
      return prvInternalList.Remove(item);
    }
    #endregion

    #region IEnumerable<T> Members
    public IEnumerator<T> GetEnumerator()
    {
      // The list enumerator is boxed here; changing the collection while enumerating makes the
      // next MoveNext throw InvalidOperationException.
      return (IEnumerator<T>)prvInternalList.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return (IEnumerator)prvInternalList.GetEnumerator();
    }
    #endregion

    #region IList Members

    /// <summary>
    /// Goes through the list's own IList.Add, so a value that is not a T throws ArgumentException,
    /// whereas the other non-generic members cast and throw InvalidCastException.
    /// </summary>
    int IList.Add(object value)
    {
      return ((IList)prvInternalList).Add(value);
    }

    void IList.Clear()
    {
      prvInternalList.Clear();
    }

    bool IList.Contains(object value)
    {
      // A null value casts to null and is searched for like any other item.
      return prvInternalList.Contains((T)value);
    }

    int IList.IndexOf(object value)
    {
      return prvInternalList.IndexOf((T)value);
    }

    void IList.Insert(int index, object value)
    {
      prvInternalList.Insert(index, (T)value);
    }

    bool IList.IsFixedSize
    {
      get { return false; }
    }

    bool IList.IsReadOnly
    {
      get { return false; }
    }

    void IList.Remove(object value)
    {
      prvInternalList.Remove((T)value);
    }

    void IList.RemoveAt(int index)
    {
      prvInternalList.RemoveAt(index);
    }

    object IList.this[int index]
    {
      get { return prvInternalList[index]; }
      set { prvInternalList[index] = (T)value; }
    }

    #endregion

    #region ICollection Members

    /// <summary>
    /// The list checks the target array; an incompatible element type or too little room from index
    /// throws.
    /// </summary>
    void ICollection.CopyTo(Array array, int index)
    {
      ((ICollection)prvInternalList).CopyTo(array, index);
    }

    int ICollection.Count
    {
      get { return prvInternalList.Count; }
    }

    bool ICollection.IsSynchronized
    {
      // The list reports false, and nothing in this class locks; callers sharing a collection
      // across threads must lock SyncRoot themselves.
      get { return ((ICollection)prvInternalList).IsSynchronized; }
    }

    object ICollection.SyncRoot
    {
      get { return ((ICollection)prvInternalList).SyncRoot; }
    }

    #endregion

    /// <summary>
    /// The list of collection.
    /// </summary>
    private List<T> prvInternalList;
  }
}
