/*
 * ITargetStream for RCD data, adding its stream type, text encoding, file schema versions and the
 * version of the source application.
 */
using System.Text;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD
{
    public interface IRcdStream : ITargetStream
    {
        TargetStreamType Type { get; }
        Encoding Encoding { get; }
        IFileSchemaVersion FileSchemaVersion { get; }
        ISourceAppVersionInfo SourceAppVersion { get; }
    }
}
