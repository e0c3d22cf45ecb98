namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System;
    using System.Xml.Serialization;
    using RallaRia.EIC.Models;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.RepresentationSystem;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.SpatialTools;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.Core;
    using System.IO;
    using RallaRia.Core.Util;
    using System.Collections.Generic;
    using RallaRia.EIC.ModelsImpl.Licensing;
    using RallaRia.GISGeneral.Interfaces;
    using Strings = RallaRia.EIC.ModelsImpl.Strings;
    using ISpatialItem = RallaRia.EIC.Models.RCD.Spatial.ISpatialItem;

#pragma warning disable 1591

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:SpatialTypes")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ABCurveType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainageMapDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DepressionMapDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElevationDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeveeTrackType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SurveyDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContourDataType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DitchTrackType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CurvedTrackLineType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FlowDirectionDataType))]
    public abstract class SpatialItem : EntityReplicationType, ISpatialItem {
        
        private const int SignalTypeRepTag = (int) 1028;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MBR")]
        public MBRType _MBR;
        
        /// <remarks/>
        public DefinedTypeRepresentationValue dtSignalType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SpatialItemSpatialGeometryType spatialGeometryType;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fileName;

        private string _cardPath;
        private DisplayInfo _displayInfo;
        private Guid _fieldId;

        public const string DataFileExtension = ".fdData";
        public const string ShapeFileExtension = ".fdShape";
        private ISpatialLayer _layer;

        protected SpatialItem() {
        }

        protected SpatialItem(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, LicensedFeatures licensedFeatures)
            : base(id, hostId, licensedFeatures)
        {
            _cardPath = cardPath;
            _displayInfo = displayInfo;
        }

        protected SpatialItem(string cardPath, DisplayInfo displayInfo, Guid id, Guid hostId, string name, IMBR mbr, LicensedFeatures licensedFeatures)
            : this(cardPath, displayInfo, id, hostId, licensedFeatures) {
            fileName = name;
            MBR = mbr;
        }

        public abstract void ImportSpatialLayer();

        public abstract void ExportSpatialLayer();

        #region ISpatialItem Members

        /// <summary>
        ///   Gets/sets the type of spatial geometry this spatial item is.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public GeometryType GeometryType {
            get {
                return GetGeometryType(spatialGeometryType);
            }
            set {
                spatialGeometryType = GetGeometryType(value);
                SignalChange();
            }
        }

        /// <summary>
        ///   Gets/sets the file name of the spatial data associated with this <see cref="ISpatialItem"/>.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string FileName {
            get {
                return fileName;
            }
            set {
                ModelUtil.VerifyNotNull(value, "FileName");
                string val;
                if (ModelUtil.ContainsIllegalFileNameChar(value, out val)) {
                    throw new ArgumentException(string.Format(
                                                    Strings.IllegalCharErrorFmt,
                                                    val));
                }
                fileName = value;
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DefinedTypeValue SignalType {
            get { return ModelUtil.CreateDefinedTypeVal(dtSignalType); }
            set {
                ModelUtil.VerifyRepresentation(value, SignalTypeRepTag, "SignalType");
                ModelUtil.SetType(ref dtSignalType, value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute(), TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMBR MBR {
            get { return _MBR; }
            set {
                ModelUtil.VerifyNotNull(value, "MBR");
                _MBR = MBRType.Create(value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute(), TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISpatialLayer SpatialLayer {
            get { return _layer; }
            set { _layer = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Guid FieldID {
            get { return _fieldId; }
            set { _fieldId = value; }
        }

        [Browsable(false), System.Xml.Serialization.XmlIgnoreAttribute()]
        internal bool FieldIdIsSet {
            get { return FieldID != Guid.Empty; }
        }

        #endregion ISpatialItem Members

        #region Logical Connectivity Methods

        public virtual void SetReferences(TargetStream stream) {
            base.SetReferences();

            _cardPath = stream.CardPath;
            _displayInfo = stream.CurrentDisplayInfo;

            if (_MBR != null) {
                _MBR.SetReferences();
            }

            ModelUtil.ClearNamespace(dtSignalType);
        }

        public override bool ValidateReferences(ICollection<string> errors) {
            if (!base.ValidateReferences(errors))
                return false;

            if (_cardPath == null) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "ISpatialItem", "Missing card path."));
                return false;
            }

            if (_MBR != null && !_MBR.ValidateReferences(errors))
                return false;

            if ((SignalType != null) && !ModelUtil.RepresentationMatches(SignalType, SignalTypeRepTag)) {
                errors.Add(
                    ModelUtil.FormValidationError(
                        ID.ToString(),
                        "ISpatialItem.SignalType",
                        string.Format(
                            Strings.InvalidRepDomainIdErrorFmt,
                            ModelUtil.GetRepDomainId(SignalType),
                            ModelUtil.GetRepDomainId(SignalTypeRepTag))));
                return false;
            }

            return true;
        }

        #endregion Logical Connectivity Methods

        #region CopyDelete

        public virtual void Copy(string cardPath, bool overwrite) 
        {
            string originalSpatialFilePath = GetSpatialFilePath();
            string originalDir = Path.GetDirectoryName(originalSpatialFilePath);
            string originalDataFilePath = string.Format("{0}{1}", originalSpatialFilePath, DataFileExtension);
            string originalShapeFilePath = string.Format("{0}{1}", originalSpatialFilePath, ShapeFileExtension);

            string relativePath = "";
            string newCardPath = cardPath;

            if (originalDir != null && originalDir.Length > CardPath.Length) {
                relativePath = originalDir.Substring(CardPath.Length, originalDir.Length - CardPath.Length);
            }

            if (!newCardPath.EndsWith(new string(Path.DirectorySeparatorChar, 1))) {
                newCardPath += Path.DirectorySeparatorChar;
            }

            if (!String.IsNullOrEmpty(relativePath)) {
                newCardPath += relativePath;

                newCardPath += Path.DirectorySeparatorChar;
            }

            if (!FileSystem.Current.DirectoryExists(newCardPath)) {
                FileSystem.Current.CreateDirectory(newCardPath);
            }

            string newDataFilePath = string.Format("{0}{1}", Path.Combine(newCardPath, fileName), DataFileExtension);
            string newShapeFilePath = string.Format("{0}{1}", Path.Combine(newCardPath, fileName), ShapeFileExtension);

            if (FileSystem.Current.FileExists(originalDataFilePath)) {
                FileSystem.Current.CopyFile(originalDataFilePath, newDataFilePath, overwrite);
            }

            if (FileSystem.Current.FileExists(originalShapeFilePath)) {
                FileSystem.Current.CopyFile(originalShapeFilePath, newShapeFilePath, overwrite);
            }

        }

        public virtual void Delete() {
            
            string[] spatialFilePaths = GetSpatialFilePaths();
            foreach (string filePath in spatialFilePaths) {
                FileUtil.DeleteIfExists(filePath);
            }
        }

        public virtual FileInfo[] GetAssociatedFiles() {
            var associatedFiles = new List<FileInfo>();

            foreach (var file in GetSpatialFilePaths()) {
                associatedFiles.Add(new FileInfo(file));
            }
            return associatedFiles.ToArray();
        }

        #endregion CopyDelete

        #region Helper Methods

        protected string CardPath { get { return _cardPath; } }

        protected DisplayInfo DisplayInfo { get { return _displayInfo; } }

        protected virtual string GetSpatialFilePath() {
            //Are we a field spatial item?
            if (!FieldIdIsSet) {
                return GetNonFieldSpatialFilePath();
            }
            return GetFieldSpatialFilePath();
        }

        protected string GetFieldSpatialFilePath() {
            return Path.Combine(ModelUtil.GetFieldDir(CardPath, DisplayInfo, FieldID), FileName);
        }

        protected string GetNonFieldSpatialFilePath() {
            return Path.Combine(CardPath, FileName);
        }

        protected string[] GetSpatialFilePaths() {
            string spatialFilePath = GetSpatialFilePath();
            string dataFile = spatialFilePath + DataFileExtension;
            string shapeFile = spatialFilePath + ShapeFileExtension;

            return new[] { dataFile, shapeFile };
        }

        protected string CreateFileName(string name) {
            return string.Format("{0}{1}", name, ModelUtil.ConvertGuid(ID, true));
        }

        protected string CreateFieldFileName(string name) {
            return ModelUtil.MakeValidFileName(string.Format("{0}{1}", name, ModelUtil.ConvertGuid(_fieldId, true)));
        }

        protected static bool IsValidSpatialFile(string filePath) {
            FileInfo fileInfo = new FileInfo(filePath);
            return fileInfo.Exists && fileInfo.Length > 0;
        }

        protected bool IsValidSpatialDir() { return IsValidSpatialDir(GetSpatialFilePath()); }
        protected static bool IsValidSpatialDir(string spatialFilePath) {
            string spatialDir = Path.GetDirectoryName(spatialFilePath);
            if (string.IsNullOrEmpty(spatialDir)) {
                return false;
            }
            return FileSystem.Current.DirectoryExists(spatialDir);
        }

        private static GeometryType GetGeometryType(SpatialItemSpatialGeometryType type) {
            switch (type) {
                case SpatialItemSpatialGeometryType.line:
                    return GeometryType.Line;
                case SpatialItemSpatialGeometryType.point:
                    return GeometryType.Point;
                case SpatialItemSpatialGeometryType.polygon:
                    return GeometryType.Polygon;
                case SpatialItemSpatialGeometryType.rasterGrid:
                    return GeometryType.RasterGrid;
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }

        private static SpatialItemSpatialGeometryType GetGeometryType(GeometryType type) {
            switch (type) {
                case GeometryType.Line:
                    return SpatialItemSpatialGeometryType.line;
                case GeometryType.Point:
                    return SpatialItemSpatialGeometryType.point;
                case GeometryType.Polygon:
                    return SpatialItemSpatialGeometryType.polygon;
                case GeometryType.RasterGrid:
                    return SpatialItemSpatialGeometryType.rasterGrid;
                default:
                    throw new NotSupportedException(type.ToString());
            }
        }
        #endregion Helper Methods
    }

#pragma warning restore 1591

}
