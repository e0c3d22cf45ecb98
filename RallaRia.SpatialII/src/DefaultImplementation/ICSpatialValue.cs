using System;
using System.Collections;
using RallaRia.Exceptions;

namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Summary description for ValueIndex.
	/// </summary>
    abstract class ValueIndex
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
        /// <summary>
        /// A null entry marks a gap that starts at RowIndex.
        /// </summary>
        abstract public bool IsNull();
    }

    /// <summary>
    /// Setting a value at a row closes out the value index at that row.
    /// </summary>
    public abstract class ICSpatialValue
    {
        private DefShapeLayerBase _spatialLayer;
        private int _currentRowIndex = -1;
        private int _currentICValueIndex = -1;
        private ArrayList _values = new ArrayList();

        public ICSpatialValue(DefShapeLayerBase spatialLayer)
        {
            if (spatialLayer == null)
            {
                ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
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

        protected System.Collections.ArrayList Values
        {
            get { return _values; }
        }

        /// <summary>
        /// True when the current entry still covers rows after the current row, up to the next
        /// entry or the end of the layer.
        /// </summary>
        protected bool CurrentEntryCoversLaterRows()
        {
            long nextEntryRow = _currentICValueIndex + 1 < _values.Count ? ((ValueIndex)_values[_currentICValueIndex + 1]).RowIndex : _spatialLayer.ShapeCount;
            return nextEntryRow > _currentRowIndex + 1;
        }

        /// <summary>
        /// Before the current row takes a new value: later rows that the current entry still
        /// covers keep its value through restEntry, and an entry that starts at the current row is
        /// replaced by newEntry. True when it was replaced, so nothing is left to insert.
        /// </summary>
        internal bool ReplaceCurrentEntry(ValueIndex restEntry, ValueIndex newEntry)
        {
            if (CurrentEntryCoversLaterRows())
            {
                _values.Insert(_currentICValueIndex + 1, restEntry);
            }
            if (((ValueIndex)_values[_currentICValueIndex]).RowIndex != _currentRowIndex)
            {
                return false;
            }
            _values[_currentICValueIndex] = newEntry;
            return true;
        }

        /// <summary>
        /// True if there is not a break in data for this row, otherwise false.
        /// </summary>
        public bool IsValid()
        {
            // The value cursor must follow the layer; if the layer has moved without this object,
            // it throws.
            if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
            {
                ExceptionManager.Throw(
                    new System.ApplicationException(Strings.RowIndexDoesntMatch)
                    );
            }
            // -1 means no entry yet covers this row, which counts as a gap.
            if (CurrentICValueIndex == -1)
            {
                return false;
            }
            if (CurrentICValueIndex < 0 || CurrentICValueIndex >= _values.Count)
            {
                ExceptionManager.Throw(
                    new System.ApplicationException(Strings.ICIndexOutOfRange)
                    );
            }
            // The current entry must start at or before the current row.
            if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
            {
                ExceptionManager.Throw(
                    new System.ApplicationException(Strings.IncorrectICRowIndex)
                    );
            }
            return !((ValueIndex)Values[CurrentICValueIndex]).IsNull();
        }

        public void SetInvalid()
        {
            if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
            {
                ExceptionManager.Throw(
                    new System.ApplicationException(Strings.RowIndexDoesntMatch)
                    );
            }
            if (CurrentRowIndex < 0)
            {
                ExceptionManager.Throw(
                    new System.ApplicationException(Strings.NoCurrentRow)
                    );
            }
            // The first SetInvalid makes a gap entry from the current row onward.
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
                if (CurrentICValueIndex < 0 || CurrentICValueIndex >= _values.Count)
                {
                    ExceptionManager.Throw(
                        new System.ApplicationException(Strings.ICIndexOutOfRange)
                        );
                }
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
                {
                    ExceptionManager.Throw(
                        new System.ApplicationException(Strings.IncorrectICRowIndex)
                        );
                }
                // If the entry is already a gap, nothing is added; otherwise a gap is inserted
                // after it and becomes current.
                if (!((ValueIndex)Values[CurrentICValueIndex]).IsNull())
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
            _currentRowIndex++;
            // Advances to the next entry only once its starting row is reached; entries must be
            // sorted by RowIndex.
            while (_currentICValueIndex < _values.Count - 1
                && ((ValueIndex)_values[_currentICValueIndex + 1]).RowIndex <= _currentRowIndex)
            {
                _currentICValueIndex++;
            }
        }

        public void NewRow()
        {
            // A new row continues the last entry.
            _currentICValueIndex = _values.Count - 1;
            _currentRowIndex = _spatialLayer.CurrentShapeIndex;
        }

        abstract internal ValueIndex GetNullValueIndex();

        /// <summary>
        /// Creates a bookmark based on the current row index and ICValueIndex.
        /// </summary>
        /// <returns></returns>
        public DefSpatialValueBookmark GetBookmark()
        {
            return new DefSpatialValueBookmark(_currentRowIndex, _currentICValueIndex);
        }

        /// <summary>
        /// Restores the bookmark.
        /// </summary>
        /// <param name="bookmark"></param>
        public void RestoreBookmark(DefSpatialValueBookmark bookmark)
        {
            // The bookmark restores both indices together, so they stay consistent with each
            // other.
            _currentICValueIndex = bookmark.CurrentICValueIndex;
            _currentRowIndex = bookmark.CurrentRowIndex;
        }
    }
}
