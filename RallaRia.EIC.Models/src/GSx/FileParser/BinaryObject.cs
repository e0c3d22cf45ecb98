using System;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    /// <summary>
    /// Holds a running rate that ProcessDelta moves by scaled deltas and writes back into the
    /// parser's current record.
    /// </summary>
    public class BinaryObject
    {
        double _baseRate;
        double _scaleFactor;
        double _currentRate;
        int _rateId;
        BinaryColumn _binaryColumn;
        int _index;

        /// <summary>
        /// This object represents the object in the binary file.
        /// </summary>
        /// <param name="rateId">rate id</param>
        /// <param name="baseRate">base rate</param>
        /// <param name="scaleFactor">scale factor</param>
        /// <param name="currentRate">current rate</param>
        /// <param name="binaryColumn">binary column</param>
        /// <param name="index">index</param>
        public BinaryObject(
            int rateId,
            double baseRate,
            double scaleFactor,
            double currentRate,
            BinaryColumn binaryColumn,
            int index)
        {
            _rateId = rateId;
            _baseRate = baseRate;
            _scaleFactor = scaleFactor;
            _currentRate = currentRate;
            _binaryColumn = binaryColumn;
            _index = index;
        }


        /// <summary>
        /// Get the rate id
        /// </summary>
        public int RateId
        {
            get { return _rateId; }
        }

        /// <summary>
        /// Get/set the base rate
        /// </summary>
        public double BaseRate
        {
            get { return _baseRate; }
            set { _baseRate = value; }
        }

        /// <summary>
        /// Get/set the scale factor
        /// </summary>
        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set { _scaleFactor = value; }
        }

        public double CurrentRate
        {
            get { return _currentRate; }
            set { _currentRate = value; }
        }

        /// <summary>
        /// Get/set the global column information
        /// </summary>
        public BinaryColumn BinaryColumn
        {
            get { return _binaryColumn; }
            set { _binaryColumn = value; }
        }

        /// <summary>
        /// Get the index
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// This is used to process a delta
        /// </summary>
        /// <param name="delta">delta to add</param>
        /// <param name="binaryParser">binary parser</param>
        /// <returns>result</returns>
        public double ProcessDelta(short delta, Parser.BinaryParser binaryParser)
        {
            if (binaryParser == null)
                throw new ArgumentNullException(Models.NullArgument);

         
            // Scale the delta
            _currentRate = (delta * _scaleFactor) + _currentRate;
            // Rounds to ten decimals so repeated double additions do not pile up tiny errors in
            // the stored rate.
            _currentRate = System.Math.Round(_currentRate, 10);
            // The record must already hold a slot at the column's ValueIndex, or List throws
            // ArgumentOutOfRangeException.
            binaryParser.BinaryRecord.SetValue(_binaryColumn.ValueIndex, _currentRate);
            return _currentRate;
        }
    }
}
