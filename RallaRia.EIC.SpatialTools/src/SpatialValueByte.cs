/*
 * Reads and writes a byte in one DataTable column of the layer's current row, with DBNull marking
 * a missing cell.
 */
using System;
using System.Data;
using System.Globalization;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class SpatialValueByte : ISpatialValueByte
	{
        public SpatialValueByte(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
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

        public byte Value
        {
            get
            {
                // Convert.ToByte uses the invariant culture for string cells, throws
                // OverflowException for numbers outside 0 to 255 such as 300, and throws
                // InvalidCastException on DBNull.
                return Convert.ToByte(_spatialLayer.CurrentRow[_dataColumn.Ordinal], CultureInfo.InvariantCulture);
            }
            set
            {
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }
        }
        public bool IsValid()
        {
            // Compares against the DBNull.Value singleton, the same object that SetInvalid writes.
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
