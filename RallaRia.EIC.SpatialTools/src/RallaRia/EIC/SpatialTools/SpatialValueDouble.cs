using System;
using System.Data;
using System.Globalization;

using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// This class implements an ISpatialValueDouble interface for the shape layers.
    /// </summary>
    public class SpatialValueDouble : ISpatialValueDouble
    {
        private DataColumn _dataColumn;
        private DefShapeLayerBase _spatialLayer;

        public SpatialValueDouble(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
        {
            if (null == spatialLayer)
            {
                throw new System.ArgumentException(SpatialTools.SpatialLayer);
            }

            if (null == dataColumn)
            {
                throw new System.ArgumentNullException(SpatialTools.DataColumn);
            }

            _dataColumn = dataColumn;
            _spatialLayer = spatialLayer;
        }

        #region ISpatialValueDouble Members

        /// <summary>
        /// Gets or sets the value of the double. Currently reads native U.S. values only.
        /// </summary>
        public double Value
        {
            get
            {
                // Parsed with the invariant culture so that stored strings use '.' as the decimal
                // mark, whatever the current culture.
                return Convert.ToDouble(_spatialLayer.CurrentRow[_dataColumn.Ordinal], NumberFormatInfo.InvariantInfo);
            }
            set
            {
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }
        }

        #endregion

        #region ISpatialValue Members

        /// <summary>
        /// This method checks the validity of the value associated with the ISpatialValueDouble interface.
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // DBNull marks an unset value; setting Value clears that state.
            return DBNull.Value != _spatialLayer.CurrentRow[_dataColumn.Ordinal];
        }

        /// <summary>
        /// This method sets the value of the ISpatialValueDouble interface as invalid.
        /// </summary>
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = DBNull.Value;
        }

        #endregion
    }
}
