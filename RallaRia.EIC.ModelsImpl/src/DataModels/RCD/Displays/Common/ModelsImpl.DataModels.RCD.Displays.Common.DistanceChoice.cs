namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DistanceChoice : RallaRia.EIC.Models.RCD.Setup.IDistanceChoice, IEntityProcessor {

        private const int EquipmentWidthRepTag	= 20;
        private const int TrackSpacingRepTag	= 21;

        [System.Xml.Serialization.XmlElementAttribute("RowDistance", typeof(DistanceChoiceRowDistance))]
        [System.Xml.Serialization.XmlElementAttribute("vrDistance", typeof(VariableRepresentationValueType))]
        public object _Item;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useRows;
 
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber Distance {
            get {
                return ModelUtil.CreateVariableNum(_Item as VariableRepresentationValueType);
            }
            set {
                ModelUtil.VerifyNotNull(value, "Distance");
                ModelUtil.VerifyRepresentation(value, new[] { EquipmentWidthRepTag, TrackSpacingRepTag }, "Distance");
                _Item = ModelUtil.CreateVariableVal(value);
                useRows = false;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IRowDistance RowDistance {
            get {
                return _Item as DistanceChoiceRowDistance;
            }
            set {
                ModelUtil.VerifyNotNull(value, "RowDistance");
                _Item = DistanceChoiceRowDistance.Create(value);
                useRows = true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool UseRowDistance {
            get { return useRows; }
        }

        internal static void Set(DistanceChoice toSet, DistanceChoice toCopy) {
            if (toCopy.useRows) {
                toSet.RowDistance = toCopy.RowDistance;
            } else {
                toSet.Distance = toCopy.Distance;
            }
            toSet.useRows = toCopy.useRows;
        }

        internal static DistanceChoice Create(RallaRia.EIC.Models.RCD.Setup.IDistanceChoice dist) {
            var copy = new DistanceChoice();
            Set(copy, (DistanceChoice)dist);
            return copy;
        }

        #region IEntityProcessor Members

        public void SetReferences() {
            if (_Item != null) {
                if (useRows) {
                    ((DistanceChoiceRowDistance)_Item).SetReferences();
                }
                else {
                    var item = _Item as VariableRepresentationValueType;
                    if (item != null) {
                        ModelUtil.ClearNamespace(item);
                        _Item = item;
                    }
                }
            }
        }

        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if (useRows) {
                if (RowDistance == null) {
                    errors.Add(ModelUtil.FormValidationError("IDistanceChoice", string.Format(Strings.ParamIsNullErrorFmt, "RowDistance")));
                }
                else {
                    return ((DistanceChoiceRowDistance)RowDistance).ValidateReferences(errors);
                }
            }
            else {
                if (Distance == null) {
                    errors.Add(ModelUtil.FormValidationError("IDistanceChoice", string.Format(Strings.ParamIsNullErrorFmt, "Distance")));
                }
            }
            return (errors.Count == 0);
        }
        #endregion
    }
}
