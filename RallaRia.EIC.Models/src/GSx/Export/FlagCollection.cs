/*
 * Ordered list of non-null Flag items held in an ArrayList, read back by index, by enumeration or
 * as a typed array copy.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// The flags of a pest type, in the order they were added.
    /// </summary>
    [Serializable]
    public class FlagCollection : IEnumerable
    {
        private readonly ArrayList _list = new ArrayList();

        public int Count
        {
            get { return _list.Count; }
        }

        public Flag this[int index]
        {
            get { return (Flag)_list[index]; }
        }

        public int Add(Flag value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // ArrayList.Add returns the new item's index, for example 0 for the first flag.
            return _list.Add(value);
        }

        public Flag[] ToArray()
        {
            // Copies into a new Flag array, so replacing or reordering items in that array leaves
            // the collection as it was.
            return (Flag[])_list.ToArray(typeof(Flag));
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
