/*
 * Orders ranged legends by the source values of FilterMin and FilterMax, as used by
 * GisRangedLegendCollection.SortLegend. Null or non-legend objects sort before real legends and
 * compare equal to each other.
 */
using System;
using System.Collections;
using RallaRia.EIC.SpatialTools.GIS;
using RallaRia.GISGeneral;

namespace RallaRia.EIC.SpatialTools.GIS
{
	/// <summary>
	/// LegendComparer Class
	/// </summary>
	public class LegendComparer : IComparer
	{
		public LegendComparer()
		{}

		public int Compare(Object firstObject, Object secondObject)
		{
			IGisRangedLegend firstRange = firstObject as IGisRangedLegend;
			IGisRangedLegend secondRange = secondObject as IGisRangedLegend;

			if((firstRange == null) && (secondRange == null)) 
			{
				return 0;
			}

			if(firstRange == null) 
			{
				return -1;
			}

			if(secondRange == null) 
			{
				return 1;
			}

			if((firstRange.FilterMax.SourceValue == secondRange.FilterMax.SourceValue) &&
				(firstRange.FilterMin.SourceValue == secondRange.FilterMin.SourceValue))
			{
				return 0;
			}
			
			// For disjoint ranges, the one ending at or below the other's start comes first; for
			// example, [0,10] sorts before [10,20] because 10 <= 10.
			if(firstRange.FilterMax.SourceValue <= 
				secondRange.FilterMin.SourceValue)
			{ 
				return -1; 
			}

			if(secondRange.FilterMax.SourceValue <= 
				firstRange.FilterMin.SourceValue)
			{ 
				return 1; 
			}

			// If the ranges overlap, the one with the lower minimum comes first; equal minimums
			// put the range with the lower maximum first.
			if(secondRange.FilterMin.SourceValue 
				< firstRange.FilterMin.SourceValue)
			{ 
				return 1; 
			}

			if(firstRange.FilterMin.SourceValue 
				< secondRange.FilterMin.SourceValue)
			{ 
				return -1; 
			}

			// Only equal minimums reach this line, and equal maximums were already caught above.
			// For example, [0,5] against [0,8] gives -1.
			return (firstRange.FilterMax.SourceValue < secondRange.FilterMax.SourceValue) ? -1 : 1; 
		}
	}
}
