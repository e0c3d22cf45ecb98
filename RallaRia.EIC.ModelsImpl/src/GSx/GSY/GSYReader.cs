namespace RallaRia.EIC.ModelsImpl.GSx.GSY
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using RallaRia.EIC.Models.GSx.Common;
	using RallaRia.EIC.Models.GSx.Enums;
	using RallaRia.EIC.Models.GSx.FileParser;
	using RallaRia.EIC.Models.GSx.Import;
	using RallaRia.Exceptions;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;

	/// <summary>
	/// Reads a GSY file into the import model hierarchy.
	/// </summary>
	public class GSYReader:
		MarshalByRefObject,		
		IReader,
		IFileParserProcessor
	{
		#region Fields

		private object currentEntity;
		private CFFTEntity cfftEntity;
		private int pointCount = 1;
		private IEnumerator enumerator;
		private GsxImportModelRoot rootModel;
		private string fileName;
		private Parser parser = new Parser();
		private FlagLayerMap mapFlagLayers = new FlagLayerMap();
		private bool cropTracerOn;
		private ICDataMap mapInfrequentlyChangingData;
		private bool firstRecord = true;
		private TaskRegion activeTaskRegion;
		private Client client;
		private BinaryColumn binaryColumnElevation;
		private BinaryColumn binaryColumnDistance;
		private DateTime baseYear = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
	
		private Farm farm;
		private Field field;
		private ProcSeason procSeason;
		private Crop crop;
		private Task task;
		private MachineType machineType;
		private Machine machine;
		private SectionRate wetMassRate;
		private SectionRate moistureRate;
		private Operation flowOperation;
		private Operation moistureOperation;
		private long fileAbsoluteTime;
		private BinaryColumn binaryColumnX;
		private BinaryColumn binaryColumnY;
		private bool pointsAssignedToTaskRegion;
		private Parameters parameters;
		private readonly UnitOfMeasure MEAUREMENT_WET = UnitSystemManager.Instance.UnitOfMeasures["lb"];
		private readonly VariableRepresentation vrElevation = RepresentationManager.Instance.Representations["vrElevation"] as VariableRepresentation;
		private readonly VariableRepresentation vrDeltaTime = RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;
		private readonly VariableRepresentation vrDistanceTraveled = RepresentationManager.Instance.Representations["vrDistanceTraveled"] as VariableRepresentation;
		private readonly string overrideYieldDelay = "OverrideYieldDelay";
		private readonly string defaultYieldDelay = "DefaultYieldDelay";
		private readonly string overrideMoistureDelay = "OverrideMoistureDelay";
		private readonly string defaultMoistureDelay = "DefaultMoistureDelay";
		private string nameSpace = string.Empty;
				
		#endregion

		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the GSYReader class.
		/// </summary>
		/// <param name="parameters">Import parameters.</param>
		/// <param name="nameSpace">Namespace used by the parser.</param>
		public GSYReader(Parameters parameters, string nameSpace)
		{
			if (parameters == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("parameters"));
			}

			this.parameters = parameters;
			this.nameSpace = nameSpace;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the import parameters
		/// </summary>
		public Parameters Parameters
		{
			get
			{
				return this.parameters;
			}
		}

		/// <summary>
		/// Gets the root of the import model
		/// </summary>
		public GsxImportModelRoot RootModelObjects
		{
			get
			{
				return this.rootModel;
			}
		}

		/// <summary>
		/// Gets the file location for the current import file
		/// </summary>
		internal string FileName
		{
			get
			{
				return this.fileName;
			}
		}

		/// <summary>
		/// Gets the Farm from the current import file
		/// </summary>
		internal Farm Farm
		{
			get
			{
				// These getters throw until Open has built the model. The flag and IC data maps
				// and the status flags do not check this.
				if (this.rootModel == null )
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.farm;
			}
		}

		/// <summary>
		/// Gets the current import file's Field
		/// </summary>
		internal Field Field
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.field;
			}
		}

		/// <summary>
		/// Gets the current import file's procSeason
		/// </summary>
		internal ProcSeason ProcSeason
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.procSeason;
			}
		}

		/// <summary>
		/// Gets the Crop from the current data file
		/// </summary>
		internal Crop Crop
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.crop;
			}
		}

		/// <summary>
		/// Gets the Task from the current import file
		/// </summary>
		internal Task Task
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.task;
			}
		}

		/// <summary>
		/// Gets the MachineType from the current data file
		/// </summary>
		internal MachineType MachineType
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.machineType;
			}
		}

		/// <summary>
		/// Gets the Machine from the current data file
		/// </summary>
		internal Machine Machine
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.machine;
			}
		}

		/// <summary>
		/// Gets the SectionRate from the current import file
		/// </summary>
		internal SectionRate WetMassRate
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.wetMassRate;
			}
		}

		/// <summary>
		/// Gets the moisture SectionRate from the current import file
		/// </summary>
		internal SectionRate MoistureRate
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.moistureRate;
			}
		}

		/// <summary>
		/// Gets the FlowOperation from the current import file
		/// </summary>
		internal Operation FlowOperation
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.flowOperation;
			}
		}

		/// <summary>
		/// Gets the moisture operation from the current import file
		/// </summary>
		internal Operation MoistureOperation
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.moistureOperation;
			}
		}		

		/// <summary>
		/// Gets the FlagLayerMap from the current import file
		/// </summary>
		internal FlagLayerMap FlagLayerMap
		{
			get
			{
				return this.mapFlagLayers;
			}
		}

		/// <summary>
		/// Gets the InfrequentlyChangingDataMap from the current import file
		/// </summary>
		internal ICDataMap InfrequentlyChangingDataMap
		{
			get
			{
				return this.mapInfrequentlyChangingData;
			}
		}

		/// <summary>
		/// Gets the TaskRegion from the current import file
		/// </summary>
		internal TaskRegion ActiveTaskRegion
		{
			get
			{
				if (this.rootModel == null)
				{
					ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
				}
				return this.activeTaskRegion;
			}
		}

		/// <summary>
		/// Gets the assigned status of the current import file
		/// </summary>
		internal bool PointsAssignedToTaskRegion
		{
			get
			{
				return this.pointsAssignedToTaskRegion;
			}
		}

		/// <summary>
		/// Gets if currently in the first Ascii block in the file
		/// </summary>
		internal bool InFirstAsciiBlock
		{
			get
			{
				return this.firstRecord;
			}
		}

		/// <summary>
		/// Gets or sets the year of the file.
		/// </summary>
		internal DateTime BaseYear
		{
			get
			{
				return this.baseYear;
			}
			set
			{
				this.baseYear = value;
			}
		}

		/// <summary>
		/// Gets or sets the file absolute time.
		/// </summary>
		internal long FileAbsoluteTime
		{
			get
			{
				return this.fileAbsoluteTime;
			}
			set
			{
				this.fileAbsoluteTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the cropTracerOn.
		/// </summary>
		internal bool CropTracerOn
		{
			get
			{
				return this.cropTracerOn;
			}
			set
			{
				this.cropTracerOn = value;
			}
		}

		/// <summary>
		/// Gets the next available TaskRegionID
		/// </summary>
		internal int NextTaskRegionID
		{
			get
		    {
				// Post-increment: returns the current id and advances, so ids start at 1 after
				// InitializeModel and are never reused within one file.
				return this.pointCount++;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts a new task region from the active one at the current file time.
		/// </summary>
		internal void OrderTaskPointsOnPointId()
		{
			// Create a new TaskRegion object
			this.activeTaskRegion = (TaskRegion) this.activeTaskRegion.Clone(this.NextTaskRegionID);

			// fileAbsoluteTime is in milliseconds from the start of the base year, so 65250 gives
			// a span of 65 seconds and 250 milliseconds. The seconds are cast to int, so values
			// past about 24 days of milliseconds times 1000 would overflow.
			TimeSpan timeSpan = new TimeSpan(0, 0, 0, //days,hours,minutes
				(int) (this.fileAbsoluteTime / 1000), //seconds
				(int) (this.fileAbsoluteTime % 1000)); //milliseconds
			DateTime absoluteTime = this.baseYear + timeSpan;
			this.activeTaskRegion.StartTime = absoluteTime;
			this.pointsAssignedToTaskRegion = false;			
			// The clone carries its own copies of the operations, so the cached flow and moisture
			// operations and rates must be repointed at the new region or later records would
			// still write into the old one.
			foreach (Operation operation in this.activeTaskRegion.Operation)
			{
				if (OperType.Flow == operation.OperType)
				{
					this.flowOperation = operation;
					// Only the first section rate of each operation is used; the readers assume
					// one rate per operation as built in InitializeModel.
					this.wetMassRate = this.flowOperation.SectionRate[0];
				}
				else if (OperType.Moisture == operation.OperType)
				{
					this.moistureOperation = operation;
					this.moistureRate = this.moistureOperation.SectionRate[0];
				}				
			}
		}

		#region IReader

		/// <summary>
		/// returns the specified CFFT Identifier.
		/// </summary>
		public CFFTEntity GetCFFTId
		{
			get
			{
				return this.cfftEntity;
			}
		}

		/// <summary>
		/// See IReader.Read().
		/// </summary>
		public bool Read()
		{
			//Set the enumerator 
			if (null != this.enumerator)
			{
				if (this.enumerator.MoveNext())
				{
					this.currentEntity = this.enumerator.Current;
					return true;
				}
				
			}
			else
			{
				// First call builds the enumerator and recurses once so the first entity is
				// returned in the same call; later calls only advance it.
				this.enumerator = this.rootModel.GetEnumerator();
				//move cursor of the structured GSY file
				return this.Read();				
			}
			
			return false;
		}

		/// <summary>
		/// See IReader.CurrentEntity.
		/// </summary>
		public object CurrentEntity
		{
			get
			{
				return this.currentEntity;
			}
		}


		/// <summary>
		/// See IReader.Open(GSxStream).
		/// </summary>
		public void Open(GSxStream stream)
		{
			if (null == stream)
			{
				ExceptionManager.Throw(new ArgumentNullException("stream"));
				return;
			}
			this.InitializeModel(stream);
			this.parser.NameSpace = this.nameSpace;
			if(this.parser.Initialize(Assembly.GetExecutingAssembly(), this))
			{
				if(this.parser.OpenFile(stream.FilePath))
				{
					this.parser.Parse();
					//make sure the crop of the file is known
					this.CreateImportHierarchy();					

					//close region; Make sure we can't add any points to tasks after parsing
					this.activeTaskRegion.CompleteQueuing();					

					//build up the setup data directory
					string directoryName = string.Empty;
					// The setup data root is the file's folder with the "pfdata" folder and any
					// eight character folder starting with "CL" removed. For example,
					// C:\a\pfdata\CL000001\b gives C:\a\b.
					string[] directories = Path.GetDirectoryName(this.FileName).Split(Path.DirectorySeparatorChar);
					for(int i = 0; i < directories.Length; i++)
					{
						string folderName = directories[i];
						// skip the data folder and the client folder
						if (string.Compare(folderName, "pfdata", true, CultureInfo.InvariantCulture) == 0)						
						{
							continue;
						}
						if (folderName.StartsWith("CL") && folderName.Length == 8)
						{ 
							continue;
						}
						if (directoryName.Length == 0)
						{
							// The first kept folder gets a trailing separator so a drive name such
							// as "C:" combines into a rooted path rather than a drive-relative
							// one.
							directoryName = folderName + Path.DirectorySeparatorChar;
						}
						else
						{
							directoryName = Path.Combine(directoryName, folderName);
						}
					}						

					// look up the client, farm and field names in the setup data
					SetupDataLocator locator = new SetupDataLocator(directoryName);
					ClientEntity clientEntity = locator.LocateClient(this.parser.Signature.ClientId);
					// Names are filled in only as far as the chain resolves; an unknown client
					// leaves farm and field unnamed, and an unknown farm leaves the field unnamed.
					if (null != clientEntity)
					{
						this.client.Name = clientEntity.Name;
						// The farm and field tags must already hold numeric ids, set from the
						// file's keywords while parsing.
						FarmEntity farmEntity = locator.LocateFarm(Convert.ToInt32(this.farm.Tag), clientEntity);
						if (null != farmEntity)
						{
							this.farm.Name = farmEntity.Name;
							FieldEntity fieldEntity = locator.LocateField(Convert.ToInt32(this.field.Tag), farmEntity);
							if (null != fieldEntity)
							{
								this.field.Name = fieldEntity.Name;
							}
						}
					}

					this.client.Tag = this.parser.Signature.ClientId;
					this.cfftEntity = new CFFTEntity(this.parser.Signature.ClientId, this.parser.Signature.FarmId, 
						this.parser.Signature.FieldId, this.task.TaskID, this.client.Name, 
						this.farm.Name, this.field.Name, this.task.Name);
				}
			}
		}

		/// <summary>
		/// See IReader.Close().
		/// </summary>
		public void Close()
		{
			this.parser.Close();
		}

        /// <summary>
        /// Reads all data in the iterator and returns it to the caller.
        /// </summary>
        /// <returns>All data going out.</returns>
		public EicDataModelRoot ReadAll()
		{
			// Valid only after Open, because rootModel is created in InitializeModel.
			if (this.rootModel == null)
			{
				ExceptionManager.Throw(new ApplicationException(ModelsImpl.GSYReaderNotInitialized));
			}
			
			return this.rootModel;
		}
		#endregion		

		#region IFileParserProcessor

		/// <summary>
		/// See IFileParserProcessor.ProcessBinaryRecord
		/// </summary>
		public void ProcessBinaryRecord(RallaRia.EIC.Models.GSx.FileParser.BinaryRecord binaryRecord)
		{
			if (null != binaryRecord && !this.activeTaskRegion.NoPoints)
			{
				if(this.firstRecord)
				{
					// Column positions are looked up once and reused for every later record, which
					// assumes the column layout does not change within a file.
					BinaryColumns binaryColumns = binaryRecord.BinaryColumns;

					this.binaryColumnDistance = binaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.Distance);
					this.binaryColumnElevation = binaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.Elevation);
					this.binaryColumnX = binaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.X);
					this.binaryColumnY = binaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.Y);
					// Cleared only once the column lookups have run on a processed record.
					this.firstRecord = false;
				}

				this.HandleBinaryParameters(binaryRecord, this.fileAbsoluteTime);
				
				this.mapInfrequentlyChangingData.ProcessICSpatialValues(this.activeTaskRegion);
				this.HandleHarvestMoisture(binaryRecord);
				this.HandleDryMass(binaryRecord);
				this.activeTaskRegion.DataRowComplete();
				this.pointsAssignedToTaskRegion = true;
				// Each binary record advances the file clock by exactly one second, matching the
				// one second spatial log interval set in InitializeModel; keywords may set
				// FileAbsoluteTime to jump the clock across pauses.
				this.fileAbsoluteTime = this.fileAbsoluteTime + 1000;
			}
			
		}

		/// <summary>
		/// See IFileParserProcessor.ProcessKeyword
		/// </summary>
		public void ProcessKeyword(RallaRia.EIC.Models.GSx.FileParser.IKeyword keyword)
		{			
			// Only GSY keywords are stored; other keyword types are ignored.
			if (!(keyword is GSYKeyword))
			{
				return;
			}

			GSYKeyword gsyKeyword = keyword as GSYKeyword;
			gsyKeyword.Store(this);
		}
		#endregion
		#endregion

		/// <summary>
		/// Sets up the import model hierarchy for the stream.
		/// </summary>
		private void InitializeModel(GSxStream stream)
		{
			// Every per-file field is reset here so one reader instance can open several files in
			// turn without carrying state over.
			this.rootModel = new GsxImportModelRoot(stream.ProviderName, stream.ProviderID, stream.ProviderVersion);
			this.fileName = stream.FilePath;
			this.enumerator = null;
			this.pointCount = 1;
			this.pointsAssignedToTaskRegion = false;
			this.firstRecord = true;
			this.fileAbsoluteTime = 0;
			this.cropTracerOn = false;
			this.mapFlagLayers = new FlagLayerMap();
			this.mapInfrequentlyChangingData = new ICDataMap();
			// Keywords in the file may replace the base year; the current year is only the
			// fallback.
			this.baseYear = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
			
			//Set up client
			this.client = new Client(this.rootModel);
			this.rootModel.AddClient(this.client);
			
			//Set up farm
			this.farm = new Farm();
			this.client.AddFarm(this.farm);
			
			//Set up field
			this.field = new Field();
			this.farm.AddField(this.field);

			//Set up procSeason
			this.procSeason = new ProcSeason();
			this.field.AddProcSeason(this.procSeason);
			
			//Set up crop
			this.crop = new Crop();
			this.procSeason.AddCrop(this.crop);
			
			//Set up task
			this.task = new Task();
			this.task.TaskID = -1;
			// The task id of -1 ties this assign entry to the task created below.
			this.rootModel.Assign.Add(new Assign(AssignEntity.Task, AssignType.HasA, -1, "Harvest"));
			this.crop.AddTask(this.task);
			
			bool nullYieldEngine = false;

			if (null != this.parameters["UseNullLatencyEngine"])
			{
				int temp;

				// UseNullLatencyEngine is on for any nonzero integer or for "true" in any case;
				// any other text leaves it off.
				if (int.TryParse(this.parameters["UseNullLatencyEngine"].Value.ToString(), out temp))
				{
					if (temp != 0)
					{
						nullYieldEngine = true;
					}
				}
				else if (string.Compare(this.parameters["UseNullLatencyEngine"].Value.ToString(), "true", true, CultureInfo.InvariantCulture) == 0) 
				{
					// was set to 'true'
					nullYieldEngine = true;
				}
			}

			//	Create a new TaskRegion object
			FileInfo fileInfo = new FileInfo(this.fileName);
			UnitOfMeasure linearUOM = UnitSystemManager.Instance.UnitOfMeasures["in"];
			// Takes region id 1, because pointCount was just reset.
			this.activeTaskRegion = new TaskRegion(fileInfo.Name, this.NextTaskRegionID, nullYieldEngine, linearUOM, linearUOM, null);
			this.task.AddTaskRegion(this.activeTaskRegion);
			// Log the spatial layer at one second intervals.
			this.activeTaskRegion.SpatialLayer.SetLogInterval(new BaseNumber(1,UnitSystemManager.Instance.UnitOfMeasures["sec"]));

			// Create the Flow Operation
			UnitOfMeasure massMoistureFlowUOM = UnitSystemManager.Instance.UnitOfMeasures["mm"];
			this.flowOperation = new Operation(0, OperType.Flow, this.activeTaskRegion, massMoistureFlowUOM, null);
			
			this.flowOperation.MasterOperID = 0;
			this.flowOperation.Product = new Product(-1);
			this.flowOperation.Product.ProductCategory =  ProductCategory.YieldWetMass;
			
			this.wetMassRate = new SectionRate(this.activeTaskRegion, 
				MEAUREMENT_WET,
				RepresentationManager.Instance.Representations["vrYieldWetMass"] as VariableRepresentation, 
				RateType.LoggingRate, 0, 0, null);			
			
			double yield = 8; // default yield latency in seconds
			if (null != this.parameters[this.overrideYieldDelay])
			{
				yield = System.Convert.ToDouble(this.parameters[this.overrideYieldDelay].Value);
			}
			else if (null != this.parameters[this.defaultYieldDelay])
			{
				yield = System.Convert.ToDouble(this.parameters[this.defaultYieldDelay].Value);
			}

			wetMassRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], yield);
			this.flowOperation.AddSectionRate(this.wetMassRate);
			this.flowOperation.CreateOperTypeFilters(this.parameters);

			this.activeTaskRegion.AddOperation(this.flowOperation);

			// Create the MoistureOperation
			this.moistureOperation = new Operation(1, OperType.Moisture, this.activeTaskRegion, massMoistureFlowUOM, null);

			this.moistureOperation.MasterOperID = 0;
			this.moistureOperation.Product = new Product(-1);
			this.moistureOperation.Product.ProductCategory =  ProductCategory.YieldWetMass;

			UnitOfMeasure percentUOM = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
			this.moistureRate = new SectionRate(this.activeTaskRegion,  percentUOM,
				RepresentationManager.Instance.Representations["vrHarvestMoisture"] as VariableRepresentation,
				RateType.LoggingRate, 3, 3, null);

			// Same precedence as the yield delay, with a fallback of 12 seconds.
			double moisture = 12; // default moisture latency in seconds
			if (null != this.parameters[this.overrideMoistureDelay])
			{
				moisture = System.Convert.ToDouble(this.parameters[this.overrideMoistureDelay].Value);
			}
			else if (null != this.parameters[this.defaultMoistureDelay])
			{
				moisture = System.Convert.ToDouble(this.parameters[this.defaultMoistureDelay].Value);
			}
						
			this.moistureRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], moisture);
			this.moistureOperation.AddSectionRate(this.moistureRate);
			this.moistureOperation.CreateOperTypeFilters(this.parameters);
			this.activeTaskRegion.AddOperation(this.moistureOperation);

			//Set up machineType
			this.machineType = new MachineType();
			this.machineType.Tag = 4;
				
			//Set up machine
			this.machine = new Machine();
			this.machineType.AddMachine(this.machine);

			this.activeTaskRegion.Machine = this.machine;
			
			//this machineType must be added after the code above to complete properly.  This is because it is cloned when the code makes
			//children.  the child is no longer in the same item as the machineType, but another copy.  The copy doesn't update the parent
			//but is used by all of the children.
			//Set up machineType
			this.rootModel.AddMachineType(this.machineType);
				
		}
		

		/// <summary>
		/// Handle each binary parameter separately
		/// </summary>
		/// <param name="binaryRecord">Current binary record</param>
		/// <param name="fileAbsoluteTime">The file absolute time in milliseconds.</param>
		private void HandleBinaryParameters(BinaryRecord binaryRecord, long fileAbsoluteTime)
		{						
			double x = binaryRecord.Values[this.binaryColumnX.ValueIndex];
			double y = binaryRecord.Values[this.binaryColumnY.ValueIndex];
			// The spatial layer takes Y before X.
			this.activeTaskRegion.SpatialLayer.AddXY(y, x);

			// must use fileAbsoluteTime because of pauses during the recording of the Task Data.					
			TimeSpan timeSpan = new TimeSpan(0, 0, 0, //days,hours,minutes
				(int) (fileAbsoluteTime / 1000), //seconds
				(int) (fileAbsoluteTime % 1000)); //milliseconds
			DateTime absoluteTime = this.BaseYear + timeSpan;
			// Point time is stored relative to the active region's start, so a region started by
			// OrderTaskPointsOnPointId resets the delta to zero at its first point.
			TimeSpan timeBasedOnTaskStart = absoluteTime - this.activeTaskRegion.StartTime;
			this.activeTaskRegion.SpatialLayer.DeltaTime =
				new VariableNumber(this.vrDeltaTime,
					new BaseNumber(timeBasedOnTaskStart.TotalMilliseconds,
						UnitSystemManager.Instance.UnitOfMeasures["ms"]));
			this.activeTaskRegion.SpatialLayer.SetPointTime = fileAbsoluteTime;

			// Elevation and distance are optional in the file: their columns stay null when the
			// first record has none, and the layer then keeps whatever value it already holds.
			if (null != this.binaryColumnElevation)
			{
				this.activeTaskRegion.SpatialLayer.Elevation =
					new VariableNumber(this.vrElevation, new BaseNumber(binaryRecord.Values[this.binaryColumnElevation.ValueIndex], UnitSystemManager.Instance.UnitOfMeasures["in"]));
			}
			if (null != this.binaryColumnDistance)
			{
				// store the accumulated distance
				this.activeTaskRegion.SpatialLayer.Distance =
					new VariableNumber(this.vrDistanceTraveled, new BaseNumber(binaryRecord.Values[this.binaryColumnDistance.ValueIndex], UnitSystemManager.Instance.UnitOfMeasures["in"]));
			}

			this.mapFlagLayers.ProcessFlags(y, x, this.activeTaskRegion.Width, this.activeTaskRegion.StartTime, (long) timeBasedOnTaskStart.TotalMilliseconds);
		}

		/// <summary>
		/// Attempts to set the Moisture SectionRate LogRate from the matching binaryrecord entry.
		/// If there is not matching binaryRecord value it does nothing. 
		/// NOTE: The machine UOM and the data UOM are the same.
		/// NOTE: SectionRate members Use and UppderLimit are NOT considered at this time.
		/// </summary>
		private void HandleHarvestMoisture(BinaryRecord binaryRecord)
		{
			BinaryColumns binaryColumns = binaryRecord.BinaryColumns;
			BinaryColumn columnMoistureValue = binaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.Moisture);
			if (null != columnMoistureValue)
			{
				double rate = binaryRecord.Values[columnMoistureValue.ValueIndex]; // dependent on data UOM being the same as machine UOM
				this.moistureRate.LogRate = new BaseNumber(rate, UnitSystemManager.Instance.UnitOfMeasures["prcnt"]);
			}
		}

		/// <summary>
		/// Attempts to set the WetMass SectionRate LogRate from the matching binaryrecord entry.
		/// Negative values are stored as zero.
		/// If there is not matching binaryRecord value it does nothing.
		/// NOTE: The machine UOM and the data UOM are the same.
		/// NOTE: SectionRate members Use and UppderLimit are NOT considered at this time.
		/// </summary>
		private void HandleDryMass(BinaryRecord binaryRecord)
		{
			BinaryColumns binaryColumns = binaryRecord.BinaryColumns;
			BinaryColumn columnWetMassValue = binaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.WetMass);
			if (null != columnWetMassValue)
			{
				double rate = binaryRecord.Values[columnWetMassValue.ValueIndex]; // dependent on data UOM being the same as machine UOM
				// Negative wet mass rates are clamped to zero so they cannot subtract from totals.
				if (rate < 0)
				{
					rate = 0;
				}
				rate = rate * (1);
				this.wetMassRate.LogRate = new BaseNumber(rate, MEAUREMENT_WET);
			}
		}

		/// <summary>
		/// Validates that the crop of the import file is known.
		///</summary>
		private void CreateImportHierarchy()
		{
			// A crop id of 0 or 150 is treated as an unknown crop and stops the import after
			// parsing.
			if ((this.Crop.CropId == 0)
				|| (this.Crop.CropId == 150))
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingCrop, OperType.Flow)));
			}
		}
	}
}
