/*
 * Keeps crops in an ArrayList in the order they were added and refuses null on Add. They can be
 * read by index, copied out as a new typed array, or walked with the list's own enumerator.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// The crops of the export model, in the order they were added.
    /// </summary>
    [Serializable]
    public class CropCollection : IEnumerable
    {
        private readonly ArrayList _list = new ArrayList();

        public int Count
        {
            get { return _list.Count; }
        }

        public Crop this[int index]
        {
            get { return (Crop)_list[index]; }
        }

        public int Add(Crop value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // ArrayList.Add returns the new item's index, which equals Count before the call.
            return _list.Add(value);
        }

        public Crop[] ToArray()
        {
            return (Crop[])_list.ToArray(typeof(Crop));
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
