/*
 * Read-only access to the GSx import root and the GetCFFTId entity.
 */
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.Models.GSx
{
    public interface IGSxImportModel
    {
        GsxImportModelRoot Model { get; }
        CFFTEntity GetCFFTId { get; }
    }
}
