using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IDistanceChoice
    {
        /// <summary>
        /// Either a plain distance or a row distance is used; UseRowDistance tells which, and it is
        /// read-only.
        /// </summary>
        VariableNumber Distance { get; set; }

        IRowDistance RowDistance { get; set; }

        bool UseRowDistance { get; }
    }
     
}
