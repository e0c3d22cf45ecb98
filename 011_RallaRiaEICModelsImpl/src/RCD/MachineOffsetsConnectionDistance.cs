namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using global::RallaRia.EIC.Models.RCD.Setup;
	using global::RallaRia.EIC.Tools.UI.Converters;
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
				return ModelUtil.ToDefinedTypeValue(this._ConnectionType);
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "ConnectionType");
				ModelUtil.CheckRepresentation(value, _connTypeRepTag, "ConnectionType");
				ModelUtil.Set(ref this._ConnectionType, value);
			}
		}

		[XmlIgnore()]
		[DisplayName("Non-Steering Axle To Connection Offset")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public VariableNumber NonSteeringAxleToConnectionOffset
		{
			get
			{
				return ModelUtil.ToVariableNumber((VariableRepresentationValueType) this.vrNonSteeringAxleToConnectionOffset);
			}
			set
			{
				ModelUtil.CheckIsNotNull(value, "NonSteeringAxleToConnectionOffset");
				ModelUtil.CheckRepresentation(value, _nonSteeringAxleToConnOffsetRep, "NonSteeringAxleToConnectionOffset");
				this.vrNonSteeringAxleToConnectionOffset = new MachineOffsetsConnectionDistanceVrNonSteeringAxleToConnectionOffset();
				ModelUtil.Set(this.vrNonSteeringAxleToConnectionOffset, value);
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
			ModelUtil.Init(this._ConnectionType);
			ModelUtil.Init(this.vrNonSteeringAxleToConnectionOffset);
		}

		public bool ValidateReferences(ICollection<string> errors)
		{
			if (this._ConnectionType == null)
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IConnectionDistance", String.Format(ModelsImpl.ParamIsNullErrorFmt, "ConnectionType")));
			}
			if (this.vrNonSteeringAxleToConnectionOffset == null)
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IConnectionDistance", String.Format(ModelsImpl.ParamIsNullErrorFmt, "NonSteeringAxleToConnectionOffset")));
			}
			if (!ModelUtil.Check(this.ConnectionType, _connTypeRepTag))
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IConnectionDistance.ConnectionType", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.ToString(this.ConnectionType), ModelUtil.ToString(_connTypeRepTag))));
				return false;
			}
			if (!ModelUtil.Check(this.NonSteeringAxleToConnectionOffset, _nonSteeringAxleToConnOffsetRep))
			{
				errors.Add(ModelUtil.ReferenceErrorMsg("IConnectionDistance.NonSteeringAxleToConnectionOffset", String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.ToString(this.NonSteeringAxleToConnectionOffset), ModelUtil.ToString(_nonSteeringAxleToConnOffsetRep))));
				return false;
			}
			return true;
		}
	}
}
