using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ITaskMeasurement
    {
        /// <summary>
        /// Meter whose reading the measurement takes.
        /// </summary>
        IMeter Meter { get; }

        TaskMeasurementType Type { get; }
    }
}
