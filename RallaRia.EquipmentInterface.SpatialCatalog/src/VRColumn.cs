using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Holds a column, representation, and unit as a set
    /// </summary>
    public struct VRColumn
    {
        /// <summary>
        /// The column ID
        /// </summary>
        public string ColumnID;

        /// <summary>
        /// The representation
        /// </summary>
        public VariableRepresentation Representation;

        /// <summary>
        /// The unit of measure
        /// </summary>
        public UnitOfMeasure SourceUnitOfMeasure;
    }
}
