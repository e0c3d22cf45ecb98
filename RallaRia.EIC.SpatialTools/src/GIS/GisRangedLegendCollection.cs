using System;
using System.Collections;
using RallaRia.GISGeneral;
using RallaRia.Utilities;

namespace RallaRia.EIC.SpatialTools.GIS
{
	/// <summary>
	/// A collection of ranged legends.
	/// </summary>
	public class GisRangedLegendCollection : CollectionBase, IGisRangedLegendCollection
	{
		private String _templateName;

		#region IGisRangedLegendCollection Members

		/// <summary>
		/// Gets or Sets a legend template name. 
		/// This will be the name of a LegendTemplate resource.
		/// </summary>
		public string TemplateName
		{
			get { return _templateName; }
			set { _templateName = value; }
		}

		/// <summary>
		/// Clears the collection.
		/// </summary>
		public void Clear()
		{
			List.Clear();
		}

		/// <summary>
		/// Adds new instance of GisRangedLegend.
		/// </summary>
		public IGisRangedLegend AddNew()
		{
			GisRangedLegend legend = new GisRangedLegend();
			List.Add(legend);
			return legend;
		}

		/// <summary>
		/// Adds an existing instance of GisRangedLegend.
		/// </summary>
		public void AddExisting(IGisRangedLegend legend)
		{
			List.Add(legend);
		}

		/// <summary>
		/// Gets the Legend by index from collection. Returns NULL if the index is
		/// out of range.
		/// </summary>
		/// <param name="index">Index in the collection list.</param>
		public IGisRangedLegend GetAt(int index)
		{
			// Out-of-range indexes return null and do not throw.
			if (index >= 0 && index < List.Count)
			{
				return (GisRangedLegend)List[index];
			}
			return null;
		}

		/// <summary>
		/// Removes the specified legend from the collection.
		/// </summary>
		public void Remove(IGisRangedLegend legend)
		{
			List.Remove(legend);
		}

		/// <summary>
		/// Creates an instance of GisRangedLegend in the collection at the specified index
		/// </summary>
		/// <param name="index">index to insert before</param>
		public IGisRangedLegend InsertNew(int index)
		{

			// An index equal to Count appends. Other out-of-range indexes above Count return null;
			// negative indexes reach List.Insert.
			if (index <= List.Count)
			{
				GisRangedLegend newItem = new GisRangedLegend();
				List.Insert(index, newItem);
				return newItem;
			}
			return null;
		}


		/// <summary>
		/// Sorts the LegendRanges in the Collection.
		/// </summary>
		public void SortLegend(bool ascending)
		{

			// The collection is sorted through a copy, so List is cleared only once the order is
			// known.
			ArrayList sortArray = new ArrayList (List);

			//sorted in ascending order
			IComparer compare = new LegendComparer();
			sortArray.Sort(compare);

			//if descending order is requested then reverse the array order
			if (!ascending)
			{
				// Descending order is the ascending result reversed, so ranges that compare equal
				// also swap places.
				sortArray.Reverse();
			}

			List.Clear();

			//Set the collection order according to the sorted array order
			for (int i = 0; i < sortArray.Count; i++)
			{
				List.Add(sortArray[i]);
			}

		}

		/// <summary>
		/// Creates a copy of the instance.
		/// </summary>
		/// <returns></returns>
		public Object Clone()
		{
			GisRangedLegendCollection trueCopy = new GisRangedLegendCollection();

			for (int index = 0; index < List.Count; index++)
			{
				// Every item must implement ICloneable; each legend is deep-copied through its own
				// Clone.
				IGisRangedLegend range = (IGisRangedLegend)((ICloneable)List[index]).Clone();
				trueCopy.AddExisting(range);
			}

			return trueCopy;
		}
		#endregion
	}
}
