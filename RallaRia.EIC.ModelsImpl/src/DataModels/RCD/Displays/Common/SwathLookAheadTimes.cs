using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.TypeConverterAttribute
		(typeof(ExpandableObjectWithoutDisplayConverter))]	
	public class SwathLookAheadTimes : RallaRia.EIC.Models.RCD.Setup.ILookAheadTimes , IEntityProcessor{
		private const int LookAheadTimeTag = 305;
		private const string Vrlookaheadtime = "vrLookAheadTime";
		private const string LookAheaTimeSec = "sec";
		
		public VariableRepresentationValueType vrLookAheadOnTime;
		public VariableRepresentationValueType vrLookAheadOffTime;
		public DefinedTypeRepresentationValue dtOperationClass;
		[System.Xml.Serialization.XmlAttributeAttribute("ISOName")]
		public string _ISOName;

		[System.Xml.Serialization.XmlAttributeAttribute("TankName")]
		public string _TankName;

		[System.Xml.Serialization.XmlAttributeAttribute("ConfigName")]
		public string _ConfigName;

		private string _isoName;
		private string _tankName;
		private string _configName;

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RepresentationSystem.VariableNumber OnTime
		{
			get
			{
				return ModelUtil.CreateVariableNum(vrLookAheadOnTime);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "OnTime");
				ModelUtil.VerifyRepresentation(value, LookAheadTimeTag, "OnTime");
				ModelUtil.VerifyRepresentationRange(value, "OnTime");
				ModelUtil.SetType(ref vrLookAheadOnTime, value);
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
		public RepresentationSystem.VariableNumber OffTime
		{
			get
			{
				return ModelUtil.CreateVariableNum(vrLookAheadOffTime);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "OffTime");
				ModelUtil.VerifyRepresentation(value, LookAheadTimeTag, "OffTime");
				ModelUtil.VerifyRepresentationRange(value, "OffTime");
				ModelUtil.SetType(ref vrLookAheadOffTime, value);
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public RallaRia.EIC.Models.RCD.Enums.OperationType OperationType
		{
			get
			{
				if (null != dtOperationClass)
				{
					return OperationTypeConverter.GetOpType(dtOperationClass.value);
				}
				return new RallaRia.EIC.Models.RCD.Enums.OperationType();
			}
			set
			{
				string str = OperationTypeConverter.GetOpTypeName(value);
				this.dtOperationClass = new DefinedTypeRepresentationValue
				{ value = str,
					definedTypeRepresentation = RepresentationReference.RepresentationInstanceList.dtOperationClass.DomainID };
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public string ISOName
		{
			get
			{
				return _isoName;
			}
			set
			{
				_isoName = value;
				_ISOName = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public string TankName
		{
			get
			{
				return _tankName;
			}
			set
			{
				_tankName = value;
				_TankName = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public string ConfigName
		{
			get
			{
				return _configName;
			}
			set
			{
				_configName = value;
				_ConfigName = value;
			}
		}

		public void SetReferences()
		{
			ModelUtil.ClearNamespace(vrLookAheadOffTime);
			ModelUtil.ClearNamespace(vrLookAheadOnTime);
			ModelUtil.ClearNamespace(dtOperationClass);
			_isoName = _ISOName;
			_tankName = _TankName;
			_configName = _ConfigName;
		}

		public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
		{
			if (null == vrLookAheadOnTime)
			{
				errors.Add(ModelUtil.FormValidationError("SwathLookAheadTimes",
					   string.Format(Strings.ParamIsNullErrorFmt, "OnTime")));
			}
			if (null == vrLookAheadOffTime)
			{
				errors.Add(ModelUtil.FormValidationError("SwathLookAheadTimes",
					   string.Format(Strings.ParamIsNullErrorFmt, "OffTime")));
			}
			if (null == dtOperationClass)
			{
				errors.Add(ModelUtil.FormValidationError("SwathLookAheadTimes",
					   string.Format(Strings.ParamIsNullErrorFmt, "OperationType")));
			}
			return errors.Count == 0; 
		}
	
		public static RallaRia.EIC.Models.RCD.Setup.ILookAheadTimes Create(double onTime, double offTime, RallaRia.EIC.Models.RCD.Enums.OperationType operationType)
		{
			SwathLookAheadTimes swlt = new SwathLookAheadTimes();
			swlt.OnTime = ModelUtil.CreateVariableNum(Vrlookaheadtime, LookAheaTimeSec, onTime);
			swlt.OffTime = ModelUtil.CreateVariableNum(Vrlookaheadtime, LookAheaTimeSec, offTime);
			swlt.OperationType = operationType;
			return swlt;
		}

		internal static SwathLookAheadTimes Create(RallaRia.EIC.Models.RCD.Setup.ILookAheadTimes lookAheadTimes)
		{
			var swlt = ((SwathLookAheadTimes)lookAheadTimes).MemberwiseClone() as SwathLookAheadTimes;
			return swlt;
		}
	}
}
