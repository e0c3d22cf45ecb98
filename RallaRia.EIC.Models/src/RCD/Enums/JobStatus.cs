#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum JobStatus
    {
        /// <summary>
        /// Implicit numbering from zero; a new status goes last so stored values stay valid.
        /// </summary>
        Planned = 0,

        Started,

        Interrupted,

        Completed,

        Canceled,
    }
}
