/*
 * Reads and writes DefinedTypeValue objects in one DataTable column of the layer's rows, and keeps
 * a DefinedRepresentation that follows the last value written. Value works on the current row and
 * GetValueAt on any row by column name, with DBNull marking a missing cell.
 */
using System;
using System.Data;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class SpatialValueDefinedType : ISpatialValueDefinedType
	{
        public SpatialValueDefinedType(DefShapeLayerBase spatialLayer, DataColumn dataColumn, DefinedRepresentation definedRepresentation)
        {
            if (spatialLayer == null)
            {
                throw new ArgumentException(SpatialTools.SpatialLayer);
            }
            if (null == dataColumn)
            {
                throw new ArgumentNullException(SpatialTools.DataColumn);
            }
            if (null == definedRepresentation)
            {
                throw new ArgumentNullException(SpatialTools.DefinedRepresentation);
            }
            _dataColumn = dataColumn;
            _spatialLayer = spatialLayer;
            _definedRepresentation = definedRepresentation;
        }

        public DefinedRepresentation DefinedRepresentation
        {
            get
            {
                return _definedRepresentation;
            }
            set
            {
                _definedRepresentation = value;
            }
        }

        public DefinedTypeValue Value
        {
            get
            {
                DataRow row = _spatialLayer.CurrentRow;
                // This accessor tolerates a null current row; the as cast also turns DBNull or any
                // other stored type into null.
                return (row != null) ? row[_dataColumn.Ordinal] as DefinedTypeValue : null;
            }
            set
            {
                if (null != (object)value)
                {
                    // The representation is replaced on every write; a value whose Representation
                    // is not a DefinedRepresentation leaves it null.
                    DefinedRepresentation = value.Representation as DefinedRepresentation;
                    _spatialLayer.CurrentRow[_dataColumn.Ordinal] = (DefinedTypeValue)value;
                }
                else
                {
                    SetInvalid();
                }
            }
        }

        /// <summary>
        /// Returns the same object as DefinedRepresentation, so it also follows writes through
        /// Value.
        /// </summary>
        public Representation Representation
        {
            get
            {
                return _definedRepresentation;
            }
        }

        public IValueType ValueType
        {
            get
            {
                // Returns the same object as Value, or null when the cell is missing.
                return Value;
            }
            set
            {
                if (null != (object)value)
                {
                    if (value is DefinedTypeValue)
                    {
                        Value = (DefinedTypeValue)value;
                    }
                    else
                    {
                        throw new ArgumentException(SpatialTools.ExpectedDefinedTypeValue, SpatialTools.value);
                    }
                }
                else
                {
                    SetInvalid();
                }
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


        public DefinedTypeValue GetValueAt(int row)
        {
            // Goes through the layer by column name rather than ordinal; the as cast returns null
            // for a missing or differently typed cell.
            return _spatialLayer.GetValueAt(row, _dataColumn.ColumnName) as DefinedTypeValue;
        }
        DataColumn _dataColumn;
        DefShapeLayerBase _spatialLayer;
        DefinedRepresentation _definedRepresentation;
	}
}
