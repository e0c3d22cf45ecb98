/*
 * Holds one VariableNumber per shape row as runs in Values, each entry starting at a row and
 * covering rows up to the next entry or ShapeCount, and ties them to a VariableRepresentation and
 * a pair of units. Value is the core accessor: reads return null for a missing run or hand out the
 * stored number with the target unit applied, and writes check the unit type, then split or
 * replace runs so that only the current row changes. Number and ValueType wrap other INumber
 * values into a VariableNumber built from VariableRepresentation and a new BaseNumber. All null
 * writes go to SetInvalid.
 */
using System;
using System.Globalization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public partial class SpatialICValueRepresentationNumber : ICSpatialValue, ISpatialValueRepresentationNumber
	{
        /// <summary>
        /// All three arguments are required; the representation is used when plain INumber values
        /// are wrapped.
        /// </summary>
        public SpatialICValueRepresentationNumber(DefShapeLayerBase spatialLayer, VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget) : base(spatialLayer)
        {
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

            _uomSource = uomSource;
            _uomTarget = uomTarget;
            _variableRepresentation = variableRepresentation;
        }

        /// <summary>
        /// Read when Number or ValueType wraps a plain INumber, so changing it affects only later
        /// wraps, not stored numbers.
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
                // A read needs the layer's current shape to equal the row this value is positioned
                // on, CurrentICValueIndex inside Values, and a run that starts no later than that
                // row.
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
                {
                    throw new ApplicationException(SpatialTools.RowIndexDoesntMatch);
                }
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count))
                {
                    throw new ApplicationException(SpatialTools.ICIndexOutOfRange);
                }
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
                {
                    throw new ApplicationException(SpatialTools.IncorrectICRowIndex);
                }
                // The missing case returns before the unit is set, since the stored number is null
                // there.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull())
                {
                    return null;
                }
                ((VariableNumberValueIndex)Values[CurrentICValueIndex]).Number.TargetUnitOfMeasure = _uomTarget;
                // The target unit was just written onto the object held in the run, and that
                // object is what gets returned.
                return ((VariableNumberValueIndex)Values[CurrentICValueIndex]).Number;
            }
            set
            {
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
                {
                    throw new ApplicationException(SpatialTools.RowIndexDoesntMatch);
                }
                if (CurrentRowIndex < 0)
                {
                    throw new ApplicationException(SpatialTools.NoCurrentRow);
                }
                // A reference test through object, so no == overload on VariableNumber is used;
                // null marks the cell missing.
                if (null == (object)value)
                {
                    SetInvalid();
                    return;
                }
                // Checked before the empty case, so the very first write must also match the
                // source unit's unit type.
                if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                {
                    throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID, value.SourceUnitOfMeasure.UnitType.DomainID));
                }
                if (Values.Count == 0)
                {
                    Values.Add(new VariableNumberValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex = 0;
                    return;
                }
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count))
                {
                    throw new ApplicationException(SpatialTools.ICIndexOutOfRange);
                }
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
                {
                    throw new ApplicationException(SpatialTools.IncorrectICRowIndex);
                }
                // Nothing is written when Compare reports the stored number equal; a missing run
                // always differs.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull() || ((VariableNumberValueIndex)Values[CurrentICValueIndex]).Number.Compare(value) != 0)
                {
                    ValueIndex oldIndex = (ValueIndex)Values[CurrentICValueIndex];
                    // Later rows that the old run still covers keep the old value.
                    if ((CurrentICValueIndex + 1 < Values.Count ? ((ValueIndex)Values[CurrentICValueIndex + 1]).RowIndex : SpatialLayer.ShapeCount) > CurrentRowIndex + 1)
                    {
                        // The tail copy keeps the old number, null included, from CurrentRowIndex
                        // + 1 up to the old run's end.
                        Values.Insert(CurrentICValueIndex + 1, new VariableNumberValueIndex(CurrentRowIndex + 1, ((VariableNumberValueIndex)oldIndex).Number));
                    }
                    // Example: with Values [(0,a),(3,c)], cursor 0 and current row 1, writing b:
                    // the boundary 3 is above 2, so (2,a) is inserted; the run starts at 0, so
                    // (1,b) is inserted at index 1, giving [(0,a),(1,b),(2,a),(3,c)] with cursor
                    // 1.
                    if (oldIndex.RowIndex == CurrentRowIndex)
                    {
                        Values[CurrentICValueIndex] = new VariableNumberValueIndex(CurrentRowIndex, value);
                        return;
                    }
                    Values.Insert(CurrentICValueIndex + 1, new VariableNumberValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex += 1;
                }
            }
        }

        /// <summary>
        /// Exposes the same object as VariableRepresentation, typed as the base Representation.
        /// </summary>
        public Representation Representation
        {
            get
            {
                return _variableRepresentation;
            }
        }

        /// <summary>
        /// Defines the unit type that every write through Value, Number or ValueType must carry.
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
        /// Applied to the stored number on each non-missing read of Value.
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
                // Missing runs come back as null.
                return (INumber)Value;
            }
            set
            {
                if (null != (object)value)
                {
                    // Checked before wrapping, so a mismatch throws even for a value that is
                    // already a VariableNumber; Value checks again.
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
                    // Only INumber values have a unit type to compare; other non-null values reach
                    // the ArgumentException below.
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

        /// <summary>
        /// Gives an entry with a null number, which IsNull reports as missing.
        /// </summary>
        internal override ValueIndex GetNullValueIndex()
        {
            return new VariableNumberValueIndex(CurrentRowIndex, null);
        }

        UnitOfMeasure _uomSource;
        UnitOfMeasure _uomTarget;
        VariableRepresentation _variableRepresentation;

        /// <summary>
        /// A run entry; a null VariableNumber marks the run as missing.
        /// </summary>
        internal class VariableNumberValueIndex : ValueIndex
        {
            VariableNumber _number;

            internal VariableNumberValueIndex(int rowIndex, VariableNumber number)
                : base(rowIndex)
            {
                _number = number;
            }

            public VariableNumber Number
            {
                get
                {
                    return _number;
                }
            }

            public override bool IsNull()
            {
                return (null == (object)Number);
            }
        }
    }
}
