/*
 * Reads and writes an integer in one DataTable column of the layer's current row, with DBNull as
 * the missing state.
 */
using System;
using System.Data;
using System.Globalization;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class SpatialValueInt32 : ISpatialValueInt32
	{
        public SpatialValueInt32(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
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

        public int Value
        {
            get
            {
                // If the cell holds a double, Convert.ToInt32 rounds half to even, so 2.5 reads as
                // 2 and 3.5 as 4; a DBNull cell throws InvalidCastException, so check IsValid
                // first.
                return Convert.ToInt32(_spatialLayer.CurrentRow[_dataColumn.Ordinal], CultureInfo.InvariantCulture);
            }
            set
            {
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }
        }
        public bool IsValid()
        {
            return (System.DBNull.Value != _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
        }
        /// <summary>
        /// Clears the cell so that IsValid returns false.
        /// </summary>
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value;
        }

        DataColumn _dataColumn;
        DefShapeLayerBase _spatialLayer;
	}
}
