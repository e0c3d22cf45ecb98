#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum LoadCartType
    {
        /// <summary>
        /// Values run 0 to 2 implicitly; append new kinds only at the end.
        /// </summary>
        Truck = 0,

        GrainCart,

        BollBuggy,

        // The out-of-box entries that 011's MasterSetup names.
        Harvest,
        Planting,
        Fertilizer,
    }
}
