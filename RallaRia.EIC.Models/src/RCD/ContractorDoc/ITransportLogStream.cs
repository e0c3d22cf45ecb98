/*
 * RCD transport log stream, searchable by field, exposing a session ID, machine, session
 * configuration, log blocks and a LogBlockIterator over binary data. ProcessSpatialLayers comes in
 * two forms, one of which also takes a status updater callback.
 */
using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITransportLogStream : IRcdStream, ISearchableByFieldEntity<IField>
    {
        Guid SessionID { get; }        
        IMachine Machine { get; }        
        ITransportLogSessionConfig SessionConfig { get; }
        IList<ITransportLogBlock> LogBlocks { get; }
        LogBlockIterator BinaryIterator { get; }

        void ProcessSpatialLayers();

        void ProcessSpatialLayers(Delegates.TaskStatusUpdater statusUpdater);
    }
}
