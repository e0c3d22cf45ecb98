using System;
using System.Data;
using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// This class implements an ISpatialValueByteArray interface for the shape layers.
    /// </summary>
    public class SpatialValueByteArray : ISpatialValueByteArray
    {
        #region Member variables.

        private DataColumn _dataColumn;
        private DefShapeLayerBase _spatialLayer;

        #endregion

        public SpatialValueByteArray(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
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

        #region ISpatialValueByteArray Members
        /// <summary>
        /// This method gets or sets the ISpatialValueByteArray interface.
        /// </summary>
        public byte[] Value
        {
            get
            {
                // Reading an invalid value throws InvalidCastException, because DBNull cannot be
                // cast to byte[]; check IsValid first.
                return (byte[])_spatialLayer.CurrentRow[_dataColumn.Ordinal];
            }
            set
            {
                // A null array is stored as null, not as DBNull, so IsValid still returns true
                // afterwards.
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }
        }

        #endregion

        #region ISpatialValue Members
        /// <summary>
        /// This method checks the validity of the ISpatialValueByteArray interface.
        /// </summary>
        public bool IsValid()
        {
            return DBNull.Value != _spatialLayer.CurrentRow[_dataColumn.Ordinal];
        }

        /// <summary>
        /// This method sets the ISpatialValueByteArray interface as invalid.
        /// </summary>
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = DBNull.Value;
        }
        #endregion
    }
}
