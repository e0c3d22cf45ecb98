/*
 * Holds one row of named values: a Hashtable maps each column name to its value, and a Dictionary
 * records the position at which each name was first set, so a value can be read by name, by
 * SpatialValueType or by position in first-set order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.GISGeneral
{
    #region ColumnData

    /// <summary>
    /// Internally, <see cref="AggregatedData"/> consists of a <see cref="ArrayList"/> of ColumnData objects.
    /// </summary>
    public class ColumnData
    {
        private Hashtable _columnValues = new Hashtable ();
        /// <summary>
        /// Keys run 0, 1, 2 and so on in first-set order, because a new name is stored under the
        /// current count; setting a known name again keeps its slot.
        /// </summary>
        private Dictionary<int, string> _nameIndex = new Dictionary<int, string>();

        public object this[SpatialValueType columnName]
        {
            // The key is the enum's ToString, so this indexer and the string indexer share the
            // same entries.
            get { return _columnValues[columnName.ToString()]; }
            set 
            {
                if (!_columnValues.Contains(columnName.ToString()))
                {
                    _nameIndex.Add(_nameIndex.Count, columnName.ToString());
                    
                }
                _columnValues[columnName.ToString()] = value;
            }
        }

        public object this[string columnName]
        {
            get { return _columnValues[columnName]; }
            set 
            {
                if (!_columnValues.Contains(columnName))
                {
                    _nameIndex.Add(_nameIndex.Count, columnName);
                }
                _columnValues[columnName] = value; 
            }
        }

        public object this[int index]
        {
            get { 
                // An index with no recorded name makes the Dictionary throw KeyNotFoundException
                // rather than return null.
                string columnName = _nameIndex[index];
                return this[columnName]; 
            }
        }
        /// <summary>
        /// Gets the number of columns in the ColumnData object.
        /// </summary>
        public int Count
        {
            get{return _columnValues.Count;}
        }

        public string GetName(int index)
        {
            return _nameIndex[index];
        }
    }

    #endregion

}
