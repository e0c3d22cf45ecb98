/*
 * A row layout given by its number of rows and row width.
 */
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IRowDistance
    {
        VariableNumber NumberOfRows { get; set; }
        VariableNumber RowWidth { get; set; }
    }
}
