/*
 * Holds one row of decoded values as a list of doubles, laid out by a shared BinaryColumns set
 * whose ValueIndex entries point into the list. Each slot must first be appended with AddValue,
 * which returns the new slot's index; only then can GetValue or SetValue address it.
 * BinaryObject.ProcessDelta updates slots through SetValue. Equality and hashing compare the text
 * from ToString, so two records are equal when their columns print the same names and values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace RallaRia.EIC.Models.GSx.FileParser
{

    public class BinaryRecord : ICloneable
    {
        #region data members
        BinaryColumns _binaryColumns;
        List<double> _values;        
        #endregion

        #region properties
        public BinaryColumns BinaryColumns
        {
            get { return _binaryColumns; }
            set { _binaryColumns = value; }
        }

        public List<double> Values
        {
            get { return _values; }
        }
        #endregion

        public BinaryRecord(BinaryColumns binaryColumns)
        {
            
            if (binaryColumns == null)
                throw new ArgumentNullException(Models.NullArgument);

            _binaryColumns = binaryColumns;
            // The 16 only presizes storage and Count starts at zero. SetValue on index 0 therefore
            // throws until AddValue has been called once.
            _values = new List<double>(16);

        }

        public double GetValue(int valueIndex)
        {
            return _values[valueIndex];
        }

        public void SetValue(int valueIndex, double rate)
        {
            _values[valueIndex] = rate;
        }

        public int AddValue(double rate)
        {
            _values.Add(rate);

            return _values.Count - 1;
        }

        public static bool operator ==(BinaryRecord record1, BinaryRecord record2)
        {
            // Equals calls ToString, which indexes Values by each column's ValueIndex. If a column
            // points past the list, the exception is caught here and the records compare unequal.
            try
            {
                // Two null records compare as equal; a null and a non-null record as unequal.
                if (((object)record1 == null) || (object)record2 == null)
                    return ReferenceEquals(record1, record2);
                else
                    return record1.Equals(record2);
            }
            catch
            {
                return false;
  
            }

        }

        public static bool operator !=(BinaryRecord record1, BinaryRecord record2)
        {
            return !(record1 == record2);

        }

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Comparison is by text, so two records built from different BinaryColumns objects are
            // still equal when they print the same names and values.
            return (obj.ToString() == ToString());
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (BinaryColumn column in this.BinaryColumns.Columns)
            {
                sb.AppendFormat("{0} {1} ", column.ValueName, this.Values[column.ValueIndex]);
               
            }
            return sb.ToString();
        }

        public object Clone()
        {
            // The clone shares the same BinaryColumns instance and appends the values into a new
            // list in the same order, so every ValueIndex stays valid.
            BinaryRecord record = new BinaryRecord(this.BinaryColumns);

            for (int i = 0; i < this._values.Count; i++)
            {
                record.AddValue(this._values[i]);
            }
            return record;
        }
    }
}
