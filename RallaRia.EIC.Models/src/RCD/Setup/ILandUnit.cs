using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// Defines an area of land. Usually a field or region
    /// </summary>
    public interface ILandUnit
    {
        /// <summary>
        /// Area is kept as a VariableNumber, so it carries its own unit.
        /// </summary>
        VariableNumber Area
        {
            get;
            set;
        }
    }
}
