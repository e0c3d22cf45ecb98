#region

using System;

#endregion

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    [Serializable]
    public enum TaskMeasurementType
    {
        /// <summary>
        /// Implicit values 0 to 2; append new kinds at the end.
        /// </summary>
        Observation = 0,

        Weather,

        MachineInfo,
    }
}
