namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using System.Xml.Serialization;
    using RallaRia.RepresentationSystem;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class EquipmentElement : EquipmentElementBase {
        
        [System.Xml.Serialization.XmlElementAttribute("DefinedTypeColumn", typeof(DefinedTypeRepresentationColumn))]
        [System.Xml.Serialization.XmlElementAttribute("VariableNumberColumn", typeof(VariableRepresentationColumn))]
        public object _Item;
        
        public VariableRepresentationValueType vrLatency;
        
        public override void SetReferences() {
			SetReferences(this._Item, this.vrLatency);
			ModelUtil.ClearNamespace(this.vrLatency);
		}
		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
			return true;
		}
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="EquipmentElement", Namespace="urn:schemas-rallaria-com:RCD:TransportLogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EquipmentElement1 : EquipmentElementBase {
        
        [System.Xml.Serialization.XmlElementAttribute("DefinedTypeColumn", typeof(DefinedTypeRepresentationColumn))]
        [System.Xml.Serialization.XmlElementAttribute("VariableNumberColumn", typeof(VariableRepresentationColumn))]
        public object _Item;
        
        public VariableRepresentationValueType vrLatency;

		public override void SetReferences() {
			SetReferences(this._Item, this.vrLatency);
			ModelUtil.ClearNamespace(this.vrLatency);
		}
		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
			return true;
		}
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class EquipmentReferencePointType : RallaRia.EIC.Models.RCD.Log.IEquipmentReferencePoint, RallaRia.EIC.Models.RCD.Setup.IReferencePoint, IEntityProcessor, System.ICloneable {
        
        public VariableRepresentationValueType vrInlineOffset;
        
        public VariableRepresentationValueType vrLateralOffset;
        
        public VariableRepresentationValueType vrVerticalOffset;

        public EquipmentReferencePointType() {
		}

		public EquipmentReferencePointType(VariableNumber inlineOffset, VariableNumber lateralOffset) : this() {
			ModelUtil.VerifyNotNull(inlineOffset, "inlineOffset");
			ModelUtil.VerifyNotNull(lateralOffset, "lateralOffset");
			this.InlineOffset = inlineOffset;
			this.LateralOffset = lateralOffset;
		}

		public EquipmentReferencePointType(VariableNumber inlineOffset, VariableNumber lateralOffset, VariableNumber verticalOffset) : this(inlineOffset, lateralOffset) {
			this.VerticalOffset = verticalOffset;
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber InlineOffset {
			get {
				return ModelUtil.CreateVariableNum(vrInlineOffset);
			}
			set {
				ModelUtil.VerifyNotNull(value, "InlineOffset");
				ModelUtil.SetType(ref this.vrInlineOffset, value);
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber LateralOffset {
			get {
				return ModelUtil.CreateVariableNum(vrLateralOffset);
			}
			set {
				ModelUtil.VerifyNotNull(value, "LateralOffset");
				ModelUtil.SetType(ref this.vrLateralOffset, value);
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber VerticalOffset {
			get {
				return ModelUtil.CreateVariableNum(vrVerticalOffset);
			}
			set {
				ModelUtil.SetType(ref this.vrVerticalOffset, value);
			}
		}

		internal static EquipmentReferencePointType Create(RallaRia.EIC.Models.RCD.Log.IEquipmentReferencePoint point) {
			if (!(point is EquipmentReferencePointType)) {
				return ModelUtil.CreateShallowCopy<EquipmentReferencePointType>(point);
			} else {
				return (EquipmentReferencePointType)((EquipmentReferencePointType)point).MemberwiseClone();
			}
		}
		
		public virtual void SetReferences() {
			ModelUtil.ClearNamespace(this.vrInlineOffset);
			ModelUtil.ClearNamespace(this.vrLateralOffset);
			ModelUtil.ClearNamespace(this.vrVerticalOffset);
		}

		public virtual bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
			return true;
		}
		public object Clone() { return MemberwiseClone(); }
	}
}
