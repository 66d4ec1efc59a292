using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solmevel
{
    /// <summary>
    /// One numbered flag of a BitManager.
    /// </summary>
    [DataContract(Namespace = "solmevel")]
    [Serializable]
    public class BitItem
    {
        public BitItem() { }

        public BitItem(int index, bool value)
        {
            Index = index;
            Value = value;
        }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public bool Value { get; set; }
    }

    /// <summary>
    /// A set of numbered on/off flags (days of a week or a month in the schedule settings),
    /// numbered from 0.
    /// </summary>
    [CollectionDataContract(Namespace = "solmevel", ItemName = "b")]
    [Serializable]
    public class BitManager : IEnumerable<BitItem>
    {
        private readonly List<BitItem> prvBits = new List<BitItem>();

        public BitManager() { }

        /// <summary>
        /// count flags, all off.
        /// </summary>
        public BitManager(int count)
        {
            for (int i = 0; i < count; i++)
                prvBits.Add(new BitItem(i, false));
        }

        public void Add(BitItem item)
        {
            prvBits.Add(item);
        }

        public IEnumerator<BitItem> GetEnumerator()
        {
            return prvBits.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
