/*
 * GSxExportModelRoot is the top of the export model. Its constructor fixes the model info and
 * provider identity, and it holds one collection per kind of top-level item, from clients and
 * crops to prescriptions and variety locators. Each collection is created with the root and
 * exposed without a setter, so callers fill them in place. AllObjects walks all of them in a fixed
 * order and returns one flat IBucketItem array, handing the model's contents on as a single list.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;
	using System.Collections;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for GSxExportModelRoot.
	/// </summary>
	public class GSxExportModelRoot : Common.EicDataModelRoot
	{
		#region Constructors

		/// <summary>
		/// ModelInfo, ProviderName, ProviderId and ProviderVersion are inherited properties set to
		/// fixed values here, so every new root carries the same identity. Changing any of them
		/// changes the identity stamped on every root built afterwards.
		/// </summary>
		public GSxExportModelRoot()
		{
			// set ModelInfo with correct default info
			this.ModelInfo = new Common.EicModelInfo("RallaRia.EIC.Models.GSx.Export.CommonModelObjects", new Version(1, 0, 0, 0));

			// set provider name and id
			this.ProviderName = "Original GreenStar";
			this.ProviderId = new Guid("D398774C-EC77-4778-8CEE-E9B4E9F351FA");
			this.ProviderVersion = new Version(1, 0, 0, 0);
		}
		#endregion



		#region Properties
		
		/// <summary>
		/// Only the clients themselves are in this collection. Their farms, and the fields under
		/// those farms, are reached through each Client and Farm.
		/// </summary>
		public ClientCollection ClientCollection
		{
			get { return _clientCollection; }
		}

		public CropCollection CropCollection
		{
			get { return _cropCollection; }
		}

		public ProductCollection ProductCollection
		{
			get { return _productCollection; }
		}

		public PestTypeCollection PestTypeCollection
		{
			get { return _pestTypeCollection; }
		}

		public ContractorCollection ContractorCollection
		{
			get { return _contractorCollection; }
		}

		public ContractCollection ContractCollection
		{
			get { return _contractCollection; }
		}

		public IdentityPreservedCollection IdentityPreservedCollection
		{
			get { return _identityPreservedCollection; }
		}

		public OperatorCollection OperatorCollection
		{
			get { return _operatorCollection; }
		}

		public MachineTypeCollection MachineTypeCollection
		{
			get { return _machineTypeCollection; }
		}

		public ImplementTypeCollection ImplementTypeCollection
		{
			get { return _implementTypeCollection; }
		}

		public TillageCollection TillageCollection
		{
			get { return _tillageCollection; }
		}

		public TillagePracticeCollection TillagePracticeCollection
		{
			get { return _tillagePracticeCollection; }
		}

		public OtherOperationTypeCollection OtherOperationTypeCollection
		{
			get { return _otherOperationTypeCollection; }
		}

		public PesticideTypeCollection PesticideTypeCollection
		{
			get { return _pesticideTypeCollection; }
		}

		public FertilizerTypeCollection FertilizerTypeCollection
		{
			get { return _fertilizerTypeCollection; }
		}

		public CarrierCollection CarrierCollection
		{
			get { return _carrierCollection; }
		}

		public DestinationCollection DestinationCollection
		{
			get { return _destinationCollection; }
		}

		public ModuleIDCollection ModuleIDCollection
		{
			get { return _moduleIDCollection; }
		}

		public SoilConditionCollection SoilConditionCollection
		{
			get { return _soilConditionCollection; }
		}

		public TaskCollection TaskCollection
		{
			get { return _taskCollection; }
		}

		public UndefinedFlagCollection UndefinedFlagCollection
		{
			get { return _undefinedFlagCollection; }
		}

		public TaskTemplateCollection TaskTemplateCollection
		{
			get { return _taskTemplateCollection; }
		}

		/// <summary>
		/// Field has its own PrescriptionCollection and VarietyLocatorCollection. These root-level
		/// collections are separate lists, and AllObjects reads only these.
		/// </summary>
		public PrescriptionCollection PrescriptionCollection
		{
			get { return _prescriptionCollection; }
		}

		public VarietyLocatorCollection VarietyLocatorCollection
		{
			get { return _varietyLocatorCollection; }
		}
	

		#endregion

		#region Methods
		/// <summary>
		/// Returns an array of all the objects contained in the collections of this model.
		/// </summary>
		public IBucketItem[] AllObjects()
		{
			// The order is fixed: clients first, then crops and products, and so on down to
			// variety locators, so each kind appears grouped in this sequence. Empty collections
			// add nothing, so an empty model yields an empty array rather than null. Only each
			// collection's direct items are copied; farms, fields and field-level prescriptions
			// are not flattened. ArrayList.ToArray(typeof(IBucketItem)) throws
			// InvalidCastException if any gathered item does not implement IBucketItem.
			ArrayList allObjectsList = new ArrayList();

			// Client
			allObjectsList.AddRange(this.ClientCollection.ToArray());

			// Crop
			allObjectsList.AddRange(this.CropCollection.ToArray());
			
			// Product
			allObjectsList.AddRange(this.ProductCollection.ToArray());
			
			// PestType
			allObjectsList.AddRange(this.PestTypeCollection.ToArray());
		
			// Contractor
			allObjectsList.AddRange(this.ContractorCollection.ToArray());
			
			// Contract 
			allObjectsList.AddRange(this.ContractCollection.ToArray());
			
			// IdentityPreserved
			allObjectsList.AddRange(this.IdentityPreservedCollection.ToArray());
		
			// Operator 
			allObjectsList.AddRange(this.OperatorCollection.ToArray());
		
			// MachineType
			allObjectsList.AddRange(this.MachineTypeCollection.ToArray());
		
			// ImplementType
			allObjectsList.AddRange(this.ImplementTypeCollection.ToArray());
		
			// Tillage
			allObjectsList.AddRange(this.TillageCollection.ToArray());
		
			// TillagePractice
			allObjectsList.AddRange(this.TillagePracticeCollection.ToArray());
		
			// OtherOperationType
			allObjectsList.AddRange(this.OtherOperationTypeCollection.ToArray());
		
			// PesticideType
			allObjectsList.AddRange(this.PesticideTypeCollection.ToArray());
		
			// FertilizerType
			allObjectsList.AddRange(this.FertilizerTypeCollection.ToArray());
		
			// Carrier
			allObjectsList.AddRange(this.CarrierCollection.ToArray());
		
			// Destination
			allObjectsList.AddRange(this.DestinationCollection.ToArray());
		
			// ModuleID
			allObjectsList.AddRange(this.ModuleIDCollection.ToArray());
		
			// SoilCondition
			allObjectsList.AddRange(this.SoilConditionCollection.ToArray());
		
			// Task
			allObjectsList.AddRange(this.TaskCollection.ToArray());
		
			// UndefinedFlag
			allObjectsList.AddRange(this.UndefinedFlagCollection.ToArray());
		
			// TaskTemplate
			allObjectsList.AddRange(this.TaskTemplateCollection.ToArray());
		
			// Prescription
			allObjectsList.AddRange(this.PrescriptionCollection.ToArray());
		
			// VarietyLocator
			allObjectsList.AddRange(this.VarietyLocatorCollection.ToArray());


           // Convert to array of objects and return
           return (IBucketItem[])allObjectsList.ToArray(typeof(IBucketItem));
        }	
		#endregion



		#region Fields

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

		/// <summary>
		/// This field is declared last but is added in AllObjects between destinations and soil
		/// conditions. Field declaration order has no effect on the output.
		/// </summary>
		private ModuleIDCollection _moduleIDCollection = new ModuleIDCollection();

		#endregion
	}
}
