using System;

namespace RallaRia.EIC.Models
{
    /// <summary>
    /// Every card stream combines import, export and validation, and is disposable, so callers
    /// should dispose a stream once they are done with it.
    /// </summary>
    public interface ITargetStream : IImport, IExport, IValidate, System.IDisposable
    {
        /// <summary>
        /// Gets Card ID for this target stream.
        /// </summary>
        Guid ID { get; }

        /// <summary>
        /// Gets card path for this target stream.
        /// </summary>
        string CardPath { get; }


        /// <summary>
        /// Gets the alias for this target stream.
        /// </summary>
        string Alias { get; }

        /// <summary>
        /// Gets the name for this target stream.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Can this stream be copied from device to device.
        /// </summary>
        bool CanCopy { get; }

        /// <summary>
        /// Can this stream be deleted.
        /// </summary>
        bool CanDelete { get; }

        /// <summary>
        /// Can this stream be merged with another stream.
        /// </summary>
        bool CanMerge { get; }

        /// <summary>
        /// Gets the date/time of card creation (as local date/time of user).
        /// </summary>
        DateTime CreatedDateTime { get; }

        /// <summary>
        /// Model for loading licensed features for using aliases
        /// </summary>
        ILicensedFeatures LicensedFeatures { get; }

        /// <summary>
        /// Gets the current display info for this target stream.
        /// </summary>
        DisplayInfo CurrentDisplayInfo { get; }

        /// <summary>
        /// Gets approximate size (in bytes) of this target stream.
        /// </summary>
        long ApproximateSize { get; }

        /// <summary>
        /// The overload without an overwrite flag leaves the overwrite behaviour to the
        /// implementation.
        /// </summary>
        void Copy(string cardPath);
        void Copy(string cardPath, bool overwrite);

        /// <summary>
        /// Releases any memory for models that require data loading.  Release exists
        /// to allow for a client to keep and reuse certain members of the model. For
        /// example, field space may not have any further use once all fields are loaded.
        /// Setting model.FieldSpace.Fields = null will not release memory, so use the Release()
        /// call to release any Target Stream child models.
        /// </summary>
        void Release();
    }
}
