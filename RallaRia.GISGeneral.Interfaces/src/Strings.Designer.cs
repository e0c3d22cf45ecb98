namespace RallaRia.GISGeneral.Interfaces {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   Public, because the default implementation in RallaRia.SpatialII reads it (same keys and
    ///   texts as RallaRia.SpatialII.Strings).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RallaRia.GISGeneral.Interfaces.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cell is invalid.
        /// </summary>
        public static string CellInvalid {
            get {
                return ResourceManager.GetString("CellInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ColumnName.
        /// </summary>
        public static string ColumnName {
            get {
                return ResourceManager.GetString("ColumnName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current cell not set.
        /// </summary>
        public static string CurrentCellNotSet {
            get {
                return ResourceManager.GetString("CurrentCellNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DataColumn.
        /// </summary>
        public static string DataColumn {
            get {
                return ResourceManager.GetString("DataColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DataRow.
        /// </summary>
        public static string DataRow {
            get {
                return ResourceManager.GetString("DataRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to definedRepresentation.
        /// </summary>
        public static string DefinedRepresentation {
            get {
                return ResourceManager.GetString("DefinedRepresentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to destinationPoint.
        /// </summary>
        public static string DestinationPoint {
            get {
                return ResourceManager.GetString("DestinationPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected baseNumber.
        /// </summary>
        public static string ExpectedBaseNumber {
            get {
                return ResourceManager.GetString("ExpectedBaseNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected a unit defined type value.
        /// </summary>
        public static string ExpectedDefinedTypeValue {
            get {
                return ResourceManager.GetString("ExpectedDefinedTypeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expected variableNumber.
        /// </summary>
        public static string ExpectedVariableNumber {
            get {
                return ResourceManager.GetString("ExpectedVariableNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extent.
        /// </summary>
        public static string Extent {
            get {
                return ResourceManager.GetString("Extent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extent is not initialized.
        /// </summary>
        public static string ExtentNotInitialized {
            get {
                return ResourceManager.GetString("ExtentNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GeographicPoint.
        /// </summary>
        public static string GeographicPoint {
            get {
                return ResourceManager.GetString("GeographicPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Index out of range.
        /// </summary>
        public static string ICIndexOutOfRange {
            get {
                return ResourceManager.GetString("ICIndexOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect row index for this IEnumerator.
        /// </summary>
        public static string IncorrectICRowIndex {
            get {
                return ResourceManager.GetString("IncorrectICRowIndex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid unit type.
        /// </summary>
        public static string InvalidUnitType {
            get {
                return ResourceManager.GetString("InvalidUnitType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No current row.
        /// </summary>
        public static string NoCurrentRow {
            get {
                return ResourceManager.GetString("NoCurrentRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpatialLayer must be a OrientedSpatialShapeLayer.
        /// </summary>
        public static string NotAShapeLayerBase {
            get {
                return ResourceManager.GetString("NotAShapeLayerBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParentRasterLayer.
        /// </summary>
        public static string ParentRasterLayer {
            get {
                return ResourceManager.GetString("ParentRasterLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParentShape.
        /// </summary>
        public static string ParentShape {
            get {
                return ResourceManager.GetString("ParentShape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParentShapeLayer.
        /// </summary>
        public static string ParentShapeLayer {
            get {
                return ResourceManager.GetString("ParentShapeLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point.
        /// </summary>
        public static string Point {
            get {
                return ResourceManager.GetString("Point", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Column is out of bounds.
        /// </summary>
        public static string RasterLayerCellOutOfBounds {
            get {
                return ResourceManager.GetString("RasterLayerCellOutOfBounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Row is out of range.
        /// </summary>
        public static string RasterLayerRowOutOfBounds {
            get {
                return ResourceManager.GetString("RasterLayerRowOutOfBounds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The row index is different than received index.
        /// </summary>
        public static string RowIndexDoesntMatch {
            get {
                return ResourceManager.GetString("RowIndexDoesntMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SourcePoint.
        /// </summary>
        public static string SourcePoint {
            get {
                return ResourceManager.GetString("SourcePoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to sourceUnitOfMeasure.
        /// </summary>
        public static string SourceUnitOfMeasure {
            get {
                return ResourceManager.GetString("SourceUnitOfMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpatialLayer.
        /// </summary>
        public static string SpatialLayer {
            get {
                return ResourceManager.GetString("SpatialLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to targetUnitOfMeasure.
        /// </summary>
        public static string TargetUnitOfMeasure {
            get {
                return ResourceManager.GetString("TargetUnitOfMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpatialLayer must be a StylableShapeLayerBase.
        /// </summary>
        public static string UnexpectedShapeLayerType {
            get {
                return ResourceManager.GetString("UnexpectedShapeLayerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SpatialLayer must be a SpatialPointLayerBase.
        /// </summary>
        public static string UnexpectedSpatialLayerType {
            get {
                return ResourceManager.GetString("UnexpectedSpatialLayerType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The unit types do not match.
        /// </summary>
        public static string UnitTypesDontMatch {
            get {
                return ResourceManager.GetString("UnitTypesDontMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit types must match.
        /// </summary>
        public static string UnitTypesMustMatch {
            get {
                return ResourceManager.GetString("UnitTypesMustMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string value {
            get {
                return ResourceManager.GetString("value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to variableRepresentation.
        /// </summary>
        public static string VariableRepresentation {
            get {
                return ResourceManager.GetString("VariableRepresentation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XCoordinate.
        /// </summary>
        public static string XCoordinate {
            get {
                return ResourceManager.GetString("XCoordinate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YCoordinate.
        /// </summary>
        public static string YCoordinate {
            get {
                return ResourceManager.GetString("YCoordinate", resourceCulture);
            }
        }
    }
}
