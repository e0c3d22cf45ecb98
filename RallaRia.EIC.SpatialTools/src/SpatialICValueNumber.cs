/*
 * Keeps one measured number per shape row as runs in Values, the same way as the integer variant:
 * each entry starts at a row and covers rows until the next entry or ShapeCount. Writes are
 * checked against the source unit's unit type, and reads hand the number out with the target unit
 * of measure applied. Number and ValueType accept other INumber implementations by copying their
 * source value and unit into a new BaseNumber before passing it to Value. Every null write goes to
 * SetInvalid.
 */
using System;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public partial class SpatialICValueNumber : ICSpatialValue, ISpatialValueNumber
	{
		public SpatialICValueNumber(DefShapeLayerBase spatialLayer, UnitOfMeasure uomSource, UnitOfMeasure uomTarget) : base(spatialLayer)
		{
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
		}

        public BaseNumber Value
        {
            get
            {
                // A read needs the layer's current shape to be the row this value is positioned
                // on, a cursor inside Values, and a run that starts no later than that row.
                if(SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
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
                // A missing cell is reported as a null number.
                if (!((ValueIndex)Values[CurrentICValueIndex]).IsNull())
                {
                    ((BaseNumberValueIndex)Values[CurrentICValueIndex]).Number.TargetUnitOfMeasure = _uomTarget;
                }
                // Setting TargetUnitOfMeasure above changes the object held in the run, and that
                // same object is returned.
                return ((BaseNumberValueIndex)Values[CurrentICValueIndex]).Number;
            }
            set
            {
                if(SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
                {
                    throw new ApplicationException(SpatialTools.RowIndexDoesntMatch);
                }
                if (CurrentRowIndex < 0)
                {
                    throw new ApplicationException(SpatialTools.NoCurrentRow);
                }
                // Casting to object makes this a reference null test that skips any == overload on
                // BaseNumber; a null write marks the cell missing through SetInvalid.
                if (null == (object)value)
                {
                    SetInvalid();
                    return;
                }
                // The unit type check runs before the first-write case, so even the first value
                // must match; a mismatch reports both DomainID values.
                if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType)
                {
                    throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID, value.SourceUnitOfMeasure.UnitType.DomainID));
                }
                if (Values.Count == 0)
                {
                    Values.Add(new BaseNumberValueIndex(CurrentRowIndex, value));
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
                // Compare returning 0 means the run already holds an equal number, and nothing is
                // written.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull() || ((BaseNumberValueIndex)Values[CurrentICValueIndex]).Number.Compare(value) != 0)
                {
                    ValueIndex oldIndex = (ValueIndex)Values[CurrentICValueIndex];
                    // Later rows that the old run still covers keep the old value.
                    if ((CurrentICValueIndex + 1 < Values.Count ? ((ValueIndex)Values[CurrentICValueIndex + 1]).RowIndex : SpatialLayer.ShapeCount) > CurrentRowIndex + 1)
                    {
                        // The copied old number may be null, and a null number gives a missing
                        // entry, so a missing run stays missing after the split.
                        Values.Insert(CurrentICValueIndex + 1, new BaseNumberValueIndex(CurrentRowIndex + 1, ((BaseNumberValueIndex)oldIndex).Number));
                    }
                    // Example: with ShapeCount 6, Values [(0,a)] and current row 5, no tail is
                    // inserted because the boundary 6 is not above 6; (5,b) is then inserted at
                    // index 1 and the cursor moves to 1.
                    if (oldIndex.RowIndex == CurrentRowIndex)
                    {
                        Values[CurrentICValueIndex] = new BaseNumberValueIndex(CurrentRowIndex, value);
                        return;
                    }
                    Values.Insert(CurrentICValueIndex + 1, new BaseNumberValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex += 1;
                }
            }
        }

        /// <summary>
        /// Changing the source unit changes which unit type later writes must carry; numbers
        /// already stored are not touched.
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
        /// Takes effect on the next read, when it is set on the number being returned.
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
                return (BaseNumber)Value;
            }
            set
            {
                if (null != (object)value)
                {
                    // Any other INumber is rebuilt from its source value and source unit, and
                    // Value then checks its unit type.
                    if (value is BaseNumber)
                    {
                        Value = (BaseNumber)value;
                    }
                    else
                    {
                        Value = new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure);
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
                    // The unit type is checked here as well, so a mismatched INumber throws before
                    // it is rebuilt; a non-null value that is not an INumber fails with
                    // ArgumentException below.
                    if (value is INumber)
                    {
                        if (SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType)
                        {
                            throw new ApplicationException(String.Format(CultureInfo.CurrentCulture, SpatialTools.InvalidUnitType, SourceUnitOfMeasure.UnitType.DomainID, ((INumber)value).SourceUnitOfMeasure.UnitType.DomainID));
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
                        throw new ArgumentException(SpatialTools.ExpectedBaseNumber, SpatialTools.value);
                    }
                }
                else
                {
                    SetInvalid();
                }
            }
        }

        /// <summary>
        /// Gives an entry whose number is null, which IsNull reports as missing.
        /// </summary>
        internal override ValueIndex GetNullValueIndex()
        {
             return new BaseNumberValueIndex(CurrentRowIndex, null);
        }       
        UnitOfMeasure _uomSource;
        UnitOfMeasure _uomTarget;

        /// <summary>
        /// A run entry whose missing state is a null BaseNumber.
        /// </summary>
        internal class BaseNumberValueIndex : ValueIndex
        {
            BaseNumber _number;

            internal BaseNumberValueIndex(int rowIndex, BaseNumber number)
                : base(rowIndex)
            {
                _number = number;
            }

            public BaseNumber Number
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
