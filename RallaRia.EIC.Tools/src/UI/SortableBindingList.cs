/*
 * Adds property-based sorting to BindingList by reordering the underlying items in place with
 * PropertyComparer. It reports the sort state through the Core overrides that BindingList exposes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.Tools.UI
{
	public class SortableBindingList<T> : BindingList<T>
	{
		private bool _isSorted = false;
		private PropertyDescriptor _sortProperty;
		private ListSortDirection _sortDirection;

		public SortableBindingList()
		{
		}

		public SortableBindingList(T[] collection)
		{
			foreach (T t in collection)
			{
				Add(t);
			}
		}

		public SortableBindingList(ICollection<T> collection)
		{
			foreach (T t in collection)
			{
				Add(t);
			}
		}

		public ListSortDirection SortDirection
		{
			get { return _sortDirection; }
		}

		protected override bool SupportsSortingCore
		{
			get { return true; }
		}

		protected override PropertyDescriptor SortPropertyCore
		{
			get { return _sortProperty; }
		}

		protected override ListSortDirection SortDirectionCore
		{
			get { return _sortDirection; }
		}

		protected override bool IsSortedCore
		{
			get { return _isSorted; }
		}

		protected override void RemoveSortCore()
		{
			// Only clears the flag; the items keep the order the last sort gave them.
			_isSorted = false;
		}

		protected override void ApplySortCore(PropertyDescriptor property,
		                                      ListSortDirection direction)
		{
			_sortProperty = property;
			_sortDirection = direction;
			// Sorting happens only when the backing store is a List<T>. Otherwise the property and
			// direction are still recorded, but the list reports itself as unsorted.
			var items = Items as List<T>;
			if (items != null)
			{
				var pc = new PropertyComparer<T>(property, direction);
				items.Sort(pc);
				_isSorted = true;
			}
			else
			{
				_isSorted = false;
			}

			// A Reset notification tells bound controls to reread every item, since a sort can
			// move many rows at once.
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}
	}
}
