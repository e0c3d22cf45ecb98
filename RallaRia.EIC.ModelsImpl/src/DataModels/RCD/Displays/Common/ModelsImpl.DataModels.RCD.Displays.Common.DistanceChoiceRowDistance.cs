namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DistanceChoiceRowDistance : RallaRia.EIC.Models.RCD.Setup.IRowDistance, IEntityProcessor {

        private const int EquipmentWidthRowsRepTag  = 97;
        private const int RowWidthRepTag            = 88;
        private const int TrackRowWidthRepTag       = 144;
        private const int TrackSpacingRowsRepTag    = 96;

        public VariableRepresentationValueType vrNumberOfRows;

        public VariableRepresentationValueType vrRowWidth;

        // RallaRia.EIC.Models.RCD.Setup.IRowDistance accessors

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber NumberOfRows {
            get {
                return ModelUtil.CreateVariableNum(this.vrNumberOfRows);
            }
            set {
                ModelUtil.VerifyNotNull(value, "NumRows");
                ModelUtil.VerifyRepresentation(value, new []{ EquipmentWidthRowsRepTag, TrackSpacingRowsRepTag }, "NumberOfRows");
                ModelUtil.SetType(ref this.vrNumberOfRows, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber RowWidth {
            get {
                return ModelUtil.CreateVariableNum(this.vrRowWidth);
            }
            set {
                ModelUtil.VerifyNotNull(value, "RowWidth");
                ModelUtil.VerifyRepresentation(value, new []{ RowWidthRepTag, TrackRowWidthRepTag }, "RowWidth");
                ModelUtil.SetType(ref this.vrRowWidth, value);
            }
        }

        #region RallaRia.EIC.ModelsImpl.IEntityProcessor Members

        public void SetReferences() {
            ModelUtil.ClearNamespace(this.vrNumberOfRows);
            ModelUtil.ClearNamespace(this.vrRowWidth);
        }

        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if (NumberOfRows == null) {
                errors.Add(ModelUtil.FormValidationError("IRowDistance", string.Format(Strings.ParamIsNullErrorFmt, "NumberOfRows")));
            }
            if (RowWidth == null) {
                errors.Add(ModelUtil.FormValidationError("IRowDistance", string.Format(Strings.ParamIsNullErrorFmt, "RowWidth")));
            }
            return (errors.Count == 0);
        }
        #endregion

        internal static DistanceChoiceRowDistance Create(RallaRia.EIC.Models.RCD.Setup.IRowDistance dist) {
            return (DistanceChoiceRowDistance)((DistanceChoiceRowDistance)dist).MemberwiseClone();
        }
    }
}
