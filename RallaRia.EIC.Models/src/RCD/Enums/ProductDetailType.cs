#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum ProductDetailType
    {
        /// <summary>
        /// Implicit numbering from zero; new detail types must be appended, not inserted, or stored
        /// detail records change meaning.
        /// </summary>
        BufferZone = 0,

        WaitingTime,

        Content,

        ActiveIngredient,

        Indication,

        ThousandCropWeight,

        PrimingInformation,

        GerminationRate,

        GmoInformation,

        // The seed types that 011's CropVarietyType accepts.
        ConventionalVarietySeed,
        ConventionalHybridSeed,
        BiotechVarietySeed,
        BiotechHybridSeed,
    }
}
