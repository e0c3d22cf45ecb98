/*
 * A stream holding one setup, with import, export and validation contracts.
 */
namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface ISetupStream : IRcdStream, ITargetStream, IImport, IExport, IValidate
    {
        ISetup Setup { get; set; }
    }
}
