/*
 * Typed wrapper over an ArrayList that accepts only non-null CropGrowthStage items and keeps them
 * in insertion order. It hands them out by index, by enumeration or as a new typed array.
 */
using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// The growth stages of a crop, in the order they were added.
    /// </summary>
    [Serializable]
    public class CropGrowthStageCollection : IEnumerable
    {
        private readonly ArrayList _list = new ArrayList();

        public int Count
        {
            get { return _list.Count; }
        }

        public CropGrowthStage this[int index]
        {
            get { return (CropGrowthStage)_list[index]; }
        }

        public int Add(CropGrowthStage value)
        {
            if (value == null)
                throw new ArgumentNullException("value");
            // Returns the zero-based index at which the item was stored, which equals Count before
            // the call.
            return _list.Add(value);
        }

        public CropGrowthStage[] ToArray()
        {
            return (CropGrowthStage[])_list.ToArray(typeof(CropGrowthStage));
        }

        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
