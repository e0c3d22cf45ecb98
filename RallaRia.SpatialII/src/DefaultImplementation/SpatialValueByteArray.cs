using System;
using System.Data;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for SpatialValueByteArray.
	/// </summary>
    public class SpatialValueByteArray : ISpatialValueByteArray
    {
        private DataColumn _dataColumn;
        private DefShapeLayerBase _spatialLayer;

        /// <summary>
        /// Constructor for SpatialValueByteArray
        /// </summary>
        /// <param name="spatialLayer">The sptial layer</param>
        /// <param name="dataColumn">The data column used to store the spatial information.</param>
        public SpatialValueByteArray(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
        {
            if (spatialLayer == null)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
            }
            if (dataColumn == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn));
            }
            _dataColumn = dataColumn;
            _spatialLayer = spatialLayer;
        }

        /// <summary>
        /// Returns the value of the spatial value at the current index of the shape layer.
        /// </summary>
        public byte [] Value
        {
            get
            {
                // A gap row holds DBNull, so this cast throws; call IsValid first.
                return (byte [])_spatialLayer.CurrentRow[_dataColumn.Ordinal];
            }
            set
            {
                    // A null value is stored as given; SetInvalid is what marks a gap.
                    _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }
        }

        /// <summary>
        /// True if there is not a break in data for this row, otherwise false.
        /// </summary>
        public bool IsValid()
        {
            return !(System.DBNull.Value == _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
        }
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value;
        }
    }
}
