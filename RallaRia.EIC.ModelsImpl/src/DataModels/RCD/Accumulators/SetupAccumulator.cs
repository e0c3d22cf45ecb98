using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.Models;
using System.Xml.Serialization;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Accumulators
{
    /// <summary>Represents the various setup data within an RCD document.</summary>
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupAccumulator : ISetup
    {
        private LicensedFeatures _licensedFeatures;
        private IList<IBrand> _brands = new List<IBrand>();
        private IList<IChemical> _chemicals = new List<IChemical>();
        private IList<IProductType> _chemicalTypes = new List<IProductType>();
        private IList<IClient> _clients = new List<IClient>();
        private IList<ICrop> _crops = new List<ICrop>();
        private IList<IFarm> _farms = new List<IFarm>();
        private IList<IFertilizer> _fertilizers = new List<IFertilizer>();
        private IList<IProductType> _fertilizerTypes = new List<IProductType>();
        private IList<IField> _fields = new List<IField>();
        private IList<IFlag> _flags = new List<IFlag>();
        private IList<IImplement> _implements = new List<IImplement>();
        private IList<IImplementModel> _implementModels = new List<IImplementModel>();
        private IList<IImplementType> _implementTypes = new List<IImplementType>();
        private IList<IJob> _jobs = new List<IJob>();
        private IList<IMachine> _machines = new List<IMachine>();
        private IList<IMachineModel> _machineModels = new List<IMachineModel>();
        private IList<IMachineType> _machineTypes = new List<IMachineType>();
        private IList<IOperator> _operators = new List<IOperator>();
        private IList<IProductMix> _mixes = new List<IProductMix>();
        private IList<ISequence> _sequences = new List<ISequence>();
        private IList<ITask> _tasks = new List<ITask>();
        private IList<IUserDefinedType> _udts = new List<IUserDefinedType>();
        private IList<IProductDetail> _productDetails = new List<IProductDetail>();
        private IList<ITankFillCalculatorMix> _tankMixes = new List<ITankFillCalculatorMix>();

        /// <summary>
        /// Default constructor is here for serialization.
        /// </summary>
        public SetupAccumulator()
            :this(Licensing.LicensedFeatures.CreateDefaultFeatureSet())
        { }

        /// <summary>
        /// The features object is stored as given, with no copy and no null check. Every licence
        /// check reads from this same object.
        /// </summary>
        internal SetupAccumulator(LicensedFeatures features)
        {
            _licensedFeatures = features;
        }

        /// <summary>
        /// The collection of brands.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IBrand>))]
        public IList<IBrand> Brands
        {
            get { return _brands; }
            set
            {
                // Every list setter rejects null, so outside of Initialize the getters never
                // return null.
                ModelUtil.VerifyNotNull(value, "Brands");
                _brands = value;
            }
        }

        /// <summary>
        /// The collection of chemicals.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IChemical>))]
        public IList<IChemical> Chemicals
        {
            get { return _chemicals; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Chemicals");
                _chemicals = value;
            }
        }

        /// <summary>
        /// The collection of chemical types.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductType>))]
        public IList<IProductType> ChemicalTypes
        {
            get { return _chemicalTypes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ChemicalTypes");
                _chemicalTypes = value;
            }
        }

        /// <summary>
        /// The collection of clients.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IClient>))]
        public IList<IClient> Clients
        {
            get { return _clients; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Clients");
                _clients = value;
            }
        }

        /// <summary>
        /// The collection of crops.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ICrop>))]
        public IList<ICrop> Crops
        {
            get { return _crops; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Crops");
                // A new list may hold at most 256 crops, so 256 is accepted and 257 throws. Only
                // replacing the whole list is checked: items added later through the Crops getter
                // are not counted against this limit.
                if (value.Count > 256)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                _crops = value;
            }
        }

        /// <summary>
        /// The collection of farms.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IFarm>))]
        public IList<IFarm> Farms
        {
            get { return _farms; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Farms");
                _farms = value;
            }
        }

        /// <summary>
        /// The collection of fertilizers.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IFertilizer>))]
        public IList<IFertilizer> Fertilizers
        {
            get { return _fertilizers; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Fertilizers");
                _fertilizers = value;
            }
        }

        /// <summary>
        /// The collection of fertilizer types.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductType>))]
        public IList<IProductType> FertilizerTypes
        {
            get { return _fertilizerTypes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "FertilizerTypes");
                _fertilizerTypes = value;
            }
        }

        /// <summary>
        /// The collection of fields.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IField>))]
        public IList<IField> Fields
        {
            get { return _fields; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Fields");
                _fields = value;
            }
        }

        /// <summary>
        /// The collection of flags.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IFlag>))]
        public IList<IFlag> Flags
        {
            get { return _flags; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Flags");
                _flags = value;
            }
        }

        /// <summary>
        /// The collection of implements.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplement>))]
        public IList<IImplement> Implements
        {
            get { return _implements; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Implements");
                _implements = value;
            }
        }

        /// <summary>
        /// The collection of implement models.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplementModel>))]
        public IList<IImplementModel> ImplementModels
        {
            get { return _implementModels; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ImplementModels");
                _implementModels = value;
            }
        }

        /// <summary>
        /// The collection of implement types.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IImplementType>))]
        public IList<IImplementType> ImplementTypes
        {
            get { return _implementTypes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ImplementTypes");
                _implementTypes = value;
            }
        }

        /// <summary>
        /// The collection of jobs.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IJob>))]
        public IList<IJob> Jobs
        {
            get
            {
                return _jobs;
            }
            set
            {
                // The licence check runs before the null check, so an unlicensed caller gets the
                // licence error even when it passes null. Only setting the list is guarded; the
                // getter and FindJob still work without the licence.
                ModelUtil.ThrowIfJobsRestricted(LicensedFeatures);
                ModelUtil.VerifyNotNull(value, "Jobs");

                _jobs = value;
            }
        }

        /// <summary>
        /// The collection of machines.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IMachine>))]
        public IList<IMachine> Machines
        {
            get { return _machines; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Machines");
                _machines = value;
            }
        }

        /// <summary>
        /// The collection of machine models.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IMachineModel>))]
        public IList<IMachineModel> MachineModels
        {
            get { return _machineModels; }
            set
            {
                ModelUtil.VerifyNotNull(value, "MachineModels");
                _machineModels = value;
            }
        }

        /// <summary>
        /// The collection of machine types.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IMachineType>))]
        public IList<IMachineType> MachineTypes
        {
            get { return _machineTypes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "MachineTypes");
                _machineTypes = value;
            }
        }

        /// <summary>
        /// The collection of operators.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IOperator>))]
        public IList<IOperator> Operators
        {
            get { return _operators; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Operators");
                _operators = value;
            }
        }

        /// <summary>
        /// The collection of product mixes.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductMix>))]
        public IList<IProductMix> ProductMixes
        {
            get { return _mixes; }
            set
            {
                ModelUtil.VerifyNotNull(value, "ProductMixes");
                _mixes = value;
            }
        }

        /// <summary>
        /// The collection of tank fill product mixes.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof (CollectionConverter<ITankFillCalculatorMix>))]
        public IList<ITankFillCalculatorMix> TankMixes
        {
            get
            {
                return _tankMixes;
            }
            set
            {
                // Both setting the list and FindTankMix need the contractor-document licence, but
                // reading the TankMixes getter directly does not.
                ModelUtil.ThrowIfContractorDocRestricted(_licensedFeatures);

                ModelUtil.VerifyNotNull(value, "TankMixes");
                _tankMixes = value;
            }
        }

        /// <summary>
        /// The collection of sequences.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ISequence>))]
        public IList<ISequence> Sequences
        {
            get { return _sequences; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Sequences");
                _sequences = value;
            }
        }

        /// <summary>
        /// The collection of tasks.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ITask>))]
        public IList<ITask> Tasks
        {
            get { return _tasks; }
            set
            {
                ModelUtil.VerifyNotNull(value, "Tasks");
                _tasks = value;
            }
        }

        /// <summary>
        /// The collection of user defined types.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IUserDefinedType>))]
        public IList<IUserDefinedType> UserDefinedTypes
        {
            get { return _udts; }
            set
            {
                ModelUtil.VerifyNotNull(value, "UserDefinedTypes");
                _udts = value;
            }
        }

        /// <summary>
        /// The collection of products.
        /// </summary>
        /// <remarks>
        /// Products are whole goods such as Chemicals and Fertilizers.
        /// This object does not contain Implements, which are physical 
        /// application devices meant for spreading products; e.g planter, sprayer.
        /// </remarks>
        [Browsable(false)]
        [XmlIgnore]
        public IList<IProduct> Products
        {
            // Each call builds a new list holding chemicals first, then fertilizers. Adding to or
            // removing from the result does not change the setup. The null checks only matter
            // after Initialize copies null lists from another setup, because the setters reject
            // null.
            get
            {
                List<IProduct> products = new List<IProduct>();

                if (_chemicals != null)
                {
                    foreach (IChemical chemical in _chemicals)
                    {
                        products.Add(chemical);
                    }
                }

                if (_fertilizers != null)
                {
                    foreach (IFertilizer fert in _fertilizers)
                    {
                        products.Add(fert);
                    }
                }

                return products;
            }
        }

        /// <summary>
        /// The collection of product types.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public IList<IProductType> ProductTypes
        {
            get
            {
                // This is a new list each time, with chemical types followed by fertilizer types.
                // Changes made to it are not kept.
                List<IProductType> types = new List<IProductType>();
                if (_chemicalTypes != null)
                {
                    foreach (IProductType chemicalType in _chemicalTypes)
                    {
                        types.Add(chemicalType);
                    }
                }

                if (_fertilizerTypes != null)
                {
                    foreach (IProductType fertilizerType in _fertilizerTypes)
                    {
                        types.Add(fertilizerType);
                    }
                }

                return types;
            }
        }

        /// <summary>
        /// The collection of product details.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IProductDetail>))]
        public IList<IProductDetail> ProductDetails
        {
            get { return _productDetails; }
            set
            {
                // The ProductDetails list can only be replaced when this feature is licensed.
                // Reading the list and FindProductDetail are not restricted.
                ModelUtil.ThrowIfUniversalSwathControlProRestricted(_licensedFeatures);
                ModelUtil.VerifyNotNull(value, "ProductDetails");
                _productDetails = value;
            }
        }

        /// <summary>
        /// Gets the collection of features licensed for the setup.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public ILicensedFeatures LicensedFeatures
        {
            get
            {
                return _licensedFeatures;
            }
        }

        #region Member Find Functions
        /// <summary>
        /// Finds the Brand in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Brand, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IBrand FindBrand(Guid id)
        {
            return ModelUtil.FindById(Brands, id);
        }

        /// <summary>
        /// Finds the Brand in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Brand, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IBrand FindBrand(String name)
        {
            return ModelUtil.FindByName(Brands, name);
        }

        /// <summary>
        /// Finds the Chemical in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Chemical, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IChemical FindChemical(Guid id)
        {
            return ModelUtil.FindById(Chemicals, id);
        }

        /// <summary>
        /// Finds the Chemical in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Chemical, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IChemical FindChemical(String name)
        {
            return ModelUtil.FindByName(Chemicals, name);
        }

        /// <summary>
        /// Finds the ProductType in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested ProductType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductType FindChemicalType(Guid id)
        {
            return ModelUtil.FindById(ChemicalTypes, id);
        }

        /// <summary>
        /// Finds the ProductType in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested ProductType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductType FindChemicalType(String name)
        {
            return ModelUtil.FindByName(ChemicalTypes, name);
        }

        /// <summary>
        /// Finds the Crop in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Crop, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ICrop FindCrop(int id)
        {
            // Crops are looked up by an int id, while most other entities here use a Guid.
            return ModelUtil.FindById(Crops, id);
        }

        /// <summary>
        /// Finds the Crop in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Crop, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ICrop FindCrop(String name)
        {
            // This uses plain string equality, so the match is exact and case-sensitive. A null
            // name only matches a crop whose Name is null.
            return ModelUtil.Find(Crops, delegate(ICrop entity)
                                                      { return entity.Name == name; });
        }

        /// <summary>
        /// Find the crop corresponding to a crop variety
        /// </summary>
        /// <param name="cropVariety">The crop variety</param>
        /// <returns>The crop containing the crop variety or null if not found</returns>
        public ICrop FindCrop(ICropVariety cropVariety)
        {
            // Find which crop contains the given variety  
            foreach (SetupTypeProductsCrop crop in Crops)
            {
                // The cast in the foreach throws InvalidCastException if any crop in the list is
                // not a SetupTypeProductsCrop. When several crops contain the variety, the first
                // one in list order is returned.
                if (crop.ContainsVariety(cropVariety))
                {
                    return crop;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the CropVariety in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested CropVariety, if found; otherwise <see langword="null"/>.</returns>
        public ICropVariety FindCropVariety(Guid id)
        {
            return FindCropVariety(ModelUtil.FindById<ICropVariety>, id);
        }

        /// <summary>
        /// Finds the CropVariety in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested CropVariety, if found; otherwise <see langword="null"/>.</returns>
        public ICropVariety FindCropVariety(String name)
        {
            return FindCropVariety(ModelUtil.FindByName<ICropVariety>, name);
        }

        /// <summary>
        /// Finds the Client in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Client, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IClient FindClient(Guid id)
        {
            return ModelUtil.FindById(Clients, id);
        }

        /// <summary>
        /// Finds the Client in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Client, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IClient FindClient(String name)
        {
            return ModelUtil.FindByName(Clients, name);
        }

        /// <summary>
        /// Finds the Farm in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Farm, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IFarm FindFarm(Guid id)
        {
            return ModelUtil.FindById(Farms, id);
        }

        /// <summary>
        /// Finds the Farm in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Farm, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IFarm FindFarm(String name)
        {
            return ModelUtil.FindByName(Farms, name);
        }

        /// <summary>
        /// Finds the Fertilizer in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Fertilizer, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IFertilizer FindFertilizer(Guid id)
        {
            return ModelUtil.FindById(Fertilizers, id);
        }

        /// <summary>
        /// Finds the Fertilizer in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Fertilizer, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IFertilizer FindFertilizer(String name)
        {
            return ModelUtil.FindByName(Fertilizers, name);
        }

        /// <summary>
        /// Finds the ProductType in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested ProductType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductType FindFertilizerType(Guid id)
        {
            return ModelUtil.FindById(FertilizerTypes, id);
        }

        /// <summary>
        /// Finds the ProductType in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested ProductType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductType FindFertilizerType(String name)
        {
            return ModelUtil.FindByName(FertilizerTypes, name);
        }

        /// <summary>
        /// Finds the Field in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Field, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IField FindField(Guid id)
        {
            return ModelUtil.FindById(Fields, id);
        }

        /// <summary>
        /// Finds the Field in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Field, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IField FindField(String name)
        {
            return ModelUtil.FindByName(Fields, name);
        }

        /// <summary>
        /// Finds the Flag in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Flag, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IFlag FindFlag(Guid id)
        {
            return ModelUtil.FindById(Flags, id);
        }

        /// <summary>
        /// Finds the Flag in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Flag, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IFlag FindFlag(String name)
        {
            return ModelUtil.FindByName(Flags, name);
        }

        /// <summary>
        /// Finds the Implement in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Implement, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IImplement FindImplement(Guid id)
        {
            return ModelUtil.FindById(Implements, id);
        }

        /// <summary>
        /// Finds the Implement in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Implement, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IImplement FindImplement(String name)
        {
            return ModelUtil.FindByName(Implements, name);
        }

        /// <summary>
        /// Finds a Product by ID
        /// </summary>
        /// <param name="id">The Product ID to search</param>
        /// <returns>The Product, if found; otherwise <see langword="null"/>.</returns>
        public IProduct FindProduct(Guid id)
        {
            // Products is rebuilt on every call, so each lookup copies both lists first. When a
            // chemical and a fertilizer share an id, the chemical is found first because it comes
            // earlier in the combined list.
            return ModelUtil.FindById(Products, id);
        }

        /// <summary>
        /// Finds a Product with the given name.
        /// </summary>
        /// <param name="name">The product name to match.</param>
        /// <returns>The product, if found; otherwise <see langword="null"/>.</returns>
        public IProduct FindProduct(String name)
        {
            return ModelUtil.FindByName(Products, name);
        }

        /// <summary>
        /// Finds the Machine in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Machine, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IMachine FindMachine(Guid id)
        {
            return ModelUtil.FindById(Machines, id);
        }

        /// <summary>
        /// Finds the Machine in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Machine, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IMachine FindMachine(String name)
        {
            return ModelUtil.FindByName(Machines, name);
        }

        /// <summary>
        /// Finds the Operator in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Operator, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IOperator FindOperator(Guid id)
        {
            return ModelUtil.FindById(Operators, id);
        }

        /// <summary>
        /// Finds the Operator in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Operator, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IOperator FindOperator(String name)
        {
            return ModelUtil.FindByName(Operators, name);
        }

        /// <summary>
        /// Finds the Product Mix in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Product Mix, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductMix FindProductMix(Guid id)
        {
            return ModelUtil.FindById(ProductMixes, id);
        }

        /// <summary>
        /// Finds the Product Mix in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Product Mix, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductMix FindProductMix(String name)
        {
            return ModelUtil.FindByName(ProductMixes, name);
        }

        /// <summary>
        /// Finds the tank fill product Mix in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested tank fill product Mix, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ITankFillCalculatorMix FindTankMix(Guid id)
        {
            // This lookup throws when the licence is missing, not just returning null. Other
            // finders never check the licence.
            ModelUtil.ThrowIfContractorDocRestricted(_licensedFeatures);
            return ModelUtil.FindById(TankMixes, id);
        }

        /// <summary>
        /// Finds the Sequence in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Sequence, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ISequence FindSequence(Guid id)
        {
            return ModelUtil.FindById(Sequences, id);
        }

        /// <summary>
        /// Finds the Sequence in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Sequence, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ISequence FindSequence(String name)
        {
            return ModelUtil.FindByName(Sequences, name);
        }

        /// <summary>
        /// Finds the Task in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Task, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ITask FindTask(Guid id)
        {
            return ModelUtil.FindById(Tasks, id);
        }

        /// <summary>
        /// Finds the Task in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Task, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public ITask FindTask(String name)
        {
            return ModelUtil.FindByName(Tasks, name);
        }

        /// <summary>
        /// Finds the UserDefinedType in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested UserDefinedType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IUserDefinedType FindUserDefinedType(Guid id)
        {
            return ModelUtil.FindById(UserDefinedTypes, id);
        }

        /// <summary>
        /// Finds the UserDefinedType in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested UserDefinedType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IUserDefinedType FindUserDefinedType(String name)
        {
            return ModelUtil.FindByName(UserDefinedTypes, name);
        }

        /// <summary>
        /// Finds the UserDefinedType that contains the UserDefinedTypeInstance
        /// </summary>
        /// <param name="userDefinedTypeInstance">The UserDefinedTypeInstance</param>
        /// <returns>The UserDefinedType or null if not found</returns>
        public IUserDefinedType FindUserDefinedType(IUserDefinedTypeInstance userDefinedTypeInstance)
        {
            // Find which UserDefinedType contains the given UserDefinedTypeInstance
            foreach (SetupTypeUserDefinedType type in UserDefinedTypes)
            {
                // Every entry must be a SetupTypeUserDefinedType, or the foreach cast throws. When
                // more than one type holds the instance, the first in list order wins.
                if (type.ContainsInstance(userDefinedTypeInstance))
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the MachineType in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested MachineType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IMachineType FindMachineType(Guid id)
        {
            return ModelUtil.FindById(MachineTypes, id);
        }

        /// <summary>
        /// Finds the MachineType in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested MachineType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IMachineType FindMachineType(String name)
        {
            return ModelUtil.FindByName(MachineTypes, name);
        }

        /// <summary>
        /// Finds the ImplementType in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested ImplementType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IImplementType FindImplementType(Guid id)
        {
            return ModelUtil.FindById(ImplementTypes, id);
        }

        /// <summary>
        /// Finds the ImplementType in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested ImplementType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IImplementType FindImplementType(String name)
        {
            return ModelUtil.FindByName(ImplementTypes, name);
        }

        /// <summary>
        /// Finds the Job in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested Job, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IJob FindJob(Guid id)
        {
            return ModelUtil.FindById(Jobs, id);
        }

        /// <summary>
        /// Finds the Job in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested Job, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IJob FindJob(String name)
        {
            return ModelUtil.FindByName(Jobs, name);
        }

        /// <summary>
        /// Finds the JobTask in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested JobTask, if found; otherwise <see langword="null"/>.</returns>
        public IJobTask FindJobTask(Guid id)
        {
            // The search covers tasks held by jobs in the Jobs list. It does not look in the
            // separate Tasks list.
            return FindJobTask(ModelUtil.FindById<IJobTask>, id);
        }

        /// <summary>
        /// Finds the JobTask in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested JobTask, if found; otherwise <see langword="null"/>.</returns>
        public IJobTask FindJobTask(String name)
        {
            return FindJobTask(ModelUtil.FindByName<IJobTask>, name);
        }

        /// <summary>
        /// Finds the ProductType in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested ProductType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductType FindProductType(Guid id)
        {
            // ProductTypes is rebuilt on each call. Chemical types come before fertilizer types,
            // so a chemical type wins when ids match.
            return ModelUtil.FindById(ProductTypes, id);
        }

        /// <summary>
        /// Finds the ProductType in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested ProductType, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IProductType FindProductType(String name)
        {
            return ModelUtil.FindByName(ProductTypes, name);
        }

        /// <summary>
        /// Finds the MachineModel in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested MachineModel, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IMachineModel FindMachineModel(Guid id)
        {
            return ModelUtil.FindById(MachineModels, id);
        }

        /// <summary>
        /// Finds the MachineModel in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested MachineModel, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IMachineModel FindMachineModel(String name)
        {
            return ModelUtil.FindByName(MachineModels, name);
        }

        /// <summary>
        /// Finds the ImplementModel in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested ImplementModel, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IImplementModel FindImplementModel(Guid id)
        {
            return ModelUtil.FindById(ImplementModels, id);
        }

        /// <summary>
        /// Finds the ImplementModel in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested ImplementModel, if found; otherwise <see langword="null"/>.</returns>
        /// <remarks>Do not alter the returned item.</remarks>
        public IImplementModel FindImplementModel(String name)
        {
            return ModelUtil.FindByName(ImplementModels, name);
        }

        /// <summary>
        /// Finds the UserDefinedTypeInstance in the Collection that matches the specified ID.
        /// </summary>
        /// <param name="id">The ID to match.</param>
        /// <returns>The requested UserDefinedTypeInstance, if found; otherwise <see langword="null"/>.</returns>
        public IUserDefinedTypeInstance FindUserDefinedTypeInstance(Guid id)
        {
            return FindUserDefinedTypeInstance(ModelUtil.FindById<IUserDefinedTypeInstance>, id);
        }

        /// <summary>
        /// Finds the UserDefinedTypeInstance in the Collection that matches the specified name.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <returns>The requested UserDefinedTypeInstance, if found; otherwise <see langword="null"/>.</returns>
        public IUserDefinedTypeInstance FindUserDefinedTypeInstance(String name)
        {
            return FindUserDefinedTypeInstance(ModelUtil.FindByName<IUserDefinedTypeInstance>, name);
        }

        /// <summary>
        /// Finds the ProductDetails in the Collection that matches the specified name, type, and value.
        /// </summary>
        /// <param name="name">The name to match.</param>
        /// <param name="type">The type to match.</param>
        /// <param name="value">The value to match.</param>
        /// <returns>The requested ProductDetails, if found; otherwise <see langword="null"/>.</returns>
        public IProductDetail FindProductDetail(String name, ProductDetailType type, VariableNumber value)
        {
            // Every entry must be the concrete ProductDetails class, or the foreach cast throws.
            // The first entry that matches in list order is returned.
            foreach (ProductDetails d in ProductDetails)
            {
                if (Displays.Common.ProductDetails.AreEqual(d, name, type, value))
                {
                    return d;
                }
            }

            return null;
        }
        #endregion

        internal static ISetup Create(SetupAccumulator setup)
        {
            // MemberwiseClone is shallow: the copy shares every list and the licensed-feature set
            // with this setup, so adding to or removing from a list through either object changes
            // both. Only a later setter call on one of them swaps in a separate list.
            return (ISetup)setup.MemberwiseClone();
        }

        /// <summary>
        /// Initializes deep properties from another ISetup object
        /// </summary>
        /// <param name="setup">The ISetup object to initialize properties from</param>
        protected void Initialize(ISetup setup)
        {
            // Each list is taken by reference, not copied, so this object and the source share the
            // same lists afterwards. The setters are skipped, so the 256-crop limit, the null
            // checks and the licence checks are not applied here.
            this._brands = setup.Brands;
            this._chemicals = setup.Chemicals;
            this._chemicalTypes = setup.ChemicalTypes;
            this._clients = setup.Clients;
            this._crops = setup.Crops;
            this._farms = setup.Farms;
            this._fertilizers = setup.Fertilizers;
            this._fertilizerTypes = setup.FertilizerTypes;
            this._fields = setup.Fields;
            this._flags = setup.Flags;
            this._implements = setup.Implements;
            this._implementModels = setup.ImplementModels;
            this._implementTypes = setup.ImplementTypes;
            this._jobs = setup.Jobs;
            this._machines = setup.Machines;
            this._machineModels = setup.MachineModels;
            this._machineTypes = setup.MachineTypes;
            this._operators = setup.Operators;
            this._mixes = setup.ProductMixes;
            this._sequences = setup.Sequences;
            this._tasks = setup.Tasks;
            this._udts = setup.UserDefinedTypes;
            this._productDetails = setup.ProductDetails;
            this._tankMixes = setup.TankMixes;
            // The "as" cast gives null when the source exposes some other ILicensedFeatures type.
            // The Jobs, TankMixes and ProductDetails setters and FindTankMix then pass null to the
            // restriction checks.
            this._licensedFeatures = setup.LicensedFeatures as LicensedFeatures;
        }

        #region Private Find Functions
        private ICropVariety FindCropVariety<T>(ModelUtil.EntityFinder<ICropVariety, T> finder, T token)
        {
            // Searches the varieties of each crop in turn, so the first match by crop order, then
            // variety order, is returned.
            return ModelUtil.FindEntityInstance<ICrop, ICropVariety, T>(Crops, finder, token, delegate(ICrop crop) { return crop.Varieties; });
        }

        private IJobTask FindJobTask<T>(ModelUtil.EntityFinder<IJobTask, T> finder, T token)
        {
            // Each job adds only its single Task to the search, so a job's Task is the only job
            // task that can be found.
            return ModelUtil.FindEntityInstance<IJob, IJobTask, T>(Jobs, finder, token, delegate(IJob job) { return new IJobTask[] { job.Task }; });
        }

        private IUserDefinedTypeInstance FindUserDefinedTypeInstance<T>(ModelUtil.EntityFinder<IUserDefinedTypeInstance, T> finder, T token)
        {
            // Searches the instances of every user-defined type, following the order of the types
            // list.
            return ModelUtil.FindEntityInstance<IUserDefinedType, IUserDefinedTypeInstance, T>(UserDefinedTypes, finder, token, delegate(IUserDefinedType type) { return type.Instances; });
        }
        #endregion
    }
}
