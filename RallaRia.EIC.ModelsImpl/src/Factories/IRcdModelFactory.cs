using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Spatial;
using RallaRia.EIC.Models;
using System;
using System.Collections.Generic;
using System.Drawing;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.RepresentationSystem;
using RallaRia.Spatial;
using RallaRia.UnitSystem;
using RallaRia.EIC.SaveToCard;
using ChemicalType = RallaRia.EIC.Models.RCD.Enums.ChemicalType;
using FertilizerType = RallaRia.EIC.Models.RCD.Enums.FertilizerType;
using OperationType = RallaRia.EIC.Models.RCD.Enums.OperationType;
using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    // Declared inside the namespace so that it is found before the namespace RallaRia.EIC.ModelsImpl.RCD.
    using RCD = RallaRia.EIC.Models.RCD;

    /// <summary>
    /// Contract for building every data object a display card holds: streams, card models, setup
    /// records, map layers and the built-in default catalog entries. Callers should depend on this
    /// interface, not on a concrete factory, so that implementations can be swapped.
    /// </summary>
    public interface IRcdModelFactory
    {
        #region Streams

        /// <summary>
        /// Starts a setup stream with no setup passed in. The overload below starts from a given
        /// setup.
        /// </summary>
        RCD.Setup.ISetupStream CreateSetupStream();

        /// <summary>
        /// Overload that starts the stream from an existing setup instead of an empty one.
        /// </summary>
        RCD.Setup.ISetupStream CreateSetupStream(RCD.Setup.ISetup setup);

        /// <summary>
        /// AB curve stream not tied to any field.
        /// </summary>
        RCD.Spatial.IGlobalABCurveStream CreateGlobalABCurveStream();

        /// <summary>
        /// Each field gets its own AB curve stream. CreateGlobalABCurveStream above covers curves
        /// not tied to any field.
        /// </summary>
        RCD.Spatial.IFieldABCurveStream CreateFieldABCurveStream(RCD.Setup.IField field);

        /// <summary>
        /// Export stream for one field, passed as an object.
        /// </summary>
        RCD.Spatial.IFieldExportStream CreateFieldExportStream(RCD.Setup.IField field);

        /// <summary>
        /// Builds the export stream from a field id alone, for callers that hold only the key and
        /// not the IField object.
        /// </summary>
        RCD.Spatial.IFieldExportStream CreateFieldExportStream(Guid fieldId);

        /// <summary>
        /// Combined import and export stream for one field.
        /// </summary>
        RCD.Spatial.IFieldImportExportStream CreateFieldImportExportStream(RCD.Setup.IField field);

        /// <summary>
        /// The caller supplies the flag list to go with the field. This method does not gather the
        /// flags itself.
        /// </summary>
        IFieldFlagStream CreateFieldFlagStream(RCD.Setup.IField field, IList<RCD.Setup.IFlag> flags);

        /// <summary>
        /// Surface water management stream for one field.
        /// </summary>
        RCD.Spatial.ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(RCD.Setup.IField field);

        /// <summary>
        /// Stream with no field parameter.
        /// </summary>
        RCD.Spatial.IGlobalStream CreateGlobalStream();

        /// <summary>
        /// Takes the card path, file path and display info explicitly, rather than reading the
        /// CardPath and CurrentDisplayInfo properties. This lets a caller load from a location
        /// other than the factory's own card.
        /// </summary>
        RCD.Setup.ILoadStream CreateLoadStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo);

        #endregion Streams

        #region Cards

        /// <summary>
        /// Returns the concrete RcdCardModel class, while CreateRcdCardModel below returns the
        /// interface. Choose this one only when a caller needs members beyond IRcdCardModel.
        /// </summary>
        RCD.RcdCardModel CreateCardModel();

        /// <summary>
        /// Interface-typed counterpart of CreateCardModel.
        /// </summary>
        RCD.IRcdCardModel CreateRcdCardModel();

        #endregion

        #region Setup
        /// <summary>
        /// Factory method for <see cref="RCD.Setup.ISetup"/>
        /// </summary>
        /// <returns></returns>
        RCD.Setup.ISetup CreateSetup();
        /// <summary>
        /// Takes no arguments.
        /// </summary>
        RCD.Setup.IDefaultSeedLot CreateDefaultSeedLot();

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        RCD.Setup.ISeedWeight CreateSeedWeight();

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IBrand"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IBrand CreateBrand(string name);

        /// <summary>
        /// Throughout this interface, each pair of overloads differs only by a leading Guid id. Use
        /// the id form to recreate a record whose identity already exists, for example one read
        /// back from a card, so that references to that id stay valid.
        /// </summary>
        RCD.Setup.IBrand CreateBrand(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IOperator"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IOperator CreateOperator(string name);

        /// <summary>
        /// Id-taking overload of CreateOperator. The name is still mandatory.
        /// </summary>
        RCD.Setup.IOperator CreateOperator(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductMix"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="solutionRate">Mandatory field</param>
        /// <param name="productComponents">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IProductMix CreateProductMix(string name, VariableNumber solutionRate,
                                               IList<RCD.Setup.IProductMixComponent> productComponents);

        /// <summary>
        /// Id-taking overload of CreateProductMix. The name, the solution rate and the component
        /// list are still mandatory.
        /// </summary>
        RCD.Setup.IProductMix CreateProductMix(Guid id, string name, VariableNumber solutionRate,
                                               IList<RCD.Setup.IProductMixComponent> productComponents);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductMixComponent"/>
        /// </summary>
        /// <param name="product">Mandatory field</param>
        /// <param name="solutionRate">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IProductMixComponent CreateProductMixComponent(RCD.Setup.IProduct product,
                                                                 VariableNumber solutionRate);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductMixCarrier"/>
        /// </summary>
        /// <param name="product">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IProductMixCarrier CreateProductMixCarrier(RCD.Setup.IProduct product);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IClient"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IClient CreateClient(string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IClient"/>
        /// </summary>
        /// <returns></returns>
        RCD.Setup.IClient CreateClient(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IFarm"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="client">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IFarm CreateFarm(string name, RCD.Setup.IClient client);

        /// <summary>
        /// Id-taking overload of CreateFarm. The owning client is still mandatory.
        /// </summary>
        RCD.Setup.IFarm CreateFarm(Guid id, string name, RCD.Setup.IClient client);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IField"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="farm">Mandatory field</param>
        /// <param name="area">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IField CreateField(string name, RCD.Setup.IFarm farm, VariableNumber area);

        /// <summary>
        /// Id-taking overload of CreateField. The farm and the area are still mandatory.
        /// </summary>
        RCD.Setup.IField CreateField(Guid id, string name, RCD.Setup.IFarm farm, VariableNumber area);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.ITask"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.ITask CreateTask(string name);

        /// <summary>
        /// Id-taking overload of CreateTask.
        /// </summary>
        RCD.Setup.ITask CreateTask(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IJob"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="task">Mandatory field</param>
        /// <param name="fieldDefinition">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IJob CreateJob(string name, RCD.Setup.IJobTask task, RCD.Setup.IJobFieldDefinition fieldDefinition);
        /// <summary>
        /// Same as the name-only overload above, but the caller chooses the job's id.
        /// </summary>
        RCD.Setup.IJob CreateJob(Guid id, string name, RCD.Setup.IJobTask task, RCD.Setup.IJobFieldDefinition fieldDefinition);
        /// <summary>
        /// Takes a list of field definitions, for a job that spans several fields. The
        /// single-definition overloads cover the one-field case.
        /// </summary>
        RCD.Setup.IJob CreateJob(string name, RCD.Setup.IJobTask task, IList<RCD.Setup.IJobFieldDefinition> fieldDefinitions);
        /// <summary>
        /// Multi-field overload with a caller-chosen id.
        /// </summary>
        RCD.Setup.IJob CreateJob(Guid id, string name, RCD.Setup.IJobTask task, IList<RCD.Setup.IJobFieldDefinition> fieldDefinitions);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IJobTask"/>
        /// </summary>
        /// <returns></returns>
        RCD.Setup.IJobTask CreateJobTask(string name);

        /// <summary>
        /// Id-taking overload of CreateJobTask.
        /// </summary>
        RCD.Setup.IJobTask CreateJobTask(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IOperation"/>
        /// </summary>
        /// <param name="id">Mandatory field</param>
        /// <param name="groupId">Mandatory field</param>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IOperation CreateOperation(int id, int groupId, OperationType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IOperationalValue"/>
        /// </summary>
        /// <param name="val">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IOperationalValue CreateOperationalValue(DefinedTypeValue val);

        /// <summary>
        /// Overload for a numeric operational value that carries a unit.
        /// </summary>
        RCD.Setup.IOperationalValue CreateOperationalValue(VariableNumber val);

        /// <summary>
        /// Overload for an operational value taken from a user-defined type instance.
        /// </summary>
        RCD.Setup.IOperationalValue CreateOperationalValue(RCD.Setup.IUserDefinedTypeInstance val);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IJobFieldDefinition"/>
        /// </summary>
        /// <param name="field">Mandatory field</param>
        /// <param name="fieldSequence">Mandatory field</param>
        /// <param name="plannedFieldArea">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IJobFieldDefinition CreateJobFieldDefinition(RCD.Setup.IField field, int fieldSequence, VariableNumber plannedFieldArea);

        /// <summary>
        /// The prescription layer is referenced by id and representation name rather than by
        /// object, so a job can point at a layer that has not been loaded. operationId ties the
        /// reference to one operation of the job.
        /// </summary>
        RCD.Setup.IJobPrescriptionLayerReference CreateJobRxLayerReference(Guid rxId, string rxRepresentation, int operationId);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IImplement"/>
        /// </summary>
        RCD.Setup.IImplement CreateImplement(Guid id, string name, string serialNumber, RCD.Setup.IImplementType type);

        /// <summary>
        /// Same as the overload above, but without a caller-chosen id.
        /// </summary>
        RCD.Setup.IImplement CreateImplement(string name, string serialNumber, RCD.Setup.IImplementType type);

        /// <summary>
        /// Create an implement type before the implement that refers to it, because CreateImplement
        /// takes the type as a parameter.
        /// </summary>
        RCD.Setup.IImplementType CreateImplementType(string name);
        /// <summary>
        /// Id-taking overload of CreateImplementType.
        /// </summary>
        RCD.Setup.IImplementType CreateImplementType(Guid id, string name);

        /// <summary>
        /// The machine type must already exist, because it is passed in here.
        /// </summary>
        RCD.Setup.IMachine CreateMachine(string name, string serialNumber, RCD.Setup.IMachineType type);

        /// <summary>
        /// Id-taking overload of CreateMachine.
        /// </summary>
        RCD.Setup.IMachine CreateMachine(Guid id, string name, string serialNumber, RCD.Setup.IMachineType type);

        /// <summary>
        /// Machine type built from a name alone.
        /// </summary>
        RCD.Setup.IMachineType CreateMachineType(string name);

        /// <summary>
        /// Id-taking overload of CreateMachineType.
        /// </summary>
        RCD.Setup.IMachineType CreateMachineType(Guid id, string name);

        /// <summary>
        /// Top-level user-defined type, with no parent.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateUserDefinedType(string name);
        /// <summary>
        /// Id-taking overload of the top-level form.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateUserDefinedType(Guid id, string name);
        /// <summary>
        /// Overload that places the new type under a parent type, forming a hierarchy of
        /// user-defined types.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateUserDefinedType(string name, RCD.Setup.IUserDefinedType parent);
        /// <summary>
        /// Parent-taking overload with a caller-chosen id.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateUserDefinedType(Guid id, string name, RCD.Setup.IUserDefinedType parent);

        /// <summary>
        /// Instance built from a name alone.
        /// </summary>
        RCD.Setup.IUserDefinedTypeInstance CreateUserDefinedTypeInstance(string name);
        /// <summary>
        /// Id-taking overload of CreateUserDefinedTypeInstance.
        /// </summary>
        RCD.Setup.IUserDefinedTypeInstance CreateUserDefinedTypeInstance(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.ICrop"/>
        /// Will create a Crop with INVALID LEGACYTAG.
        /// </summary>
        /// <param name="id">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.ICrop CreateCrop(int id, string name);

        /// <summary>
        /// Unlike the two-argument overload, this one takes an explicit legacy tag, so the crop
        /// does not end up with the invalid tag that overload documents.
        /// </summary>
        RCD.Setup.ICrop CreateCrop(int id, int legacyTag, string name);
        /// <summary>
        /// Factory method for <see cref="RCD.Setup.ICropVariety"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.ICropVariety CreateCropVariety(string name);

        /// <summary>
        /// Id-taking overload of CreateCropVariety.
        /// </summary>
        RCD.Setup.ICropVariety CreateCropVariety(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductType"/>
        /// </summary>
        RCD.Setup.IProductType CreateChemicalType(string name);

        /// <summary>
        /// Builds an IProductType like CreateFertilizerType does. The method name alone decides
        /// which kind of type the caller gets, since both return the same interface.
        /// </summary>
        RCD.Setup.IProductType CreateChemicalType(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductType"/>
        /// </summary>
        RCD.Setup.IProductType CreateFertilizerType(string name);

        /// <summary>
        /// Fertilizer counterpart of CreateChemicalType(Guid, string). It returns the same
        /// IProductType interface.
        /// </summary>
        RCD.Setup.IProductType CreateFertilizerType(Guid id, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IChemical"/>
        /// </summary>
        RCD.Setup.IChemical CreateChemical(string name, RCD.Setup.IProductType chemicalType);

        /// <summary>
        /// chemicalType is an IProductType. Passing a fertilizer type here still compiles, so pick
        /// the type from the chemical factories.
        /// </summary>
        RCD.Setup.IChemical CreateChemical(Guid id, string name, RCD.Setup.IProductType chemicalType);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IFertilizer"/>
        /// </summary>
        RCD.Setup.IFertilizer CreateFertilizer(string name, RCD.Setup.IProductType fertilizerType);

        /// <summary>
        /// fertilizerType is an IProductType, the same interface the chemical factories return.
        /// </summary>
        RCD.Setup.IFertilizer CreateFertilizer(Guid id, string name, RCD.Setup.IProductType fertilizerType);

        /// <summary>
        /// Flag built from a name alone.
        /// </summary>
        RCD.Setup.IFlag CreateFlag(string name);

        /// <summary>
        /// Id-taking overload of CreateFlag.
        /// </summary>
        RCD.Setup.IFlag CreateFlag(Guid id, string name);

        /// <summary>
        /// modelId is an int distinct from the Guid id in the overload below. The two identifiers
        /// are not interchangeable.
        /// </summary>
        RCD.Setup.IMachineModel CreateMachineModel(string name, int modelId, RCD.Setup.IMachineType machineType);
        /// <summary>
        /// Takes both a Guid id and an int modelId, in that order.
        /// </summary>
        RCD.Setup.IMachineModel CreateMachineModel(Guid id, string name, int modelId, RCD.Setup.IMachineType machineType);

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        RCD.Setup.IMachineDefinition CreateMachineDefinition();
        /// <summary>
        /// The offsets object is built first with CreateMachineOffsets and then passed in here.
        /// </summary>
        RCD.Setup.IMachineSettings CreateMachineSettings(RCD.Setup.IMachineOffsets offsets);
        /// <summary>
        /// Both offsets are VariableNumbers, so each carries its own unit.
        /// </summary>
        RCD.Setup.IMachineOffsets CreateMachineOffsets(VariableNumber receiverOffset, VariableNumber gpsToNonSteeringAxleOffset);
        /// <summary>
        /// turnSensitivity is a byte, so it must fit in 0 to 255.
        /// </summary>
        RCD.Setup.IMachineAutomationSettings CreateMachineAutomationSettings(VariableNumber turnRadius, byte turnSensitivity);

        /// <summary>
        /// The connection type is a DefinedTypeValue and the offset is a VariableNumber.
        /// </summary>
        RCD.Setup.IConnectionDistance CreateConnectionDistance(DefinedTypeValue connType,
                                                               VariableNumber nonSteeringAxleToConnOffset);

        /// <summary>
        /// modelId is an int, separate from any Guid id.
        /// </summary>
        RCD.Setup.IImplementModel CreateImplementModel(string name, int modelId, RCD.Setup.IImplementType implementType);
        /// <summary>
        /// Takes both a Guid id and an int modelId, in that order.
        /// </summary>
        RCD.Setup.IImplementModel CreateImplementModel(Guid id, string name, int modelId, RCD.Setup.IImplementType implementType);

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        RCD.Setup.IImplementDefinition CreateImplementDefinition();
        /// <summary>
        /// Width and track spacing are given as distance choices, built with CreateDistance. The
        /// physical width is given as a plain VariableNumber.
        /// </summary>
        RCD.Setup.IImplementSettings CreateImplementSettings(RCD.Setup.IImplementOffsets offsets,
                                                             RCD.Setup.IDistanceChoice implementWidth,
                                                             VariableNumber physicalImplementWidth,
                                                             RCD.Setup.IDistanceChoice trackSpacing);
        /// <summary>
        /// The control point is built with CreateRefPoint.
        /// </summary>
        RCD.Setup.IImplementOffsets CreateImplementOffsets(RCD.Setup.IReferencePoint controlPoint,
                                                           VariableNumber implementLength,
                                                           VariableNumber frontOffset);
        /// <summary>
        /// The boundary sequences are built with CreateImplementBoundarySequences before this call.
        /// </summary>
        RCD.Setup.IImplementAutomationSettings CreateImplementAutomationSettings(
            DefinedTypeValue headlandCoverageSetting,
            DefinedTypeValue passableCoverageSetting,
            VariableNumber turnRadius,
            RCD.Setup.IImplementBoundarySequences boundarySequences);

        /// <summary>
        /// Takes no arguments. The result is what CreateImplementAutomationSettings takes.
        /// </summary>
        RCD.Setup.IImplementBoundarySequences CreateImplementBoundarySequences();

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        RCD.Setup.IBoundarySequence CreateBoundarySequence();

        /// <summary>
        /// Sequence built from a name alone.
        /// </summary>
        RCD.Setup.ISequence CreateSequence(string name);

        /// <summary>
        /// Id-taking overload of CreateSequence.
        /// </summary>
        RCD.Setup.ISequence CreateSequence(Guid id, string name);

        /// <summary>
        /// Takes no arguments.
        /// </summary>
        RCD.Setup.IFunctionDefinition CreateFunctionDefinition();

        /// <summary>
        /// Distance given directly as a number with a unit.
        /// </summary>
        RCD.Setup.IDistanceChoice CreateDistance(VariableNumber variableDistance);

        /// <summary>
        /// Distance given as a row count and row width, built with CreateRowDistance.
        /// </summary>
        RCD.Setup.IDistanceChoice CreateDistance(RCD.Setup.IRowDistance rowDistance);

        /// <summary>
        /// Both the row count and the row width are VariableNumbers.
        /// </summary>
        RCD.Setup.IRowDistance CreateRowDistance(VariableNumber numRows, VariableNumber rowWidth);

        /// <summary>
        /// The inline offset comes before the lateral offset.
        /// </summary>
        RCD.Setup.IReferencePoint CreateRefPoint(VariableNumber inlineOffset, VariableNumber lateralOffset);

        /// <summary>
        /// Same order as CreateRefPoint, plus a vertical offset to the cutting edge.
        /// </summary>
        RCD.Setup.IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset,
                                                     VariableNumber verticalToCuttingEdgeOffset);

        /// <summary>
        /// Overload without the vertical offset to the cutting edge.
        /// </summary>
        RCD.Setup.IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset);

        /// <summary>
        /// Overload for a numeric detail value.
        /// </summary>
        RCD.Setup.IProductDetail CreateProductDetail(string name, ProductDetailType type, VariableNumber value);
        /// <summary>
        /// Id-taking overload for a numeric detail value.
        /// </summary>
        RCD.Setup.IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, VariableNumber value);

        /// <summary>
        /// Overload for a yes/no detail, where the overloads above take a numeric value.
        /// </summary>
        RCD.Setup.IProductDetail CreateProductDetail(string name, ProductDetailType type, bool value);
        /// <summary>
        /// Id-taking overload for a yes/no detail value.
        /// </summary>
        RCD.Setup.IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, bool value);

        /// <summary>
        /// Overload without a caller-chosen id.
        /// </summary>
        RCD.Setup.ITankFillCalculatorMix CreateTankFillCalculatorMix();
        /// <summary>
        /// Id-taking overload of CreateTankFillCalculatorMix.
        /// </summary>
        RCD.Setup.ITankFillCalculatorMix CreateTankFillCalculatorMix(Guid id);

        /// <summary>
        /// Note built from its content alone.
        /// </summary>
        RCD.Setup.IJobNote CreateJobNote(string content);
        /// <summary>
        /// Id-taking overload of CreateJobNote.
        /// </summary>
        RCD.Setup.IJobNote CreateJobNote(Guid id, string content);


        /// <summary>
        /// onTime and offTime are plain doubles with no unit attached, unlike the VariableNumber
        /// parameters elsewhere in this interface.
        /// </summary>
        RCD.Setup.ILookAheadTimes CreateLookAheadTimes(double onTime, double offTime, OperationType operationType);

        /// <summary>
        /// Overload for transporting a single branded product.
        /// </summary>
        RCD.Setup.IProductTransport CreateProductTransport(TransportProductClass productClass, RCD.Setup.IBrandedEntity product);

        /// <summary>
        /// Overload for transporting a product mix.
        /// </summary>
        RCD.Setup.IProductTransport CreateProductTransport(TransportProductClass productClass, RCD.Setup.IProductMix productMix);

        /// <summary>
        /// Transport of something other than a product, described by a user-defined type instance.
        /// </summary>
        RCD.Setup.IOtherTransport CreateOtherTransport(RCD.Setup.IUserDefinedTypeInstance udtInstance);

        /// <summary>
        /// Row ranges list which operation rows the product applies to.
        /// </summary>
        RCD.Setup.IProductInfo CreateProductInfo(Guid productId, VarietyColor color, IList<RCD.Setup.IOperationRowRange> rows);

        /// <summary>
        /// Takes start and end row indexes. This signature does not say whether the end index is
        /// inclusive.
        /// </summary>
        RCD.Setup.IOperationRowRange CreateOperationRowRange(int startRowIndex, int endRowIndex);
        #endregion

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IABCurve"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="a">Mandatory field</param>
        /// <param name="b">Mandatory field</param>
        /// <param name="heading">Mandatory field, Must be in Standard Curvature</param>
        /// <param name="eastShiftComponent">Mandatory field</param>
        /// <param name="northShiftComponent">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IABCurve CreateABCurve(string name, RCD.Spatial.ISpatialPoint a, RCD.Spatial.ISpatialPoint b,
                                           RCD.Spatial.IMBR mbr, VariableNumber heading,
                                           VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Id-taking overload. The heading must still be in Standard Curvature, as documented
        /// above.
        /// </summary>
        RCD.Spatial.IABCurve CreateABCurve(Guid id, string name, RCD.Spatial.ISpatialPoint a, RCD.Spatial.ISpatialPoint b,
                                           RCD.Spatial.IMBR mbr, VariableNumber heading,
                                           VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.ITramLineAttribute"/>
        /// </summary>
        /// <param name="tramOffset">Mandatory field</param>
        /// <param name="tramSpacing">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.ITramLineAttribute CreateTramLineAttribute(int tramOffset, int tramSpacing);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IABLineSpatialProjection"/>
        /// </summary>
        /// <param name="elevation">Mandatory field</param>
        /// <param name="projectionType">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IABLineSpatialProjection CreateABLineSpatialProjection(VariableNumber elevation,
                                                                           ProjectionType projectionType);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IABLine"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="a">Mandatory field</param>
        /// <param name="b">Mandatory field</param>
        /// <param name="saveMethod">Mandatory field</param>
        /// <param name="heading">Mandatory field, Must be in Standard Curvature</param>
        /// <param name="eastShiftComponent">Mandatory field</param>
        /// <param name="northShiftComponent">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IABLine CreateABLine(string name, RCD.Spatial.IAPoint a, RCD.Spatial.IBPoint b,
                                         DefinedTypeValue saveMethod, VariableNumber heading,
                                         VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Id-taking overload. The heading must still be in Standard Curvature.
        /// </summary>
        RCD.Spatial.IABLine CreateABLine(Guid id, string name, RCD.Spatial.IAPoint a, RCD.Spatial.IBPoint b,
                                         DefinedTypeValue saveMethod, VariableNumber heading,
                                         VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// The recorded date is stored as given. Its time zone is whatever the caller's DateTime
        /// carries.
        /// </summary>
        RCD.Spatial.IBenchmarkElevation CreateBenchmarkElevation(string name, DateTime recordedDate,
                                                                 IPoint controlPoint, VariableNumber elevation);
        /// <summary>
        /// Id-taking overload of CreateBenchmarkElevation.
        /// </summary>
        RCD.Spatial.IBenchmarkElevation CreateBenchmarkElevation(Guid id, string name, DateTime recordedDate,
                                                                 IPoint controlPoint, VariableNumber elevation);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IBoundary"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <param name="fieldId">used for foreign key. Mandatory field</param>
        /// <param name="mbr">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IBoundary CreateBoundary(BoundaryType type, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Id-taking overload. fieldId is still the foreign key to the field.
        /// </summary>
        RCD.Spatial.IBoundary CreateBoundary(Guid id, BoundaryType type, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Takes the field object instead of its id.
        /// </summary>
        RCD.Spatial.IBoundary CreateBoundary(BoundaryType type, RCD.Setup.IField field, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Field-object overload with a caller-chosen id.
        /// </summary>
        RCD.Spatial.IBoundary CreateBoundary(Guid id, BoundaryType type, RCD.Setup.IField field, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IBoundaryAttribute"/>
        /// </summary>
        /// <param name="isExterior">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IBoundaryAttribute CreateBoundaryAttribute(bool isExterior);
        /// <summary>
        /// This boundary attribute's id is an int, not a Guid as on most other records here.
        /// </summary>
        RCD.Spatial.IBoundaryAttribute CreateBoundaryAttribute(int id, bool isExterior);

        /// <summary>
        /// Overload with an exterior offset only. The overload below adds an interior offset.
        /// </summary>
        RCD.Spatial.IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset);

        RCD.Spatial.IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset,
                                                   VariableNumber interiorOffset);

        /// <summary>
        /// Id-taking overload with an exterior offset only.
        /// </summary>
        RCD.Spatial.IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset);

        /// <summary>
        /// Id-taking overload with both exterior and interior offsets.
        /// </summary>
        RCD.Spatial.IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset,
                                                   VariableNumber interiorOffset);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.ICircleTrack"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="centerPoint">Mandatory field</param>
        /// <param name="saveMethod">Mandatory field</param>
        /// <param name="radiusOffset">Mandatory field</param>
        /// <param name="radialHeading">Mandatory field, Must be in Standard Curvature</param>
        /// <param name="radialShift">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.ICircleTrack CreateCircleTrack(string name, IPoint centerPoint, DefinedTypeValue saveMethod,
                                                   VariableNumber radiusOffset, VariableNumber radialHeading,
                                                   VariableNumber radialShift);

        /// <summary>
        /// Id-taking overload. The radial heading must still be in Standard Curvature.
        /// </summary>
        RCD.Spatial.ICircleTrack CreateCircleTrack(Guid id, string name, IPoint centerPoint, DefinedTypeValue saveMethod,
                                                   VariableNumber radiusOffset, VariableNumber radialHeading,
                                                   VariableNumber radialShift);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IContourData"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="elevationColumn">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IContourData CreateContourData(RCD.Spatial.IMBR mbr, VariableRepresentationColumn elevationColumn);

        /// <summary>
        /// Id-taking overload of CreateContourData.
        /// </summary>
        RCD.Spatial.IContourData CreateContourData(Guid id, RCD.Spatial.IMBR mbr, VariableRepresentationColumn elevationColumn);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.ICurvedTrackLine"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="refPoint">BasePoint:A point that is somewhere in the middle of the CurvedTrackLine. Mandatory field</param>
        /// <param name="eastShiftComponent">Mandatory field</param>
        /// <param name="northShiftComponent">Mandatory field</param>
        /// <returns></returns>
        [Obsolete("Use CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)")]
        RCD.Spatial.ICurvedTrackLine CreateCurvedTrackLine(RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint,
                                                   VariableNumber eastShiftComponent, VariableNumber northShiftComponent);
        /// <summary>
        /// Preferred overload over the obsolete one above. It also takes the track line's name, so
        /// callers no longer need to set it after creation.
        /// </summary>
        RCD.Spatial.ICurvedTrackLine CreateCurvedTrackLine(RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint,
                                                   VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name);

        /// <summary>
        /// Kept only so existing callers compile. New code should pass a name through the overload
        /// below.
        /// </summary>
        [Obsolete("Use CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)")]
        RCD.Spatial.ICurvedTrackLine CreateCurvedTrackLine(Guid id, RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint,
                                                   VariableNumber eastShiftComponent, VariableNumber northShiftComponent);

        /// <summary>
        /// Preferred replacement for the obsolete id-taking overload above. It adds the name
        /// parameter in the same trailing position.
        /// </summary>
        RCD.Spatial.ICurvedTrackLine CreateCurvedTrackLine(Guid id, RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint,
                                                   VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IDepressionMap"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="classColumnName">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IDepressionMap CreateDepressionMap(RCD.Spatial.IMBR mbr, string classColumnName);

        /// <summary>
        /// Id-taking overload of CreateDepressionMap.
        /// </summary>
        RCD.Spatial.IDepressionMap CreateDepressionMap(Guid id, RCD.Spatial.IMBR mbr, string classColumnName);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IDitchData"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="trackId">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IDitchData CreateDitchData(RCD.Spatial.IMBR mbr, Guid trackId);

        /// <summary>
        /// Id-taking overload. trackId refers to a ditch track by its id.
        /// </summary>
        RCD.Spatial.IDitchData CreateDitchData(Guid id, RCD.Spatial.IMBR mbr, Guid trackId);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IDitchTrack"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="refPoint">BasePoint:A point in the middle of the track. Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IDitchTrack CreateDitchTrack(RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint);

        /// <summary>
        /// Id-taking overload of CreateDitchTrack.
        /// </summary>
        RCD.Spatial.IDitchTrack CreateDitchTrack(Guid id, RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IDitchTrackData"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="a">Mandatory field</param>
        /// <param name="b">Mandatory field</param>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="heading">Mandatory field, Must be in Standard Curvature</param>
        /// <param name="eastShiftComponent">Mandatory field</param>
        /// <param name="northShiftComponent">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IDitchTrackData CreateDitchTrackData(string name, RCD.Spatial.ISpatialPoint a,
                                                         RCD.Spatial.ISpatialPoint b, RCD.Spatial.IMBR mbr,
                                                         VariableNumber heading, VariableNumber eastShiftComponent,
                                                         VariableNumber northShiftComponent);

        /// <summary>
        /// Id-taking overload. The heading must still be in Standard Curvature.
        /// </summary>
        RCD.Spatial.IDitchTrackData CreateDitchTrackData(Guid id, string name, RCD.Spatial.ISpatialPoint a,
                                                         RCD.Spatial.ISpatialPoint b, RCD.Spatial.IMBR mbr,
                                                         VariableNumber heading, VariableNumber eastShiftComponent,
                                                         VariableNumber northShiftComponent);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IDrainageMap"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IDrainageMap CreateDrainageMap(RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Id-taking overload of CreateDrainageMap.
        /// </summary>
        RCD.Spatial.IDrainageMap CreateDrainageMap(Guid id, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IDrainDesign"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="drainType">Mandatory field</param>
        /// <param name="equipmentWidth">Mandatory field</param>
        /// <param name="cutVolume">Mandatory field</param>
        /// <param name="ditchData">Mandatory field</param>
        /// <param name="ditchTrackId">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IDrainDesign CreateDrainDesign(RCD.Spatial.IMBR mbr, DefinedTypeValue drainType,
                                                   VariableNumber equipmentWidth, VariableNumber cutVolume,
                                                   RCD.Spatial.IDitchData ditchData, Guid ditchTrackId);

        /// <summary>
        /// Id-taking overload that takes the ditch data as an object.
        /// </summary>
        RCD.Spatial.IDrainDesign CreateDrainDesign(Guid id, RCD.Spatial.IMBR mbr, DefinedTypeValue drainType,
                                                   VariableNumber equipmentWidth, VariableNumber cutVolume,
                                                   RCD.Spatial.IDitchData ditchData, Guid ditchTrackId);

        /// <summary>
        /// Refers to the ditch data by id instead of passing the object.
        /// </summary>
        RCD.Spatial.IDrainDesign CreateDrainDesign(RCD.Spatial.IMBR mbr, DefinedTypeValue drainType,
                                                   VariableNumber equipmentWidth, VariableNumber cutVolume,
                                                   Guid ditchDataId, Guid ditchTrackId);

        /// <summary>
        /// Id-taking overload that refers to the ditch data by id.
        /// </summary>
        RCD.Spatial.IDrainDesign CreateDrainDesign(Guid id, RCD.Spatial.IMBR mbr, DefinedTypeValue drainType,
                                                   VariableNumber equipmentWidth, VariableNumber cutVolume,
                                                   Guid ditchDataId, Guid ditchTrackId);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IFlagSessionLayer"/>
        /// </summary>
        /// <param name="fieldId">Mandatory field</param>
        /// <param name="mbr">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IFlagSessionLayer CreateFlagSessionLayer(Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// The first Guid is the layer's own id and the second is the field's. Both are Guids, so
        /// swapping them compiles.
        /// </summary>
        RCD.Spatial.IFlagSessionLayer CreateFlagSessionLayer(Guid id, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.ILeveeTrack"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="refPoint">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.ILeveeTrack CreateLeveeTrack(RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint);

        /// <summary>
        /// Id-taking overload of CreateLeveeTrack.
        /// </summary>
        RCD.Spatial.ILeveeTrack CreateLeveeTrack(Guid id, RCD.Spatial.IMBR mbr, RCD.Spatial.ISpatialPoint refPoint);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.ILeveeTrackData"/>
        /// </summary>
        /// <param name="name">Mandatory field</param>
        /// <param name="a">Mandatory field</param>
        /// <param name="b">Mandatory field</param>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="heading">Mandatory field, Must be in Standard Curvature</param>
        /// <param name="eastShiftComponent">Mandatory field</param>
        /// <param name="northShiftComponent">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.ILeveeTrackData CreateLeveeTrackData(string name, RCD.Spatial.ISpatialPoint a,
                                                         RCD.Spatial.ISpatialPoint b, RCD.Spatial.IMBR mbr,
                                                         VariableNumber heading, VariableNumber eastShiftComponent,
                                                         VariableNumber northShiftComponent);

        /// <summary>
        /// Id-taking overload. The heading must still be in Standard Curvature.
        /// </summary>
        RCD.Spatial.ILeveeTrackData CreateLeveeTrackData(Guid id, string name, RCD.Spatial.ISpatialPoint a,
                                                         RCD.Spatial.ISpatialPoint b, RCD.Spatial.IMBR mbr,
                                                         VariableNumber heading, VariableNumber eastShiftComponent,
                                                         VariableNumber northShiftComponent);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IMBR"/>
        /// </summary>
        /// <param name="north">Mandatory field</param>
        /// <param name="south">Mandatory field</param>
        /// <param name="east">Mandatory field</param>
        /// <param name="west">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IMBR CreateMBR(Double north, Double south, Double east, Double west);
        /// <summary>
        /// Overload that also names a source and a target unit of measure for the four bounds. The
        /// plain overload above takes no unit names, so it gives no way to state the bounds' units.
        /// </summary>
        RCD.Spatial.IMBR CreateMBR(string sourceUom, string targetUom, Double north, Double south, Double east, 
            Double west);

        /// <summary>
        /// Longitude comes before latitude, the reverse of the usual spoken order. Swapping them
        /// compiles cleanly because both are doubles.
        /// </summary>
        RCD.Spatial.IAPoint CreateAPoint(double longitude, double latitude);

        /// <summary>
        /// Same argument order as CreateAPoint: longitude first, then latitude.
        /// </summary>
        RCD.Spatial.IBPoint CreateBPoint(double longitude, double latitude);

        /// <summary>
        /// Longitude first, then latitude, as in the A and B point factories.
        /// </summary>
        RCD.Spatial.ISpatialPoint CreateSpatialPoint(double longitude, double latitude);

        /// <summary>
        /// Same order as the double overload, but each coordinate is a VariableNumber and so
        /// carries its own unit.
        /// </summary>
        RCD.Spatial.ISpatialPoint CreateSpatialPoint(VariableNumber longitude, VariableNumber latitude);

        /// <summary>
        /// Factory method for <see cref="RCD.IRxConverter"/>
        /// </summary>
        /// <returns></returns>
        RCD.IRxConverter CreateRxConverter();

        /// <summary>
        /// The prescription layer is tied to its field by the field's id.
        /// </summary>
        RCD.Spatial.IPrescriptionLayer CreateRxLayer(String name, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// The first Guid is the layer's own id and the second is the field's. Both are Guids, so
        /// swapping them compiles.
        /// </summary>
        RCD.Spatial.IPrescriptionLayer CreateRxLayer(Guid id, String name, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Takes the field object instead of its id.
        /// </summary>
        RCD.Spatial.IPrescriptionLayer CreateRxLayer(String name, RCD.Setup.IField field, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Field-object overload with a caller-chosen id.
        /// </summary>
        RCD.Spatial.IPrescriptionLayer CreateRxLayer(Guid id, String name, RCD.Setup.IField field, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IPrescriptionData"/>
        /// </summary>
        /// <param name="dataPlaneId">Mandatory field</param>
        /// <param name="product">Mandatory field</param>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IPrescriptionData CreateRxData(String dataPlaneId, RCD.Setup.IBrandedEntity product,
                                                   PrescriptionType type);

        /// <summary>
        /// Refers to the product by id instead of passing the branded object.
        /// </summary>
        RCD.Spatial.IPrescriptionData CreateRxData(String dataPlaneId, Guid productId, PrescriptionType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IReferenceData"/>
        /// </summary>
        /// <param name="dataPlaneId">Mandatory field</param>
        RCD.Spatial.IReferenceData CreateReferenceData(String dataPlaneId);

        /// <summary>
        /// Reference layer tied to its field through the field object.
        /// </summary>
        RCD.Spatial.IReferenceLayer CreateReferenceLayer(String name, RCD.Setup.IField field, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Field-object overload with a caller-chosen id.
        /// </summary>
        RCD.Spatial.IReferenceLayer CreateReferenceLayer(Guid id, String name, RCD.Setup.IField field, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Refers to the field by id instead of passing the object.
        /// </summary>
        RCD.Spatial.IReferenceLayer CreateReferenceLayer(String name, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Id-taking overload. The layer's id comes first and the field's id second.
        /// </summary>
        RCD.Spatial.IReferenceLayer CreateReferenceLayer(Guid id, String name, Guid fieldId, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IBackgroundImage"/>
        /// </summary>
        RCD.Spatial.IBackgroundImage CreateBackgroundImage(System.Drawing.Bitmap backgroundImage, RCD.Spatial.IBackgroundImageRangedLegends backgroundImageLegends); 
        /// <summary>
        /// Overload for a legend made of text labels. The overload above takes a legend made of
        /// value ranges.
        /// </summary>
        RCD.Spatial.IBackgroundImage CreateBackgroundImage(System.Drawing.Bitmap backgroundImage, RCD.Spatial.IBackgroundImageStringLegends backgroundImageLegends);

        /// <summary>
        /// Builds the empty container for value-range legends, to be passed to
        /// CreateBackgroundImage.
        /// </summary>
        RCD.Spatial.IBackgroundImageRangedLegends CreateBackgroundImageRangedLegends();
        /// <summary>
        /// Builds the empty container for text-label legends.
        /// </summary>
        RCD.Spatial.IBackgroundImageStringLegends CreateBackgroundImageStringLegends();
        /// <summary>
        /// One value-range entry. The minimum and maximum are read in the given unit of measure.
        /// </summary>
        RCD.Spatial.IBackgroundImageRangedLegend CreateBackgroundImageRangedLegend(
            RcdColor color, double minimumValue,
            double maximumValue, UnitOfMeasure unitOfMeasure);
        /// <summary>
        /// One text-label entry, pairing a colour with its label.
        /// </summary>
        RCD.Spatial.IBackgroundImageStringLegend CreateBackgroundImageStringLegend(RcdColor color, string legendText);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.ISurveyData"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        RCD.Spatial.ISurveyData CreateSurveyData(RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Id-taking overload of CreateSurveyData.
        /// </summary>
        RCD.Spatial.ISurveyData CreateSurveyData(Guid id, RCD.Spatial.IMBR mbr);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IVarietyData"/>
        /// </summary>
        IVarietyData CreateVarietyData(IDictionary<Guid, byte> productAliasMap);

        /// <summary>
        /// Factory method for <see cref="RCD.Spatial.IVarietyLocatorLayer"/>
        /// </summary>
        /// <param name="mbr">Mandatory field</param>
        /// <param name="varietyData">Mandatory field</param>
        /// <returns></returns>
        RCD.Spatial.IVarietyLocatorLayer CreateVarietyLocatorLayer(RCD.Spatial.IMBR mbr,
                                                                   RCD.Spatial.IVarietyData varietyData);

        /// <summary>
        /// Id-taking overload of CreateVarietyLocatorLayer.
        /// </summary>
        RCD.Spatial.IVarietyLocatorLayer CreateVarietyLocatorLayer(Guid id, RCD.Spatial.IMBR mbr,
                                                                   RCD.Spatial.IVarietyData varietyData);


        /// <summary>
        /// The built-in implement model for the given enum value.
        /// </summary>
        RCD.Setup.IImplementModel CreateOutOfBoxImplementModel(ImplementModel type);

        /// <summary>
        /// The built-in machine model for the given enum value.
        /// </summary>
        RCD.Setup.IMachineModel CreateOutOfBoxMachineModel(MachineModel type);

        /// <summary>
        /// The built-in implement type for the given enum value.
        /// </summary>
        RCD.Setup.IImplementType CreateOutOfBoxImplementType(ImplementType type);

        /// <summary>
        /// The built-in machine type for the given enum value.
        /// </summary>
        RCD.Setup.IMachineType CreateOutOfBoxMachineType(MachineType type);


        /// <summary>
        /// Factory method for <see cref="RCD.Enums.TillageType"/>
        /// </summary>
        /// <param name="includeInstances">Do you want pre-existing instances</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxTillageType(bool includeInstances);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.TillageType"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedTypeInstance CreateOutOfBoxTillageTypeInstance(TillageType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.TillagePractice"/>
        /// </summary>
        /// <param name="includeInstances">Do you want pre-existing instances</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxTillagePractice(bool includeInstances);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.TillagePractice"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedTypeInstance CreateOutOfBoxTillagePracticeInstance(TillagePractice type);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.LoadCartType"/>
        /// </summary>
        /// <param name="includeInstances">Do you want pre-existing instances</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxLoadCartType(bool includeInstances);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.LoadCartType"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedTypeInstance CreateOutOfBoxLoadCartTypeInstance(LoadCartType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.ResidueManagementType"/>
        /// </summary>
        /// <param name="includeInstances">Do you want pre-existing instances</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxResidueManagementType(bool includeInstances);

        /// <summary>
        /// Factory method for <see cref="RCD.Enums.ResidueManagementType"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IUserDefinedTypeInstance CreateOutOfBoxResidueManagementTypeInstance(ResidueManagementType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IUserDefinedType"/>
        /// </summary>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxOtherType();

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IUserDefinedType"/>
        /// </summary>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxTransportType();

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IUserDefinedType"/>
        /// </summary>
        /// <returns></returns>
        RCD.Setup.IUserDefinedType CreateOutOfBoxBalingType();

        /// <summary>
        /// Built-in conditioning operation type. Takes no argument, unlike the tillage factories
        /// that take includeInstances.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateOutOfBoxConditioningType();

        /// <summary>
        /// Built-in miscellaneous operation type.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateOutOfBoxMiscellaneousType();

        /// <summary>
        /// Built-in mowing operation type.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateOutOfBoxMowingType();

        /// <summary>
        /// Built-in scouting operation type.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateOutOfBoxScoutingType();

        /// <summary>
        /// Built-in soil sampling operation type.
        /// </summary>
        RCD.Setup.IUserDefinedType CreateOutOfBoxSoilSamplingType();

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductType"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IProductType CreateOutOfBoxChemicalType(ChemicalType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IProductType"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IProductType CreateOutOfBoxFertilizerType(FertilizerType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IChemical"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IChemical CreateOutOfBoxChemical(CarrierType type);

        /// <summary>
        /// Factory method for <see cref="RCD.Setup.IFlag"/>
        /// </summary>
        /// <param name="type">Mandatory field</param>
        /// <returns></returns>
        RCD.Setup.IFlag CreateOutOfBoxFlag(Flags type);

        /// <summary>
        /// List form of the built-in carrier chemicals. The single-item form is
        /// CreateOutOfBoxChemical.
        /// </summary>
        IList<RCD.Setup.IChemical> CreateOutOfBoxCarrierChemicals();

        /// <summary>
        /// List form of the built-in implement models.
        /// </summary>
        IList<RCD.Setup.IImplementModel> CreateOutOfBoxImplementModels();

        /// <summary>
        /// List form of the built-in machine models.
        /// </summary>
        IList<RCD.Setup.IMachineModel> CreateOutOfBoxMachineModels();

        /// <summary>
        /// List form of the built-in implement types.
        /// </summary>
        IList<RCD.Setup.IImplementType> CreateOutOfBoxImplementTypes();

        /// <summary>
        /// List form of the built-in machine types.
        /// </summary>
        IList<RCD.Setup.IMachineType> CreateOutOfBoxMachineTypes();

        /// <summary>
        /// List form of the built-in tillage type instances.
        /// </summary>
        IList<RCD.Setup.IUserDefinedTypeInstance> CreateOutOfBoxTillageTypeInstances();

        /// <summary>
        /// List form of the built-in tillage practice instances.
        /// </summary>
        IList<RCD.Setup.IUserDefinedTypeInstance> CreateOutOfBoxTillagePracticeInstances();

        /// <summary>
        /// List form of the built-in load cart type instances.
        /// </summary>
        IList<RCD.Setup.IUserDefinedTypeInstance> CreateOutOfBoxLoadCartTypeInstances();

        /// <summary>
        /// List form of the built-in residue management type instances.
        /// </summary>
        IList<RCD.Setup.IUserDefinedTypeInstance> CreateOutOfBoxResidueManagementTypeInstances();

        /// <summary>
        /// List form of the built-in chemical types.
        /// </summary>
        IList<RCD.Setup.IProductType> CreateOutOfBoxChemicalTypes();

        /// <summary>
        /// List form of the built-in fertilizer types.
        /// </summary>
        IList<RCD.Setup.IProductType> CreateOutOfBoxFertilizerTypes();

        /// <summary>
        /// List form of the built-in flags.
        /// </summary>
        IList<RCD.Setup.IFlag> CreateOutOfBoxFlags();

        /// <summary>
        /// Settable, unlike the other properties here. Whatever the caller assigns is the value the
        /// factory exposes afterwards.
        /// </summary>
        GlobalVersionFile GlobalVersionFile { get; set; }

        /// <summary>
        /// Read-only from the contract's side. Callers cannot redirect the factory to another card
        /// through this interface.
        /// </summary>
        string CardPath { get; }

        /// <summary>
        /// Identifies the host. Read-only here.
        /// </summary>
        Guid HostID { get; }

        /// <summary>
        /// Identifies the application. Read-only here.
        /// </summary>
        Guid AppID { get; }

        /// <summary>
        /// Read-only access to the licensed features.
        /// </summary>
        ILicensedFeatures LicensedFeatures { get; }

        /// <summary>
        /// Read-only product name.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// The display the factory currently targets. CreateLoadStream accepts a display explicitly
        /// instead.
        /// </summary>
        DisplayInfo CurrentDisplayInfo { get; }
    }
}
