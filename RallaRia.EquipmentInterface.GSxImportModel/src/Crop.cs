/*
 * Holds the in-memory model that an import fills. Crops own tasks, tasks own task regions, and
 * machine and implement types own their machines and implements. Each Add method stores the child
 * and calls SetParent so the child links back to its owner, and Clear on a crop or task walks down
 * that tree, emptying each level. Task keeps Rx file names by operation ID until
 * HookUpMissingAttributes copies them onto matching operations, so regions and their operations
 * must be in place first. ICDataMap gathers per-record statuses, depths and conditions and later
 * writes them onto one task region, while Point, ABLine and CircleTrack only hold positions,
 * numbers and distances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Adds nothing to TaggedEntity; the empty constructor is the only member declared here.
	/// </summary>
	public class TgtCrop : TaggedEntity
	{

		public TgtCrop()
		{
		}
	}		
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Groups Machine objects under one name; the Machine property returns the live backing list,
	/// so callers adding to it directly bypass the duplicate check and the SetParent call that
	/// AddMachine makes.
	/// </summary>
	public class MachineType : TaggedEntity
	{
		private List<Machine> _machineList = new List<Machine>();
		private string _name = string.Empty;

		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}

		public List<Machine> Machine
		{
			get {return _machineList;}
		}

		/// <summary>
		/// Empties the list only; no SetParent call is made, so removed machines keep whatever
		/// parent AddMachine gave them.
		/// </summary>
		public void Clear()
		{
			Machine.Clear();
		}

		public void AddMachine(Machine machine)
		{
			// A null machine is reported through ExceptionManager.Throw with Models.Machine as the
			// parameter name.
			if (machine == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Machine));
			}
			// List.Contains uses the machine's equality, so adding the same machine twice keeps
			// one entry, yet SetParent below still runs on every call.
			if (!_machineList.Contains(machine))
			{
				_machineList.Add(machine);
			}
			machine.SetParent(this);
		}
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	public class Implement : TaggedEntity
	{
		private string _unitSerialNumber = string.Empty;
		private string _name = string.Empty;

		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}

		public string UnitSerialNumber
		{
			get {return _unitSerialNumber;}
			set {_unitSerialNumber = value;}
		}
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Same ownership pattern as MachineType, for implements: AddImplement skips duplicates but
	/// always calls SetParent, and Clear empties the list without touching the implements.
	/// </summary>
	public class ImplementType : TaggedEntity
	{
		private List<Implement> _implementList = new List<Implement>();
		private string _name = string.Empty;

		public string Name
		{
			get {return _name;}
			set {_name = value;}
		}

		public List<Implement> Implement
		{
			get {return _implementList;}
		}

		public void Clear()
		{
			Implement.Clear();
		}

		public void AddImplement(Implement implement)
		{
			if (implement == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Implement));
			}
			if (!_implementList.Contains(implement))
			{
				_implementList.Add(implement);
			}
			implement.SetParent(this);
		}
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Owned by a crop and owning task regions; the TaskRegion property exposes the live list.
	/// </summary>
	public class Task : HeirarchicalEntity
	{
        private int _taskID;
        private Dictionary<int, string> _rxFileNames;
		private List<TaskRegion> _taskRegionList = new List<TaskRegion>();
		private string _name = string.Empty;

		public string Name
		{
			get {return _name;}
			set{_name = value;}
		}

        public int TaskID
        {
            get { return _taskID; }
            set { _taskID = value; }
        }

		public List<TaskRegion> TaskRegion
		{
			get {return _taskRegionList;}
		}

		/// <summary>
		/// Clears each region's contents before dropping the regions, so the whole subtree below
		/// this task is emptied, not just detached.
		/// </summary>
		public void Clear()
		{
			foreach (TaskRegion taskRegion in TaskRegion)
			{
				taskRegion.Clear();
			}
			TaskRegion.Clear();
		}

		/// <summary>
		/// Unlike AddMachine and AddImplement, no duplicate check is made: adding the same region
		/// twice leaves two entries, and HookUpMissingAttributes then visits it twice.
		/// </summary>
		public void AddTaskRegion(TaskRegion taskRegion)
		{
			if (taskRegion == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("TaskRegion"));
			}

			_taskRegionList.Add(taskRegion);
			taskRegion.SetParent(this);
		}

		/// <summary>
		/// List.Remove drops only the first matching entry and returns quietly when the region is
		/// absent; the region's parent link is not reset.
		/// </summary>
		public void RemoveTaskRegion(TaskRegion taskRegion)
		{
			if (taskRegion == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("TaskRegion"));
			}

			_taskRegionList.Remove(taskRegion);
		}

        /// <summary>
        /// The dictionary is created on first store with room for 16 entries; storing again under
        /// the same operID replaces the earlier name, so the last name stored wins.
        /// </summary>
        public void StoreRxFileName(int operID, string fileName)
        {
            if (_rxFileNames == null)
            {
                _rxFileNames = new Dictionary<int, string>(16);
            }
            _rxFileNames[operID] = fileName;
        }

        /// <summary>
        /// For every region and every stored operation ID, looks the operation up with GetOperation
        /// and sets its RxFileName when found; IDs with no matching operation are simply dropped.
        /// Example: after StoreRxFileName(3, name), with two regions that both hold operation 3,
        /// both operations get that name.
        /// </summary>
        public void HookUpMissingAttributes()
        {
            if (_rxFileNames != null)
            {
                Operation operation;
                foreach (TaskRegion taskRegion in _taskRegionList)
                {
                    foreach (int operID in _rxFileNames.Keys)
                    {
                        operation = taskRegion.GetOperation(operID);
                        if (operation != null)
                        {
                            operation.RxFileName = _rxFileNames[operID].ToString();
                        }
                    }
                }
                // The stored names are discarded after one pass, so a second call does nothing
                // unless StoreRxFileName runs again, and regions added after this call never
                // receive earlier names.
                _rxFileNames.Clear();
                _rxFileNames = null;
            }
        }
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Top of the task tree for one crop, carrying standard weight and moisture values and a crop
	/// ID that is 150 until set.
	/// </summary>
	public class Crop : HeirarchicalEntity
	{
		private List<Task> _taskList = new List<Task>();
		private VariableNumber _stdCropWeight;
		private VariableNumber _stdMoisture;
        private int _cropId = 150;
        private string _cropName = "";

		public List<Task> Task
		{
			get {return _taskList;}
		}

		public VariableNumber StdCropWeight
		{
			get {return _stdCropWeight;}
			set {_stdCropWeight = value;}
		}

		public VariableNumber StdMoisture
		{
			get {return _stdMoisture;}
			set {_stdMoisture = value;}
		}

        public int CropId
        {
            get { return _cropId; }
            set { _cropId = value; }
        }

        public string CropName
        {
            get { return _cropName; }
            set { _cropName = value; }
        }

		/// <summary>
		/// Cascades through Task.Clear, which in turn clears every task region, before emptying the
		/// task list.
		/// </summary>
		public void Clear()
		{
			foreach (Task task in Task)
			{
				task.Clear();
			}
			Task.Clear();
		}

		/// <summary>
		/// No duplicate check is made here either, so the same task can appear in the list twice.
		/// </summary>
		public void AddTask(Task task)
		{
			if (task == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Task));
			}
			
			_taskList.Add(task);
			task.SetParent(this);
		}
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Value type, so copies are independent: PointA and CenterPoint return copies, and changing a
	/// coordinate means assigning a whole new Point back to the property.
	/// </summary>
	public struct Point
	{
		public double Latitude;
		public double Longitude;

		public Point(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}
	}

	/// <summary>
	/// The distance setters reject null, but the fields start null, so both getters return null
	/// until a value has been set.
	/// </summary>
	public class ABLine
	{
		private int _abLineNumber;
		private Point _pointA;
		private VariableNumber _northDistance;
		private VariableNumber _eastDistance;

		public Point PointA
		{
			get {return _pointA;}
			set {_pointA = value;}
		}

		public int ABLineNumber
		{
			get {return _abLineNumber;}
			set {_abLineNumber = value;}
		}

		public VariableNumber NorthDistance
		{
			get {return _northDistance;}
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Models.NorthDistance));
				}
				_northDistance = value;
			}
		}

		public VariableNumber EastDistance
		{
			get {return _eastDistance;}
			set
			{
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Models.EastDistance));
				}
				_eastDistance = value;
			}
		}
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// CircleTrackNumber reads and writes _circleTrackLineNumber; RadiusOffset rejects null on set
	/// but is null until it is first set.
	/// </summary>
	public class CircleTrack
	{
		private int _circleTrackLineNumber;
		private Point _centerPoint;
		private VariableNumber _radiusOffset;

		public Point CenterPoint
		{
			get {return _centerPoint;}
			set {_centerPoint = value;}
		}

		public int CircleTrackNumber
		{
			get {return _circleTrackLineNumber;}
			set {_circleTrackLineNumber = value;}
		}

		public VariableNumber RadiusOffset
		{
			get {return _radiusOffset;}
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new ArgumentNullException(Models.RadiusOffset));
				}
				_radiusOffset = value;
			}
		}
	}
}

// ***************************************************************************

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Accumulates values keyed by section ID, operation ID and section-rate ID in the four
    /// Hashtables, plus one value per field condition, then applies them all to a task region in
    /// ProcessICSpatialValues. Setting the same key again overwrites the earlier value, so the
    /// latest call wins.
    /// </summary>
    public class ICDataMap
    {
		private Hashtable _sectionStatus = new Hashtable(16);
		private Hashtable _operationStatus = new Hashtable(16);
		private Hashtable _operationDepth = new Hashtable(16);
		private Hashtable _sectionRateSensorStatus = new Hashtable(16);

		/// <summary>
		/// -1 is what reaches the spatial layer when SetStageGrowth was never called.
		/// </summary>
		private int _stageGrowthID = -1;
		private VariableNumber _airTemp;
		private VariableNumber _soilTemp;
		private VariableNumber _windSpeed;
		private DefinedTypeValue _windDir;
		private VariableNumber _humidity;
		private DefinedTypeValue _applicationMethod;
		private TillageType _tillageType;
		private DefinedTypeValue _soilMoisture;
		private DefinedTypeValue _sky;

		/// <summary>
		/// Keyed by sectionRate.RateId, so only the ID matters when ProcessICSpatialValues later
		/// matches rates under each operation.
		/// </summary>
		public void SetSectionRateSensorStatus(SectionRate sectionRate, DefinedTypeValue status)
		{
			if (sectionRate == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.SectionRate));
			}
			if (status == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Status));
			}		
			_sectionRateSensorStatus[sectionRate.RateId] = status;
		}

		public void SetSectionStatus(Section section, DefinedTypeValue status)
		{
			if (section == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Section));
			}
			if (status == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Status));
			}		
			_sectionStatus[section.SectionID] = status;
		}

		public void SetOperationStatus(Operation operation, DefinedTypeValue status)
		{
			if (operation == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Operation));
			}
			if (status == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Status));
			}		
			_operationStatus[operation.OperId] = status;
		}

		/// <summary>
		/// The depth is stored as given; ProcessICSpatialValues later wraps it in a VariableNumber
		/// whose representation depends on the operation type, or clears the depth when IsNull is
		/// set.
		/// </summary>
		public void SetOperationDepth(Operation operation, BaseNumber depth)
		{
			if (operation == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Operation));
			}
			if (depth == null )
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Depth));
			}		
			_operationDepth[operation.OperId] = depth;
		}
        
		public void SetApplicationMethod(DefinedTypeValue applicationMethod)
		{
			if (applicationMethod == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.ApplicationMethod));
			}	
			_applicationMethod = applicationMethod;	
		}

		/// <summary>
		/// Enum.IsDefined rejects any integer cast to TillageType that is not one of its named
		/// members, so such values are reported instead of stored.
		/// </summary>
		public void SetTillageType(TillageType tillageType)
		{
			if (!Enum.IsDefined(typeof(TillageType), tillageType ))
			{
				ExceptionManager.Throw(new ArgumentException(Models.TillageTypeInvalid));
			}
			_tillageType = tillageType;
		}
		
		public void SetSoilMoisture(DefinedTypeValue soilMoisture)
		{
			if (soilMoisture == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.SoilMoisture));
			}	
			_soilMoisture = soilMoisture;	
		}

		/// <summary>
		/// No range check is made; any int, including negatives, is stored as given.
		/// </summary>
		public void SetStageGrowth(int stageGrowth)
		{
			_stageGrowthID = stageGrowth;
		}

		public void SetAirTemp(VariableNumber airTemp)
		{
			if (airTemp == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.AirTemp));
			}	
			_airTemp = airTemp;	
		}

		public void SetHumidity(VariableNumber humidity)
		{
			if (humidity == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Humidity));
			}	
			_humidity = humidity;	
		}

		public void SetSoilTemp(VariableNumber soilTemp)
		{
			if (soilTemp == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.SoilTemp));
			}	
			_soilTemp = soilTemp;	
		}

		public void SetSky(DefinedTypeValue sky)
		{
			if (sky == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.Sky));
			}	
			_sky = sky;	
		}

		public void SetWindDir(DefinedTypeValue windDir)
		{
			if (windDir == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.WindDir));
			}	
			_windDir = windDir;
		}

		public void SetWindSpeed(VariableNumber windSpeed)
		{
			if (windSpeed == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.WindSpeed));
			}	
			_windSpeed = windSpeed;	
		}

		/// <summary>
		/// Every condition field is copied onto taskRegion.SpatialLayer whether or not its setter
		/// was called, so unset ones overwrite the layer with null, -1 or the zero tillage value.
		/// </summary>
		public void ProcessICSpatialValues(TaskRegion taskRegion)
		{
			if (taskRegion == null)
			{
				ExceptionManager.Throw(new ArgumentNullException(Models.TaskRegion));
			}

			taskRegion.SpatialLayer.ApplicationMethod = _applicationMethod;
			taskRegion.SpatialLayer.TillageType = _tillageType;
			taskRegion.SpatialLayer.SoilMoisture = _soilMoisture;
			taskRegion.SpatialLayer.StageGrowthID = _stageGrowthID;
			taskRegion.SpatialLayer.Sky = _sky;
			taskRegion.SpatialLayer.AirTemp = _airTemp;
			taskRegion.SpatialLayer.Humidity = _humidity;
			taskRegion.SpatialLayer.SoilTemp = _soilTemp;
			taskRegion.SpatialLayer.WindDir = _windDir;
			taskRegion.SpatialLayer.WindSpeed = _windSpeed;

			// Sections with no stored status keep their current Status.
			foreach (Section section in taskRegion.Section)
			{
				if (_sectionStatus.Contains(section.SectionID))
				{
					section.Status = (DefinedTypeValue)_sectionStatus[section.SectionID];
				}
			}
			string representationNameToUse;
			foreach (Operation operation in taskRegion.Operation)
			{
				if (_operationStatus.Contains(operation.OperId))
				{
					operation.Status = (DefinedTypeValue)_operationStatus[operation.OperId];
				}
				// Depth is applied only when a depth was stored for this operation and its type is
				// neither Harvest nor Spraying.
				if (_operationDepth.Contains(operation.OperId) 
					&& operation.OperType != OperType.Harvest 
					&& operation.OperType != OperType.Spraying )
				{
					// Seeding uses vrSeedDepthTarget, Tillage uses vrTillageDepthTarget, and any
					// other type keeps vrAppHeightTarget; for example, a Seeding operation with a
					// stored depth of 5 gets a VariableNumber under vrSeedDepthTarget wrapping
					// that 5.
					representationNameToUse = "vrAppHeightTarget";

					if (operation.OperType == OperType.Seeding)
					{
						representationNameToUse = "vrSeedDepthTarget";
					}
					else
					{
						if (operation.OperType == OperType.Tillage)
						{
							representationNameToUse = "vrTillageDepthTarget";
						}
					}

					// A stored depth flagged IsNull clears the operation's depth instead of
					// building a VariableNumber from it.
					if (((BaseNumber)_operationDepth[operation.OperId]).IsNull)
					{
						operation.SetDepthNull();
					}
					else
					{
						operation.Depth = new VariableNumber(
							(RepresentationManager.Instance.Representations[representationNameToUse] as VariableRepresentation),
							(_operationDepth[operation.OperId] as BaseNumber));
					}
				}
				// Sensor statuses are matched per section rate inside each operation, so one
				// stored rate ID updates every rate with that ID in this region.
				foreach (SectionRate sectionRate in operation.SectionRate)
				{
					if (_sectionRateSensorStatus.Contains(sectionRate.RateId))
					{
						sectionRate.SensorStatus = (DefinedTypeValue)_sectionRateSensorStatus[sectionRate.RateId];
					}
				}
			}
		}
	}
}
