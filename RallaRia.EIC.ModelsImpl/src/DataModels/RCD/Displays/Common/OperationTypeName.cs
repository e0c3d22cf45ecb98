/*
 * Holds the operation type names as string constants, so callers compare against one shared
 * spelling of each name.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public static class OperationTypeName
    {
        #region Constants

        public const string Tillage = "dtiTillage";
        public const string Application = "dtiApplication";
        public const string Harvest = "dtiHarvest";
        public const string Other = "dtiOther";
        public const string Seeding = "dtiSeeding";
        public const string SurfaceWaterManagement = "dtiSurfaceWaterManagement";
        /// <summary>
        /// None is null, not a string, so an equality test against it is true only for a missing
        /// name.
        /// </summary>
        public const string None = null;

        #endregion Constants
    }
}
