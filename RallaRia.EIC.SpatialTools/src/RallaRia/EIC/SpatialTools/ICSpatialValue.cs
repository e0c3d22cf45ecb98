/*
 * Keeps per-row values for a shape layer as a run-length list: each ValueIndex entry starts at its
 * RowIndex and covers every later row until the next entry begins. A row cursor walks the layer's
 * rows in step with an index into that list. IsValid and SetInvalid require the layer's
 * CurrentShapeIndex to match the cursor's row. Subclasses supply the entry type, including the
 * null entry.
 */
using System.Collections;

namespace RallaRia.EIC.SpatialTools
{
    /// <summary>
    /// One run in the list; IsNull tells whether the run stands for no value.
    /// </summary>
    internal abstract class ValueIndex
    {
        private int _rowIndex;

        internal ValueIndex(int rowIndex)
        {
            _rowIndex = rowIndex;
        }

        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        public abstract bool IsNull();
    }

    /// <summary>
    /// ICValue - Index Cached Value.
    /// The class caches an object associated to the Shape. The 
    /// object can be either a number or vector. 
    /// </summary>
    public abstract class ICSpatialValue
    {
        private DefShapeLayerBase _spatialLayer;

        /// <summary>
        /// -1 on either index means no row or no entry is current.
        /// </summary>
        private int _currentRowIndex = -1;
        private int _currentICValueIndex = -1;
        private ArrayList _values = new ArrayList();

        internal abstract ValueIndex GetNullValueIndex();

        public ICSpatialValue(DefShapeLayerBase spatialLayer)
        {
            if (null == spatialLayer)
            {
                throw new System.ArgumentException(SpatialTools.SpatialLayer);
            }

            _currentRowIndex = spatialLayer.CurrentShapeIndex;
            _spatialLayer = spatialLayer;
        }

        protected DefShapeLayerBase SpatialLayer
        {
            get { return _spatialLayer; }
        }

        protected int CurrentRowIndex
        {
            get { return _currentRowIndex; }
        }

        protected int CurrentICValueIndex
        {
            get { return _currentICValueIndex; }
            set { _currentICValueIndex = value; }
        }

        protected ArrayList Values
        {
            get { return _values; }
        }

        /// <summary>
        /// Throws when the layer has moved to a different shape than this cursor's row, when the
        /// index is outside the list, or when the indexed run starts after the current row; an
        /// unset index just reads as no value.
        /// </summary>
        public bool IsValid()
        {
            if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
            {
                throw new System.ApplicationException(SpatialTools.RowIndexDoesntMatch);
            }

            if (CurrentICValueIndex == -1)
            {
                return false;
            }

            if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count))
            {
                throw new System.ApplicationException(SpatialTools.ICIndexOutOfRange);
            }

            if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
            {
                throw new System.ApplicationException(SpatialTools.IncorrectICRowIndex);
            }

            return (!(((ValueIndex)Values[CurrentICValueIndex]).IsNull()));
        }

        public void SetInvalid()
        {
            if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
            {
                throw new System.ApplicationException(SpatialTools.RowIndexDoesntMatch);
            }

            if (CurrentRowIndex < 0)
            {
                throw new System.ApplicationException(SpatialTools.NoCurrentRow);
            }

            if (Values.Count == 0)
            {
                Values.Add(GetNullValueIndex());
                CurrentICValueIndex = 0;
            }
            else
            {
                // -1 means no entry covers the current row yet, so it already reads as invalid.
                if (CurrentICValueIndex == -1)
                {
                    return;
                }

                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count))
                {
                    throw new System.ApplicationException(SpatialTools.ICIndexOutOfRange);
                }

                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
                {
                    throw new System.ApplicationException(SpatialTools.IncorrectICRowIndex);
                }

                // A non-null run is split by inserting a null entry right after it; a run that is
                // already null is left as it is.
                if (!(((ValueIndex)Values[CurrentICValueIndex]).IsNull()))
                {
                    Values.Insert(CurrentICValueIndex + 1, GetNullValueIndex());
                    CurrentICValueIndex++;
                }
            }
        }

        public void ResetRow()
        {
            _currentRowIndex = -1;
            _currentICValueIndex = -1;
        }

        public void MoveToNextRow()
        {
            // Example: with entries starting at rows 0, 5 and 9 and the index on 0, moving to row
            // 5 steps the index to 1, and rows 6 to 8 keep it there.
            _currentRowIndex++;
            // Advances to the last entry whose start row the row has reached.
            while ((_currentICValueIndex < _values.Count - 1) && (((ValueIndex)_values[_currentICValueIndex + 1]).RowIndex <= _currentRowIndex))
            {
                _currentICValueIndex++;
            }
        }

        public void NewRow()
        {
            // Points at the last entry, so an appended row is covered by the newest run, and takes
            // the row number from the layer.
            _currentICValueIndex = _values.Count - 1;
            _currentRowIndex = _spatialLayer.CurrentShapeIndex;
        }

        public DefSpatialValueBookmark GetBookmark()
        {
            // Both indices are saved together so that RestoreBookmark puts the row and entry back
            // in a matching state.
            return new DefSpatialValueBookmark(_currentRowIndex, _currentICValueIndex);
        }

        public void RestoreBookmark(DefSpatialValueBookmark bookmark)
        {
            _currentICValueIndex = bookmark.CurrentICValueIndex;
            _currentRowIndex = bookmark.CurrentRowIndex;
        }
    }
}
