#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TillagePractice
    {
        /// <summary>
        /// Implicit values from zero; reordering alters stored practices.
        /// </summary>
        NoTill = 0,

        Strip,

        Ridge,

        Mulch,

        Reduced,

        Conventional,

        // The out-of-box entries that 011's MasterSetup names.
        Permanent,
        Seedbed,
        GroundWork,
        NotSpecified,
    }
}
