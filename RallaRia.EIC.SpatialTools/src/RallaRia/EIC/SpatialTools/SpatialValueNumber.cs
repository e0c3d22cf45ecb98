/*
 * Reads and writes one DataTable column of the layer's current row as a BaseNumber with unit-type
 * checking. Every write path ends in the Value setter, and a null input clears the cell to DBNull
 * instead. A write is rejected when the incoming number's unit type differs from the source unit's
 * type. Number and ValueType accept any INumber and wrap it in a new BaseNumber first. All reads
 * and writes go through CurrentRow, so the layer must be positioned on the intended row before any
 * access.
 */
using System;
using System.Data;
using System.Globalization;

using RallaRia.UnitSystem;
using RallaRia.EIC.SpatialTools.Interfaces;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// This class implements an ISpatialValueNumber interface for the shape layers.
    /// </summary>
    public class SpatialValueNumber : ISpatialValueNumber
    {
        #region Member Variables

        private DataColumn _dataColumn;
        /// <summary>
        /// Both units are required by the constructor but can be replaced later through the
        /// properties.
        /// </summary>
        private UnitOfMeasure _uomSource;
        private UnitOfMeasure _uomTarget;
        private DefShapeLayerBase _spatialLayer;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for the spatial value number.
        /// </summary>
        /// <param name="spatialLayer"></param>
        /// <param name="dataColumn"></param>
        /// <param name="uomSource"></param>
        /// <param name="uomTarget"></param>
        public SpatialValueNumber(DefShapeLayerBase spatialLayer, DataColumn dataColumn, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
        {
            // A null layer throws ArgumentException, while the other null arguments throw
            // ArgumentNullException.
            if (null == spatialLayer)
            {
                throw new System.ArgumentException(SpatialTools.SpatialLayer);
            }
            
            if (null == dataColumn)
            {
                throw new System.ArgumentNullException(SpatialTools.DataColumn);
            }

            if (null == uomSource)
            {
                throw new System.ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
            }

            if (null == uomTarget)
            {
                throw new System.ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
            }

            _dataColumn = dataColumn;
            _uomSource = uomSource;
            _uomTarget = uomTarget;

            _spatialLayer = spatialLayer;
        }
        #endregion

        #region ISpatialValueNumber Members

        /// <summary>
        /// This method gets or sets the ISpatialValueNumber object.
        /// </summary>
        public BaseNumber Value
        {
            get
            {
                // The as cast gives null when the cell holds DBNull or any object that is not a
                // BaseNumber, so an invalid cell reads as null.
                return _spatialLayer.CurrentRow[_dataColumn.Ordinal] as BaseNumber;
            }
            set
            {
                if (value != null)
                {
                    // A target unit that is null or of a different unit type than the source is
                    // reset to the source unit before storing.
                    if ((TargetUnitOfMeasure == null) || ((SourceUnitOfMeasure.UnitType != TargetUnitOfMeasure.UnitType)))
                    {
                        TargetUnitOfMeasure = SourceUnitOfMeasure;
                    }

                    // Only the unit type is compared, not the unit itself, so a number in another
                    // unit of the same type is stored as given, with no conversion.
                    if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                    {
                        throw new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID,
                                                                     value.SourceUnitOfMeasure.UnitType.DomainID));
                    }

                    _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
                }
                else
                    SetInvalid();
            }

        }

        /// <summary>
        /// This method gets or sets the source unit of measure.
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
        /// This method gets or sets the target unit of measure.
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

        #endregion

        #region ISpatialValueUomNumber Members

        /// <summary>
        /// This method gets or sets the number.
        /// </summary>
        public INumber Number
        {
            get
            {
                return this.Value;
            }
            set
            {
                if (value != null)
                {
                    // Checked before wrapping; the Value setter then runs the same check again.
                    if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                    {
                        throw new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID,
                                                                     value.SourceUnitOfMeasure.UnitType.DomainID));
                    }

                    if (value is BaseNumber)
                    {
                        Value = (BaseNumber)value;
                    }
                    else
                    {
                        // A non-BaseNumber INumber is copied into a new BaseNumber from its source
                        // value and source unit.
                        Value = new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure);
                    }
                }
                else
                {
                    SetInvalid();
                }
            }
        }

        #endregion

        #region ISpatialValueType Members

        /// <summary>
        /// This method gets or sets the ISpatialValueType.
        /// </summary>
        public IValueType ValueType
        {
            // Returns the BaseNumber from Value, or null when the cell is empty.
            get { return this.Value; }
            set
            {
                if (value != null)
                {
                    // Only INumber values get the unit-type check; any other non-null IValueType
                    // reaches the ArgumentException below.
                    if (value is INumber)
                    {
                        if (SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType)
                        {
                            throw new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType,
                                                                         SourceUnitOfMeasure.UnitType.DomainID,
                                                                         ((INumber)value).SourceUnitOfMeasure.UnitType.DomainID));
                        }
                    }

                    if (value is BaseNumber)
                    {
                        Value = (BaseNumber)value;
                    }
                    else if (value is INumber)
                    {
                        Value = new BaseNumber(((INumber)value).SourceValue, ((INumber)value).SourceUnitOfMeasure);
                    }
                    else
                    {
                        throw new System.ArgumentException(SpatialTools.ExpectedBaseNumber, SpatialTools.value);
                    }
                }
                else
                    SetInvalid();
            }
        }

        #endregion

        #region ISpatialValue Members
        /// <summary>
        /// This method checks the validity of the ISpatialValueNumber value.
        /// </summary>
        public bool IsValid()
        {
            // Valid means the cell holds anything but DBNull; a non-BaseNumber object counts as
            // valid even though Value reads it as null.
            return DBNull.Value != _spatialLayer.CurrentRow[_dataColumn.Ordinal];
        }

        /// <summary>
        /// This method sets the value of the ISpatialValue number as invalid.
        /// </summary>
        public void SetInvalid()
        {
            _spatialLayer.CurrentRow[_dataColumn.Ordinal] = DBNull.Value;
        }

        #endregion

        public BaseNumber GetValueAt(int row)
        {
            // Reads a row by index through the layer and by this column's name, independent of the
            // current row; contents that are not a BaseNumber give null.
            return _spatialLayer.GetValueAt(row, _dataColumn.ColumnName) as BaseNumber;
        }
    }
}
