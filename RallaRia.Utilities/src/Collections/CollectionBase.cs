using System;
using System.Collections;


using RallaRia.Exceptions;

namespace RallaRia.Collections
{
	#region CollectionBaseEnumerator

	/// <summary>
	/// Wraps an inner enumerator and derives from MarshalByRefObject, so it can be enumerated
	/// across an AppDomain boundary by reference.
	/// </summary>
	public class CollectionBaseEnumerator : MarshalByRefObject, IEnumerator
	{
		/// <summary>
		/// Internal enumerator.
		/// </summary>
		private IEnumerator _enumerator;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="enumerator">IEnumerator enumerator.</param>
		internal CollectionBaseEnumerator(IEnumerator enumerator)
		{
			_enumerator = enumerator;
		}

		/// <summary>
		/// Reset the enumerator.
		/// </summary>
		public void Reset() 
		{
			_enumerator.Reset();
		}

		/// <summary>
		/// Current object to be enumerated.
		/// </summary>
		public object Current
		{
			get
			{
				return _enumerator.Current;
			}
		}
		
		/// <summary>
		/// Move to the next element in the enumeration.
		/// </summary>
		public bool MoveNext()
		{
			return _enumerator.MoveNext();
		}
	} // CollectionBaseEnumerator

	#endregion

	/// <summary>
	/// Keyed storage over a Hashtable. Enumeration and CopyTo expose only the values, in hash order
	/// and not insertion order.
	/// </summary>
	[Serializable]
	public class CollectionBase : ICollection
	{
		#region Class variables		
		
		public bool IsSynchronized
		{
			get			
			{
				return _items.IsSynchronized;
			}
		}

		private Hashtable _items = new Hashtable(16);


		public int Count
		{
			get
			{
				return _items.Count;
			}
		}


		public void CopyTo(Array array, int index)
		{
			// Only the values are copied and the keys are lost; the array must have room from
			// index onward for Count elements.
			_items.Values.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return _items.SyncRoot;
			}
		}

		public IEnumerator GetEnumerator()
		{
			IEnumerator enumerator = _items.Values.GetEnumerator();

			// The null branch only matters if the enumerator comes back null, and it returns null
			// rather than an empty enumerator.
			return enumerator != null ? new CollectionBaseEnumerator(enumerator) : null;
		}

		/// <summary>
		/// Derived classes add, remove and look up items through this table, so they own its keys
		/// and any type rules on them.
		/// </summary>
		protected Hashtable Items
		{
			get
			{
				return _items;
			}
		}

		#endregion

		#region Constructors
		
		public CollectionBase()
		{
		}

		#endregion
	}
}
