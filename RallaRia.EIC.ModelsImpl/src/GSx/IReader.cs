using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.GSx {
    /// <summary>
    /// The contract for reading one card stream. Open comes first, then Read is repeated until it
    /// returns false, and Close ends the session. CurrentEntity is the entity from the latest
    /// successful Read.
    /// </summary>
    public interface IReader {
        /// <summary>
        /// Gets the current entity.
        /// </summary>
        /// <value>
        /// The current entity.
        /// </value>
        object CurrentEntity { get; }
        /// <summary>
        /// Opens the specified stream.
        /// </summary>
        /// <param name="stream">
        /// The stream.
        /// </param>
        void Open(GSxStream stream);
        /// <summary>
        /// Reads this instance.
        /// </summary>
        /// <returns>
        /// True if read next, else false.
        /// </returns>
        bool Read();
        /// <summary>
        /// Closes the reader.
        /// </summary>
        void Close();
        /// <summary>
        /// Reads the stream to eof.
        /// </summary>
        /// <returns>
        /// An <see cref="EicDataModelRoot"/>  of stream.
        /// </returns>
        EicDataModelRoot ReadAll();
        /// <summary>
        /// Gets the C ff t id.
        /// </summary>
        /// <value>
        /// The C ff t id.
        /// </value>
        CFFTEntity GetCFFTId { get; }
    }
}
