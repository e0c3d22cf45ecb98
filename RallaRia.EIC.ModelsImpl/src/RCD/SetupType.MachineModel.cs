namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using RallaRia.EIC.Models.RCD;
	using RallaRia.EIC.Models.RCD.Setup;
	using RallaRia.EIC.Tools.UI.Converters;
	using RallaRia.RepresentationSystem;

	[Serializable]
	[XmlType(AnonymousType=true,Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[DesignerCategory("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
	public class SetupTypeMachineModel : EntityReplicationNamedType, IMachineModel
	{
		private const Int32 _fnTypeRepTag = 1019;

		[XmlElement("MachineDefinition")]
		public MachineDefinition _MachineDefinition;
		[XmlElement("dtFunctionTypeChoice")]
		public DefinedTypeRepresentationValue[] dtFunctionTypeChoice;
		[XmlAttribute("machineTypeRef")]
		public String machineTypeRef;
		[XmlAttribute("machineModelId")]
		public UInt16 machineModelId;
		private IMachineType _type;
		private List<DefinedTypeValue> _functions = new List<DefinedTypeValue>();

		#region FUNCTIONS
		public SetupTypeMachineModel()
		{
			machineModelId = 0;
		}
		public SetupTypeMachineModel(Guid id, Guid hostID)
			: base(id, hostID)
		{
			machineModelId = 0;
		}

		[XmlIgnore]
		[DisplayName("Machine Definition")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IMachineDefinition MachineDefinition
		{
			get { return _MachineDefinition; }
			set { throw new NotSupportedException(); }
		}

		[XmlIgnore]
		[DisplayName("Model ID")]
		public Int32 ModelID
		{
			get { return machineModelId; }
			set
			{
				if (value >= 0 && value <= UInt16.MaxValue)
				{
					machineModelId = (UInt16)value;

					SignalChange();
				}
				else
				{
					throw new ArgumentOutOfRangeException("ModelID");
				}
			}
		}

		[XmlIgnore]
		[DisplayName("Machine Type")]
		[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
		public IMachineType MachineType
		{
			get { return _type; }
			set
			{
				ModelUtil.CheckForNull(value, "MachineType");
				this._type = value;

				this.machineTypeRef = ModelUtil.GetXml(value.ID);

				SignalChange();
			}
		}

		[XmlIgnore]
		[DisplayName("Function Types")]
		[TypeConverter(typeof(CollectionConverter<DefinedTypeValue>))]
		public IList<DefinedTypeValue> FunctionTypes
		{
			get { return this._functions.AsReadOnly(); }
			set
			{
				ModelUtil.CheckForNull(value, "FunctionTypeChoices");

				this._functions = new List<DefinedTypeValue>(value);
				this.dtFunctionTypeChoice = new DefinedTypeRepresentationValue[value.Count];

				for (Int32 i = 0; i < value.Count; i++)
				{
					this.dtFunctionTypeChoice[i] = new DefinedTypeRepresentationValue();
					ModelUtil.SetWriteRepresentation(value[i], _fnTypeRepTag, "FunctionTypeChoices");
					ModelUtil.CopyFrom(ref this.dtFunctionTypeChoice[i], value[i]);
				}

				SignalChange();
			}
		}
		#endregion

		#region HELPERS
		internal static void Set(SetupTypeMachineModel target, SetupTypeMachineModel source)
		{
			EntityReplicationNamedType.Set(target, source);
			target._functions = source._functions;
			target._type = source._type;
			target.dtFunctionTypeChoice = source.dtFunctionTypeChoice;
			target._MachineDefinition = source._MachineDefinition;
			target.machineModelId = source.machineModelId;
			target.machineTypeRef = source.machineTypeRef;
		}

		internal static SetupTypeMachineModel Set(IMachineModel source)
		{
			SetupTypeMachineModel model = new SetupTypeMachineModel();
			SetupTypeMachineModel.Set(model, (SetupTypeMachineModel)source);

			return model;
		}
		#endregion

		#region PARTIAL & SERIALIZABLE
		public override void SetReferences()
		{
			throw new NotSupportedException();
		}

		public void SetReferences(ISetup setup)
		{
			base.SetReferences();

			foreach (var machineType in setup.MachineTypes)
				if (machineType.ID == new Guid(this.machineTypeRef))
					this._type = machineType;

			if (this.dtFunctionTypeChoice != null)
				for (Int32 i = 0; i < this.dtFunctionTypeChoice.Length; i++)
				{
					var defType = this.dtFunctionTypeChoice[i];
					_functions.Add(defType.GetDefinedType());
				}

			this._MachineDefinition = null;
		}

		public override Boolean ValidateReferences(ICollection<String> errors)
		{
			if (!base.ValidateReferences(errors))
				return false;

			if (MachineType == null)
			{
				errors.Add(ModelUtil.GetErrorString(ID.ToString(), "IMachineModel", String.Format(ModelsImpl.ParamIsNullErrorFmt, "MachineType")));
				return false;
			}

			if (this._MachineDefinition != null)
			{
				errors.Add(ModelUtil.GetErrorString(ID.ToString(), "IImplementModel.MachineDefinition", String.Format("The machine model definition is not supported.")));
				return false;
			}

			foreach (var fnType in this.FunctionTypes)
				if (!ModelUtil.HasRepresentation(fnType, _fnTypeRepTag))
				{
					errors.Add(ModelUtil.GetErrorString("IMachineModel.FunctionTypes",
						String.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, fnType.ToString(), ModelUtil.ToXml(_fnTypeRepTag))));
					return false;
				}

			return true;
		}
		#endregion
	}
}
