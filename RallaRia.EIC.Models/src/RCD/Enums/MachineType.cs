#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum MachineType
    {
        /// <summary>
        /// Implicit values from zero; reordering changes the meaning of stored machine types.
        /// </summary>
        Combine = 0,

        CottonPicker,

        CottonStripper,

        Other,

        PickupTruck,

        SPFH,

        Sprayer,

        Tractor,

        UtilityVehicle,

        CaneHarvester,

        // The out-of-box entries that 011's MasterSetup names.
        Reefer,
        TianDeHybrid1902GYB,
        DongfangHongHybrid2002GXB,
        TennisCourtLinePaintingMachine,
        RaisedPlant,
        Spot,
        GrassMachine,
        AirSeeder,
    }
}
