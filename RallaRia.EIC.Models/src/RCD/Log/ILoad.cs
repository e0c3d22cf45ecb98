/*
 * Describes a load by ID, number, name and crop season. Load name and destination are kept both as
 * IDs and as user-defined type instances, with IsResolved beside them.
 */
using System;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILoad
    {
        Guid ID { get; }

        int Number { get; }

        string Name { get; }

        bool IsResolved { get; }

        int CropSeason { get; }

        Guid LoadNameID { get; }

        IUserDefinedTypeInstance LoadName { get; }

        Guid LoadDestinationID { get; }

        IUserDefinedTypeInstance LoadDestination { get; }

        ISetup Setup { get; }
    }
}
