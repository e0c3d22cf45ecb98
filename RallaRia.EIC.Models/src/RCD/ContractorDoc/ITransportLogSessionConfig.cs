using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Log;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    // TransportLogSessionConfig
    public interface ITransportLogSessionConfig : IEntity<Guid>
    {
        /// <summary>
        /// Each Is...Association flag tells whether the matching client, farm or job member
        /// applies.
        /// </summary>
        IList<ITransportMeter> Meters { get; }
        IList<INavigationReference> NavigationReferences { get; }
        bool IsClientAssociation { get; }
        IClient Client { get; }
        bool IsFarmAssociation { get; }
        IFarm Farm { get; }
        bool IsJobAssociation { get; }
        IJob Job { get; }
        ITask Task { get; }

        // This is the active NavigationReference for the Transport stream
        // Used when replaying a Transport stream that contains a navigation reference corresponding
        // to a CurveInstance or LineInstance with active == true.
        INavigationReference ActiveNavigationReference { get; } 

        /// <summary>
        /// Name for the ColumnName when dealing with a RepresentationTime RepresentationID,
        /// This should always be "Time".
        /// </summary>
        string TimeColumnName { get; }
    }
}
