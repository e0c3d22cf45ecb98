#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum ImplementType
    {
        /// <summary>
        /// Only the first member is numbered; the rest count up by one, so inserting or reordering
        /// shifts every later stored value.
        /// </summary>
        AirCart = 0,

        Baler,

        BeltPickup,

        Boom,

        CornHead,

        Draper,

        DryBox,

        GrainDrill,

        RotaryDitcher,

        RowCrop,

        RowDependent,

        RowIndependent,

        CaneHarvester,

        CottonPicker,

        CottonStripper,

        LiquidFertilizerTool,

        NH3Tool,

        Other,

        Pickup,

        Planter,

        Platform,

        RowUnits,

        Scraper,

        Seeder,

        Sprayer,

        Tillage,

        Cart,

        ChoppingCornHead,

        FlexPlatform,

        FlexibleDraper,

        HydraflexPlatform,

        RigidPlatform,

        /// <summary>
        /// New types belong after this member to keep earlier values unchanged.
        /// </summary>
        UnknownHead,
    }
}
