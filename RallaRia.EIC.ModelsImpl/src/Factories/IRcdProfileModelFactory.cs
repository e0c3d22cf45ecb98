/*
 * Declares the contract for a factory that manages named profiles under a card location and builds
 * the models, data streams and spatial layers of the RCD model namespaces. The members fall into
 * four groups: profile management (the properties plus SelectProfile, CreateProfile, RenameProfile
 * and DeleteProfile), stream creation, setup and spatial creators, and out-of-box creators that
 * build predefined items from enum values. Most entity creators come in pairs, one taking a
 * caller-supplied Guid or int id and one without. GlobalVersionFile is the one property a caller
 * can assign; the rest are read-only.
 */
using System;
using System.Collections.Generic;
using RallaRia.EIC.Models;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using ChemicalType = RallaRia.EIC.Models.RCD.Enums.ChemicalType;
using FertilizerType = RallaRia.EIC.Models.RCD.Enums.FertilizerType;
using OperationType = RallaRia.EIC.Models.RCD.Enums.OperationType;
using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Extends IRcdModelFactory, so an implementation has to satisfy that contract as well as
    /// everything declared here.
    /// </summary>
    public interface IRcdProfileModelFactory : IRcdModelFactory
    {
        #region Properties

        /// <summary>
        /// Paired with StandardProfileSubdirectory and CardPath, this exposes path strings as
        /// read-only values; the interface does not say how they combine.
        /// </summary>
        string BaseCardPath
        {
            get;
        }
        string StandardProfileSubdirectory
        {
            get;
        }

        /// <summary>
        /// An int limit on profile name length; CreateProfile and RenameProfile take plain strings,
        /// so nothing in the signatures enforces it.
        /// </summary>
        int MaxProfileNameLength
        {
            get;
        }

        /// <summary>
        /// Exposed as IList&lt;string&gt;, so the type itself offers Add and Remove; the contract
        /// does not say whether changes made through it reach the stored profiles.
        /// </summary>
        IList<string> AvailableProfiles
        {
            get;
        }

        /// <summary>
        /// A string name, matching the string SelectProfile takes, so a selected profile is
        /// identified by name alone.
        /// </summary>
        string SelectedProfile
        {
            get;
        }

        /// <summary>
        /// The only property with a setter, so callers can replace the version file object the
        /// factory holds.
        /// </summary>
        GlobalVersionFile GlobalVersionFile
        {
            get;
            set;
        }

        string CardPath
        {
            get;
        }

        /// <summary>
        /// HostID and AppID are plain Guids exposed read-only, with no member here to set them.
        /// </summary>
        Guid HostID
        {
            get;
        }

        Guid AppID
        {
            get;
        }

        /// <summary>
        /// Exposed read-only beside ProductName, giving creators and callers one place to query
        /// licensing.
        /// </summary>
        ILicensedFeatures LicensedFeatures
        {
            get;
        }

        string ProductName
        {
            get;
        }

        /// <summary>
        /// The same DisplayInfo type that CreateLoadStream takes as an argument.
        /// </summary>
        DisplayInfo CurrentDisplayInfo
        {
            get;
        }

        #endregion

        /// <summary>
        /// The one-argument form carries no createIfNeeded flag; the second overload lets the
        /// caller state explicitly whether a missing profile may be created.
        /// </summary>
        void SelectProfile(string profile);
        void SelectProfile(string profile, bool createIfNeeded);

        /// <summary>
        /// Takes no arguments, so any context the converter needs comes from the factory itself.
        /// </summary>
        IRxConverter CreateRxConverter();

        /// <summary>
        /// Returns a string rather than void, unlike the rename and delete methods, so the caller
        /// receives a profile name back.
        /// </summary>
        string CreateProfile(string profileName);
        /// <summary>
        /// The one-argument form names no existing profile, so which profile it renames is left to
        /// the factory; the two-argument overload names the source explicitly.
        /// </summary>
        void RenameProfile(string newProfileName);
        void RenameProfile(string existingProfileName, string newProfileName);
        void DeleteProfile(string profileName);

        #region Common Spatial Streams

        /// <summary>
        /// The parameterless overload takes no ISetup; the second binds the stream to a setup
        /// object the caller supplies.
        /// </summary>
        ISetupStream CreateSetupStream();
        ISetupStream CreateSetupStream(ISetup setup);
        /// <summary>
        /// The global variant takes no arguments, while the field variants below each need the
        /// field they work on.
        /// </summary>
        IGlobalABCurveStream CreateGlobalABCurveStream();
        IFieldABCurveStream CreateFieldABCurveStream(IField field);
        IFieldExportStream CreateFieldExportStream(IField field);
        /// <summary>
        /// Identifies the field by Guid instead of an IField, so an export stream can be requested
        /// without first building the field object.
        /// </summary>
        IFieldExportStream CreateFieldExportStream(Guid fieldId);
        IFieldImportExportStream CreateFieldImportExportStream(IField field);
        /// <summary>
        /// Takes an IList&lt;IFlag&gt; alongside the field, so the caller supplies the flag set
        /// rather than the stream choosing one.
        /// </summary>
        IFieldFlagStream CreateFieldFlagStream(IField field, IList<IFlag> flags);
        ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(IField field);
        IGlobalStream CreateGlobalStream();
        /// <summary>
        /// Takes the card path and display info explicitly rather than through the CardPath and
        /// CurrentDisplayInfo properties, so a caller can pass values other than the factory's
        /// current ones.
        /// </summary>
        ILoadStream CreateLoadStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);

        #endregion

        #region Setup Creators

        /// <summary>
        /// Returns the concrete RcdCardModel, whereas CreateRcdCardModel returns the IRcdCardModel
        /// interface; callers of this overload depend on the implementation type.
        /// </summary>
        RcdCardModel CreateCardModel();
        IRcdCardModel CreateRcdCardModel();
        ISetup CreateSetup();
        IDefaultSeedLot CreateDefaultSeedLot();
        ISeedWeight CreateSeedWeight();
        /// <summary>
        /// From here on most creators come as a pair, a name-only form and a form that also takes
        /// the Guid id.
        /// </summary>
        IBrand CreateBrand(string name);
        IBrand CreateBrand(Guid id, string name);
        IOperator CreateOperator(string name);
        IOperator CreateOperator(Guid id, string name);
        /// <summary>
        /// The mix gets one solution rate plus a list of components, and each component built by
        /// CreateProductMixComponent carries its own solution rate.
        /// </summary>
        IProductMix CreateProductMix(string name,
            VariableNumber solutionRate,
            IList<IProductMixComponent> productComponents);

        IProductMix CreateProductMix(Guid id,
            string name,
            VariableNumber solutionRate,
            IList<IProductMixComponent> productComponents);

        IProductMixComponent CreateProductMixComponent(IProduct product,
            VariableNumber solutionRate);

        /// <summary>
        /// A carrier wraps a single IProduct and, unlike a component, takes no rate.
        /// </summary>
        IProductMixCarrier CreateProductMixCarrier(IProduct product);

        IClient CreateClient(string name);
        IClient CreateClient(Guid id, string name);
        /// <summary>
        /// Farms take their owning IClient, and fields below take their owning IFarm plus an area,
        /// so a client, farm and field are built in that order.
        /// </summary>
        IFarm CreateFarm(string name, IClient client);
        IFarm CreateFarm(Guid id, string name, IClient client);
        IField CreateField(string name, IFarm farm, VariableNumber area);
        IField CreateField(Guid id, string name, IFarm farm, VariableNumber area);
        ITask CreateTask(string name);
        ITask CreateTask(Guid id, string name);

        /// <summary>
        /// Single-definition form; the overloads from here take an IList&lt;IJobFieldDefinition&gt;
        /// so one job can span several fields.
        /// </summary>
        IJob CreateJob(string name,
            IJobTask task,
            IJobFieldDefinition fieldDefinition);

        IJob CreateJob(Guid id,
            string name,
            IJobTask task,
            IJobFieldDefinition fieldDefinition);

        IJob CreateJob(string name,
            IJobTask task,
            IList<IJobFieldDefinition> fieldDefinitions);
        IJob CreateJob(Guid id,
            string name,
            IJobTask task,
            IList<IJobFieldDefinition> fieldDefinitions);
        IJobTask CreateJobTask(string name);
        IJobTask CreateJobTask(Guid id, string name);
        /// <summary>
        /// Uses int ids for both the operation and its group, not the Guid ids most other entities
        /// take.
        /// </summary>
        IOperation CreateOperation(int id, int groupId, OperationType type);
        /// <summary>
        /// Three overloads accept a DefinedTypeValue, a VariableNumber or an
        /// IUserDefinedTypeInstance, so an operational value can be a defined type, a number or a
        /// user-defined instance.
        /// </summary>
        IOperationalValue CreateOperationalValue(DefinedTypeValue val);
        IOperationalValue CreateOperationalValue(VariableNumber val);
        IOperationalValue CreateOperationalValue(IUserDefinedTypeInstance val);
        /// <summary>
        /// Takes a fieldSequence int and a planned area next to the field, so the job definition
        /// records order and expected area separately from the field's own area.
        /// </summary>
        IJobFieldDefinition CreateJobFieldDefinition(IField field, int fieldSequence, VariableNumber plannedFieldArea);
        /// <summary>
        /// Links a job to a prescription by rxId, a representation string and an int operationId
        /// that matches the int id CreateOperation takes.
        /// </summary>
        IJobPrescriptionLayerReference CreateJobRxLayerReference(Guid rxId, string rxRepresentation, int operationId);
        IImplement CreateImplement(Guid id,
            string name,
            string serialNumber,
            IImplementType type);

        IImplement CreateImplement(string name, string serialNumber, IImplementType type);
        IImplementType CreateImplementType(string name);
        IImplementType CreateImplementType(Guid id, string name);

        IMachine CreateMachine(string name,
            string serialNumber,
            IMachineType type);

        IMachine CreateMachine(Guid id,
            string name,
            string serialNumber,
            IMachineType type);

        IMachineType CreateMachineType(string name);
        IMachineType CreateMachineType(Guid id, string name);
        IUserDefinedType CreateUserDefinedType(string name);
        IUserDefinedType CreateUserDefinedType(Guid id, string name);
        IUserDefinedType CreateUserDefinedType(string name, IUserDefinedType parent);
        IUserDefinedType CreateUserDefinedType(Guid id, string name, IUserDefinedType parent);
        IUserDefinedTypeInstance CreateUserDefinedTypeInstance(string name);
        IUserDefinedTypeInstance CreateUserDefinedTypeInstance(Guid id, string name);
        /// <summary>
        /// Crops are keyed by int ids, and the second overload also carries a legacyTag int.
        /// </summary>
        ICrop CreateCrop(int id, string name);
        ICrop CreateCrop(int id, int legacyTag, string name);
        ICropVariety CreateCropVariety(string name);
        ICropVariety CreateCropVariety(Guid id, string name);
        /// <summary>
        /// Chemical and fertilizer types both come back as IProductType; the type built here is
        /// then passed to CreateChemical or CreateFertilizer.
        /// </summary>
        IProductType CreateChemicalType(string name);
        IProductType CreateChemicalType(Guid id, string name);
        IProductType CreateFertilizerType(string name);
        IProductType CreateFertilizerType(Guid id, string name);
        IChemical CreateChemical(string name, IProductType chemicalType);
        IChemical CreateChemical(Guid id, string name, IProductType chemicalType);
        IFertilizer CreateFertilizer(string name, IProductType fertilizerType);
        IFertilizer CreateFertilizer(Guid id, string name, IProductType fertilizerType);

        IFlag CreateFlag(string name);
        IFlag CreateFlag(Guid id, string name);

        IMachineModel CreateMachineModel(string name,
            int modelId,
            IMachineType machineType);

        IMachineModel CreateMachineModel(Guid id,
            string name,
            int modelId,
            IMachineType machineType);

        IMachineDefinition CreateMachineDefinition();
        /// <summary>
        /// Settings wrap an IMachineOffsets, so CreateMachineOffsets is called first and its result
        /// passed in.
        /// </summary>
        IMachineSettings CreateMachineSettings(IMachineOffsets offsets);

        IMachineOffsets CreateMachineOffsets(VariableNumber receiverOffset,
            VariableNumber gpsToNonSteeringAxleOffset);

        /// <summary>
        /// turnSensitivity is a byte, so values are limited to 0 through 255.
        /// </summary>
        IMachineAutomationSettings CreateMachineAutomationSettings(VariableNumber turnRadius, byte turnSensitivity);
        IConnectionDistance CreateConnectionDistance(DefinedTypeValue connType, VariableNumber nonSteeringAxleToConnOffset);
        IImplementModel CreateImplementModel(string name,
            int modelId,
            IImplementType implementType);

        IImplementModel CreateImplementModel(Guid id,
            string name,
            int modelId,
            IImplementType implementType);

        IImplementDefinition CreateImplementDefinition();

        /// <summary>
        /// implementWidth and trackSpacing are IDistanceChoice values from the CreateDistance
        /// overloads, while physicalImplementWidth is a plain VariableNumber.
        /// </summary>
        IImplementSettings CreateImplementSettings(IImplementOffsets offsets,
            IDistanceChoice implementWidth,
            VariableNumber physicalImplementWidth,
            IDistanceChoice trackSpacing);

        /// <summary>
        /// controlPoint is an IReferencePoint such as CreateRefPoint returns.
        /// </summary>
        IImplementOffsets CreateImplementOffsets(IReferencePoint controlPoint,
            VariableNumber implementLength,
            VariableNumber frontOffset);

        /// <summary>
        /// boundarySequences comes from CreateImplementBoundarySequences, itself filled with
        /// CreateBoundarySequence results.
        /// </summary>
        IImplementAutomationSettings CreateImplementAutomationSettings(DefinedTypeValue headlandCoverageSetting,
            DefinedTypeValue passableCoverageSetting,
            VariableNumber turnRadius,
            IImplementBoundarySequences boundarySequences);

        IImplementBoundarySequences CreateImplementBoundarySequences();
        IBoundarySequence CreateBoundarySequence();
        ISequence CreateSequence(string name);
        ISequence CreateSequence(Guid id, string name);
        IFunctionDefinition CreateFunctionDefinition();
        /// <summary>
        /// The two overloads give the two shapes of IDistanceChoice: a direct distance, or a row
        /// distance built from row count and row width by CreateRowDistance.
        /// </summary>
        IDistanceChoice CreateDistance(VariableNumber variableDistance);
        IDistanceChoice CreateDistance(IRowDistance rowDistance);
        IRowDistance CreateRowDistance(VariableNumber numRows, VariableNumber rowWidth);
        IReferencePoint CreateRefPoint(VariableNumber inlineOffset, VariableNumber lateralOffset);

        /// <summary>
        /// The three-offset form adds verticalToCuttingEdgeOffset; the overload below takes only
        /// inline and lateral offsets.
        /// </summary>
        IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset,
            VariableNumber lateralOffset,
            VariableNumber verticalToCuttingEdgeOffset);

        IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset);

        /// <summary>
        /// The value is a VariableNumber here and a bool in the overloads from
        /// CreateProductDetail(string, ProductDetailType, bool) on, so one detail holds either a
        /// number or a flag.
        /// </summary>
        IProductDetail CreateProductDetail(string name,
            ProductDetailType type,
            VariableNumber value);

        IProductDetail CreateProductDetail(Guid id,
            string name,
            ProductDetailType type,
            VariableNumber value);

        IProductDetail CreateProductDetail(string name,
            ProductDetailType type,
            bool value);

        IProductDetail CreateProductDetail(Guid id,
            string name,
            ProductDetailType type,
            bool value);
        ITankFillCalculatorMix CreateTankFillCalculatorMix();
        ITankFillCalculatorMix CreateTankFillCalculatorMix(Guid id);
        IJobNote CreateJobNote(string content);
        IJobNote CreateJobNote(Guid id, string content);
        /// <summary>
        /// onTime and offTime are plain doubles with no unit type, paired with the OperationType
        /// they apply to.
        /// </summary>
        ILookAheadTimes CreateLookAheadTimes(double onTime, double offTime, OperationType operationType);
        /// <summary>
        /// A transport names either one branded product or a whole product mix, through these two
        /// overloads.
        /// </summary>
        IProductTransport CreateProductTransport(TransportProductClass productClass, IBrandedEntity product);
        IProductTransport CreateProductTransport(TransportProductClass productClass, IProductMix productMix);
        IOtherTransport CreateOtherTransport(IUserDefinedTypeInstance udtInstance);

        /// <summary>
        /// Ties a product id and colour to a list of row ranges, each made by
        /// CreateOperationRowRange.
        /// </summary>
        IProductInfo CreateProductInfo(Guid productId,
            VarietyColor color,
            IList<IOperationRowRange> rows);

        /// <summary>
        /// A range is given as start and end row indices, for example 0 and 11 for the first twelve
        /// rows if both ends count.
        /// </summary>
        IOperationRowRange CreateOperationRowRange(int startRowIndex, int endRowIndex);

        #endregion

        #region Spatial Creators

        /// <summary>
        /// The A and B points, the bounding rectangle, a heading and east and north shift
        /// components together make one curve record; the Guid overload adds an id in front.
        /// </summary>
        IABCurve CreateABCurve(string name,
            ISpatialPoint a,
            ISpatialPoint b,
            IMBR mbr,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        IABCurve CreateABCurve(Guid id,
            string name,
            ISpatialPoint a,
            ISpatialPoint b,
            IMBR mbr,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        /// <summary>
        /// Both values are plain ints with no unit type.
        /// </summary>
        ITramLineAttribute CreateTramLineAttribute(int tramOffset, int tramSpacing);
        IABLineSpatialProjection CreateABLineSpatialProjection(VariableNumber elevation, ProjectionType projectionType);

        /// <summary>
        /// Unlike CreateABCurve, this takes the typed IAPoint and IBPoint from CreateAPoint and
        /// CreateBPoint plus a save method, and no bounding rectangle.
        /// </summary>
        IABLine CreateABLine(string name,
            IAPoint a,
            IBPoint b,
            DefinedTypeValue saveMethod,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        IABLine CreateABLine(Guid id,
            string name,
            IAPoint a,
            IBPoint b,
            DefinedTypeValue saveMethod,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        /// <summary>
        /// Uses RallaRia.Spatial.IPoint, fully qualified, for the control point, unlike the
        /// ISpatialPoint used by the track creators.
        /// </summary>
        IBenchmarkElevation CreateBenchmarkElevation(string name,
            DateTime recordedDate,
            RallaRia.Spatial.IPoint controlPoint,
            VariableNumber elevation);

        IBenchmarkElevation CreateBenchmarkElevation(Guid id,
            string name,
            DateTime recordedDate,
            RallaRia.Spatial.IPoint controlPoint,
            VariableNumber elevation);

        /// <summary>
        /// A boundary names its field either by Guid or, in the later overloads, by IField.
        /// </summary>
        IBoundary CreateBoundary(BoundaryType type, Guid fieldId, IMBR mbr);

        IBoundary CreateBoundary(Guid id,
            BoundaryType type,
            Guid fieldId,
            IMBR mbr);

        IBoundary CreateBoundary(BoundaryType type, IField field, IMBR mbr);
        IBoundary CreateBoundary(Guid id, BoundaryType type, IField field, IMBR mbr);
        /// <summary>
        /// The int id overload keys boundary attributes by int instead of Guid.
        /// </summary>
        IBoundaryAttribute CreateBoundaryAttribute(bool isExterior);
        IBoundaryAttribute CreateBoundaryAttribute(int id, bool isExterior);

        /// <summary>
        /// The interior offset is optional: two overloads take only the exterior offset and two
        /// take both.
        /// </summary>
        IHeadlandGroup CreateHeadland(string name,
            VariableNumber exteriorOffset);

        IHeadlandGroup CreateHeadland(string name,
            VariableNumber exteriorOffset,
            VariableNumber interiorOffset);

        IHeadlandGroup CreateHeadland(Guid id,
            string name,
            VariableNumber exteriorOffset);

        IHeadlandGroup CreateHeadland(Guid id,
            string name,
            VariableNumber exteriorOffset,
            VariableNumber interiorOffset);

        ICircleTrack CreateCircleTrack(string name,
            RallaRia.Spatial.IPoint centerPoint,
            DefinedTypeValue saveMethod,
            VariableNumber radiusOffset,
            VariableNumber radialHeading,
            VariableNumber radialShift);

        ICircleTrack CreateCircleTrack(Guid id,
            string name,
            RallaRia.Spatial.IPoint centerPoint,
            DefinedTypeValue saveMethod,
            VariableNumber radiusOffset,
            VariableNumber radialHeading,
            VariableNumber radialShift);

        IContourData CreateContourData(IMBR mbr,
            VariableRepresentationColumn elevationColumn);

        IContourData CreateContourData(Guid id,
            IMBR mbr,
            VariableRepresentationColumn elevationColumn);

        /// <summary>
        /// Marked Obsolete, so using it raises a build warning carrying the message; the
        /// replacement adds a trailing name argument.
        /// </summary>
        [Obsolete("Use CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)")]
        ICurvedTrackLine CreateCurvedTrackLine(IMBR mbr,
            ISpatialPoint refPoint,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);
        ICurvedTrackLine CreateCurvedTrackLine(IMBR mbr,
            ISpatialPoint refPoint,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent,
            string name);
        /// <summary>
        /// Obsolete like the overload above; use the form that ends with a name.
        /// </summary>
        [Obsolete("Use CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)")]
        ICurvedTrackLine CreateCurvedTrackLine(Guid id,
            IMBR mbr,
            ISpatialPoint refPoint,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);
        ICurvedTrackLine CreateCurvedTrackLine(Guid id,
            IMBR mbr,
            ISpatialPoint refPoint,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent,
            string name);

        /// <summary>
        /// The class values are identified by a column name string.
        /// </summary>
        IDepressionMap CreateDepressionMap(IMBR mbr, string classColumnName);

        IDepressionMap CreateDepressionMap(Guid id,
            IMBR mbr,
            string classColumnName);

        /// <summary>
        /// Ditch data refers to its track by Guid, and the drain design overloads below take that
        /// same track id.
        /// </summary>
        IDitchData CreateDitchData(IMBR mbr, Guid trackId);
        IDitchData CreateDitchData(Guid id, IMBR mbr, Guid trackId);
        IDitchTrack CreateDitchTrack(IMBR mbr, ISpatialPoint refPoint);
        IDitchTrack CreateDitchTrack(Guid id, IMBR mbr, ISpatialPoint refPoint);

        IDitchTrackData CreateDitchTrackData(string name,
            ISpatialPoint a,
            ISpatialPoint b,
            IMBR mbr,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        IDitchTrackData CreateDitchTrackData(Guid id,
            string name,
            ISpatialPoint a,
            ISpatialPoint b,
            IMBR mbr,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        IDrainageMap CreateDrainageMap(IMBR mbr);
        IDrainageMap CreateDrainageMap(Guid id, IMBR mbr);

        /// <summary>
        /// These overloads take the ditch data either as an IDitchData object or, from the form
        /// with ditchDataId, as its Guid, and every form also needs the ditch track Guid.
        /// </summary>
        IDrainDesign CreateDrainDesign(IMBR mbr,
            DefinedTypeValue drainType,
            VariableNumber equipmentWidth,
            VariableNumber cutVolume,
            IDitchData ditchData,
            Guid ditchTrackId);

        IDrainDesign CreateDrainDesign(Guid id,
            IMBR mbr,
            DefinedTypeValue drainType,
            VariableNumber equipmentWidth,
            VariableNumber cutVolume,
            IDitchData ditchData,
            Guid ditchTrackId);
        IDrainDesign CreateDrainDesign(IMBR mbr,
            DefinedTypeValue drainType,
            VariableNumber equipmentWidth,
            VariableNumber cutVolume,
            Guid ditchDataId,
            Guid ditchTrackId);

        IDrainDesign CreateDrainDesign(Guid id,
            IMBR mbr,
            DefinedTypeValue drainType,
            VariableNumber equipmentWidth,
            VariableNumber cutVolume,
            Guid ditchDataId,
            Guid ditchTrackId);
        IFlagSessionLayer CreateFlagSessionLayer(Guid fieldId, IMBR mbr);
        IFlagSessionLayer CreateFlagSessionLayer(Guid id, Guid fieldId, IMBR mbr);
        ILeveeTrack CreateLeveeTrack(IMBR mbr, ISpatialPoint refPoint);
        ILeveeTrack CreateLeveeTrack(Guid id, IMBR mbr, ISpatialPoint refPoint);
        ILeveeTrackData CreateLeveeTrackData(string name,
            ISpatialPoint a,
            ISpatialPoint b,
            IMBR mbr,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        ILeveeTrackData CreateLeveeTrackData(Guid id,
            string name,
            ISpatialPoint a,
            ISpatialPoint b,
            IMBR mbr,
            VariableNumber heading,
            VariableNumber eastShiftComponent,
            VariableNumber northShiftComponent);

        /// <summary>
        /// Bounds are given north, south, east, west in that order, for example 45.0, 44.0, -93.0,
        /// -94.0 for a box from 44 to 45 north and 94 to 93 west.
        /// </summary>
        IMBR CreateMBR(double north,
            double south,
            double east,
            double west);

        /// <summary>
        /// Adds source and target unit-of-measure strings ahead of the same four bounds.
        /// </summary>
        IMBR CreateMBR(string sourceUom,
            string targetUom,
            double north,
            double south,
            double east,
            double west);
        /// <summary>
        /// Longitude comes before latitude in the point creators, so a point at 44.5 north, 93.2
        /// west is passed as -93.2, 44.5.
        /// </summary>
        IAPoint CreateAPoint(double longitude, double latitude);
        IBPoint CreateBPoint(double longitude, double latitude);
        ISpatialPoint CreateSpatialPoint(double longitude, double latitude);
        /// <summary>
        /// Accepts VariableNumber coordinates as well as plain doubles.
        /// </summary>
        ISpatialPoint CreateSpatialPoint(VariableNumber longitude, VariableNumber latitude);
        /// <summary>
        /// Prescription and reference layers name their field either by Guid or by IField.
        /// </summary>
        IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr);
        IPrescriptionLayer CreateRxLayer(Guid id, string name, Guid fieldId, IMBR mbr);
        IPrescriptionLayer CreateRxLayer(string name, IField field, IMBR mbr);
        IPrescriptionLayer CreateRxLayer(Guid id, string name, IField field, IMBR mbr);
        /// <summary>
        /// A prescription plane names its product either as an IBrandedEntity or by the product's
        /// Guid.
        /// </summary>
        IPrescriptionData CreateRxData(string dataPlaneId, IBrandedEntity product, PrescriptionType type);
        IPrescriptionData CreateRxData(string dataPlaneId, Guid productId, PrescriptionType type);
        IReferenceData CreateReferenceData(string dataPlaneId);
        IReferenceLayer CreateReferenceLayer(string name, IField field, IMBR mbr);
        IReferenceLayer CreateReferenceLayer(Guid id, string name, IField field, IMBR mbr);
        IReferenceLayer CreateReferenceLayer(string name, Guid fieldId, IMBR mbr);
        IReferenceLayer CreateReferenceLayer(Guid id, string name, Guid fieldId, IMBR mbr);
        /// <summary>
        /// Fully qualified System.Drawing.Bitmap, since System.Drawing is not imported; one
        /// overload takes ranged legends and the other string legends.
        /// </summary>
        IBackgroundImage CreateBackgroundImage(System.Drawing.Bitmap backgroundImage,
            IBackgroundImageRangedLegends backgroundImageLegends);
        IBackgroundImage CreateBackgroundImage(System.Drawing.Bitmap backgroundImage,
            IBackgroundImageStringLegends backgroundImageLegends);
        IBackgroundImageRangedLegends CreateBackgroundImageRangedLegends();
        IBackgroundImageStringLegends CreateBackgroundImageStringLegends();

        /// <summary>
        /// A ranged legend entry pairs a colour with a minimum and maximum value in the given unit.
        /// </summary>
        IBackgroundImageRangedLegend CreateBackgroundImageRangedLegend(RcdColor color,
            double minimumValue,
            double maximumValue,
            UnitSystem.UnitOfMeasure unitOfMeasure);

        IBackgroundImageStringLegend CreateBackgroundImageStringLegend(RcdColor color,
            string legendText);

        ISurveyData CreateSurveyData(IMBR mbr);
        ISurveyData CreateSurveyData(Guid id, IMBR mbr);
        /// <summary>
        /// Maps each product Guid to a byte, so at most 256 distinct alias values fit.
        /// </summary>
        IVarietyData CreateVarietyData(IDictionary<Guid, byte> productAliasMap);
        IVarietyLocatorLayer CreateVarietyLocatorLayer(IMBR mbr, IVarietyData varietyData);
        IVarietyLocatorLayer CreateVarietyLocatorLayer(Guid id, IMBR mbr, IVarietyData varietyData);
        #endregion

        #region Outofbox Creators

        /// <summary>
        /// These single-item creators each build one predefined model or type from an enum value.
        /// </summary>
        IImplementModel CreateOutOfBoxImplementModel(ImplementModel type);
        IMachineModel CreateOutOfBoxMachineModel(MachineModel type);
        IImplementType CreateOutOfBoxImplementType(ImplementType type);
        IMachineType CreateOutOfBoxMachineType(MachineType type);
        /// <summary>
        /// The includeInstances flag chooses whether the returned type comes with its predefined
        /// instances; the Instance creator beside it builds one from an enum value.
        /// </summary>
        IUserDefinedType CreateOutOfBoxTillageType(bool includeInstances);
        IUserDefinedTypeInstance CreateOutOfBoxTillageTypeInstance(TillageType type);
        IUserDefinedType CreateOutOfBoxTillagePractice(bool includeInstances);
        IUserDefinedTypeInstance CreateOutOfBoxTillagePracticeInstance(TillagePractice type);
        IUserDefinedType CreateOutOfBoxLoadCartType(bool includeInstances);
        IUserDefinedTypeInstance CreateOutOfBoxLoadCartTypeInstance(LoadCartType type);
        IUserDefinedType CreateOutOfBoxResidueManagementType(bool includeInstances);
        IUserDefinedTypeInstance CreateOutOfBoxResidueManagementTypeInstance(ResidueManagementType type);

        /// <summary>
        /// These predefined type creators take no arguments and have no instance counterparts.
        /// </summary>
        IUserDefinedType CreateOutOfBoxOtherType();
        IUserDefinedType CreateOutOfBoxTransportType();
        IUserDefinedType CreateOutOfBoxBalingType();
        IUserDefinedType CreateOutOfBoxConditioningType();
        IUserDefinedType CreateOutOfBoxMiscellaneousType();
        IUserDefinedType CreateOutOfBoxMowingType();
        IUserDefinedType CreateOutOfBoxScoutingType();
        IUserDefinedType CreateOutOfBoxSoilSamplingType();

        /// <summary>
        /// Predefined product types come from the aliased ChemicalType and FertilizerType enums.
        /// </summary>
        IProductType CreateOutOfBoxChemicalType(ChemicalType type);
        IProductType CreateOutOfBoxFertilizerType(FertilizerType type);
        IChemical CreateOutOfBoxChemical(CarrierType type);
        IFlag CreateOutOfBoxFlag(Flags type);
        /// <summary>
        /// The list creators take no arguments and return the predefined sets in one call.
        /// </summary>
        IList<IChemical> CreateOutOfBoxCarrierChemicals();
        IList<IImplementModel> CreateOutOfBoxImplementModels();
        IList<IMachineModel> CreateOutOfBoxMachineModels();
        IList<IImplementType> CreateOutOfBoxImplementTypes();
        IList<IMachineType> CreateOutOfBoxMachineTypes();
        IList<IUserDefinedTypeInstance> CreateOutOfBoxTillageTypeInstances();
        IList<IUserDefinedTypeInstance> CreateOutOfBoxTillagePracticeInstances();
        IList<IUserDefinedTypeInstance> CreateOutOfBoxLoadCartTypeInstances();
        IList<IUserDefinedTypeInstance> CreateOutOfBoxResidueManagementTypeInstances();
        IList<IProductType> CreateOutOfBoxChemicalTypes();
        IList<IProductType> CreateOutOfBoxFertilizerTypes();
        IList<IFlag> CreateOutOfBoxFlags();

        #endregion
    }
}
