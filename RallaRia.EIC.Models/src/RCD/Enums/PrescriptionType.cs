#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum PrescriptionType
    {
        /// <summary>
        /// Implicit values 0 to 3; order matters to stored prescriptions.
        /// </summary>
        ApplicationByVolume = 0,

        ApplicationByMass,

        SeedingByRate,

        SeedingByMass,
    }
}
