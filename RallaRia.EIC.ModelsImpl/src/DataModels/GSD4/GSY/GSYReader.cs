/*
 * Builds an import model from a GSY file. Open first creates a default client, farm, field,
 * season, crop, task and task region, with one flow operation and one moisture operation. It then
 * hands the file to a Parser, which calls back ProcessKeyword for each keyword and
 * ProcessBinaryRecord for each binary record. Keywords write into the reader through its internal
 * members. Each accepted record adds one point to the active task region and moves the shared
 * millisecond clock _time forward by one second. After parsing, the model is validated, queuing is
 * closed, and client, farm and field names are looked up from setup data in the file's folders;
 * callers then use ReadAll or Read, and finally Close.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
    /// <summary>
    /// Provides reading capability of a GSY stream into an eic model.
    /// GSYReader is EIC's main entry point into the parsing and modeling of a GSY stream.
    /// Typical usage:
    ///   GSYReader reader = new GSYReader(parameters, nameSpace);
    ///   reader.Open( stream );
    ///   EicDataModelRoot eicDataModelRoot = reader.ReadAll();
    ///   reader.Close();
    /// </summary>
    public class GSYReader : MarshalByRefObject, IReader, IFileParserProcessor
    {
        private string _fileName;
        private object _currentObject;
        /// <summary>
        /// Enumerator over _root used by Read. Initialize resets it to null, so a new Open restarts
        /// the enumeration from the first entity.
        /// </summary>
        private System.Collections.IEnumerator _enumerator;
        private GsxImportModelRoot _root;
        private ICDataMap _icDataMap;
        private Client _client;
        private Farm _farm;
        private Field _field;
        private ProcSeason _procSeason;
        private Crop _crop;
        private Task _task;
        private MachineType _machineType;
        private Machine _machine;

        private TaskRegion _taskRegion;
        /// <summary>
        /// These section rates and operations belong to the active task region. CloneTaskRegion
        /// points them at the clone's copies, so later records write into the new region.
        /// </summary>
        private SectionRate _wetMassRate;
        private SectionRate _moistureRate;
        private Operation _flowOperation;
        private Operation _moistureOperation;
        /// <summary>
        /// These columns are found in the first binary record and reused for every later record.
        /// The elevation and distance columns stay null when that record has no such column.
        /// </summary>
        private BinaryColumn _elevationColumn;
        private BinaryColumn _distanceColumn;
        private BinaryColumn _latitudeColumn;
        private BinaryColumn _longitudeColumn;
        /// <summary>
        /// Next ID handed out by NextTaskRegionID. Initialize sets it back to 1 for each opened
        /// file.
        /// </summary>
        private int _nextTaskRegionID = 1;

        // file parser
        private Parser _gsyFile = new Parser();

        // Temporary storage for the header content.
        // Low frequency data is stored in here until an drop point gps record comes down the pipe.
        private FlagLayerMap _flagLayerMap = new FlagLayerMap();
        /// <summary>
        /// Set once a binary record has been added to the current task region. CloneTaskRegion
        /// clears it for the new region.
        /// </summary>
        private bool _pointsAssignedToTaskRegion = false;
        /// <summary>
        /// True until the first ProcessBinaryRecord call returns. The position, elevation and
        /// distance columns are only looked up while it is set.
        /// </summary>
        private bool _firstAscii = true;
        private bool _cropTracerOn = false;

        /// <summary>
        /// Base date for every point time: _time milliseconds are added to it. It starts as 1
        /// January of the current year, and keywords can replace it through BaseYear.
        /// </summary>
        private DateTime _dtYearBase = new DateTime(System.DateTime.Now.Year, 1, 1, 0, 0, 0, 0);


        /// <summary>
        /// Milliseconds past _dtYearBase for the current point. Each accepted binary record adds
        /// 1000, and FileAbsoluteTime lets keyword handlers set it directly.
        /// </summary>
        private long _time = 0;
        private readonly UnitOfMeasure _uomLb = UnitSystemManager.Instance.UnitOfMeasures["lb"];

        private readonly VariableRepresentation _vrElevation =
            RepresentationManager.Instance.Representations["vrElevation"] as
            VariableRepresentation;

        private readonly VariableRepresentation _vrDeltaTime =
            RepresentationManager.Instance.Representations["vrDeltaTime"] as
            VariableRepresentation;

        private readonly VariableRepresentation _vrDistanceTraveled =
            RepresentationManager.Instance.Representations["vrDistanceTraveled"] as
            VariableRepresentation;


        #region Parameter Strings

        /// <summary>
        /// Parameter names read in Initialize. An override value wins over a default value, and a
        /// default value wins over the built-in delays of 8 s for yield and 12 s for moisture.
        /// </summary>
        private readonly string _parameterNameOverrideYieldDelay = "OverrideYieldDelay";

        private readonly string _parameterNameDefaultYieldDelay = "DefaultYieldDelay";

        private readonly string _parameterNameOverrideMoistureDelay = "OverrideMoistureDelay";

        private readonly string _parameterNameDefaultMoistureDelay = "DefaultMoistureDelay";

        #endregion


        private string _nameSpace = string.Empty;
        private Parameters _parameters = null;

        public Parameters Parameters
        {
            get { return _parameters; }
        }

        public GsxImportModelRoot RootModelObjects
        {
            get { return this._root; }
        }

        #region Constructors

        public GSYReader(Parameters parameters, string nameSpace)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            _parameters = parameters;
            _nameSpace = nameSpace;
        }

        #endregion Constructors

        #region Internal Properties

        /// <summary>
        /// Internal accessor to the file name. Mostly used by the unit tests.
        /// </summary>
        internal string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Like the other model accessors here, this throws until Open has run Initialize and
        /// created _root.
        /// </summary>
        internal Farm Farm
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _farm;
            }
        }

        internal Field Field
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _field;
            }
        }

        internal ProcSeason ProcSeason
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _procSeason;
            }
        }

        internal Crop Crop
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _crop;
            }
        }

        internal Task Task
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _task;
            }
        }

        internal MachineType MachineType
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _machineType;
            }
        }

        internal Machine Machine
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _machine;
            }
        }

        internal SectionRate WetMassRate
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _wetMassRate;
            }
        }

        internal SectionRate MoistureRate
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _moistureRate;
            }
        }

        internal Operation FlowOperation
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _flowOperation;
            }
        }

        internal Operation MoistureOperation
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _moistureOperation;
            }
        }

        internal FlagLayerMap FlagLayerMap
        {
            get { return _flagLayerMap; }
        }

        internal ICDataMap InfrequentlyChangingDataMap
        {
            get { return _icDataMap; }
        }

        internal TaskRegion ActiveTaskRegion
        {
            get
            {
                if (_root == null)
                {
                    throw new ApplicationException(Strings.GSYReaderNotInitialized);
                }
                return _taskRegion;
            }
        }

        internal bool PointsAssignedToTaskRegion
        {
            get { return _pointsAssignedToTaskRegion; }
        }

        internal bool InFirstAsciiBlock
        {
            get { return _firstAscii; }
        }

        internal DateTime BaseYear
        {
            get { return _dtYearBase; }
            set { _dtYearBase = value; }
        }

        internal long FileAbsoluteTime
        {
            get { return _time; }
            set { _time = value; }
        }

        internal bool CropTracerOn
        {
            get { return _cropTracerOn; }
            set { _cropTracerOn = value; }
        }

        /// <summary>
        /// Returns the current ID and then increments it. After Initialize resets it to 1, the
        /// first task region gets 1 and the first clone gets 2.
        /// </summary>
        internal int NextTaskRegionID
        {
            get { return _nextTaskRegionID++; }
        }

        #endregion Internal Properties

        /// <summary>
        /// Replaces the active task region with a clone carrying the next ID and starts the clone
        /// at the current file time. For example, with _time at 65250 the start time is BaseYear
        /// plus 65 s and 250 ms.
        /// </summary>
        internal void CloneTaskRegion()
        {
            _taskRegion = (TaskRegion)_taskRegion.Clone(NextTaskRegionID);

            //Insert pfdata concept pasase - this is how we convert GPS Time to the Pf times
            //# of seconds past is simply the amount of time past the beginning of the GPS time
            TimeSpan ts = new TimeSpan(0, 0, 0, (int)(_time / 1000), (int)(_time % 1000));
            DateTime dtCur = _dtYearBase + ts;

            this._taskRegion.StartTime = dtCur;

            //Set the flags back to false for the new task region
            _pointsAssignedToTaskRegion = false;

            //Refind the flow and moisture ops and section rates
            foreach (Operation oper in _taskRegion.Operation)
            {
                // The clone's own operations must be found again; otherwise later rates would go
                // into the previous region's objects. Only section rate 0 of each operation is
                // kept.
                if (OperType.HarvestYieldFlow == oper.OperType)
                {
                    _flowOperation = oper;
                    _wetMassRate = _flowOperation.SectionRate[0];
                }
                else if (OperType.HarvestYieldMoisture == oper.OperType)
                {
                    _moistureOperation = oper;
                    _moistureRate = _moistureOperation.SectionRate[0];
                }
            }
        }
        // Conveniently hold on to this for later use.
        private CFFTEntity _cfftEntity;

        /// <summary>
        /// Null until Open has parsed a file and reached the name lookup step.
        /// </summary>
        public CFFTEntity GetCFFTId
        {
            get { return this._cfftEntity; }
        }

        #region IReader Members

        public object CurrentEntity
        {
            get { return _currentObject; }
        }

        /// <summary>
        /// Starts enumerating _root on the first call and returns false once every entity has been
        /// returned. CurrentEntity keeps the last entity returned.
        /// </summary>
        public bool Read()
        {
            if (_enumerator == null)
            {
                _enumerator = _root.GetEnumerator();
            }
            if (_enumerator.MoveNext())
            {
                _currentObject = _enumerator.Current;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hand off the stream that we're reading from.
        /// </summary>
        /// <param name="stream"></param>
        public void Open(GSxStream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            //Initialize the model
            Initialize(stream);

            // Set before the parser is initialized, which takes this assembly and this reader as
            // the target for its callbacks.
            _gsyFile.NameSpace = this._nameSpace;


            // If parser initialization or opening the file fails, nothing is parsed. The model
            // then keeps only the defaults built by Initialize, and no CFFT entity is created.
            if (_gsyFile.Initialize(System.Reflection.Assembly.GetExecutingAssembly(), this))
            {
                if (_gsyFile.OpenFile(stream.FilePath))
                {
                    // HAND-OFF!!
                    // report binary records and keywords
                    _gsyFile.Parse();

                    // validate the final model
                    ValidateModel();

                    // Indicate that no
                    // more points are coming
                    _taskRegion.CompleteQueuing();

                    // Builds the setup-data folder from the file's directory, dropping any
                    // "pfdata" part (case-insensitive) and any 8-character part starting with
                    // "CL". For example, root\pfdata\CL123456\sub gives root\sub.
                    string strFileLocation = string.Empty;
                    string[] aPath = Path.GetDirectoryName(this.FileName)
                        .Split(Path.DirectorySeparatorChar);
                    foreach (string strPart in aPath)
                    {
                        if (0 == string.Compare(strPart, "pfdata", true, CultureInfo.InvariantCulture))
                            continue;
                        // Unlike the "pfdata" test above, this test is case-sensitive.
                        if (strPart.StartsWith("CL") && 8 == strPart.Length)
                        {
                            // "CL" clientid was included when the card was pulled from the receiver.
                            // That level is left out of the search path for metadata.
                            continue;
                        }
                        // The first part gets a trailing separator so that a drive such as "C:"
                        // combines to the rooted "C:\sub" rather than the drive-relative "C:sub".
                        strFileLocation = (strFileLocation.Length == 0) ?
                            (strPart + Path.DirectorySeparatorChar) :
                            Path.Combine(strFileLocation, strPart);
                    }

                    SetupDataLocator locator = new SetupDataLocator(strFileLocation);
                    // Each lookup runs only if the level above it was found. A missing client or
                    // farm leaves the names below it as they were after parsing.
                    ClientEntity client = locator.LocateClient(_gsyFile.Signature.ClientId);
                    if (null != client)
                    {
                        _client.Name = client.Name;

                        FarmEntity farm = locator.LocateFarm(
                            Convert.ToInt32(this._farm.Tag),
                            client);
                        if (null != farm)
                        {
                            this._farm.Name = farm.Name;
                            FieldEntity field = locator.LocateField(
                                Convert.ToInt32(this._field.Tag),
                                farm);
                            if (null != field)
                            {
                                this._field.Name = field.Name;
                            }
                        }
                    }

                    // The client tag is set from the file signature whether or not the lookup
                    // found the client.
                    _client.Tag = _gsyFile.Signature.ClientId;

                    // Bundles the signature IDs with the task and with the names as they stand
                    // after the lookup. GSYStream reads it through GetCFFTId.
                    _cfftEntity = new CFFTEntity(
                        _gsyFile.Signature.ClientId,
                        _gsyFile.Signature.FarmId,
                        _gsyFile.Signature.FieldId,
                        this._task.TaskID,
                        this._client.Name,
                        this._farm.Name,
                        this._field.Name,
                        this._task.Name);
                }
            }
        }

        /// <summary>
        /// Close the file that we're reading from.
        /// </summary>
        public void Close()
        {
            _gsyFile.Close();
        }

        /// <summary>
        /// Returns the same root that Read enumerates. It throws before any Open.
        /// </summary>
        public EicDataModelRoot ReadAll()
        {
            if (this._root == null)
            {
                throw new ApplicationException(Strings.GSYReaderNotInitialized);
            }

            return _root;
        }

        public void ProcessBinaryRecord(BinaryRecord binaryRecord)
        {
            // Records arriving while the task region reports NoPoints are skipped entirely: no
            // point is added and _time does not advance.
            if ((null != binaryRecord) &&
                !_taskRegion.NoPoints)
            {
                //Look for elevation and distance columns
                if (_firstAscii)
                {
                    BinaryColumns columns = binaryRecord.BinaryColumns;
                    _distanceColumn = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Distance);
                    _elevationColumn = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Elevation);
                    _latitudeColumn = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Lat);
                    _longitudeColumn = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Lon);
                }
                //
                // The core of the conversion process.  We extract data from
                // our stream & place it in the generation structure.
                SetTaskRegionPoint(binaryRecord, _time);

                // assign any low frequency data rates at this time
                _icDataMap.ProcessICSpatialValues(_taskRegion);

                // The rates for this point are set after the position and the low-frequency
                // values, and before DataRowComplete is called for the row.
                SetMoistureRate(binaryRecord);
                SetMassRate(binaryRecord);
                _taskRegion.DataRowComplete();

                _pointsAssignedToTaskRegion = true;
                //Hack to let us spaced delta and abs time.
                _time += 1000;
            }

            // Cleared after every call, including a null record, so the column lookups happen on
            // the very first call only.
            _firstAscii = false;
        }

        public void ProcessKeyword(IKeyword keyword)
        {
            // Keywords of any other type are ignored.
            if (!(keyword is GSYKeyword))
            {
                return;
            }
            //
            // Here we look for very specialized GSy Keywords.  We do this so that the next call to Read
            // will yield the object we need.
            GSYKeyword gsyKeyword = keyword as GSYKeyword;
            // Store receives the reader itself, so a keyword can update model objects and reader
            // state through the internal members above.
            gsyKeyword.Store(this);
        }

        #endregion IFileParserProcessor Members

        #region Private Methods

        /// <summary>
        /// Create the pieces that we need to save off to EIC data model objects.
        /// </summary>
        private void Initialize(GSxStream stream)
        {
            //We Cache these things here - For starters we create the root & child objects we need, but cannot populate
            //Many of these are populated within the Keyword processing framework.
            _root = new GsxImportModelRoot(
                    stream.ProviderName,
                    stream.ProviderID,
                    stream.ProviderVersion);
            // The rest of the per-file state is reset here as well, so one reader can be opened
            // again on another stream.
            _enumerator = null;

            _fileName = stream.FilePath;
            _nextTaskRegionID = 1;
            _pointsAssignedToTaskRegion = false;
            _firstAscii = true;
            _time = 0;
            _cropTracerOn = false;
            _flagLayerMap = new FlagLayerMap();
            _icDataMap = new ICDataMap();

            _dtYearBase = new DateTime(System.DateTime.Now.Year, 1, 1, 0, 0, 0, 0);

            // This is a data heirarchy that is currently default in this format & created here.
            _client = new Client(_root);
            // The chain client, farm, field, season, crop, task is created empty here. Keyword
            // handling fills in its values during Parse.
            _root.AddClient(_client);

            //Create the Farm
            _farm = new Farm();
            _client.AddFarm(_farm);

            //Create the Field
            _field = new Field();
            _farm.AddField(_field);

            // We Setup some rather conventional API and GSY specific Defaults
            _procSeason = new ProcSeason();
            _field.AddProcSeason(_procSeason);

            _crop = new Crop();
            _procSeason.AddCrop(_crop);

            _task = new Task();
            _task.TaskID = -1;
            // Records the task under its ID of -1 with the name "Harvest".
            _root.Assign.Add(new Assign(AssignEntity.Task, (AssignType)(-1), _task.TaskID, "Harvest"));
            _crop.AddTask(_task);


            // A value of "true" in any case, or any nonzero integer, turns on null latency. For
            // example, "1" enables it, while "0" or "yes" leave it off.
            bool useNullLatency = false;
            // Leverage any previous decisions about using null Latency
            if (null != Parameters["UseNullLatencyEngine"])
            {
                if (0 == string.Compare(Parameters["UseNullLatencyEngine"].Value.ToString(),
                         "true",
                         true,
                         CultureInfo.InvariantCulture))
                {
                    useNullLatency = true;
                }
                else
                {
                    int tryConvert;
                    if (Int32.TryParse(Parameters["UseNullLatencyEngine"].Value.ToString(), out tryConvert))
                    {
                        if (0 != tryConvert)
                        {
                            useNullLatency = true;
                        }
                    }
                }
            }

            FileInfo FI = new FileInfo(this._fileName);
            // GSy files have no width information.
            UnitOfMeasure uomImperialDist = UnitSystemManager.Instance.UnitOfMeasures["in"];
            // Named after the file name without its folder. Because of the reset above, this first
            // region takes ID 1.
            _taskRegion = new TaskRegion(FI.Name, NextTaskRegionID, useNullLatency, uomImperialDist, uomImperialDist, null);

            _task.AddTaskRegion(_taskRegion);
            //We're only working with a 1 second log interval at this point -- meaning points will be accepted
            //at 1 second intervals
            _taskRegion.SpatialLayer.SetLogInterval(new BaseNumber(1, UnitSystemManager.Instance.UnitOfMeasures["sec"]));

            // Setup for the first operation
            UnitOfMeasure uomImperialArea = UnitSystemManager.Instance.UnitOfMeasures["mm"];
            // The flow operation takes operation ID 0, and the moisture operation below takes ID
            // 1.
            _flowOperation = new Operation(0,
                                      OperType.HarvestYieldFlow,
                                          _taskRegion,
                                          uomImperialArea,
                                      null);

            _flowOperation.MasterOperID = 0;
            _flowOperation.Product = new Product(-1);
            _flowOperation.Product.ProductCategory = ProductCategory.Unknown;

            // Setup for First SectionRate
            _wetMassRate = new SectionRate(
                _taskRegion, _uomLb,
                RepresentationManager.Instance.Representations["vrYieldWetMass"] as VariableRepresentation,
                RateType.Flow,
                    // Yes zero for both values are right.  We're not doing width
                    // control on data acquisition based on this value.
                0/*sectionId*/, 0/*sectionEnum*/, null);

            // Example: with only DefaultYieldDelay=10 the delay is 10 s. With OverrideYieldDelay=5
            // also present, it is 5 s. With neither, it stays 8 s.
            double latency = 8;
            if (null != Parameters[_parameterNameOverrideYieldDelay])
            {
                latency = Convert.ToDouble(Parameters[_parameterNameOverrideYieldDelay].Value);
            }
            else
            {
                if (null != Parameters[_parameterNameDefaultYieldDelay])
                    latency = Convert.ToDouble(Parameters[_parameterNameDefaultYieldDelay].Value);
            }
            _wetMassRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], latency);


            _flowOperation.AddSectionRate(_wetMassRate);
            // Filters are built from the same Parameters, after the section rate has been added.
            _flowOperation.CreateOperTypeFilters(Parameters);
            _taskRegion.AddOperation(_flowOperation);

            // Setup for the second operation
            _moistureOperation = new Operation(1,
                                          OperType.HarvestYieldMoisture,
                                              _taskRegion,
                                              uomImperialArea,
                                          null);
            // The moisture operation gets the same MasterOperID as the flow operation.
            _moistureOperation.MasterOperID = 0;
            _moistureOperation.Product = new Product(-1);
            _moistureOperation.Product.ProductCategory = ProductCategory.Unknown;

            UnitOfMeasure uomPercent = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
            _moistureRate = new SectionRate(_taskRegion, uomPercent,
                            RepresentationManager.Instance.Representations["vrHarvestMoisture"] as VariableRepresentation,
                            RateType.Flow, 3, 3, null);
            // The moisture delay follows the same override, then default, then built-in order,
            // with a built-in value of 12 s.
            latency = 12;
            if (null != Parameters[_parameterNameOverrideMoistureDelay])
            {
                latency = Convert.ToDouble(Parameters[_parameterNameOverrideMoistureDelay].Value);
            }
            else
            {
                if (null != Parameters[_parameterNameDefaultMoistureDelay])
                    latency = Convert.ToDouble(Parameters[_parameterNameDefaultMoistureDelay].Value);
            }

            _moistureRate.Delay = new VariableNumber("vrLatency", UnitSystemManager.Instance.UnitOfMeasures["sec"], latency);
            _moistureOperation.AddSectionRate(_moistureRate);
            _moistureOperation.CreateOperTypeFilters(Parameters);
            _taskRegion.AddOperation(_moistureOperation);

            // One machine type holding one machine is attached to the task region and registered
            // on the root.
            _machineType = new MachineType();
            _machineType.Tag = 4;
            _machine = new Machine();
            _machineType.AddMachine(_machine);
            _taskRegion.Machine = _machine;
            // and set tell our root about the machine we created.
            _root.AddMachineType(_machineType);
        }

        private void SetTaskRegionPoint(BinaryRecord binaryRecord, long time)
        {
            // Longitude is passed as X and latitude as Y.
            double lat = binaryRecord.Values[this._latitudeColumn.ValueIndex];
            double lon = binaryRecord.Values[this._longitudeColumn.ValueIndex];
            _taskRegion.SpatialLayer.AddXY(lon, lat);

            //Convert from GPS Time to Pfdata "Seconds since"
            TimeSpan ts = new TimeSpan(0, 0, 0, (int)(_time / 1000), (int)(_time % 1000));
            // Uses the field _time. For example, _time 5000 gives BaseYear plus 5 s.
            DateTime dt = BaseYear + ts;
            //Look for the delta time
            TimeSpan tsDelta = dt - _taskRegion.StartTime;
            // Measured from the region's start time. For example, a start of BaseYear plus 2 s
            // with _time 5000 gives a delta of 3000 ms, which is also passed to the flag map
            // below.
            _taskRegion.SpatialLayer.DeltaTime = new VariableNumber(this._vrDeltaTime, new BaseNumber(tsDelta.TotalMilliseconds, UnitSystemManager.Instance.UnitOfMeasures["ms"]));

            _taskRegion.SpatialLayer.SetPointTime = _time;
            // Look for elevation and distance columns
            if (null != _elevationColumn)
            {
                // Elevation and distance are only set when their columns were found in the first
                // record, and both are taken as inches.
                _taskRegion.SpatialLayer.Elevation = new VariableNumber(this._vrElevation,
                                                                                                  new BaseNumber(binaryRecord.Values[this._elevationColumn.ValueIndex], UnitSystemManager.Instance.UnitOfMeasures["in"]));
            }
            if (null != _distanceColumn)
            {
                _taskRegion.SpatialLayer.Distance = new VariableNumber(this._vrDistanceTraveled, new BaseNumber(binaryRecord.Values[this._distanceColumn.ValueIndex],
                                                                                          UnitSystemManager.Instance.UnitOfMeasures["in"]));
            }


            {
                //Set the Droppoint flags
                _flagLayerMap.ProcessFlags(lon, lat, _taskRegion.Width, _taskRegion.StartTime,
                                            (long)tsDelta.TotalMilliseconds);
            }
        }

        private void SetMoistureRate(BinaryRecord binaryRecord)
        {
            BinaryColumns columns = binaryRecord.BinaryColumns;
            // Looked up in each record. A record without a moisture column leaves the previous
            // LogRate in place.
            BinaryColumn cMoisture = columns.GetColumnFromValueName(BinaryColumn.ValueNames.Moisture);

            if (null != cMoisture)
            {
                double dMoisture = binaryRecord.Values[cMoisture.ValueIndex];
                _moistureRate.LogRate = new BaseNumber(dMoisture, UnitSystemManager.Instance.UnitOfMeasures["prcnt"]);
            }
        }

        private void SetMassRate(BinaryRecord binaryRecord)
        {
            BinaryColumns columns = binaryRecord.BinaryColumns;
            BinaryColumn cMass = columns.GetColumnFromValueName(BinaryColumn.ValueNames.CleanMass);
            if (null != cMass)
            {
                // A negative mass is clamped to zero; for example, -2.5 becomes 0 lb.
                double dMass = binaryRecord.Values[cMass.ValueIndex];

                //GreenStar 4 Mass Flow is NEVER Negative
                if (dMass < 0)
                {
                    dMass = 0;
                }

                dMass = dMass * 1.0d;
                _wetMassRate.LogRate = new BaseNumber(dMass, _uomLb);
            }
        }

        private void ValidateModel()
        {
            // Throws when the crop ID is 0 or 150 after parsing. Open then stops before queuing is
            // completed, and no names are looked up.
            if (0 == this.Crop.CropId ||
                150 == this.Crop.CropId)
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture,
                                                             Strings.MissingCrop, OperType.HarvestYieldFlow));
            }
        }

        #endregion Private Methods
    }
}
