using System.Collections;
using System.Collections.Generic;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.SpatialTools.PostProcess
{
	/// <summary>
	/// Defines a set of static methods that operate on value containers.
	/// </summary>
	public class Aggregates
	{


		/// <summary>
		/// Computes the total of the given list.
		/// </summary>
		/// <param name="values">ICollection.</param>
		/// <returns>INumber.</returns>
		public static INumber Total(ICollection values)
		{

			// An empty or null collection returns null, not zero.
			INumber total = null;

			if (values != null)
			{
				bool seededTotal = true;
				INumber val;
				foreach (object cur in values)
				{
					val = cur as INumber;
					if (NorvaZo.IsNull(val) == false)
					{
						if (seededTotal)
						{
							// The first value is cloned, so adding in place does not change any
							// value in the collection.
							total = (INumber)val.Clone();
							seededTotal = false;
						}
						else
						{
							total.AddInPlace(val);
						}
					}
					else
					{
						// A single null or non-number entry makes the whole total null.
						total = null;
						break;
					}
				}
			}
			return total;
		}

	}
}
