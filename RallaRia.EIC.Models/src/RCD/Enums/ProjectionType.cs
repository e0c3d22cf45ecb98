#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum ProjectionType
    {
        /// <summary>
        /// Numbering starts at 1, so zero is no member; a default-initialised value matches none of
        /// these.
        /// </summary>
        NonRallaRia1 = 1,

        NonRallaRia2,

        NonRallaRia3,

        ProjectionWelvelia,
    }
}
