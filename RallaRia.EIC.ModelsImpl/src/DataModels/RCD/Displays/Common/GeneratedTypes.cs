using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;

using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models;
using RallaRia.UnitSystem;


namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public abstract class EquipmentType : EntityReplicationNamedStateType
    {
		#region field members
		[XmlAttribute]
		public string serialNumber;

		[XmlAttribute(AttributeName="ISONAME")]
		public string _ISONAME;
		#endregion

		#region constructors
		protected EquipmentType() { }
        protected EquipmentType(
			Guid id, Guid hostID,
			LicensedFeatures licensedFeatures) : base(id, hostID, licensedFeatures) { }
		#endregion
	}

	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public abstract class FertilizerType : ProductType
    {
		#region field members
		[XmlAttribute]
		public string fertilizerTypeRef;
		#endregion

		#region constructors
		protected FertilizerType() { }
        protected FertilizerType(
			Guid id, Guid hostID, IProductType prodType,
			LicensedFeatures licensedFeatures) : base(id, hostID, prodType, licensedFeatures) { }
		#endregion
	}
	
	/// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    public abstract class FieldType : LandUnitType
    {
		#region field members
        /// <remarks/>
        [XmlElementAttribute("Comment")]
        public string _Comment;

		/// <remarks/>
		[XmlAttribute]
		public string farmRef;

		/// <remarks/>
		[XmlAttribute]
        [DefaultValue(true)]
		public bool active;

		private IFarm _farm;
		private string _comment;

		#endregion

		#region constructors
		public FieldType()
		{
			active = true;
		}

		protected FieldType(Guid id, Guid hostID, LicensedFeatures licensedFeatures)
			: base(id, hostID, licensedFeatures)
		{
			active = true;
		}
		#endregion

		#region public properties

		/// <remarks/>
		[XmlIgnore]
		public bool Active
		{
			get { return active; }
			set { active = value; SignalChange(); }
		}
		#region public properties Farm
		/// <remarks/>
		[XmlIgnore]
		[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IFarm Farm
		{
			get { return _farm; }
			set
			{
				ModelUtil.VerifyNotNull(value, "Farm");
				_farm = value;
				farmRef = ModelUtil.ConvertGuid(value.ID);
			}
		}
		#endregion

		[XmlIgnore]
		public string Comment
		{
			get { return _comment; }
			set { _comment = value; _Comment = value; SignalChange(); }
		}
		#endregion

		#region public functions

        public override void SetReferences(ISetup setup)
        {
			_comment = _Comment;
            base.SetReferences(setup);
            _farm = setup.FindFarm(new Guid(farmRef));
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (Farm == null)
            {
                errors.Add(ModelUtil.FormValidationError(this.ID.ToString(), "IField",
                    string.Format(Strings.ParamIsNullErrorFmt, "Farm")));
            }

            return errors.Count == 0;
        }
		#endregion
	}
}
