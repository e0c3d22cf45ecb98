namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using global::RallaRia.EIC.Models.RCD.Setup;
	using global::RallaRia.EIC.ModelsImpl.DataModels;
	using global::RallaRia.RepresentationSystem;

	[Serializable()]
	[DesignerCategory("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[XmlType(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[GeneratedCode("xsd", "2.0.50727.42")]
	public class MachineOffsetsConnectionDistance : IConnectionDistance, ITargetStreamProcessor
	{
		private const int _connTypeRepTag = 1009;
		private const int _nonSteeringAxleToConnOffsetRep = 167;

		[XmlElement()]
		public MachineOffsetsConnectionDistanceVrNonSteeringAxleToConnectionOffset vrNonSteeringAxleToConnectionOffset;


		[XmlElement("ConnectionType")]
		public DefinedTypeRepresentationValue _ConnectionType;


		[XmlIgnore()]
		[DisplayName("Connection Type")]
		public DefinedTypeValue ConnectionType
		{
			get
			{
				return ModelUtil.CreateDefinedTypeVal(this._ConnectionType);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "ConnectionType");
				ModelUtil.VerifyRepresentation(value, _connTypeRepTag, "ConnectionType");
				ModelUtil.SetType(ref this._ConnectionType, value);
			}
		}

		[XmlIgnore()]
		[DisplayName("Non-Steering Axle To Connection Offset")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber NonSteeringAxleToConnectionOffset
		{
			get
			{
				return ModelUtil.CreateVariableNum((VariableRepresentationValueType) this.vrNonSteeringAxleToConnectionOffset);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "NonSteeringAxleToConnectionOffset");
				ModelUtil.VerifyRepresentation(value, _nonSteeringAxleToConnOffsetRep, "NonSteeringAxleToConnectionOffset");
				this.vrNonSteeringAxleToConnectionOffset = new MachineOffsetsConnectionDistanceVrNonSteeringAxleToConnectionOffset();
				ModelUtil.SetType(this.vrNonSteeringAxleToConnectionOffset, value);
			}
		}

		internal static void Set(MachineOffsetsConnectionDistance target, MachineOffsetsConnectionDistance signal)
		{
			target.ConnectionType = signal.ConnectionType;
			target.vrNonSteeringAxleToConnectionOffset = signal.vrNonSteeringAxleToConnectionOffset;
		}

		internal static MachineOffsetsConnectionDistance Clone(IConnectionDistance signal)
		{
			MachineOffsetsConnectionDistance newObj = new MachineOffsetsConnectionDistance();
			MachineOffsetsConnectionDistance.Set(newObj, (MachineOffsetsConnectionDistance)signal);
			return newObj;
		}

		public void SetReferences()
		{
			ModelUtil.ClearNamespace(this._ConnectionType);
			ModelUtil.ClearNamespace(this.vrNonSteeringAxleToConnectionOffset);
		}

		public bool ValidateReferences(ICollection<string> errors)
		{
			if (this._ConnectionType == null)
			{
				errors.Add(ModelUtil.FormValidationError("IConnectionDistance", String.Format(ModelsImpl.ParamIsNullErrorFmt, "ConnectionType")));
			}
			if (this.vrNonSteeringAxleToConnectionOffset == null)
			{
				errors.Add(ModelUtil.FormValidationError("IConnectionDistance", String.Format(ModelsImpl.ParamIsNullErrorFmt, "NonSteeringAxleToConnectionOffset")));
			}
			if (!ModelUtil.RepresentationMatches(this.ConnectionType, _connTypeRepTag))
			{
				errors.Add(ModelUtil.FormValidationError("IConnectionDistance.ConnectionType", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.ConnectionType), ModelUtil.GetRepDomainId(_connTypeRepTag))));
				return false;
			}
			if (!ModelUtil.RepresentationMatches(this.NonSteeringAxleToConnectionOffset, _nonSteeringAxleToConnOffsetRep))
			{
				errors.Add(ModelUtil.FormValidationError("IConnectionDistance.NonSteeringAxleToConnectionOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(this.NonSteeringAxleToConnectionOffset), ModelUtil.GetRepDomainId(_nonSteeringAxleToConnOffsetRep))));
				return false;
			}
			return true;
		}
	}
}
