/*
 * Holds the configuration half of a log block: setup, task region, active navigation reference,
 * equipment width and equipment configurations. Meters and sections are looked up by int, and
 * connectors by the Guid type that IConnector.ID carries.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogConfigurationBlock
    {
        ISetup Setup { get; }

        ILogTaskRegion TaskRegion { get; }

        INavigationReference ActiveNavigationReference { get; }
        
        VariableNumber EquipmentWidth { get; }

        IList<IEquipmentConfiguration> EquipmentConfigurations { get; }

        IMeter GetMeter(int id);

        ISection GetSection(int id);

        IConnector GetConnector(System.Guid id);
    }
}
