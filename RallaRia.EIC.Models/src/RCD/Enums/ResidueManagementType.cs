#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum ResidueManagementType
    {
        /// <summary>
        /// Implicit values 0 to 3; append only.
        /// </summary>
        Chopped = 0,

        Spread,

        ChopAndSpread,

        Windrow,

        // The out-of-box entries that 011's MasterSetup names.
        NotSpecified,
        Residue,
        ScalpMax,
        ScalpMaxRc,
    }
}
