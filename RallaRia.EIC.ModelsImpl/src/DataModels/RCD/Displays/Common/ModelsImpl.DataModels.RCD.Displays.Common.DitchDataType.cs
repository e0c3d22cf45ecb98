namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    public class DitchDataType : ElevationDataType, RallaRia.EIC.Models.RCD.Spatial.IDitchData {

        private RallaRia.GISGeneral.Interfaces.ISpatialValueRepresentationNumber _elevationSpatialValue;
        private RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType _signalTypeSpatialValue;
        private System.Guid _ditchTrackDataSetId;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string trackRef;

        public DitchDataType() {
            this._ditchTrackDataSetId = System.Guid.Empty;
        }

        public DitchDataType(string cardPath, RallaRia.EIC.Models.DisplayInfo displayInfo, System.Guid id, System.Guid hostId, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures) :
            base(cardPath, displayInfo, id, hostId, licensedFeatures) {
            base.FileName = CreateFileName("DitchData");
        }

        #region RallaRia.EIC.Models.RCD.Spatial.IDitchData accessors

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.GISGeneral.Interfaces.ISpatialShapeLayer ShapeLayer {
            get {
                return SpatialLayer as RallaRia.GISGeneral.Interfaces.ISpatialShapeLayer;
            }
            set {
                ModelUtil.VerifyNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.DefinedTypeColumn SignalTypeColumn {
            get {
                return ModelUtil.CreateDefinedTypeCol(_SignalTypeColumn);
            }
            set {
                ModelUtil.VerifyNotNull(value, "SignalTypeColumn");
                ModelUtil.SetType(ref _SignalTypeColumn, value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableRepresentationColumn ElevationColumn {
            get {
                return ModelUtil.CreateVariableCol(_ElevationColumn);
            }
            set {
                ModelUtil.VerifyNotNull(value, "ElevationColumn");
                ModelUtil.SetType(ref _ElevationColumn, value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Guid DitchTrackID {
            get {
                if (string.IsNullOrEmpty(trackRef))
                    return System.Guid.Empty;
                return new System.Guid(trackRef);
            }
            set {
                ModelUtil.VerifyNotEmpty(value, "DitchTrackID");
                trackRef = ModelUtil.ConvertGuid(value);
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.Guid DitchTrackDataSetID {
            get {
                return _ditchTrackDataSetId;
            }
            set {
                ModelUtil.VerifyNotEmpty(value, "DitchTrackDataSetID");
                _ditchTrackDataSetId = value;
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.GISGeneral.Interfaces.ISpatialValueRepresentationNumber ElevationSpatialValue {
            get {
                return _elevationSpatialValue;
            }
            set {
                _elevationSpatialValue = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType SignalTypeSpatialValue {
            get {
                return _signalTypeSpatialValue;
            }
            set {
                _signalTypeSpatialValue = value;
            }
        }       
        #endregion

        #region RallaRia.EIC.ModelsIMpl.RCD.SpatialItem implementation
        public override void ImportSpatialLayer() {
            string path = GetSpatialFilePath();
            if (!IsValidSpatialFile(path + ShapeFileExtension))
                return;

            RallaRia.GISGeneral.Interfaces.ISpatialValueDouble noSlope = null;
            var elevation = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionVariableRepresentation(ElevationColumn.ColumnId, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.VariableRepresentation);
            var signalType = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionDefinedTypeRepresentation(SignalTypeColumn.ColumnId, SignalTypeColumn.DefinedRepresentation);
            ShapeLayer = RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerImporter.ImportShapeLayer(
                path,
                new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition[] { elevation, signalType },
                RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.Polygon,
                false,
                ref noSlope);
            ElevationSpatialValue = elevation.SpatialValue as RallaRia.GISGeneral.Interfaces.ISpatialValueRepresentationNumber;
            SignalTypeSpatialValue = signalType.SpatialValue as RallaRia.GISGeneral.Interfaces.ISpatialValueDefinedType;
        }

        public override void ExportSpatialLayer() {
            string path = GetSpatialFilePath();

            if (!IsValidSpatialDir(path))
                return;

            RallaRia.GISGeneral.Interfaces.ISpatialValueDouble junk = null;
            var dataPlanes = new System.Collections.Generic.List<RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition>();
            var varDataPlane = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionVariableRepresentation(ElevationColumn.ColumnId, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.SourceUnitOfMeasure, ElevationColumn.VariableRepresentation) { SpatialValue = ElevationSpatialValue };
            dataPlanes.Add(varDataPlane);
            var definedTypeDataPlane = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionDefinedTypeRepresentation(SignalTypeColumn.ColumnId, SignalTypeColumn.DefinedRepresentation) { SpatialValue = SignalTypeSpatialValue };
            dataPlanes.Add(definedTypeDataPlane);
            RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerExporter.ExportShapeLayer(
                path,
                ShapeLayer,
                dataPlanes.ToArray(),
                RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.Polygon,
                false,
                ref junk);
        }
        #endregion

        #region RallaRia.EIC.Models.IEntityProcessor implementation
        public virtual void SetReferences(RallaRia.EIC.Models.RCD.Spatial.ISurfaceWaterManagementStream stream) {
            base.SetReferences(stream as TargetStream);

            if (stream.Field != null)
                base.FieldID = stream.Field.ID;

            var sc5 = (SpatialCatalog5)stream;
            var dt = sc5._SpatialItems._DitchTracks;
            if (dt != null)
                _ditchTrackDataSetId = dt.ID;
        }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            base.ValidateReferences(errors);

            if (base.FieldID == System.Guid.Empty)
                errors.Add(ModelUtil.FormValidationError(base.ID.ToString(), "IDitchData", "Missing field ID."));

            if (DitchTrackID == System.Guid.Empty)
                errors.Add(ModelUtil.FormValidationError(base.ID.ToString(), "IDitchData", "Missing ditch track reference."));

            if (ShapeLayer == null)
                errors.Add(ModelUtil.FormValidationError(base.ID.ToString(), "IDitchData", string.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));

            return (errors.Count == 0);
        }

        internal static DitchDataType Create(RallaRia.EIC.Models.RCD.Spatial.IDitchData entity) {
            if (!(entity is DitchDataType))
                return ModelUtil.CreateShallowCopy<DitchDataType>(entity);
            return ((DitchDataType)(((DitchDataType)entity).MemberwiseClone()));
        }
        #endregion
    }
}
