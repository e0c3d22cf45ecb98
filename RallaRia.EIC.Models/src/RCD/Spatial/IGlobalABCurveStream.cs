/*
 * A stream holding a list of AB curves, with import, export and validation contracts.
 */
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IGlobalABCurveStream : IRcdStream, ITargetStream, IImport, IExport, IValidate
    {
        IList<IABCurve> ABCurves { get; set; }
    }
}
