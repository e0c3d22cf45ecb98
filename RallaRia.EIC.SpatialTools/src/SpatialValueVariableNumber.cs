/*
 * Reads and writes VariableNumber objects in one DataTable column of the layer's current row, with
 * DBNull as the missing state. A VariableRepresentation and source and target units are held
 * alongside, and the source unit's unit type gates every write. Number and ValueType wrap plain
 * INumber values into a VariableNumber before handing them to Value, which does the final check
 * and the store. Null writes go to SetInvalid.
 */
using System;
using System.Data;
using System.Globalization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class SpatialValueVariableNumber : ISpatialValueRepresentationNumber
	{
        /// <summary>
        /// Every argument is required; a null layer throws ArgumentException, and the others throw
        /// ArgumentNullException.
        /// </summary>
        public SpatialValueVariableNumber(DefShapeLayerBase spatialLayer, DataColumn dataColumn, VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
        {
            if (spatialLayer == null)
            {
                throw new ArgumentException(SpatialTools.SpatialLayer);
            }
            if (null == dataColumn)
            {
                throw new ArgumentNullException(SpatialTools.DataColumn);
            }
            if (null == variableRepresentation)
            {
                throw new ArgumentNullException(SpatialTools.VariableRepresentation);
            }
            if (null == uomSource)
            {
                throw new ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
            }
            if (null == uomTarget)
            {
                throw new ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
            }

            _dataColumn = dataColumn;
            _variableRepresentation = variableRepresentation;
            _uomSource = uomSource;
            _uomTarget = uomTarget;
            _spatialLayer = spatialLayer;
        }

        /// <summary>
        /// Used only when a plain INumber is wrapped; Representation exposes the same object.
        /// </summary>
        public VariableRepresentation VariableRepresentation
        {
            get
            {
                return _variableRepresentation;
            }
            set
            {
                _variableRepresentation = value;
            }
        }

        public VariableNumber Value
        {
            get
            {
                // The as cast turns DBNull into null; the target unit is not applied to the
                // returned number here.
                return _spatialLayer.CurrentRow[_dataColumn.Ordinal] as VariableNumber;
            }
            set
            {
                if (null != (object)value)
                {
                    UnitType unitTypeSource = SourceUnitOfMeasure.UnitType;
                    // A null target unit counts as having no unit type.
                    UnitType unitTypeTarget = (TargetUnitOfMeasure == null) ? null : TargetUnitOfMeasure.UnitType;

                    // The unit types are compared by reference, and when they differ the target
                    // unit falls back to the source unit. This runs before the check below, so it
                    // takes effect even if the value is then rejected.
                    if ((object)unitTypeSource != (object)unitTypeTarget)
                    {
                        TargetUnitOfMeasure = SourceUnitOfMeasure;
                    }

                    // The value's own source unit must share the unit type of this column's source
                    // unit; the message reports both DomainID values.
                    if (unitTypeSource != value.SourceUnitOfMeasure.UnitType)
                    {
                        throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID, value.SourceUnitOfMeasure.UnitType.DomainID));
                    }
                    _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
                }
                else
                {
                    SetInvalid();
                }
            }
        }
            
        public Representation Representation
        {
            get
            {
                return _variableRepresentation;
            }
        }

        /// <summary>
        /// Defines the unit type that every write must carry.
        /// </summary>
        public UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomSource;
            }
            set
            {
                _uomSource = value;
            }
        }

        /// <summary>
        /// Within this class, only the Value setter changes it, resetting it to the source unit
        /// when the unit types differ.
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get
            {
                return _uomTarget;
            }
            set
            {
                _uomTarget = value;
            }
        }

        public INumber Number
        {
            get
            {
                return (INumber)Value;
            }
            set
            {
                if (null != (object)value)
                {
                    // Checked before wrapping, so a mismatched plain INumber throws before a
                    // VariableNumber is built; Value checks again afterwards.
                    if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                    {
                        throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID, value.SourceUnitOfMeasure.UnitType.DomainID));
                    }
                    if (value is VariableNumber)
                    {
                        Value = (VariableNumber)value;
                    }
                    else
                    {
                        // The wrap uses the current VariableRepresentation and a BaseNumber
                        // carrying the source value and unit.
                        Value = new VariableNumber(VariableRepresentation, new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure));
                    }
                }
                else
                {
                    SetInvalid();
                }
            }
        }

        public IValueType ValueType
        {
            get
            {
                return (IValueType)Value;
            }
            set
            {
                if (null != (object)value)
                {
                    // Only INumber values carry a unit type; non-null values that are not INumber
                    // end in the ArgumentException below.
                    if (value is INumber)
                    {
                        if (SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType)
                        {
                            throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID, ((INumber)value).SourceUnitOfMeasure.UnitType.DomainID));
                        }
                    }
                    if (value is VariableNumber)
                    {
                        Value = (VariableNumber)value;
                    }
                    else if (value is INumber)
                    {
                        Value = new VariableNumber(VariableRepresentation, new BaseNumber(((INumber)value).SourceValue, ((INumber)value).SourceUnitOfMeasure));
                    }
                    else
                    {
                        throw new ArgumentException(SpatialTools.ExpectedVariableNumber, SpatialTools.value);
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
            // A reference comparison with the DBNull.Value singleton that SetInvalid writes.
            return (System.DBNull.Value != _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
        }

        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value;
        }

        public VariableNumber GetValueAt(int row)
        {
            // Reads any row through the layer by column name; the as cast yields null for DBNull
            // or a cell that is not a VariableNumber.
            return _spatialLayer.GetValueAt(row, _dataColumn.ColumnName) as VariableNumber;
        }
        DataColumn _dataColumn;
        UnitOfMeasure _uomSource;
        UnitOfMeasure _uomTarget;
        VariableRepresentation _variableRepresentation;
        DefShapeLayerBase _spatialLayer;
	}
}
