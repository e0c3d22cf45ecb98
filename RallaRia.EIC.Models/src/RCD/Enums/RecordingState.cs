#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum RecordingState
    {
        /// <summary>
        /// Explicit 0 and 1, so the value maps directly to an off or on flag.
        /// </summary>
        Off = 0,

        On = 1,
    }
}
