/*
 * Pairs a binary column name with a spatial value so both travel together; the constructor sets
 * them and the properties can replace them.
 */
using RallaRia.EIC.SpatialTools;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	public class SpatialValueMap
	{
		ISpatialValue _spatialValue;
		string _binaryColumnName;
		public SpatialValueMap( string binaryColumnName, ISpatialValue spatialValue )
		{
			_binaryColumnName = binaryColumnName;
			_spatialValue = spatialValue;
		}
		public string BinaryColumnName
		{
			get
			{
				return _binaryColumnName;
			}
			set
			{
				_binaryColumnName = value;
			}
		}

		public ISpatialValue SpatialValue
		{
			get
			{
				return _spatialValue;
			}
			set
			{
				_spatialValue = value;
			}
		}
	}
}
