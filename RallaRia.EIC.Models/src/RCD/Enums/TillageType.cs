#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TillageType
    {
        /// <summary>
        /// Implicit values 0 to 3; append new types last.
        /// </summary>
        Primary = 0,

        Secondary,

        RotaryHoe,

        RowCropCultivation,

        // The out-of-box entries that 011's MasterSetup names.
        Minimum,
        NoTill,
        Other,
        Conventional,
    }
}
