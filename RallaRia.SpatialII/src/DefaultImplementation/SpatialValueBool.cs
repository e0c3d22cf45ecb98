/*
 * Reads and writes a boolean in one column of the layer's current row, found by the column's
 * ordinal, so each call acts on whichever row is current then. DBNull marks the value invalid.
 */
namespace RallaRia.SpatialII.DefaultImplementation
{
	using System;
	using System.Data;
	using RallaRia.Exceptions;
	using RallaRia.GISGeneral.Interfaces;
	using System.Globalization;

	/// <summary>
	/// Provides default spatial value behavior for boolean values
	/// </summary>
	public class SpatialValueBool : ISpatialValueBool, ISpatialValue
	{
		private DataColumn _dataColumn;
		private DefShapeLayerBase _spatialLayer;

		public SpatialValueBool(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
		{
			if (spatialLayer == null)
				ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
			if (dataColumn == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn));
			_dataColumn  = dataColumn;
			_spatialLayer = spatialLayer;
		}

		public bool Value
		{
			// Reading an invalid value makes Convert.ToBoolean throw for DBNull, so check IsValid
			// first.
			get { return Convert.ToBoolean(_spatialLayer.CurrentRow[_dataColumn.Ordinal],CultureInfo.InvariantCulture); }
			set { _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value; }
		}

		public bool IsValid()
		{
			return !(DBNull.Value == _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
		}

		public void SetInvalid()
		{
			_spatialLayer.CurrentRow[_dataColumn.Ordinal] = DBNull.Value;
		}
	}
}
