namespace RallaRia.EIC.ModelsImpl.RCD
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using RallaRia.EIC.Models.RCD.Setup;
	using RallaRia.EIC.Tools.UI.Converters;

	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
	[System.SerializableAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	public partial class SetupType : ISetup, ITargetStreamProcessor
	{
		private static readonly FileSchemaContentVersionInfoType _fileSchemaVersion;

		#region Setup Members
		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IBrand>))]
		public IList<IBrand> Brands
		{
			get
			{
				return ModelUtil.ToIList<IBrand>(_Brand);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Brands");
				ModelUtil.ToArray<SetupTypeBrand, IBrand>(ref _Brand, value, SetupTypeBrand.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IChemical>))]
		public IList<IChemical> Chemicals
		{
			get
			{
				return (null != _Products) ? ModelUtil.ToIList<IChemical>(_Products._Chemical) : new List<IChemical>();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Chemicals");
				if (null == _Products)
				{
					_Products = new SetupTypeProducts();
				}
				ModelUtil.ToArray<SetupTypeProductsChemical, IChemical>(ref _Products._Chemical, value, SetupTypeProductsChemical.ToModel, true);
			}
		}

		[XmlIgnore]
		[DisplayName("Chemical Types")]
		[TypeConverter(typeof(CollectionConverter<IProductType>))]
		public IList<IProductType> ChemicalTypes
		{
			get
			{
				return ModelUtil.ToIList<IProductType>(_ChemicalType);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "ChemicalTypes");
				ModelUtil.ToArray<SetupTypeChemicalType, IProductType>(ref _ChemicalType, value, SetupTypeChemicalType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IClient>))]
		public IList<IClient> Clients
		{
			get
			{
				return _clients.AsReadOnly();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Clients");
				_clients = new List<IClient>(value);
				UpdateParticipantList();
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ICrop>))]
		public IList<ICrop> Crops
		{
			get
			{
				return (null != _Products) ? ModelUtil.ToIList<ICrop>(_Products._Crop) : new List<ICrop>();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Crops");
				if (value.Count > 256)
				{
					throw new ArgumentOutOfRangeException("Crops");
				}
				if (null == _Products)
				{
					_Products = new SetupTypeProducts();
				}
				ModelUtil.ToArray<SetupTypeProductsCrop, ICrop>(ref _Products._Crop, value, SetupTypeProductsCrop.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFarm>))]
		public IList<IFarm> Farms
		{
			get
			{
				return ModelUtil.ToIList<IFarm>(_Farm);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Farms");
				ModelUtil.ToArray<SetupTypeFarm, IFarm>(ref _Farm, value, SetupTypeFarm.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFertilizer>))]
		public IList<IFertilizer> Fertilizers
		{
			get
			{
				return (null != _Products) ? ModelUtil.ToIList<IFertilizer>(_Products._Fertilizer) : new List<IFertilizer>();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Fertilizers");
				if (null == _Products)
				{
					_Products = new SetupTypeProducts();
				}
				ModelUtil.ToArray<SetupTypeProductsFertilizer, IFertilizer>(ref _Products._Fertilizer, value, SetupTypeProductsFertilizer.ToModel, true);
			}
		}

		[XmlIgnore]
		[DisplayName("Fertilizer Types")]
		[TypeConverter(typeof(CollectionConverter<IProductType>))]
		public IList<IProductType> FertilizerTypes
		{
			get
			{
				return ModelUtil.ToIList<IProductType>(_FertilizerType);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "FertilizerTypes");
				ModelUtil.ToArray<SetupTypeFertilizerType, IProductType>(ref _FertilizerType, value, SetupTypeFertilizerType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IField>))]
		public IList<IField> Fields
		{
			get
			{
				return ModelUtil.ToIList<IField>(_Field);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Field");
				ModelUtil.ToArray<SetupTypeField, IField>(ref _Field, value, SetupTypeField.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFlag>))]
		public IList<IFlag> Flags
		{
			get
			{
				return ModelUtil.ToIList<IFlag>(_FlagTypes);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Flags");
				ModelUtil.ToArray<SetupTypeNamedFlagType, IFlag>(ref _FlagTypes, value, SetupTypeNamedFlagType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IImplement>))]
		public IList<IImplement> Implements
		{
			get
			{
				return _implements.AsReadOnly();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Implements");
				_implements = new List<IImplement>(value);
				UpdateEquipmentList();
			}
		}

		[XmlIgnore]
		[DisplayName("Implement Models")]
		[TypeConverter(typeof(CollectionConverter<IImplementModel>))]
		public IList<IImplementModel> ImplementModels
		{
			get
			{
				return ModelUtil.ToIList<IImplementModel>(_ImplementModel);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "ImplementModels");
				ModelUtil.ToArray<SetupTypeImplementModel, IImplementModel>(ref _ImplementModel, value, SetupTypeImplementModel.ToModel, true);
			}
		}

		[XmlIgnore]
		[DisplayName("Implement Types")]
		[TypeConverter(typeof(CollectionConverter<IImplementType>))]
		public IList<IImplementType> ImplementTypes
		{
			get
			{
				return ModelUtil.ToIList<IImplementType>(_ImplementType);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Flags");
				ModelUtil.ToArray<SetupTypeImplementType, IImplementType>(ref _ImplementType, value, SetupTypeImplementType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IJob>))]
		public IList<IJob> Jobs
		{
			get
			{
				return ModelUtil.ToIList<IJob>(_Job);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Jobs");
				ModelUtil.ToArray<JobType, IJob>(ref _Job, value, JobType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IMachine>))]
		public IList<IMachine> Machines
		{
			get
			{
				return _machines.AsReadOnly();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Machines");
				_machines = new List<IMachine>(value);
				UpdateEquipmentList();
			}
		}

		[XmlIgnore]
		[DisplayName("Machine Models")]
		[TypeConverter(typeof(CollectionConverter<IMachineModel>))]
		public IList<IMachineModel> MachineModels
		{
			get
			{
				return ModelUtil.ToIList<IMachineModel>(_MachineModel);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "MachineModels");
				ModelUtil.ToArray<SetupTypeMachineModel, IMachineModel>(ref _MachineModel, value, SetupTypeMachineModel.ToModel, true);
			}
		}

		[XmlIgnore]
		[DisplayName("Machine Types")]
		[TypeConverter(typeof(CollectionConverter<IMachineType>))]
		public IList<IMachineType> MachineTypes
		{
			get
			{
				return ModelUtil.ToIList<IMachineType>(_MachineType);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "MachineTypes");
				ModelUtil.ToArray<SetupTypeMachineType, IMachineType>(ref _MachineType, value, SetupTypeMachineType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IOperator>))]
		public IList<IOperator> Operators
		{
			get
			{
				return _operators.AsReadOnly();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Operators");
				_operators = new List<IOperator>(value);
				UpdateParticipantList();
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public IList<IProduct> Products
		{
			get
			{
				List<IProduct> products = new List<IProduct>();
				if (null != _Products)
				{
					if (null != _Products._Chemical)
					{
						products.AddRange(_Products._Chemical);
					}
					if (null != _Products._Fertilizer)
					{
						products.AddRange(_Products._Fertilizer);
					}
				}
				return products.AsReadOnly();
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public IList<IProductType> ProductTypes
		{
			get
			{
				List<IProductType> productTypes = new List<IProductType>();
				if (null != _ChemicalType)
				{
					productTypes.AddRange(_ChemicalType);
				}
				if (null != _FertilizerType)
				{
					productTypes.AddRange(_FertilizerType);
				}
				return productTypes.AsReadOnly();
			}
		}

		[XmlIgnore]
		[DisplayName("Product Mixes")]
		[TypeConverter(typeof(CollectionConverter<IProductMix>))]
		public IList<IProductMix> ProductMixes
		{
			get
			{
				return (null != _Products) ? ModelUtil.ToIList<IProductMix>(_Products._ProductMix) : new List<IProductMix>();
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "ProductMixes");
				if (null == _Products)
				{
					_Products = new SetupTypeProducts();
				}
				ModelUtil.ToArray<ProductMixType, IProductMix>(ref _Products._ProductMix, value, ProductMixType.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ISequence>))]
		public IList<ISequence> Sequences
		{
			get
			{
				return ModelUtil.ToIList<ISequence>(_Sequence);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Sequences");
				ModelUtil.ToArray<SetupTypeSequence, ISequence>(ref _Sequence, value, SetupTypeSequence.ToModel, true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ITask>))]
		public IList<ITask> Tasks
		{
			get
			{
				return ModelUtil.ToIList<ITask>(_Task);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "Tasks");
				ModelUtil.ToArray<SetupTypeTask, ITask>(ref _Task, value, SetupTypeTask.ToModel, true);
			}
		}

		[XmlIgnore]
		[DisplayName("User Defined Types")]
		[TypeConverter(typeof(CollectionConverter<IUserDefinedType>))]
		public IList<IUserDefinedType> UserDefinedTypes
		{
			get
			{
				return ModelUtil.ToIList<IUserDefinedType>(_UserDefinedType);
			}
			set
			{
				ModelUtil.ThrowIfNull(value, "UserDefinedTypes");
				ModelUtil.ToArray<SetupTypeUserDefinedType, IUserDefinedType>(ref _UserDefinedType, value, SetupTypeUserDefinedType.ToModel, true);
			}
		}
		#endregion
	}

	public partial class SetupType : ISetup
	{
		static SetupType()
		{
			_fileSchemaVersion = new FileSchemaContentVersionInfoType(
				new BasicVersionInfoType(
				   SchemaVersions.SetupVersion.Major,
				   SchemaVersions.SetupVersion.Minor),
				new BasicVersionInfoType(
				   SchemaVersions.RepresentationSystemContentVersion.Major,
				   SchemaVersions.RepresentationSystemContentVersion.Minor),
				new BasicVersionInfoType(
				   SchemaVersions.UnitSystemContentVersion.Major,
				   SchemaVersions.UnitSystemContentVersion.Minor));
		}

		private List<IClient> _clients = new List<IClient>();
		private List<IImplement> _implements = new List<IImplement>();
		private List<IMachine> _machines = new List<IMachine>();
		private List<IOperator> _operators = new List<IOperator>();

		public SetupType()
		{
			_FileSchemaVersion = _fileSchemaVersion;
			_Synchronization = new Synchronization();
			_Synchronization._EntityDeletions = new string[0];
			_Synchronization._NodeVersions = new NodeVersionsNode[1];
			_Synchronization._NodeVersions[0] = new NodeVersionsNode();
			_Synchronization._NodeVersions[0].lastSeen = DateTime.Now;
			_Synchronization._NodeVersions[0].uuid = ModelUtil.ToUuidString(Guid.NewGuid());
		}

		[XmlIgnore]
		[Browsable(false)]
		internal Synchronization Synchronization
		{
			get { return _Synchronization; }
		}

		#region ISetup Members
		#region Properties
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("FileSchemaVersion")]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Synchronization", Namespace = "urn:schemas-rallaria-com:BasicTypes")]
		public Synchronization _Synchronization;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Participant")]
		public SetupTypeParticipant[] _Participant;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Farm")]
		public SetupTypeFarm[] _Farm;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Field")]
		public SetupTypeField[] _Field;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("FertilizerType")]
		public SetupTypeFertilizerType[] _FertilizerType;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ChemicalType")]
		public SetupTypeChemicalType[] _ChemicalType;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Products")]
		public SetupTypeProducts _Products;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("MachineType")]
		public SetupTypeMachineType[] _MachineType;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ImplementType")]
		public SetupTypeImplementType[] _ImplementType;

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute("Equipment")]
		[System.Xml.Serialization.XmlArrayItemAttribute("Machine", typeof(SetupTypeMachine), IsNullable = false)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Implement", typeof(SetupTypeImplement), IsNullable = false)]
		public EquipmentType[] _Equipment;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Task")]
		public SetupTypeTask[] _Task;

		/// <remarks/>
		[System.Xml.Serialization.XmlArrayAttribute("FlagTypes")]
		[System.Xml.Serialization.XmlArrayItemAttribute("NamedFlagType", IsNullable = false)]
		public SetupTypeNamedFlagType[] _FlagTypes;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Brand")]
		public SetupTypeBrand[] _Brand;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Job")]
		public JobType[] _Job;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("UserDefinedType")]
		public SetupTypeUserDefinedType[] _UserDefinedType;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Sequence")]
		public SetupTypeSequence[] _Sequence;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("MachineModel")]
		public SetupTypeMachineModel[] _MachineModel;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ImplementModel")]
		public SetupTypeImplementModel[] _ImplementModel;

		#endregion

		#region Methods
		public IBrand FindBrand(Guid id)
		{
			return ModelUtil.Find<SetupTypeBrand>(_Brand, id);
		}

		public IBrand FindBrand(string name)
		{
			return ModelUtil.Find<SetupTypeBrand>(_Brand, name);
		}

		public IChemical FindChemical(Guid id)
		{
			return (null != _Products) ? ModelUtil.Find<SetupTypeProductsChemical>(_Products._Chemical, id) : null;
		}

		public IChemical FindChemical(string name)
		{
			return (null != _Products) ? ModelUtil.Find<SetupTypeProductsChemical>(_Products._Chemical, name) : null;
		}

		public IClient FindClient(Guid id)
		{
			return ModelUtil.Find<IClient>(_clients, id);
		}

		public IClient FindClient(string name)
		{
			return ModelUtil.Find<IClient>(_clients, name);
		}

		public IFarm FindFarm(Guid id)
		{
			return ModelUtil.Find<SetupTypeFarm>(_Farm, id);
		}

		public IFarm FindFarm(string name)
		{
			return ModelUtil.Find<SetupTypeFarm>(_Farm, name);
		}

		public ICrop FindCrop(int id)
		{
			return (null != _Products) ? ModelUtil.Find<SetupTypeProductsCrop>(_Products._Crop, id) : null;
		}

		public ICrop FindCrop(string name)
		{
			if (null != _Products && null != _Products._Crop)
			{
				foreach (SetupTypeProductsCrop crop in _Products._Crop)
				{
					if (crop.Name == name)
					{
						return crop;
					}
				}
			}
			return null;
		}

		public ICrop FindCrop(ICropVariety cropVariety)
		{
			if (null != _Products && null != _Products._Crop)
			{
				foreach (SetupTypeProductsCrop crop in _Products._Crop)
				{
					if (null != crop._CropVariety)
					{
						foreach (SetupTypeProductsCropCropVariety variety in
							crop._CropVariety)
						{
							if (variety.ID == cropVariety.ID && variety.Name == cropVariety.Name)
							{
								return crop;
							}
						}
					}
				}
			}
			return null;
		}

		public ICropVariety FindCropVariety(Guid id)
		{
			if (null != _Products && null != _Products._Crop)
			{
				foreach (SetupTypeProductsCrop crop in _Products._Crop)
				{
					ICropVariety variety = ModelUtil.Find<SetupTypeProductsCropCropVariety>(crop._CropVariety, id);
					if (null != variety)
					{
						return variety as ICropVariety;
					}
				}
			}
			return null;
		}

		public ICropVariety FindCropVariety(string name)
		{
			if (null != _Products && null != _Products._Crop)
			{
				foreach (SetupTypeProductsCrop crop in _Products._Crop)
				{
					ICropVariety variety = ModelUtil.Find<SetupTypeProductsCropCropVariety>(crop._CropVariety, name);
					if (null != variety)
					{
						return variety as ICropVariety;
					}
				}
			}
			return null;
		}

		public IFertilizer FindFertilizer(Guid id)
		{
			return (null != _Products) ? ModelUtil.Find<SetupTypeProductsFertilizer>(_Products._Fertilizer, id) : null;
		}

		public IFertilizer FindFertilizer(string name)
		{
			return (null != _Products) ? ModelUtil.Find<SetupTypeProductsFertilizer>(_Products._Fertilizer, name) : null;
		}

		public IField FindField(Guid id)
		{
			return ModelUtil.Find<SetupTypeField>(_Field, id);
		}

		public IField FindField(string name)
		{
			return ModelUtil.Find<SetupTypeField>(_Field, name);
		}

		public IFlag FindFlag(Guid id)
		{
			return ModelUtil.Find<SetupTypeNamedFlagType>(_FlagTypes, id);
		}

		public IFlag FindFlag(string name)
		{
			return ModelUtil.Find<SetupTypeNamedFlagType>(_FlagTypes, name);
		}

		public IImplement FindImplement(Guid id)
		{
			return ModelUtil.Find<IImplement>(_implements, id);
		}

		public IImplement FindImplement(string name)
		{
			return ModelUtil.Find<IImplement>(_implements, name);
		}

		public IMachine FindMachine(Guid id)
		{
			return ModelUtil.Find<IMachine>(_machines, id);
		}

		public IMachine FindMachine(string name)
		{
			return ModelUtil.Find<IMachine>(_machines, name);
		}

		public IOperator FindOperator(string name)
		{
			return ModelUtil.Find<IOperator>(_operators, name);
		}

		public IOperator FindOperator(Guid id)
		{
			return ModelUtil.Find<IOperator>(_operators, id);
		}

		public IProduct FindProduct(Guid id)
		{
			return ModelUtil.Find<IProduct>(Products, id);
		}

		public IProduct FindProduct(string name)
		{
			return ModelUtil.Find<IProduct>(Products, name);
		}

		public IProductMix FindProductMix(Guid id)
		{
			return (null != _Products) ? ModelUtil.Find<ProductMixType>(_Products._ProductMix, id) : null;
		}

		public IProductMix FindProductMix(string name)
		{
			return (null != _Products) ? ModelUtil.Find<ProductMixType>(_Products._ProductMix, name) : null;
		}

		public ISequence FindSequence(Guid id)
		{
			return ModelUtil.Find<SetupTypeSequence>(_Sequence, id);
		}

		public ISequence FindSequence(string name)
		{
			return ModelUtil.Find<SetupTypeSequence>(_Sequence, name);
		}

		public ITask FindTask(Guid id)
		{
			return ModelUtil.Find<SetupTypeTask>(_Task, id);
		}

		public ITask FindTask(string name)
		{
			return ModelUtil.Find<SetupTypeTask>(_Task, name);
		}

		public IUserDefinedType FindUserDefinedType(Guid id)
		{
			return ModelUtil.Find<SetupTypeUserDefinedType>(_UserDefinedType, id);
		}

		public IUserDefinedType FindUserDefinedType(string name)
		{
			return ModelUtil.Find<SetupTypeUserDefinedType>(_UserDefinedType, name);
		}

		public IUserDefinedType FindUserDefinedType(IUserDefinedTypeInstance userDefinedTypeInstance)
		{
			if (null != _UserDefinedType)
			{
				foreach (SetupTypeUserDefinedType userDefinedType in UserDefinedTypes)
				{
					if (userDefinedType._UserDefinedTypeInstance != null)
					{
						foreach (IUserDefinedTypeInstance typeInstance in
							userDefinedType._UserDefinedTypeInstance)
						{
							if (typeInstance.ID == userDefinedTypeInstance.ID && typeInstance.Name == userDefinedTypeInstance.Name)
							{
								return userDefinedType;
							}
						}
					}
				}
			}
			return null;
		}

		public IMachineType FindMachineType(Guid id)
		{
			return ModelUtil.Find<SetupTypeMachineType>(_MachineType, id);
		}

		public IMachineType FindMachineType(string name)
		{
			return ModelUtil.Find<SetupTypeMachineType>(_MachineType, name);
		}

		public IImplementType FindImplementType(Guid id)
		{
			return ModelUtil.Find<SetupTypeImplementType>(_ImplementType, id);
		}

		public IImplementType FindImplementType(string name)
		{
			return ModelUtil.Find<SetupTypeImplementType>(_ImplementType, name);
		}

		public IProductType FindProductType(Guid id)
		{
			return ModelUtil.Find<IProductType>(ProductTypes, id);
		}

		public IProductType FindProductType(string name)
		{
			return ModelUtil.Find<IProductType>(ProductTypes, name);
		}

		public IMachineModel FindMachineModel(Guid id)
		{
			return ModelUtil.Find<SetupTypeMachineModel>(_MachineModel, id);
		}

		public IMachineModel FindMachineModel(string name)
		{
			return ModelUtil.Find<SetupTypeMachineModel>(_MachineModel, name);
		}

		public IImplementModel FindImplementModel(Guid id)
		{
			return ModelUtil.Find<SetupTypeImplementModel>(_ImplementModel, id);
		}

		public IImplementModel FindImplementModel(string name)
		{
			return ModelUtil.Find<SetupTypeImplementModel>(_ImplementModel, name);
		}

		public IUserDefinedTypeInstance FindUserDefinedTypeInstance(Guid id)
		{
			if (null == _UserDefinedType) return null;
			foreach (SetupTypeUserDefinedType userDefinedType in _UserDefinedType)
			{
				if (null != userDefinedType._UserDefinedTypeInstance)
				{
					foreach (IUserDefinedTypeInstance userDefinedTypeInstance in
						userDefinedType._UserDefinedTypeInstance)
					{
						if (userDefinedTypeInstance.ID == id)
						{
							return userDefinedTypeInstance;
						}
					}
				}
			}
			return null;
		}

		public IUserDefinedTypeInstance FindUserDefinedTypeInstance(string name)
		{
			if (null == _UserDefinedType) return null;
			foreach (SetupTypeUserDefinedType userDefinedType in _UserDefinedType)
			{
				if (null != userDefinedType._UserDefinedTypeInstance)
				{
					foreach (IUserDefinedTypeInstance userDefinedTypeInstance in
						userDefinedType._UserDefinedTypeInstance)
					{
						if (userDefinedTypeInstance.Name == name)
						{
							return userDefinedTypeInstance;
						}
					}
				}
			}
			return null;
		}

		public void SetReferences()
		{
			if (null != _Participant)
			{
				foreach (SetupTypeParticipant participant in _Participant)
				{
					if (null == participant._Item)
					{
						continue;
					}
					if (participant._Item is OperatorType)
					{
						(participant._Item as OperatorType).SetReferences();
						_operators.Add((participant._Item as OperatorType));
					}
					else
					{
						participant._Item.SetReferences();
						_clients.Add(participant._Item);
					}
				}
			}
			if (null != _Farm)
			{
				foreach (SetupTypeFarm farm in _Farm)
				{
					farm.SetReferences(this);
				}
			}
			if (null != _Field)
			{
				foreach (SetupTypeField field in _Field)
				{
					field.SetReferences(this);
				}
			}
			List<ProductType> productList = new List<ProductType>();
			if (null != _Products)
			{
				if (null != _Products._Chemical)
				{
					productList.AddRange(_Products._Chemical);
				}
				if (null != _Products._Fertilizer)
				{
					productList.AddRange(_Products._Fertilizer);
				}
				foreach (ProductType product in productList)
				{
					product.SetReferences(this);
				}
				if (null != _Products._Crop)
				{
					foreach (SetupTypeProductsCrop product in _Products._Crop)
					{
						product.SetReferences(this);
					}
				}
			}
			if (null != _Products && null != _Products._ProductMix)
			{
				foreach (ProductMixType productMix in _Products._ProductMix)
				{
					productMix.SetReferences(this);
				}
			}
			if (null != _MachineType)
			{
				foreach (SetupTypeMachineType machineType in _MachineType)
				{
					machineType.SetReferences(_ImplementType);
				}
			}
			if (null != _MachineModel)
			{
				foreach (SetupTypeMachineModel machineModel in _MachineModel)
				{
					machineModel.SetReferences(this);
				}
			}
			if (null != _ImplementModel)
			{
				foreach (SetupTypeImplementModel implementModel in _ImplementModel)
				{
					implementModel.SetReferences(this);
				}
			}
			if (null != _Equipment)
			{
				foreach (EquipmentType equipment in _Equipment)
				{
					if (equipment is SetupTypeImplement)
					{
						(equipment as SetupTypeImplement).SetReferences(this);
						_implements.Add((equipment as SetupTypeImplement));
					}
					else
					{
						(equipment as SetupTypeMachine).SetReferences(this);
						_machines.Add(equipment as SetupTypeMachine);
					}
				}
			}
			if (null != _Sequence)
			{
				foreach (SetupTypeSequence sequence in _Sequence)
				{
					sequence.SetReferences();
				}
			}
			if (null != _Task)
			{
				foreach (SetupTypeTask task in _Task)
				{
					task.SetReferences(this);
				}
			}
			if (null != _Job)
			{
				foreach (JobType job in _Job)
				{
					job.SetReferences(this);
				}
			}
			if (null != _UserDefinedType)
			{
				foreach (SetupTypeUserDefinedType userDefinedType in _UserDefinedType)
				{
					userDefinedType.SetReferences(this);
				}
			}
			if (null != _FlagTypes)
			{
				foreach (SetupTypeNamedFlagType flagType in _FlagTypes)
				{
					flagType.SetReferences();
				}
			}
		}

		public bool ValidateReferences(ICollection<string> errors)
		{
			if (null != _Farm)
			{
				foreach (SetupTypeFarm farm in _Farm)
				{
					farm.ValidateReferences(errors);
				}
			}
			if (null != _Field)
			{
				foreach (SetupTypeField field in _Field)
				{
					field.ValidateReferences(errors);
				}
			}
			if (null != _Participant)
			{
				foreach (SetupTypeParticipant participant in _Participant)
				{
					if (null == participant._Item)
					{
						continue;
					}
					if (participant._Item is OperatorType)
					{
						(participant._Item as OperatorType).ValidateReferences(errors);
					}
					else
					{
						participant._Item.ValidateReferences(errors);
					}
				}
			}
			if (null != _Products)
			{
				if (null != _Products._Chemical)
				{
					foreach (SetupTypeProductsChemical product in _Products._Chemical)
					{
						product.ValidateReferences(errors);
					}
				}
				if (null != _Products._Fertilizer)
				{
					foreach (SetupTypeProductsFertilizer product in _Products._Fertilizer)
					{
						product.ValidateReferences(errors);
					}
				}
				if (null != _Products._Crop)
				{
					foreach (SetupTypeProductsCrop product in _Products._Crop)
					{
						product.ValidateReferences(errors);
					}
				}
			}
			if (null != _Products && null != _Products._ProductMix)
			{
				foreach (ProductMixType productMix in _Products._ProductMix)
				{
					productMix.ValidateReferences(errors);
				}
			}
			if (null != _MachineType)
			{
				foreach (SetupTypeMachineType machineType in _MachineType)
				{
					machineType.ValidateReferences(errors);
				}
			}
			if (null != _MachineModel)
			{
				foreach (SetupTypeMachineModel machineModel in _MachineModel)
				{
					machineModel.ValidateReferences(errors);
				}
			}
			if (null != _ImplementModel)
			{
				foreach (SetupTypeImplementModel implementModel in _ImplementModel)
				{
					implementModel.ValidateReferences(errors);
				}
			}
			if (null != _Equipment)
			{
				foreach (EquipmentType equipment in _Equipment)
				{
					if (equipment is SetupTypeImplement)
					{
						(equipment as SetupTypeImplement).ValidateReferences(errors);
					}
					else
					{
						(equipment as SetupTypeMachine).ValidateReferences(errors);
					}
				}
			}
			if (null != _Task)
			{
				foreach (SetupTypeTask task in _Task)
				{
					task.ValidateReferences(errors);
				}
			}
			if (null != _Sequence)
			{
				foreach (SetupTypeSequence sequence in _Sequence)
				{
					sequence.ValidateReferences(errors);
				}
			}
			List<int> sequenceNumbers = new List<int>();
			if (null != _Job)
			{
				foreach (JobType job in _Job)
				{
					if (sequenceNumbers.Contains(job.Sequence))
					{
						errors.Add(String.Format(ModelsImpl.JobSequenceSameError, job.name, job.Sequence));
						break;
					}
					sequenceNumbers.Add(job.Sequence);
					job.ValidateReferences(errors);
				}
			}
			if (null != _UserDefinedType)
			{
				foreach (SetupTypeUserDefinedType userDefinedType in _UserDefinedType)
				{
					userDefinedType.ValidateReferences(errors);
				}
			}

			return (0 == errors.Count);
		}
		#endregion
		#endregion

		internal static void CopySetup(ISetup to, ISetup from)
		{
			to.Clients = from.Clients;
			to.Farms = from.Farms;
			to.Fields = from.Fields;
			to.Operators = from.Operators;
			to.Brands = from.Brands;
			to.Crops = from.Crops;
			to.Flags = from.Flags;
			to.Implements = from.Implements;
			to.ImplementModels = from.ImplementModels;
			to.ImplementTypes = from.ImplementTypes;
			to.Machines = from.Machines;
			to.MachineModels = from.MachineModels;
			to.MachineTypes = from.MachineTypes;
			to.ChemicalTypes = from.ChemicalTypes;
			to.Chemicals = from.Chemicals;
			to.FertilizerTypes = from.FertilizerTypes;
			to.Fertilizers = from.Fertilizers;
			to.Jobs = from.Jobs;
			to.Sequences = from.Sequences;
			to.Tasks = from.Tasks;
			to.UserDefinedTypes = from.UserDefinedTypes;
			to.ProductMixes = from.ProductMixes;
		}

		#region Private helper methods
		internal static SetupType GetFromInterface(ISetup setup)
		{
			if (null != setup)
			{
				SetupType newSetup = new SetupType();
				CopySetup(newSetup, setup);
				return newSetup;
			}
			return null;
		}

		private void UpdateParticipantList()
		{
			if (_clients.Count + _operators.Count > 0)
			{
				_Participant = new SetupTypeParticipant[_clients.Count + _operators.Count];

				int i;
				for (i = 0; i < _clients.Count; i++)
				{
					_Participant[i] = new SetupTypeParticipant();
					_Participant[i]._Item = ParticipantType.FromInterface(_clients[i]);
				}

				for (int j = 0; j < _operators.Count; j++)
				{
					_Participant[i + j] = new SetupTypeParticipant();
					_Participant[i + j]._Item = OperatorType.FromInterface(_operators[j]);
				}
			}
			else
			{
				_Participant = null;
			}
		}

		private void UpdateEquipmentList()
		{
			if (_implements.Count + _machines.Count > 0)
			{
				_Equipment = new EquipmentType[_implements.Count + _machines.Count];
				int i;
				for (i = 0; i < _implements.Count; i++)
				{
					_Equipment[i] = SetupTypeImplement.FromInterface(_implements[i]);
				}
				for (int j = 0; j < _machines.Count; j++)
				{
					_Equipment[i + j] = SetupTypeMachine.FromInterface(_machines[j]);
				}
			}
			else
			{
				_Equipment = null;
			}
		}
		#endregion
	}
}
