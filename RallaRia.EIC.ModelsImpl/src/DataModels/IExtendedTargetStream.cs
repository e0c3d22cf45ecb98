/*
 * Joins the target-stream, import, export, validate and disposable contracts, and adds a file
 * path, proxy export and import over a stream with merge and validate flags, and setup from
 * another stream.
 */
using System;
using System.IO;
using RallaRia.EIC.Models;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    public interface IExtendedTargetStream : ITargetStream, IImport, IExport, IValidate, IDisposable
    {
        #region Properties

        string FilePath { get; }

        #endregion

        void ProxyExport(Stream stream, bool merge, bool validate);

        void ProxyImport(Stream stream, bool merge, bool validate);

        void Initialize(IExtendedTargetStream stream);

        void SetSpatialReferences(IExtendedTargetStream stream);
    }
}
