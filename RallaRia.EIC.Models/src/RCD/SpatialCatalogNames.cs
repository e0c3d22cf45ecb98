/*
 * Holds the file names of the spatial catalogs that RcdCardModel looks for at the card root and in
 * each field folder.
 */
namespace RallaRia.EIC.Models.RCD
{
    public class SpatialCatalogNames
    {
        #region Properties

        public static string WaterManagementCatalog = "WaterManagement.SpatialCatalog";
        public static string ABCurvesCatalog = "ABCurves.SpatialCatalog";
        public static string ImportExportCatalog = "ImportExport.SpatialCatalog";
        public static string ExportOnlyCatalog = "ExportOnly.SpatialCatalog";
        public static string GlobalCatalog = "Global.SpatialCatalog";
        /// <summary>
        /// {0} is filled through string.Format; RcdCardModel passes a wildcard to match every flag
        /// catalog in a field folder.
        /// </summary>
        public static string FieldFlagCatalog = "{0}.SpatialCatalog"; 
        #endregion
    }
}
