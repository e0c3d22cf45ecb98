/*
 * Describes one logged operation: its type, class, crop and variety, product, product mix or info
 * use, load, meters, prescription uses, lot numbers and tank number, plus tank fill calculator
 * IDs.
 */
using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogOperation : ILocalEntity
    {
        int GroupID { get; }

        Guid TankFillCalculatorSessionID { get; }

        Guid TankFillCalculatorTankID { get; }

        string ModuleID { get; }

        /// <summary>
        /// OperationType is a flags enum, so one value can combine bits. Harvest with Yield and
        /// Moisture is 2 + 256 + 64 = 322, so a test for one bit has to mask that bit instead of
        /// comparing the whole value.
        /// </summary>
        OperationType Type { get; }

        DefinedTypeValue OperationClass { get; }

        ICrop Crop { get; }

        ICropVariety CropVariety { get; }

        IProduct Product { get; }

        IProductMixUse ProductMixUse { get; }

        IProductInfoUse ProductInfoUse { get; }

        ILoad Load { get; }

        IUserDefinedTypeInstance InoculantDosingHigh { get; }

        IUserDefinedTypeInstance InoculantDosingLow { get; }

        IList<IMeter> Meters { get; }

        IList<IPrescriptionUse> PrescriptionUses { get; }

        IList<IUserDefinedTypeInstance> UserDefinedTypeInstances { get; }

        IList<DefinedTypeValue> DefinedTypeInstances { get; }

        IList<string> LotNumbers { get; }

        int TankNumber { get; }
    }
}
