namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System.Xml.Serialization;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	public class SetupTypeProductsCropCropVariety : CropVarietyType, RallaRia.EIC.Models.RCD.Setup.ICropVariety {
		
		public SetupTypeProductsCropCropVariety() {
		}
		
		public SetupTypeProductsCropCropVariety(System.Guid id, System.Guid hostID) : 
				base(id, hostID) {
		}
		
		internal static void Set(SetupTypeProductsCropCropVariety toSet, SetupTypeProductsCropCropVariety toCopy) {
			CropVarietyType.Set(toSet, toCopy);
		}
		
		internal static SetupTypeProductsCropCropVariety Create(RallaRia.EIC.Models.RCD.Setup.ICropVariety product) {
			SetupTypeProductsCropCropVariety toConvert = new SetupTypeProductsCropCropVariety();
			Set(toConvert, ((SetupTypeProductsCropCropVariety)(product)));
			return toConvert;
		}

		public override void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
		{
			// Call the base class implementation first
			base.SetReferences(setup);
			
			// Set references
			if (this.brandRef != null)
			{
				foreach (RallaRia.EIC.Models.RCD.Setup.IBrand brand in setup.Brands)
				{
					if (brand.ID == new System.Guid(this.brandRef))
					{
						this.Brand = brand;
						break;
					}
				}
			}
		}

		public override bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			// Call the base class implementation first
			if (!base.ValidateReferences(errors))
			{
				return false;
			}
			
			// Validate references
			if (this.brandRef != null && this.Brand == null)
        	{
        		errors.Add(ModelUtil.ToString(this.ID.ToString(), "ICropVariety", "Missing brand."));
        		return false;
			}
			
			return true;
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]	
	[System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
	public abstract class CropVarietyType : CropInputComponentType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("DefaultLot")]
		public DefaultLotType _DefaultLot;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool treated;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool treatedSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute("GMO")]
		public bool _GMO;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool _GMOSpecified;
		
		protected CropVarietyType() {
			this.treated = false;
			this.treatedSpecified = true;
			this._GMO = false;
			this._GMOSpecified = true;
		}
		
		protected CropVarietyType(System.Guid id, System.Guid hostID) : 
				base(id, hostID) {
			this.treated = false;
			this.treatedSpecified = true;
			this._GMO = false;
			this._GMOSpecified = true;
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		public bool Treated {
			get {
				return treated;
			}
			set {
				treated = value;
				SignalChange();
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		[System.ComponentModel.DisplayName("GMO")]
		public bool GMO {
			get {
				return _GMO;
			}
			set {
				_GMO = value;
				SignalChange();
			}
		}
		
		[System.Xml.Serialization.XmlIgnore()]
		[System.ComponentModel.DisplayName("Default Seed Lot")]
		[System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		public RallaRia.EIC.Models.RCD.Setup.IDefaultSeedLot DefaultSeedLot {
			get {
				return _DefaultLot;
			}
			set {
				if ((value == null))
				{
					_DefaultLot = null;
					SignalChange();
				}
				else
				{
					_DefaultLot = DefaultLotType.Create(value);
					SignalChange();
				}
			}
		}
		
		public virtual void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup)
		{
			if (_DefaultLot != null)
        	{
				_DefaultLot.SetReferences();
			}
		}
		
		protected static void Set(CropVarietyType toSet, CropVarietyType toCopy) {
			CropInputComponentType.Set(toSet, toCopy);
			toSet._DefaultLot = toCopy._DefaultLot;
			toSet.treated = toCopy.treated;
			toSet.treatedSpecified = toCopy.treatedSpecified;
			toSet._GMO = toCopy._GMO;
			toSet._GMOSpecified = toCopy._GMOSpecified;
		}
	}
}
