// The string resources of the spatial tools (SpatialTools.resx beside this file).
namespace RallaRia.EIC.SpatialTools
{
    using System.Globalization;
    using System.Resources;

    internal class SpatialTools
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("RallaRia.EIC.SpatialTools.SpatialTools", typeof(SpatialTools).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string AddXYBeforeComplete { get { return ResourceManager.GetString("AddXYBeforeComplete", Culture); } }
        internal static string BadWorldFile { get { return ResourceManager.GetString("BadWorldFile", Culture); } }
        internal static string CellInvalid { get { return ResourceManager.GetString("CellInvalid", Culture); } }
        internal static string CurrentCellNotSet { get { return ResourceManager.GetString("CurrentCellNotSet", Culture); } }
        internal static string DataValueNotSet { get { return ResourceManager.GetString("DataValueNotSet", Culture); } }
        internal static string DoNotQueue { get { return ResourceManager.GetString("DoNotQueue", Culture); } }
        internal static string ExpectedBaseNumber { get { return ResourceManager.GetString("ExpectedBaseNumber", Culture); } }
        internal static string ExpectedVariableNumber { get { return ResourceManager.GetString("ExpectedVariableNumber", Culture); } }
        internal static string Extent { get { return ResourceManager.GetString("Extent", Culture); } }
        internal static string ExtentNotInitialized { get { return ResourceManager.GetString("ExtentNotInitialized", Culture); } }
        internal static string ExtraAddXY { get { return ResourceManager.GetString("ExtraAddXY", Culture); } }
        internal static string File { get { return ResourceManager.GetString("File", Culture); } }
        internal static string FilterAssigned { get { return ResourceManager.GetString("FilterAssigned", Culture); } }
        internal static string FinishProcessing { get { return ResourceManager.GetString("FinishProcessing", Culture); } }
        internal static string IncorrectFileType { get { return ResourceManager.GetString("IncorrectFileType", Culture); } }
        internal static string InvalidCallSequence { get { return ResourceManager.GetString("InvalidCallSequence", Culture); } }
        internal static string InvalidEnumeratedTypeErrorFmt { get { return ResourceManager.GetString("InvalidEnumeratedTypeErrorFmt", Culture); } }
        internal static string MethodNotSupported { get { return ResourceManager.GetString("MethodNotSupported", Culture); } }
        internal static string NoCacheValue { get { return ResourceManager.GetString("NoCacheValue", Culture); } }
        internal static string NoINumber { get { return ResourceManager.GetString("NoINumber", Culture); } }
        internal static string NoProjectionFile { get { return ResourceManager.GetString("NoProjectionFile", Culture); } }
        internal static string NotQueueing { get { return ResourceManager.GetString("NotQueueing", Culture); } }
        internal static string NullCacheValue { get { return ResourceManager.GetString("NullCacheValue", Culture); } }
        internal static string ParentRasterLayer { get { return ResourceManager.GetString("ParentRasterLayer", Culture); } }
        internal static string RangeError { get { return ResourceManager.GetString("RangeError", Culture); } }
        internal static string RasterGridSizeExceeded { get { return ResourceManager.GetString("RasterGridSizeExceeded", Culture); } }
        internal static string RasterLayerCellOutOfBounds { get { return ResourceManager.GetString("RasterLayerCellOutOfBounds", Culture); } }
        internal static string RasterLayerRowOutOfBounds { get { return ResourceManager.GetString("RasterLayerRowOutOfBounds", Culture); } }
        internal static string RcdLogDefRowAlreadyDefinedError { get { return ResourceManager.GetString("RcdLogDefRowAlreadyDefinedError", Culture); } }
        internal static string RcdLogDefRowNotFirstError { get { return ResourceManager.GetString("RcdLogDefRowNotFirstError", Culture); } }
        internal static string RcdLogPrevRowNotDefinedError { get { return ResourceManager.GetString("RcdLogPrevRowNotDefinedError", Culture); } }
        internal static string SourceUnitOfMeasure { get { return ResourceManager.GetString("SourceUnitOfMeasure", Culture); } }
        internal static string TargetUnitOfMeasure { get { return ResourceManager.GetString("TargetUnitOfMeasure", Culture); } }
        internal static string UnexpectedDataPlaneType { get { return ResourceManager.GetString("UnexpectedDataPlaneType", Culture); } }
        internal static string UnexpectedType { get { return ResourceManager.GetString("UnexpectedType", Culture); } }
        internal static string UnknownType { get { return ResourceManager.GetString("UnknownType", Culture); } }
        internal static string UnrecognizedShapeType { get { return ResourceManager.GetString("UnrecognizedShapeType", Culture); } }
        internal static string ValueNotSet { get { return ResourceManager.GetString("ValueNotSet", Culture); } }
        internal static string VariableRepresentation { get { return ResourceManager.GetString("VariableRepresentation", Culture); } }
        internal static string value { get { return ResourceManager.GetString("value", Culture); } }
    }
}
