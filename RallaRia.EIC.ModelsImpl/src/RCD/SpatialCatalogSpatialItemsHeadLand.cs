namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SpatialCatalogSpatialItemsHeadLand : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Spatial.IHeadlandGroup
    {
        //this constant defines the VariableNumber representation that the headland uses for "HeadlandOffset"
        const int _headlandRepTag = 14;

        //this constant defines the VariableNumber representation that the headland uses for the interior offset
        const int _interiorHeadlandRepTag = 162;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrHeadlandOffset;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrInteriorHeadlandOffset;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useAsTurnPredictor;

        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool useDrivenExteriorHeadland;

        public SpatialCatalogSpatialItemsHeadLand() {
            this.useDrivenExteriorHeadland = false;
        }

        public SpatialCatalogSpatialItemsHeadLand(System.Guid id, System.Guid hostID) 
            : base(id, hostID)
        {
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsTurnPredictor
        {
            get
            {
                return this.useAsTurnPredictor;
            }
            set
            {
                this.useAsTurnPredictor = value;
                this.SignalChange();
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDrivenExterior
        {
            get
            {
                return this.useDrivenExteriorHeadland;
            }
            set
            {
                this.useDrivenExteriorHeadland = value;
                this.SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public RallaRia.RepresentationSystem.VariableNumber ExteriorOffset
        {
            get
            {
                return ModelUtil.ReadVariableRep(this.vrHeadlandOffset);
            }
            set
            {
                ModelUtil.CheckThrowNull(value, "ExteriorOffset");
                ModelUtil.CheckRepTag(value, _headlandRepTag, "ExteriorOffset");
                ModelUtil.WriteVariableRep(ref this.vrHeadlandOffset, value);
                this.SignalChange();
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public RallaRia.RepresentationSystem.VariableNumber InteriorOffset
        {
            get
            {
                return ModelUtil.ReadVariableRep(this.vrInteriorHeadlandOffset);
            }
            set
            {
                if (value != null)
                {
                    ModelUtil.CheckRepTag(value, _interiorHeadlandRepTag, "InteriorOffset");
                }
                ModelUtil.WriteVariableRep(ref this.vrInteriorHeadlandOffset, value);
                this.SignalChange();
            }
        }

        internal static void Set(SpatialCatalogSpatialItemsHeadLand dest, SpatialCatalogSpatialItemsHeadLand source)
        {
            EntityReplicationNamedType.Set(dest, source);
            dest.useAsTurnPredictor = source.useAsTurnPredictor;
            dest.useDrivenExteriorHeadland = source.useDrivenExteriorHeadland;
            dest.vrHeadlandOffset = source.vrHeadlandOffset;
            dest.vrInteriorHeadlandOffset = source.vrInteriorHeadlandOffset;
        }

        internal new static SpatialCatalogSpatialItemsHeadLand Clone(RallaRia.EIC.Models.RCD.Spatial.IHeadlandGroup source)
        {
            SpatialCatalogSpatialItemsHeadLand d = new SpatialCatalogSpatialItemsHeadLand();
            Set(d, (SpatialCatalogSpatialItemsHeadLand)source);
            return d;
        }

        public override void SetReferences()
        {
            base.SetReferences();
            ModelUtil.ArgConvertVariableRep(this.vrHeadlandOffset);
            ModelUtil.ArgConvertVariableRep(this.vrInteriorHeadlandOffset);
        }

        public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
        {
            if (base.ValidateReferences(errors))
            {
                if (vrHeadlandOffset == null)
                {
                    errors.Add(ModelUtil.GetLogError(@"IHeadland", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ExteriorOffset")));
                    return false;
                }
                else if(!ModelUtil.IsRepTag(this.ExteriorOffset, _headlandRepTag))
                {
                    errors.Add(ModelUtil.GetLogError(this.ID.ToString(), "IHeadland.ExteriorOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, 
                        ModelUtil.GetRepDomainId(this.ExteriorOffset), ModelUtil.GetRepTagName(_headlandRepTag))));
                    return false;
                }
                else if (vrInteriorHeadlandOffset != null && !ModelUtil.IsRepTag(this.InteriorOffset, _interiorHeadlandRepTag))
                {
                    errors.Add(ModelUtil.GetLogError(this.ID.ToString(), "IHeadland.InteriorOffset", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, 
                        ModelUtil.GetRepDomainId(this.InteriorOffset), ModelUtil.GetRepTagName(_interiorHeadlandRepTag))));
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
