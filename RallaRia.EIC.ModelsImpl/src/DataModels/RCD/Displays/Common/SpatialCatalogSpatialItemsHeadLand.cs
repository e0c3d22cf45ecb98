using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
    public class SpatialCatalogSpatialItemsHeadLand : EntityReplicationNamedType, IHeadlandGroup
    {
        private const int HeadlandRepTag = 14;

        private const int InteriorHeadlandRepTag = 162;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrHeadlandOffset;

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrInteriorHeadlandOffset;

        [XmlAttribute]
        public bool useAsTurnPredictor;

        [DefaultValue(false)]
        [XmlAttribute]
        public bool useDrivenExteriorHeadland;

        public SpatialCatalogSpatialItemsHeadLand() {
            useDrivenExteriorHeadland = false;
        }

        public SpatialCatalogSpatialItemsHeadLand(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures) {
        }

        [XmlIgnore]
        public bool IsTurnPredictor {
            get { return useAsTurnPredictor; }
            set { useAsTurnPredictor = value;
                SignalChange();
            }
        }

        [XmlIgnore]
        public bool IsDrivenExterior {
            get { return useDrivenExteriorHeadland; }
            set {
                useDrivenExteriorHeadland = value;
                SignalChange();
            }
        }

        [XmlIgnore]
        public VariableNumber ExteriorOffset {
            get {
                return ModelUtil.CreateVariableNum(vrHeadlandOffset);
            }
            set {
                ModelUtil.VerifyNotNull(value, "ExteriorOffset");
                ModelUtil.VerifyRepresentation(value, HeadlandRepTag, "ExteriorOffset");
                ModelUtil.SetType(ref vrHeadlandOffset, value);
                SignalChange();
            }
        }

        [XmlIgnore]
        public VariableNumber InteriorOffset {
            get {
                return ModelUtil.CreateVariableNum(vrInteriorHeadlandOffset);
            }
            set {
                if(value != null)
                    ModelUtil.VerifyRepresentation(value, InteriorHeadlandRepTag, "InteriorOffset");
                ModelUtil.SetType(ref vrInteriorHeadlandOffset, value);
                SignalChange();
            }
        }

        internal static SpatialCatalogSpatialItemsHeadLand Create(IHeadlandGroup entity) {
            return (SpatialCatalogSpatialItemsHeadLand)((SpatialCatalogSpatialItemsHeadLand)entity).MemberwiseClone();
        }

        public override void SetReferences() {
            base.SetReferences();
            ModelUtil.ClearNamespace(vrHeadlandOffset);
            ModelUtil.ClearNamespace(vrInteriorHeadlandOffset);
        }

        public override bool ValidateReferences(ICollection<string> errors) {
            base.ValidateReferences(errors);
            if(vrHeadlandOffset == null) {
                errors.Add(ModelUtil.FormValidationError("IHeadland", string.Format(Strings.ParamIsNullErrorFmt, "ExteriorOffset")));
                return false;
            }
            if(!ModelUtil.RepresentationMatches(ExteriorOffset, HeadlandRepTag)) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IHeadland.ExteriorOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId((ExteriorOffset)), ModelUtil.GetRepDomainId(HeadlandRepTag))));
                return false;
            }
            if(vrInteriorHeadlandOffset != null && !ModelUtil.RepresentationMatches(InteriorOffset, InteriorHeadlandRepTag)) {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IHeadland.InteriorOffset", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId((InteriorOffset)), ModelUtil.GetRepDomainId(InteriorHeadlandRepTag))));
                return false;
            }
            return errors.Count == 0;
        }
    }
}
