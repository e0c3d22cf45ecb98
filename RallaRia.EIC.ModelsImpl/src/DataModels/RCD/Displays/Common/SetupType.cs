using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Converters;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
	[Guid("D5776006-D67D-4DB4-A702-50455F241DE4")]
	public class SetupType : ISetup, IRcdEntityProcessor, IEntityProcessor
	{
		#region XML Serialization Variables

		/// *** INTERNAL USE ONLY ***
		[XmlElement("FileSchemaVersion")]
		public FileSchemaContentVersionInfoType _FileSchemaVersion;

		/// *** INTERNAL USE ONLY ***
		[XmlElement("Synchronization", Namespace = "urn:schemas-rallaria-com:BasicTypes")]
		public Synchronization _Synchronization;


		[System.Xml.Serialization.XmlElementAttribute("Participant")]
		public SetupTypeParticipant[] _Participant;


		[System.Xml.Serialization.XmlElementAttribute("Farm")]
		public SetupTypeFarm[] _Farm;

		[System.Xml.Serialization.XmlElementAttribute("Field")]
		public SetupTypeField[] _Field;

		[System.Xml.Serialization.XmlElementAttribute("FertilizerType")]
		public SetupTypeFertilizerType[] _FertilizerType;

		[System.Xml.Serialization.XmlElementAttribute("ChemicalType")]
		public SetupTypeChemicalType[] _ChemicalType;

		[System.Xml.Serialization.XmlElementAttribute("Products")]
		public SetupTypeProducts _Products;

		[System.Xml.Serialization.XmlElementAttribute("MachineType")]
		public SetupTypeMachineType[] _MachineType;

		[System.Xml.Serialization.XmlElementAttribute("ImplementType")]
		public SetupTypeImplementType[] _ImplementType;

		[System.Xml.Serialization.XmlArrayAttribute("Equipment")]
		[System.Xml.Serialization.XmlArrayItemAttribute("Implement", typeof(SetupTypeImplement), IsNullable=false)]
		[System.Xml.Serialization.XmlArrayItemAttribute("Machine", typeof(SetupTypeMachine), IsNullable=false)]
		public EquipmentType[] _Equipment;

		[System.Xml.Serialization.XmlElementAttribute("Task")]
		public SetupTypeTask[] _Task;

		[System.Xml.Serialization.XmlArrayAttribute("FlagTypes")]
		[System.Xml.Serialization.XmlArrayItemAttribute("NamedFlagType", IsNullable=false)]
		public SetupTypeNamedFlagType[] _FlagTypes;

		[System.Xml.Serialization.XmlElementAttribute("Brand")]
		public SetupTypeBrand[] _Brand;

		[System.Xml.Serialization.XmlElementAttribute("Job")]
		public JobType[] _Job;

		[System.Xml.Serialization.XmlElementAttribute("UserDefinedType")]
		public SetupTypeUserDefinedType[] _UserDefinedType;

		[System.Xml.Serialization.XmlElementAttribute("Sequence")]
		public SetupTypeSequence[] _Sequence;

		[System.Xml.Serialization.XmlElementAttribute("MachineModel")]
		public SetupTypeMachineModel[] _MachineModel;

		[System.Xml.Serialization.XmlElementAttribute("ImplementModel")]
		public SetupTypeImplementModel[] _ImplementModel;

		[System.Xml.Serialization.XmlElementAttribute("ProductDetails")]
		public ProductDetails[] _ProductDetails;
		#endregion

        private readonly Licensing.LicensedFeatures _licensedFeatures;

        public static FileSchemaContentVersionInfoType GetFileSchemaVersion(DisplayInfo displayInfo)
		{
			SchemaBuilder schema = SchemaBuilder.GetInstance(displayInfo);
			return new FileSchemaContentVersionInfoType((BasicVersionInfoType)schema.SetupVersion,
														(BasicVersionInfoType)schema.RepresentationSystemContentVersion,
														(BasicVersionInfoType)schema.UnitSystemContentVersion);
		}

		#region Constructors and Initialization.
		private SetupType()
            : this(Licensing.LicensedFeatures.CreateDefaultFeatureSet(), DisplayInfo.Current_GS2_2600)
		{ }

		/// *** INTERNAL USE ONLY ***
		public SetupType(Licensing.LicensedFeatures features, DisplayInfo displayInfo)
		{
			_licensedFeatures = features;
			_FileSchemaVersion = GetFileSchemaVersion(displayInfo);

			_Synchronization = new Synchronization();
            _Synchronization._EntityDeletions = new string[0];
            _Synchronization._NodeVersions = new NodeVersionsNode[1];
            _Synchronization._NodeVersions[0] = new NodeVersionsNode {lastSeen = DateTime.Now, uuid = ModelUtil.ConvertGuid(Guid.NewGuid())};
		}

		/// *** INTERNAL USE ONLY ***
		[Browsable(false)]
		[XmlIgnore]
		internal Synchronization Synchronization
		{
            get { return _Synchronization;}
		}

		#endregion

		#region Modeling.

		#region Properties.

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IBrand>))]
		public IList<IBrand> Brands
		{
			get
			{
				return ModelUtil.CreateList<IBrand>(_Brand);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Brands");
				ModelUtil.CopyToArray(ref _Brand, value,
									  new ModelUtil.TypeCreator<IBrand, SetupTypeBrand>(SetupTypeBrand.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IChemical>))]
		public IList<IChemical> Chemicals
		{
			get
			{
                if (_Products == null)
                {
                    return new List<IChemical>(); 
                }

                return ModelUtil.CreateList<IChemical>(_Products._Chemical);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Chemicals");
                if (_Products == null)
                {
                    _Products = new SetupTypeProducts();
                }

                ModelUtil.CopyToArray(ref _Products._Chemical, value,
									  new ModelUtil.TypeCreator<IChemical, SetupTypeProductsChemical>(SetupTypeProductsChemical.Create),
                                      true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductType>))]
        public IList<IProductType> ChemicalTypes
		{
			get
			{
				return ModelUtil.CreateList<IProductType>(_ChemicalType);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "ChemicalTypes");
				ModelUtil.CopyToArray(ref _ChemicalType, value,
									  new ModelUtil.TypeCreator<IProductType, SetupTypeChemicalType>(SetupTypeChemicalType.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IClient>))]
        public IList<IClient> Clients
		{
			get
			{
				return _clients;
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Clients");
                _clients = new List<IClient>(value);

                InitParticipants();
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ICrop>))]
		public IList<ICrop> Crops
		{
			get
			{
                if (_Products == null)
                {
                    return new List<ICrop>();                     
                }

                return ModelUtil.CreateList<ICrop>(_Products._Crop);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Crops");
                if (value.Count > 256)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                if (_Products == null)
                {
                    _Products = new SetupTypeProducts();
                }

                ModelUtil.CopyToArray(ref _Products._Crop, value,
									  new ModelUtil.TypeCreator<ICrop, SetupTypeProductsCrop>(SetupTypeProductsCrop.Create),
                                      true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFarm>))]
		public IList<IFarm> Farms
		{
			get
			{
				return ModelUtil.CreateList<IFarm>(_Farm);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Farms");
				ModelUtil.CopyToArray(ref _Farm, value,
									  new ModelUtil.TypeCreator<IFarm, SetupTypeFarm>(SetupTypeFarm.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IFertilizer>))]
        public IList<IFertilizer> Fertilizers
		{
			get
			{
                if (_Products == null)
                {
                    return new List<IFertilizer>(); 
                }

                return ModelUtil.CreateList<IFertilizer>(_Products._Fertilizer);
			}
			set
			{
                ModelUtil.VerifyNotNull(value, "Fertilizers");

                if (_Products == null)
                {
                    _Products = new SetupTypeProducts();
                }

                ModelUtil.CopyToArray(ref _Products._Fertilizer, value,
									  new ModelUtil.TypeCreator<IFertilizer, SetupTypeProductsFertilizer>(SetupTypeProductsFertilizer.Create),
                                      true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductType>))]
        public IList<IProductType> FertilizerTypes
		{
			get
			{
				return ModelUtil.CreateList<IProductType>(_FertilizerType);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "FertilizerTypes");
				ModelUtil.CopyToArray(ref _FertilizerType, value,
									  new ModelUtil.TypeCreator<IProductType, SetupTypeFertilizerType>(SetupTypeFertilizerType.Create), true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IField>))]
		public IList<IField> Fields
		{
			get
			{
				return ModelUtil.CreateList<IField>(_Field);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Field");
				ModelUtil.CopyToArray(ref _Field, value,
									  new ModelUtil.TypeCreator<IField, SetupTypeField>(SetupTypeField.Create), true);
			}
		}
		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFlag>))]
		public IList<IFlag> Flags
		{
			get
			{
				return ModelUtil.CreateList<IFlag>(_FlagTypes);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Flags");

				ModelUtil.CopyToArray(ref _FlagTypes, value,
									  new ModelUtil.TypeCreator<IFlag, SetupTypeNamedFlagType>(SetupTypeNamedFlagType.Create), true);
			}

		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplement>))]
		public IList<IImplement> Implements
		{
			get
			{
				return _implements;
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Implements");
                _implements = new List<IImplement>(value);

                InitEquipment();
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplementModel>))]
        public IList<IImplementModel> ImplementModels
		{
			get
			{
				return ModelUtil.CreateList<IImplementModel>(_ImplementModel);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "ImplementModels");
				ModelUtil.CopyToArray(ref _ImplementModel, value,
					new ModelUtil.TypeCreator<IImplementModel, SetupTypeImplementModel>(SetupTypeImplementModel.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplementType>))]
        public IList<IImplementType> ImplementTypes
		{
			get
			{
				return ModelUtil.CreateList<IImplementType>(_ImplementType);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "ImplementTypes");
				ModelUtil.CopyToArray(ref _ImplementType, value,
									  new ModelUtil.TypeCreator<IImplementType, SetupTypeImplementType>(
				                          SetupTypeImplementType.Create),
				                      true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IJob>))]
		public IList<IJob> Jobs
		{
			get
			{
				return ModelUtil.CreateList<IJob>(_Job);
			}
			set
			{
                ModelUtil.ThrowIfJobsRestricted(LicensedFeatures);
				ModelUtil.VerifyNotNull(value, "Jobs");
				ModelUtil.CopyToArray(ref _Job, value,
									  new ModelUtil.TypeCreator<IJob, JobType>(JobType.Create),
									  true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IMachine>))]
		public IList<IMachine> Machines
		{
			get
			{
				return _machines;
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Machines");
                _machines = new List<IMachine>(value);

                InitEquipment();
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IMachineModel>))]
        public IList<IMachineModel> MachineModels
		{
			get
			{
				return ModelUtil.CreateList<IMachineModel>(_MachineModel);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "MachineModels");
				ModelUtil.CopyToArray(ref _MachineModel, value,
					new ModelUtil.TypeCreator<IMachineModel, SetupTypeMachineModel>(SetupTypeMachineModel.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IMachineType>))]
        public IList<IMachineType> MachineTypes
		{
			get
			{
				return ModelUtil.CreateList<IMachineType>(_MachineType);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "MachineTypes");
				ModelUtil.CopyToArray(ref _MachineType, value,
									  new ModelUtil.TypeCreator<IMachineType, SetupTypeMachineType>(SetupTypeMachineType.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IOperator>))]
        public IList<IOperator> Operators
		{
			get
			{
				return _operators;
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Operators");
                _operators = new List<IOperator>(value);

                InitParticipants();
			}
		}

        [XmlIgnore]
        [Browsable(false)]
        public IList<IProduct> Products
        {
            get
            {
                List<IProduct> products = new List<IProduct>();

                if (_Products != null)
                {
                    if (_Products._Chemical != null)
                    {
                        products.AddRange(_Products._Chemical);
                    }

                    if (_Products._Fertilizer != null)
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

                if (_ChemicalType != null)
                {
                    productTypes.AddRange(_ChemicalType);
                }

                if (_FertilizerType != null)
                {
                    productTypes.AddRange(_FertilizerType);
                }

                return productTypes.AsReadOnly();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductMix>))]
        public IList<IProductMix> ProductMixes
        {
            get
            {
                if (_Products == null)
                {
                    return new List<IProductMix>(); 
                }

                return ModelUtil.CreateList<IProductMix>(_Products._ProductMix);
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "ProductMixes");

                if (_Products == null)
                {
                    _Products = new SetupTypeProducts();
                }

                ModelUtil.CopyToArray(ref _Products._ProductMix, value,
                                       new ModelUtil.TypeCreator<IProductMix, ProductMixType>(ProductMixType.Create),
                                       true);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ISequence>))]
        public IList<ISequence> Sequences
		{
			get
			{
				return ModelUtil.CreateList<ISequence>(_Sequence);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Sequences");
				ModelUtil.CopyToArray(ref _Sequence, value,
									  new ModelUtil.TypeCreator<ISequence, SetupTypeSequence>(SetupTypeSequence.Create), true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ITask>))]
		public IList<ITask> Tasks
		{
			get
			{
				return ModelUtil.CreateList<ITask>(_Task);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "Tasks");
				ModelUtil.CopyToArray(ref _Task, value,
									  new ModelUtil.TypeCreator<ITask, SetupTypeTask>(SetupTypeTask.Create), true);
			}
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IUserDefinedType>))]
        public IList<IUserDefinedType> UserDefinedTypes
		{
			get
			{
				return ModelUtil.CreateList<IUserDefinedType>(_UserDefinedType);
			}
			set
			{
				ModelUtil.VerifyNotNull(value, "UserDefinedTypes");
				ModelUtil.CopyToArray(ref _UserDefinedType, value,
									  new ModelUtil.TypeCreator<IUserDefinedType, SetupTypeUserDefinedType>(
				                          SetupTypeUserDefinedType.Create),
				                      true);
			}
		}

		[XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IProductDetail>))]
		public IList<IProductDetail> ProductDetails
		{
			get
            {
                return ModelUtil.CreateList<IProductDetail>(_ProductDetails);
			}
			set
			{
                ModelUtil.ThrowIfUniversalSwathControlProRestricted(_licensedFeatures);
				ModelUtil.VerifyNotNull(value, "ProductDetails");
                ModelUtil.CopyToArray(ref _ProductDetails, value,
                                      new ModelUtil.TypeCreator<IProductDetail, ProductDetails>(
                                      global::RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.ProductDetails.Create));
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public ILicensedFeatures LicensedFeatures
        {
            get { return _licensedFeatures; }
		}

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ITankFillCalculatorMix>))]
        public IList<ITankFillCalculatorMix> TankMixes
        {
            get
            {
                if (_Products != null)
                {
                    return ModelUtil.CreateList<ITankFillCalculatorMix>(_Products._TankFillCalculatorMix);
                }

                return new List<ITankFillCalculatorMix>(); 
			}
            set
            {
                ModelUtil.ThrowIfContractorDocRestricted(_licensedFeatures);
                ModelUtil.VerifyNotNull(value, "TankMixes");

                if (_Products == null)
                {
                    _Products = new SetupTypeProducts();
                }

                ModelUtil.CopyToArray(ref _Products._TankFillCalculatorMix, value,
                                      new ModelUtil.TypeCreator<ITankFillCalculatorMix, TankFillCalculatorMixType>(
                                      TankFillCalculatorMixType.Create),
                                      true);
            }
        }
        #endregion

        #region Find Functions.

        public IBrand FindBrand(Guid id)
        {
            return ModelUtil.FindById(_Brand, id);
        }

        public IBrand FindBrand(string name)
        {
            return ModelUtil.FindByName(_Brand, name);
        }

        public IChemical FindChemical(Guid id)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindById(_Products._Chemical, id);
        }

        public IChemical FindChemical(string name)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindByName(_Products._Chemical, name);
        }

        public IProductType FindChemicalType(Guid id)
        {
            return ModelUtil.FindById(_ChemicalType, id);
        }

        public IProductType FindChemicalType(string name)
        {
            return ModelUtil.FindByName(_ChemicalType, name);
        }

        public IClient FindClient(Guid id)
        {
            return ModelUtil.FindById(_clients, id);
        }

        public IClient FindClient(string name)
        {
            return ModelUtil.FindByName(_clients, name);
        }

        public IFarm FindFarm(Guid id)
        {
            return ModelUtil.FindById(_Farm, id);
        }

        public IFarm FindFarm(string name)
        {
            return ModelUtil.FindByName(_Farm, name);
        }

        public ICrop FindCrop(int id)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindById(_Products._Crop, id);
        }

        public ICrop FindCrop(string name)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.Find(_Products._Crop, delegate(ICrop entity)
                                           {
                                               return entity.Name == name;
                                           });
        }

        public ICrop FindCrop(ICropVariety cropVariety)
        {
            if (_Products != null)
            {
                if (_Products._Crop != null)
                {
                    foreach (SetupTypeProductsCrop crop in _Products._Crop)
                    {
                        if (crop.ContainsVariety(cropVariety))
                        {
                            return crop;
                        }
                    }
                }
            }
            return null;
        }

        public ICropVariety FindCropVariety(Guid id)
        {
            return FindCropVariety(ModelUtil.FindById, id);
        }

        public ICropVariety FindCropVariety(string name)
        {
            return FindCropVariety(ModelUtil.FindByName, name);
        }

        public IFertilizer FindFertilizer(Guid id)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindById(_Products._Fertilizer, id);
        }

        public IFertilizer FindFertilizer(string name)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindByName(_Products._Fertilizer, name);
        }

        public IProductType FindFertilizerType(Guid id)
        {
            return ModelUtil.FindById(_FertilizerType, id);
        }

        public IProductType FindFertilizerType(string name)
        {
            return ModelUtil.FindByName(_FertilizerType, name);
        }

        public IField FindField(Guid id)
        {
            return ModelUtil.FindById(_Field, id);
        }

        public IField FindField(string name)
        {
            return ModelUtil.FindByName(_Field, name);
        }
        
        public IFlag FindFlag(Guid id)
        {
            return ModelUtil.FindById(_FlagTypes, id);
        }

        public IFlag FindFlag(string name)
        {
            return ModelUtil.FindByName(_FlagTypes, name);
        }

        public IImplement FindImplement(Guid id)
        {
            return ModelUtil.FindById(_implements, id);
        }

        public IImplement FindImplement(string name)
        {
            return ModelUtil.FindByName(_implements, name);
        }

        public IMachine FindMachine(Guid id)
        {
            return ModelUtil.FindById(_machines, id);
        }

        public IMachine FindMachine(string name)
        {
            return ModelUtil.FindByName(_machines, name);
        }

        public IOperator FindOperator(string name)
        {
            return ModelUtil.FindByName(_operators, name);
        }

        public IOperator FindOperator(Guid id)
        {
            return ModelUtil.FindById(_operators, id);
        }

        public IProduct FindProduct(Guid id)
        {
            return ModelUtil.FindById(Products, id);
        }

        public IProduct FindProduct(string name)
        {
            return ModelUtil.FindByName(Products, name);
        }

        public IProductMix FindProductMix(Guid id)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindById(_Products._ProductMix, id);
        }

        public IProductMix FindProductMix(string name)
        {
            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindByName(_Products._ProductMix, name);
        }

        public ITankFillCalculatorMix FindTankMix(Guid id)
        {
            ModelUtil.ThrowIfContractorDocRestricted(_licensedFeatures);

            if (_Products == null)
            {
                return null;
            }

            return ModelUtil.FindById(_Products._TankFillCalculatorMix, id);
        }

        public ISequence FindSequence(Guid id)
        {
            return ModelUtil.FindById(_Sequence, id);
        }

        public ISequence FindSequence(string name)
        {
            return ModelUtil.FindByName(_Sequence, name);
        }

        public ITask FindTask(Guid id)
        {
            return ModelUtil.FindById(_Task, id);
        }

        public ITask FindTask(string name)
        {
            return ModelUtil.FindByName(_Task, name);
        }

        public IUserDefinedType FindUserDefinedType(Guid id)
        {
            return ModelUtil.FindById(_UserDefinedType, id);
        }

        public IUserDefinedType FindUserDefinedType(string name)
        {
            return ModelUtil.FindByName(_UserDefinedType, name);
        }

        public IUserDefinedType FindUserDefinedType(IUserDefinedTypeInstance userDefinedTypeInstance)
        {
            if (_UserDefinedType != null)
            {
                foreach (SetupTypeUserDefinedType type in UserDefinedTypes)
                {
                    if (type.ContainsInstance(userDefinedTypeInstance))
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        public IMachineType FindMachineType(Guid id)
        {
            return ModelUtil.FindById(_MachineType, id);
        }

        public IMachineType FindMachineType(string name)
        {
            return ModelUtil.FindByName(_MachineType, name);
        }

        public IImplementType FindImplementType(Guid id)
        {
            return ModelUtil.FindById(_ImplementType, id);
        }

        public IImplementType FindImplementType(string name)
        {
            return ModelUtil.FindByName(_ImplementType, name);
        }

        public IJob FindJob(Guid id)
        {
            return ModelUtil.FindById(_Job, id);
        }

        public IJob FindJob(string name)
        {
            return ModelUtil.FindByName(_Job, name);
        }

        public IJobTask FindJobTask(Guid id)
        {
            return FindJobTask(ModelUtil.FindById, id);
        }

        public IJobTask FindJobTask(string name)
        {
            return FindJobTask(ModelUtil.FindByName, name);
        }

        public IProductType FindProductType(Guid id)
        {
            return ModelUtil.FindById(ProductTypes, id);
        }

        public IProductType FindProductType(string name)
        {
            return ModelUtil.FindByName(ProductTypes, name);
        }
        
        public IMachineModel FindMachineModel(Guid id)
        {
            return ModelUtil.FindById(_MachineModel, id);
        }

        public IMachineModel FindMachineModel(string name)
        {
            return ModelUtil.FindByName(_MachineModel, name);
        }

        public IImplementModel FindImplementModel(Guid id)
        {
            return ModelUtil.FindById(_ImplementModel, id);
        }

        public IImplementModel FindImplementModel(string name)
        {
            return ModelUtil.FindByName(_ImplementModel, name);
        }

        public IUserDefinedTypeInstance FindUserDefinedTypeInstance(Guid id)
        {
            return FindUserDefinedTypeInstance(ModelUtil.FindById, id);
        }

        public IUserDefinedTypeInstance FindUserDefinedTypeInstance(string name)
        {
            return FindUserDefinedTypeInstance(ModelUtil.FindByName, name);
        }

        public IProductDetail FindProductDetail(string name, ProductDetailType type, VariableNumber value)
        {
            if (_ProductDetails != null)
            {
                foreach (ProductDetails details in _ProductDetails)
                {
                    if (global::RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.ProductDetails.AreEqual(details, name, type, value))
                    {
                        return details;
                    }
                }
            }
            return null;
        }

        #endregion Find Functions

        // Sets any references contained in this entity.
        public void SetReferences(ISetup setup)
        {
            SetReferences();
        }

        public void SetReferences()
        {
            SetParticipantReferences();

            ModelUtil.SetReferences(_Farm, this);
            ModelUtil.SetReferences(_Field, this);
            SetProductReferences();
            ModelUtil.SetReferences(_ImplementType, this);
            SetMachineTypeReferences();
            ModelUtil.SetReferences(_ImplementModel, this);
            ModelUtil.SetReferences(_MachineModel, this);
            SetEquipmentReferences();
            ModelUtil.SetReferences(_Sequence, this);
            ModelUtil.SetReferences(_UserDefinedType, this);
            ModelUtil.SetReferences(_Task, this);
            ModelUtil.SetReferences(_Job, this);
            ModelUtil.SetReferences(_FlagTypes, this);
        }

        public bool ValidateReferences(ICollection<string> errors)
		{
            ModelUtil.ValidateReferences(_Farm, errors);
            ModelUtil.ValidateReferences(_Field, errors);
            ModelUtil.ValidateReferences(_Participant, errors);
            ModelUtil.ValidateReferences(_MachineType, errors);
            ModelUtil.ValidateReferences(_MachineModel, errors);
            ModelUtil.ValidateReferences(_ImplementType, errors);
            ModelUtil.ValidateReferences(_ImplementModel, errors);
            ModelUtil.ValidateReferences(_Equipment, errors);
            ModelUtil.ValidateReferences(_Sequence, errors);
            ModelUtil.ValidateReferences(_UserDefinedType, errors);
            ModelUtil.ValidateReferences(_Task, errors);

            ValidateJobReferences(errors);
            ValidateProductReferences(errors);

			return errors.Count == 0;
		}
        #endregion Modeling.

        #region Protected.

        private List<IClient> _clients = new List<IClient>();
        protected List<IImplement> _implements = new List<IImplement>();
        protected List<IMachine> _machines = new List<IMachine>();
        private List<IOperator> _operators = new List<IOperator>();

        #endregion Protected.

        internal static void Set(ISetup toSet, ISetup toCopy, DisplayInfo displayInfo)
        {
            var converter = SetupConverter.GetConverter(displayInfo);
            converter.Set(toCopy.Fields);
            converter.Set(toCopy.Implements);
            
            toSet.Clients = toCopy.Clients;
            toSet.Farms = toCopy.Farms;
            toSet.Fields = toCopy.Fields;
            toSet.Operators = toCopy.Operators;

            toSet.Brands = toCopy.Brands;
            
            toSet.Crops = toCopy.Crops;
            SetCropProperties(toSet.Crops, toCopy.Crops);
          
            toSet.Flags = toCopy.Flags;

            toSet.Implements = toCopy.Implements;

            toSet.ImplementModels = toCopy.ImplementModels;

            toSet.ImplementTypes = toCopy.ImplementTypes;

            toSet.Machines = toCopy.Machines;

            toSet.MachineModels = toCopy.MachineModels;
            SetMachineModelProperties(toSet.MachineModels, toCopy.MachineModels);

            toSet.MachineTypes = toCopy.MachineTypes;
            SetMachineTypeProperties(toSet.MachineTypes, toCopy.MachineTypes);
            
            toSet.ChemicalTypes = toCopy.ChemicalTypes;
            toSet.Chemicals = toCopy.Chemicals;
            SetChemicalProperties(toSet.Chemicals, toCopy.Chemicals);

            toSet.FertilizerTypes = toCopy.FertilizerTypes;
            toSet.Fertilizers = toCopy.Fertilizers;
            SetFertilizerProperties(toSet.Fertilizers, toCopy.Fertilizers);

            if (!toSet.LicensedFeatures.JobsRestricted)
            {
                toSet.Jobs = toCopy.Jobs;
            }
            SetJobProperties(toSet.Jobs, toCopy.Jobs, toSet.LicensedFeatures);
        
            toSet.Sequences = toCopy.Sequences;
            SetSequenceProperties(toSet.Sequences, toCopy.Sequences);
          
            toSet.Tasks = toCopy.Tasks;
            SetTaskProperties(toSet.Tasks, toCopy.Tasks, toSet.LicensedFeatures);
           
            toSet.UserDefinedTypes = toCopy.UserDefinedTypes;
            SetUserDefinedTypeProperties(toSet.UserDefinedTypes, toCopy.UserDefinedTypes);
           
            toSet.ProductMixes = toCopy.ProductMixes;
            SetProductMixProperties(toSet.ProductMixes, toCopy.ProductMixes);

            if (!toSet.LicensedFeatures.UniversalSwathControlProRestricted)
            {
                toSet.ProductDetails = toCopy.ProductDetails;
            }
            if (!toSet.LicensedFeatures.ContractorDocRestricted)
            {
                toSet.TankMixes = toCopy.TankMixes;
            }
        }

        internal static SetupType Create(ISetup setup, DisplayInfo displayInfo)
        {
            SetupType type = null;

            if (setup != null)
            {
                type = new SetupType(setup.LicensedFeatures as Licensing.LicensedFeatures, displayInfo);
                Set(type, setup, displayInfo);
            }
            
            return type;
        }

        #region Set References Functions.

        private void SetEquipmentReferences()
        {
            if (_Equipment != null)
            {
                foreach (EquipmentType equip in _Equipment)
                {
                    if (equip is SetupTypeImplement)
                    {
                        SetImplementReferences(equip);
                    }
                    else
                    {
                        SetMachineReferences(equip);
                    }
                }
            }
        }
 
        private void SetMachineReferences(EquipmentType equip)
        {
            SetupTypeMachine machine = equip as SetupTypeMachine;

            if (machine != null)
            {
                machine.SetReferences(this);
                _machines.Add(machine);
            }
        }

        protected virtual void SetImplementReferences(EquipmentType equip)
        {
            SetupTypeImplement implement = equip as SetupTypeImplement;

            if (implement != null)
            {
                implement.SetReferences(this);
                _implements.Add(implement);
            }
        }

        private void SetProductReferences()
        {
            if (_Products != null)
            {
                List<CropInputComponentType> cropInputComponents = SetChemicalAndFertilizerReferences();

                SetCropReferences(cropInputComponents);

                SetProductDetailsReferences(cropInputComponents);

                SetProductDetailsReferences();

                SetProductMixReferences();

                SetTankMixReferences();
            }
        }

        private void SetProductDetailsReferences()
        {
            if (_ProductDetails != null)
            {
                foreach (ProductDetails details in _ProductDetails)
                {
                    details.SetReferences();
                }
            }
        }

        private void SetProductDetailsReferences(IEnumerable<CropInputComponentType> cropInputComponents)
        {
            if (_ProductDetails != null)
            {
                foreach (CropInputComponentType comp in cropInputComponents)
                {
                    comp.SetReferences(_ProductDetails);
                }
            }
        }

        private void SetProductMixReferences()
        {
            if (_Products._ProductMix != null)
            {
                foreach (ProductMixType mix in _Products._ProductMix)
                {
                    mix.SetReferences(this);
                }
            }
        }
        
        private void SetCropReferences(List<CropInputComponentType> cropInputComponents)
        {
            if (_Products._Crop != null)
            {
                foreach (SetupTypeProductsCrop crop in _Products._Crop)
                {
                    crop.SetReferences(this);
                    if (crop._CropVariety != null)
                    {
                        cropInputComponents.AddRange(crop._CropVariety);
                    }
                }
            }
        }

        private List<CropInputComponentType> SetChemicalAndFertilizerReferences()
        {
            List<CropInputComponentType> cropInputComponents = new List<CropInputComponentType>();
            if (_Products._Chemical != null)
            {
                cropInputComponents.AddRange(_Products._Chemical);
            }

            if (_Products._Fertilizer != null)
            {
                cropInputComponents.AddRange(_Products._Fertilizer);
            }

            foreach (CropInputComponentType comp in cropInputComponents)
            {
                comp.SetReferences(this);
            }
            return cropInputComponents;
        }

        private void SetTankMixReferences()
        {
            if (_Products._TankFillCalculatorMix != null)
            {
                ModelUtil.SetReferences(_Products._TankFillCalculatorMix, this);
            }
        }

        private void SetMachineTypeReferences()
        {
            if (_MachineType != null)
            {
                foreach (SetupTypeMachineType type in _MachineType)
                {
                    type.SetReferences(_ImplementType);
                }
            }
        }

        #region Participant

        private void SetParticipantReferences()
        {
            if (_Participant != null)
            {
                foreach (SetupTypeParticipant participant in _Participant)
                {
                    if (participant._Item != null)
                    {
                        if (participant._Item is OperatorType)
                        {
                            SetOperatorReferences(participant);
                        }
                        else
                        {
                            SetClientReferences(participant);
                        }
                    }
                }
            }
        }


        private void SetClientReferences(SetupTypeParticipant participant)
        {
            participant._Item.SetReferences();
            _clients.Add((IClient)participant._Item);
        }

        private void SetOperatorReferences(SetupTypeParticipant participant)
        {
            OperatorType oper = participant._Item as OperatorType;
            if (oper != null)
            {
                oper.SetReferences();
                _operators.Add(oper);
            }
        }

        #endregion Participant

        #endregion Set References Functions.

        #region Init Functions

        private void InitParticipants()
        {
            if (_clients.Count + _operators.Count > 0)
            {
                _Participant = new SetupTypeParticipant[_clients.Count + _operators.Count];

                int i = 0;
                for (; i < _clients.Count; i++)
                {
                    _Participant[i] = new SetupTypeParticipant {_Item = ParticipantType.Create(_clients[i])};
                }

                for (int k = 0; k < _operators.Count; k++)
                {
                    _Participant[i + k] = new SetupTypeParticipant {_Item = OperatorType.Create(_operators[k])};
                }
            }
            else
            {
                _Participant = null;
            }
        }

        protected virtual void InitEquipment()
        {
            if (_implements.Count + _machines.Count > 0)
            {
                _Equipment = new EquipmentType[_implements.Count + _machines.Count];
                
                int i = 0;
                for (; i < _implements.Count; i++)
                {
                    _Equipment[i] = SetupTypeImplement.Create(_implements[i]);
                }

                for (int k = 0; k < _machines.Count; k++)
                {
                    _Equipment[i+k] = SetupTypeMachine.Create(_machines[k]);
                }
            }
            else
            {
                _Equipment = null;
            }
        }
        #endregion Init Functions

        #region Manual Function Impelementations

        private ICropVariety FindCropVariety<T>(ModelUtil.EntityFinder<ICropVariety, T> finder, T token)
        {
            if (_Products == null)
            {
                return null;                
            }
            
            return ModelUtil.FindEntityInstance(_Products._Crop, finder, token, delegate(SetupTypeProductsCrop crop)
                                                                                    {
                                                                                        return crop.Varieties;
                                                                                    });
        }

        private IJobTask FindJobTask<T>(ModelUtil.EntityFinder<IJobTask, T> finder, T token)
        {
            return ModelUtil.FindEntityInstance(_Job, finder, token, delegate(JobType type)
                                                                         {
                                                                             return new IJobTask[] {type._JobTask};
                                                                         });
        }

        private IUserDefinedTypeInstance FindUserDefinedTypeInstance<T>(ModelUtil.EntityFinder<IUserDefinedTypeInstance, T> finder,
                                                                        T token)
        {
            return ModelUtil.FindEntityInstance(_UserDefinedType, finder, token, delegate(SetupTypeUserDefinedType type)
                                                                                     {
                                                                                         return type.Instances;
                                                                                     });
        }

        #endregion

        #region Validation

        private void ValidateJobReferences(ICollection<string> errors)
        {
            if (_Job != null)
            {
                List<int> sequences = new List<int>();
                foreach (JobType job in _Job)
                {
                    if (sequences.Contains(job.Sequence))
                    {
                        errors.Add(string.Format(Strings.JobSequenceSameError, job.Name, job.Sequence));
                        return;
                    }
                    sequences.Add(job.Sequence);

                    job.ValidateReferences(errors);
                }
            }
        }

        private void ValidateProductReferences(ICollection<string> errors)
        {
            if (_Products != null)
            {
                ModelUtil.ValidateReferences(_Products._Chemical, errors);
                ModelUtil.ValidateReferences(_Products._Fertilizer, errors);
                ModelUtil.ValidateReferences(_Products._Crop, errors);
                ModelUtil.ValidateReferences(_Products._ProductMix, errors);
                ModelUtil.ValidateReferences(_Products._TankFillCalculatorMix, errors);
            }
        }

        #endregion Validation
        
        #region Setters

        private static void SetCropProperties(IList<ICrop> toSetCrops, IList<ICrop> toCopyCrops)
        {
            ModelUtil.SetEntityProperties(toSetCrops, toCopyCrops,
                                          (toSetCrop, toCopyCrop) =>
                                              {
                                                  ((SetupTypeProductsCrop) toSetCrop).SetVarieties(toCopyCrop.Varieties);
                                                  SetCropVarietyProperties(toSetCrop.Varieties, toCopyCrop.Varieties);
                                              });
        }

        private static void SetCropVarietyProperties(IList<ICropVariety> toSetCropVarieties, IList<ICropVariety> toCopyCropVarieties)
        {
            ModelUtil.SetEntityProperties(toSetCropVarieties, toCopyCropVarieties,
                                          (toSetCropVariety, toCopyCropVariety) =>
                                              ((CropInputComponentType) toSetCropVariety).SetProductDetails(
                                                  toCopyCropVariety.ProductDetails, false));
        }

        private static void SetChemicalProperties(IList<IChemical> toSetProducts, IList<IChemical> toCopyProducts)
        {
            ModelUtil.SetEntityProperties(toSetProducts, toCopyProducts,
                                          (toSetProduct, toCopyProduct) =>
                                              ((CropInputComponentType) toSetProduct).SetProductDetails(
                                                  toCopyProduct.ProductDetails, false));
        }

        private static void SetFertilizerProperties(IList<IFertilizer> toSetProducts, IList<IFertilizer> toCopyProducts)
        {
            ModelUtil.SetEntityProperties(toSetProducts, toCopyProducts,
                                          (toSetProduct, toCopyProduct) =>
                                              ((CropInputComponentType) toSetProduct).SetProductDetails(
                                                  toCopyProduct.ProductDetails, false));
        }

        private static void SetUserDefinedTypeProperties(IList<IUserDefinedType> toSetUdts, IList<IUserDefinedType> toCopyUdts)
        {
            ModelUtil.SetEntityProperties(toSetUdts, toCopyUdts,
                                          (toSetUdt, toCopyUdt) =>
                                              ((SetupTypeUserDefinedType) toSetUdt).SetInstances(toCopyUdt.Instances));
        }

        private static void SetMachineModelProperties(IList<IMachineModel> toSetModels, IList<IMachineModel> toCopyModels)
        {
            ModelUtil.SetEntityProperties(toSetModels, toCopyModels,
                                          (toSetModel, toCopyModel) =>
                                              {
                                                  ((SetupTypeMachineModel) toSetModel).SetFunctionTypes(toCopyModel.FunctionTypes, false);

                                                  if (SetupTypeMachineModel.ContainsOffsets(toSetModel) &&
                                                      SetupTypeMachineModel.ContainsOffsets(toCopyModel))
                                                  {
                                                      SetupTypeMachineModel.GetOffsets(toSetModel).SetConnectionDistances(
                                                          SetupTypeMachineModel.GetOffsets(toCopyModel).ConnectionDistances);
                                                  }
                                              });
        }

        private static void SetMachineTypeProperties(IList<IMachineType> toSetTypes, IList<IMachineType> toCopyTypes)
        {
            ModelUtil.SetEntityProperties(toSetTypes, toCopyTypes,
                                          (toSetType, toCopyType) =>
                                              ((SetupTypeMachineType) toSetType).SetCompatibleImplementTypes(
                                                  toCopyType.CompatibleImplementTypes));
        }

        private static void SetTaskProperties(IList<ITask> toSetTasks, IList<ITask> toCopyTasks, ILicensedFeatures features)
        {
	        ModelUtil.SetEntityProperties(toSetTasks, toCopyTasks,
	                                      (toSetTask, toCopyTask) =>
	                                          {
	                                              ((TaskBaseType) toSetTask).LicensedFeatures =
	                                                  features as Licensing.LicensedFeatures;
	                                              ((TaskBaseType) toSetTask).SetImplements(toCopyTask.Implements);

	                                              ((TaskBaseType) toSetTask).SetOperations(toCopyTask.Operations, false);
	                                              SetOperationProperties(toSetTask.Operations, toCopyTask.Operations);
	                                          });
        }

        private static void SetOperationProperties(IList<IOperation> toSetOperations, IList<IOperation> toCopyOperations)
        {
            ModelUtil.SetEntityProperties(toSetOperations, toCopyOperations,
                                          (toSetOperation, toCopyOperation) =>
                                              ((OperationType) toSetOperation).SetOperationalValues(
                                                  toCopyOperation.OperationalValues));
        }

        private static void SetJobProperties(IList<IJob> toSetJobs, IList<IJob> toCopyJobs, ILicensedFeatures features)
        {
            ModelUtil.SetEntityProperties(toSetJobs, toCopyJobs,
                                          (toSetJob, toCopyJob) =>
                                              {
                                                  ((JobType) toSetJob).LicensedFeatures = features as Licensing.LicensedFeatures;
                                                  ((JobType) toSetJob).SetFieldDefinitions(toCopyJob.FieldDefinitions);

                                                  SetJobTaskProperties(toSetJob.Task, toCopyJob.Task);

                                                  if (!features.ContractorDocRestricted)
                                                  {
                                                      ((JobType) toSetJob).SetJobNotes(toCopyJob.JobNotes);
                                                  }
                                              });
        }

        private static void SetJobTaskProperties(IJobTask toSetTask, IJobTask toCopyTask)
        {
            ((TaskBaseType)toSetTask).SetImplements(toCopyTask.Implements);
            ((TaskBaseType)toSetTask).SetOperations(toCopyTask.Operations, false);
        }

        private static void SetProductMixProperties(IList<IProductMix> toSetProductMixes, IList<IProductMix> toCopyProductMixes)
        {
            ModelUtil.SetEntityProperties(toSetProductMixes, toCopyProductMixes,
                                          (toSetProductMix, toCopyProductMix) =>
                                              ((ProductMixType) toSetProductMix).SetMixComponents(
                                                  toCopyProductMix.MixComponents,
                                                  false));
        }

        private static void SetSequenceProperties(IList<ISequence> toSetSequences, IList<ISequence> toCopySequences)
        {
            ModelUtil.SetEntityProperties(toSetSequences, toCopySequences,
                                          (toSetSequence, toCopySequence) =>
                                              ((SequenceDefinition) toSetSequence).SetFunctionDefinitions(
                                                  toCopySequence.FunctionDefinitions));
        }

        #endregion
    }
}
