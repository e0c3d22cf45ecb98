/*
 * Holds the settable root object of a GSx export model.
 */
using RallaRia.EIC.Models.GSx.Export;

namespace RallaRia.EIC.Models.GSx
{
    public interface IGSxExportModel
    {
        GSxExportModelRoot Model { get; set; }
    }
}
