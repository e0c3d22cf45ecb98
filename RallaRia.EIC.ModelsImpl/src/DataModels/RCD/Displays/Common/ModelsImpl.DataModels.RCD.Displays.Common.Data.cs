namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DefaultLotTypeSeedWeight : RallaRia.EIC.Models.RCD.Setup.ISeedWeight, IEntityProcessor {
        private static readonly RallaRia.RepresentationReference.RepresentationGroup SeedsPerContainerRepGroup = RallaRia.RepresentationReference.RepresentationGroupInstanceList.rgSeedsPerPackageSeeds;

        private static readonly RallaRia.RepresentationReference.RepresentationGroup WeightPerContainerRepGroup = RallaRia.RepresentationReference.RepresentationGroupInstanceList.rgSeedsPerPackageWeight;

        private const int SeedMassRepTag = 30;

        private const int MassPer1000SeedsRepTag = 17;

        public VariableRepresentationValueType vrSeedsPerContainer;

        public VariableRepresentationValueType vrSeedsPerWeight;

        public VariableRepresentationValueType vrWeightPerContainer;

        public VariableRepresentationValueType vrWeightPer1000Seed;

        // RallaRia.EIC.Models.RCD.Setup.ISeedWeight assessors

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber SeedsPerContainer {
            get {
                return ModelUtil.CreateVariableNum(this.vrSeedsPerContainer);
            }
            set {
                if (value != null) {
                    ModelUtil.VerifyRepresentation(value, SeedsPerContainerRepGroup, "SeedsPerContainer");
                }
                ModelUtil.SetType(ref this.vrSeedsPerContainer, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber SeedsPerWeight {
            get {
                return ModelUtil.CreateVariableNum(this.vrSeedsPerWeight);
            }
            set {
                if (value != null) {
                    ModelUtil.VerifyRepresentation(value, SeedMassRepTag, "SeedsPerWeight");
                }
                ModelUtil.SetType(ref this.vrSeedsPerWeight, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber WeightPerThousandSeeds {
            get {
                return ModelUtil.CreateVariableNum(this.vrWeightPer1000Seed);
            }
            set {
                if (value != null) {
                    ModelUtil.VerifyRepresentation(value, MassPer1000SeedsRepTag, "WeightPerThousandSeeds");
                }
                ModelUtil.SetType(ref this.vrWeightPer1000Seed, value);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableNumber WeightPerContainer {
            get {
                return ModelUtil.CreateVariableNum(this.vrWeightPerContainer);
            }
            set {
                if (value != null) {
                    ModelUtil.VerifyRepresentation(value, WeightPerContainerRepGroup, "WeightPerContainer");
                }
                ModelUtil.SetType(ref this.vrWeightPerContainer, value);
            }
        }

        public void SetReferences() {
            ModelUtil.ClearNamespace(this.vrSeedsPerContainer);
            ModelUtil.ClearNamespace(this.vrSeedsPerWeight);
            ModelUtil.ClearNamespace(this.vrWeightPer1000Seed);
            ModelUtil.ClearNamespace(this.vrWeightPerContainer);
        }

        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if (this.vrSeedsPerWeight != null) {
                if (!ModelUtil.RepresentationMatches(SeedsPerWeight, SeedMassRepTag)) {
                    errors.Add(ModelUtil.FormValidationError("ISeedWeight.SeedsPerWeight", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(SeedsPerWeight), ModelUtil.GetRepDomainId(SeedMassRepTag))));
                }
            }
            if (this.vrWeightPer1000Seed != null) {
                if (!ModelUtil.RepresentationMatches(WeightPerThousandSeeds, MassPer1000SeedsRepTag)) {
                    errors.Add(ModelUtil.FormValidationError("ISeedWeight.WeightPerThousandSeeds", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(WeightPerThousandSeeds), ModelUtil.GetRepDomainId(MassPer1000SeedsRepTag))));
                }
            }
            if (this.vrSeedsPerContainer != null) {
                if (!ModelUtil.RepresentationMatches(SeedsPerContainer, SeedsPerContainerRepGroup)) {
                    errors.Add(ModelUtil.FormValidationError("ISeedWeight.SeedsPerContainer", string.Format(Strings.DomainIdNotInGroupErrorFmt, ModelUtil.GetRepDomainId(SeedsPerContainer), SeedsPerContainerRepGroup.DomainID)));
                }
            }
            if (this.vrWeightPerContainer != null) {
                if (!ModelUtil.RepresentationMatches(WeightPerContainer, WeightPerContainerRepGroup)) {
                    errors.Add(ModelUtil.FormValidationError("ISeedWeight.WeightPerContainer", string.Format(Strings.DomainIdNotInGroupErrorFmt, ModelUtil.GetRepDomainId(WeightPerContainer), WeightPerContainerRepGroup.DomainID)));
                }
            }
            return errors.Count == 0;
        }

        internal static DefaultLotTypeSeedWeight Create(RallaRia.EIC.Models.RCD.Setup.ISeedWeight entity) {
            return ((DefaultLotTypeSeedWeight)(((DefaultLotTypeSeedWeight)entity).MemberwiseClone()));
        }
    }
}
