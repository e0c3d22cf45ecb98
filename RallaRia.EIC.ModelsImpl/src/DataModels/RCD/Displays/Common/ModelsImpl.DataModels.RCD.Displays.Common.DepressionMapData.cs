namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DepressionMapDataType : SpatialItem, RallaRia.EIC.Models.RCD.Spatial.IDepressionMap {

        private const string ClassColumnName = "Class";

        private RallaRia.GISGeneral.Interfaces.ISpatialValueInt32 _class;

        [System.Xml.Serialization.XmlElementAttribute("ClassColumn", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DepressionMapDataTypeClassColumn _ClassColumn;

        public DepressionMapDataType() {
        }

        public DepressionMapDataType(string cardPath, RallaRia.EIC.Models.DisplayInfo displayInfo, System.Guid id, System.Guid hostId, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures) :
            base(cardPath, displayInfo, id, hostId, licensedFeatures) {
            base.FileName = CreateFileName("DepressionMap");
        }

        #region RallaRia.EIC.Models.RCD.Spatial.IDepressionMap accessors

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
        public RallaRia.GISGeneral.Interfaces.ISpatialValueInt32 DepressionClass {
            get {
                return _class;
            }
            set {
                _class = value;
                SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public string DepressionClassColumnName {
            get {
                if (_ClassColumn == null)
                    return "";
                return _ClassColumn.columnID;
            }
            set {
                ModelUtil.VerifyNotNull(value, "ClassColumnName");
                _ClassColumn = new DepressionMapDataTypeClassColumn { columnID = value };
                SignalChange();
            }
        }
        #endregion

        #region RallaRia.EIC.Models.RCD.Spatial.ISpatialItem implementation
        public override void ImportSpatialLayer() {
            string path = GetSpatialFilePath();

            if (!IsValidSpatialFile(path + ShapeFileExtension))
                return;

            RallaRia.GISGeneral.Interfaces.ISpatialValueDouble junk = null;
            var dataPlanes = new System.Collections.Generic.List<RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition>();
            var classDataPlane = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionInt32(ClassColumnName) { SpatialValue = _class };
            dataPlanes.Add(classDataPlane);
            ShapeLayer = RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerImporter.ImportShapeLayer(
                path,
                dataPlanes.ToArray(),
                RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.Polygon,
                false,
                ref junk);
        }

        public override void ExportSpatialLayer() {
            string path = GetSpatialFilePath();

            if (!IsValidSpatialDir(path))
                return;

            RallaRia.GISGeneral.Interfaces.ISpatialValueDouble junk = null;
            var dataPlanes = new System.Collections.Generic.List<RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition>();
            var classIdDataPlane = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionInt32(DepressionClassColumnName) { SpatialValue = DepressionClass };
            dataPlanes.Add(classIdDataPlane);
            RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerExporter.ExportShapeLayer(
                path,
                ShapeLayer,
                dataPlanes.ToArray(),
                RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.Polyline,
                false,
                ref junk);
        }
        #endregion

        #region RallaRia.EIC.Models.IEntityProcessor implementation

        public void SetReferences(RallaRia.EIC.Models.RCD.Spatial.ISurfaceWaterManagementStream stream) {
            base.SetReferences(stream as TargetStream);

            if (stream.Field != null)
                base.FieldID = stream.Field.ID;
        }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if (!base.ValidateReferences(errors))
                return false;

            if (base.FieldID == System.Guid.Empty)
                errors.Add(ModelUtil.FormValidationError(base.ID.ToString(), "IDepressionMap", "Missing field ID."));

            if (ShapeLayer == null)
                errors.Add(ModelUtil.FormValidationError(base.ID.ToString(), "IDepressionMap", string.Format(Strings.ParamIsNullErrorFmt, "ShapeLayer")));

            return (errors.Count == 0);
        }
        #endregion

        internal static DepressionMapDataType Create(RallaRia.EIC.Models.RCD.Spatial.IDepressionMap entity) {
            if (!(entity is DepressionMapDataType))
                return ModelUtil.CreateShallowCopy<DepressionMapDataType>(entity);
            return ((DepressionMapDataType)(((DepressionMapDataType)entity).MemberwiseClone()));
        }
    }
}
