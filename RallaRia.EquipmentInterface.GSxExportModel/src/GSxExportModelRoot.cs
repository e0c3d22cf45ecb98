using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// The root element of a <see cref="GSxExportModel"/> data model.
	/// </summary>
	/// <seealso cref="EicDataModelRoot"/>
	public class GSxExportModelRoot : EicDataModelRoot
	{
		#region Private Member Variables
		private ClientCollection _clientCollection = new ClientCollection();
		private CropCollection _cropCollection = new CropCollection();
		private ProductCollection _productCollection = new ProductCollection();
		private PestTypeCollection _pestTypeCollection = new PestTypeCollection();
		private ContractorCollection _contractorCollection = new ContractorCollection();
		private ContractCollection _contractCollection = new ContractCollection();
		private IdentityPreservedCollection _identityPreservedCollection = new IdentityPreservedCollection();
		private OperatorCollection _operatorCollection = new OperatorCollection();
		private MachineTypeCollection _machineTypeCollection = new MachineTypeCollection();
		private ImplementTypeCollection _implementTypeCollection = new ImplementTypeCollection();
		private TillageCollection _tillageCollection = new TillageCollection();
		private TillagePracticeCollection _tillagePracticeCollection = new TillagePracticeCollection();
		private OtherOperationTypeCollection _otherOperationTypeCollection = new OtherOperationTypeCollection();
		private PesticideTypeCollection _pesticideTypeCollection = new PesticideTypeCollection();
		private FertilizerTypeCollection _fertilizerTypeCollection = new FertilizerTypeCollection();
		private CarrierCollection _carrierCollection = new CarrierCollection();
		private DestinationCollection _destinationCollection = new DestinationCollection();
		private SoilConditionCollection _soilConditionCollection = new SoilConditionCollection();
		private TaskCollection _taskCollection = new TaskCollection();
		private UndefinedFlagCollection _undefinedFlagCollection = new UndefinedFlagCollection();
		private TaskTemplateCollection _taskTemplateCollection = new TaskTemplateCollection();
		private PrescriptionCollection _prescriptionCollection = new PrescriptionCollection();
		private VarietyLocatorCollection _varietyLocatorCollection = new VarietyLocatorCollection();
		private ModuleIDCollection _moduleIDCollection = new ModuleIDCollection();
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public GSxExportModelRoot()
		{
			// The model name and version identify this model; changing them changes how the model
			// is recognized.
			ModelInfo = new EicModelInfo("RallaRia.EquipmentInterface.GSxExportModel.CommonModelObjects", new System.Version(1, 0, 0, 0));
			ProviderName = "Original GreenStar";
			// The provider GUID is a fixed identity for this provider and must stay the same
			// across builds so exports remain attributed to it.
			ProviderId = new System.Guid(0xD398774C, 0xEC77, 0x4778, 0x8C, 0xEE, 0xE9, 0xB4, 0xE9, 0xF3, 0x51, 0xFA);
			ProviderVersion = new System.Version(1, 0, 0, 0);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the collection of <see cref="Client"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public ClientCollection ClientCollection
		{
			get { return _clientCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Crop"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public CropCollection CropCollection
		{
			get { return _cropCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Product"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public ProductCollection ProductCollection
		{
			get { return _productCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="PestType"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public PestTypeCollection PestTypeCollection
		{
			get { return _pestTypeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Contractor"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public ContractorCollection ContractorCollection
		{
			get { return _contractorCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Contract"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public ContractCollection ContractCollection
		{
			get { return _contractCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="IdentityPreserved"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public IdentityPreservedCollection IdentityPreservedCollection
		{
			get { return _identityPreservedCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Operator"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public OperatorCollection OperatorCollection
		{
			get { return _operatorCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="MachineType"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public MachineTypeCollection MachineTypeCollection
		{
			get { return _machineTypeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="ImplementType"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public ImplementTypeCollection ImplementTypeCollection
		{
			get { return _implementTypeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Tillage"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public TillageCollection TillageCollection
		{
			get { return _tillageCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="TillagePractice"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public TillagePracticeCollection TillagePracticeCollection
		{
			get { return _tillagePracticeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="OtherOperationType"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public OtherOperationTypeCollection OtherOperationTypeCollection
		{
			get { return _otherOperationTypeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="PesticideType"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public PesticideTypeCollection PesticideTypeCollection
		{
			get { return _pesticideTypeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="FertilizerType"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public FertilizerTypeCollection FertilizerTypeCollection
		{
			get { return _fertilizerTypeCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Carrier"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public CarrierCollection CarrierCollection
		{
			get { return _carrierCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Destination"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public DestinationCollection DestinationCollection
		{
			get { return _destinationCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="ModuleID"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public ModuleIDCollection ModuleIDCollection
		{
			get { return _moduleIDCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="SoilCondition"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public SoilConditionCollection SoilConditionCollection
		{
			get { return _soilConditionCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Task"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public TaskCollection TaskCollection
		{
			get { return _taskCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="UndefinedFlag"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public UndefinedFlagCollection UndefinedFlagCollection
		{
			get { return _undefinedFlagCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="TaskTemplate"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public TaskTemplateCollection TaskTemplateCollection
		{
			get { return _taskTemplateCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="Prescription"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public PrescriptionCollection PrescriptionCollection
		{
			get { return _prescriptionCollection; }
		}

		/// <summary>
		/// Gets the collection of <see cref="VarietyLocator"/> objects within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		public VarietyLocatorCollection VarietyLocatorCollection
		{
			get { return _varietyLocatorCollection; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns an array of all of the bucket items contained within this <see cref="GSxExportModelRoot"/>.
		/// </summary>
		/// <returns>An array of <see cref="IBucketItem"/> objects within this <see cref="GSxExportModelRoot"/>.</returns>
		public IBucketItem[] AllObjects()
		{
			// An untyped list is used so items from every collection can be gathered before the
			// single typed copy at the end.
			System.Collections.ArrayList list = new System.Collections.ArrayList();

			// Each collection is copied by ToArray, so the returned array is a snapshot and later
			// additions to a collection do not appear in it.
			list.AddRange(ClientCollection.ToArray());
			list.AddRange(CropCollection.ToArray());
			list.AddRange(ProductCollection.ToArray());
			list.AddRange(PestTypeCollection.ToArray());
			list.AddRange(ContractorCollection.ToArray());
			list.AddRange(ContractCollection.ToArray());
			list.AddRange(IdentityPreservedCollection.ToArray());
			list.AddRange(OperatorCollection.ToArray());
			list.AddRange(MachineTypeCollection.ToArray());
			list.AddRange(ImplementTypeCollection.ToArray());
			list.AddRange(TillageCollection.ToArray());
			list.AddRange(TillagePracticeCollection.ToArray());
			list.AddRange(OtherOperationTypeCollection.ToArray());
			list.AddRange(PesticideTypeCollection.ToArray());
			list.AddRange(FertilizerTypeCollection.ToArray());
			list.AddRange(CarrierCollection.ToArray());
			list.AddRange(DestinationCollection.ToArray());

			// Module IDs are added before the order-sensitive group below, so that group's
			// positions do not shift if earlier collections change in size only at the end of this
			// block.
			list.AddRange(ModuleIDCollection.ToArray());

			// keep order correct so indexes are preserved
			list.AddRange(SoilConditionCollection.ToArray());
			// Tasks follow soil conditions, and flags, templates, prescriptions and variety
			// locators follow tasks; reordering these lines changes the index each item gets in
			// the returned array.
			list.AddRange(TaskCollection.ToArray());
			list.AddRange(UndefinedFlagCollection.ToArray());
			list.AddRange(TaskTemplateCollection.ToArray());
			list.AddRange(PrescriptionCollection.ToArray());
			list.AddRange(VarietyLocatorCollection.ToArray());

			// Every collection must hold only IBucketItem objects, or this typed copy throws
			// InvalidCastException.
			return (IBucketItem[])list.ToArray(typeof(IBucketItem));
		}
		#endregion
	}
}
