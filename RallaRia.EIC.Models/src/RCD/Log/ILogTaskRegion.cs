/*
 * Describes one task region of a log: crop season, local and UTC time stamps, log interval, time
 * column name, comment, growth stage, machine, operator, implements, spatial layer, operations and
 * task measurements.
 */
using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogTaskRegion
    {
        Guid ID { get; }

        int CropSeason { get; }

        DateTime LocalTimeStamp { get; }

        DateTime UtcTimeStamp { get; }

        INumber LogInterval { get; }

        string TimeColumnName { get; }

        string Comment { get; }

        string GrowthStage { get; }

        IMachine Machine { get; }

        IOperator Operator { get; }

        /// <summary>
        /// This configuration links pairs of IConnector through the From and To of each
        /// IConnection.
        /// </summary>
        IMachineImplementConfiguration MachineImplementConfiguration { get; }

        ILogTaskRegionSpatialShapeLayer SpatialLayer { get; }

        IList<IImplement> Implements { get; }

        IList<ILogOperation> LogOperations { get; }

        IList<ITaskMeasurement> TaskMeasurements { get; }
    }
}
