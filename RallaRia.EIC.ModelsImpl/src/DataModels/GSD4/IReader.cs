using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4
{
    public interface IReader
    {
        #region Properties

        /// <summary>
        /// Gets the current entity built by this reader.  If the address of this
        /// property is required, then the entity passed to the Read method should
        /// be used.  This property is only guaranteed to produce a valid object
        /// after the <see cref="Read()"/> method returns true.
        /// </summary>
        object CurrentEntity { get; }

        /// <summary>
        /// Despite the Get prefix, this is a read-only property, not a method.
        /// </summary>
        CFFTEntity GetCFFTId { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Call Open before Read or ReadAll, and Close when finished.
        /// </summary>
        void Open(GSxStream stream);
        /// <summary>
        /// Returns true when CurrentEntity holds a newly read entity.
        /// </summary>
        bool Read();
        void Close();
        EicDataModelRoot ReadAll();

        #endregion
    }
}
