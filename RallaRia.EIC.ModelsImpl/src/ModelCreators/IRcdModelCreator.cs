using System;
using System.Collections.Generic;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Spatial;
using System.Drawing;
using RallaRia.UnitSystem;
using ChemicalType = RallaRia.EIC.Models.RCD.Enums.ChemicalType;
using FertilizerType = RallaRia.EIC.Models.RCD.Enums.FertilizerType;
using OperationType = RallaRia.EIC.Models.RCD.Enums.OperationType;
using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;
 
namespace RallaRia.EIC.ModelsImpl.ModelCreators
{
    /// <summary>
    /// Single factory for card data: streams that read and write card files, setup records, spatial
    /// items and out-of-box defaults. Most entity creators come in pairs. One overload lets the
    /// implementation assign a new Guid, and the other takes a caller-supplied Guid, used when
    /// rebuilding an entity whose id is already known. Adding a member here requires every
    /// implementation to add it too.
    /// </summary>
    public interface IRcdModelCreator
    {
        /// <summary>
        /// Creates a setup stream setting the path to the base of the card.
        /// </summary>
        /// <returns>ISetupStream</returns>
        ISetupStream CreateSetupStream();

        /// <summary>
        /// Creates a setup stream setting the path to the base of the card.
        /// </summary>
        /// <param name="setup">The setup being saved to the card. This plays a role in determining the naming of the new setup file.</param>
        /// <returns>ISetupStream</returns>
        ISetupStream CreateSetupStream(ISetup setup);

        /// <summary>
        /// Retrieves a stream to perform spatial actions for global AB curves.
        /// </summary>
        /// <returns>IGlobalABCurveStream</returns>
        IGlobalABCurveStream CreateGlobalABCurveStream();

        /// <summary>
        /// Retrieves a stream to perform spatial actions for field AB curves.
        /// </summary>
        /// <param name="field">The field the spatial action(s) are applied to.</param>
        /// <returns>IFieldABCurveStream</returns>
        IFieldABCurveStream CreateFieldABCurveStream(IField field);

        /// <summary>
        /// Retrieves an IFieldExportStream. If passing in a different card, be sure to call SetCardPath again to make sure it is in synch.
        /// </summary>
        /// <param name="field">The field that is of interest.</param>
        /// <returns>IFieldExportStream</returns>
        IFieldExportStream CreateFieldExportStream(IField field);

        /// <summary>
        /// Retrieves a stream to perform spatial actions for prescriptions. Usually these actions are initiated after setup is done. (Exporting)
        /// Call this function when you already know the id of the field (i.e. not using CreateSetup)
        /// </summary>
        /// <param name="fieldId">The id of the field the spatial action will be done upon</param>
        /// <returns>IFieldExportStream</returns>
        IFieldExportStream CreateFieldExportStream(Guid fieldId);

        /// <summary>
        /// Retrieves a stream to perform spatial actions for drainage.
        /// </summary>
        IFieldImportExportStream CreateFieldImportExportStream(IField field);

        /// <summary>
        /// Retrieves a stream to perform spatial actions for field flags - will work field import field export.
        /// </summary>
        /// <param name="field">The field the spatial action(s) are applied to.</param>
        /// <param name="flags">The flags of interest.</param>
        /// <returns>IFieldFlagStream</returns>
        IFieldFlagStream CreateFieldFlagStream(IField field, IList<IFlag> flags);

        /// <summary>
        /// Retrieves a stream to perform surface water management spatial actions for a field.
        /// </summary>
        ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(IField field);

        /// <summary>
        /// Retrieves a stream to perform global spatial actions.
        /// </summary>
        /// <returns>IGlobalStream</returns>
        IGlobalStream CreateGlobalStream();

        /// <summary>
        /// Retrieves a ILoadStream to perform data and setup actions upon loading setups. (Loading)
        /// </summary>
        /// <returns>ILoadStream</returns>
        ILoadStream CreateLoadStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);

        /// <summary>
        /// Creates the model that represents all files on the card
        /// </summary>
        RcdCardModel CreateCardModel();

        /// <summary>
        /// Creates the object model for a setup file.  This can then be loaded into another card etc just by updating the file name.
        /// </summary>
        /// <returns>ISetup</returns>
        ISetup CreateSetup();

        /// <summary>
        /// Defines the seed for when a new job has a seed product assigned to it.
        /// </summary>
        IDefaultSeedLot CreateDefaultSeedLot();

        /// <summary>
        /// Data model that holds data about the amount of volume on the seed bed
        /// </summary>
        ISeedWeight CreateSeedWeight();

        /// <summary>
        /// Creates a brand with a new guid
        /// </summary>
        IBrand CreateBrand(string name);

        /// <summary>
        /// Creates a brand based on the passed in guid
        /// </summary>
        IBrand CreateBrand(Guid id, string name);

        /// <summary>
        /// Creates an operator with a new guid
        /// </summary>
        IOperator CreateOperator(string name);

        /// <summary>
        /// Creates an operator based on the passed in guid
        /// </summary>
        IOperator CreateOperator(Guid id, string name);

        /// <summary>
        /// Creates a product mix with a new guid
        /// </summary>
        IProductMix CreateProductMix(string name, VariableNumber solutionRate, IList<IProductMixComponent> productComponents);

