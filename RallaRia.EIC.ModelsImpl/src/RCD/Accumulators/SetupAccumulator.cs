/*
 * Holds a model's setup reference data, such as brands, products, crops, farms, fields, machines,
 * implements, operators, tasks and user-defined types, as separate in-memory lists, and answers
 * lookups over them by ID or name. Each list starts empty, and each setter hands the new list to
 * ModelUtil.AssertNotNull before replacing the stored reference, so the caller and this object
 * then share that list. Products and ProductTypes are not stored: each read rebuilds them from the
 * chemical and fertilizer lists, and the product lookups search that fresh list. Most Find methods
 * delegate to ModelUtil.Find, while the crop-variety and user-defined-type-instance lookups walk
 * nested child collections themselves and cast list elements to concrete SetupType classes.
 * Attributes keep every collection out of XML serialization and control how it shows in a property
 * grid.
 */
namespace RallaRia.EIC.ModelsImpl.RCD.Accumulators {
	using System;
	using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.ComponentModel;

	using RallaRia.EIC.Models.RCD;
	using RallaRia.EIC.Models.RCD.Setup;

    using RallaRia.EIC.Tools.UI.Converters;

    /// <summary>
    /// The class-level converter lets a property grid expand an accumulator into its collection
    /// properties, and each collection property names its own CollectionConverter for its element
    /// type.
    /// </summary>
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupAccumulator : ISetup
    {

        /// <summary>
        /// Every backing list is created empty here, so a newly built accumulator returns empty
        /// lists rather than null from its getters before any setter runs.
        /// </summary>
        private IList<IBrand> brandField = new List<IBrand>();

        private IList<IChemical> chemicalField = new List<IChemical>();

        /// <summary>
        /// Chemical types and fertilizer types share the IProductType element type but are kept in
        /// separate lists; ProductTypes joins them on demand.
        /// </summary>
        private IList<IProductType> chemicalTypeField = new List<IProductType>();

        private IList<IClient> clientField = new List<IClient>();

        private IList<ICrop> cropField = new List<ICrop>();

        private IList<IFarm> farmField = new List<IFarm>();

        private IList<IFertilizer> fertilizerField = new List<IFertilizer>();

        /// <summary>
        /// Kept apart from chemicalTypeField so each kind can be edited on its own; the combined
        /// view puts these after the chemical types.
        /// </summary>
        private IList<IProductType> fertilizerTypeField = new List<IProductType>();

        private IList<IField> fieldField = new List<IField>();

        private IList<IFlag> flagField = new List<IFlag>();

        private IList<IImplement> implementField = new List<IImplement>();

        private IList<IImplementModel> implementModelField = new List<IImplementModel>();

        private IList<IImplementType> implementTypeField = new List<IImplementType>();

        private IList<IJob> jobField = new List<IJob>();

        private IList<IMachine> machineField = new List<IMachine>();

        private IList<IMachineModel> machineModelField = new List<IMachineModel>();

        private IList<IMachineType> machineTypeField = new List<IMachineType>();

        private IList<IOperator> operatorField = new List<IOperator>();

        private IList<IProductMix> productMixField = new List<IProductMix>();

        private IList<ISequence> sequenceField = new List<ISequence>();

        private IList<ITask> taskField = new List<ITask>();

        private IList<IUserDefinedType> userDefinedTypeField = new List<IUserDefinedType>();

        /// <summary>
        /// XmlIgnore makes XmlSerializer skip this collection, as it does every collection property
        /// here, so serializing the accumulator writes none of these lists.
        /// </summary>
        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IBrand>))]
		public IList<IBrand> Brands {
            get {
                return this.brandField;
            }
            // The setter stores the caller's list reference as is, with no copy, so later changes
            // the caller makes to that list are seen through this property.
            set {
				ModelUtil.AssertNotNull(value, "Brands");
                this.brandField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IChemical>))]
		public IList<IChemical> Chemicals {
            get {
                return this.chemicalField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Chemicals");
                this.chemicalField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IProductType>))]
		[DisplayName("Chemical Types")]
		public IList<IProductType> ChemicalTypes {
            get {
                return this.chemicalTypeField;
            }
            set {
				ModelUtil.AssertNotNull(value, "ChemicalTypes");
                this.chemicalTypeField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IClient>))]
		public IList<IClient> Clients {
            get {
                return this.clientField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Clients");
                this.clientField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ICrop>))]
		public IList<ICrop> Crops {
            get {
                return this.cropField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Crops");
				// The crop list is capped at 256 entries: a list of 256 crops is accepted, while
				// 257 throws ArgumentOutOfRangeException and leaves the previous list in place
				// because the assignment below is not reached.
				if (value.Count > 256) throw new ArgumentOutOfRangeException("Crops");
                this.cropField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFarm>))]
		public IList<IFarm> Farms {
            get {
                return this.farmField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Farms");
                this.farmField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFertilizer>))]
		public IList<IFertilizer> Fertilizers {
            get {
                return this.fertilizerField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Fertilizers");
                this.fertilizerField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IProductType>))]
		[DisplayName("Fertilizer Types")]
		public IList<IProductType> FertilizerTypes {
            get {
                return this.fertilizerTypeField;
            }
            set {
				ModelUtil.AssertNotNull(value, "FertilizerTypes");
                this.fertilizerTypeField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IField>))]
		public IList<IField> Fields {
            get {
                return this.fieldField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Fields");
                this.fieldField = value;
            }
        }

        /// <summary>
        /// Flags follows the same pattern as the other collections: an XmlIgnore'd list, a per-type
        /// converter, and a setter that checks the value before replacing the reference.
        /// </summary>
        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IFlag>))]
		public IList<IFlag> Flags {
			get {
				return this.flagField;
			}
			set {
				ModelUtil.AssertNotNull(value, "Flags");
				this.flagField = value;
			}
		}

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IImplement>))]
		public IList<IImplement> Implements {
            get {
                return this.implementField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Implements");
                this.implementField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IImplementModel>))]
		[DisplayName("Implement Models")]
		public IList<IImplementModel> ImplementModels {
            get {
                return this.implementModelField;
            }
            set {
				ModelUtil.AssertNotNull(value, "ImplementModels");
                this.implementModelField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IImplementType>))]
		[DisplayName("Implement Types")]
		public IList<IImplementType> ImplementTypes {
            get {
                return this.implementTypeField;
            }
            set {
				ModelUtil.AssertNotNull(value, "ImplementTypes");
                this.implementTypeField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IJob>))]
		public IList<IJob> Jobs {
            get {
                return this.jobField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Jobs");
                this.jobField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IMachine>))]
		public IList<IMachine> Machines {
            get {
                return this.machineField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Machines");
                this.machineField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IMachineModel>))]
		[DisplayName("Machine Models")]
		public IList<IMachineModel> MachineModels {
            get {
                return this.machineModelField;
            }
            set {
				ModelUtil.AssertNotNull(value, "MachineModels");
                this.machineModelField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IMachineType>))]
		[DisplayName("Machine Types")]
		public IList<IMachineType> MachineTypes {
            get {
                return this.machineTypeField;
            }
            set {
				ModelUtil.AssertNotNull(value, "MachineTypes");
                this.machineTypeField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IOperator>))]
		public IList<IOperator> Operators {
            get {
                return this.operatorField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Operators");
                this.operatorField = value;
            }
        }

        /// <summary>
        /// Read-only and hidden from the property grid, because it is a derived view with no
        /// backing field and cannot be assigned.
        /// </summary>
        [XmlIgnore]
		[Browsable(false)]
		public IList<IProduct> Products {
            get {
                // A new list is built on every read, so adding to or removing from the returned
                // list never changes the chemical or fertilizer lists. For example, with 2
                // chemicals and 3 fertilizers the result holds 5 items, chemicals at indices 0 and
                // 1 and fertilizers at 2 to 4.
                List<IProduct> candidates = new List<IProduct>();

                // Chemicals are copied in first, so in the combined list any chemical comes before
                // any fertilizer.
                if (chemicalField != null) {
                    foreach (IChemical e in chemicalField) {
                        candidates.Add(e);
                    }
                }

                if (fertilizerField != null) {
                    foreach (IFertilizer e in fertilizerField) {
                        candidates.Add(e);
                    }
                }

                return candidates;
            }
        }

        /// <summary>
        /// Like Products, this view is rebuilt from the chemical-type and fertilizer-type lists on
        /// every read and is not settable.
        /// </summary>
        [XmlIgnore]
		[Browsable(false)]
		public IList<IProductType> ProductTypes {
            get {
                List<IProductType> candidates = new List<IProductType>();

                // Chemical types are added ahead of fertilizer types, matching the order used by
                // Products.
                if (chemicalTypeField != null) {
                    foreach (IProductType e in chemicalTypeField) {
                        candidates.Add(e);
                    }
                }

                if (fertilizerTypeField != null) {
                    foreach (IProductType e in fertilizerTypeField) {
                        candidates.Add(e);
                    }
                }

                return candidates;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IProductMix>))]
		[DisplayName("Product Mixes")]
		public IList<IProductMix> ProductMixes {
            get {
                return this.productMixField;
            }
            set {
				ModelUtil.AssertNotNull(value, "ProductMixes");
                this.productMixField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ISequence>))]
		public IList<ISequence> Sequences {
            get {
                return this.sequenceField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Sequences");
                this.sequenceField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<ITask>))]
		public IList<ITask> Tasks {
            get {
                return this.taskField;
            }
            set {
				ModelUtil.AssertNotNull(value, "Tasks");
                this.taskField = value;
            }
        }

        [XmlIgnore]
		[TypeConverter(typeof(CollectionConverter<IUserDefinedType>))]
		[DisplayName("User Defined Types")]
		public IList<IUserDefinedType> UserDefinedTypes {
            get {
                return this.userDefinedTypeField;
            }
            set {
				ModelUtil.AssertNotNull(value, "UserDefinedTypes");
                this.userDefinedTypeField = value;
            }
        }

		public IBrand FindBrand(Guid id)
		{
			// The ID and name lookups for a single collection all pass the list read through its
			// property to ModelUtil.Find, so a list swapped in by a setter is searched from then
			// on.
			return ModelUtil.Find<IBrand>(this.Brands, id);
		}

		public IBrand FindBrand(string name)
		{
			return ModelUtil.Find<IBrand>(this.Brands, name);
		}

		public IChemical FindChemical(Guid id)
		{
			return ModelUtil.Find<IChemical>(this.Chemicals, id);
		}

		public IChemical FindChemical(string name)
		{
			return ModelUtil.Find<IChemical>(this.Chemicals, name);
		}

		/// <summary>
		/// Crops are looked up by an int ID, while the other collections here use a Guid.
		/// </summary>
		public ICrop FindCrop(int id)
		{
			return ModelUtil.Find<ICrop>(this.Crops, id);
		}

		/// <summary>
		/// Unlike most name lookups, this one scans the list itself and does not call
		/// ModelUtil.Find. It returns the first crop in list order whose Name equals the argument
		/// by ordinal, case-sensitive string equality, or null when none matches or the list is
		/// empty.
		/// </summary>
		public ICrop FindCrop(string name)
		{
			foreach (ICrop e in this.Crops)
			{
				if (e.Name == name)
				{
					return e;
				}
			}
			return null;
		}

		public ICrop FindCrop(ICropVariety cropVariety)
		{
			// Each element of Crops is cast to SetupTypeProductsCrop, so a crop of any other ICrop
			// implementation makes this loop throw InvalidCastException.
			foreach (SetupTypeProductsCrop product in this.Crops)
			{
				// Crops without a variety collection are skipped rather than enumerated.
				if (product._CropVariety == null)
				{
					continue;
				}

				foreach (SetupTypeProductsCropCropVariety productCropVariety in product._CropVariety)
				{
					// A variety matches only when both ID and Name agree; the same ID under a
					// different name does not match. The first owning crop in list order is
					// returned, and cropVariety is dereferenced as soon as a crop with varieties
					// is reached.
					if (cropVariety.ID == productCropVariety.ID && cropVariety.Name == productCropVariety.Name)
					{
						return product;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Searches each crop's variety collection in list order through ModelUtil.Find and returns
		/// the first non-null hit, or null if no crop yields one.
		/// </summary>
		public ICropVariety FindCropVariety(Guid id)
		{
			ICropVariety cropVariety = null;
			foreach (SetupTypeProductsCrop crop in this.Crops)
			{
				// The result from the previous crop is checked at the top of the next pass, so the
				// search stops after the first crop that yields a variety. A hit in the last crop
				// is still returned because the loop simply ends.
				if (cropVariety != null)
				{
					break;
				}
				// Unlike FindCrop(ICropVariety), this loop does not skip crops whose _CropVariety
				// is null; that collection goes to ModelUtil.Find as it is.
				cropVariety = ModelUtil.Find(crop._CropVariety, id);
			}
			return cropVariety;
		}

		/// <summary>
		/// Same first-hit walk over each crop's varieties as the Guid overload, with the name
		/// comparison left to ModelUtil.Find.
		/// </summary>
		public ICropVariety FindCropVariety(string name)
		{
			ICropVariety cropVariety = null;
			foreach (SetupTypeProductsCrop crop in this.Crops)
			{
				if (cropVariety != null)
				{
					break;
				}
				cropVariety = ModelUtil.Find(crop._CropVariety, name);
			}
			return cropVariety;
		}

		public IClient FindClient(Guid id)
		{
			return ModelUtil.Find<IClient>(this.Clients, id);
		}

		public IClient FindClient(string name)
		{
			return ModelUtil.Find<IClient>(this.Clients, name);
		}

		public IFarm FindFarm(Guid id)
		{
			return ModelUtil.Find<IFarm>(this.Farms, id);
		}

		public IFarm FindFarm(string name)
		{
			return ModelUtil.Find<IFarm>(this.Farms, name);
		}

		public IFertilizer FindFertilizer(Guid id)
		{
			return ModelUtil.Find<IFertilizer>(this.Fertilizers, id);
		}

		public IFertilizer FindFertilizer(string name)
		{
			return ModelUtil.Find<IFertilizer>(this.Fertilizers, name);
		}

		public IField FindField(Guid id)
		{
			return ModelUtil.Find<IField>(this.Fields, id);
		}

		public IField FindField(string name)
		{
			return ModelUtil.Find<IField>(this.Fields, name);
		}

		public IFlag FindFlag(Guid id)
		{
			return ModelUtil.Find<IFlag>(this.Flags, id);
		}

		public IFlag FindFlag(string name)
		{
			return ModelUtil.Find<IFlag>(this.Flags, name);
		}

		public IImplement FindImplement(Guid id)
		{
			return ModelUtil.Find<IImplement>(this.Implements, id);
		}

		public IImplement FindImplement(string name)
		{
			return ModelUtil.Find<IImplement>(this.Implements, name);
		}

		/// <summary>
		/// Product lookups search a list rebuilt on each call from chemicals followed by
		/// fertilizers, so every call copies both lists before searching.
		/// </summary>
		public IProduct FindProduct(Guid id)
		{
			return ModelUtil.Find<IProduct>(this.Products, id);
		}

		public IProduct FindProduct(string name)
		{
			return ModelUtil.Find<IProduct>(this.Products, name);
		}

		public IMachine FindMachine(Guid id)
		{
			return ModelUtil.Find<IMachine>(this.Machines, id);
		}

		public IMachine FindMachine(string name)
		{
			return ModelUtil.Find<IMachine>(this.Machines, name);
		}

		public IOperator FindOperator(Guid id)
		{
			return ModelUtil.Find<IOperator>(this.Operators, id);
		}

		public IOperator FindOperator(string name)
		{
			return ModelUtil.Find<IOperator>(this.Operators, name);
		}

		public IProductMix FindProductMix(Guid id)
		{
			return ModelUtil.Find<IProductMix>(this.ProductMixes, id);
		}

		public IProductMix FindProductMix(string name)
		{
			return ModelUtil.Find<IProductMix>(this.ProductMixes, name);
		}

		public ISequence FindSequence(Guid id)
		{
			return ModelUtil.Find<ISequence>(this.Sequences, id);
		}

		public ISequence FindSequence(string name)
		{
			return ModelUtil.Find<ISequence>(this.Sequences, name);
		}

		public ITask FindTask(Guid id)
		{
			return ModelUtil.Find<ITask>(this.Tasks, id);
		}

		public ITask FindTask(string name)
		{
			return ModelUtil.Find<ITask>(this.Tasks, name);
		}

		public IUserDefinedType FindUserDefinedType(Guid id)
		{
			return ModelUtil.Find<IUserDefinedType>(this.UserDefinedTypes, id);
		}

		public IUserDefinedType FindUserDefinedType(string name)
		{
			return ModelUtil.Find<IUserDefinedType>(this.UserDefinedTypes, name);
		}

		/// <summary>
		/// Finds the user-defined type that owns a given instance, casting each element of
		/// UserDefinedTypes to SetupTypeUserDefinedType, so elements of any other implementation
		/// throw InvalidCastException.
		/// </summary>
		public IUserDefinedType FindUserDefinedType(IUserDefinedTypeInstance userDefinedTypeInstance)
		{
			foreach (SetupTypeUserDefinedType userDefinedType in this.UserDefinedTypes)
			{
				if (userDefinedType._UserDefinedTypeInstance == null)
				{
					continue;
				}

				// Types with a null instance collection were skipped above; each remaining
				// instance is compared with the argument.
				foreach (SetupTypeUserDefinedTypeUserDefinedTypeInstance typeUserDefinedTypeInstance in userDefinedType._UserDefinedTypeInstance)
				{
					// As with crop varieties, an owner is found only when both ID and Name of the
					// instance match, and the first such type in list order is returned.
					if (typeUserDefinedTypeInstance.ID == userDefinedTypeInstance.ID && typeUserDefinedTypeInstance.Name == userDefinedTypeInstance.Name)
					{
						return userDefinedType;
					}
				}
			}

			return null;
		}

		public IMachineType FindMachineType(Guid id)
		{
			return ModelUtil.Find<IMachineType>(this.MachineTypes, id);
		}

		public IMachineType FindMachineType(string name)
		{
			return ModelUtil.Find<IMachineType>(this.MachineTypes, name);
		}

		public IImplementType FindImplementType(Guid id)
		{
			return ModelUtil.Find<IImplementType>(this.ImplementTypes, id);
		}

		public IImplementType FindImplementType(string name)
		{
			return ModelUtil.Find<IImplementType>(this.ImplementTypes, name);
		}

		/// <summary>
		/// Product types are searched in the combined chemical-then-fertilizer type list built
		/// fresh by ProductTypes.
		/// </summary>
		public IProductType FindProductType(Guid id)
		{
			return ModelUtil.Find<IProductType>(this.ProductTypes, id);
		}

		public IProductType FindProductType(string name)
		{
			return ModelUtil.Find<IProductType>(this.ProductTypes, name);
		}

		public IMachineModel FindMachineModel(Guid id)
		{
			return ModelUtil.Find<IMachineModel>(this.MachineModels, id);
		}

		public IMachineModel FindMachineModel(string name)
		{
			return ModelUtil.Find<IMachineModel>(this.MachineModels, name);
		}

		public IImplementModel FindImplementModel(Guid id)
		{
			return ModelUtil.Find<IImplementModel>(this.ImplementModels, id);
		}

		public IImplementModel FindImplementModel(string name)
		{
			return ModelUtil.Find<IImplementModel>(this.ImplementModels, name);
		}

		/// <summary>
		/// Walks every user-defined type's instances in list order and returns the first instance
		/// whose ID matches, or null; unlike FindUserDefinedType(instance), the name is not
		/// compared.
		/// </summary>
		public IUserDefinedTypeInstance FindUserDefinedTypeInstance(Guid id)
		{
			IUserDefinedTypeInstance userDefinedTypeInstance = null;
			foreach (SetupTypeUserDefinedType userDefinedType in this.UserDefinedTypes)
			{
				// After the inner loop finds a match, this check ends the outer loop on its next
				// pass; without it, later types would still be scanned, though the stored result
				// would not change.
				if (userDefinedTypeInstance != null)
				{
					break;
				}
				if (userDefinedType._UserDefinedTypeInstance == null)
				{
					continue;
				}

				foreach (SetupTypeUserDefinedTypeUserDefinedTypeInstance typeUserDefinedTypeInstance in userDefinedType._UserDefinedTypeInstance)
				{
					if (typeUserDefinedTypeInstance.ID == id)
					{
						userDefinedTypeInstance = typeUserDefinedTypeInstance;
						// This break leaves only the inner loop, so the check at the top of the
						// outer loop is what stops the search.
						break;
					}
				}
			}

			return userDefinedTypeInstance;
		}

		/// <summary>
		/// Same two-level walk as the Guid overload, matching an instance by Name alone with
		/// ordinal, case-sensitive equality. If two types contain instances with the same name, the
		/// one under the earlier type in UserDefinedTypes is returned.
		/// </summary>
		public IUserDefinedTypeInstance FindUserDefinedTypeInstance(string name)
		{
			IUserDefinedTypeInstance userDefinedTypeInstance = null;
			foreach (SetupTypeUserDefinedType userDefinedType in this.UserDefinedTypes)
			{
				if (userDefinedTypeInstance != null)
				{
					break;
				}
				if (userDefinedType._UserDefinedTypeInstance == null)
				{
					continue;
				}

				foreach (SetupTypeUserDefinedTypeUserDefinedTypeInstance typeUserDefinedTypeInstance in userDefinedType._UserDefinedTypeInstance)
				{
					// A null name matches only an instance whose Name is also null, because == on
					// strings treats two nulls as equal.
					if (typeUserDefinedTypeInstance.Name == name)
					{
						userDefinedTypeInstance = typeUserDefinedTypeInstance;
						break;
					}
				}
			}

			return userDefinedTypeInstance;
		}
	}
}
