/*
 * Implements ICollection over a private ArrayList, with each member forwarding to that list.
 * Derived classes add or read entries through the protected Items property, so the count, copy and
 * enumeration follow the list's index order.
 */
using System;
using System.Collections;
using RallaRia.Exceptions;


namespace RallaRia.Collections
{
	[Serializable]
	public class IndexedCollectionBase : ICollection
	{
		#region Class variables
		
		public bool IsSynchronized
		{
			get			
			{
				return _items.IsSynchronized;
			}
		}

		/// <summary>
		/// The initial capacity of 32 only presizes the list; it grows past that as needed.
		/// </summary>
		private ArrayList _items = new ArrayList(32);


		public int Count
		{
			get
			{
				return _items.Count;
			}
		}


		public void CopyTo(Array array, int index)
		{
			_items.CopyTo(array, index);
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
			IEnumerator enumerator = _items.GetEnumerator();

			// Wraps the list's enumerator in CollectionBaseEnumerator, which forwards every call
			// to it.
			return enumerator != null ? new CollectionBaseEnumerator(enumerator) : null;
		}

		protected ArrayList Items
		{
			get
			{
				return _items;
			}
		}

		#endregion

		#region Constructors
		
		public IndexedCollectionBase()
		{
		}

		#endregion
		
	}
}
