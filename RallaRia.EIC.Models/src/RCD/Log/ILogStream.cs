/*
 * Represents a log stream as an importable, exportable, validatable and disposable target stream
 * tied to a field. It gives the job, task, language, log blocks, load-resolution files, tank fill
 * calculator files and streams, and a binary log block iterator.
 */
using System.Collections.Generic;
using System.IO;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ILogStream : IRcdStream, ITargetStream, IImport, IExport, IValidate, System.IDisposable, IFieldEntity, ISearchableByFieldEntity<IField>
    {
        IJob Job { get; }

        ITask Task { get; }

        string Language { get; }

        IList<ILogBlock> LogBlocks { get; }

        IList<FileInfo> LoadResolutionFiles { get; }

        IList<FileInfo> AssociatedTankFillCalculatorFiles { get; }

        IList<ITankFillCalculatorStream> AssociatedTankFillCalculatorStreams { get; }

        LogBlockIterator BinaryIterator { get; }

        void ProcessSpatialLayers();

        /// <summary>
        /// The four ProcessSpatialLayers overloads differ only in whether they take
        /// EquipmentDynamicsInfo, a TaskStatusUpdater, both or neither.
        /// </summary>
        void ProcessSpatialLayers(Delegates.TaskStatusUpdater statusUpdater);

        void ProcessSpatialLayers(EquipmentDynamicsInfo equipmentDynamicsInfo);

        void ProcessSpatialLayers(EquipmentDynamicsInfo equipmentDynamicsInfo, Delegates.TaskStatusUpdater statusUpdater);

        void ReleaseSpatialLayers();
    }
}
