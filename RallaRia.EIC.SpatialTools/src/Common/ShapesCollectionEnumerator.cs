/*
 * Adapts an enumerator over ILocation objects so that it yields each location's Shape instead.
 * MoveNext and Reset are delegated unchanged, and only Current does the translation.
 */
using System.Collections;

namespace RallaRia.VALVIDEX.SpatialTools.Common
{
	/// <summary>
	/// Enumerates the shapes of a collection of locations.
	/// </summary>
	public class ShapesCollectionEnumerator : IEnumerator
	{
		private IEnumerator _locationsEnumerator;

		public ShapesCollectionEnumerator(IEnumerator locationsEnumerator) 
		{
			_locationsEnumerator = locationsEnumerator;
		}

		#region IEnumerator Membres

		public void Reset()
		{
			_locationsEnumerator.Reset();
		}

		public object Current
		{
			get
			{
				// A null location yields null rather than throwing, but an item that is not an
				// ILocation makes this cast throw InvalidCastException.
				ILocation location = (ILocation)_locationsEnumerator.Current;

				if(location == null)
				{
					return null;
				}

				return location.Shape;
			}
		}

		public bool MoveNext()
		{
			return _locationsEnumerator.MoveNext();
		}

		#endregion
	}
}