        /// <summary>
        /// Creates a product mix based on the passed in guid
        /// </summary>
        IProductMix CreateProductMix(Guid id, string name, VariableNumber solutionRate, IList<IProductMixComponent> productComponents);

        /// <summary>
        /// Creates a product mix component 
        /// </summary>
        IProductMixComponent CreateProductMixComponent(IProduct product, VariableNumber solutionRate);

        /// <summary>
        /// Creates a product mix carrier monitor component 
        /// </summary>
        IProductMixCarrier CreateProductMixCarrier(IProduct product);

        /// <summary>
        /// Creates a client with a new guid
        /// </summary>
        IClient CreateClient(string name);

        /// <summary>
        /// Creates a client based on the passed in guid
        /// </summary>
        IClient CreateClient(Guid id, string name);

        /// <summary>
        /// Creates a farm with a new guid
        /// </summary>
        IFarm CreateFarm(string name, IClient client);

        /// <summary>
        /// Creates a farm based on the passed in guid
        /// </summary>
        IFarm CreateFarm(Guid id, string name, IClient client);

        /// <summary>
        /// Creates a field with a new guid
        /// </summary>
        IField CreateField(string name, IFarm farm, VariableNumber area);

        /// <summary>
        /// Creates a field based on the passed in guid
        /// </summary>
        IField CreateField(Guid id, string name, IFarm farm, VariableNumber area);

        /// <summary>
        /// Creates a task with a new guid
        /// </summary>
        ITask CreateTask(string name);

        /// <summary>
        /// Creates a task based on the passed in guid
        /// </summary>
        ITask CreateTask(Guid id, string name);

        /// <summary>
        /// Creates a job with a new guid
        /// </summary>
        IJob CreateJob(string name, IJobTask task, IJobFieldDefinition fieldDefinition);

        /// <summary>
        /// Creates a job based on the passed in guid
        /// </summary>
        IJob CreateJob(Guid id, string name, IJobTask task, IJobFieldDefinition fieldDefinition);

        /// <summary>
        /// Creates a job with a new guid
        /// </summary>
        IJob CreateJob(string name, IJobTask task, IList<IJobFieldDefinition> fieldDefinitions);

        /// <summary>
        /// Creates a job based on the passed in guid
        /// </summary>
        IJob CreateJob(Guid id, string name, IJobTask task, IList<IJobFieldDefinition> fieldDefinitions);

        /// <summary>
        /// Creates a job task with a new guid
        /// </summary>
        IJobTask CreateJobTask(string name);

        /// <summary>
        /// Creates a job task based on the passed in guid
        /// </summary>
        IJobTask CreateJobTask(Guid id, string name);

        /// <summary>
        /// Creates a Operation tagging an operation with an id/group
        /// </summary>
        /// <param name="id">Tag signifying what activity this operation is giving the seed product for a given rate (OptiPlant,Xarvio,Manual)</param>
        /// <param name="groupId">Id of a group, used to fully shape the operation.</param>
        /// <returns>A new IOperation</returns>
        IOperation CreateOperation(int id, int groupId, OperationType type);

        /// <summary>
        /// Creates an IOperationalValue representing a defined type value
        /// </summary>
        IOperationalValue CreateOperationalValue(DefinedTypeValue val);

        /// <summary>
        /// Creates an IOperationalValue representing a variable number
        /// </summary>
        IOperationalValue CreateOperationalValue(VariableNumber val);

        /// <summary>
        /// Creates an IOperationalValue representing a user defined type instance
        /// </summary>
        IOperationalValue CreateOperationalValue(IUserDefinedTypeInstance val);

        /// <summary>
        /// Creates a JobFieldDefinition
        /// </summary>
        IJobFieldDefinition CreateJobFieldDefinition(IField field, int fieldSequence, VariableNumber plannedFieldArea);

        /// <summary>
        /// Creates a JobRxLayerReference
        /// </summary>
        IJobPrescriptionLayerReference CreateJobRxLayerReference(Guid rxId, String rxRepresentation, int operationId);

        /// <summary>
        /// Creates an implement with a new guid
        /// </summary>
        IImplement CreateImplement(string name, string serialNumber, IImplementType type);

        /// <summary>
        /// Creates an implement based on the passed in guid
        /// </summary>
        IImplement CreateImplement(Guid id, string name, string serialNumber, IImplementType type);

        /// <summary>
        /// Creates an implement type with a new guid
        /// </summary>
        IImplementType CreateImplementType(string name);

        /// <summary>
        /// Creates an implement type based on the passed in guid
        /// </summary>
        IImplementType CreateImplementType(Guid id, string name);

        /// <summary>
        /// Creates a machine with a new guid
        /// </summary>
        IMachine CreateMachine(string name, string serialNumber, IMachineType type);

        /// <summary>
        /// Creates a machine based on the passed in guid
        /// </summary>
        IMachine CreateMachine(Guid id, string name, string serialNumber, IMachineType type);

        /// <summary>
        /// Creates an machine type with a new guid
        /// </summary>
        IMachineType CreateMachineType(string name);

        /// <summary>
        /// Creates an machine type based on the passed in guid
        /// </summary>
        IMachineType CreateMachineType(Guid id, string name);

        /// <summary>
        /// Creates an UDT with a new guid
        /// </summary>
        IUserDefinedType CreateUserDefinedType(string name);

        /// <summary>
        /// Creates an UDT based on the passed in guid
        /// </summary>
        IUserDefinedType CreateUserDefinedType(Guid id, string name);

