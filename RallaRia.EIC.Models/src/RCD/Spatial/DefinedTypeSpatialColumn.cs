/*
 * Adds a spatial value to a defined-type column so that it can act as an ISpatialColumn. Both
 * constructors pass straight to the base, and Value stays null until it is set.
 */
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public class DefinedTypeSpatialColumn : DefinedTypeColumn, ISpatialColumn
    {
        #region Member Variables

        private ISpatialValue _spatialValue;
        #endregion

        #region Constructors

        public DefinedTypeSpatialColumn() : base()
        {
        }

        public DefinedTypeSpatialColumn(string columnId, string representationDomainId) : base(columnId, representationDomainId)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// ExpandableObjectConverter lets a property grid show and expand the value's own members.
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
