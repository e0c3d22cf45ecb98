/*
 * Reads and writes a boolean in one DataTable column of the layer's current row, with DBNull as
 * the missing state.
 */
using System;
using System.Data;
using System.Globalization;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class SpatialValueBool : ISpatialValueBool
	{
        public SpatialValueBool(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
        {
            if (spatialLayer == null)
            {
                throw new ArgumentException(SpatialTools.SpatialLayer);
            }
            if (null == dataColumn)
            {
                throw new ArgumentNullException(SpatialTools.DataColumn);
            }
            _dataColumn = dataColumn;
            _spatialLayer = spatialLayer;
        }

        public bool Value
        {
            get
            {
                // The cell is looked up by column ordinal; a DBNull cell makes Convert.ToBoolean
                // throw InvalidCastException, so callers check IsValid first.
                return Convert.ToBoolean(_spatialLayer.CurrentRow[_dataColumn.Ordinal], CultureInfo.InvariantCulture);
            }
            set
            {
                // Writes to whatever row CurrentRow returns at the time of the call.
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }
        }
        public bool IsValid()
        {
            return (System.DBNull.Value != _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
        }
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value;
        }
        DataColumn _dataColumn;
        DefShapeLayerBase _spatialLayer;
	}
}
