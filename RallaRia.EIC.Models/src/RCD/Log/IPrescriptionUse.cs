using System;
using System.Collections.Generic;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IPrescriptionUse
    {
        Guid RxID { get; }

        /// <summary>
        /// Multiplier applied to the prescription's rates.
        /// </summary>
        double RxMultiplier { get; }

        DefinedTypeColumn RxState { get; }

        /// <summary>
        /// Meters the prescription drives.
        /// </summary>
        IList<IMeter> Meters { get; }
    }
}
