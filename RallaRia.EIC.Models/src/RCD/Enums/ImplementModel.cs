/*
 * Lists implement models as named integer values. The first 34 members carry explicit numbers 0 to
 * 33, and every member after Planter_2122 takes the previous value plus one, so LgBd42 is 34 and
 * Scythe18 is 67. The type is serializable and its values can be cast to and from int, so
 * inserting, removing or reordering members changes the number of every later implicit entry.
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
    public enum ImplementModel
    {
        Dry_Box_Spreader_DN345 = 0,

        Planter_1770NT = 1,

        Planter_1790 = 2,

        Planter_DB44 = 3,

        RowUnits_748 = 4,

        RowUnits_35xxT = 5,

        RowUnits_ProSeries = 6,

        Seeder_1890_1990 = 7,

        Tillage_FieldCultivator = 8,

        Tillage_FieldCultivator_2210 = 9,

        Tillage_ChiselPlow = 10,

        Tillage_Disk = 11,

        Tillage_MulchFinisher_2310 = 12,

        Pickup_630 = 13,

        Pickup_640 = 14,

        Pickup_645 = 15,

        Planter_1111 = 16,

        Planter_1113 = 17,

        RowIndependent_345 = 18,

        RowIndependent_770 = 19,

        RowIndependent_678 = 20,

        RowIndependent_676 = 21,

        RowIndependent_710 = 22,

        RowIndependent_688 = 23,

        RowIndependent_686 = 24,

        RowIndependent_475 = 25,

        RowIndependent_460 = 26,

        RowIndependent_445 = 27,

        RowIndependent_390 = 28,

        RowIndependent_375 = 29,

        RowIndependent_360 = 30,

        RowUnits_35x2 = 31,

        Planter_2117 = 32,

        Planter_2122 = 33,

        // The out-of-box entries that 011's MasterSetup names.
        LgBd42,
        /// <summary>
        /// LgMd48 is 35 only because it sits right after LgBd42. New models go at the end of the
        /// list to keep these numbers.
        /// </summary>
        LgMd48,
        RcrFst156F,
        Lgs425M,
        DeBd831,
        DeSx26,
        RuMixer,
        RuRev5540,
        PtBd831,
        PtKnSmall,
        PtRtBk,
        PtRx600,
        PtSx26,
        PlttAf1280,
        PlttAf1780,
        PlttOc1355,
        PmChuckchansi,
        PmXs9,
        BlrBb506,
        ConditioningUnit,
        WgnBrch600,
        WgnFullCap,
        BalageBb510,
        Plc195L,
        Sa275Ps,
        Sp360Hr,
        Epto1600,
        Epto3200,
        Pc170A,
        BlrBb330,
        BalageBb320,
        PlcPlc195B,
        Edge24gM,
        Scythe18,
    }
}
