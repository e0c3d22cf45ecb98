#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    [Flags]
    public enum OperationType
    {
        /// <summary>
        /// Flags enum: the low bits give the operation kind and the bits from 65536 up qualify it,
        /// so values combine, e.g. Seeding | ByRate = 4 + 262144 = 262148.
        /// </summary>
        None = 0,

        Application = 1,

        Harvest = 2,

        Seeding = 4,

        Tillage = 8,

        SurfaceWaterManagement = 16,

        Other = 32,

        /// <summary>
        /// Qualifier bits start well above the kind bits, leaving room for more kinds without
        /// overlap; each new member needs its own power of two.
        /// </summary>
        ByMass = 65536,

        ByVolume = 131072,

        ByRate = 262144,

        Combine = 524288,

        Cotton = 1048576,

        SPFH = 2097152,

        // Sensor bits that 011's OperationType scan adds to Harvest and Seeding.
        Moisture = 64,
        CropQuality = 128,
        Yield = 256,
        Speed = 512,
        SeedForceDownPressure = 1024,
        Population = 2048,
    }
}
