using System;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// Holds the look ahead times for a specific machine function. Each entry is specific for the implement,
    /// tank, and configuration combination/
    /// </summary>
    /// <remarks>
    /// This information is available in the SusProfile that is contained on the Controller LCU.
    /// For additional information
    /// 
    /// @see SooperPower/SusProfile.cs
    /// @see SusProfile.xsd
    /// </remarks>
    public interface ILookAheadTimes
    {
        /// <summary>
        /// Represents the time from the time a command is issued & all actuators are in the ON position
        /// </summary>
        VariableNumber OnTime { get; set; }

        /// <summary>
        /// Represents the time from the time a command is issued & all actuators are in the OFF position
        /// </summary>
        VariableNumber OffTime { get; set; }

        /// <summary>
        /// The type of operation (Product, Seeding, Tillage)
        /// </summary>
        OperationType OperationType { get; set; }

        /// <summary>
        /// The name of the implement this value is intended for
        /// </summary>
        String ISOName { get; set; }

        /// <summary>
        /// The tank that must be used to utilize these look ahead times. This will
        /// be QA-ISO-2 or some such thing
        /// </summary>
        String TankName { get; set; }

        /// <summary>
        /// The specific configuration this look ahead time value applies for.
        /// </summary>
        String ConfigName { get; set; }
    }
}
