/*
 * Presents a collection of locations as a collection of their shapes, without copying anything.
 * Count and sync members pass straight through, and reads map each location to its Shape.
 */
using System.Collections;

namespace RallaRia.Spatial
{
	/// <summary>
	/// Exposes the shapes of a collection of locations.
	/// </summary>
	public class ShapesCollection : ICollection
	{
		private ICollection _locationsCollection;

		public ShapesCollection(ICollection locations)
		{
			_locationsCollection = locations;
		}

		#region ICollection Membres

		public bool IsSynchronized
		{
			get
			{
				return _locationsCollection.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return _locationsCollection.Count;
			}
		}

		/// <summary>
		/// Fills the array from index onward. Each element must be an ILocation, or the cast inside
		/// foreach throws.
		/// </summary>
		public void CopyTo(System.Array array, int index)
		{
			foreach(ILocation location in _locationsCollection)
			{
				array.SetValue(location.Shape, index++);
			}
		}

		public object SyncRoot
		{
			get
			{
				return _locationsCollection.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Membres

		public IEnumerator GetEnumerator()
		{
			return new ShapesCollectionEnumerator(_locationsCollection.GetEnumerator());
		}

		#endregion
	}
}
