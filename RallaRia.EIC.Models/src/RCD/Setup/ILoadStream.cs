/*
 * A stream holding one load, with import, export and validation contracts.
 */
using RallaRia.EIC.Models.RCD.Log;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ILoadStream : IRcdStream, ITargetStream, IImport, IExport, IValidate
    {
        ILoad Load { get; set; }
    }
}
