using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.FileParser
{
    /// <summary>
    /// Columns in insertion order. Duplicate rate ids, value indexes or names are not rejected, and
    /// each lookup returns the first match.
    /// </summary>
    public class BinaryColumns
    {
        private ArrayList _binaryColumns;

        public BinaryColumns()
        {
            _binaryColumns = new ArrayList();
        }


        /// <summary>
        /// Get a binary column based on rate id
        /// </summary>
        /// <param name="rateId">rate id</param>
        /// <returns>binary column</returns>
        public BinaryColumn GetColumnFromRateId(int rateId)
        {
            BinaryColumn binaryColumn = null;
            foreach (BinaryColumn bc in _binaryColumns)
            {
                if (rateId == bc.RateId)
                {
                    binaryColumn = bc;
                    break;
                }
            }
            // Null when no column has this rate id.
            return binaryColumn;
        }

        /// <summary>
        /// Get a binary column based on value index
        /// </summary>
        /// <param name="valueIndex">value index</param>
        /// <returns>binary column</returns>
        public BinaryColumn GetColumnFromValueIndex(int valueIndex)
        {
            BinaryColumn binaryColumn = null;
            foreach (BinaryColumn bc in _binaryColumns)
            {
                if (valueIndex == bc.ValueIndex)
                {
                    binaryColumn = bc;
                    break;
                }
            }
            return binaryColumn;
        }

        /// <summary>
        /// Get a binary column based on value name
        /// </summary>
        /// <param name="valueName">value name</param>
        /// <returns>binary column</returns>
        public BinaryColumn GetColumnFromValueName(BinaryColumn.ValueNames valueName)
        {
            BinaryColumn binaryColumn = null;

            // Only names below 500 can be looked up this way. Rate columns must be found by rate
            // id.
            if ((int)valueName >= 500) // The user cannot know about any rate values.  This should only be used to get predefined values
                throw new ArgumentOutOfRangeException(Models.InvalidValueNameArgument);

            foreach (BinaryColumn bc in _binaryColumns)
            {
                if (valueName == bc.ValueName)
                {
                    binaryColumn = bc;
                    break;
                }
            }
            return binaryColumn;
        }

        /// <summary>
        /// Add a binary column
        /// </summary>
        /// <param name="valueName">value name</param>
        /// <param name="units">units</param>
        /// <param name="rateType">rate type</param>
        /// <param name="valueIndex">value index</param>
        /// <param name="rateId">rate id</param>
        /// <returns>new binary column</returns>
        public BinaryColumn AddColumn(BinaryColumn.ValueNames valueName,
            int units, BinaryColumn.RateTypes rateType, int valueIndex, int rateId)
        {

            BinaryColumn binaryColumn = new BinaryColumn(valueName, units,
                valueIndex, rateId, rateType);

            // No check against existing columns, so a repeated value index makes two columns share
            // one record slot.
            _binaryColumns.Add(binaryColumn);

            return binaryColumn;
        }


        /// <summary>
        /// Get list of columns
        /// </summary>
        public ArrayList Columns
        {
            // The live list, not a copy. Changes made through it affect later lookups and
            // BinaryRecord.ToString.
            get { return _binaryColumns; }
        }
    }

}
