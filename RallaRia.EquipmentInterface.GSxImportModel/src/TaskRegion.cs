/*
 * Holds the settings of one imported logging region and routes that region's measured values into
 * a spatial shape layer. TaskRegion keeps its operations and sections in dictionaries keyed by
 * their own IDs and parents each one to itself. It passes heading, distance, elevation, time, soil
 * and weather values through to a nested TaskRegionSpatialLayer, which wraps either a latency or a
 * null-latency shape layer. A region built with a cascade region shares that region's filter list
 * and links each new spatial value to the matching value in the cascade; Clone uses this to tie a
 * copy to its source. The property setters write values into the layer, DataRowComplete and
 * CompleteQueuing are passed on to the same layer, and filters made through the Create methods
 * pick up later Width changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.GSxProviderCommon;
using RallaRia.Utilities;
using RallaRia.UnitSystem;
using RallaRia.Diagnostics;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.SpatialLayerWrapper;
using RallaRia.EquipmentInterface.TimeBuffer;


namespace RallaRia.EquipmentInterface.GSxImportModel
{
    /// <summary>
    /// This class stores general information about a defined region.  This information can
    /// be used to span all observations made within this region.
    /// </summary>
    /// <remarks>
    /// It holds information such as: Machine, Load, Residue,
    /// Operation, and GeoParameters.
    /// </remarks>
    public class TaskRegion : HeirarchicalEntity
    {
        /// <summary>
        /// Operations keyed by OperId. Entries are added only through AddOperation, which refuses a
        /// second, different object with an OperId already present. The Operation property,
        /// GetSectionRate, Clear and Clone all read from this table.
        /// </summary>
        private Dictionary<int, Operation> _operationHashTable = new Dictionary<int, Operation>(16);
        /// <summary>
        /// Sections keyed by SectionID, filled only through AddSection under the same rule that a
        /// different object with an existing ID is refused. Both tables start with room for 16
        /// entries.
        /// </summary>
        private Dictionary<int, Section> _sectionsHashTable = new Dictionary<int, Section>(16);
        /// <summary>
        /// Created once in the constructor and never replaced. Every heading, distance, elevation,
        /// time, soil and weather property of the region reads and writes through it, and Width
        /// changes are pushed into its filters.
        /// </summary>
        private TaskRegionSpatialLayer _spatialLayer;

        private ResidueType _residue;
        private bool _residueSpecified;
        private Load _load;
        private RecordControlType _recordControl;
        private bool _recordControlSpecified;
        private Operator _operator;
        private Machine _machine;
        private bool _noPoints;
        private VariableNumber _width;
        private bool _startDateTimeSpecified;
        /// <summary>
        /// Defaults to midnight on 1 January of the current year by the local clock. Until
        /// StartTime is assigned this default is returned and StartTimeSpecified stays false.
        /// </summary>
        private DateTime _startTime = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0, 0);
        private string _fileName;
        private int _id;
        private bool _useNullLatencyEngine;


        /// <summary>
        /// Constructor
        /// </summary>
        public TaskRegion(string fileName, int id, bool useNullLatencyEngine, UnitOfMeasure uomElevation, UnitOfMeasure uomDistance, TaskRegion taskRegionCascade)
        {
            // Null or empty file names and null units are reported before any field is set. The
            // elevation and distance units become both source and target unit of those spatial
            // values. From the cascade region only its spatial layer is used, so the new layer
            // shares that layer's filter list and links each of its spatial values to the matching
            // cascade value.
            if (string.IsNullOrEmpty(fileName))
                ExceptionManager.Throw(new ArgumentNullException("FileName"));
            if (null == uomElevation)
                ExceptionManager.Throw(new ArgumentNullException("uomElevation"));
            if (null == uomDistance)
                ExceptionManager.Throw(new ArgumentNullException("uomDistance"));

            _id = id;
            _fileName = fileName;
            _useNullLatencyEngine = useNullLatencyEngine;
            _spatialLayer = new TaskRegionSpatialLayer(_useNullLatencyEngine, uomElevation, uomDistance,
                (null != taskRegionCascade) ? taskRegionCascade._spatialLayer : null);
        }


        /// <summary>
        /// Returns the live dictionary rather than a copy, so Clone and CopyFrom can walk another
        /// region's operations in place; changes made through it affect this region directly.
        /// </summary>
        internal Dictionary<int, Operation> OperationsTable { get { return _operationHashTable; } }


        /// <summary>
        /// Live section dictionary, used the same way as OperationsTable.
        /// </summary>
        internal Dictionary<int, Section> SectionsTable { get { return _sectionsHashTable; } }


        public bool UseNullLatencyEngine { get { return _useNullLatencyEngine; } }


        public TaskRegionSpatialLayer SpatialLayer { get { return _spatialLayer; } }


        /// <summary>
        /// The date on which the farm operation was started.
        /// </summary>
        public DateTime StartTime
        {
            // Any assignment marks the start time as specified, even one that stores the default
            // value. No member sets the flag back to false.
            get { return _startTime; }
            set
            {
                _startTime = value;
                _startDateTimeSpecified = true;
            }
        }

        /// <summary>
        /// Determines if StartTime has been set.
        /// </summary>
        public bool StartTimeSpecified { get { return _startDateTimeSpecified; } }


        /// <summary>
        /// Class that describes the load carried by a carrier.  This can be in the form
        /// of tank or load loss.
        /// </summary>
        public Load Load { get { return _load; } set { _load = value; } }


        /// <summary>
        /// Datatype that defines the amount of residue that exists in a field
        /// at a given point in time.
        /// </summary>
        public ResidueType Residue
        {
            // Assigning marks residue as specified. Clone and CopyFrom overwrite that flag
            // afterwards with the source region's flag.
            get { return _residue; }
            set
            {
                _residue = value;
                _residueSpecified = true;
            }
        }

        /// <summary>
        /// Determines if Residue has been set.
        /// </summary>
        public bool ResidueSpecified { get { return _residueSpecified; } }


        /// <summary>
        /// This element defines how point observations are recorded.  Currently this
        /// element only has one enumeration: Normal.  Normal means that point observations
        /// will be reported at all time intervals.  It is possible to use this element to
        /// extend functionality and allow for point recording requirements outside of
        /// time based observations.
        /// </summary>
        public RecordControlType RecordControl
        {
            // Same pattern as Residue: any assignment sets the specified flag, and Clone and
            // CopyFrom then copy the source's flag over it.
            get { return _recordControl; }
            set
            {
                _recordControl = value;
                _recordControlSpecified = true;
            }
        }

        /// <summary>
        /// Determines if the RecordControl has been set.
        /// </summary>
        public bool RecordControlSpecified { get { return _recordControlSpecified; } }


        /// <summary>
        /// Datatype containing information about the system operator and the operator's
        /// association.
        /// </summary>
        public Operator Operator
        {
            // The setter reparents the operator to this region through SetParent, so after an
            // assignment the operator's parent is the region that received it last; CopyFrom takes
            // another region's operator this way.
            get { return _operator; }
            set
            {
                _operator = value;
                _operator.SetParent(this);
            }
        }


        /// <summary>
        /// Datatype definition of a logging machine.
        /// </summary>
        public Machine Machine { get { return _machine; } set { _machine = value; } }


        /// <summary>
        /// Specifies that no data will be expected to be logged within this Task.
        /// </summary>
        public bool NoPoints { get { return _noPoints; } set { _noPoints = value; } }


        /// <summary>
        /// Measurement of the width in distance-units that this task had.
        /// </summary>
        public VariableNumber Width
        {
            // A non-null width is pushed to every width-dependent filter in the spatial layer's
            // filter list, which includes filters shared with a cascade region. Assigning null
            // stores null here but leaves the filters with their previous width.
            get { return _width; }
            set
            {
                _width = value;
                if (null != _width)
                    _spatialLayer.UpdateWidth(_width);
            }
        }


        /// <summary>
        /// Null is reported as an error, but an empty string is accepted here, whereas the
        /// constructor rejects both null and empty names.
        /// </summary>
        public string FileName { get { return _fileName; } set { if (null == value) ExceptionManager.Throw(new ArgumentNullException(Strings.FileName));  _fileName = value; } }


        /// <summary>
        /// Identifier for this specific task region.  This reference number is configured
        /// internal to the Domain, but can be configured to be unique outside of the domain
        /// if need be.  The unique combination of TaskID and the ID will define a unique
        /// observation set.
        /// </summary>
        public int ID { get { return _id; } set { _id = value; } }


        /// <summary>
        /// This and the following value properties pass straight through to the spatial layer: the
        /// getter returns what the layer reports, and the layer decides in its setter whether a
        /// null or IsNull value invalidates the field. The SpatialValue properties hand out the
        /// underlying spatial value objects themselves, so callers can work on them without going
        /// through these wrappers.
        /// </summary>
        public VariableNumber Heading
        {
            get { return _spatialLayer.Heading; }
            set { _spatialLayer.Heading = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueHeading
        {
            get { return _spatialLayer.SpatialValueHeading; }
        }


        public VariableNumber Distance
        {
            get { return _spatialLayer.Distance; }
            set { _spatialLayer.Distance = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueDistance
        {
            get { return _spatialLayer.SpatialValueDistance; }
        }


        public VariableNumber Elevation
        {
            get { return _spatialLayer.Elevation; }
            set { _spatialLayer.Elevation = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueElevation
        {
            get { return _spatialLayer.SpatialValueElevation; }
        }


        public VariableNumber DeltaTime
        {
            // Unlike most values here, reading DeltaTime never gives null: when no time is valid
            // the layer returns a new zero VariableNumber in the ms unit. The layer's setter
            // stores the given value without a null check.
            get { return _spatialLayer.DeltaTime; }
            set { _spatialLayer.DeltaTime = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueDeltaTime
        {
            get { return _spatialLayer.SpatialValueDeltaTime; }
        }


        public int StageGrowthID
        {
            // Reads -1 when the value is not valid. The layer's setter writes the integer
            // directly, so clearing it needs SetStageGrowthIDNull.
            get { return _spatialLayer.StageGrowthID; }
            set { _spatialLayer.StageGrowthID = value; }
        }


        public ISpatialValueInt32 SpatialValueStageGrowthID
        {
            get { return _spatialLayer.SpatialValueStageGrowthID; }
        }


        public DefinedTypeValue SoilMoisture
        {
            get { return _spatialLayer.SoilMoisture; }
            set { _spatialLayer.SoilMoisture = value; }
        }


        public ISpatialValueDefinedType SpatialValueSoilMoisture
        {
            get { return _spatialLayer.SpatialValueSoilMoisture; }
        }


        public TillageType TillageType
        {
            // Reads TillageType.Undefined when not valid; the layer stores the enum as its Int32
            // value.
            get { return _spatialLayer.TillageType; }
            set { _spatialLayer.TillageType = value; }
        }


        public ISpatialValueInt32 SpatialValueTillageType
        {
            get { return _spatialLayer.SpatialValueTillageType; }
        }


        public DefinedTypeValue ApplicationMethod
        {
            get { return _spatialLayer.ApplicationMethod; }
            set { _spatialLayer.ApplicationMethod = value; }
        }


        public ISpatialValueDefinedType SpatialValueApplicationMethod
        {
            // Reads the layer's SpatialValueApplicationMethodID, the one place where the layer's
            // member name differs from this property's name.
            get {   return _spatialLayer.SpatialValueApplicationMethodID; }
        }


        public DefinedTypeValue Sky
        {
            get { return _spatialLayer.Sky; }
            set { _spatialLayer.Sky = value; }
        }


        public ISpatialValueDefinedType SpatialValueSky
        {
            get { return _spatialLayer.SpatialValueSky; }
        }


        /// <summary>
        /// Surface wind direction.
        /// </summary>
        public DefinedTypeValue WindDir
        {
            get { return _spatialLayer.WindDir; }
            set { _spatialLayer.WindDir = value; }
        }


        /// <summary>
        /// Wind direction is in cardinal directions.
        /// </summary>
        public ISpatialValueDefinedType SpatialValueWindDir
        {
            get { return _spatialLayer.SpatialValueWindDir; }
        }


        /// <summary>
        /// Surface air temperature.
        /// </summary>
        public VariableNumber AirTemp
        {
            get { return _spatialLayer.AirTemp; }
            set { _spatialLayer.AirTemp = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueAirTemp
        {
            get { return _spatialLayer.SpatialValueAirTemp; }
        }


        public VariableNumber Humidity
        {
            get { return _spatialLayer.Humidity; }
            set { _spatialLayer.Humidity = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueHumidity
        {
            get { return _spatialLayer.SpatialValueHumidity; }
        }


        public VariableNumber SoilTemp
        {
            get { return _spatialLayer.SoilTemp; }
            set { _spatialLayer.SoilTemp = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueSoilTemp
        {
            get { return _spatialLayer.SpatialValueSoilTemp; }
        }


        public VariableNumber WindSpeed
        {
            get { return _spatialLayer.WindSpeed; }
            set { _spatialLayer.WindSpeed = value; }
        }


        public ISpatialValueRepresentationNumber SpatialValueWindSpeed
        {
            get { return _spatialLayer.SpatialValueWindSpeed; }
        }


        public List<Operation> Operation
        {
            get
            {
                // Each read builds a new list from the dictionary values, so adding to or removing
                // from the returned list does not change the region. Order follows the
                // dictionary's enumeration, not the numeric order of OperId.
                return new List<Operation>(_operationHashTable.Values);
            }
        }


        public List<Section> Section
        {
            get
            {
                // Same snapshot behaviour as Operation, built from the section table.
                return new List<Section>(_sectionsHashTable.Values);
            }
        }


        /// <summary>
        /// The Is...Null and Set...Null pairs below forward to the layer, where a value is null
        /// when its spatial value is not valid; setting one field null leaves the other fields
        /// unchanged.
        /// </summary>
        public bool IsHeadingNull()
        {
            return _spatialLayer.IsHeadingNull();
        }


        public void SetHeadingNull()
        {
            _spatialLayer.SetHeadingNull();
        }


        public bool IsDistanceNull()
        {
            return _spatialLayer.IsDistanceNull();
        }


        public void SetDistanceNull()
        {
            _spatialLayer.SetDistanceNull();
        }


        public bool IsElevationNull()
        {
            return _spatialLayer.IsElevationNull();
        }


        public void SetElevationNull()
        {
            _spatialLayer.SetElevationNull();
        }


        public bool IsDeltaTimeNull()
        {
            return _spatialLayer.IsDeltaTimeNull();
        }


        public void SetDeltaTimeNull()
        {
            _spatialLayer.SetDeltaTimeNull();
        }


        public bool IsStageGrowthIDNull()
        {
            return _spatialLayer.IsStageGrowthIDNull();
        }


        public void SetStageGrowthIDNull()
        {
            _spatialLayer.SetStageGrowthIDNull();
        }


        public bool IsSoilMoistureNull()
        {
            return _spatialLayer.IsSoilMoistureNull();
        }


        public void SetSoilMoistureNull()
        {
            _spatialLayer.SetSoilMoistureNull();
        }


        public bool IsTillageTypeNull()
        {
            return _spatialLayer.IsTillageTypeNull();
        }


        public void SetTillageTypeNull()
        {
            _spatialLayer.SetTillageTypeNull();
        }


        public bool IsApplicationMethodNull()
        {
            return _spatialLayer.IsApplicationMethodNull();
        }


        public void SetApplicationMethodNull()
        {
            _spatialLayer.SetApplicationMethodNull();
        }


        public bool IsSkyNull()
        {
            return _spatialLayer.IsSkyNull();
        }


        public void SetSkyNull()
        {
            _spatialLayer.SetSkyNull();
        }


        public bool IsWindDirNull()
        {
            return _spatialLayer.IsWindDirNull();
        }


        public void SetWindDirNull()
        {
            _spatialLayer.SetWindDirNull();
        }


        public bool IsAirTempNull()
        {
            return _spatialLayer.IsAirTempNull();
        }


        public void SetAirTempNull()
        {
            _spatialLayer.SetAirTempNull();
        }


        public bool IsHumidityNull()
        {
            return _spatialLayer.IsHumidityNull();
        }


        public void SetHumidityNull()
        {
            _spatialLayer.SetHumidityNull();
        }


        public bool IsSoilTempNull()
        {
            return _spatialLayer.IsSoilTempNull();
        }


        public void SetSoilTempNull()
        {
            _spatialLayer.SetSoilTempNull();
        }


        public bool IsWindSpeedNull()
        {
            return _spatialLayer.IsWindSpeedNull();
        }


        public void SetWindSpeedNull()
        {
            _spatialLayer.SetWindSpeedNull();
        }


        public void ChangeElevationSourceUOM(UnitOfMeasure newUOM)
        {
            // Changes only the source unit of the elevation value. Clone reads this source unit
            // back, so regions cloned afterwards are built with the new unit.
            SpatialLayer.ChangeElevationSourceUOM(newUOM);
        }


        public void CompleteQueuing()
        {
            // Forwards to the spatial layer, which in turn calls CompleteQueuing on the shape
            // layer wrapper.
            _spatialLayer.CompleteQueuing();
        }


        /// <summary>
        /// Tells all the queues to commits data written to it, that data row (deltapoint)
        /// is complete. An example, once the Time2 data row is written to the errorcorrection
        /// queue. An Time2 data row is one sequence of PGN65280. He or she can now continue
        /// and write Time2 into the PGN65280 queue. Time2 PGN65280 is longer dependent on Time1
        /// PGN65280. Time2 PGN65280 is no longer open for data edition.
        /// </summary>
        public void DataRowComplete()
        {
            _spatialLayer.DataRowComplete();
        }


        #region Clear

        public void Clear()
        {
            // Operation and Section return new lists built from the tables, so the tables
            // themselves are cleared here after each element has been cleared.
            foreach (Operation operation in Operation)
            {
                operation.Clear();
            }
            _operationHashTable.Clear();

            foreach (Section section in Section)
            {
                section.Clear();
            }
            _sectionsHashTable.Clear();

            // Load is cleared in place rather than dropped. Machine, Operator, Width and the
            // spatial layer are left untouched by Clear.
            if (Load != null)
            {
                Load.Clear();
            }
        } 
        #endregion


        #region AddOperation

        public void AddOperation(Operation operation)
        {
            // Adding the same instance again is allowed and just reassigns the entry and its
            // parent; only a different object with an OperId already in the table is reported.
            // Example: adding operation A with OperId 3 twice succeeds, but adding another
            // operation B with OperId 3 afterwards is reported as OperationAlreadyExists with the
            // ID 3.
            if (null == operation)
                ExceptionManager.Throw(new ArgumentNullException(Strings.Operation));
            if (_operationHashTable.ContainsKey(operation.OperId) && _operationHashTable[operation.OperId] != operation)
                ExceptionManager.Throw(new ApplicationException(String.Format(Strings.OperationAlreadyExists, operation.OperId)));

            _operationHashTable[operation.OperId] = operation;
            operation.SetParent(this);
        }
        #endregion


        #region GetOperation

        public Operation GetOperation(int operationID)
        {
            // An unknown ID returns null rather than reporting an error, so callers must check the
            // result.
            if (_operationHashTable.ContainsKey(operationID))
                return _operationHashTable[operationID];
            else
                return null;
        } 
        #endregion


        #region GetSectionRate

        public SectionRate GetSectionRate(int rateId)
        {
            // Asks each operation in turn and returns the first SectionRate any of them reports
            // for rateId. If two operations hold a rate with the same ID, which one is returned
            // depends on the dictionary's enumeration order. Returns null when no operation has
            // the rate, including when the table is empty.
            foreach (KeyValuePair<int, Operation> pair in _operationHashTable)
            {
                Operation operation = pair.Value;
                SectionRate sectionRate = operation.GetSectionRate(rateId);
                if (sectionRate != null)
                    return sectionRate;
            }

            return null;
        } 
        #endregion


        #region AddSection

        public void AddSection(Section section)
        {
            // Same rule as AddOperation, keyed on SectionID: the same instance may be added again,
            // a different one with a taken ID is reported as SectionAlreadyExists.
            if (null == section)
                ExceptionManager.Throw(new ArgumentNullException(Strings.Section));
            if (_sectionsHashTable.ContainsKey(section.SectionID) && _sectionsHashTable[section.SectionID] != section)
                ExceptionManager.Throw(new ApplicationException(String.Format(Strings.SectionAlreadyExists, section.SectionID)));

            _sectionsHashTable[section.SectionID] = section;
            section.SetParent(this);
        }
        #endregion


        #region GetSection
        public Section GetSection(int sectionID)
        {
            // Null for an unknown section ID.
            if (_sectionsHashTable.ContainsKey(sectionID))
                return _sectionsHashTable[sectionID];
            else
                return null;
        }
        #endregion


        #region Clone
        /// <summary>
        /// Performs a deep copy clone of the TaskRegion
        /// </summary>
        public object Clone(int newID)
        {
            // The copy gets the current source units of this region's elevation and distance
            // values, read through a cast to ISpatialValueUomNumber, and this region as its
            // cascade. Its spatial layer therefore shares this layer's filter list and links each
            // spatial value to the matching one here.
            TaskRegion task = new TaskRegion(FileName, newID, _useNullLatencyEngine,
                ((ISpatialValueUomNumber)_spatialLayer.SpatialValueElevation).SourceUnitOfMeasure,
                ((ISpatialValueUomNumber)_spatialLayer.SpatialValueDistance).SourceUnitOfMeasure, this);
                        
            if (Load != null)
                task.Load = Load.Clone();

            task.Machine = Machine;

            task.NoPoints = NoPoints;

            task.Residue = Residue;
            // The Residue setter has just marked residue as specified; this copies the source flag
            // over it so a residue that was never set stays unspecified in the copy.
            task._residueSpecified = _residueSpecified;

            if (Operator != null)
                task.Operator = Operator.Clone(task);

            task.RecordControl = RecordControl;
            // Restores the source's RecordControl flag after the setter marked it specified, as
            // done for Residue.
            task._recordControlSpecified = _recordControlSpecified;

            // Assigning Width runs the copy's UpdateWidth over the shared filter list, so filters
            // this region created also receive the width. StartTime is assigned through its
            // setter, so the copy reports its start time as specified.
            task.Width = Width;

            task.StartTime = StartTime;

            foreach (KeyValuePair<int, Operation> pair in OperationsTable)
            {
                // Each operation and section is cloned with the new region as argument; the value
                // returned by those Clone calls is discarded here.
                pair.Value.Clone(task);
            }

            foreach (KeyValuePair<int, Section> pair in SectionsTable)
            {
                pair.Value.Clone(task);
            }

            // The parent check runs only after the copy has been filled. When this region's parent
            // is not a Task, ParentNotTask is reported; otherwise the copy is added to the same
            // Task through AddTaskRegion and returned as object.
            Task parent = Parent as Task;
            if (parent == null)
                ExceptionManager.Throw(new ApplicationException(Strings.ParentNotTask));
            parent.AddTaskRegion(task);

            return task;
        } 
        #endregion



        public void CopyFrom(TaskRegion taskRegion)
        {
            // Unlike Clone, CopyFrom shares Load and Operator by reference with the source region
            // instead of cloning them. File name, ID and the spatial layer with its values are
            // left as they are; operations and sections are cloned into this region, and this
            // region is then added to the source region's parent Task.
            Load = taskRegion.Load;
            Machine = taskRegion.Machine;
            NoPoints = taskRegion.NoPoints;
            Residue = taskRegion.Residue;
            _residueSpecified = taskRegion._residueSpecified;
            // When the source has no operator this region keeps its current one. A copied operator
            // is reparented by the setter and once more by the following SetParent call.
            if (null != taskRegion.Operator)
            {
                Operator = taskRegion.Operator;
                Operator.SetParent(this);
            }
            // The specified flags for residue and record control are copied after their setters
            // ran, so they match the source rather than being forced to true.
            RecordControl = taskRegion.RecordControl;
            _recordControlSpecified = taskRegion._recordControlSpecified;
            // A null source width stores null without touching filter widths; a non-null one is
            // pushed into this layer's filters.
            Width = taskRegion.Width;
            StartTime = taskRegion.StartTime;

            foreach (KeyValuePair<int, Operation> pair in taskRegion.OperationsTable)
            {
                pair.Value.Clone(this);
            }

            foreach (KeyValuePair<int, Section> pair in taskRegion.SectionsTable)
            {
                pair.Value.Clone(this);
            }

            // The Task is taken from the source region's parent, not from this region's; if it is
            // not a Task, ParentNotTask is reported.
            Task parent = taskRegion.Parent as Task;
            if (parent == null)
                ExceptionManager.Throw(new ApplicationException(Strings.ParentNotTask));
            parent.AddTaskRegion(this);
        }




        /// <summary>
        /// Wraps one shape layer wrapper and owns the spatial values for a region's measured
        /// readings. Every ISpatialShapeLayer and ISpatialLayer member forwards to _shapeLayer; the
        /// class adds the typed value properties, their null handling and the filter factories,
        /// whose filters are kept in _filters so later width changes reach them.
        /// </summary>
        public class TaskRegionSpatialLayer : ISpatialShapeLayer
        {
            /// <summary>
            /// Each spatial value is created once in the constructor through _shapeLayer and kept
            /// for the life of the layer.
            /// </summary>
            private ISpatialValueRepresentationNumber _svHeading, _svElevation, _svTime, _svDistance;
            private ISpatialValueInt32 _svResidue;
            private ISpatialValueRepresentationNumber _svAirTemp;
            private ISpatialValueDefinedType _svWindDir;
            private ISpatialValueRepresentationNumber _svWindSpeed;
            private ISpatialValueDefinedType _svSky;
            private ISpatialValueRepresentationNumber _svSoilTemp;
            private ISpatialValueRepresentationNumber _svHumidity;
            private ISpatialValueInt32 _svStageGrowthID;
            private ISpatialValueDefinedType _svSoilMoisture;
            private ISpatialValueInt32 _svTillageType;
            private ISpatialValueDefinedType _svApplicationMethod;
            /// <summary>
            /// Either a null-latency or a latency wrapper, chosen once in the constructor from
            /// useNullLatencyEngine.
            /// </summary>
            private EquipmentDynamics.ISpatialLayerLatencyWrapper _shapeLayer;
            /// <summary>
            /// Filters created through this layer. With a cascade the list is the cascade layer's
            /// own list object, so filters added by either layer are visible to both and
            /// UpdateWidth on either reaches all of them. A new list starts with room for three
            /// entries.
            /// </summary>
            private ArrayList _filters;


            internal TaskRegionSpatialLayer(bool useNullLatencyEngine, UnitOfMeasure uomElevation, UnitOfMeasure uomDistance,
                TaskRegionSpatialLayer taskRegionSpatialLayerCascade)
            {
                // Both wrappers take arcdeg for both of their units. Only the latency wrapper
                // accepts a cascade, and the as cast gives null when the cascade layer holds a
                // null-latency wrapper, so such a cascade links no shape layer.
                if (useNullLatencyEngine)
                    _shapeLayer = new EquipmentDynamics.SpatialLayerNullLatencyWrapper(UnitSystemManager.Instance.UnitOfMeasures["arcdeg"],
                                    UnitSystemManager.Instance.UnitOfMeasures["arcdeg"]);
                else
                    _shapeLayer = new EquipmentDynamics.SpatialLayerLatencyWrapper(UnitSystemManager.Instance.UnitOfMeasures["arcdeg"],
                                    UnitSystemManager.Instance.UnitOfMeasures["arcdeg"],
                                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._shapeLayer 
                                    as EquipmentDynamics.SpatialLayerLatencyWrapper : null);

                if (null != taskRegionSpatialLayerCascade)
                    _filters = taskRegionSpatialLayerCascade._filters;
                else
                    _filters = new ArrayList(3);

                // SetForwardShift is called on the wrapper before any spatial value is added to
                // it.
                _shapeLayer.SetForwardShift();

                // Representations are looked up by name in the shared RepresentationManager and
                // cast with as, so a name not registered as a VariableRepresentation yields null
                // for the Add call.
                VariableRepresentation vrDistanceTraveled =
                    RepresentationManager.Instance.Representations["vrDistanceTraveled"] as VariableRepresentation;
                VariableRepresentation vrElevation =
                    RepresentationManager.Instance.Representations["vrElevation"] as VariableRepresentation;

                // Elevation and distance take the caller's unit as both source and target. Each
                // Add call passes the matching value of the cascade layer, or null without a
                // cascade, so cascaded layers stay linked value by value.
                _svElevation = AddSpatialValueRepresentationNumber(vrElevation, uomElevation, uomElevation,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svElevation : null);
                _svDistance = AddSpatialValueRepresentationNumber(vrDistanceTraveled, uomDistance, uomDistance,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svDistance : null);

                // Fixed units for the remaining values: arcdeg for heading, ms for delta time, C
                // for air and soil temperature, km1hr-1 for wind speed and prcnt for humidity,
                // each used as both source and target.
                UnitOfMeasure defaultDegree = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
                UnitOfMeasure defaultSpeed = UnitSystemManager.Instance.UnitOfMeasures["ms"];
                UnitOfMeasure defaultDeg = UnitSystemManager.Instance.UnitOfMeasures["C"];
                UnitOfMeasure defaultWindSpeed = UnitSystemManager.Instance.UnitOfMeasures["km1hr-1"];
                UnitOfMeasure defaultHumidity = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

                VariableRepresentation vrHeading =
                    RepresentationManager.Instance.Representations["vrHeading"] as VariableRepresentation;
                VariableRepresentation vrDeltaTime =
                    RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;

                _svHeading = AddSpatialValueRepresentationNumber(vrHeading, defaultDegree, defaultDegree,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svHeading : null);

                _svTime = AddSpatialValueRepresentationNumber(vrDeltaTime, defaultSpeed, defaultSpeed,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svTime : null);

                // The temperature, wind speed and humidity values use the AddSpatialIC variant,
                // while heading, time, elevation and distance above use
                // AddSpatialValueRepresentationNumber.
                _svAirTemp = AddSpatialICValueRepresentationNumber(
                    RepresentationManager.Instance.Representations["vrAirTemperature"] as VariableRepresentation,
                    defaultDeg, defaultDeg,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svAirTemp : null);
                _svSoilTemp = AddSpatialICValueRepresentationNumber(
                    RepresentationManager.Instance.Representations["vrSoilTemperature"] as VariableRepresentation, defaultDeg, defaultDeg,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svSoilTemp : null);
                _svWindSpeed = AddSpatialICValueRepresentationNumber(
                    RepresentationManager.Instance.Representations["vrWindSpeed"] as VariableRepresentation, defaultWindSpeed,
                    defaultWindSpeed,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svWindSpeed : null);
                _svHumidity = AddSpatialICValueRepresentationNumber(
                    RepresentationManager.Instance.Representations["vrRelativeHumidity"] as VariableRepresentation,
                    defaultHumidity, defaultHumidity,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svHumidity : null);

                // Wind direction, sky, soil moisture and application method are defined-type
                // values looked up as DefinedRepresentation and take no units.
                _svWindDir = AddSpatialICValueDefinedType(
                    RepresentationManager.Instance.Representations["dtWindDirection"] as DefinedRepresentation,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svWindDir : null);
                _svSky = AddSpatialICValueDefinedType(
                    RepresentationManager.Instance.Representations["dtSkyCondition"] as DefinedRepresentation,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svSky : null);
                _svSoilMoisture = AddSpatialICValueDefinedType(
                    RepresentationManager.Instance.Representations["dtSoilMoisture"] as DefinedRepresentation,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svSoilMoisture : null);
                _svApplicationMethod = AddSpatialICValueDefinedType(
                    RepresentationManager.Instance.Representations["dtSeedingApplicationMethod"] as DefinedRepresentation,
                    (null != taskRegionSpatialLayerCascade) ? taskRegionSpatialLayerCascade._svApplicationMethod : null);

                // Stage growth, tillage type and residue are plain Int32 values with no
                // representation or unit, each linked to its cascade counterpart when one exists.
                _svStageGrowthID = AddSpatialICValueInt32((null != taskRegionSpatialLayerCascade) ?
                    taskRegionSpatialLayerCascade._svStageGrowthID : null);
                _svTillageType = AddSpatialICValueInt32((null != taskRegionSpatialLayerCascade) ?
                    taskRegionSpatialLayerCascade._svTillageType : null);
                _svResidue = AddSpatialICValueInt32((null != taskRegionSpatialLayerCascade) ?
                    taskRegionSpatialLayerCascade._svResidue : null);
            }


            /// <summary>
            /// This property exists cause model to check if there is anything to save
            /// to a file.
            /// </summary>
            public bool HasShapes { get { _shapeLayer.ResetShapeCursor();  return _shapeLayer.MoveToNextShape(); } }


            #region Current Record
            /// <summary>
            /// An invalid heading reads as null. The setter treats both null and an IsNull value as
            /// a request to invalidate; any other value is stored. The other nullable properties
            /// below follow this same pattern.
            /// </summary>
            public VariableNumber Heading
            {
                get { return (_svHeading.IsValid()) ? _svHeading.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetHeadingNull();
                    else
                        _svHeading.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueHeading { get { return _svHeading; } }


            public VariableNumber Distance
            {
                get { return (_svDistance.IsValid()) ? _svDistance.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetDistanceNull();
                    else
                        _svDistance.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueDistance { get { return _svDistance; } }


            public VariableNumber Elevation
            {
                get { return (_svElevation.IsValid()) ? _svElevation.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetElevationNull();
                    else
                        _svElevation.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueElevation { get { return _svElevation; } }


            public VariableNumber DeltaTime
            {
                // An invalid delta time reads as a new zero VariableNumber in ms, never null. The
                // setter stores the value directly, without the null handling the other setters
                // have.
                get { return (_svTime.IsValid()) ? _svTime.Value : new VariableNumber("vrDeltaTime", UnitSystemManager.Instance.UnitOfMeasures["ms"], 0); }
                set { _svTime.Value = value; }
            }
            public ISpatialValueRepresentationNumber SpatialValueDeltaTime { get { return _svTime; } }

            public int StageGrowthID
            {
                // -1 stands for an invalid stage growth ID; the setter writes straight through.
                get { return (_svStageGrowthID.IsValid()) ? _svStageGrowthID.Value : -1; }
                set { _svStageGrowthID.Value = value; }
            }
            public ISpatialValueInt32 SpatialValueStageGrowthID { get { return _svStageGrowthID; } }

            public DefinedTypeValue SoilMoisture
            {
                get { return (_svSoilMoisture.IsValid()) ? _svSoilMoisture.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetSoilMoistureNull();
                    else
                        _svSoilMoisture.Value = value;
                }
            }
            public ISpatialValueDefinedType SpatialValueSoilMoisture { get { return _svSoilMoisture; } }
            

            public TillageType TillageType
            {
                // Stored as Int32 and cast back on read; TillageType.Undefined when invalid.
                get { return (_svTillageType.IsValid()) ? (TillageType)_svTillageType.Value : TillageType.Undefined; }
                set { _svTillageType.Value = (int)value; }
            }
            public ISpatialValueInt32 SpatialValueTillageType { get { return _svTillageType; } }


            public DefinedTypeValue ApplicationMethod
            {
                get { return (_svApplicationMethod.IsValid()) ? _svApplicationMethod.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetApplicationMethodNull();
                    else
                        _svApplicationMethod.Value = value;
                }
            }
            public ISpatialValueDefinedType SpatialValueApplicationMethodID { get { return _svApplicationMethod; } }


            public DefinedTypeValue Sky
            {
                get { return (_svSky.IsValid()) ? _svSky.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetSkyNull();
                    else
                        _svSky.Value = value;
                }
            }
            public ISpatialValueDefinedType SpatialValueSky { get { return _svSky; } }


            public DefinedTypeValue WindDir
            {
                get { return (_svWindDir.IsValid()) ? _svWindDir.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetWindDirNull();
                    else
                        _svWindDir.Value = value;
                }
            }
            public ISpatialValueDefinedType SpatialValueWindDir { get { return _svWindDir; } }


            public VariableNumber AirTemp
            {
                get { return (_svAirTemp.IsValid()) ? _svAirTemp.Value : null;   }
                set
                {
                    if (null == value || value.IsNull)
                        SetAirTempNull();
                    else
                        _svAirTemp.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueAirTemp { get { return _svAirTemp; } }



            public VariableNumber Humidity
            {
                get { return (_svHumidity.IsValid()) ? _svHumidity.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetHumidityNull();
                    else
                        _svHumidity.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueHumidity { get { return _svHumidity; } }

            /// <summary>
            /// Gets or sets the wrapper's Time as a long, passed through unchanged.
            /// </summary>
            public long SetPointTime { get { return _shapeLayer.Time; }  set { _shapeLayer.Time = value; } }

            public VariableNumber SoilTemp
            {
                get { return (_svSoilTemp.IsValid()) ? _svSoilTemp.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetSoilTempNull();
                    else
                        _svSoilTemp.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueSoilTemp { get { return _svSoilTemp; } }


            public VariableNumber WindSpeed
            {
                get { return (_svWindSpeed.IsValid()) ? _svWindSpeed.Value : null; }
                set
                {
                    if (null == value || value.IsNull)
                        SetWindSpeedNull();
                    else
                        _svWindSpeed.Value = value;
                }
            }
            public ISpatialValueRepresentationNumber SpatialValueWindSpeed { get { return _svWindSpeed; } }
            #endregion



            #region Null handling
            /// <summary>
            /// A value counts as null exactly when its spatial value reports not valid, and each
            /// Set...Null call marks that one spatial value invalid through SetInvalid.
            /// </summary>
            public bool IsHeadingNull()
            {
                return !_svHeading.IsValid();
            }


            public void SetHeadingNull()
            {
                _svHeading.SetInvalid();
            }


            public bool IsDistanceNull()
            {
                return !_svDistance.IsValid();
            }


            public void SetDistanceNull()
            {
                _svDistance.SetInvalid();
            }


            public bool IsElevationNull()
            {
                return !_svElevation.IsValid();
            }


            public void SetElevationNull()
            {
                _svElevation.SetInvalid();
            }


            public bool IsDeltaTimeNull()
            {
                return !_svTime.IsValid();
            }


            public void SetDeltaTimeNull()
            {
                _svTime.SetInvalid();
            }

            public bool IsStageGrowthIDNull()
            {
                return !_svStageGrowthID.IsValid();
            }


            public void SetStageGrowthIDNull()
            {
                _svStageGrowthID.SetInvalid();
            }



            public bool IsSoilMoistureNull()
            {
                return !_svSoilMoisture.IsValid();
            }


            public void SetSoilMoistureNull()
            {
                _svSoilMoisture.SetInvalid();
            }


            public bool IsTillageTypeNull()
            {
                return !_svTillageType.IsValid();
            }


            public void SetTillageTypeNull()
            {
                _svTillageType.SetInvalid();
            }



            public bool IsApplicationMethodNull()
            {
                return !_svApplicationMethod.IsValid();
            }


            public void SetApplicationMethodNull()
            {
                _svApplicationMethod.SetInvalid();
            }



            public bool IsSkyNull()
            {
                return !_svSky.IsValid();
            }


            public void SetSkyNull()
            {
                _svSky.SetInvalid();
            }


            public bool IsWindDirNull()
            {
                return !_svWindDir.IsValid();
            }


            public void SetWindDirNull()
            {
                _svWindDir.SetInvalid();
            }


            public bool IsAirTempNull()
            {
                return !_svAirTemp.IsValid();
            }


            public void SetAirTempNull()
            {
                _svAirTemp.SetInvalid();
            }


            public bool IsHumidityNull()
            {
                return !_svHumidity.IsValid();
            }


            public void SetHumidityNull()
            {
                _svHumidity.SetInvalid();
            }


            public bool IsSoilTempNull()
            {
                return !_svSoilTemp.IsValid();
            }


            public void SetSoilTempNull()
            {
                _svSoilTemp.SetInvalid();
            }


            public bool IsWindSpeedNull()
            {
                return !_svWindSpeed.IsValid();
            }


            public void SetWindSpeedNull()
            {
                _svWindSpeed.SetInvalid();
            }
            #endregion

            public void ChangeElevationSourceUOM(UnitOfMeasure newUOM)
            {
                // Only the elevation value's source unit changes; its target unit from the
                // constructor stays as it was.
                SpatialValueElevation.SourceUnitOfMeasure = newUOM;
            }

            #region ISpatialLayer members
            public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation definedRepresentation, ISpatialValue spatialValueCascade)
            {
                // The Add members pass the cascade value through to the wrapper unchanged and
                // return the new spatial value it creates.
                return _shapeLayer.AddSpatialValueDefinedType(definedRepresentation, spatialValueCascade);
            }


            public ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValueDefinedType(representation, spatialValueCascade);
            }


            public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation variableRepresentation, UnitOfMeasure uomSource,
                UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueRepresentationNumber(variableRepresentation, uomSource, uomTarget, spatialValueCascade);
            }


            public ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(VariableRepresentation variableRepresentation, 
                UnitOfMeasure uomSource, UnitOfMeasure uomTarget, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValueRepresentationNumber(variableRepresentation, uomSource, uomTarget, spatialValueCascade);
            }


            public ISpatialValueNumber AddSpatialValue(UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValue(sourceUnitOfMeasure, targetUnitOfMeasure, spatialValueCascade);
            }


            public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure sourceUnitOfMeasure, UnitOfMeasure targetUnitOfMeasure, ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValue(sourceUnitOfMeasure, targetUnitOfMeasure, spatialValueCascade);
            }


            public ISpatialValueInt32 AddSpatialValueInt32(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueInt32(spatialValueCascade);
            }


            public ISpatialValueInt32 AddSpatialICValueInt32(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialICValueInt32(spatialValueCascade);
            }



            public ISpatialValueDouble AddSpatialValueDouble(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueDouble(spatialValueCascade);
            }


            public ISpatialValueBool AddSpatialValueBool(ISpatialValue spatialValueCascade)
            {
                return _shapeLayer.AddSpatialValueBool(spatialValueCascade);
            }



            /// <summary>
            /// Add x and y to the spatial layer.
            /// </summary>
            public void AddXY(double x, double y)
            {
                // Forwards the coordinate pair to the wrapper, whose units were set to arcdeg in
                // the constructor.
                _shapeLayer.AddXY(x, y);
            }
            #endregion



            /// <summary>
            /// Get all the SectionRates, and link a PerArea filter to each point value in these SectionRates.
            /// Can only apply to HarvestSection logging because there is one Width, and not an 
            /// individual width for each section.
            /// </summary>
            public void CreatePerAreaFilter(Operation operation, INumber width)
            {
                // Any operation type other than HarvestSection is reported as
                // NotSupportedException. For each section rate the filter ties the rate's log-rate
                // value to this layer's distance value; a null result is skipped, and every
                // created filter receives the width and is kept in _filters so UpdateWidth can
                // change it later.
                if (OperType.HarvestSection == operation.OperType)
                {
                    foreach (SectionRate sectionRate in operation.SectionRate)
                    {
                        EquipmentDynamics.ComputePerAreaFilter perAreaFilter = _shapeLayer.CreatePerAreaFilter(sectionRate.SpatialValueLogRate, _svDistance);
                        if (perAreaFilter != null)
                        {
                            perAreaFilter.Width = width;
                            _filters.Add(perAreaFilter);
                        }
                    }
                }
                else 
                    ExceptionManager.Throw(
                        new NotSupportedException(String.Format(Strings.InvalidCallOfCreatePerAreaFilter, operation.OperType)));
            }


            private static int GetStatusOffTransitionDelay(Parameters parameters)
            {
                // Falls back to 2000 when parameters or the StatusOffTransitionDelay entry is
                // missing. The entry is parsed as an invariant-culture Int32; on a format or
                // overflow error the failure is logged and the default stays, because the
                // assignment never completes. A negative number is logged but still returned.
                // Examples: "1500" gives 1500, "abc" gives 2000, "-5" gives -5.
                const int defaultDelay = 2000;

                int delay = defaultDelay;
                if (parameters != null && null != parameters["StatusOffTransitionDelay"])
                {
                    try
                    {
                        delay = Convert.ToInt32(parameters["StatusOffTransitionDelay"].Value.ToString(),
                            CultureInfo.InvariantCulture);
                        if (0 > delay)
                            Instrumentation.Log(System.Diagnostics.TraceLevel.Error,
                                "Parameter \"{0}\": {1} is negative, value must be zero or greater.",
                                "StatusOffTransitionDelay", delay);
                    }
                    catch (FormatException)
                    {
                        Instrumentation.Log(System.Diagnostics.TraceLevel.Error,
                            "Parameter \"{0}\": {1} is invalid", "StatusOffTransitionDelay",
                            parameters["StatusOffTransitionDelay"].Value.ToString());
                    }
                    catch(OverflowException)
                    {
                        Instrumentation.Log(System.Diagnostics.TraceLevel.Error,
                            "Parameter \"{0}\": {1} overflow", "StatusOffTransitionDelay",
                            parameters["StatusOffTransitionDelay"].Value.ToString());
                    }
                }

                return delay;
            }


            private static int GetStatusOnTransitionDelay(Parameters parameters)
            {
                // Same parsing and fallback as GetStatusOffTransitionDelay, read from the
                // StatusOnTransitionDelay entry with the same default of 2000.
                const int defaultDelay = 2000;

                int delay = defaultDelay;
                if (parameters != null && null != parameters["StatusOnTransitionDelay"])
                {
                    try
                    {
                        delay = Convert.ToInt32(parameters["StatusOnTransitionDelay"].Value.ToString(),
                            CultureInfo.InvariantCulture);

                        if (0 > delay)
                            Instrumentation.Log(System.Diagnostics.TraceLevel.Error,
                                "Parameter \"{0}\": {1} is negative, value must be zero or greater.",
                                "StatusOnTransitionDelay", delay);
                    }
                    catch (FormatException)
                    {
                        Instrumentation.Log(System.Diagnostics.TraceLevel.Error,
                            "Parameter \"{0}\": {1} is invalid", "StatusOnTransitionDelay",
                            parameters["StatusOnTransitionDelay"].Value.ToString());
                    }
                    catch (OverflowException)
                    {
                        Instrumentation.Log(System.Diagnostics.TraceLevel.Error,
                            "Parameter \"{0}\": {1} overflow", "StatusOnTransitionDelay",
                            parameters["StatusOnTransitionDelay"].Value.ToString());
                    }
                }
                
                return delay;
            }


            /// <summary>
            /// Status flickering reduction: Create a status transition filter, disgard Status(es) that
            /// come before a LogRate change due to headland turns.
            /// </summary>
            public void CreateStatusTransitionFilter(Operation operation, Parameters parameters)
            {
                // Only HarvestSection and ApplicationSection operations get a filter, built on the
                // operation's status value; other types return without error, unlike
                // CreatePerAreaFilter.
                if (OperType.HarvestSection == operation.OperType ||
                    OperType.ApplicationSection == operation.OperType)
                {
                    EquipmentDynamics.StatusTransitionFilter statusFilter =
                        _shapeLayer.CreateStatusTransitionFilter(operation.SpatialValueStatus);

                    bool useStatusTransitionFilter = true;
                    // The filter starts enabled. A case-insensitive "true" keeps it enabled, and
                    // so does any non-zero integer. A zero integer, or text that is neither,
                    // disables the configured delays.
                    if (parameters != null && null != parameters["UseStatusTransitionFilter"])
                    {
                        if (string.Compare(parameters["UseStatusTransitionFilter"].Value.ToString(), "true", true,
                                        CultureInfo.InvariantCulture) == 0)
                            useStatusTransitionFilter = true;
                        else
                        {
                            try
                            {
                                useStatusTransitionFilter = 0 != Convert.ToInt32(parameters["UseStatusTransitionFilter"].Value.ToString(),
                                                    CultureInfo.InvariantCulture);
                            }
                            catch (FormatException)
                            {
                                useStatusTransitionFilter = false;
                            }
                            catch (OverflowException)
                            {
                                useStatusTransitionFilter = false;
                            }
                        }
                    }

                    // Example: UseStatusTransitionFilter of "TRUE" or "5" with
                    // StatusOnTransitionDelay "500" and no off entry gives 500 on and 2000 off,
                    // while "0" or "no" gives 2000 for both. With parameters null both getters
                    // return 2000 as well.
                    if (useStatusTransitionFilter)
                    {
                        statusFilter.OnTransitionDelay = GetStatusOnTransitionDelay(parameters);
                        statusFilter.OffTransitionDelay = GetStatusOffTransitionDelay(parameters);
                    }
                    else
                    {
                        statusFilter.OnTransitionDelay = 2000;
                        statusFilter.OffTransitionDelay = 2000;
                    }

                    // The filter is added in either branch, so a disabled setting still keeps a
                    // status filter, only with fixed delays.
                    _filters.Add(statusFilter);
                }
            }


            /// <summary>
            /// Create a data filter that filters out bad harvest data, dependent on NetValueLogRate, accumaltedDistance,
            /// Status and width of cut.  Can only apply to HarvestSection logging because there is one Width, and not an 
            /// individual width for each section.
            /// </summary>
            public void CreateHarvestDataFilter(Operation operation, INumber width)
            {
                // Operations other than HarvestSection are ignored without error. A section rate
                // gets a filter only when the DomainID of its source unit type is none of
                // utVolumePerMass, utDistance and utVolumePerTime, compared ignoring case; a rate
                // in utVolumePerTime, for example, is skipped. Each filter combines the rate, the
                // operation's status, this layer's distance value and the given width; null
                // results are not stored.
                if (OperType.HarvestSection == operation.OperType)
                {
                    foreach (SectionRate sectionRate in operation.SectionRate)
                    {
                        if (string.Compare(sectionRate.SourceUnitOfMeasure.UnitType.DomainID, "utVolumePerMass", true, CultureInfo.InvariantCulture) != 0 &&
                            string.Compare(sectionRate.SourceUnitOfMeasure.UnitType.DomainID, "utDistance", true, CultureInfo.InvariantCulture) != 0 &&
                            string.Compare(sectionRate.SourceUnitOfMeasure.UnitType.DomainID, "utVolumePerTime", true, CultureInfo.InvariantCulture) != 0)
                        {
                            EquipmentDynamics.HarvestDataFilter harvestFilter =
                                _shapeLayer.CreateHarvestDataFilter(sectionRate.SpatialValueLogRate,
                                                operation.SpatialValueStatus, SpatialValueDistance, width);
                            if (harvestFilter != null)
                                _filters.Add(harvestFilter);
                        }
                    }
                }
            }




            /// <summary>
            /// Create a UomNumberSumMergeFilter.  Range is the sum of the values falling in the shape.
            /// </summary>
            public void CreateUomNumberSumMergeFilter(ISpatialValue spatialValue)
            {
                // Accepts any spatial value; a null result from the wrapper is not stored in
                // _filters.
                EquipmentDynamics.UomNumberSumMergeFilter filter = _shapeLayer.CreateUomNumberSumMergeFilter(spatialValue);
                if (filter != null)
                    _filters.Add(filter);
            }



            #region Setters
            public void DataRowComplete()
            {
                // Passes the row completion to the wrapper; see the TaskRegion method of the same
                // name.
                _shapeLayer.DataRowComplete();
            }


            public void CompleteQueuing()
            {
                _shapeLayer.CompleteQueuing();
            }


            /// <summary>
            /// Set the time interval in milliseconds between recordings.
            /// This is used by the PathShapeMergeFilter.
            /// </summary>
            public void SetLogInterval(INumber logInterval)
            {
                // The interval is handed to the wrapper as given, with no unit check here.
                _shapeLayer.SetLogInterval(logInterval);
            }
            #endregion




            #region ISpatialShapeLayer Members
            /// <summary>
            /// The shape members pass straight through, so the shape cursor lives in the wrapper
            /// and is shared by every caller of this layer.
            /// </summary>
            public long ShapeCount { get { return _shapeLayer.ShapeCount; } }


            public SpatialShapeLayerType ShapeLayerType { get { return _shapeLayer.ShapeLayerType; } }


            public void ResetShapeCursor()
            {
                _shapeLayer.ResetShapeCursor();
            }


            public bool MoveToNextShape()
            {
                return _shapeLayer.MoveToNextShape();
            }


            public IShape CurrentShape
            {
                get { return _shapeLayer.CurrentShape; }
            }


            public IShape NewShape()
            {
                return _shapeLayer.NewShape();
            }
            #endregion


            #region ISpatialLayer Members
            public SpatialLayerType SpatialLayerType { get { return _shapeLayer.SpatialLayerType; } }


            public ISpatialExtent Extent { get { return _shapeLayer.Extent; } }


            public UnitOfMeasure TargetUnitOfMeasure { get { return _shapeLayer.TargetUnitOfMeasure; } }


            public void BeginUpdate()
            {
                _shapeLayer.BeginUpdate();
            }


            public void EndUpdate()
            {
                _shapeLayer.EndUpdate();
            }
            #endregion



            /// <summary>
            /// Update the width on the filters that uses the width.
            /// </summary>
            internal void UpdateWidth(INumber width)
            {
                // Walks every stored filter, including those added through a layer that shares
                // this list, and sets Width only on those that implement IWidthDependentFilter;
                // the others are left unchanged.
                foreach (EquipmentDynamics.IDataFilter filter in _filters)
                {
                    EquipmentDynamics.IWidthDependentFilter widthDependFilter = filter as EquipmentDynamics.IWidthDependentFilter;
                    if (widthDependFilter != null)
                    {
                        widthDependFilter.Width = width;
                    }
                }
            }
        }
    }
}