        /// <summary>
        /// Creates an UDT with a new guid that has a parent
        /// </summary>
        IUserDefinedType CreateUserDefinedType(string name, IUserDefinedType parent);

        /// <summary>
        /// Creates an UDT based on the passed in guid that has a parent
        /// </summary>
        IUserDefinedType CreateUserDefinedType(Guid id, string name, IUserDefinedType parent);

        /// <summary>
        /// Creates an UDTInstance with a new guid
        /// </summary>
        IUserDefinedTypeInstance CreateUserDefinedTypeInstance(string name);

        /// <summary>
        /// Creates an UDTInstance based on the passed in guid
        /// </summary>
        IUserDefinedTypeInstance CreateUserDefinedTypeInstance(Guid id, string name);

        /// <summary>
        /// Creates a Crop with a legacyTag of 0
        /// </summary>
        ICrop CreateCrop(int id, string name);

        /// <summary>
        /// Creates a Crop with a LegacyTag value
        /// </summary>
        ICrop CreateCrop(int id, int legacyTag, string name);

        /// <summary>
        /// Creates a Crop Variety with a new guid
        /// </summary>
        ICropVariety CreateCropVariety(string name);

        /// <summary>
        /// Creates a Crop Variety based on a passed in guid
        /// </summary>
        ICropVariety CreateCropVariety(Guid id, string name);

        /// <summary>
        /// Creates a chemical type with a new guid.
        /// </summary>
        IProductType CreateChemicalType(string name);

        /// <summary>
        /// Creates a chemical type with a guid id
        /// </summary>
        IProductType CreateChemicalType(Guid id, string name);

        /// <summary>
        /// Creates a fertilizer type with a new guid.
        /// </summary>
        IProductType CreateFertilizerType(string name);

        /// <summary>
        /// Creates a fertilizer type with a guid id
        /// </summary>
        IProductType CreateFertilizerType(Guid id, string name);

        /// <summary>
        /// Creates a chemical with a new guid.
        /// </summary>
        IChemical CreateChemical(string name, IProductType chemicalType);

        /// <summary>
        /// Creates a chemical with a guid id
        /// </summary>
        IChemical CreateChemical(Guid id, string name, IProductType chemicalType);

        /// <summary>
        /// Creates a fertilizer with a new guid.
        /// </summary>
        IFertilizer CreateFertilizer(string name, IProductType fertilizerType);

        /// <summary>
        /// Creates a fertilzier with a guid id
        /// </summary>
        IFertilizer CreateFertilizer(Guid id, string name, IProductType fertilizerType);

        /// <summary>
        /// Creates a flag with a new guid.
        /// </summary>
        IFlag CreateFlag(string name);

        /// <summary>
        /// Creates a flag with a guid id
        /// </summary>
        IFlag CreateFlag(Guid id, string name);

        /// <summary>
        /// Creates a Setup Machine Model.
        /// </summary>
        IMachineModel CreateMachineModel(string name, int modelId, IMachineType machineType);

        /// <summary>
        /// Creates a Setup Machine Model.
        /// </summary>
        IMachineModel CreateMachineModel(Guid id, string name, int modelId, IMachineType machineType);

        /// <summary>
        /// Creates a Setup MachineDefinition.
        /// </summary>
        IMachineDefinition CreateMachineDefinition();

        /// <summary>
        /// Creates an MachineSettings
        /// </summary>
        IMachineSettings CreateMachineSettings(IMachineOffsets offsets);

        /// <summary>
        /// Creates an MachineOffsets
        /// </summary>
        IMachineOffsets CreateMachineOffsets(VariableNumber receiverOffset, VariableNumber gpsToNonSteeringAxleOffset);

        /// <summary>
        /// Creates a Machine Automation Settings
        /// </summary>
        IMachineAutomationSettings CreateMachineAutomationSettings(VariableNumber turnRadius, Byte turnSensitivity);

        /// <summary>
        /// Creates an Connection Distance
        /// </summary>
        IConnectionDistance CreateConnectionDistance(DefinedTypeValue connType, VariableNumber nonSteeringAxleToConnOffset);

        /// <summary>
        /// Creates a Setup Implement Model.
        /// </summary>
        IImplementModel CreateImplementModel(string name, int modelId, IImplementType implementType);

        /// <summary>
        /// Creates a Setup Implement Model.
        /// </summary>
        IImplementModel CreateImplementModel(Guid id, string name, int modelId, IImplementType implementType);

        /// <summary>
        /// Creates a Setup ImplementDefinition.
        /// </summary>
        IImplementDefinition CreateImplementDefinition();

        /// <summary>
        /// Creates an ImplementSettings
        /// </summary>
        IImplementSettings CreateImplementSettings(IImplementOffsets offsets, IDistanceChoice implementWidth, VariableNumber physicalImplementWidth, IDistanceChoice trackSpacing);

        /// <summary>
        /// Creates an ImplementOffsets
        /// </summary>
        IImplementOffsets CreateImplementOffsets(IReferencePoint controlPoint, VariableNumber implementLength, VariableNumber frontOffset);

        /// <summary>
        /// Creates an Implement Automation Settings
        /// </summary>
        IImplementAutomationSettings CreateImplementAutomationSettings(DefinedTypeValue headlandCoverageSetting, DefinedTypeValue passableCoverageSetting, VariableNumber turnRadius, IImplementBoundarySequences boundarySequences);

