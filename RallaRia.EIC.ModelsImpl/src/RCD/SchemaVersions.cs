/*
 * Holds version numbers for a set of XML schemas, which are read once through
 * XmlUtil.GetXsdFileSchemaVersion when the class is first used, plus two content versions fixed in
 * code. The static constructor fills the private fields in a fixed order through XMLSchemaVersion.
 * Each public pair of properties then exposes a constant display name and the stored version as
 * IVersionInfo. Because setup stops at the first failing read, callers must allow any read version
 * to be null. Nothing writes the fields after static setup.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using RallaRia.EIC.Tools.Util;
    using RallaRia.Core.Util;

    /// <summary>
    /// Being static, all fields are shared by the whole process. The runtime runs the static
    /// constructor at most once, before the first member access, so callers never see a half-built
    /// set unless a read failed.
    /// </summary>
    public static class SchemaVersions {
        /// <summary>
        /// The read-version fields are not readonly, but only the static constructor assigns them,
        /// and no setter exposes them.
        /// </summary>
        private static BasicVersionInfoType _RepresentationSystemVersion;
        /// <summary>
        /// The two content versions are fixed values set in code. They do not depend on the schema
        /// reads, so they are set even when the static constructor fails.
        /// </summary>
        private static readonly BasicVersionInfoType _RepresentationSystemContentVersion = new BasicVersionInfoType(4, 111);
        private static BasicVersionInfoType _UnitSystemVersion;
        private static readonly BasicVersionInfoType _UnitSystemContentVersion = new BasicVersionInfoType(1, 29);
        private static BasicVersionInfoType _SetupVersion;
        private static BasicVersionInfoType _LogVersion;
        private static BasicVersionInfoType _LoadVersion;
        private static BasicVersionInfoType _ABCurvesGlobalVersion;
        private static BasicVersionInfoType _ABCurvesFieldVersion;
        private static BasicVersionInfoType _FieldItemsVersion;
        private static BasicVersionInfoType _FlagItemsVersion;
        private static BasicVersionInfoType _SurfaceWaterManagementVersion;
        private static BasicVersionInfoType _GlobalVersion;
        private static BasicVersionInfoType _FieldIEItemsVersion;
        
        /// <summary>
        /// Runs once, on first use of SchemaVersions. Fields are read in order, so if one read
        /// throws, that field and every later one stay null; the error is only logged and never
        /// rethrown.
        /// </summary>
        static SchemaVersions() {
            // Without this catch, any read failure would escape the static constructor. The type
            // would then throw TypeInitializationException on every later access, including the
            // constant Name properties.
            try {
                _RepresentationSystemVersion = XMLSchemaVersion(ModelsImpl.RepresentationSystem);
                _UnitSystemVersion = XMLSchemaVersion(ModelsImpl.UnitSystem);
                _SetupVersion = XMLSchemaVersion(ModelsImpl.RCDFieldDocSetup);
                _LogVersion = XMLSchemaVersion(ModelsImpl.RCDFieldDocLogFile);
                _LoadVersion = XMLSchemaVersion(ModelsImpl.RCDFieldDocLoadFile);
                _ABCurvesGlobalVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalogABCurves);
                _ABCurvesFieldVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalogFieldABCurves);
                _FieldItemsVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalogFieldItems);
                _FlagItemsVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalogFlagItems);
                _SurfaceWaterManagementVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalogFieldWaterManagement);
                // The catalog-wide version is read after the field-level catalogs. A failure in
                // any of the Setup through SurfaceWaterManagement reads therefore leaves it null
                // as well.
                _GlobalVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalog);
                _FieldIEItemsVersion = XMLSchemaVersion(ModelsImpl.RCDSpatialCatalogFieldIEItems);
            }
            catch (Exception e) {
                // Logging at Error level is the only trace of a failed read. Execution then
                // continues and the class counts as initialized, with the remaining fields null.
                RallaRia.Diagnostics.Instrumentation.LogException(e, TraceLevel.Error);
            }
        }
        
        /// <summary>
        /// The Name properties return fixed strings. They do not depend on whether the version was
        /// read.
        /// </summary>
        public static string RepresentationSystemVersionName {
            get {
                return "RepresentationSystem";
            }
        }
        
        /// <summary>
        /// Returns null if reading this schema's version failed during static setup.
        /// </summary>
        public static RallaRia.EIC.Models.RCD.IVersionInfo RepresentationSystemVersion {
            get {
                return _RepresentationSystemVersion;
            }
        }
        
        /// <summary>
        /// The "(Content)" suffix separates the fixed, code-set version from the schema-read
        /// RepresentationSystem version, which shares the same base name.
        /// </summary>
        public static string RepresentationSystemContentVersionName {
            get {
                return "RepresentationSystem (Content)";
            }
        }
        
        /// <summary>
        /// Never null, because a field initializer sets it before the static constructor body runs,
        /// whatever the reads do.
        /// </summary>
        public static RallaRia.EIC.Models.RCD.IVersionInfo RepresentationSystemContentVersion {
            get {
                return _RepresentationSystemContentVersion;
            }
        }
        
        public static string UnitSystemVersionName {
            get {
                return "UnitSystem";
            }
        }
        
        /// <summary>
        /// Worked trace: if the RepresentationSystem read on the first line of setup throws, this
        /// is null too, since the UnitSystem read comes second and never runs.
        /// </summary>
        public static RallaRia.EIC.Models.RCD.IVersionInfo UnitSystemVersion {
            get {
                return _UnitSystemVersion;
            }
        }
        
        public static string UnitSystemContentVersionName {
            get {
                return "UnitSystem (Content)";
            }
        }
        
        /// <summary>
        /// Like the other content version, this is non-null even when every schema read failed.
        /// </summary>
        public static RallaRia.EIC.Models.RCD.IVersionInfo UnitSystemContentVersion {
            get {
                return _UnitSystemContentVersion;
            }
        }
        
        /// <summary>
        /// The Name strings are spelled the same as the ModelsImpl member identifiers passed to
        /// XMLSchemaVersion, but they are literals. Renaming a member does not change them.
        /// </summary>
        public static string SetupVersionName {
            get {
                return "RCDFieldDocSetup";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo SetupVersion {
            get {
                return _SetupVersion;
            }
        }
        
        public static string LogVersionName {
            get {
                return "RCDFieldDocLogFile";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo LogVersion {
            get {
                return _LogVersion;
            }
        }
        
        public static string LoadVersionName {
            get {
                return "RCDFieldDocLoadFile";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo LoadVersion {
            get {
                return _LoadVersion;
            }
        }
        
        public static string ABCurvesGlobalVersionName {
            get {
                return "RCDSpatialCatalogABCurves";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo ABCurvesGlobalVersion {
            get {
                return _ABCurvesGlobalVersion;
            }
        }
        
        public static string ABCurvesFieldVersionName {
            get {
                return "RCDSpatialCatalogFieldABCurves";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo ABCurvesFieldVersion {
            get {
                return _ABCurvesFieldVersion;
            }
        }
        
        public static string FieldItemsVersionName {
            get {
                return "RCDSpatialCatalogFieldItems";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo FieldItemsVersion {
            get {
                return _FieldItemsVersion;
            }
        }
        
        public static string FlagItemsVersionName {
            get {
                return "RCDSpatialCatalogFlagItems";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo FlagItemsVersion {
            get {
                return _FlagItemsVersion;
            }
        }
        
        public static string SurfaceWaterManagementVersionName {
            get {
                return "RCDSpatialCatalogFieldWaterManagement";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo SurfaceWaterManagementVersion {
            get {
                return _SurfaceWaterManagementVersion;
            }
        }
        
        public static string GlobalVersionName {
            get {
                return "RCDSpatialCatalog";
            }
        }
        
        public static RallaRia.EIC.Models.RCD.IVersionInfo GlobalVersion {
            get {
                return _GlobalVersion;
            }
        }
        
        public static string FieldIEItemsVersionName {
            get {
                return "RCDSpatialCatalogFieldIEItems";
            }
        }
        
        /// <summary>
        /// This is the last of the twelve reads, so it is null if any read before it failed.
        /// </summary>
        public static RallaRia.EIC.Models.RCD.IVersionInfo FieldIEItemsVersion {
            get {
                return _FieldIEItemsVersion;
            }
        }
        
        /// <summary>
        /// The table for the named schema must hold keys 0 and 1, which become the two parts of the
        /// version. If either key is missing, the indexer throws KeyNotFoundException, and the
        /// static constructor catches and logs it.
        /// </summary>
        private static BasicVersionInfoType XMLSchemaVersion(string name) {
            // Any exception from this call, such as a failure to find or parse the schema,
            // propagates to the static constructor. If the returned table is null, indexing it
            // throws NullReferenceException, which is caught there as well.
            Dictionary<int, int> dict = XmlUtil.GetXsdFileSchemaVersion(name);
            // Key 0 becomes the first constructor argument and key 1 the second. For example, a
            // table {0: 3, 1: 7} yields BasicVersionInfoType(3, 7). Any other keys in the table
            // are ignored.
            return new BasicVersionInfoType(dict[0], dict[1]);
        }
    }
}
