/*
 * Stores one integer per shape row of a layer as a run list: each entry in Values has a start row
 * and covers every row up to the next entry's start row or, for the last entry, up to the layer's
 * ShapeCount. Value reads and writes the entry at CurrentICValueIndex, which must be the run
 * holding CurrentRowIndex. Writing a different value splits that run so that only the current row
 * changes.
 */
using System;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public partial class SpatialICValueInt32 : ICSpatialValue, ISpatialValueInt32
	{
		public SpatialICValueInt32(DefShapeLayerBase spatialLayer) : base(spatialLayer)
		{
		}

        public int Value
        {
            get
            {
                // Both accessors need the layer's current shape to be the row this value is
                // positioned on, and the cursor to point at a run that starts at or before that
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
                // A run marked as missing reads as 0, because the missing-value constructor stores
                // 0 as the number.
                return ((Int32ValueIndex)Values[CurrentICValueIndex]).Number;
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
                if (Values.Count == 0)
                {
                    Values.Add(new Int32ValueIndex(CurrentRowIndex, value));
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
                // Nothing changes when the run already holds this value; a missing run always
                // counts as different, even against 0.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull() || ((Int32ValueIndex)Values[CurrentICValueIndex]).Number != value)
                {
                    // Example: with ShapeCount 10, Values [(0,5)], cursor 0 and current row 3,
                    // writing 7 first inserts (4,5), then inserts (3,7) before it, giving
                    // [(0,5),(3,7),(4,5)] with the cursor moved to 1.
                    Int32ValueIndex oldIndex = (Int32ValueIndex)Values[CurrentICValueIndex];
                    // Later rows that the old run still covers keep the old value.
                    if ((CurrentICValueIndex + 1 < Values.Count ? ((ValueIndex)Values[CurrentICValueIndex + 1]).RowIndex : SpatialLayer.ShapeCount) > CurrentRowIndex + 1)
                    {
                        // A missing old run stays missing in the copied tail.
                        Values.Insert(CurrentICValueIndex + 1, oldIndex.IsNull() ? new Int32ValueIndex(CurrentRowIndex + 1) : new Int32ValueIndex(CurrentRowIndex + 1, oldIndex.Number));
                    }
                    // A run that starts at the current row is replaced in place instead, so
                    // [(0,5),(4,9)] at row 0 becomes [(0,7),(1,5),(4,9)] after writing 7.
                    if (oldIndex.RowIndex == CurrentRowIndex)
                    {
                        Values[CurrentICValueIndex] = new Int32ValueIndex(CurrentRowIndex, value);
                        return;
                    }
                    Values.Insert(CurrentICValueIndex + 1, new Int32ValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex += 1;
                }
            }
        }

        internal override ValueIndex GetNullValueIndex()
        {
            return new Int32ValueIndex(CurrentRowIndex);
        }
             internal class Int32ValueIndex : ValueIndex
        {
            int _number;
            /// <summary>
            /// Tells a missing cell from a stored 0, since _number is 0 in both cases.
            /// </summary>
            bool _isNull;

            internal Int32ValueIndex(int rowIndex, int number)
                : base(rowIndex)
            {
                RowIndex = rowIndex;
                _number = number;
                _isNull = false;
            }

            internal Int32ValueIndex(int rowIndex)
                :base(rowIndex)
            {
                RowIndex = rowIndex;
                _number = 0;
                _isNull = true;
            }

            public int Number
            {
                get
                {
                    return _number;
                }
            }

            public override bool IsNull()
            {
                return _isNull;
            }
        }

	}
}
