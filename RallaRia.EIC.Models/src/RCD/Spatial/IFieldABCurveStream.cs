using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The AB curves catalog of one field (ABCurves.SpatialCatalog in the field folder).
    /// </summary>
    public interface IFieldABCurveStream : IRcdStream, ITargetStream, IImport, IExport, IValidate, IFieldEntity, ISearchableByFieldEntity<IField>
    {
        IList<IABCurve> ABCurves { get; set; }
    }
}
