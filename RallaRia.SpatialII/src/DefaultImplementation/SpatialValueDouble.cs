/*
 * Reads and writes one double per shape in a column of the layer's current row, so the value seen
 * follows whichever row the layer is on. A database null in that cell marks a break in data:
 * IsValid tests for it and SetInvalid writes it.
 */
using System;
using System.Globalization;
using System.Data;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for SpatialValueDouble.
	/// </summary>
    public class SpatialValueDouble : ISpatialValueDouble
    {
        private DataColumn _dataColumn;
        private DefShapeLayerBase _spatialLayer;

        public SpatialValueDouble(DefShapeLayerBase spatialLayer, DataColumn dataColumn)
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

        public double Value
        {
            get
            {
                // Converting instead of casting accepts any numeric or string cell content, and
                // strings are parsed with invariant culture, so "1.5" reads the same on every
                // locale. A DBNull cell cannot be converted and throws, so check IsValid first.
                return Convert.ToDouble(_spatialLayer.CurrentRow[_dataColumn.Ordinal], CultureInfo.InvariantCulture.NumberFormat);
            }
            set
            {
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
