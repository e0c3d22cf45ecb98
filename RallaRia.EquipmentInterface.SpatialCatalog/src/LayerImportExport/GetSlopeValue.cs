using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport
{
    /// <summary>
    /// Delegate for converting Line slope from decimal to percent and back
    /// </summary>
    /// <param name="spatialValue">SpatialValue object containing slope</param>
    /// <param name="newshape">bool indicating if the method is called for a new line</param>
    /// <returns>Slope</returns>
    internal delegate float GetSlopeValue(ISpatialValue spatialValue, bool newshape);
}