        /// <summary>
        /// Creates an Implement Boundary Sequences
        /// </summary>
        IImplementBoundarySequences CreateImplementBoundarySequences();

        /// <summary>
        /// Creates an Boundary Sequence
        /// </summary>
        IBoundarySequence CreateBoundarySequence();

        /// <summary>
        /// Creates an Sequence
        /// </summary>
        ISequence CreateSequence(string name);

        /// <summary>
        /// Creates an Sequence with GUID
        /// </summary>
        ISequence CreateSequence(Guid id, string name);

        /// <summary>
        /// Creates a Setup FunctionDefinition.
        /// </summary>
        IFunctionDefinition CreateFunctionDefinition();

        /// <summary>
        /// Creates a Setup DistanceChoice from a VariableNumber variable distance
        /// </summary>
        IDistanceChoice CreateDistance(VariableNumber variableDistance);

        /// <summary>
        /// Creates a Setup DistanceChoice from a Setup RowDistance
        /// </summary>
        IDistanceChoice CreateDistance(IRowDistance rowDistance);

        /// <summary>
        /// Creates a Setup RowDistance
        /// </summary>
        IRowDistance CreateRowDistance(VariableNumber numRows, VariableNumber rowWidth);

        /// <summary>
        /// Creates a Setup ReferencePoint
        /// </summary>
        IReferencePoint CreateRefPoint(VariableNumber inlineOffset, VariableNumber lateralOffset);

