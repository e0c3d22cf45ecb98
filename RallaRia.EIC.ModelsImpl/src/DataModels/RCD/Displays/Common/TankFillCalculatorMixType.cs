using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [Serializable]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    public class TankFillCalculatorMixType : EntityReplicationType, ITankFillCalculatorMix, IEntity<Guid>
    {
        private static readonly int[] PlannedRateRepTag = new int[] { 0x2f, 0x33 };
        private VariableNumber _plannedArea;
        private VariableNumber _plannedRate;
        private VariableNumber _plannedTankSize;
        [XmlElement("ProductMixRef")]
        public EntityReplicationRefType _ProductMixRef;
        private IProductMix _productMix;
        public VariableRepresentationValueType vrPlannedArea;
        public VariableRepresentationValueType vrPlannedTargetRate;
        public VariableRepresentationValueType vrPlannedTankSize;
        [XmlAttribute]
        public bool active;
        [XmlIgnore]
        public bool activeSpecified;
        private const int PlannedAreaRepTag = 0xf2;
        private const int PlannedTankSizeRepTag = 0xf3;

        public TankFillCalculatorMixType()
        {
        }

        public TankFillCalculatorMixType(Guid id, Guid hostID, LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures)
        {
        }

        private void ClearNamespaces()
        {
            ModelUtil.ClearNamespace(this.vrPlannedArea);
            ModelUtil.ClearNamespace(this.vrPlannedTankSize);
            ModelUtil.ClearNamespace(this.vrPlannedTargetRate);
        }

        internal static TankFillCalculatorMixType Create(ITankFillCalculatorMix entity)
        {
            return (TankFillCalculatorMixType) ((TankFillCalculatorMixType) entity).MemberwiseClone();
        }

        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            this._plannedArea = ModelUtil.CreateVariableNum(this.vrPlannedArea);
            this._plannedRate = ModelUtil.CreateVariableNum(this.vrPlannedTargetRate);
            this._plannedTankSize = ModelUtil.CreateVariableNum(this.vrPlannedTankSize);
            if (this._ProductMixRef != null)
            {
                this._productMix = setup.FindProductMix(new Guid(this._ProductMixRef.eridRef));
            }
            this.ClearNamespaces();
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if ((this._ProductMixRef != null) && (this.ProductMix == null))
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "ITankFillCalculatorMix", "Missing product mix."));
            }
            if (!ModelUtil.RepresentationMatches(this.PlannedArea, PlannedAreaRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ITankFillCalculatorMix.PlannedArea", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.PlannedArea), ModelUtil.GetRepDomainId(PlannedAreaRepTag))));
            }
            if (!ModelUtil.RepresentationMatches(this.PlannedRate, TankFillCalculatorMixType.PlannedRateRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ITankFillCalculatorMix.PlannedRate", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.PlannedRate), ModelUtil.GetRepDomainIDs(TankFillCalculatorMixType.PlannedRateRepTag, '/'))));
            }
            if (!ModelUtil.RepresentationMatches(this.PlannedTankSize, PlannedTankSizeRepTag))
            {
                errors.Add(ModelUtil.FormValidationError("ITankFillCalculatorMix.PlannedTankSize", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.PlannedTankSize), ModelUtil.GetRepDomainId(PlannedTankSizeRepTag))));
            }
            return (errors.Count == 0);
        }

        [XmlIgnore]
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.active = value;
                this.activeSpecified = true;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber PlannedArea
        {
            get
            {
                return this._plannedArea;
            }
            set
            {
                ModelUtil.VerifyRepresentation(value, PlannedAreaRepTag, "PlannedArea");
                this._plannedArea = value;
                ModelUtil.SetType(ref this.vrPlannedArea, value);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber PlannedRate
        {
            get
            {
                return this._plannedRate;
            }
            set
            {
                ModelUtil.VerifyRepresentation(value, TankFillCalculatorMixType.PlannedRateRepTag, "PlannedRate");
                this._plannedRate = value;
                ModelUtil.SetType(ref this.vrPlannedTargetRate, value);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber PlannedTankSize
        {
            get
            {
                return this._plannedTankSize;
            }
            set
            {
                ModelUtil.VerifyRepresentation(value, PlannedTankSizeRepTag, "PlannedTankSize");
                this._plannedTankSize = value;
                ModelUtil.SetType(ref this.vrPlannedTankSize, value);
            }
        }

        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IProductMix ProductMix
        {
            get
            {
                return this._productMix;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "Product Mix");
                this._productMix = value;
                EntityReplicationRefType.Set(ref this._ProductMixRef, value as EntityReplicationType);
                base.SignalChange();
            }
        }
    }
}
