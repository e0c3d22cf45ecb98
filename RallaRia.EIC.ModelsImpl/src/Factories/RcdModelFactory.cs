/*
 * Exposes the RCD model factory interface by passing calls to an IRcdModelCreator supplied by a
 * derived class, so most members contain a single forwarding line. The constructor reads the
 * display info, host id, app id and licensing flag from that creator for the base ModelFactory,
 * then stores the creator for later calls. The few members with their own logic supply a default
 * track-line name and a fresh Guid for curved track lines, build an AB line projection in two
 * steps, route the card path to the abstract converter, and delete streams by casting. Many
 * arguments are themselves products of other methods here: a client feeds a farm, a farm feeds a
 * field, a field feeds a job field definition, and that feeds a job.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.ContractorDoc;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using RallaRia.EIC.ModelsImpl.ModelCreators;
using RallaRia.Spatial;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using ChemicalType = RallaRia.EIC.Models.RCD.Enums.ChemicalType;
using FertilizerType = RallaRia.EIC.Models.RCD.Enums.FertilizerType;
using OperationType = RallaRia.EIC.Models.RCD.Enums.OperationType;
using VariableRepresentationColumn = RallaRia.RepresentationSystem.VariableRepresentationColumn;

namespace RallaRia.EIC.ModelsImpl.Factories
{
    /// <summary>
    /// Base class for RCD <see cref="IModelFactory"/>s.
    /// </summary>
    public abstract class RcdModelFactory : ModelFactory, IRcdModelFactory
    {
        /// <summary>
        /// Default name used by the obsolete CreateCurvedTrackLine overloads that take no name.
        /// Every track line built through them gets this same name.
        /// </summary>
        private const string curvedTracklineName = "CurvedTrackLineType";
        /// <summary>
        /// Every member forwards to this creator. The factory adds no state of its own apart from
        /// the default track-line name.
        /// </summary>
        protected readonly IRcdModelCreator RcdModelCreator;
        
        /// <summary>
        /// The creator is dereferenced in the base-call arguments, so passing null throws
        /// NullReferenceException before the field is assigned. A null creator can therefore never
        /// reach the GlobalVersionFile null check through this constructor.
        /// </summary>
        protected RcdModelFactory(IRcdModelCreator rcdModelCreator)
            : base(rcdModelCreator.DisplayInfo, rcdModelCreator.HostID, rcdModelCreator.AppID, rcdModelCreator.ThrowLicensingErrors)
        {
            // Assigned only after the base constructor has run. CardPath reads this field, so any
            // read of CardPath before this line finishes would throw NullReferenceException.
            // Because the field is readonly and set only here, every later call through this
            // factory reaches the same creator object.
            RcdModelCreator = rcdModelCreator;
        }

        #region IRcdModelFactory Members

        #region IRcdStream Members

        /// <summary>
        /// Takes no model, so whatever the stream starts with is decided by the creator. The
        /// overload below takes an existing setup, and a protected overload further down opens one
        /// from a card path and file.
        /// </summary>
        public ISetupStream CreateSetupStream()
        {
            return RcdModelCreator.CreateSetupStream();
        }

        /// <summary>
        /// The setup reference goes to the creator as is. This method neither checks it for null
        /// nor copies it.
        /// </summary>
        public ISetupStream CreateSetupStream(ISetup setup)
        {
            return RcdModelCreator.CreateSetupStream(setup);
        }

        /// <summary>
        /// The global AB curve stream takes no field, while the field version below is limited to
        /// one IField, so the choice of method sets the scope.
        /// </summary>
        public IGlobalABCurveStream CreateGlobalABCurveStream()
        {
            return RcdModelCreator.CreateGlobalABCurveStream();
        }

        /// <summary>
        /// The field is passed unchanged. Any check that it belongs to the current card is left to
        /// the creator.
        /// </summary>
        public IFieldABCurveStream CreateFieldABCurveStream(IField field)
        {
            return RcdModelCreator.CreateFieldABCurveStream(field);
        }

        /// <summary>
        /// Virtual, like the Guid overload below. Overriding one does not change the other, so a
        /// derived factory that wants both ways to behave alike must override both.
        /// </summary>
        public virtual IFieldExportStream CreateFieldExportStream(IField field)
        {
            return RcdModelCreator.CreateFieldExportStream(field);
        }

        /// <summary>
        /// Takes only the field's id, so a caller without an IField object can still get an export
        /// stream. The return type is the same as for the IField overload.
        /// </summary>
        public virtual IFieldExportStream CreateFieldExportStream(Guid fieldId)
        {
            return RcdModelCreator.CreateFieldExportStream(fieldId);
        }

        /// <summary>
        /// Unlike CreateFieldExportStream, this is not virtual, so derived factories cannot change
        /// it by overriding.
        /// </summary>
        public IFieldImportExportStream CreateFieldImportExportStream(IField field)
        {
            return RcdModelCreator.CreateFieldImportExportStream(field);
        }

        /// <summary>
        /// The same list reference goes to the creator without being copied or checked. Whether
        /// later edits to the list reach the stream depends on the creator.
        /// </summary>
        public IFieldFlagStream CreateFieldFlagStream(IField field, IList<IFlag> flags)
        {
            return RcdModelCreator.CreateFieldFlagStream(field,flags);
        }

        /// <summary>
        /// Per-field stream. Its card-path twin is protected and sits in the protected region
        /// below.
        /// </summary>
        public ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(IField field)
        {
            return RcdModelCreator.CreateSurfaceWaterManagementStream(field);
        }

        /// <summary>
        /// Takes no arguments; the card-path overload of the same name is protected.
        /// </summary>
        public IGlobalStream CreateGlobalStream()
        {
            return RcdModelCreator.CreateGlobalStream();
        }

        /// <summary>
        /// Internal overload used inside this assembly to build a prescription stream for one field
        /// under a given name. It is not part of the public factory surface.
        /// </summary>
        internal IFieldExportStream CreateGlobalRxStream(Guid fieldId, string name)
        {
            // The result is typed as IFieldExportStream, the interface the public field export
            // overloads return, so internal callers can treat this stream the same way. Both the
            // id and the name are passed unchanged.
            return RcdModelCreator.CreateGlobalRxStream(fieldId, name);
        }

        /// <summary>
        /// Public, unlike the other path-based stream methods. The caller supplies both the card
        /// path and the file path, so they need not match this factory's CardPath.
        /// </summary>
        public ILoadStream CreateLoadStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateLoadStream(cardPath, filePath, currentDisplayInfo);
        }

        #endregion

        #region Model Methods


        /// <summary>
        /// Virtual so that derived factories can return their own card model. CreateRcdCardModel
        /// depends on this method.
        /// </summary>
        public virtual RcdCardModel CreateCardModel()
        {
            return RcdModelCreator.CreateCardModel();
        }

        /// <summary>
        /// Goes through the virtual CreateCardModel, so a derived override of that method also
        /// changes what this returns.
        /// </summary>
        public virtual IRcdCardModel CreateRcdCardModel()
        {
            return CreateCardModel();
        }

        /// <summary>
        /// The setup, default seed lot and seed weight builders take no arguments, so any starting
        /// values come from the creator.
        /// </summary>
        public ISetup CreateSetup()
        {
            return RcdModelCreator.CreateSetup();
        }

        public IDefaultSeedLot CreateDefaultSeedLot()
        {
            return RcdModelCreator.CreateDefaultSeedLot();
        }

        public ISeedWeight CreateSeedWeight()
        {
            return RcdModelCreator.CreateSeedWeight();
        }

        /// <summary>
        /// Brand, operator and most other entities below come in pairs. The name-only overload
        /// leaves the id to the creator. The Guid overload passes the caller's id, so a caller that
        /// must keep an existing id uses that one.
        /// </summary>
        public IBrand CreateBrand(string name)
        {
            return RcdModelCreator.CreateBrand(name);
        }

        /// <summary>
        /// The id is passed as given. This method does not check it against Guid.Empty or against
        /// ids already in use.
        /// </summary>
        public IBrand CreateBrand(Guid id, string name)
        {
            return RcdModelCreator.CreateBrand(id, name);
        }

        public IOperator CreateOperator(string name)
        {
            return RcdModelCreator.CreateOperator(name);
        }

        public IOperator CreateOperator(Guid id, string name)
        {
            return RcdModelCreator.CreateOperator(id, name);
        }

        /// <summary>
        /// The mix-level solutionRate and each component's own rate are separate values. Nothing
        /// here checks that they agree, and the component list goes to the creator without a copy
        /// or an empty check.
        /// </summary>
        public IProductMix CreateProductMix(string name, VariableNumber solutionRate, IList<IProductMixComponent> productComponents)
        {
            return RcdModelCreator.CreateProductMix(name, solutionRate, productComponents);
        }

        public IProductMix CreateProductMix(Guid id, string name, VariableNumber solutionRate, IList<IProductMixComponent> productComponents)
        {
            return RcdModelCreator.CreateProductMix(id, name, solutionRate, productComponents);
        }

        /// <summary>
        /// Pairs one product with its rate. The results make up the list that CreateProductMix
        /// takes.
        /// </summary>
        public IProductMixComponent CreateProductMixComponent(IProduct product, VariableNumber solutionRate)
        {
            return RcdModelCreator.CreateProductMixComponent(product, solutionRate);
        }

        /// <summary>
        /// Takes only the product, with no rate, unlike CreateProductMixComponent.
        /// </summary>
        public IProductMixCarrier CreateProductMixCarrier(IProduct product)
        {
            return RcdModelCreator.CreateProductMixCarrier(product);
        }

        /// <summary>
        /// Start of the client, farm and field chain. A client built here is the argument
        /// CreateFarm needs, so it has to exist first.
        /// </summary>
        public IClient CreateClient(string name)
        {
            return RcdModelCreator.CreateClient(name);
        }

        public IClient CreateClient(Guid id, string name)
        {
            return RcdModelCreator.CreateClient(id, name);
        }

        /// <summary>
        /// The client reference is passed through. This method does not look it up or check that it
        /// is registered anywhere.
        /// </summary>
        public IFarm CreateFarm(string name, IClient client)
        {
            return RcdModelCreator.CreateFarm(name, client);
        }

        public IFarm CreateFarm(Guid id, string name, IClient client)
        {
            return RcdModelCreator.CreateFarm(id, name, client);
        }

        /// <summary>
        /// Needs the farm from CreateFarm. The area VariableNumber goes through without unit
        /// conversion or range checks here.
        /// </summary>
        public IField CreateField(string name, IFarm farm, VariableNumber area)
        {
            return RcdModelCreator.CreateField(name, farm, area);
        }

        public IField CreateField(Guid id, string name, IFarm farm, VariableNumber area)
        {
            return RcdModelCreator.CreateField(id, name, farm, area);
        }

        /// <summary>
        /// Builds an ITask. CreateJob does not take this type; it takes the IJobTask returned by
        /// CreateJobTask.
        /// </summary>
        public ITask CreateTask(string name)
        {
            return RcdModelCreator.CreateTask(name);
        }

        public ITask CreateTask(Guid id, string name)
        {
            return RcdModelCreator.CreateTask(id, name);
        }

        /// <summary>
        /// Single-definition form. The job task comes from CreateJobTask and the definition from
        /// CreateJobFieldDefinition, which in turn needs a field from CreateField.
        /// </summary>
        public IJob CreateJob(string name, IJobTask task, IJobFieldDefinition fieldDefinition)
        {
            return RcdModelCreator.CreateJob(name, task, fieldDefinition);
        }

        public IJob CreateJob(Guid id, string name, IJobTask task, IJobFieldDefinition fieldDefinition)
        {
            return RcdModelCreator.CreateJob(id, name, task, fieldDefinition);
        }

        /// <summary>
        /// List form, for a job that covers several fields. The list goes to the creator without a
        /// copy or an empty check here.
        /// </summary>
        public IJob CreateJob(string name, IJobTask task, IList<IJobFieldDefinition> fieldDefinitions)
        {
            return RcdModelCreator.CreateJob(name, task, fieldDefinitions);
        }

        public IJob CreateJob(Guid id, string name, IJobTask task, IList<IJobFieldDefinition> fieldDefinitions)
        {
            return RcdModelCreator.CreateJob(id, name, task, fieldDefinitions);
        }

        /// <summary>
        /// Builds the IJobTask that the CreateJob overloads take, distinct from the ITask built by
        /// CreateTask.
        /// </summary>
        public IJobTask CreateJobTask(string name)
        {
            return RcdModelCreator.CreateJobTask(name);
        }

        public IJobTask CreateJobTask(Guid id, string name)
        {
            return RcdModelCreator.CreateJobTask(id, name);
        }

        /// <summary>
        /// Both ids are plain ints and there is no Guid overload. The values go to the creator as
        /// given, with no uniqueness check here.
        /// </summary>
        public IOperation CreateOperation(int id, int groupId, OperationType type)
        {
            return RcdModelCreator.CreateOperation(id, groupId, type);
        }

        /// <summary>
        /// The three overloads differ only by the kind of value. The compile-time type of the
        /// argument chooses which creator method runs.
        /// </summary>
        public IOperationalValue CreateOperationalValue(DefinedTypeValue val)
        {
            return RcdModelCreator.CreateOperationalValue(val);
        }

        public IOperationalValue CreateOperationalValue(VariableNumber val)
        {
            return RcdModelCreator.CreateOperationalValue(val);
        }

        public IOperationalValue CreateOperationalValue(IUserDefinedTypeInstance val)
        {
            return RcdModelCreator.CreateOperationalValue(val);
        }

        /// <summary>
        /// fieldSequence and plannedFieldArea are passed as given. No check here that the sequence
        /// numbers in a job are distinct or that the planned area fits the field's area.
        /// </summary>
        public IJobFieldDefinition CreateJobFieldDefinition(IField field, int fieldSequence, VariableNumber plannedFieldArea)
        {
            return RcdModelCreator.CreateJobFieldDefinition(field, fieldSequence, plannedFieldArea);
        }

        /// <summary>
        /// Refers to the prescription only by id and representation name, not as an object. The int
        /// operationId is passed unchanged.
        /// </summary>
        public IJobPrescriptionLayerReference CreateJobRxLayerReference(Guid rxId, string rxRepresentation, int operationId)
        {
            return RcdModelCreator.CreateJobRxLayerReference(rxId, rxRepresentation, operationId);
        }

        /// <summary>
        /// Arguments keep the order id, name, serial number, type. The type can come from
        /// CreateImplementType or CreateOutOfBoxImplementType.
        /// </summary>
        public IImplement CreateImplement(Guid id, string name, string serialNumber, IImplementType type)
        {
            return RcdModelCreator.CreateImplement(id, name, serialNumber, type);
        }

        public IImplement CreateImplement(string name, string serialNumber, IImplementType type)
        {
            return RcdModelCreator.CreateImplement(name, serialNumber, type);
        }

        public IImplementType CreateImplementType(string name)
        {
            return RcdModelCreator.CreateImplementType(name);
        }

        public IImplementType CreateImplementType(Guid id, string name)
        {
            return RcdModelCreator.CreateImplementType(id, name);
        }

        /// <summary>
        /// Mirrors the implement methods, with an IMachineType from CreateMachineType or
        /// CreateOutOfBoxMachineType.
        /// </summary>
        public IMachine CreateMachine(string name, string serialNumber, IMachineType type)
        {
            return RcdModelCreator.CreateMachine(name, serialNumber, type);
        }

        public IMachine CreateMachine(Guid id, string name, string serialNumber, IMachineType type)
        {
            return RcdModelCreator.CreateMachine(id, name, serialNumber, type);
        }

        public IMachineType CreateMachineType(string name)
        {
            return RcdModelCreator.CreateMachineType(name);
        }

        public IMachineType CreateMachineType(Guid id, string name)
        {
            return RcdModelCreator.CreateMachineType(id, name);
        }

        public IUserDefinedType CreateUserDefinedType(string name)
        {
            return RcdModelCreator.CreateUserDefinedType(name);
        }

        public IUserDefinedType CreateUserDefinedType(Guid id, string name)
        {
            return RcdModelCreator.CreateUserDefinedType(id, name);
        }

        /// <summary>
        /// The parent is passed through unchanged. Nothing here stops a type from being given
        /// itself or its own descendant as parent.
        /// </summary>
        public IUserDefinedType CreateUserDefinedType(string name, IUserDefinedType parent)
        {
            return RcdModelCreator.CreateUserDefinedType(name, parent);
        }

        public IUserDefinedType CreateUserDefinedType(Guid id, string name, IUserDefinedType parent)
        {
            return RcdModelCreator.CreateUserDefinedType(id, name, parent);
        }

        /// <summary>
        /// Builds an instance by name only; it takes no parent type argument.
        /// </summary>
        public IUserDefinedTypeInstance CreateUserDefinedTypeInstance(string name)
        {
            return RcdModelCreator.CreateUserDefinedTypeInstance(name);
        }

        public IUserDefinedTypeInstance CreateUserDefinedTypeInstance(Guid id, string name)
        {
            return RcdModelCreator.CreateUserDefinedTypeInstance(id, name);
        }

        /// <summary>
        /// Crops take an int id, not a Guid, so these overloads do not follow the name-only versus
        /// Guid pattern.
        /// </summary>
        public ICrop CreateCrop(int id, string name)
        {
            return RcdModelCreator.CreateCrop(id, name);
        }

        /// <summary>
        /// Adds an int legacyTag beside the id. Both numbers are passed unchanged.
        /// </summary>
        public ICrop CreateCrop(int id, int legacyTag, string name)
        {
            return RcdModelCreator.CreateCrop(id, legacyTag, name);
        }

        public ICropVariety CreateCropVariety(string name)
        {
            return RcdModelCreator.CreateCropVariety(name);
        }

        public ICropVariety CreateCropVariety(Guid id, string name)
        {
            return RcdModelCreator.CreateCropVariety(id, name);
        }
        
        /// <summary>
        /// Both chemical and fertilizer types come back as IProductType. Which kind a value is
        /// depends on the method that built it, not on its static type.
        /// </summary>
        public IProductType CreateChemicalType(string name)
        {
            return RcdModelCreator.CreateChemicalType(name);
        }

        public IProductType CreateChemicalType(Guid id, string name)
        {
            return RcdModelCreator.CreateChemicalType(id, name);
        }

        public IProductType CreateFertilizerType(string name)
        {
            return RcdModelCreator.CreateFertilizerType(name);
        }

        public IProductType CreateFertilizerType(Guid id, string name)
        {
            return RcdModelCreator.CreateFertilizerType(id, name);
        }

        /// <summary>
        /// Takes any IProductType. The compiler cannot tell a fertilizer type from a chemical type,
        /// so the caller has to pass one made by a chemical-type method.
        /// </summary>
        public IChemical CreateChemical(string name, IProductType chemicalType)
        {
            return RcdModelCreator.CreateChemical(name, chemicalType);
        }

        public IChemical CreateChemical(Guid id, string name, IProductType chemicalType)
        {
            return RcdModelCreator.CreateChemical(id, name, chemicalType);
        }

        /// <summary>
        /// Same caution as for chemicals: the type is an IProductType, so a chemical type passed
        /// here still compiles.
        /// </summary>
        public IFertilizer CreateFertilizer(string name, IProductType fertilizerType)
        {
            return RcdModelCreator.CreateFertilizer(name, fertilizerType);
        }

        public IFertilizer CreateFertilizer(Guid id, string name, IProductType fertilizerType)
        {
            return RcdModelCreator.CreateFertilizer(id, name, fertilizerType);
        }

        /// <summary>
        /// Flags follow the name-only versus Guid pattern. CreateFieldFlagStream takes a list of
        /// these.
        /// </summary>
        public IFlag CreateFlag(string name)
        {
            return RcdModelCreator.CreateFlag(name);
        }

        public IFlag CreateFlag(Guid id, string name)
        {
            return RcdModelCreator.CreateFlag(id, name);
        }

        /// <summary>
        /// modelId is an int and sits next to the optional Guid id in the second overload. The two
        /// ids are different things and must not be confused.
        /// </summary>
        public IMachineModel CreateMachineModel(string name, int modelId, IMachineType machineType)
        {
            return RcdModelCreator.CreateMachineModel(name, modelId, machineType);
        }

        public IMachineModel CreateMachineModel(Guid id, string name, int modelId, IMachineType machineType)
        {
            return RcdModelCreator.CreateMachineModel(id, name, modelId, machineType);
        }

        /// <summary>
        /// Takes no arguments, so any starting content is up to the creator.
        /// </summary>
        public IMachineDefinition CreateMachineDefinition()
        {
            return RcdModelCreator.CreateMachineDefinition();
        }

        /// <summary>
        /// Needs the offsets from CreateMachineOffsets, so that call comes first.
        /// </summary>
        public IMachineSettings CreateMachineSettings(IMachineOffsets offsets)
        {
            return RcdModelCreator.CreateMachineSettings(offsets);
        }

        /// <summary>
        /// Both offsets are VariableNumber values and pass through without conversion.
        /// </summary>
        public IMachineOffsets CreateMachineOffsets(VariableNumber receiverOffset, VariableNumber gpsToNonSteeringAxleOffset)
        {
            return RcdModelCreator.CreateMachineOffsets(receiverOffset, gpsToNonSteeringAxleOffset);
        }

        /// <summary>
        /// turnSensitivity is a byte, so only 0 to 255 can be passed. A caller holding a larger int
        /// must cast it, and in an unchecked context (byte)300 becomes 44 with no error.
        /// </summary>
        public IMachineAutomationSettings CreateMachineAutomationSettings(VariableNumber turnRadius, byte turnSensitivity)
        {
            return RcdModelCreator.CreateMachineAutomationSettings(turnRadius, turnSensitivity);
        }

        /// <summary>
        /// The connection type is a DefinedTypeValue, and the offset is passed unchanged.
        /// </summary>
        public IConnectionDistance CreateConnectionDistance(DefinedTypeValue connType, VariableNumber nonSteeringAxleToConnOffset)
        {
            return RcdModelCreator.CreateConnectionDistance(connType, nonSteeringAxleToConnOffset);
        }

        public IImplementModel CreateImplementModel(string name, int modelId, IImplementType implementType)
        {
            return RcdModelCreator.CreateImplementModel(name, modelId, implementType);
        }

        public IImplementModel CreateImplementModel(Guid id, string name, int modelId, IImplementType implementType)
        {
            return RcdModelCreator.CreateImplementModel(id, name, modelId, implementType);
        }

        public IImplementDefinition CreateImplementDefinition()
        {
            return RcdModelCreator.CreateImplementDefinition();
        }

        /// <summary>
        /// implementWidth and trackSpacing are IDistanceChoice values built with CreateDistance,
        /// while physicalImplementWidth is a plain VariableNumber. Build the offsets and the
        /// distance choices before calling this.
        /// </summary>
        public IImplementSettings CreateImplementSettings(IImplementOffsets offsets, IDistanceChoice implementWidth, VariableNumber physicalImplementWidth, IDistanceChoice trackSpacing)
        {
            return RcdModelCreator.CreateImplementSettings(offsets, implementWidth, physicalImplementWidth, trackSpacing);
        }

        /// <summary>
        /// The control point comes from CreateRefPoint. Length and front offset go through without
        /// checks.
        /// </summary>
        public IImplementOffsets CreateImplementOffsets(IReferencePoint controlPoint, VariableNumber implementLength, VariableNumber frontOffset)
        {
            return RcdModelCreator.CreateImplementOffsets(controlPoint, implementLength, frontOffset);
        }

        /// <summary>
        /// Needs the boundary sequences container from CreateImplementBoundarySequences. The two
        /// coverage settings are DefinedTypeValue values passed unchanged.
        /// </summary>
        public IImplementAutomationSettings CreateImplementAutomationSettings(DefinedTypeValue headlandCoverageSetting, DefinedTypeValue passableCoverageSetting, VariableNumber turnRadius, IImplementBoundarySequences boundarySequences)
        {
            return RcdModelCreator.CreateImplementAutomationSettings(headlandCoverageSetting, passableCoverageSetting, turnRadius, boundarySequences);
        }

        /// <summary>
        /// Takes no arguments, so any starting content is up to the creator.
        /// </summary>
        public IImplementBoundarySequences CreateImplementBoundarySequences()
        {
            return RcdModelCreator.CreateImplementBoundarySequences();
        }

        public IBoundarySequence CreateBoundarySequence()
        {
            return RcdModelCreator.CreateBoundarySequence();
        }

        /// <summary>
        /// Sequences follow the name-only versus Guid pattern.
        /// </summary>
        public ISequence CreateSequence(string name)
        {
            return RcdModelCreator.CreateSequence(name);
        }

        public ISequence CreateSequence(Guid id, string name)
        {
            return RcdModelCreator.CreateSequence(id, name);
        }

        /// <summary>
        /// Takes no arguments, like the machine and implement definition builders.
        /// </summary>
        public IFunctionDefinition CreateFunctionDefinition()
        {
            return RcdModelCreator.CreateFunctionDefinition();
        }

        /// <summary>
        /// The two CreateDistance overloads wrap either a plain distance or a row-based distance in
        /// the same IDistanceChoice type that CreateImplementSettings takes.
        /// </summary>
        public IDistanceChoice CreateDistance(VariableNumber variableDistance)
        {
            return RcdModelCreator.CreateDistance(variableDistance);
        }

        public IDistanceChoice CreateDistance(IRowDistance rowDistance)
        {
            return RcdModelCreator.CreateDistance(rowDistance);
        }

        /// <summary>
        /// Builds the IRowDistance that the second CreateDistance overload takes. Both row count
        /// and row width are VariableNumber values passed as given.
        /// </summary>
        public IRowDistance CreateRowDistance(VariableNumber numRows, VariableNumber rowWidth)
        {
            return RcdModelCreator.CreateRowDistance(numRows, rowWidth);
        }

        /// <summary>
        /// The inline and lateral offsets are passed in that order. Swapping them still compiles,
        /// since both are VariableNumber.
        /// </summary>
        public IReferencePoint CreateRefPoint(VariableNumber inlineOffset, VariableNumber lateralOffset)
        {
            return RcdModelCreator.CreateRefPoint(inlineOffset, lateralOffset);
        }

        /// <summary>
        /// The three-argument form adds an offset down to the cutting edge. The two-argument form
        /// below leaves that value to the creator.
        /// </summary>
        public IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset, VariableNumber verticalToCuttingEdgeOffset)
        {
            return RcdModelCreator.CreateReceiverPoint(inlineOffset, lateralOffset, verticalToCuttingEdgeOffset);
        }

        public IReceiverPoint CreateReceiverPoint(VariableNumber inlineOffset, VariableNumber lateralOffset)
        {
            return RcdModelCreator.CreateReceiverPoint(inlineOffset, lateralOffset);
        }

        /// <summary>
        /// The value's type picks the overload: a VariableNumber goes here, a bool goes to the
        /// overloads below. For example, passing true reaches the bool overload.
        /// </summary>
        public IProductDetail CreateProductDetail(string name, ProductDetailType type, VariableNumber value)
        {
            return RcdModelCreator.CreateProductDetail(name, type, value);
        }

        public IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, VariableNumber value)
        {
            return RcdModelCreator.CreateProductDetail(id, name, type, value);
        }

        public IProductDetail CreateProductDetail(string name, ProductDetailType type, bool value)
        {
            return RcdModelCreator.CreateProductDetail(name, type, value);
        }

        public IProductDetail CreateProductDetail(Guid id, string name, ProductDetailType type, bool value)
        {
            return RcdModelCreator.CreateProductDetail(id, name, type, value);
        }

        /// <summary>
        /// The parameterless form leaves the id to the creator, and the overload below takes a
        /// caller-chosen Guid.
        /// </summary>
        public ITankFillCalculatorMix CreateTankFillCalculatorMix()
        {
            return RcdModelCreator.CreateTankFillCalculatorMix();
        }

        public ITankFillCalculatorMix CreateTankFillCalculatorMix(Guid id)
        {
            return RcdModelCreator.CreateTankFillCalculatorMix(id);
        }

        /// <summary>
        /// The note text passes through without length or empty checks here.
        /// </summary>
        public IJobNote CreateJobNote(string content)
        {
            return RcdModelCreator.CreateJobNote(content);
        }

        public IJobNote CreateJobNote(Guid id, string content)
        {
            return RcdModelCreator.CreateJobNote(id, content);
        }

        /// <summary>
        /// Virtual, so a derived factory can change how look-ahead times are built. onTime and
        /// offTime are plain doubles with no unit or sign check here.
        /// </summary>
        public virtual ILookAheadTimes CreateLookAheadTimes(double onTime, double offTime, OperationType operationType)
        {
            return RcdModelCreator.CreateLookAheadTimes(onTime, offTime, operationType);
        }

        /// <summary>
        /// A transport holds either a single branded product or a product mix. The compile-time
        /// type of the second argument picks the overload.
        /// </summary>
        public IProductTransport CreateProductTransport(TransportProductClass productClass, IBrandedEntity product)
        {
            return RcdModelCreator.CreateProductTransport(productClass, product);
        }

        public IProductTransport CreateProductTransport(TransportProductClass productClass, IProductMix productMix)
        {
            return RcdModelCreator.CreateProductTransport(productClass, productMix);
        }

        /// <summary>
        /// Takes a user-defined type instance instead of a product.
        /// </summary>
        public IOtherTransport CreateOtherTransport(IUserDefinedTypeInstance udtInstance)
        {
            return RcdModelCreator.CreateOtherTransport(udtInstance);
        }

        /// <summary>
        /// The rows list normally holds ranges from CreateOperationRowRange. It is passed without a
        /// copy or an empty check.
        /// </summary>
        public IProductInfo CreateProductInfo(Guid productId, VarietyColor color, IList<IOperationRowRange> rows)
        {
            return RcdModelCreator.CreateProductInfo(productId, color, rows);
        }

        /// <summary>
        /// Start and end row indices are passed as given. Any ordering or range check is left to
        /// the creator.
        /// </summary>
        public IOperationRowRange CreateOperationRowRange(int startRowIndex, int endRowIndex)
        {
            // For example, CreateOperationRowRange(5, 2) reaches the creator as start 5 and end 2,
            // with no swap.
            return RcdModelCreator.CreateOperationRowRange(startRowIndex, endRowIndex);
        }

        #endregion

        /// <summary>
        /// Takes two ISpatialPoint values and an MBR, unlike CreateABLine, which takes the typed
        /// IAPoint and IBPoint. Heading and shift values are passed unchanged.
        /// </summary>
        public IABCurve CreateABCurve(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateABCurve(name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public IABCurve CreateABCurve(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateABCurve(id, name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }
        
        /// <summary>
        /// Both values are plain ints passed as given, with no check that the spacing is positive.
        /// </summary>
        public ITramLineAttribute CreateTramLineAttribute(Int32 tramOffset, Int32 tramSpacing)
        {
             return RcdModelCreator.CreateTramLineAttribute(tramOffset, tramSpacing);
        }

        /// <summary>
        /// Builds the reference point from the elevation first and then wraps it in the projection.
        /// Both objects come from the same creator, so the two steps stay consistent.
        /// </summary>
        public IABLineSpatialProjection CreateABLineSpatialProjection(VariableNumber elevation, ProjectionType projectionType)
        {
            // The elevation alone builds the reference point, and projectionType is used only in
            // the next call. If the first call throws, no projection is created.
            ISpatialProjectionReferencePoint referencePoint = RcdModelCreator.CreateABLineSpatialProjectionReferencePoint(elevation);
            return RcdModelCreator.CreateABLineSpatialProjection(referencePoint, projectionType);
        }

        /// <summary>
        /// The A and B points come from CreateAPoint and CreateBPoint. Their distinct types stop
        /// the two ends from being swapped at compile time, which the ISpatialPoint arguments of
        /// CreateABCurve do not.
        /// </summary>
        public IABLine CreateABLine(string name, IAPoint a, IBPoint b, DefinedTypeValue saveMethod, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateABLine(name, a, b, saveMethod, heading, eastShiftComponent, northShiftComponent);
        }

        public IABLine CreateABLine(Guid id, string name, IAPoint a, IBPoint b, DefinedTypeValue saveMethod, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateABLine(id, name, a, b, saveMethod, heading, eastShiftComponent, northShiftComponent);
        }

        /// <summary>
        /// recordedDate goes to the creator with whatever DateTime Kind it has. No time-zone
        /// conversion happens here.
        /// </summary>
        public IBenchmarkElevation CreateBenchmarkElevation(string name, DateTime recordedDate, IPoint controlPoint, VariableNumber elevation)
        {
            return RcdModelCreator.CreateBenchmarkElevation(name, recordedDate, controlPoint, elevation);
        }

        public IBenchmarkElevation CreateBenchmarkElevation(Guid id, string name, DateTime recordedDate, IPoint controlPoint, VariableNumber elevation)
        {
            return RcdModelCreator.CreateBenchmarkElevation(id, name, recordedDate, controlPoint, elevation);
        }

        #region Boundary Methods

        /// <summary>
        /// Boundaries can name their field by id or by IField object. The MBR usually comes from
        /// CreateMBR.
        /// </summary>
        public IBoundary CreateBoundary(BoundaryType type, Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateBoundary(type, fieldId, mbr);
        }

        public IBoundary CreateBoundary(Guid id, BoundaryType type, Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateBoundary(id, type, fieldId, mbr);
        }

        public IBoundary CreateBoundary(BoundaryType type, IField field, IMBR mbr)
        {
            return RcdModelCreator.CreateBoundary(type, field, mbr);
        }

        public IBoundary CreateBoundary(Guid id, BoundaryType type, IField field, IMBR mbr)
        {
            return RcdModelCreator.CreateBoundary(id, type, field, mbr);
        }

        /// <summary>
        /// The id here is an int, not a Guid, unlike most id overloads in this class.
        /// </summary>
        public IBoundaryAttribute CreateBoundaryAttribute(bool isExterior)
        {
            return RcdModelCreator.CreateBoundaryAttribute(isExterior);
        }

        public IBoundaryAttribute CreateBoundaryAttribute(int id, bool isExterior)
        {
            return RcdModelCreator.CreateBoundaryAttribute(id, isExterior);
        }

        /// <summary>
        /// The two-offset overloads add an interior offset. The one-offset forms leave it to the
        /// creator.
        /// </summary>
        public IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset)
        {
            return RcdModelCreator.CreateHeadland(name, exteriorOffset);
        }

        public IHeadlandGroup CreateHeadland(string name, VariableNumber exteriorOffset, VariableNumber interiorOffset)
        {
            return RcdModelCreator.CreateHeadland(name, exteriorOffset, interiorOffset);
        }

        public IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset)
        {
            return RcdModelCreator.CreateHeadland(id, name, exteriorOffset);
        }

        public IHeadlandGroup CreateHeadland(Guid id, string name, VariableNumber exteriorOffset, VariableNumber interiorOffset)
        {
            return RcdModelCreator.CreateHeadland(id, name, exteriorOffset, interiorOffset);
        }

        #endregion

        /// <summary>
        /// Arguments pass through in the same order. Radius offset, radial heading and radial shift
        /// are all VariableNumber, so mixing them up still compiles.
        /// </summary>
        public ICircleTrack CreateCircleTrack(string name, IPoint centerPoint, DefinedTypeValue saveMethod, VariableNumber radiusOffset, VariableNumber radialHeading, VariableNumber radialShift)
        {
            return RcdModelCreator.CreateCircleTrack(name, centerPoint, saveMethod, radiusOffset, radialHeading, radialShift);
        }

        public ICircleTrack CreateCircleTrack(Guid id, string name, IPoint centerPoint, DefinedTypeValue saveMethod, VariableNumber radiusOffset, VariableNumber radialHeading, VariableNumber radialShift)
        {
            return RcdModelCreator.CreateCircleTrack(id, name, centerPoint, saveMethod, radiusOffset, radialHeading, radialShift);
        }

        /// <summary>
        /// The elevation column type is the RepresentationSystem one, fixed by the alias at the top
        /// of the file.
        /// </summary>
        public IContourData CreateContourData(IMBR mbr, VariableRepresentationColumn elevationColumn)
        {
            return RcdModelCreator.CreateContourData(mbr, elevationColumn);
        }

        public IContourData CreateContourData(Guid id, IMBR mbr, VariableRepresentationColumn elevationColumn)
        {
            return RcdModelCreator.CreateContourData(id, mbr, elevationColumn);
        }

        /// <summary>
        /// Kept for callers that pass no name. It forwards to the named overload with
        /// curvedTracklineName, so it also gets a fresh Guid from there.
        /// </summary>
        [Obsolete("Use CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)")]
        public ICurvedTrackLine CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            // For example, a call with an MBR, a point and two shifts reaches the creator with a
            // new Guid and the name CurvedTrackLineType.
            return CreateCurvedTrackLine(mbr, refPoint, eastShiftComponent, northShiftComponent, curvedTracklineName);
        }

        /// <summary>
        /// Each call gets a new Guid.NewGuid(). Calling twice with the same inputs yields two track
        /// lines with different ids, so callers that must keep an id across saves should use the
        /// overload that takes one.
        /// </summary>
        public ICurvedTrackLine CreateCurvedTrackLine(IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)
        {
            return RcdModelCreator.CreateCurvedTrackLine(Guid.NewGuid(), mbr, refPoint, eastShiftComponent, northShiftComponent, name);
        }

        /// <summary>
        /// Same as the named overload, with curvedTracklineName as the name. The caller's id is
        /// passed through unchanged.
        /// </summary>
        [Obsolete("Use CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)")]
        public ICurvedTrackLine CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return CreateCurvedTrackLine(id, mbr, refPoint, eastShiftComponent, northShiftComponent, curvedTracklineName);
        }

        public ICurvedTrackLine CreateCurvedTrackLine(Guid id, IMBR mbr, ISpatialPoint refPoint, VariableNumber eastShiftComponent, VariableNumber northShiftComponent, string name)
        {
            // Only this overload passes both the caller's id and the caller's name unchanged. The
            // other three curved overloads end here or at the Guid.NewGuid call.
            return RcdModelCreator.CreateCurvedTrackLine(id, mbr, refPoint, eastShiftComponent, northShiftComponent, name);
        }

        /// <summary>
        /// The class column is named by a plain string, with no check here that the column exists.
        /// </summary>
        public IDepressionMap CreateDepressionMap(IMBR mbr, string classColumnName)
        {
            return RcdModelCreator.CreateDepressionMap(mbr, classColumnName);
        }

        public IDepressionMap CreateDepressionMap(Guid id, IMBR mbr, string classColumnName)
        {
            return RcdModelCreator.CreateDepressionMap(id, mbr, classColumnName);
        }

        /// <summary>
        /// trackId is a Guid passed unchanged. This method does not check that it matches any
        /// track.
        /// </summary>
        public IDitchData CreateDitchData(IMBR mbr, Guid trackId)
        {
            return RcdModelCreator.CreateDitchData(mbr, trackId);
        }

        public IDitchData CreateDitchData(Guid id, IMBR mbr, Guid trackId)
        {
            return RcdModelCreator.CreateDitchData(id, mbr, trackId);
        }

        /// <summary>
        /// Takes an MBR and a reference point, the same shape as CreateLeveeTrack.
        /// </summary>
        public IDitchTrack CreateDitchTrack(IMBR mbr, ISpatialPoint refPoint)
        {
            return RcdModelCreator.CreateDitchTrack(mbr, refPoint);
        }

        public IDitchTrack CreateDitchTrack(Guid id, IMBR mbr, ISpatialPoint refPoint)
        {
            return RcdModelCreator.CreateDitchTrack(id, mbr, refPoint);
        }

        /// <summary>
        /// Same argument list and order as CreateABCurve and CreateLeveeTrackData.
        /// </summary>
        public IDitchTrackData CreateDitchTrackData(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateDitchTrackData(name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public IDitchTrackData CreateDitchTrackData(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateDitchTrackData(id, name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public IDrainageMap CreateDrainageMap(IMBR mbr)
        {
            return RcdModelCreator.CreateDrainageMap(mbr);
        }

        public IDrainageMap CreateDrainageMap(Guid id, IMBR mbr)
        {
            return RcdModelCreator.CreateDrainageMap(id, mbr);
        }

        /// <summary>
        /// One pair of overloads takes the ditch data object, and the other pair takes only its
        /// Guid. ditchTrackId is always a Guid.
        /// </summary>
        public IDrainDesign CreateDrainDesign(IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, IDitchData ditchData, Guid ditchTrackId)
        {
            return RcdModelCreator.CreateDrainDesign(mbr, drainType, equipmentWidth, cutVolume, ditchData, ditchTrackId);
        }


        public IDrainDesign CreateDrainDesign(Guid id, IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, IDitchData ditchData, Guid ditchTrackId)
        {
            return RcdModelCreator.CreateDrainDesign(id, mbr, drainType, equipmentWidth, cutVolume, ditchData, ditchTrackId);
        }

        /// <summary>
        /// ditchDataId and ditchTrackId are adjacent Guid parameters, so swapping them compiles
        /// without complaint.
        /// </summary>
        public IDrainDesign CreateDrainDesign(IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, Guid ditchDataId, Guid ditchTrackId)
        {
            return RcdModelCreator.CreateDrainDesign(mbr, drainType, equipmentWidth, cutVolume, ditchDataId, ditchTrackId);
        }


        public IDrainDesign CreateDrainDesign(Guid id, IMBR mbr, DefinedTypeValue drainType, VariableNumber equipmentWidth, VariableNumber cutVolume, Guid ditchDataId, Guid ditchTrackId)
        {
            return RcdModelCreator.CreateDrainDesign(id, mbr, drainType, equipmentWidth, cutVolume, ditchDataId, ditchTrackId);
        }

        public IFlagSessionLayer CreateFlagSessionLayer(Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateFlagSessionLayer(fieldId, mbr);
        }


        /// <summary>
        /// id and fieldId are adjacent Guid parameters, so passing them in the wrong order compiles
        /// and reaches the creator unchanged.
        /// </summary>
        public IFlagSessionLayer CreateFlagSessionLayer(Guid id, Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateFlagSessionLayer(id, fieldId, mbr);
        }

        /// <summary>
        /// Mirrors CreateDitchTrack with the same argument shape.
        /// </summary>
        public ILeveeTrack CreateLeveeTrack(IMBR mbr, ISpatialPoint refPoint)
        {
            return RcdModelCreator.CreateLeveeTrack(mbr, refPoint);
        }

        public ILeveeTrack CreateLeveeTrack(Guid id, IMBR mbr, ISpatialPoint refPoint)
        {
            return RcdModelCreator.CreateLeveeTrack(id, mbr, refPoint);
        }

        /// <summary>
        /// Same argument order as CreateDitchTrackData: name, two points, MBR, heading, then east
        /// and north shifts.
        /// </summary>
        public ILeveeTrackData CreateLeveeTrackData(string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateLeveeTrackData(name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        public ILeveeTrackData CreateLeveeTrackData(Guid id, string name, ISpatialPoint a, ISpatialPoint b, IMBR mbr, VariableNumber heading, VariableNumber eastShiftComponent, VariableNumber northShiftComponent)
        {
            return RcdModelCreator.CreateLeveeTrackData(id, name, a, b, mbr, heading, eastShiftComponent, northShiftComponent);
        }

        /// <summary>
        /// The four bounds pass through without unit conversion. No check here that north exceeds
        /// south or east exceeds west.
        /// </summary>
        public IMBR CreateMBR(double north, double south, double east, double west)
        {
            return RcdModelCreator.CreateMBR(north, south, east, west);
        }

        /// <summary>
        /// Converts the bounds from sourceUom to targetUom through the creator. The order of the
        /// bounds is north, south, east, west, the same as the other overload.
        /// </summary>
        public IMBR CreateMBR(string sourceUom, string targetUom, double north, double south, double east, double west)
        {
            return RcdModelCreator.CreateMBR(sourceUom, targetUom, north, south, east, west);
        }

        /// <summary>
        /// Longitude comes first and latitude second, here and in all point methods below. Swapping
        /// them puts the point in the wrong place and raises no error.
        /// </summary>
        public IAPoint CreateAPoint(double longitude, double latitude)
        {
            return RcdModelCreator.CreateAPoint(longitude, latitude);
        }

        /// <summary>
        /// Same longitude-then-latitude order as CreateAPoint, but returns the B-end type that
        /// CreateABLine needs.
        /// </summary>
        public IBPoint CreateBPoint(double longitude, double latitude)
        {
            return RcdModelCreator.CreateBPoint(longitude, latitude);
        }

        public ISpatialPoint CreateSpatialPoint(double longitude, double latitude)
        {
            return RcdModelCreator.CreateSpatialPoint(longitude, latitude);
        }

        /// <summary>
        /// This overload takes VariableNumber coordinates, which carry their own units, in place of
        /// raw doubles.
        /// </summary>
        public ISpatialPoint CreateSpatialPoint(VariableNumber longitude, VariableNumber latitude)
        {
            return RcdModelCreator.CreateSpatialPoint(longitude, latitude);
        }

        /// <summary>
        /// Uses the creator's current CardPath when the call is made, not when the factory is
        /// constructed. A creator whose card path changes will hand the new path to the derived
        /// converter.
        /// </summary>
        public virtual IRxConverter CreateRxConverter()
        {
            // Reads RcdModelCreator.CardPath directly instead of this.CardPath. The override below
            // returns the same value, but a further derived override of CardPath would not change
            // what is passed here.
            return CreateRxConverter(RcdModelCreator.CardPath);
        }

        public IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr)
        {
            // Rx layers name their field by id or by IField. The internal overload further down
            // adds usePrescriptionName.
            return RcdModelCreator.CreateRxLayer(name, fieldId, mbr);
        }

        public IPrescriptionLayer CreateRxLayer(Guid id, string name, Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateRxLayer(id, name, fieldId, mbr);
        }

        public IPrescriptionLayer CreateRxLayer(string name, IField field, IMBR mbr)
        {
            return RcdModelCreator.CreateRxLayer(name, field, mbr);
        }

        public IPrescriptionLayer CreateRxLayer(Guid id, string name, IField field, IMBR mbr)
        {
            return RcdModelCreator.CreateRxLayer(id, name, field, mbr);
        }

        /// <summary>
        /// Internal overload that also passes usePrescriptionName through to the creator. How the
        /// name is applied is decided by the creator.
        /// </summary>
        internal IPrescriptionLayer CreateRxLayer(string name, Guid fieldId, IMBR mbr, bool usePrescriptionName)
        {
            return RcdModelCreator.CreateRxLayer(name, fieldId, mbr, usePrescriptionName);
        }

        /// <summary>
        /// The product is given either as a branded entity or as its Guid. The data plane id string
        /// is passed without a check here.
        /// </summary>
        public IPrescriptionData CreateRxData(string dataPlaneId, IBrandedEntity product, PrescriptionType type)
        {
            return RcdModelCreator.CreateRxData(dataPlaneId, product, type);
        }

        public IPrescriptionData CreateRxData(string dataPlaneId, Guid productId, PrescriptionType type)
        {
            return RcdModelCreator.CreateRxData(dataPlaneId, productId, type);
        }

        /// <summary>
        /// Takes only a data plane id string, with no product or prescription type.
        /// </summary>
        public IReferenceData CreateReferenceData(string dataPlaneId)
        {
            return RcdModelCreator.CreateReferenceData(dataPlaneId);
        }

        /// <summary>
        /// Reference layers follow the same field-by-object or field-by-id pattern as the Rx
        /// layers.
        /// </summary>
        public IReferenceLayer CreateReferenceLayer(string name, IField field, IMBR mbr)
        {
            return RcdModelCreator.CreateReferenceLayer(name, field, mbr);
        }

        public IReferenceLayer CreateReferenceLayer(Guid id, string name, IField field, IMBR mbr)
        {
            return RcdModelCreator.CreateReferenceLayer(id, name, field, mbr);
        }

        public IReferenceLayer CreateReferenceLayer(string name, Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateReferenceLayer(name, fieldId, mbr);
        }

        public IReferenceLayer CreateReferenceLayer(Guid id, string name, Guid fieldId, IMBR mbr)
        {
            return RcdModelCreator.CreateReferenceLayer(id, name, fieldId, mbr);
        }

        /// <summary>
        /// The Bitmap is handed to the creator, and this method does not dispose it. The legends
        /// type, ranged or string, picks the overload.
        /// </summary>
        public virtual IBackgroundImage CreateBackgroundImage(Bitmap backgroundImage, IBackgroundImageRangedLegends backgroundImageLegends)
        {
            return RcdModelCreator.CreateBackgroundImage(backgroundImage, backgroundImageLegends);
        }

        public virtual IBackgroundImage CreateBackgroundImage(Bitmap backgroundImage, IBackgroundImageStringLegends backgroundImageLegends)
        {
            return RcdModelCreator.CreateBackgroundImage(backgroundImage, backgroundImageLegends);
        }

        /// <summary>
        /// Builds the ranged legends container that the first CreateBackgroundImage overload takes.
        /// </summary>
        public virtual IBackgroundImageRangedLegends CreateBackgroundImageRangedLegends()
        {
            return RcdModelCreator.CreateBackgroundImageRangedLegends();
        }

        /// <summary>
        /// Builds the string legends container that the second CreateBackgroundImage overload
        /// takes.
        /// </summary>
        public virtual IBackgroundImageStringLegends CreateBackgroundImageStringLegends()
        {
            return RcdModelCreator.CreateBackgroundImageStringLegends();
        }

        /// <summary>
        /// No check here that minimumValue is at most maximumValue. For example, (color, 10, 5,
        /// unit) reaches the creator as minimum 10 and maximum 5.
        /// </summary>
        public virtual IBackgroundImageRangedLegend CreateBackgroundImageRangedLegend(RcdColor color, double minimumValue, double maximumValue, UnitOfMeasure unitOfMeasure)
        {
            return RcdModelCreator.CreateBackgroundImageRangedLegend(color, minimumValue, maximumValue, unitOfMeasure);
        }

        /// <summary>
        /// The legend text passes through without empty checks here.
        /// </summary>
        public virtual IBackgroundImageStringLegend CreateBackgroundImageStringLegend(RcdColor color, string legendText)
        {
            return RcdModelCreator.CreateBackgroundImageStringLegend(color, legendText);
        }

        /// <summary>
        /// Survey data follows the name-less versus Guid pattern, with only an MBR besides.
        /// </summary>
        public ISurveyData CreateSurveyData(IMBR mbr)
        {
            return RcdModelCreator.CreateSurveyData(mbr);
        }

        public ISurveyData CreateSurveyData(Guid id, IMBR mbr)
        {
            return RcdModelCreator.CreateSurveyData(id, mbr);
        }

        /// <summary>
        /// The map goes from product id to a one-byte alias, so at most 256 distinct aliases fit.
        /// </summary>
        public IVarietyData CreateVarietyData(IDictionary<Guid, byte> productAliasMap)
        {
            // The dictionary reference is passed without a copy, so later edits by the caller are
            // not guarded against here.
            return RcdModelCreator.CreateVarietyData(productAliasMap);
        }

        /// <summary>
        /// Takes the variety data built by CreateVarietyData together with an MBR.
        /// </summary>
        public IVarietyLocatorLayer CreateVarietyLocatorLayer(IMBR mbr, IVarietyData varietyData)
        {
            return RcdModelCreator.CreateVarietyLocatorLayer(mbr, varietyData);
        }

        public IVarietyLocatorLayer CreateVarietyLocatorLayer(Guid id, IMBR mbr, IVarietyData varietyData)
        {
            return RcdModelCreator.CreateVarietyLocatorLayer(id, mbr, varietyData);
        }


        /// <summary>
        /// The out-of-box builders take an enum value and leave all content to the creator. This
        /// method adds no mapping of its own.
        /// </summary>
        public IImplementModel CreateOutOfBoxImplementModel(ImplementModel type)
        {
            return RcdModelCreator.CreateOutOfBoxImplementModel(type);
        }

        public IMachineModel CreateOutOfBoxMachineModel(MachineModel type)
        {
            return RcdModelCreator.CreateOutOfBoxMachineModel(type);
        }

        public IImplementType CreateOutOfBoxImplementType(ImplementType type)
        {
            return RcdModelCreator.CreateOutOfBoxImplementType(type);
        }

        public IMachineType CreateOutOfBoxMachineType(MachineType type)
        {
            return RcdModelCreator.CreateOutOfBoxMachineType(type);
        }

        /// <summary>
        /// includeInstances controls whether the returned type is built together with its standard
        /// instances. The same flag works the same way for the other OutOfBox types that take one.
        /// </summary>
        public IUserDefinedType CreateOutOfBoxTillageType(bool includeInstances)
        {
            return RcdModelCreator.CreateOutOfBoxTillageType(includeInstances);
        }

        public IUserDefinedTypeInstance CreateOutOfBoxTillageTypeInstance(TillageType type)
        {
            return RcdModelCreator.CreateOutOfBoxTillageTypeInstance(type);
        }

        public IUserDefinedType CreateOutOfBoxTillagePractice(bool includeInstances)
        {
            return RcdModelCreator.CreateOutOfBoxTillagePractice(includeInstances);
        }

        public IUserDefinedTypeInstance CreateOutOfBoxTillagePracticeInstance(TillagePractice type)
        {
            return RcdModelCreator.CreateOutOfBoxTillagePracticeInstance(type);
        }

        public IUserDefinedType CreateOutOfBoxLoadCartType(bool includeInstances)
        {
            return RcdModelCreator.CreateOutOfBoxLoadCartType(includeInstances);
        }

        public IUserDefinedTypeInstance CreateOutOfBoxLoadCartTypeInstance(LoadCartType type)
        {
            return RcdModelCreator.CreateOutOfBoxLoadCartTypeInstance(type);
        }

        public IUserDefinedType CreateOutOfBoxResidueManagementType(bool includeInstances)
        {
            return RcdModelCreator.CreateOutOfBoxResidueManagementType(includeInstances);
        }

        public IUserDefinedTypeInstance CreateOutOfBoxResidueManagementTypeInstance(ResidueManagementType type)
        {
            return RcdModelCreator.CreateOutOfBoxResidueManagementTypeInstance(type);
        }

        /// <summary>
        /// These out-of-box types take no includeInstances flag, unlike the tillage, load cart and
        /// residue management types.
        /// </summary>
        public IUserDefinedType CreateOutOfBoxOtherType()
        {
            return RcdModelCreator.CreateOutOfBoxOtherType();
        }

        public IUserDefinedType CreateOutOfBoxTransportType()
        {
            return RcdModelCreator.CreateOutOfBoxTransportType();
        }

        public IUserDefinedType CreateOutOfBoxBalingType()
        {
            return RcdModelCreator.CreateOutOfBoxBalingType();
        }

        public IUserDefinedType CreateOutOfBoxConditioningType()
        {
            return RcdModelCreator.CreateOutOfBoxConditioningType();
        }

        public IUserDefinedType CreateOutOfBoxMiscellaneousType()
        {
            return RcdModelCreator.CreateOutOfBoxMiscellaneousType();
        }

        public IUserDefinedType CreateOutOfBoxMowingType()
        {
            return RcdModelCreator.CreateOutOfBoxMowingType();
        }

        public IUserDefinedType CreateOutOfBoxScoutingType()
        {
            return RcdModelCreator.CreateOutOfBoxScoutingType();
        }

        public IUserDefinedType CreateOutOfBoxSoilSamplingType()
        {
            return RcdModelCreator.CreateOutOfBoxSoilSamplingType();
        }

        /// <summary>
        /// The result is an IProductType, which CreateChemical can take directly.
        /// </summary>
        public IProductType CreateOutOfBoxChemicalType(ChemicalType type)
        {
            return RcdModelCreator.CreateOutOfBoxChemicalType(type);
        }

        public IProductType CreateOutOfBoxFertilizerType(FertilizerType type)
        {
            return RcdModelCreator.CreateOutOfBoxFertilizerType(type);
        }

        /// <summary>
        /// Takes a CarrierType but returns an IChemical.
        /// </summary>
        public IChemical CreateOutOfBoxChemical(CarrierType type)
        {
            return RcdModelCreator.CreateOutOfBoxChemical(type);
        }

        public IFlag CreateOutOfBoxFlag(Flags type)
        {
            return RcdModelCreator.CreateOutOfBoxFlag(type);
        }

        /// <summary>
        /// This class caches none of the out-of-box lists. Each call goes back to the creator, so
        /// any reuse of the returned lists depends on the creator.
        /// </summary>
        public IList<IChemical> CreateOutOfBoxCarrierChemicals()
        {
            return RcdModelCreator.CreateOutOfBoxCarrierChemicals();
        }

        public IList<IImplementModel> CreateOutOfBoxImplementModels()
        {
            return RcdModelCreator.CreateOutOfBoxImplementModels();
        }

        public IList<IMachineModel> CreateOutOfBoxMachineModels()
        {
            return RcdModelCreator.CreateOutOfBoxMachineModels();
        }

        public IList<IImplementType> CreateOutOfBoxImplementTypes()
        {
            return RcdModelCreator.CreateOutOfBoxImplementTypes();
        }

        public IList<IMachineType> CreateOutOfBoxMachineTypes()
        {
            return RcdModelCreator.CreateOutOfBoxMachineTypes();
        }

        public IList<IUserDefinedTypeInstance> CreateOutOfBoxTillageTypeInstances()
        {
            return RcdModelCreator.CreateOutOfBoxTillageTypeInstances();
        }

        public IList<IUserDefinedTypeInstance> CreateOutOfBoxTillagePracticeInstances()
        {
            return RcdModelCreator.CreateOutOfBoxTillagePracticeInstances();
        }

        public IList<IUserDefinedTypeInstance> CreateOutOfBoxLoadCartTypeInstances()
        {
            return RcdModelCreator.CreateOutOfBoxLoadCartTypeInstances();
        }

        public IList<IUserDefinedTypeInstance> CreateOutOfBoxResidueManagementTypeInstances()
        {
            return RcdModelCreator.CreateOutOfBoxResidueManagementTypeInstances();
        }

        public IList<IProductType> CreateOutOfBoxChemicalTypes()
        {
            return RcdModelCreator.CreateOutOfBoxChemicalTypes();
        }

        public IList<IProductType> CreateOutOfBoxFertilizerTypes()
        {
            return RcdModelCreator.CreateOutOfBoxFertilizerTypes();
        }

        public IList<IFlag> CreateOutOfBoxFlags()
        {
            return RcdModelCreator.CreateOutOfBoxFlags();
        }

        #endregion

        #region Properties
        public GlobalVersionFile GlobalVersionFile
        {
            get
            {
                // A null creator gives a null version file here instead of throwing. The setter
                // below and every other member have no such check, so they throw
                // NullReferenceException when the creator is null.
                if (RcdModelCreator == null)
                {
                    return null;
                }

                return RcdModelCreator.GlobalVersionFile;
            }
            // Writes straight through to the creator. The factory keeps no copy, so the getter
            // always reflects the creator's current value.
            set
            {
                // A null value is handed to the creator unchanged; there is no check here.
                RcdModelCreator.GlobalVersionFile = value;
            }
        }      

        /// <summary>
        /// Overrides the base CardPath so the path always comes from the creator, not from anything
        /// passed to the base constructor.
        /// </summary>
        public override string CardPath
        {
            get { return RcdModelCreator.CardPath; }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// These protected overloads open a stream on a given card path and file for a given
        /// display. Derived factories use them to read existing card data, while the public
        /// overloads build a stream from model objects.
        /// </summary>
        protected ISetupStream CreateSetupStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            // This protected overload shares its name with the public CreateSetupStream methods.
            // The three-argument list selects it.
            return RcdModelCreator.CreateSetupStream(cardPath, filePath, currentDisplayInfo);
        }

        protected ILogStream CreateLogStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            // The log stream has no public counterpart in this class. Derived factories reach it
            // only through this method.
            return RcdModelCreator.CreateLogStream(cardPath, filePath, currentDisplayInfo);
        }

        protected IGlobalABCurveStream CreateAbCurveGlobalStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            // Named CreateAbCurveGlobalStream, not CreateGlobalABCurveStream like the public
            // method, so it is not an overload of that method.
            return RcdModelCreator.CreateAbCurveGlobalStream(cardPath, filePath, currentDisplayInfo);
        }

        protected IFieldABCurveStream CreateAbCurveFieldStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateAbCurveFieldStream(cardPath, filePath, currentDisplayInfo);
        }

        /// <summary>
        /// Not virtual, unlike the two public CreateFieldExportStream overloads. Overriding those
        /// does not change this one.
        /// </summary>
        protected IFieldExportStream CreateFieldExportStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateFieldExportStream(cardPath, filePath, currentDisplayInfo);
        }

        protected IFieldFlagStream CreateFieldFlagStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateFieldFlagStream(cardPath, filePath, currentDisplayInfo);
        }

        protected ISurfaceWaterManagementStream CreateSurfaceWaterManagementStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateSurfaceWaterManagementStream(cardPath, filePath, currentDisplayInfo);
        }

        protected IGlobalStream CreateGlobalStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateGlobalStream(cardPath, filePath, currentDisplayInfo);
        }

        protected IFieldImportExportStream CreateFieldImportExportStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateFieldImportExportStream(cardPath, filePath, currentDisplayInfo);
        }

        /// <summary>
        /// The tank fill calculator, transport log and fuel diary streams are reachable only
        /// through these protected methods.
        /// </summary>
        protected ITankFillCalculatorStream CreateTankFillCalculatorStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateTankFillCalculatorStream(cardPath, filePath, currentDisplayInfo);
        }

        protected ITransportLogStream CreateTransportLogStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateTransportLogStream(cardPath, filePath, currentDisplayInfo);
        }

        protected IFuelDiaryStream CreateFuelDiaryStream(string cardPath, string filePath, DisplayInfo currentDisplayInfo)
        {
            return RcdModelCreator.CreateFuelDiaryStream(cardPath, filePath, currentDisplayInfo);
        }

        /// <summary>
        /// Casts the stream to TargetStream with a direct cast, so a stream of any other type
        /// throws InvalidCastException and nothing is deleted. Only streams from this factory's
        /// creator are known to be of that type.
        /// </summary>
        protected static void DeleteStream(IRcdStream stream)
        {
            ((RallaRia.EIC.ModelsImpl.DataModels.TargetStream)stream).Delete();
        }

        #endregion

        /// <summary>
        /// Derived factories supply the display-specific converter. The parameterless
        /// CreateRxConverter passes the creator's card path here.
        /// </summary>
        protected abstract IRxConverter CreateRxConverter(string cardPath);
    }
}
