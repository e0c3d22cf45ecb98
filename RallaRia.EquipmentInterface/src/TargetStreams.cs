using System;
using System.Collections;
using RallaRia.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// A strongly-typed collection of <see cref="TargetStream" /> objects.
	/// </summary>
	[Serializable]
    public sealed class TargetStreams : IndexedCollectionBase
    {
        /// <summary>
        /// Gets the <see cref="TargetStream" /> at the specified index.
        /// </summary>
        public TargetStream this[int index]
        {
            get
            {
				// An index out of range returns null rather than throwing.
				TargetStream stream = null;

				if (index >= 0 && index < Items.Count)
				{
					stream = base.Items[index] as TargetStream;
				}

				return stream;
            }
        }

        /// <summary>
        /// Adds a <see cref="TargetStream" /> to the end of the collection.
        /// </summary>
        /// <param name="stream"></param>
        public void Add(TargetStream stream)
        {
			if(stream == null)
				ExceptionManager.Throw(new ArgumentNullException("stream", Strings.InvalidTargetStreamNull));

			// Contains uses TargetStream.Equals, which is reference identity, so two separate
			// streams with the same name can both be added.
			if(Contains(stream))
				ExceptionManager.Throw(new InvalidOperationException(String.Format(Strings.TargetStreamAlreadyAdded, stream)));
			
            Items.Add(stream);
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
		public bool Contains(TargetStream stream)
        {
			if(stream == null)
				ExceptionManager.Throw(new ArgumentNullException("stream", Strings.InvalidTargetStreamNull));

            return Items.Contains(stream);
        }
        
        /// <summary>
        /// Removes a <see cref="TargetStream" /> from the collection.
        /// </summary>
		public void Remove(TargetStream stream)
        {
			if(stream == null)
				ExceptionManager.Throw(new ArgumentNullException("stream", Strings.InvalidTargetStreamNull));

            Items.Remove(stream);
        }
        
        public void Sort()
        {
            // The sort with no comparer orders by TargetStream.CompareTo, which is the display
            // name.
            Items.Sort();
        }
        
        public void Sort(IComparer comparer)
        {
            Items.Sort(comparer);
        }
        
        public void Sort(int index, int count, IComparer comparer)
        {
            Items.Sort(index, count, comparer);
        }
    }
}
