/*
 * Names the kinds of target stream as integers 0 through 12 in declaration order, from
 * FieldABCurve to Transport. Moving a member changes the numbers of the members after it.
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
    public enum TargetStreamType
    {
        FieldABCurve = 0,

        FieldExport,

        FieldFlag,

        FieldImportExport,

        Global,

        GlobalABCurve,

        Log,

        Setup,

        Load,

        SurfaceWaterManagement,

        FuelDiary,

        TankFillCalculator,

        Transport,
    }
}
