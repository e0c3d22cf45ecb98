namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.Collections.Generic;
    using RallaRia.EIC.Models.RCD.Log;
    using OperationTypeEnum = RallaRia.EIC.Models.RCD.Enums.OperationType;

    /// <summary>
    /// Converts between an operation type and the name of its operation class
    /// (dtOperationClass: dtiApplication, dtiHarvest, dtiOther, dtiSeeding,
    /// dtiSurfaceWaterManagement, dtiTillage).
    /// </summary>
    internal static class OperationTypeConverter
    {
        /// <summary>
        /// The operation type of an operation class name (without the sensors of a log).
        /// </summary>
        internal static OperationTypeEnum GetOpType(string operationClassName)
        {
            return OperationType.GetType(operationClassName, new List<IMeter>());
        }

        /// <summary>
        /// The operation class name of an operation type; the kind flags (by mass, combine…) are ignored.
        /// </summary>
        internal static string GetOpTypeName(OperationTypeEnum type)
        {
            if ((type & OperationTypeEnum.Application) != 0) return "dtiApplication";
            if ((type & OperationTypeEnum.Harvest) != 0) return "dtiHarvest";
            if ((type & OperationTypeEnum.Seeding) != 0) return "dtiSeeding";
            if ((type & OperationTypeEnum.Tillage) != 0) return "dtiTillage";
            if ((type & OperationTypeEnum.SurfaceWaterManagement) != 0) return "dtiSurfaceWaterManagement";
            if ((type & OperationTypeEnum.Other) != 0) return "dtiOther";
            throw new NotSupportedException(string.Format(ModelsImpl.InvalidEnumeratedTypeErrorFmt, type));
        }
    }
}
