/*
 * Empty list types, one per spatial record kind, that give the catalog code named collections of
 * SurveyData, TrackDataSet, DitchData, ContourData, BenchmarkElevation and BestFitLevee items.
 */
using System.Xml.XPath;
using System.Collections.Generic;

namespace RallaRia.EquipmentInterface.SpatialCatalog.Collections
{
	/// <summary>
	/// Adds nothing to the base list, so all list behaviour, including null and duplicate entries,
	/// comes from List&lt;T&gt;.
	/// </summary>
	public class SurveyDataCollection : List<SurveyData>
	{
		public SurveyDataCollection()
		{
		}
	}
	public class TrackDataCollection : List<TrackDataSet>
	{
		public TrackDataCollection()
		{
		}
	}
	public class DitchDataCollection : List<DitchData>
	{
		public DitchDataCollection()
		{
		}
	}
	public class ContourDataCollection : List<ContourData>
	{
		public ContourDataCollection()
		{
		}
	}
	public class BenchmarkElevationCollection : List<BenchmarkElevation>
	{
		public BenchmarkElevationCollection()
		{
		}
	}
	public class BestFitLeveeCollection : List<BestFitLevee>
	{
		public BestFitLeveeCollection()
		{
		}
	}
}
