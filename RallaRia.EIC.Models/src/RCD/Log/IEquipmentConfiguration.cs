/*
 * Describes one equipment entry of a log configuration block. It says whether the entry is an
 * implement or a machine and gives the object for each, its hitch type, and the meters, sections,
 * connectors and navigation references attached to it.
 */
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IEquipmentConfiguration
    {
        bool IsEquipmentDefined { get; }

        bool IsImplement { get; }

        IImplement Implement { get; }

        bool IsMachine { get; }

        IMachine Machine { get; }

        DefinedTypeValue HitchType { get; }

        INavigationReference ActiveNavigationReference { get; }

        IList<IMeter> Meters { get; }

        IList<ISection> Sections { get; }

        IList<IConnector> Connectors { get; }

        IList<INavigationReference> NavigationReferences { get; }
    }
}
