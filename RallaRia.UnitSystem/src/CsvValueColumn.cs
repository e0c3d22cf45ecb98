using System;
using RallaRia.Utilities;

namespace RallaRia.UnitSystem
{
    /// <summary>
    /// Creates a column to a CsvWriter that anticipates a numeric value,
    /// using the stored value(Double), not the UOM display
    /// (unless there is no numeric value).
    /// </summary>
	public class CsvValueColumn: CsvWriterColumn
	{
        #region Constructors
        /// <summary>
        /// Writes the raw stored value of a number in its own unit, without the unit label.
        /// </summary>
        public CsvValueColumn(string columnHeader) : base(columnHeader)
        {
        }
        #endregion Constructors

        #region Public Members

        #region Properties
        /// <summary>
        /// NOTE:  This uses the stored UOM value in it's raw UOM, not the value as displayed with it's UOM.  The formatted value
        /// returns it's raw double.
        /// </summary>
        public override string FormattedColumnValue
        {
            get
            {
                INumber inValue = this.Value as INumber;
                if(inValue != null)
                {
                    if(!inValue.IsNull)
                    {
                        // A null-valued number writes an empty cell rather than a zero; ToString
                        // uses the current culture, so the decimal separator may differ per
                        // machine.
                        return inValue.SourceValue.ToString();	
                    }
                }
                else if(this.Value != null)
                {
                    return (this.Value).ToString();	
                }
                return string.Empty;
            }
        }
        #endregion Properties
        #endregion Public Members
	}

    public class CsvUomValueColumn : CsvWriterColumn
	{
        #region Constructors
        public CsvUomValueColumn(string columnHeader) : base(columnHeader)
        {
        }
        #endregion Constructors

        #region Public Members

        #region Properties
        /// <summary>
        /// returns the UnitOfMeasureDisplay version of the number as a string.
        /// </summary>
        public override string FormattedColumnValue
        {
            get
            {
                INumber inValue = this.Value as INumber;
                if(inValue != null)
                {
                    if(!inValue.IsNull)
                    {
                        // The value and the source unit label are joined by one space; a
                        // null-valued number writes an empty cell.
                        return string.Format("{0} {1}", inValue.SourceValue, inValue.SourceUnitOfMeasure.Label );  
                    }
                }
                else if(this.Value != null)
                {
                    return (this.Value).ToString();
                }
                return string.Empty;
            }
        }
        #endregion Properties
        #endregion Public Members
	}

	/// <summary>
	/// Will yield value in source UOM, but have a seperate column with the UOM domain ID.
	/// </summary>
	public class CsvValueAndUomColumn : CsvWriterColumn
	{
		/// <summary>
		/// Companion column holding the source unit's domain ID, kept in step whenever Value is
		/// set.
		/// </summary>
		private CsvWriterColumn _csvColumnUomLabel;

        #region Constructors
        public CsvValueAndUomColumn(string columnHeader) : base(columnHeader)
        {
            _csvColumnUomLabel = new CsvWriterColumn(string.Format("{0}(UOM)", columnHeader));
        }
        #endregion Constructors

        #region Public Members

        #region Properties
        public override object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The companion is set on every assignment, and cleared for non-numbers and null
                // numbers so it never shows a stale unit from an earlier row.
                base.Value = value;
                INumber inValue = value as INumber;
                if(inValue != null)
                {
                    if(!inValue.IsNull)
                    {
                        _csvColumnUomLabel.Value = inValue.SourceUnitOfMeasure.DomainID; 
                    }
                    else
                    {
                        _csvColumnUomLabel.Value = string.Empty;
                    }
                }
                else
                {
                    _csvColumnUomLabel.Value = string.Empty;
                }
            }
        }
        /// <summary>
        /// The companion column is added to the writer whenever this column is added, so the unit
        /// column immediately follows the value column.
        /// </summary>
        public override void OnAddToCsvWriter(CsvWriter csvWriter)
        {
            csvWriter.AddColumn(_csvColumnUomLabel);
        }
        public override string FormattedColumnValue
        {
            get
            {
                INumber inValue = this.Value as INumber;
                if(inValue != null)
                {
                    if(!inValue.IsNull)
                    {
                        return inValue.SourceValue.ToString();	
                    }
                }
                else if(this.Value != null)
                {
                    return (this.Value).ToString();	
                }
                return string.Empty;
            }
        }
        #endregion Properties
        #endregion Public Members
	}
}
