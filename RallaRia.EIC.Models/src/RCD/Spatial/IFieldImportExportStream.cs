/*
 * Field stream built on the global stream that adds one boundary and a list of headland groups.
 */
using System;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IFieldImportExportStream : IGlobalStream, IRcdStream, ITargetStream, IImport, IExport, IValidate, IFieldEntity, ISearchableByFieldEntity<Setup.IField>
    {
        /// <summary>
        /// Obsolete; code should read the ISO list max count constant named in the attribute
        /// instead.
        /// </summary>
        [Obsolete("The Constants.ISOListMaxCount property should be used instead.")]
        Int32 MaxHeadlandGroups { get; }

        IBoundary Boundary
        {
            get;
            set;
        }

        IList<IHeadlandGroup> HeadlandGroups
        {
            get;
            set;
        }
    }
}
