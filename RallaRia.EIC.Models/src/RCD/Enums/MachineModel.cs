/*
 * Numbers machine models from CaneHarvester_35xxT = 0 upward, with no other explicit values.
 * Tractor_4x40 is 22, S700 is 23 and Sport1817 is 45, so reordering or inserting members renumbers
 * every later one.
 */
#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum MachineModel
    {
        CaneHarvester_35xxT = 0,

        CottonPicker_7x60,

        CottonPicker_99xx,

        CottonStripper_74xx,

        Tractor_7x30,

        Tractor_8x30,

        Tractor_8x30T,

        Tractor_9x30,

        Tractor_9x30T,

        Tractor_6x30,

        Tractor_8xxxR,

        Tractor_8xxxRT,

        Tractor_6xxxR,

        Tractor_7xxxR,

        CaneHarvester_35xxW,

        Combine_Sxxx,

        Combine_Txxx,

        Combine_Wxxx,

        Tractor_7xxxJ,

        Tractor_6xxxJ,

        Tractor_9xxxR,

        Tractor_9xxxRT,

        Tractor_4x40,

        // The out-of-box entries that 011's MasterSetup names.
        S700,
        S690,
        T8300,
        A6800,
        S9,
        T8,
        S7,
        T7,
        G1,
        /// <summary>
        /// TianDeHybrid1902GYB is 32 here but 11 in MachineType, so a cast between the two enums
        /// does not keep the name. Conversion has to match by name.
        /// </summary>
        TianDeHybrid1902GYB,
        DongfangHongHybrid2002GKK,
        DongfangHongHybrid2002GXB,
        TennisCourtLinePaintingMachine,
        StructurePrimer,
        RacingPrimerMachine,
        RaisedPlantActuator,
        Raised1420,
        Raised1620,
        Raised1618,
        Scott3016,
        SpotActuator,
        Sport1420,
        Sport1817,
    }
}
