/*
 * Stores a unit-carrying number per shape as a BaseNumber object in a column of the layer's
 * current row, and keeps a source and a target unit of measure. The three setters, Value, Number
 * and ValueType, accept ever looser inputs. Each rejects a unit whose unit type differs from the
 * source unit's, turns the input into a BaseNumber and stores it through Value. A null input
 * becomes SetInvalid, which writes a database null. Reads return the stored object with no unit
 * conversion, and IsValid and GetValueAt query the same column.
 */
using System;
using System.Data;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for SpatialValueNumber.
	/// </summary>
    public class SpatialValueNumber : ISpatialValueNumber
    {
        DataColumn _dataColumn;
        RallaRia.UnitSystem.UnitOfMeasure _uomSource;
        RallaRia.UnitSystem.UnitOfMeasure _uomTarget;
        DefShapeLayerBase _spatialLayer;

        public SpatialValueNumber(DefShapeLayerBase spatialLayer, DataColumn dataColumn,
            RallaRia.UnitSystem.UnitOfMeasure uomSource, RallaRia.UnitSystem.UnitOfMeasure uomTarget)
        {
            if (spatialLayer == null)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
            }
            if (dataColumn == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn));
            }
            if (uomSource == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.SourceUnitOfMeasure));
            }
            if (uomTarget == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.TargetUnitOfMeasure));
            }
            _dataColumn = dataColumn;
            _uomSource = uomSource;
            _uomTarget = uomTarget;
            _spatialLayer = spatialLayer;
        }

        /// <summary>
        ///VAlue, shortcut for Number
        /// </summary>
        public RallaRia.UnitSystem.BaseNumber Value
        {
            get
            {
                // The as cast gives null instead of throwing when the cell holds DBNull or any
                // non-BaseNumber object, so a null result means this row has no usable value.
                return _spatialLayer.CurrentRow[_dataColumn.Ordinal] as BaseNumber;
            }
            set
            {
                if (value != null)
                {
                    // If the target unit is missing or measures another kind of quantity than the
                    // source, it is reset to the source unit. Storing a value can therefore change
                    // TargetUnitOfMeasure as a side effect.
                    if (TargetUnitOfMeasure == null || SourceUnitOfMeasure.UnitType != TargetUnitOfMeasure.UnitType)
                    {
                        TargetUnitOfMeasure = SourceUnitOfMeasure;
                    }
                    // Only the unit type must match, not the exact unit. A value in another unit
                    // of the same type is accepted and stored as given, without conversion to the
                    // source unit.
                    if (this.SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                    {
                        ExceptionManager.Throw(new System.ApplicationException(
                            String.Format(CultureInfo.CurrentCulture, Strings.InvalidUnitType,
                            SourceUnitOfMeasure.UnitType.DomainID, value.SourceUnitOfMeasure.UnitType.DomainID)));
                    }
                    // The BaseNumber object itself goes into the cell, not its numeric value,
                    // which is why the getter casts the cell back to BaseNumber.
                    _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
                }
                else
                {
                    // Assigning null is the same as calling SetInvalid.
                    SetInvalid();
                }
            }
        }

        /// <summary>
        /// The unit of measure as the data is coming in
        /// </summary>
        public RallaRia.UnitSystem.UnitOfMeasure SourceUnitOfMeasure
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
        /// The unit of measure as the data is leaving the object (converted to this system)
        /// </summary>
        public RallaRia.UnitSystem.UnitOfMeasure TargetUnitOfMeasure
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

        /// <summary>
        ///VAlue, shortcut for Number
        /// </summary>
        public RallaRia.UnitSystem.INumber Number
        {
            get
            {
                return this.Value;
            }
            set
            {
                if (value != null)
                {
                    // The unit type check runs here too, so a mismatched number that is not a
                    // BaseNumber fails before a copy is built.
                    if (this.SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                    {
                        ExceptionManager.Throw(new System.ApplicationException(
                            String.Format(CultureInfo.CurrentCulture, Strings.InvalidUnitType,
                            this.SourceUnitOfMeasure.UnitType.DomainID, value.SourceUnitOfMeasure.UnitType.DomainID)));
                    }
                    if (value is BaseNumber)
                    {
                        this.Value = (BaseNumber)value;
                    }
                    else
                    {
                        // Other INumber implementations are copied into a new BaseNumber from
                        // their source value and unit, so only BaseNumber objects reach the cell.
                        this.Value = new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure);
                    }
                }
                else
                {
                    SetInvalid();
                }
            }
        }

        /// <summary>
        ///VAlue, shortcut for Number
        /// </summary>
        public RallaRia.UnitSystem.IValueType ValueType
        {
            get
            {
                return this.Value;
            }
            set
            {
                if (value != null)
                {
                    // Only INumber values are checked for unit type here. Any other IValueType
                    // passes this check and is rejected further down.
                    if (value is INumber &&
                          this.SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType)
                    {
                        ExceptionManager.Throw(new System.ApplicationException(
                            String.Format(CultureInfo.CurrentCulture, Strings.InvalidUnitType,
                            this.SourceUnitOfMeasure.UnitType.DomainID, ((INumber)value).SourceUnitOfMeasure.UnitType.DomainID)));
                    }
                    if (value is BaseNumber)
                    {
                        this.Value = (BaseNumber)value;
                    }
                    else if (value is INumber)
                    {
                        this.Value = new BaseNumber(((INumber)value).SourceValue, ((INumber)value).SourceUnitOfMeasure);
                    }
                    else
                    {
                        // A value type that is not numeric throws instead of storing anything.
                        ExceptionManager.Throw(new ArgumentException(Strings.ExpectedBaseNumber, Strings.value));
                    }
                }
                else
                {
                    SetInvalid();
                }

            }
        }

        /// <summary>
        /// True if there is not a break in data for this row, otherwise false.
        /// </summary>
        public bool IsValid()
        {
            // Only a database null counts as invalid. A cell holding some other non-BaseNumber
            // object passes this test even though Value returns null for it.
            return !(System.DBNull.Value == _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
        }

        /// <summary>
        /// SetInvalid
        /// </summary>
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value;
        }

        /// <summary>
        /// Reads the given row through the layer by column name instead of using the current row.
        /// Any result that is not a BaseNumber comes back as null.
        /// </summary>
        public BaseNumber GetValueAt(int row)
        {
            return _spatialLayer.GetValueAt(row, _dataColumn.ColumnName) as BaseNumber;
        }
    }
}