        /// <summary>
        /// Creates a Setup ReceiverPoint
        /// </summary>
        IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset, VariableNumber verticalToCuttingEdgeOffset);

        /// <summary>
        /// Creates a Setup ReceiverPoint with only inline and lateral
        /// </summary>
        IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset);

        /// <summary>
        /// Creates an IProductDetail
        /// </summary>
        IProductDetail CreateProductDetail(string name, ProductDetailType type, VariableNumber value);

        /// <summary>
        /// Creates an IProductDetail
        /// </summary>
        IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, VariableNumber value);

        /// <summary>
        /// Creates an IProductDetail
        /// </summary>
        IProductDetail CreateProductDetail(string name, ProductDetailType type, bool value);

        /// <summary>
        /// Creates an IProductDetail
        /// </summary>
        IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, bool value);

        /// <summary>
        /// Creates an Tank Fill Calculator Mix with new GUID
        /// </summary>
        ITankFillCalculatorMix CreateTankFillCalculatorMix();

        /// <summary>
        /// Creates an Tank Fill Calculator Mix with passed in GUID
        /// </summary>
        ITankFillCalculatorMix CreateTankFillCalculatorMix(Guid id);

        /// <summary>
        /// Creates an IJobNote
        /// </summary>
        IJobNote CreateJobNote(string content);

        /// <summary>
        /// Creates an IJobNote with a guid
        /// </summary>
        IJobNote CreateJobNote(Guid id, string content);

        /// <summary>
        /// Creates an IProductTransport
        /// </summary>
        IProductTransport CreateProductTransport(TransportProductClass productClass, IBrandedEntity product);

        /// <summary>
        /// Overload of CreateProductTransport for a product mix instead of a single IBrandedEntity
        /// product. Both overloads take the same TransportProductClass first, so a call binds by
        /// the type of the second argument. Passing a value typed as both would be ambiguous.
        /// </summary>
        IProductTransport CreateProductTransport(TransportProductClass productClass, IProductMix productMix);

        /// <summary>
        /// Creates an IOtherTransport
        /// </summary>
        IOtherTransport CreateOtherTransport(IUserDefinedTypeInstance udtInstance);

        /// <summary>
        /// Creates an IProductInfo
        /// </summary>
        IProductInfo CreateProductInfo(Guid productId, VarietyColor color, IList<IOperationRowRange> rows);

        /// <summary>
        /// Creates an IOperationRowRange
        /// </summary>
        IOperationRowRange CreateOperationRowRange(int startRowIndex, int endRowIndex);

        /// <summary>
        /// Creates an IABCurve
        /// </summary>
        IABCurve CreateABCurve(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Creates an IABCurve
        /// </summary>
        IABCurve CreateABCurve(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Both values are ints. The interface states no unit or range for tramOffset and
        /// tramSpacing, so callers must match whatever the implementation and card format expect.
        /// </summary>
        ITramLineAttribute CreateTramLineAttribute(int tramOffset, int tramSpacing);

        /// <summary>
        /// Creates an ABLineSpatialProjection
        /// </summary>
        IABLineSpatialProjection CreateABLineSpatialProjection(ISpatialProjectionReferencePoint referencePoint, ProjectionType projectionType);

        /// <summary>
        /// Creates an ABLineSpatialProjectionReferencePoint
        /// </summary>
        ISpatialProjectionReferencePoint CreateABLineSpatialProjectionReferencePoint(VariableNumber elevation);

        /// <summary>
        /// Creates an IABLine
        /// </summary>
        IABLine CreateABLine(string name, IAPoint a, IBPoint b, DefinedTypeValue saveMethod, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Creates an IABLine
        /// </summary>
        IABLine CreateABLine(Guid id, string name, IAPoint a, IBPoint b, DefinedTypeValue saveMethod, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Creates an IBenchmarkElevation
        /// </summary>
        IBenchmarkElevation CreateBenchmarkElevation(string name, DateTime recordedDate, IPoint controlPoint, VariableNumber elevation);

        /// <summary>
        /// Creates an IBenchmarkElevation
        /// </summary>
        IBenchmarkElevation CreateBenchmarkElevation(Guid id, string name, DateTime recordedDate, IPoint controlPoint, VariableNumber elevation);

        /// <summary>
        /// Creates an IBoundary
        /// </summary>
        IBoundary CreateBoundary(BoundaryType type, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates an IBoundary
        /// </summary>
        IBoundary CreateBoundary(Guid id, BoundaryType type, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates an IBoundary
        /// </summary>
        IBoundary CreateBoundary(BoundaryType type, IField field, IMBR mbr);

        /// <summary>
        /// Creates an IBoundary
        /// </summary>
        IBoundary CreateBoundary(Guid id, BoundaryType type, IField field, IMBR mbr);

        /// <summary>
        /// Create an IBoundaryAttribute
        /// </summary>
        IBoundaryAttribute CreateBoundaryAttribute(bool isExterior);

        /// <summary>
        /// Create an IBoundaryAttribute
        /// </summary>
        IBoundaryAttribute CreateBoundaryAttribute(Int32 id, bool isExterior);

        /// <summary>
        /// Creates an IHeadland with only exterior offset
        /// </summary>
        IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset);

        /// <summary>
        /// Creates an IHeadland with exterior and interior offset
        /// </summary>
        IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset, VariableNumber interiorOffset);

        /// <summary>
        /// Creates an IHeadland with only exterior offset
        /// </summary>
        IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset);

        /// <summary>
        /// Creates an IHeadland with exterior and interior offset
        /// </summary>
        IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset, VariableNumber interiorOffset);

        /// <summary>
        /// Creates an ICircleTrack
        /// </summary>
        ICircleTrack CreateCircleTrack(string name, IPoint centerPoint, DefinedTypeValue saveMethod, VariableNumber radiusOffset, VariableNumber radialHeading, VariableNumber radialShift);

        /// <summary>
        /// Creates an ICircleTrack
        /// </summary>
        ICircleTrack CreateCircleTrack(Guid id, string name, IPoint centerPoint, DefinedTypeValue saveMethod, VariableNumber radiusOffset, VariableNumber radialHeading, VariableNumber radialShift);

        /// <summary>
        /// Creates an IContourData
        /// </summary>
        IContourData CreateContourData(IMBR mbr, VariableRepresentationColumn elevationColumn);

        /// <summary>
        /// Creates an IContourData
        /// </summary>
        IContourData CreateContourData(Guid id, IMBR mbr, VariableRepresentationColumn elevationColumn);

        /// <summary>
        /// Creates a curved track line
        /// </summary>
        ICurvedTrackLine CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Creates a curved track line
        /// </summary>
        ICurvedTrackLine CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name);

        /// <summary>
        /// Creates a depression map
        /// </summary>
        IDepressionMap CreateDepressionMap(IMBR mbr, string classColumnName);

        /// <summary>
        /// Creates a depression map
        /// </summary>
        IDepressionMap CreateDepressionMap(Guid id, IMBR mbr, string classColumnName);

        /// <summary>
        /// Creates a ditch data
        /// </summary>
        IDitchData CreateDitchData(IMBR mbr, Guid trackId);

        /// <summary>
        /// Creates a ditch data
        /// </summary>
        IDitchData CreateDitchData(Guid id, IMBR mbr, Guid trackId);

        /// <summary>
        /// Creates a ditch track
        /// </summary>
        IDitchTrack CreateDitchTrack(IMBR mbr, ISpatialPoint refPoint);

        /// <summary>
        /// Creates a ditch track
        /// </summary>
        IDitchTrack CreateDitchTrack(Guid id, IMBR mbr, ISpatialPoint refPoint);

        /// <summary>
        /// Create an IDitchTrackData
        /// </summary>
        IDitchTrackData CreateDitchTrackData(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Create an IDitchTrackData
        /// </summary>
        IDitchTrackData CreateDitchTrackData(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Create an IDrainageMap
        /// </summary>
        IDrainageMap CreateDrainageMap(IMBR mbr);

        /// <summary>
        /// Create an IDrainageMap
        /// </summary>
        IDrainageMap CreateDrainageMap(Guid id, IMBR mbr);

        /// <summary>
        /// Create an DrainDesign
        /// </summary>
        IDrainDesign CreateDrainDesign(IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, IDitchData ditchData, Guid ditchTrackId);

        /// <summary>
        /// Create an DrainDesign
        /// </summary>
        IDrainDesign CreateDrainDesign(Guid id, IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, IDitchData ditchData, Guid ditchTrackId);

        /// <summary>
        /// Create an DrainDesign
        /// </summary>
        IDrainDesign CreateDrainDesign(IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, Guid ditchDataId, Guid ditchTrackId);

        /// <summary>
        /// Create an DrainDesign
        /// </summary>
        IDrainDesign CreateDrainDesign(Guid id, IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, Guid ditchDataId, Guid ditchTrackId);

        /// <summary>
        /// Creates a FlagSessionLayer
        /// </summary>
        IFlagSessionLayer CreateFlagSessionLayer(Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates a FlagSessionLayer
        /// </summary>
        IFlagSessionLayer CreateFlagSessionLayer(Guid id, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Create an ILeveeTrack
        /// </summary>
        ILeveeTrack CreateLeveeTrack(IMBR mbr, ISpatialPoint refPoint);

        /// <summary>
        /// Create an ILeveeTrack
        /// </summary>
        ILeveeTrack CreateLeveeTrack(Guid id, IMBR mbr, ISpatialPoint refPoint);

        /// <summary>
        /// Create an ILeveeTrackData
        /// </summary>
        ILeveeTrackData CreateLeveeTrackData(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Create an ILeveeTrackData
        /// </summary>
        ILeveeTrackData CreateLeveeTrackData(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Creates an IMBR
        /// </summary>
        IMBR CreateMBR(double north, double south, double east, double west);

        /// <summary>
        /// Creates an IMBR
        /// </summary>
        IMBR CreateMBR(string sourceUom, string targetUom, double north, double south, double east, double west);

        /// <summary>
        /// Creates an IAPoint
        /// </summary>
        IAPoint CreateAPoint(double longitude, double latitude);

        /// <summary>
        /// Creates an IBPoint
        /// </summary>
        IBPoint CreateBPoint(double longitude, double latitude);

        /// <summary>
        /// Creates a SpatialPoint
        /// </summary>
        ISpatialPoint CreateSpatialPoint(double longitude, double latitude);

        /// <summary>
        /// Creates a SpatialPoint
        /// </summary>
        ISpatialPoint CreateSpatialPoint(VariableNumber longitude, VariableNumber latitude);

        /// <summary>
        /// Creates an IRxLayer
        /// </summary>
        IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates an IRxLayer
        /// </summary>
        IPrescriptionLayer CreateRxLayer(Guid id, string name, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates an IRxLayer
        /// </summary>
        IPrescriptionLayer CreateRxLayer(string name, IField field, IMBR mbr);

        /// <summary>
        /// Creates an IRxLayer
        /// </summary>
        IPrescriptionLayer CreateRxLayer(Guid id, string name, IField field, IMBR mbr);

        /// <summary>
        /// Creates rx data
        /// </summary>
        IPrescriptionData CreateRxData(string dataPlaneId, IBrandedEntity product, PrescriptionType type);

        /// <summary>
        /// Creates rx data
        /// </summary>
        IPrescriptionData CreateRxData(string dataPlaneId, Guid productId, PrescriptionType type);

        /// <summary>
        /// Creates reference data
        /// </summary>
        IReferenceData CreateReferenceData(string dataPlaneId);

        /// <summary>
        /// Creates a reference layer
        /// </summary>
        IReferenceLayer CreateReferenceLayer(string name, IField field, IMBR mbr);

        /// <summary>
        /// Creates a reference layer
        /// </summary>
        IReferenceLayer CreateReferenceLayer(Guid id, string name, IField field, IMBR mbr);

        /// <summary>
        /// Creates a reference layer
        /// </summary>
        IReferenceLayer CreateReferenceLayer(string name, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates a reference layer
        /// </summary>
        IReferenceLayer CreateReferenceLayer(Guid id, string name, Guid fieldId, IMBR mbr);

        /// <summary>
        /// Creates background image
        /// </summary>
        IBackgroundImage CreateBackgroundImage(Bitmap backgroundImage, IBackgroundImageRangedLegends backgroundImageLegends);

        /// <summary>
        /// Creates background image
        /// </summary>
        IBackgroundImage CreateBackgroundImage(Bitmap backgroundImage, IBackgroundImageStringLegends backgroundImageLegends);

        /// <summary>
        /// Creates background image ranged legends
        /// </summary>
        IBackgroundImageRangedLegends CreateBackgroundImageRangedLegends();

        /// <summary>
        /// Creates background image string legends
        /// </summary>
        IBackgroundImageStringLegends CreateBackgroundImageStringLegends();

        /// <summary>
        /// Creates background image ranged legend
        /// </summary>
        IBackgroundImageRangedLegend CreateBackgroundImageRangedLegend(RcdColor color, double minimumValue, double maximumValue, UnitOfMeasure unitOfMeasure);

        /// <summary>
        /// Creates background image string legend
        /// </summary>
        IBackgroundImageStringLegend CreateBackgroundImageStringLegend(RcdColor color, string legendText);

        /// <summary>
        /// Create an ISurveyData
        /// </summary>
        ISurveyData CreateSurveyData(IMBR mbr);

        /// <summary>
        /// Create an ISurveyData
        /// </summary>
        ISurveyData CreateSurveyData(Guid id, IMBR mbr);

        /// <summary>
        /// Creates a variety data model
        /// </summary>
        IVarietyData CreateVarietyData(IDictionary<Guid, Byte> productAliasMap);

        /// <summary>
        /// Creates a variety locator layer
        /// </summary>
        IVarietyLocatorLayer CreateVarietyLocatorLayer(IMBR mbr, IVarietyData varietyData);

        /// <summary>
        /// Creates a variety locator layer
        /// </summary>
        IVarietyLocatorLayer CreateVarietyLocatorLayer(Guid id, IMBR mbr, IVarietyData varietyData);

        /// <summary>
        /// Creates an ImplementModel based on the type passed in
        /// </summary>
        IImplementModel CreateOutOfBoxImplementModel(ImplementModel type);

        /// <summary>
        /// Creates an MachineModel based on the type passed in
        /// </summary>
        IMachineModel CreateOutOfBoxMachineModel(MachineModel type);

        /// <summary>
        /// Creates an ImplementType based on the type passed in
        /// </summary>
        IImplementType CreateOutOfBoxImplementType(ImplementType type);

        /// <summary>
        /// Creates an MachineType based on the type passed in
        /// </summary>
        IMachineType CreateOutOfBoxMachineType(MachineType type);

        /// <summary>
        /// Creates an UDT for Tillage Type
        /// (include instances sets all of the instances read only)
        /// </summary>
        IUserDefinedType CreateOutOfBoxTillageType(Boolean includeInstances);

        /// <summary>
        /// Creates an UDT Instance for Tillage Type based on the type passed in
        /// </summary>
        IUserDefinedTypeInstance CreateOutOfBoxTillageTypeInstance(TillageType type);

        /// <summary>
        /// Creates an UDT for Tillage Practice
        /// (include instances sets all of the instances read only)
        /// </summary>
        IUserDefinedType CreateOutOfBoxTillagePractice(Boolean includeInstances);

        /// <summary>
        /// Creates an UDT Instance for Tillage Practice based on the type passed in
        /// </summary>
        IUserDefinedTypeInstance CreateOutOfBoxTillagePracticeInstance(TillagePractice type);

        /// <summary>
        /// Creates an UDT for Load Cart Type
        /// (include instances sets all of the instances read only)
        /// </summary>
        IUserDefinedType CreateOutOfBoxLoadCartType(Boolean includeInstances);

        /// <summary>
        /// Creates an UDT Instance for Load Cart Type based on the type passed in
        /// </summary>
        IUserDefinedTypeInstance CreateOutOfBoxLoadCartTypeInstance(LoadCartType type);

        /// <summary>
        /// Creates an UDT for ResidueManagement Type
        /// (include instances sets all of the instances read only)
        /// </summary>
        IUserDefinedType CreateOutOfBoxResidueManagementType(Boolean includeInstances);

        /// <summary>
        /// Creates an UDT Instance for ResidueManagement Type based on the type passed in
        /// </summary>
        IUserDefinedTypeInstance CreateOutOfBoxResidueManagementTypeInstance(ResidueManagementType type);

        /// <summary>
        /// Creates an out of the box other type
        /// </summary>
        IUserDefinedType CreateOutOfBoxOtherType();

        /// <summary>
        /// Creates an out of the box Transport type
        /// </summary>
        IUserDefinedType CreateOutOfBoxTransportType();

        /// <summary>
        /// Creates an out of the box Baling type
        /// </summary>
        IUserDefinedType CreateOutOfBoxBalingType();

        /// <summary>
        /// Creates an out of the box Conditioning type
        /// </summary>
        IUserDefinedType CreateOutOfBoxConditioningType();

        /// <summary>
        /// Creates an out of the box Miscellaneous type
        /// </summary>
        IUserDefinedType CreateOutOfBoxMiscellaneousType();

        /// <summary>
        /// Creates an out of the box Mowing type
        /// </summary>
        IUserDefinedType CreateOutOfBoxMowingType();

        /// <summary>
        /// Creates an out of the box Scouting type
        /// </summary>
        IUserDefinedType CreateOutOfBoxScoutingType();

        /// <summary>
        /// Creates an out of the box Soil Sampling type
        /// </summary>
        IUserDefinedType CreateOutOfBoxSoilSamplingType();

        /// <summary>
        /// Creates a chemical type based on type passed in
        /// </summary>
        IProductType CreateOutOfBoxChemicalType(ChemicalType type);

        /// <summary>
        /// Creates a fertilizer type based on type passed in
        /// </summary>
        IProductType CreateOutOfBoxFertilizerType(FertilizerType type);

        /// <summary>
        /// Creates a chemical based on type passed in
        /// </summary>
        IChemical CreateOutOfBoxChemical(CarrierType type);

        /// <summary>
        /// Creates a flag based on type passed in
        /// </summary>
        IFlag CreateOutOfBoxFlag(Flags type);

        /// <summary>
        /// Creates the out of box carrier chemicals
        /// </summary>
        IList<IChemical> CreateOutOfBoxCarrierChemicals();

        /// <summary>
        /// Creates the out of box ImplementModels
        /// </summary>
        IList<IImplementModel> CreateOutOfBoxImplementModels();

        /// <summary>
        /// Creates the out of box MachineModels
        /// </summary>
        IList<IMachineModel> CreateOutOfBoxMachineModels();

        /// <summary>
        /// Creates the out of box ImplementTypes
        /// </summary>
        IList<IImplementType> CreateOutOfBoxImplementTypes();

        /// <summary>
        /// Creates the out of box MachineTypes
        /// </summary>
        IList<IMachineType> CreateOutOfBoxMachineTypes();

        /// <summary>
        /// Creates the out of box Tillage Types instances
        /// </summary>
        IList<IUserDefinedTypeInstance> CreateOutOfBoxTillageTypeInstances();

        /// <summary>
        /// Creates the out of box Tillage Practice Instances
        /// </summary>
        IList<IUserDefinedTypeInstance> CreateOutOfBoxTillagePracticeInstances();

        /// <summary>
        /// Creates the out of box Load Cart Type Instances
        /// </summary>
        IList<IUserDefinedTypeInstance> CreateOutOfBoxLoadCartTypeInstances();

        /// <summary>
        /// Creates the out of box Residue Management Type Instances
        /// </summary>
        IList<IUserDefinedTypeInstance> CreateOutOfBoxResidueManagementTypeInstances();

        /// <summary>
        /// Creates the out of box chemical values.
        /// </summary>
        IList<IProductType> CreateOutOfBoxChemicalTypes();

        /// <summary>
        /// Creates the out of box fertilzier values.
        /// </summary>
        IList<IProductType> CreateOutOfBoxFertilizerTypes();

        /// <summary>
        /// Creates the out of box flags to be used for scouting.
        /// </summary>
        IList<IFlag> CreateOutOfBoxFlags();

        /// <summary>
        /// The only settable property on the contract. Every other member here is read-only, so
        /// these values can change only through the implementation or SetCardPath.
        /// </summary>
        GlobalVersionFile GlobalVersionFile { get; set; }
        /// <summary>
        /// Card base path used by the path-less stream creators. SetCardPath is the only member on
        /// this contract that changes it.
        /// </summary>
        String CardPath { get; }
        /// <summary>
        /// Read-only identifier with no setter here. Any change must come from the implementation.
        /// </summary>
        Guid HostID { get; }
        /// <summary>
        /// Read-only identifier, exposed the same way as HostID.
        /// </summary>
        Guid AppID { get; }
        /// <summary>
        /// Display description held by the creator. It has the same type as the currentDisplayInfo
        /// argument the explicit-path stream creators take.
        /// </summary>
        DisplayInfo DisplayInfo { get; }
        /// <summary>
        /// Exposed read-only. Callers cannot switch it through this contract.
        /// </summary>
        Boolean ThrowLicensingErrors { get; }
        /// <summary>
        /// Read-only flag exposed alongside DisplayInfo and GlobalVersionFile. This contract gives
        /// no way to set it.
        /// </summary>
        Boolean IsCompatible { get; }

        /// <summary>
        /// From here to CreateFuelDiaryStream, each stream creator takes an explicit cardPath,
        /// filePath and DisplayInfo instead of relying on CardPath and DisplayInfo. They mirror
        /// CreateLoadStream's signature. Some overloads share a name with path-less members above
        /// (CreateSetupStream, CreateFieldExportStream, CreateFieldFlagStream,
        /// CreateSurfaceWaterManagementStream, CreateGlobalStream, CreateFieldImportExportStream),
        /// so a call with three string/DisplayInfo arguments binds here. Log, tank fill, transport
        /// log and fuel diary streams exist only in this explicit-path form.
        /// </summary>
        ISetupStream CreateSetupStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        ILogStream CreateLogStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        /// <summary>
        /// Named CreateAbCurveGlobalStream rather than CreateGlobalABCurveStream, so it is a
        /// separate member, not an overload of the path-less creator. It returns the same
        /// IGlobalABCurveStream type.
        /// </summary>
        IGlobalABCurveStream CreateAbCurveGlobalStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        /// <summary>
        /// Named CreateAbCurveFieldStream, distinct from CreateFieldABCurveStream(IField). The
        /// field is identified through filePath here rather than by an IField argument.
        /// </summary>
        IFieldABCurveStream CreateAbCurveFieldStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        /// <summary>
        /// Same name and return type as CreateFieldExportStream(IField) and
        /// CreateFieldExportStream(Guid). Overload resolution picks this one only for the (string,
        /// string, DisplayInfo) argument list.
        /// </summary>
        IFieldExportStream CreateFieldExportStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        /// <summary>
        /// Unlike CreateFieldFlagStream(IField, IList&lt;IFlag&gt;), this form takes no flag list.
        /// Any flags are not supplied up front by the caller.
        /// </summary>
        IFieldFlagStream CreateFieldFlagStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        IGlobalStream CreateGlobalStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        IFieldImportExportStream CreateFieldImportExportStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        ITankFillCalculatorStream CreateTankFillCalculatorStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        ITransportLogStream CreateTransportLogStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);
        IFuelDiaryStream CreateFuelDiaryStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);

        /// <summary>
        /// Creates an IFieldExportStream for global prescriptions. If passing in a different card, be sure to call SetCardPath again to make sure it is in synch.
        /// </summary>
        IFieldExportStream CreateGlobalRxStream(Guid fieldId, string name);

        /// <summary>
        /// Overload of CreateRxLayer(string, Guid, IMBR) with an extra usePrescriptionName flag. It
        /// returns the same IPrescriptionLayer type. Callers that need the name treated differently
        /// from the three-argument form pick this one; both overloads must stay, because removing
        /// either changes which one existing calls bind to.
        /// </summary>
        IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr, bool usePrescriptionName);

        /// <summary>
        /// Repoints the card base path used by the creator methods that take no path. Existing XML
        /// comments on CreateFieldExportStream and CreateGlobalRxStream say to call this again when
        /// switching to a different card. Without that call, the path-less stream creators keep
        /// using the previously set card. The createIfNeeded flag tells the implementation whether
        /// it may create the location when it is not already present.
        /// </summary>
        void SetCardPath(string cardPath, bool createIfNeeded);
        /// <summary>
        /// Both times are Doubles, and the interface gives no unit for them. The OperationType
        /// argument is the same enum that CreateOperation takes.
        /// </summary>
        ILookAheadTimes CreateLookAheadTimes(Double onTime, Double offTime, OperationType operationType);
    }
}
