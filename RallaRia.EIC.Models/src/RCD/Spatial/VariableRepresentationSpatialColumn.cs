/*
 * Adds a spatial value to a variable-representation column so that it can act as an
 * ISpatialColumn. Both constructors hand their ids straight to the base, and Value stays null
 * until it is assigned.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public class VariableRepresentationSpatialColumn : VariableRepresentationColumn, ISpatialColumn
    {
        #region Constructors

        public VariableRepresentationSpatialColumn() : base()
        {
        }

        public VariableRepresentationSpatialColumn(string columnId, string sourceUnitOfMeasureDomainId,
                                                   string representationDomainId)
            : base(columnId, sourceUnitOfMeasureDomainId, representationDomainId)
        {
        }

        #endregion

        #region Properties

        private ISpatialValue _spatialValue;

        /// <summary>
        /// ExpandableObjectConverter lets a property grid expand the spatial value into its
        /// members.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public ISpatialValue Value
        {
            get { return _spatialValue; }
            set { _spatialValue = value; }
        }
        #endregion
    }
}
