/*
 * Builds the RCD streams and entities for one card. The constructor starts a licence manager for
 * the application and then sets the card path, which also makes the GlobalVersionFile that
 * IsCompatible checks against the version bounds a derived creator supplies. Streams come from
 * virtual factory methods that take a card path and a file path; the convenience methods work out
 * file paths under the card root or a field folder named by the field id. Entity factories either
 * take an id or draw a new Guid and forward, and out-of-box lookups go through a MasterSetup that
 * is cached when caching is on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.RepresentationSystem;
using RallaRia.Spatial;
using RallaRia.UnitSystem;
using ChemicalType = RallaRia.EIC.Models.RCD.Enums.ChemicalType;
using FertilizerType = RallaRia.EIC.Models.RCD.Enums.FertilizerType;
using OperationType = RallaRia.EIC.Models.RCD.Enums.OperationType;
using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;

namespace RallaRia.EIC.ModelsImpl.ModelCreators
{
    /// <summary>
    /// Base of the RCD model creators. It holds the card path, the display the models are made
    /// for, the host and application ids and the licensed features of the application, and builds
    /// every stream and entity of <see cref="IRcdModelCreator"/> from the DataModels classes.
    /// Derived creators give the range of global versions (MinMajor..MaxMajor, MinMinor..MaxMinor)
    /// of the cards they accept.
    /// </summary>
    public abstract class ModelCreator : IRcdModelCreator
    {
        #region member data

        /// <summary>
        /// Unit name looked up in UnitSystemManager. CreateMBR and the double overload of
        /// CreateSpatialPoint both use it, so their plain numbers are taken as arc degrees.
        /// </summary>
        private const string ArcDegUnit = "arcdeg";

        /// <summary>
        /// Not readonly: SetCardPath replaces it. Paths are computed from it at each call, so
        /// streams and entities made after a change use the new card, while those made earlier keep
        /// their old paths.
        /// </summary>
        private string _cardPath;
        private readonly DisplayInfo _displayInfo;
        private readonly Guid _hostId;
        /// <summary>
        /// The application id is used only to initialize the licence manager; streams and entities
        /// are given the host id.
        /// </summary>
        private readonly Guid _appId;
        private readonly bool _throwLicensingErrors;
        private readonly bool _doCaching;
        private readonly ILicenseManager _licenseManager;
        /// <summary>
        /// Rebuilt by every SetCardPath, so a version file assigned through the property lasts only
        /// until the next change of card path.
        /// </summary>
        private GlobalVersionFile _globalVersionFile;
        /// <summary>
        /// Filled on first use, and only when _doCaching is set. It is never cleared, not even by
        /// SetCardPath, which fits the display info being fixed for the creator's lifetime.
        /// </summary>
        private MasterSetup _masterSetup;

        #endregion member data

        #region constructors

        /// <summary>
        /// Builds a creator for the card at <paramref name="cardPath"/>. A licence manager is built
        /// and initialized for the application <paramref name="appId"/>; its features are handed to
        /// every entity and stream this creator makes.
        /// </summary>
        protected ModelCreator(String cardPath, DisplayInfo displayInfo, Guid hostId, Guid appId, bool throwLicensingErrors, bool doCaching)
        {
            // The null check runs before the licence manager is built, so a missing display info
            // throws before any licensing setup.
            if (displayInfo == null)
            {
                throw new ArgumentNullException("displayInfo");
            }
            _displayInfo = displayInfo;
            _hostId = hostId;
            _appId = appId;
            _throwLicensingErrors = throwLicensingErrors;
            _doCaching = doCaching;
            _licenseManager = LicenseManagerFactory.ConstructLicenseManager();
            // The licence manager is initialized with the application id, not the host id.
            // Features reads from it on every access, so each entity gets whatever features it
            // reports at the moment the entity is made.
            _licenseManager.Initialize(appId, throwLicensingErrors);
            // Called last, once the display info and licence manager exist. createIfNeeded is
            // false, so the constructor never creates a folder.
            SetCardPath(cardPath, false);
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Inclusive version bounds checked by IsCompatible. The minor bounds apply only at the
        /// lowest and highest major versions.
        /// </summary>
        protected abstract Int32 MinMajor { get; }
        protected abstract Int32 MaxMajor { get; }
        protected abstract Int32 MinMinor { get; }
        protected abstract Int32 MaxMinor { get; }

        public GlobalVersionFile GlobalVersionFile
        {
            get { return _globalVersionFile; }
            // Replacing the file here changes what IsCompatible reads, but only until the next
            // SetCardPath.
            set { _globalVersionFile = value; }
        }

        public String CardPath { get { return _cardPath; } }

        public Guid HostID { get { return _hostId; } }

        public Guid AppID { get { return _appId; } }

        public DisplayInfo DisplayInfo { get { return _displayInfo; } }

        /// <summary>
        /// Same as <see cref="DisplayInfo"/>: the display this creator builds models for.
        /// </summary>
        protected DisplayInfo CurrentDisplayInfo { get { return _displayInfo; } }

        public Boolean ThrowLicensingErrors { get { return _throwLicensingErrors; } }

        /// <summary>
        /// Gets whether the master setup is kept once built.
        /// </summary>
        protected bool DoCaching { get { return _doCaching; } }

        /// <summary>
        /// Gets the licensed features of the application.
        /// </summary>
        protected LicensedFeatures Features { get { return _licenseManager.Features; } }

        /// <summary>
        /// True when the card has no global version file yet, or when its version lies within the
        /// range of versions this creator accepts.
        /// </summary>
        public Boolean IsCompatible
        {
            get
            {
                // A card with no version file yet, or a null one set through the property, counts
                // as compatible, so a new or empty card can be written.
                if (_globalVersionFile == null || !_globalVersionFile.Exists)
                {
                    return true;
                }
                // The file is read again on every access, and a failed read makes the card
                // incompatible.
                if (!_globalVersionFile.Read())
                {
                    return false;
                }
                int major = _globalVersionFile.Major;
                int minor = _globalVersionFile.Minor;
                // Example with bounds 2.1 to 3.4: 1.9 fails the major test, and 2.0 fails because
                // minor 0 is below 1 at major 2. Both 2.7 and 3.0 pass, because at those majors
                // only one minor bound or none applies. 3.5 fails because minor 5 is above 4 at
                // major 3. When MinMajor equals MaxMajor, both minor tests apply to that one
                // major.
                if (major < MinMajor || major > MaxMajor)
                {
                    return false;
                }
                if (major == MinMajor && minor < MinMinor)
                {
                    return false;
                }
                if (major == MaxMajor && minor > MaxMinor)
                {
                    return false;
                }
                return true;
            }
        }

        private MasterSetup MasterSetup
        {
            get
            {
                // Without caching, MasterSetup.GetInstance is asked on every access, so each
                // out-of-box lookup goes through it again.
                if (!_doCaching)
                {
                    return MasterSetup.GetInstance(_displayInfo);
                }
                if (_masterSetup == null)
                {
                    _masterSetup = MasterSetup.GetInstance(_displayInfo);
                }
                return _masterSetup;
            }
        }

        #endregion properties

        #region card path

        /// <summary>
        /// Points the creator at another card. With <paramref name="createIfNeeded"/> a missing
        /// folder is created.
        /// </summary>
        public void SetCardPath(string cardPath, bool createIfNeeded)
        {
            ModelUtil.VerifyNotNull(cardPath, "cardPath");
            // With createIfNeeded, a missing folder and any missing parent folders are created.
            // Without it, a missing folder is still accepted, and the path and version file are
            // set anyway.
            if (createIfNeeded && !Directory.Exists(cardPath))
            {
                Directory.CreateDirectory(cardPath);
            }
            _cardPath = cardPath;
            // A new version file per path keeps IsCompatible tied to the current card rather than
            // the previous one.
            _globalVersionFile = new GlobalVersionFile(cardPath);
        }

        private string FieldPath(Guid fieldId)
        {
            // The field folder sits directly under the card root and is named by the field id in
            // the default Guid format: 32 lowercase hex digits in 8-4-4-4-12 groups with hyphens.
            return Path.Combine(_cardPath, fieldId.ToString());
        }

        /// <summary>
        /// The field of a prescription. One with no field but a name gets a field folder named by
        /// the MD5 hash of its name (as a stream's ID is the hash of its file): its layer and its
        /// catalog meet in that folder, and converting the same name again replaces it.
        /// </summary>
        private static Guid RxFieldId(Guid fieldId, string name)
        {
            // A non-empty field id is always returned unchanged, and an empty id with a null or
            // empty name stays Guid.Empty. The 16-byte MD5 hash fills a Guid exactly, so the same
            // name always gives the same folder, while names differing only in case give different
            // folders.
            if (fieldId != Guid.Empty || string.IsNullOrEmpty(name))
            {
                return fieldId;
            }
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name)));
            }
        }

        private static FileStreamCreator ImportCreator
        {
            // Each access builds a new delegate over ModelUtil.CreateImportStream, and
            // ExportCreator does the same over CreateExportStream. Streams keep the instance they
            // were handed.
            get { return new FileStreamCreator(ModelUtil.CreateImportStream); }
        }

        private static ExportFileStreamCreator ExportCreator
        {
            get { return new ExportFileStreamCreator(ModelUtil.CreateExportStream); }
        }

        #endregion card path

        #region streams

        public ISetupStream CreateSetupStream()
        {
            // setup.fds sits in the card root. The path goes through the virtual overload, so a
            // derived creator's setup stream class is used.
            return CreateSetupStream(_cardPath, Path.Combine(_cardPath, "setup.fds"), _displayInfo);
        }

        public ISetupStream CreateSetupStream(ISetup setup)
        {
            // Builds the stream through the overload above and then assigns the given setup to it.
            ISetupStream stream = CreateSetupStream();
            stream.Setup = setup;
            return stream;
        }

        public IGlobalABCurveStream CreateGlobalABCurveStream()
        {
            // The global AB curve catalog lives in the card root, while CreateFieldABCurveStream
            // puts a field's catalog, under the same catalog name, in that field's folder.
            return CreateAbCurveGlobalStream(_cardPath, Path.Combine(_cardPath, SpatialCatalogNames.ABCurvesCatalog), _displayInfo);
        }

        public IFieldABCurveStream CreateFieldABCurveStream(IField field)
        {
            ModelUtil.VerifyNotNull(field, "field");
            // Every field stream method takes only field.ID from the field, after
            // ModelUtil.VerifyNotNull has seen it, and builds the path from FieldPath.
            return CreateAbCurveFieldStream(_cardPath, Path.Combine(FieldPath(field.ID), SpatialCatalogNames.ABCurvesCatalog), _displayInfo);
        }

        public IFieldExportStream CreateFieldExportStream(IField field)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateFieldExportStream(field.ID);
        }

        /// <summary>
        /// The catalog in the field's folder, naming the field as its eridFieldRef.
        /// </summary>
        public IFieldExportStream CreateFieldExportStream(Guid fieldId)
        {
            // The cast requires the virtual overload to return a SpatialCatalog3 or a subclass; an
            // override returning another type makes it throw InvalidCastException. The field id is
            // set on every stream returned here, including the global prescription catalogs of
            // CreateGlobalRxStream.
            IFieldExportStream stream = CreateFieldExportStream(_cardPath, Path.Combine(FieldPath(fieldId), SpatialCatalogNames.ExportOnlyCatalog), _displayInfo);
            ((SpatialCatalog3)stream).FieldID = fieldId;
            return stream;
        }

        public IFieldImportExportStream CreateFieldImportExportStream(IField field)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateFieldImportExportStream(_cardPath, Path.Combine(FieldPath(field.ID), SpatialCatalogNames.ImportExportCatalog), _displayInfo);
        }

        /// <summary>
        /// A flag catalog is named by a GUID of its own; each flag given gets a session layer of
        /// the field.
        /// </summary>
        public IFieldFlagStream CreateFieldFlagStream(IField field, IList<IFlag> flags)
        {
            ModelUtil.VerifyNotNull(field, "field");
            // A new Guid fills the catalog name pattern on each call, so every call names a new
            // file in the field folder, and earlier flag catalogs are not reused.
            string fileName = string.Format(SpatialCatalogNames.FieldFlagCatalog, Guid.NewGuid().ToString("D"));
            IFieldFlagStream stream = CreateFieldFlagStream(_cardPath, Path.Combine(FieldPath(field.ID), fileName), _displayInfo);
            // Null flags leave FlagSessionLayers as the new stream has it, while an empty list
            // assigns an empty layer list.
            if (flags != null)
            {
                List<IFlagSessionLayer> layers = new List<IFlagSessionLayer>();
                foreach (IFlag flag in flags)
                {
                    // Each flag gets its own layer with a new id, the field's id and an all-zero
                    // bounding rectangle in arc degrees. Layers follow the list order, and the
                    // same flag given twice gets two layers.
                    IFlagSessionLayer layer = CreateFlagSessionLayer(field.ID, CreateMBR(0, 0, 0, 0));
                    layer.NamedFlag = flag;
                    layers.Add(layer);
                }
                stream.FlagSessionLayers = layers;
            }
            return stream;
        }

        public ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(IField field)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateSurfaceWaterManagementStream(_cardPath, Path.Combine(FieldPath(field.ID), SpatialCatalogNames.WaterManagementCatalog), _displayInfo);
        }

        public IGlobalStream CreateGlobalStream()
        {
            // The global catalog is in the card root, like the global AB curve catalog, rather
            // than in a field folder.
            return CreateGlobalStream(_cardPath, Path.Combine(_cardPath, SpatialCatalogNames.GlobalCatalog), _displayInfo);
        }

        /// <summary>
        /// A global prescription's catalog: ExportOnly.SpatialCatalog in the field folder of
        /// <see cref="RxFieldId"/>, where a layer made with usePrescriptionName writes its raster.
        /// </summary>
        public IFieldExportStream CreateGlobalRxStream(Guid fieldId, string name)
        {
            // With a non-empty fieldId, the catalog goes into that field's folder. With Guid.Empty
            // and a name, it goes into the hashed folder from RxFieldId, the same folder
            // CreateRxLayer uses with usePrescriptionName.
            return CreateFieldExportStream(RxFieldId(fieldId, name));
        }

        /// <summary>
        /// The virtual stream factories take the paths as given and never read _cardPath. Only the
        /// setup file also receives the display info; the others ignore currentDisplayInfo.
        /// </summary>
        public virtual ISetupStream CreateSetupStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SetupFile(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features, currentDisplayInfo);
        }

        public virtual ILogStream CreateLogStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new RCDLogFile(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IGlobalABCurveStream CreateAbCurveGlobalStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            // Each catalog stream kind maps to its own class, SpatialCatalog through
            // SpatialCatalog7. A derived creator overrides the method to use another class for its
            // display, and every convenience method above follows that override.
            return new SpatialCatalog(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IFieldABCurveStream CreateAbCurveFieldStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SpatialCatalog2(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IFieldExportStream CreateFieldExportStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SpatialCatalog3(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IFieldFlagStream CreateFieldFlagStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SpatialCatalog4(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SpatialCatalog5(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IGlobalStream CreateGlobalStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SpatialCatalog6(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IFieldImportExportStream CreateFieldImportExportStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new SpatialCatalog7(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual ILoadStream CreateLoadStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            // Load, tank fill, transport log and fuel diary streams have no convenience method
            // here. They are reached only through the card model or by passing paths directly.
            return new RCDLoadFile(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual ITankFillCalculatorStream CreateTankFillCalculatorStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new TankFillCalculatorFile(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual ITransportLogStream CreateTransportLogStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new TransportLogFile(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        public virtual IFuelDiaryStream CreateFuelDiaryStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return new FuelDiaryFile(_hostId, cardPath, filePath, ImportCreator, ExportCreator, Features);
        }

        /// <summary>
        /// Deletes a stream of the card model: its file (and what belongs to it) is removed.
        /// </summary>
        public virtual void DeleteStream(IRcdStream stream)
        {
            // A null stream is ignored. Any other stream must be a TargetStream, or the cast
            // throws InvalidCastException before Delete runs.
            if (stream != null)
            {
                ((TargetStream)stream).Delete();
            }
        }

        #endregion streams

        #region models

        /// <summary>
        /// Each stream factory is handed over as a method reference, so streams are created only
        /// when the card model asks for them.
        /// </summary>
        public virtual RcdCardModel CreateCardModel()
        {
            // The method groups bind virtually, so the card model calls a derived creator's
            // overrides. The card path and display info are passed as they are now, so a later
            // SetCardPath does not move an existing card model.
            return new RcdCardModel(CardPath, DisplayInfo, DeleteStream, CreateSetupStream,
                                    CreateLogStream, CreateAbCurveFieldStream, CreateAbCurveGlobalStream, CreateFieldExportStream,
                                    CreateFieldFlagStream, CreateFieldImportExportStream, CreateGlobalStream, CreateSurfaceWaterManagementStream,
                                    CreateTankFillCalculatorStream, CreateTransportLogStream, CreateFuelDiaryStream, CreateLoadStream);
        }

        public ISetup CreateSetup()
        {
            // The setup gets the licensed features and the display info, while the seed lot and
            // seed weight below are built bare.
            return new SetupType(Features, _displayInfo);
        }

        public IDefaultSeedLot CreateDefaultSeedLot()
        {
            return new DefaultLotType();
        }

        public ISeedWeight CreateSeedWeight()
        {
            return new DefaultLotTypeSeedWeight();
        }

        private static T Named<T>(T entity, string name) where T : INamedEntity<Guid>
        {
            // Sets the name and returns the same instance, typed as the interface, so each factory
            // below is a single expression. The name is assigned as given, null included.
            entity.Name = name;
            return entity;
        }

        public IBrand CreateBrand(string name)
        {
            // Overloads without an id draw a new random Guid on each call, so two calls with the
            // same name make two distinct entities. The id overloads keep an existing id, such as
            // one read from a card.
            return CreateBrand(Guid.NewGuid(), name);
        }

        public IBrand CreateBrand(Guid id, string name)
        {
            // Named entities are built with their id, this creator's host id and the licensed
            // features read at that moment.
            return Named<IBrand>(new SetupTypeBrand(id, _hostId, Features), name);
        }

        public IOperator CreateOperator(string name)
        {
            return CreateOperator(Guid.NewGuid(), name);
        }

        public IOperator CreateOperator(Guid id, string name)
        {
            return Named<IOperator>(new OperatorType(id, _hostId, Features), name);
        }

        public IProductMix CreateProductMix(string name, VariableNumber solutionRate, IList<IProductMixComponent> productComponents)
        {
            return CreateProductMix(Guid.NewGuid(), name, solutionRate, productComponents);
        }

        public IProductMix CreateProductMix(Guid id, string name, VariableNumber solutionRate, IList<IProductMixComponent> productComponents)
        {
            // The solution rate and component list are set after the name, and the list is
            // assigned as given rather than copied into a new list here.
            IProductMix mix = Named<IProductMix>(new ProductMixType(id, _hostId, Features), name);
            mix.SolutionRate = solutionRate;
            mix.MixComponents = productComponents;
            return mix;
        }

        public IProductMixComponent CreateProductMixComponent(IProduct product, VariableNumber solutionRate)
        {
            // Mix components and carriers have no id or host id and get no licensed features; they
            // only point at a product.
            return new ProductMixTypeProductMixComponent { Product = product, SolutionRate = solutionRate };
        }

        public IProductMixCarrier CreateProductMixCarrier(IProduct product)
        {
            return new ProductMixTypeCarrier { Product = product };
        }

        public IClient CreateClient(string name)
        {
            return CreateClient(Guid.NewGuid(), name);
        }

        public IClient CreateClient(Guid id, string name)
        {
            return Named<IClient>(new ParticipantType(id, _hostId, Features), name);
        }

        public IFarm CreateFarm(string name, IClient client)
        {
            return CreateFarm(Guid.NewGuid(), name, client);
        }

        public IFarm CreateFarm(Guid id, string name, IClient client)
        {
            // The client is linked after the farm has been named; the field factory below does the
            // same with its farm and area.
            IFarm farm = Named<IFarm>(new SetupTypeFarm(id, _hostId, Features), name);
            farm.Client = client;
            return farm;
        }

        public IField CreateField(string name, IFarm farm, VariableNumber area)
        {
            return CreateField(Guid.NewGuid(), name, farm, area);
        }

        public IField CreateField(Guid id, string name, IFarm farm, VariableNumber area)
        {
            IField field = Named<IField>(new SetupTypeField(id, _hostId, Features), name);
            field.Farm = farm;
            field.Area = area;
            return field;
        }

        public ITask CreateTask(string name)
        {
            return CreateTask(Guid.NewGuid(), name);
        }

        public ITask CreateTask(Guid id, string name)
        {
            return Named<ITask>(new SetupTypeTask(id, _hostId, Features), name);
        }

        public IJob CreateJob(string name, IJobTask task, IJobFieldDefinition fieldDefinition)
        {
            return CreateJob(Guid.NewGuid(), name, task, fieldDefinition);
        }

        public IJob CreateJob(Guid id, string name, IJobTask task, IJobFieldDefinition fieldDefinition)
        {
            // The single field definition is wrapped in a new one-element list, so a null
            // definition gives a list holding one null entry.
            return CreateJob(id, name, task, new List<IJobFieldDefinition> { fieldDefinition });
        }

        public IJob CreateJob(string name, IJobTask task, IList<IJobFieldDefinition> fieldDefinitions)
        {
            return CreateJob(Guid.NewGuid(), name, task, fieldDefinitions);
        }

        public IJob CreateJob(Guid id, string name, IJobTask task, IList<IJobFieldDefinition> fieldDefinitions)
        {
            // The task and field definitions are set after naming; the list is assigned as given.
            IJob job = Named<IJob>(new JobType(id, _hostId, Features), name);
            job.Task = task;
            job.FieldDefinitions = fieldDefinitions;
            return job;
        }

        public IJobTask CreateJobTask(string name)
        {
            return CreateJobTask(Guid.NewGuid(), name);
        }

        public IJobTask CreateJobTask(Guid id, string name)
        {
            return Named<IJobTask>(new JobTypeJobTask(id, _hostId, Features), name);
        }

        public IOperation CreateOperation(int id, int groupId, OperationType type)
        {
            // The operation type becomes a dtOperationClass defined type value whose name comes
            // from OperationTypeConverter. The int id and group id are taken as given, not
            // generated.
            DefinedTypeValue operationClass = ModelUtil.CreateDefinedTypeVal("dtOperationClass", OperationTypeConverter.GetOpTypeName(type));
            return new TaskBaseTypeOperation(id, groupId, operationClass);
        }

        public IOperationalValue CreateOperationalValue(DefinedTypeValue val)
        {
            // Each of the three overloads sets exactly one kind of value and leaves the other two
            // as the new object has them.
            IOperationalValue value = new OperationTypeOperationalValue();
            value.DefinedTypeValue = val;
            return value;
        }

        public IOperationalValue CreateOperationalValue(VariableNumber val)
        {
            IOperationalValue value = new OperationTypeOperationalValue();
            value.VariableValue = val;
            return value;
        }

        public IOperationalValue CreateOperationalValue(IUserDefinedTypeInstance val)
        {
            IOperationalValue value = new OperationTypeOperationalValue();
            value.UserDefinedTypeInstance = val;
            return value;
        }

        public IJobFieldDefinition CreateJobFieldDefinition(IField field, int fieldSequence, VariableNumber plannedFieldArea)
        {
            // A job field definition has no id of its own; it refers to the field and holds its
            // position in the job's sequence.
            IJobFieldDefinition definition = new JobTypeJobFieldDefinition();
            definition.Field = field;
            definition.FieldSequence = fieldSequence;
            definition.PlannedFieldArea = plannedFieldArea;
            return definition;
        }

        /// <summary>
        /// The prescription is referenced by id and representation name, together with the
        /// operation id, not by object.
        /// </summary>
        public IJobPrescriptionLayerReference CreateJobRxLayerReference(Guid rxId, String rxRepresentation, int operationId)
        {
            return new JobTypeJobFieldDefinitionPrescriptionLayerRef(rxId, rxRepresentation, operationId);
        }

        public IImplement CreateImplement(string name, string serialNumber, IImplementType type)
        {
            return CreateImplement(Guid.NewGuid(), name, serialNumber, type);
        }

        public IImplement CreateImplement(Guid id, string name, string serialNumber, IImplementType type)
        {
            // Implements and machines get their type through the constructor, and their serial
            // number after the name.
            IImplement implement = Named<IImplement>(new SetupTypeImplement(id, _hostId, type, Features), name);
            implement.SerialNumber = serialNumber;
            return implement;
        }

        public IImplementType CreateImplementType(string name)
        {
            return CreateImplementType(Guid.NewGuid(), name);
        }

        public IImplementType CreateImplementType(Guid id, string name)
        {
            return Named<IImplementType>(new SetupTypeImplementType(id, _hostId, Features), name);
        }

        public IMachine CreateMachine(string name, string serialNumber, IMachineType type)
        {
            return CreateMachine(Guid.NewGuid(), name, serialNumber, type);
        }

        public IMachine CreateMachine(Guid id, string name, string serialNumber, IMachineType type)
        {
            IMachine machine = Named<IMachine>(new SetupTypeMachine(id, _hostId, type, Features), name);
            machine.SerialNumber = serialNumber;
            return machine;
        }

        public IMachineType CreateMachineType(string name)
        {
            return CreateMachineType(Guid.NewGuid(), name);
        }

        public IMachineType CreateMachineType(Guid id, string name)
        {
            return Named<IMachineType>(new SetupTypeMachineType(id, _hostId, Features), name);
        }

        public IUserDefinedType CreateUserDefinedType(string name)
        {
            return CreateUserDefinedType(Guid.NewGuid(), name, null);
        }

        public IUserDefinedType CreateUserDefinedType(Guid id, string name)
        {
            return CreateUserDefinedType(id, name, null);
        }

        public IUserDefinedType CreateUserDefinedType(string name, IUserDefinedType parent)
        {
            return CreateUserDefinedType(Guid.NewGuid(), name, parent);
        }

        public IUserDefinedType CreateUserDefinedType(Guid id, string name, IUserDefinedType parent)
        {
            IUserDefinedType type = Named<IUserDefinedType>(new SetupTypeUserDefinedType(id, _hostId, Features), name);
            // The parent is assigned only when one is given, so a type without a parent keeps
            // whatever SetupTypeUserDefinedType starts with.
            if (parent != null)
            {
                type.Parent = parent;
            }
            return type;
        }

        public IUserDefinedTypeInstance CreateUserDefinedTypeInstance(string name)
        {
            return CreateUserDefinedTypeInstance(Guid.NewGuid(), name);
        }

        public IUserDefinedTypeInstance CreateUserDefinedTypeInstance(Guid id, string name)
        {
            // Instances are named entities like their types, but they are not linked to a type
            // here.
            return Named<IUserDefinedTypeInstance>(new SetupTypeUserDefinedTypeUserDefinedTypeInstance(id, _hostId, Features), name);
        }

        public ICrop CreateCrop(int id, string name)
        {
            // Crops take an int id, not a Guid, so they set Name directly instead of going through
            // Named, which requires an INamedEntity of Guid.
            ICrop crop = new SetupTypeProductsCrop(id, _hostId, Features);
            crop.Name = name;
            return crop;
        }

        public ICrop CreateCrop(int id, int legacyTag, string name)
        {
            ICrop crop = CreateCrop(id, name);
            // The legacy tag is set after the crop is built through the overload above.
            crop.LegacyTag = legacyTag;
            return crop;
        }

        public ICropVariety CreateCropVariety(string name)
        {
            return CreateCropVariety(Guid.NewGuid(), name);
        }

        public ICropVariety CreateCropVariety(Guid id, string name)
        {
            return Named<ICropVariety>(new SetupTypeProductsCropCropVariety(id, _hostId, Features), name);
        }

        public IProductType CreateChemicalType(string name)
        {
            return CreateChemicalType(Guid.NewGuid(), name);
        }

        public IProductType CreateChemicalType(Guid id, string name)
        {
            return Named<IProductType>(new SetupTypeChemicalType(id, _hostId, Features), name);
        }

        public IProductType CreateFertilizerType(string name)
        {
            return CreateFertilizerType(Guid.NewGuid(), name);
        }

        public IProductType CreateFertilizerType(Guid id, string name)
        {
            return Named<IProductType>(new SetupTypeFertilizerType(id, _hostId, Features), name);
        }

        public IChemical CreateChemical(string name, IProductType chemicalType)
        {
            return CreateChemical(Guid.NewGuid(), name, chemicalType);
        }

        public IChemical CreateChemical(Guid id, string name, IProductType chemicalType)
        {
            // Chemicals and fertilizers get their product type through the constructor.
            return Named<IChemical>(new SetupTypeProductsChemical(id, _hostId, chemicalType, Features), name);
        }

        public IFertilizer CreateFertilizer(string name, IProductType fertilizerType)
        {
            return CreateFertilizer(Guid.NewGuid(), name, fertilizerType);
        }

        public IFertilizer CreateFertilizer(Guid id, string name, IProductType fertilizerType)
        {
            return Named<IFertilizer>(new SetupTypeProductsFertilizer(id, _hostId, fertilizerType, Features), name);
        }

        public IFlag CreateFlag(string name)
        {
            return CreateFlag(Guid.NewGuid(), name);
        }

        public IFlag CreateFlag(Guid id, string name)
        {
            return Named<IFlag>(new SetupTypeNamedFlagType(id, _hostId, Features), name);
        }

        public IMachineModel CreateMachineModel(string name, int modelId, IMachineType machineType)
        {
            return CreateMachineModel(Guid.NewGuid(), name, modelId, machineType);
        }

        public IMachineModel CreateMachineModel(Guid id, string name, int modelId, IMachineType machineType)
        {
            // The model id is an int given by the caller, separate from the entity's Guid id; the
            // machine type is linked after it.
            IMachineModel model = Named<IMachineModel>(new SetupTypeMachineModel(id, _hostId, Features), name);
            model.ModelID = modelId;
            model.MachineType = machineType;
            return model;
        }

        public IMachineDefinition CreateMachineDefinition()
        {
            // Definitions, settings, offsets and distances are plain value holders with no id,
            // host id or features. Each factory sets only the members it takes.
            return new MachineDefinition();
        }

        public IMachineSettings CreateMachineSettings(IMachineOffsets offsets)
        {
            IMachineSettings settings = new MachineSettings();
            settings.Offsets = offsets;
            return settings;
        }

        public IMachineOffsets CreateMachineOffsets(VariableNumber receiverOffset, VariableNumber gpsToNonSteeringAxleOffset)
        {
            IMachineOffsets offsets = new MachineOffsets();
            offsets.ReceiverOffset = receiverOffset;
            offsets.GPSToNonSteeringAxleOffset = gpsToNonSteeringAxleOffset;
            return offsets;
        }

        public IMachineAutomationSettings CreateMachineAutomationSettings(VariableNumber turnRadius, Byte turnSensitivity)
        {
            // The turn sensitivity is a single byte and is stored as given.
            IMachineAutomationSettings settings = new MachineDefinitionMachineAutomationSettings();
            settings.TurnRadius = turnRadius;
            settings.TurnSensitivity = turnSensitivity;
            return settings;
        }

        public IConnectionDistance CreateConnectionDistance(DefinedTypeValue connType, VariableNumber nonSteeringAxleToConnOffset)
        {
            IConnectionDistance distance = new MachineOffsetsConnectionDistance();
            distance.ConnectionType = connType;
            distance.NonSteeringAxleToConnectionOffset = nonSteeringAxleToConnOffset;
            return distance;
        }

        public IImplementModel CreateImplementModel(string name, int modelId, IImplementType implementType)
        {
            return CreateImplementModel(Guid.NewGuid(), name, modelId, implementType);
        }

        public IImplementModel CreateImplementModel(Guid id, string name, int modelId, IImplementType implementType)
        {
            IImplementModel model = Named<IImplementModel>(new SetupTypeImplementModel(id, _hostId, Features), name);
            model.ModelID = modelId;
            model.ImplementType = implementType;
            return model;
        }

        public IImplementDefinition CreateImplementDefinition()
        {
            return new ImplementDefinition();
        }

        public IImplementSettings CreateImplementSettings(IImplementOffsets offsets, IDistanceChoice implementWidth, VariableNumber physicalImplementWidth, IDistanceChoice trackSpacing)
        {
            // Width and track spacing are distance choices built with CreateDistance, while the
            // physical width is a plain number.
            IImplementSettings settings = new ImplementSettings();
            settings.Offsets = offsets;
            settings.Width = implementWidth;
            settings.PhysicalWidth = physicalImplementWidth;
            settings.TrackSpacing = trackSpacing;
            return settings;
        }

        public IImplementOffsets CreateImplementOffsets(IReferencePoint controlPoint, VariableNumber implementLength, VariableNumber frontOffset)
        {
            IImplementOffsets offsets = new ImplementOffsets();
            offsets.ControlPoint = controlPoint;
            offsets.Length = implementLength;
            offsets.FrontOffset = frontOffset;
            return offsets;
        }

        public IImplementAutomationSettings CreateImplementAutomationSettings(DefinedTypeValue headlandCoverageSetting, DefinedTypeValue passableCoverageSetting, VariableNumber turnRadius, IImplementBoundarySequences boundarySequences)
        {
            // Coverage settings are defined type values, and the boundary sequences come from
            // CreateImplementBoundarySequences.
            IImplementAutomationSettings settings = new ImplementDefinitionImplementAutomationSettings();
            settings.HeadlandCoverageSetting = headlandCoverageSetting;
            settings.PassableCoverageSetting = passableCoverageSetting;
            settings.TurnRadius = turnRadius;
            settings.BoundarySequences = boundarySequences;
            return settings;
        }

        public IImplementBoundarySequences CreateImplementBoundarySequences()
        {
            return new ImplementAutomationSettingsBoundarySequences();
        }

        public IBoundarySequence CreateBoundarySequence()
        {
            return new BoundarySequence();
        }

        public ISequence CreateSequence(string name)
        {
            return CreateSequence(Guid.NewGuid(), name);
        }

        public ISequence CreateSequence(Guid id, string name)
        {
            return Named<ISequence>(new SetupTypeSequence(id, _hostId, Features), name);
        }

        public IFunctionDefinition CreateFunctionDefinition()
        {
            return new SequenceDefinitionFunctionDefinition();
        }

        public IDistanceChoice CreateDistance(VariableNumber variableDistance)
        {
            // A distance choice holds either a plain distance or a row distance, and each overload
            // sets only its own member.
            IDistanceChoice distance = new DistanceChoice();
            distance.Distance = variableDistance;
            return distance;
        }

        public IDistanceChoice CreateDistance(IRowDistance rowDistance)
        {
            IDistanceChoice distance = new DistanceChoice();
            distance.RowDistance = rowDistance;
            return distance;
        }

        public IRowDistance CreateRowDistance(VariableNumber numRows, VariableNumber rowWidth)
        {
            IRowDistance distance = new DistanceChoiceRowDistance();
            distance.NumberOfRows = numRows;
            distance.RowWidth = rowWidth;
            return distance;
        }

        public IReferencePoint CreateRefPoint(VariableNumber inlineOffset, VariableNumber lateralOffset)
        {
            return new ReferencePointType(inlineOffset, lateralOffset);
        }

        public IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset, VariableNumber verticalToCuttingEdgeOffset)
        {
            // Built by the two-argument overload first and then given the vertical offset, so both
            // overloads return the same class.
            IReceiverPoint point = CreateReceiverPoint(inlineOffset, lateralOffset);
            point.VerticalToCuttingEdgeOffset = verticalToCuttingEdgeOffset;
            return point;
        }

        public IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset)
        {
            return new ImplementOffsetsReceiverPoint(inlineOffset, lateralOffset);
        }

        public IProductDetail CreateProductDetail(string name, ProductDetailType type, VariableNumber value)
        {
            return CreateProductDetail(Guid.NewGuid(), name, type, value);
        }

        public IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, VariableNumber value)
        {
            // Both product detail overloads set Type and then either VariableValue or
            // BooleanValue, never both.
            IProductDetail detail = Named<IProductDetail>(new ProductDetails(id, _hostId, Features), name);
            detail.Type = type;
            detail.VariableValue = value;
            return detail;
        }

        public IProductDetail CreateProductDetail(string name, ProductDetailType type, bool value)
        {
            return CreateProductDetail(Guid.NewGuid(), name, type, value);
        }

        public IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, bool value)
        {
            IProductDetail detail = Named<IProductDetail>(new ProductDetails(id, _hostId, Features), name);
            detail.Type = type;
            detail.BooleanValue = value;
            return detail;
        }

        public ITankFillCalculatorMix CreateTankFillCalculatorMix()
        {
            return CreateTankFillCalculatorMix(Guid.NewGuid());
        }

        public ITankFillCalculatorMix CreateTankFillCalculatorMix(Guid id)
        {
            // Tank fill mixes and job notes have ids and host ids but are not named.
            return new TankFillCalculatorMixType(id, _hostId, Features);
        }

        public IJobNote CreateJobNote(string content)
        {
            return CreateJobNote(Guid.NewGuid(), content);
        }

        public IJobNote CreateJobNote(Guid id, string content)
        {
            IJobNote note = new JobNoteType(id, _hostId, Features);
            note.Content = content;
            return note;
        }

        public IProductTransport CreateProductTransport(TransportProductClass productClass, IBrandedEntity product)
        {
            // A product transport names either a product or a product mix, one per overload, and
            // leaves the other unset.
            IProductTransport transport = new TransportProductTransportType();
            transport.ProductClass = productClass;
            transport.Product = product;
            return transport;
        }

        public IProductTransport CreateProductTransport(TransportProductClass productClass, IProductMix productMix)
        {
            IProductTransport transport = new TransportProductTransportType();
            transport.ProductClass = productClass;
            transport.ProductMix = productMix;
            return transport;
        }

        public IOtherTransport CreateOtherTransport(IUserDefinedTypeInstance udtInstance)
        {
            // The other-transport kind carries only a user-defined type instance, with no product
            // class.
            IOtherTransport transport = new TransportOtherTransportType();
            transport.UserDefinedTypeInstance = udtInstance;
            return transport;
        }

        public IProductInfo CreateProductInfo(Guid productId, VarietyColor color, IList<IOperationRowRange> rows)
        {
            IProductInfo info = new OperationTypeProductUseProductInfo();
            info.ProductID = productId;
            // The colour enum's numeric value, cast to a byte, picks the colour from
            // RcdColorTable. The row range list is assigned as given.
            info.MapColor = RcdColorTable.GetColor((byte)color);
            info.RowRange = rows;
            return info;
        }

        public IOperationRowRange CreateOperationRowRange(int startRowIndex, int endRowIndex)
        {
            // The start and end row indexes are passed to the constructor as given.
            return new OperationTypeProductUseProductInfoRowRange(startRowIndex, endRowIndex);
        }

        #endregion models

        #region spatial

        private static T SetId<T>(T item, Guid id) where T : IEntity<Guid>
        {
            item.ID = id;
            return item;
        }

        public IABCurve CreateABCurve(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return CreateABCurve(Guid.NewGuid(), name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public IABCurve CreateABCurve(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            // AB curves get the card path and display info, unlike AB lines below, which get
            // neither. The bounding rectangle goes to the constructor, and the points, heading and
            // shifts are set afterwards.
            IABCurve curve = new ABCurveType(_cardPath, _displayInfo, id, _hostId, mbr, Features);
            curve.Name = name;
            curve.APoint = a;
            curve.BPoint = b;
            curve.Heading = heading;
            curve.EastShiftComponent = eastShiftComponent;
            curve.NorthShiftComponent = northShiftComponent;
            return curve;
        }

        public ITramLineAttribute CreateTramLineAttribute(int tramOffset, int tramSpacing)
        {
            ITramLineAttribute attribute = new TramLineAttributeType();
            // Tram offset and spacing are plain ints stored as given.
            attribute.TramOffset = tramOffset;
            attribute.TramSpacing = tramSpacing;
            return attribute;
        }

        public IABLineSpatialProjection CreateABLineSpatialProjection(ISpatialProjectionReferencePoint referencePoint, ProjectionType projectionType)
        {
            IABLineSpatialProjection projection = new ABLineTypeSpatialProjection();
            projection.ReferencePoint = referencePoint;
            projection.ProjectionType = projectionType;
            return projection;
        }

        public ISpatialProjectionReferencePoint CreateABLineSpatialProjectionReferencePoint(VariableNumber elevation)
        {
            // The reference point holds only an elevation, and the projection takes it together
            // with the projection type.
            ISpatialProjectionReferencePoint point = new ABLineTypeSpatialProjectionReferencePoint();
            point.Elevation = elevation;
            return point;
        }

        public IABLine CreateABLine(string name, IAPoint a, IBPoint b, DefinedTypeValue saveMethod, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return CreateABLine(Guid.NewGuid(), name, a, b, saveMethod, heading, eastShiftComponent, northShiftComponent);
        }

        public IABLine CreateABLine(Guid id, string name, IAPoint a, IBPoint b, DefinedTypeValue saveMethod, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            // AB lines are named through Named and take their save method as a defined type value.
            IABLine line = Named<IABLine>(new ABLineType(id, _hostId, Features), name);
            line.APoint = a;
            line.BPoint = b;
            line.SaveMethod = saveMethod;
            line.Heading = heading;
            line.EastShiftComponent = eastShiftComponent;
            line.NorthShiftComponent = northShiftComponent;
            return line;
        }

        public IBenchmarkElevation CreateBenchmarkElevation(string name, DateTime recordedDate, IPoint controlPoint, VariableNumber elevation)
        {
            return CreateBenchmarkElevation(Guid.NewGuid(), name, recordedDate, controlPoint, elevation);
        }

        public IBenchmarkElevation CreateBenchmarkElevation(Guid id, string name, DateTime recordedDate, IPoint controlPoint, VariableNumber elevation)
        {
            IBenchmarkElevation benchmark = Named<IBenchmarkElevation>(new BenchmarkDataType(id, _hostId, Features), name);
            // The recorded date, control point and elevation are set after naming.
            benchmark.RecordedDate = recordedDate;
            benchmark.ControlPoint = controlPoint;
            benchmark.Elevation = elevation;
            return benchmark;
        }

        public IBoundary CreateBoundary(BoundaryType type, Guid fieldId, IMBR mbr)
        {
            return CreateBoundary(Guid.NewGuid(), type, fieldId, mbr);
        }

        public IBoundary CreateBoundary(Guid id, BoundaryType type, Guid fieldId, IMBR mbr)
        {
            // Boundaries get the card path, host id, type, field id and rectangle, but no licensed
            // features and no name.
            return new SpatialCatalogSpatialItemsBoundary(_cardPath, id, _hostId, type, fieldId, mbr);
        }

        public IBoundary CreateBoundary(BoundaryType type, IField field, IMBR mbr)
        {
            ModelUtil.VerifyNotNull(field, "field");
            // The field overloads pass on only field.ID after ModelUtil.VerifyNotNull has seen the
            // field.
            return CreateBoundary(type, field.ID, mbr);
        }

        public IBoundary CreateBoundary(Guid id, BoundaryType type, IField field, IMBR mbr)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateBoundary(id, type, field.ID, mbr);
        }

        public IBoundaryAttribute CreateBoundaryAttribute(bool isExterior)
        {
            return new SpatialCatalogSpatialItemsBoundaryNameIDPair(isExterior);
        }

        public IBoundaryAttribute CreateBoundaryAttribute(Int32 id, bool isExterior)
        {
            // The int id is set after the attribute has been built through the overload above.
            IBoundaryAttribute attribute = CreateBoundaryAttribute(isExterior);
            attribute.ID = id;
            return attribute;
        }

        public IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset)
        {
            return CreateHeadland(Guid.NewGuid(), name, exteriorOffset);
        }

        public IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset, VariableNumber interiorOffset)
        {
            return CreateHeadland(Guid.NewGuid(), name, exteriorOffset, interiorOffset);
        }

        public IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset)
        {
            IHeadlandGroup headland = Named<IHeadlandGroup>(new SpatialCatalogSpatialItemsHeadLand(id, _hostId, Features), name);
            headland.ExteriorOffset = exteriorOffset;
            return headland;
        }

        public IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset, VariableNumber interiorOffset)
        {
            // The interior offset is set after the exterior-only overload has built and named the
            // headland.
            IHeadlandGroup headland = CreateHeadland(id, name, exteriorOffset);
            headland.InteriorOffset = interiorOffset;
            return headland;
        }

        public ICircleTrack CreateCircleTrack(string name, IPoint centerPoint, DefinedTypeValue saveMethod, VariableNumber radiusOffset, VariableNumber radialHeading, VariableNumber radialShift)
        {
            return CreateCircleTrack(Guid.NewGuid(), name, centerPoint, saveMethod, radiusOffset, radialHeading, radialShift);
        }

        public ICircleTrack CreateCircleTrack(Guid id, string name, IPoint centerPoint, DefinedTypeValue saveMethod, VariableNumber radiusOffset, VariableNumber radialHeading, VariableNumber radialShift)
        {
            // Circle tracks are named through Named; the centre point and offsets are set
            // afterwards.
            ICircleTrack track = Named<ICircleTrack>(new CircleType(id, _hostId, Features), name);
            track.CenterPoint = centerPoint;
            track.SaveMethod = saveMethod;
            track.RadiusOffset = radiusOffset;
            track.RadialHeading = radialHeading;
            track.RadialShift = radialShift;
            return track;
        }

        public IContourData CreateContourData(IMBR mbr, VariableRepresentationColumn elevationColumn)
        {
            return CreateContourData(Guid.NewGuid(), mbr, elevationColumn);
        }

        public IContourData CreateContourData(Guid id, IMBR mbr, VariableRepresentationColumn elevationColumn)
        {
            // Contour data gets the card path and display info; its rectangle and elevation column
            // are set after construction rather than passed in.
            IContourData data = new ContourDataType(_cardPath, _displayInfo, id, _hostId, Features);
            data.MBR = mbr;
            data.ElevationColumn = elevationColumn;
            return data;
        }

        public ICurvedTrackLine CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            // Without a name, the curved track line is named CurvedTrackLineType.
            return CreateCurvedTrackLine(Guid.NewGuid(), mbr, refPoint, eastShiftComponent, northShiftComponent, "CurvedTrackLineType");
        }

        public ICurvedTrackLine CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)
        {
            ICurvedTrackLine line = new CurvedTrackLineType(_cardPath, _displayInfo, id, _hostId, Features, name);
            line.MBR = mbr;
            line.RefPoint = refPoint;
            line.EastShiftComponent = eastShiftComponent;
            line.NorthShiftComponent = northShiftComponent;
            return line;
        }

        public IDepressionMap CreateDepressionMap(IMBR mbr, string classColumnName)
        {
            return CreateDepressionMap(Guid.NewGuid(), mbr, classColumnName);
        }

        public IDepressionMap CreateDepressionMap(Guid id, IMBR mbr, string classColumnName)
        {
            // The depression class column is identified by name only.
            IDepressionMap map = new DepressionMapDataType(_cardPath, _displayInfo, id, _hostId, Features);
            map.MBR = mbr;
            map.DepressionClassColumnName = classColumnName;
            return map;
        }

        public IDitchData CreateDitchData(IMBR mbr, Guid trackId)
        {
            return CreateDitchData(Guid.NewGuid(), mbr, trackId);
        }

        public IDitchData CreateDitchData(Guid id, IMBR mbr, Guid trackId)
        {
            // Ditch data points at its track by id, not by object.
            IDitchData data = new DitchDataType(_cardPath, _displayInfo, id, _hostId, Features);
            data.MBR = mbr;
            data.DitchTrackID = trackId;
            return data;
        }

        public IDitchTrack CreateDitchTrack(IMBR mbr, ISpatialPoint refPoint)
        {
            return CreateDitchTrack(Guid.NewGuid(), mbr, refPoint);
        }

        public IDitchTrack CreateDitchTrack(Guid id, IMBR mbr, ISpatialPoint refPoint)
        {
            // Ditch and levee tracks take their rectangle through the constructor and the
            // reference point afterwards.
            IDitchTrack track = new DitchTrackType(_cardPath, _displayInfo, id, _hostId, mbr, Features);
            track.RefPoint = refPoint;
            return track;
        }

        public IDitchTrackData CreateDitchTrackData(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return CreateDitchTrackData(Guid.NewGuid(), name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public IDitchTrackData CreateDitchTrackData(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            // Ditch and levee track data share SetTrackData, which assigns the name, points,
            // rectangle, heading and both shift components.
            return SetTrackData<IDitchTrackData>(new DitchTrackTypeTrackData(id, _hostId, Features), name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        private static T SetTrackData<T>(T data, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
            where T : ITrackData
        {
            data.Name = name;
            data.APoint = a;
            data.BPoint = b;
            data.MBR = mbr;
            data.Heading = heading;
            data.EastShiftComponent = eastShiftComponent;
            data.NorthShiftComponent = northShiftComponent;
            return data;
        }

        public IDrainageMap CreateDrainageMap(IMBR mbr)
        {
            return CreateDrainageMap(Guid.NewGuid(), mbr);
        }

        public IDrainageMap CreateDrainageMap(Guid id, IMBR mbr)
        {
            // A drainage map gets only its rectangle after construction.
            IDrainageMap map = new DrainageMapDataType(_cardPath, _displayInfo, id, _hostId, Features);
            map.MBR = mbr;
            return map;
        }

        public IDrainDesign CreateDrainDesign(IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, IDitchData ditchData, Guid ditchTrackId)
        {
            return CreateDrainDesign(Guid.NewGuid(), mbr, drainType, equipmentWidth, cutVolume, ditchData, ditchTrackId);
        }

        public IDrainDesign CreateDrainDesign(Guid id, IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, IDitchData ditchData, Guid ditchTrackId)
        {
            // One overload takes the ditch data object and the other only its id. Both pass the
            // rectangle, equipment width and cut volume through SetDrainDesign.
            return SetDrainDesign(new DrainDesignType(_cardPath, _displayInfo, id, _hostId, Features, drainType, ditchData, ditchTrackId), mbr, equipmentWidth, cutVolume);
        }

        public IDrainDesign CreateDrainDesign(IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, Guid ditchDataId, Guid ditchTrackId)
        {
            return CreateDrainDesign(Guid.NewGuid(), mbr, drainType, equipmentWidth, cutVolume, ditchDataId, ditchTrackId);
        }

        public IDrainDesign CreateDrainDesign(Guid id, IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, Guid ditchDataId, Guid ditchTrackId)
        {
            return SetDrainDesign(new DrainDesignType(_cardPath, _displayInfo, id, _hostId, Features, drainType, ditchDataId, ditchTrackId), mbr, equipmentWidth, cutVolume);
        }

        private static IDrainDesign SetDrainDesign(IDrainDesign design, IMBR mbr, VariableNumber equipmentWidth, VariableNumber cutVolume)
        {
            design.MBR = mbr;
            design.EquipmentWidth = equipmentWidth;
            design.CutVolume = cutVolume;
            return design;
        }

        public IFlagSessionLayer CreateFlagSessionLayer(Guid fieldId, IMBR mbr)
        {
            return CreateFlagSessionLayer(Guid.NewGuid(), fieldId, mbr);
        }

        public IFlagSessionLayer CreateFlagSessionLayer(Guid id, Guid fieldId, IMBR mbr)
        {
            // Flag session layers get the card path, display info and field id, but no name.
            return new SpatialCatalogSpatialItemsFlagSessionLayer(_cardPath, _displayInfo, id, _hostId, fieldId, mbr, Features);
        }

        public ILeveeTrack CreateLeveeTrack(IMBR mbr, ISpatialPoint refPoint)
        {
            return CreateLeveeTrack(Guid.NewGuid(), mbr, refPoint);
        }

        public ILeveeTrack CreateLeveeTrack(Guid id, IMBR mbr, ISpatialPoint refPoint)
        {
            ILeveeTrack track = new LeveeTrackType(_cardPath, _displayInfo, id, _hostId, mbr, Features);
            track.RefPoint = refPoint;
            return track;
        }

        public ILeveeTrackData CreateLeveeTrackData(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return CreateLeveeTrackData(Guid.NewGuid(), name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public ILeveeTrackData CreateLeveeTrackData(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return SetTrackData<ILeveeTrackData>(new LeveeTrackTypeTrackData(id, _hostId, Features), name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        /// <summary>
        /// A bounding rectangle in arc degrees.
        /// </summary>
        public IMBR CreateMBR(double north, double south, double east, double west)
        {
            // Arguments go north, south, east, west. For example, CreateMBR(42, 41, -93, -94) is a
            // box one degree tall and one wide, with arc degrees as both source and target unit.
            return CreateMBR(ArcDegUnit, ArcDegUnit, north, south, east, west);
        }

        public IMBR CreateMBR(string sourceUom, string targetUom, double north, double south, double east, double west)
        {
            // Source and target units are passed by name; no unit lookup happens here.
            return new MBRType(sourceUom, targetUom, north, south, east, west);
        }

        public IAPoint CreateAPoint(double longitude, double latitude)
        {
            // Longitude comes first, then latitude, for A and B points as for spatial points.
            return new ABLineTypeAPoint(longitude, latitude);
        }

        public IBPoint CreateBPoint(double longitude, double latitude)
        {
            return new ABLineTypeBPoint(longitude, latitude);
        }

        /// <summary>
        /// A point whose longitude and latitude are given in arc degrees.
        /// </summary>
        public ISpatialPoint CreateSpatialPoint(double longitude, double latitude)
        {
            // For example, CreateSpatialPoint(-93.5, 41.6) gives longitude -93.5 and latitude 41.6
            // as arc-degree numbers named vrLongitude and vrLatitude.
            UnitOfMeasure arcDeg = UnitSystemManager.Instance.UnitOfMeasures[ArcDegUnit];
            return CreateSpatialPoint(new VariableNumber("vrLongitude", arcDeg, longitude), new VariableNumber("vrLatitude", arcDeg, latitude));
        }

        public ISpatialPoint CreateSpatialPoint(VariableNumber longitude, VariableNumber latitude)
        {
            return new DataModels.RCD.Displays.Common.Point(longitude, latitude);
        }

        public IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr)
        {
            return CreateRxLayer(Guid.NewGuid(), name, fieldId, mbr);
        }

        public IPrescriptionLayer CreateRxLayer(Guid id, string name, Guid fieldId, IMBR mbr)
        {
            // These overloads never use the prescription name to pick a folder, so the layer stays
            // in the given field.
            return CreateRxLayer(id, name, fieldId, mbr, false);
        }

        public IPrescriptionLayer CreateRxLayer(string name, IField field, IMBR mbr)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateRxLayer(name, field.ID, mbr);
        }

        public IPrescriptionLayer CreateRxLayer(Guid id, string name, IField field, IMBR mbr)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateRxLayer(id, name, field.ID, mbr);
        }

        public IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr, bool usePrescriptionName)
        {
            return CreateRxLayer(Guid.NewGuid(), name, fieldId, mbr, usePrescriptionName);
        }

        /// <summary>
        /// With usePrescriptionName the name picks the field folder (<see cref="RxFieldId"/>) that
        /// the card model scans; the raster is written there.
        /// </summary>
        private IPrescriptionLayer CreateRxLayer(Guid id, string name, Guid fieldId, IMBR mbr, bool usePrescriptionName)
        {
            // With usePrescriptionName and a non-empty field id, RxFieldId returns that id
            // unchanged, so the flag only matters when fieldId is Guid.Empty.
            IPrescriptionLayer layer = new SpatialCatalogSpatialItemsPrescriptionLayer(_cardPath, id, _hostId,
                usePrescriptionName ? RxFieldId(fieldId, name) : fieldId, mbr, false);
            layer.Name = name;
            return layer;
        }

        public IPrescriptionData CreateRxData(string dataPlaneId, IBrandedEntity product, PrescriptionType type)
        {
            ModelUtil.VerifyNotNull(product, "product");
            // Only the product's id is kept in the prescription data.
            return CreateRxData(dataPlaneId, product.ID, type);
        }

        public IPrescriptionData CreateRxData(string dataPlaneId, Guid productId, PrescriptionType type)
        {
            return new SpatialCatalogSpatialItemsPrescriptionLayerPrescriptionDataValue(dataPlaneId, productId, type);
        }

        public IReferenceData CreateReferenceData(string dataPlaneId)
        {
            // Reference data is identified only by its data plane id.
            return new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue(dataPlaneId);
        }

        public IReferenceLayer CreateReferenceLayer(string name, IField field, IMBR mbr)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateReferenceLayer(Guid.NewGuid(), name, field.ID, mbr);
        }

        public IReferenceLayer CreateReferenceLayer(Guid id, string name, IField field, IMBR mbr)
        {
            ModelUtil.VerifyNotNull(field, "field");
            return CreateReferenceLayer(id, name, field.ID, mbr);
        }

        public IReferenceLayer CreateReferenceLayer(string name, Guid fieldId, IMBR mbr)
        {
            return CreateReferenceLayer(Guid.NewGuid(), name, fieldId, mbr);
        }

        public IReferenceLayer CreateReferenceLayer(Guid id, string name, Guid fieldId, IMBR mbr)
        {
            // Reference layers get the card path, display info, field id and features, and are
            // named after construction.
            IReferenceLayer layer = new SpatialCatalogSpatialItemsReferenceLayer(_cardPath, _displayInfo, id, _hostId, fieldId, mbr, Features);
            layer.Name = name;
            return layer;
        }

        public IBackgroundImage CreateBackgroundImage(Bitmap backgroundImage, IBackgroundImageRangedLegends backgroundImageLegends)
        {
            // The two overloads differ only in the legend kind, ranged or string.
            return new SpatialCatalogSpatialItemsReferenceLayerBackgroundImage(backgroundImage, backgroundImageLegends);
        }

        public IBackgroundImage CreateBackgroundImage(Bitmap backgroundImage, IBackgroundImageStringLegends backgroundImageLegends)
        {
            return new SpatialCatalogSpatialItemsReferenceLayerBackgroundImage(backgroundImage, backgroundImageLegends);
        }

        public IBackgroundImageRangedLegends CreateBackgroundImageRangedLegends()
        {
            return new SpatialCatalogSpatialItemsReferenceLayerBackgroundImageRangedLegends();
        }

        public IBackgroundImageStringLegends CreateBackgroundImageStringLegends()
        {
            return new SpatialCatalogSpatialItemsReferenceLayerBackgroundImageStringLegends();
        }

        public IBackgroundImageRangedLegend CreateBackgroundImageRangedLegend(RcdColor color, double minimumValue, double maximumValue, UnitOfMeasure unitOfMeasure)
        {
            // A ranged legend maps a colour to a minimum and maximum value in the given unit,
            // while a string legend maps a colour to text.
            return new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueRangedLegend(color, minimumValue, maximumValue, unitOfMeasure);
        }

        public IBackgroundImageStringLegend CreateBackgroundImageStringLegend(RcdColor color, string legendText)
        {
            return new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValueDiscreteStringLegend(color, legendText);
        }

        public ISurveyData CreateSurveyData(IMBR mbr)
        {
            return CreateSurveyData(Guid.NewGuid(), mbr);
        }

        public ISurveyData CreateSurveyData(Guid id, IMBR mbr)
        {
            // Survey data gets only its rectangle after construction.
            ISurveyData data = new SurveyDataType(_cardPath, _displayInfo, id, _hostId, Features);
            data.MBR = mbr;
            return data;
        }

        public IVarietyData CreateVarietyData(IDictionary<Guid, Byte> productAliasMap)
        {
            // The product alias map is assigned as given.
            IVarietyData data = new SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue();
            data.ProductAliasMap = productAliasMap;
            return data;
        }

        public IVarietyLocatorLayer CreateVarietyLocatorLayer(IMBR mbr, IVarietyData varietyData)
        {
            return CreateVarietyLocatorLayer(Guid.NewGuid(), mbr, varietyData);
        }

        public IVarietyLocatorLayer CreateVarietyLocatorLayer(Guid id, IMBR mbr, IVarietyData varietyData)
        {
            // The variety data is attached after construction, so the same data object can be
            // passed to several layers.
            IVarietyLocatorLayer layer = new SpatialCatalogSpatialItemsVarietyLocatorLayer(_cardPath, _displayInfo, id, _hostId, mbr, Features);
            layer.Data = varietyData;
            return layer;
        }

        /// <summary>
        /// Look-ahead times of one operation type, in seconds.
        /// </summary>
        public virtual ILookAheadTimes CreateLookAheadTimes(Double onTime, Double offTime, OperationType operationType)
        {
            // Both times are numbers in the sec unit under the representation name
            // vrLookAheadTime. The method is virtual, so a derived creator can build them another
            // way.
            UnitOfMeasure seconds = UnitSystemManager.Instance.UnitOfMeasures["sec"];
            ILookAheadTimes times = new SwathLookAheadTimes();
            times.OnTime = new VariableNumber("vrLookAheadTime", seconds, onTime);
            times.OffTime = new VariableNumber("vrLookAheadTime", seconds, offTime);
            times.OperationType = operationType;
            return times;
        }

        #endregion spatial

        #region out of box

        /// <summary>
        /// Each out-of-box method returns what the MasterSetup for this display finds. With
        /// caching, they all consult one MasterSetup instance for the creator's lifetime.
        /// </summary>
        public IImplementModel CreateOutOfBoxImplementModel(ImplementModel type) { return MasterSetup.FindOutOfBoxImplementModel(type); }
        public IMachineModel CreateOutOfBoxMachineModel(MachineModel type) { return MasterSetup.FindOutOfBoxMachineModel(type); }
        public IImplementType CreateOutOfBoxImplementType(ImplementType type) { return MasterSetup.FindOutOfBoxImplementType(type); }
        public IMachineType CreateOutOfBoxMachineType(MachineType type) { return MasterSetup.FindOutOfBoxMachineType(type); }
        public IUserDefinedType CreateOutOfBoxTillageType(Boolean includeInstances) { return MasterSetup.FindOutOfBoxTillageType(includeInstances); }
        public IUserDefinedTypeInstance CreateOutOfBoxTillageTypeInstance(TillageType type) { return MasterSetup.FindOutOfBoxTillageType(type); }
        public IUserDefinedType CreateOutOfBoxTillagePractice(Boolean includeInstances) { return MasterSetup.FindOutOfBoxTillagePractice(includeInstances); }
        public IUserDefinedTypeInstance CreateOutOfBoxTillagePracticeInstance(TillagePractice type) { return MasterSetup.FindOutOfBoxTillagePractice(type); }
        public IUserDefinedType CreateOutOfBoxLoadCartType(Boolean includeInstances) { return MasterSetup.FindOutOfBoxLoadCartType(includeInstances); }
        public IUserDefinedTypeInstance CreateOutOfBoxLoadCartTypeInstance(LoadCartType type) { return MasterSetup.FindOutOfBoxLoadCartType(type); }
        public IUserDefinedType CreateOutOfBoxResidueManagementType(Boolean includeInstances) { return MasterSetup.FindOutOfBoxResidueManagementType(includeInstances); }
        public IUserDefinedTypeInstance CreateOutOfBoxResidueManagementTypeInstance(ResidueManagementType type) { return MasterSetup.FindOutOfBoxResidueManagementType(type); }
        public IUserDefinedType CreateOutOfBoxOtherType() { return MasterSetup.FindOutOfBoxOtherType(); }
        public IUserDefinedType CreateOutOfBoxTransportType() { return MasterSetup.FindOutOfBoxTransportType(); }
        public IUserDefinedType CreateOutOfBoxBalingType() { return MasterSetup.FindOutOfBoxBalingType(); }
        public IUserDefinedType CreateOutOfBoxConditioningType() { return MasterSetup.FindOutOfBoxConditioningType(); }
        public IUserDefinedType CreateOutOfBoxMiscellaneousType() { return MasterSetup.FindOutOfBoxMiscellaneousType(); }
        public IUserDefinedType CreateOutOfBoxMowingType() { return MasterSetup.FindOutOfBoxMowingType(); }
        public IUserDefinedType CreateOutOfBoxScoutingType() { return MasterSetup.FindOutOfBoxScoutingType(); }
        public IUserDefinedType CreateOutOfBoxSoilSamplingType() { return MasterSetup.FindOutOfBoxSoilSamplingType(); }
        public IProductType CreateOutOfBoxChemicalType(ChemicalType type) { return MasterSetup.FindOutOfBoxChemicalType(type); }
        public IProductType CreateOutOfBoxFertilizerType(FertilizerType type) { return MasterSetup.FindOutOfBoxFertilizerType(type); }
        public IChemical CreateOutOfBoxChemical(CarrierType type) { return MasterSetup.FindOutOfBoxChemicalCarrier(type); }
        public IFlag CreateOutOfBoxFlag(Flags type) { return MasterSetup.FindOutOfBoxFlag(type); }
        public IList<IChemical> CreateOutOfBoxCarrierChemicals() { return MasterSetup.FindOutOfBoxCarrierChemicals(); }
        public IList<IImplementModel> CreateOutOfBoxImplementModels() { return MasterSetup.FindOutOfBoxImplementModels(); }
        public IList<IMachineModel> CreateOutOfBoxMachineModels() { return MasterSetup.FindOutOfBoxMachineModels(); }
        public IList<IImplementType> CreateOutOfBoxImplementTypes() { return MasterSetup.FindOutOfBoxImplementTypes(); }
        public IList<IMachineType> CreateOutOfBoxMachineTypes() { return MasterSetup.FindOutOfBoxMachineTypes(); }
        public IList<IUserDefinedTypeInstance> CreateOutOfBoxTillageTypeInstances() { return MasterSetup.FindOutOfBoxTillageTypeInstances(); }
        public IList<IUserDefinedTypeInstance> CreateOutOfBoxTillagePracticeInstances() { return MasterSetup.FindOutOfBoxTillagePracticeInstances(); }
        public IList<IUserDefinedTypeInstance> CreateOutOfBoxLoadCartTypeInstances() { return MasterSetup.FindOutOfBoxLoadCartTypeInstances(); }
        public IList<IUserDefinedTypeInstance> CreateOutOfBoxResidueManagementTypeInstances() { return MasterSetup.FindOutOfBoxResidueManagementTypeInstances(); }
        public IList<IProductType> CreateOutOfBoxChemicalTypes() { return MasterSetup.FindOutOfBoxChemicalTypes(); }
        public IList<IProductType> CreateOutOfBoxFertilizerTypes() { return MasterSetup.FindOutOfBoxFertilizerTypes(); }
        public IList<IFlag> CreateOutOfBoxFlags() { return MasterSetup.FindOutOfBoxFlags(); }

        #endregion out of box
    }
}
