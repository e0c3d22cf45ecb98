using System;

using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
    /// <summary>
    /// Ties one data column to its source unit and to the variable representation used to show it;
    /// the unit and representation are resolved by domain id on every read, never cached.
    /// </summary>
    public class VariableRepresentationColumn
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public VariableRepresentationColumn()
        {
        }

        /// <summary>
        /// Constructor that initializes column id, the source unit of measure domain id, and the
        /// representation domain id used to represent the data in the column.
        /// </summary>
        /// <param name="columnId">The id of the column</param>
        /// <param name="sourceUnitOfMeasureDomainId">The id of the source unit of measure</param>
        /// <param name="representationDomainId">The domain id of the representation that represents the column data</param>
        public VariableRepresentationColumn(string columnId, string sourceUnitOfMeasureDomainId, string representationDomainId)
        {
            // ColumnId goes through its setter, so a null or empty column id makes this
            // constructor throw ArgumentException.
            this.ColumnId = columnId;
            this.SourceUnitOfMeasureDomainId = sourceUnitOfMeasureDomainId;
            this.RepresentationDomainId = representationDomainId;
        }

        /// <summary>
        /// The id of the column.
        /// </summary>
        public string ColumnId
        {
            get
            {
                return this._columnId;
            }
            set
            {
                // A column must always have a non-empty id; the backing field starts empty but can
                // never be set back to empty.
                if(string.IsNullOrEmpty(value))
                    throw new ArgumentException("value");

                this._columnId = value;
            }
        }
        private string _columnId = string.Empty;

        /// <summary>
        /// The domain id of the source unit of measure.
        /// </summary>
        public string SourceUnitOfMeasureDomainId
        {
            get
            {
                return this._sourceUnitOfMeasureDomainId;
            }
            set
            {
                // Not validated, unlike ColumnId, so null or empty reaches the unit lookup
                // unchanged.
                this._sourceUnitOfMeasureDomainId = value;
            }
        }
        private string _sourceUnitOfMeasureDomainId = string.Empty;

        /// <summary>
        /// The domain id of the representation that represents the data in this column.
        /// </summary>
        public string RepresentationDomainId
        {
            get
            {
                return this._representationDomainId;
            }
            set
            {
                this._representationDomainId = value;
            }
        }
        private string _representationDomainId = string.Empty;

        /// <summary>
        /// The source unit of measure represented in this column.
        /// </summary>
        public UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                // Looked up each time through the shared manager, so a change to
                // SourceUnitOfMeasureDomainId takes effect on the next read.
                return UnitSystemManager.Instance.UnitOfMeasures[this.SourceUnitOfMeasureDomainId];
            }
        }

        /// <summary>
        /// The variable representation that represents the data in this column.
        /// </summary>
        public VariableRepresentation VariableRepresentation
        {
            get
            {
                // The "as" cast yields null when the id maps to a representation that is not a
                // VariableRepresentation.
                return RepresentationManager.Instance.Representations[this.RepresentationDomainId] as VariableRepresentation;
            }
        }
    }
}
