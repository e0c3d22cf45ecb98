/*
 * Names implement categories as integers counted from AirCart = 0, with no other explicit values,
 * so each member's number is its position. Baler is 1 and UnknownHead is 32, and any insertion
 * shifts every later number.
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
    public enum ImplementType
    {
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

        UnknownHead,

        // The out-of-box entries that 011's MasterSetup names.
        Auxiliary,
        /// <summary>
        /// Spreader is 34 because it follows Auxiliary at 33. The block down to Piler covers 33
        /// through 61, and these numbers are independent of ImplementModel's numbering.
        /// </summary>
        Spreader,
        Mixer,
        ExternalPackTank,
        ExternalPackTankSpot,
        Mower,
        ModularMower,
        EdgeMower,
        Scythe,
        RotaryMower,
        PlanterSection,
        Conditioner,
        Wagon,
        Baylage,
        PlantingCart,
        Spreader1D,
        LoadCart,
        CultivatorBulkTank,
        CultivatorDryBulk,
        CultivatorDryApplicator,
        CultivatorFertApplicator,
        CultivatorCarrierSection,
        CultivatorCarrierTool,
        CultivatorAnhydrousAmmoniaTool,
        Toolbar,
        Mulcher,
        Cultivator,
        AgitatorBox,
        Piler,
    }
}
