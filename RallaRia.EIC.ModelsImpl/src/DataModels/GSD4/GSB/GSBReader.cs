/*
 * Loads a GSB product file into a GsxImportModelRoot and then hands out its entities one at a
 * time. Open runs the parser, which calls ProcessKeyword and ProcessBinaryRecord to fill a queue
 * in file order. SetupDataModel then walks that queue once. From the keywords it builds a single
 * client, farm, field and season chain with its field features, flags and time offsets, and it
 * adds a point for each binary record. Open then derives a setup-data folder from the file path,
 * looks up the client, farm and field names there, and builds the CFFT entity. Read and ReadAll
 * use the model that Open built, so Open must run first; Close releases the parser.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    /// <summary>
    /// data model reader
    /// </summary>
    public class GSBReader : MarshalByRefObject, IReader, IFileParserProcessor
    {
        #region Private Members

        /// <summary>
        /// Model built by Open; each Open replaces it with a new root, and it is null until the
        /// first Open.
        /// </summary>
        private GsxImportModelRoot _gsbDataModel;
        /// <summary>
        /// One parser instance is reused by every Open call, and Close is passed on to it.
        /// </summary>
        private Parser _parser = new Parser();

        /// <summary>
        /// Holds keywords and binary records in the order the parser reports them. SetupDataModel
        /// reads it with foreach and does not dequeue, so the items stay until the next Open clears
        /// them.
        /// </summary>
        private Queue _queue = new Queue();
        private object _currentEntity;
        /// <summary>
        /// Created lazily by Read over the model; Open sets it to null so that reading starts over
        /// on the new model.
        /// </summary>
        private IEnumerator _enumerator;
        private Parameters _parameters;
        /// <summary>
        /// Client, farm and field identity built at the end of Open; it is assigned only when the
        /// parser both initializes and opens the file.
        /// </summary>
        private CFFTEntity _cfftEntity;
        /// <summary>
        /// Handed to the parser before Initialize on every Open.
        /// </summary>
        private string _nameSpace = string.Empty;
        /// <summary>
        /// Looked up by name once per instance; the as cast yields null if the registered
        /// representation is not a VariableRepresentation. It wraps the delta time of each spatial
        /// layer.
        /// </summary>
        private readonly VariableRepresentation _vrDeltaTime =
                    RepresentationManager.Instance.Representations["vrDeltaTime"] as VariableRepresentation;
        /// <summary>
        /// Millisecond unit that goes with the delta times computed in SetupDataModel.
        /// </summary>
        private readonly UnitOfMeasure _uomMs =
            UnitSystemManager.Instance.UnitOfMeasures["ms"];

        #endregion

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        public GSBReader(Parameters parameters, string nameSpace)
        {
            // Only parameters is checked; nameSpace may be null or empty and is passed to the
            // parser unchanged in Open.
            if (null == parameters)
                throw new ArgumentNullException("parameters");

            _parameters = parameters;
            _nameSpace = nameSpace;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// returns the parameters
        /// </summary>
        public Parameters Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// returns the queue of keywords and binary records
        /// </summary>
        public Queue ProcessorQueue
        {
            get { return _queue; }
        }

        /// <summary>
        /// returns the gsb data model
        /// </summary>
        public GsxImportModelRoot GSBDataModel
        {
            get { return _gsbDataModel; }
        }

        /// <summary>
        /// returns the cfft id
        /// </summary>
        public CFFTEntity GetCFFTId
        {
            // Null until an Open has opened and parsed a file.
            get { return _cfftEntity; }
        }

        #endregion

        #region IReader Interface Members

        /// <summary>
        /// property whose value will be written next
        /// </summary>
        public string CurrentPropertyName
        {
            // Always null: Read advances by whole entity, not by property.
            get { return null; }
        }

        /// <summary>
        /// entity who's property will be written next
        /// </summary>
        public object CurrentEntity
        {
            get { return _currentEntity; }
        }

        /// <summary>
        /// reads the next item in the enumeration
        /// </summary>
        public bool Read()
        {
            // Needs Open to have run, because the enumerator comes from GSBDataModel.
            if (null == _enumerator)
                _enumerator = GSBDataModel.GetEnumerator();

            // Returns false once the model's enumeration is exhausted; CurrentEntity then keeps
            // the last entity read.
            if (_enumerator.MoveNext())
            {
                _currentEntity = _enumerator.Current;
                return true;
            }

            return false;
        }

        /// <summary>
        /// reads the entire file
        /// </summary>
        public EicDataModelRoot ReadAll()
        {
            // Reads nothing itself; it returns the model Open already built, or null before any
            // Open.
            return _gsbDataModel;
        }

        /// <summary>
        /// opens and parses the gsb file
        /// </summary>
        /// <param name="stream"></param>
        /// throws ArgumentNullException
        /// throws ApplicationException
        public void Open(GSxStream stream)
        {            
            if (null == stream)
                throw new ArgumentNullException(Strings.InvalidArgument, "stream");

            // Resetting the queue and the enumerator keeps items from an earlier file out of this
            // parse and makes Read start again on the new model.
            ProcessorQueue.Clear();
            _enumerator = null;
   
            // open the data model as an Import model
            _gsbDataModel = new GsxImportModelRoot(stream.ProviderName, stream.ProviderID, stream.ProviderVersion);

            // set the name space
            _parser.NameSpace = _nameSpace;
            // The parser gets this reader as its processor, so Parse pushes every keyword and
            // record through ProcessKeyword and ProcessBinaryRecord into the queue. If Initialize
            // or OpenFile fails, the new model stays empty and no CFFT entity is built.
            if (_parser.Initialize(Assembly.GetExecutingAssembly(), this))
            {
                if (_parser.OpenFile(stream.FilePath))
                {
                    // parse the product file
                    _parser.Parse();

                    // setup the data model
                    SetupDataModel();

                    // setup cfft id
                    string s = string.Empty;
                    // Rebuilds the file's directory without any 'pfdata' folder (in any case) and
                    // without any 8-character folder whose name starts with 'CL'. Example on
                    // Windows: C:\data\PFDATA\CL000001 splits into C:, data, PFDATA and CL000001,
                    // which yields C:\data.
                    string[] parts = Path.GetDirectoryName(stream.FilePath).Split(Path.DirectorySeparatorChar);
                    foreach (string part in parts)
                    {
                        // skip PFDATA directory
                        if (0 != string.Compare(part, "pfdata", true, CultureInfo.InvariantCulture))
                        {
                            // skip CLTxxxx directory
                            if (!part.StartsWith("CL") || (8 != part.Length))
                            {
                                // The first part gets a separator appended because Path.Combine of
                                // "C:" and "data" gives the drive-relative C:data; starting from
                                // C:\ it gives C:\data.
                                s = (0 == s.Length ? part + Path.DirectorySeparatorChar : Path.Combine(s, part));
                            }
                        }
                    }

                    // find client, farm, and field name
                    SetupDataLocator setupData = new SetupDataLocator(s);

                    // The only client that SetupDataModel added.
                    Client client = _gsbDataModel.Client[0];
                    ClientEntity clientEntity = setupData.LocateClient(_parser.Signature.ClientId);
                    // Fresh farm and field objects are used when a lookup fails, so CFFTEntity
                    // always has objects to read names from. In that case they are not the model's
                    // farm and field, and their names are not the ones set by Assign keywords.
                    Farm farm = new Farm();
                    Field field = new Field();
                    if (null != clientEntity)
                    {
                        client.Name = clientEntity.Name;
                        farm = client.Farm[0];
                        // The farm tag set by the Farm keyword is converted to an integer to find
                        // the farm under the located client. The field lookup below works the same
                        // way under the located farm, and it runs only when that farm was found.
                        FarmEntity farmEntity = setupData.LocateFarm(Convert.ToInt32(farm.Tag, CultureInfo.InvariantCulture), clientEntity);
                        if (null != farmEntity)
                        {
                            farm.Name = farmEntity.Name;
                            field = farm.Field[0];
                            FieldEntity fieldEntity = setupData.LocateField(Convert.ToInt32(field.Tag, CultureInfo.InvariantCulture), farmEntity);
                            if (null != fieldEntity)
                                field.Name = fieldEntity.Name;
                        }
                    }

                    // Set after the lookup, from the signature's client id, whether or not the
                    // lookup found anything.
                    client.Tag = _parser.Signature.ClientId;

                    // Ids come from the parsed signature and names from the lookups above; a zero
                    // and an empty string fill the remaining arguments.
                    _cfftEntity = new RallaRia.EIC.Models.GSx.Import.CFFTEntity(
                                    _parser.Signature.ClientId,
                                    _parser.Signature.FarmId,
                                    _parser.Signature.FieldId,
                                    0,
                                    client.Name,
                                    farm.Name,
                                    field.Name,
                                    string.Empty);
                }
            }
        }

        /// <summary>
        /// closes the file
        /// </summary>
        public void Close()
        {
            // Releases only the parser; the model, the queue and the CFFT entity remain readable.
            _parser.Close();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// sets up the data model.  it goes through all the product data in the
        /// queue and creates the root, client, farm, and field objects and the
        /// spacial layer and adds the flags into the flag layer map.
        /// </summary>
        private void SetupDataModel()
        {
            // this is the difference in time between starting time of the field
            // and the time recorded
            long deltaTimeInMilliseconds = 0;

            // this is the interval between records in milliseconds
            long logIntervalInMilliseconds = 1000;

            // tells us if a coordinate task has just finished
            bool isProcCompleted = false;

            // indicates if a spatial layer exists
            bool spatLayer = true;

            // One client, farm, field and season chain is built per file, and every keyword and
            // record below updates this single chain.
            Client client = new Client(_gsbDataModel);
            Farm farm = new Farm();
            Field field = new Field();
            ProcSeason procSeason = new ProcSeason();
            FieldFeatures fieldFeatures = null;
            field.AddProcSeason(procSeason);
            farm.AddField(field);
            client.AddFarm(farm);
            _gsbDataModel.AddClient(client);

            DateTime dt = DateTime.Now;
            // Until a Date keyword arrives, all times count from January 1 of the current year.
            DateTime fieldStartTime = new DateTime(dt.Year, 1, 1); //this is also the Event start time
            DateTime previousDate = fieldStartTime;
            DateTime spatLayerStartTime = fieldStartTime;
            bool spatLayerStartTimeSpecified = false;
            bool isMultipleFeatures = false;
            // Flag numbers start at 1 and go up by one for each ShapeType keyword that creates a
            // flag.
            int flagCounter = 1;
            Source source = Source.Field;
            long serialNumber = 0;
            Flag flag = null;
            // Holds the layers of the flags currently open; the position of each binary record is
            // passed to it.
            FlagLayerMap flagLayerMap = new FlagLayerMap();

            // go through the queue and process the objects
            foreach (object o in ProcessorQueue)
            {
                // Keywords only change the running state; points are added only by binary records.
                if (o is IKeyword)
                {
                    IKeyword keyword = o as IKeyword;
                    switch (keyword.KeywordName)
                    {
                        #region "ShapeType" labelled keyword
                        // A ShapeType keyword starts a new shape: a flag when its feature type is
                        // not -1, otherwise a field feature. Setting isMultipleFeatures also stops
                        // the default Include feature from being created at the first record.
                        case "ShapeType":
                            // spat layer exists
                            isMultipleFeatures = true;
                            ShapeType shapeType = ShapeType.Include;
                            // Shape names are matched case-sensitively; any other text stops the
                            // whole setup with an ApplicationException.
                            if (0 == string.Compare((keyword as ShapeTypeKeyword).ShapeType, "Include",
                                false, CultureInfo.InvariantCulture))
                            {
                                shapeType = ShapeType.Include;
                            }
                            else if (0 == string.Compare((keyword as ShapeTypeKeyword).ShapeType, "Exclude",
                                false, CultureInfo.InvariantCulture))
                            {
                                shapeType = ShapeType.Exclude;
                            }
                            else if (0 == string.Compare((keyword as ShapeTypeKeyword).ShapeType, "Point",
                                false, CultureInfo.InvariantCulture))
                            {
                                shapeType = ShapeType.Point;
                            }
                            else if (0 == string.Compare((keyword as ShapeTypeKeyword).ShapeType, "Line",
                                false, CultureInfo.InvariantCulture))
                            {
                                shapeType = ShapeType.Line;
                            }
                            else
                            {
                                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture,
                                    Strings.InvalidShapeType, (keyword as ShapeTypeKeyword).ShapeType));
                            }

                            // The integer feature type is cast straight to the enum; a NoFeature
                            // value is rejected for Line and Point shapes.
                            FeatureType featureType = (FeatureType)(keyword as ShapeTypeKeyword).FeatureType;
                            if (featureType == FeatureType.NoFeature)
                            {
                                // shape type is 'line' or 'point', the feature type must be valid
                                if ((ShapeType.Line == shapeType || ShapeType.Point == shapeType))
                                {
                                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture,
                                        Strings.MissingFeatureType, shapeType));
                                }
                            }
                            // Flag branch: the previous flag's layer leaves the map and any
                            // current field feature is dropped. Records that follow add no
                            // field-feature points until a field-feature ShapeType arrives, and
                            // that feature is then created new instead of cloned.
                            if (-1 != (keyword as ShapeTypeKeyword).FeatureType)
                            {
                                if (null != flag)
                                {
                                    flagLayerMap.RemoveFlagLayer(flag.FlagNumber);
                                }

                                // create a new flag
                                if (null != fieldFeatures)
                                {
                                    fieldFeatures = null;
                                }
                                flag = procSeason.AddFlag(flagCounter, 0, shapeType, featureType);
                                flagLayerMap.AddFlagLayer(flag);
                                flagCounter++;
                            }
                            else
                            {
                                // create a new field feature
                                if (null == fieldFeatures)
                                {
                                    fieldFeatures = new FieldFeatures();
                                }
                                else
                                {
                                    // A later field feature is cloned from the previous one
                                    // against the same season and then gets its own shape and
                                    // feature type below.
                                    fieldFeatures = (FieldFeatures)fieldFeatures.Clone(procSeason);
                                }

                                if (null != flag)
                                {
                                    // The current flag's layer leaves the map before the field
                                    // feature takes over; flag itself stays set.
                                    flagLayerMap.RemoveFlagLayer(flag.FlagNumber);
                                }
                                procSeason.AddFieldFeature(fieldFeatures);
                                fieldFeatures.ShapeType = shapeType;
                                fieldFeatures.FeatureType = featureType;
                            }
                            break;
                        #endregion
                        #region "Time" labelled keyword, used to calculate the start time of the field
                        case "Time":
                            //This will be used as dates of spatiallayer in seconds after the start time of the field
                            int timeInSecond = (keyword as TimeKeyword).Time;
                            // Time counts seconds after fieldStartTime. Example: Time 3600 with no
                            // Date yet gives January 1 of the current year at 01:00.
                            TimeSpan spanOfTime = new TimeSpan(0, 0, 0, timeInSecond, 0);
                            spatLayerStartTime = fieldStartTime + spanOfTime;
                            break;
                        #endregion
                        #region "Source" labelled keyword
                        case "Source":
                            // Only the exact text 'Field' selects Source.Field; any other value
                            // means Vehicle.
                            if (0 == string.Compare((keyword as SourceKeyword).Source, "Field", false, CultureInfo.InvariantCulture))
                            {
                                source = Source.Field;
                            }
                            else
                            {
                                source = Source.Vehicle;
                            }
                            break;
                        #endregion
                        #region "SerialNumber" labelled keyword
                        case "SerialNumber":
                            {
                                // spatLayer turns false at the first binary record, so
                                // SerialNumber and Date keywords that come later in the file are
                                // ignored.
                                if (spatLayer == false)
                                    break;

                                serialNumber = (keyword as SerialNumberKeyword).SerialNumber;
                            }
                            break;
                        #endregion
                        #region "Date" labelled keyword
                        // Date moves the base to January 1 of its year and keeps
                        // spatLayerStartTime's offset from January 1 of that time's own year, so
                        // Time and Date may come in either order. Example: Time 3600 followed by a
                        // Date in any month of year Y gives January 1 of Y at 01:00, while the
                        // season receives the full date.
                        case "Date":
                            {
                                if (spatLayer == false)
                                    break;

                                //Train the 'fieldStartTime' value to the current year
                                //changed to 1/1 so that the event start time will be set to the given date, time will be determined by 'Offset'
                                fieldStartTime = new DateTime((keyword as DateKeyword).Date.Year, 1, 1, 0, 0, 0, 0);
                                //set the field season
                                procSeason.Date = (keyword as DateKeyword).Date;
                                //Calculate the 'spatLayerStartTime' by time + y/m/d
                                TimeSpan timeOfTheDay = spatLayerStartTime - new DateTime(spatLayerStartTime.Year, 1, 1);
                                //update the 'spatLayerStartTime'
                                spatLayerStartTime = fieldStartTime + timeOfTheDay;
                            }
                            break;
                        #endregion
                        #region "Field" keyword
                        case "Field":
                            field.Tag = (keyword as FieldKeyword).Field;
                            break;
                        #endregion
                        #region "Farm" keyword
                        case "Farm":
                            farm.Tag = (keyword as FarmKeyword).Farm;
                            break;
                        #endregion
                        #region "Assign" keyword
                        // An Assign compares against the tag already set, so a Farm or Field
                        // keyword must come before the Assign with the matching ID.
                        case "Assign":
                            {
                                Assign assign = (keyword as AssignKeyword).Assign;
                                // Every Assign is kept in the model, whether or not it matches.
                                _gsbDataModel.AddAssign(assign);
                                switch (assign.Entity)
                                {
                                    // A name is applied only when the assigned ID equals the
                                    // current tag; an Assign for another ID changes no name.
                                    case AssignEntity.Farm:
                                        // update the farm name
                                        if (farm.Tag == assign.ID)
                                        {
                                            farm.Name = assign.Name;
                                        }
                                        break;
                                    case AssignEntity.Field:
                                        // update the field name
                                        if (field.Tag == assign.ID)
                                        {
                                            field.Name = assign.Name;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        #endregion
                        default:
                            break;
                    }

                    // Marks that keywords came since the last record, so the next binary record
                    // applies the current source, serial number and start time.
                    isProcCompleted = true;
                }
                else if (o is BinaryRecord)
                {
                    // True only at the first record, and only if no ShapeType keyword came before
                    // it; the file then gets a single default Include feature with no feature
                    // type.
                    if (spatLayer && !isMultipleFeatures)
                    {
                        // create a new field feature
                        fieldFeatures = new FieldFeatures();
                        fieldFeatures.ShapeType = ShapeType.Include;
                        fieldFeatures.FeatureType = FeatureType.NoFeature;
                        procSeason.AddFieldFeature(fieldFeatures);
                    }

                    // Runs on the first record after each run of keywords.
                    if (isProcCompleted)
                    {
                        if (fieldFeatures != null)
                        {
                            fieldFeatures.Source = source;
                            fieldFeatures.MappingProcessorSerialNumber = serialNumber;
                            // A start time already set on the feature is not overwritten.
                            if (!fieldFeatures.StartTimeSpecified)
                            {
                                fieldFeatures.StartTime = spatLayerStartTime;
                            }
                        }
                        // remember the date of the first coordinate
                        if (!spatLayerStartTimeSpecified)
                        {
                            // previousDate is fixed at the first block's start time and serves as
                            // the reference for every later delta time.
                            previousDate = spatLayerStartTime;
                            spatLayerStartTimeSpecified = true;
                        }

                        // get the delta time for the spatial layer item (we need to do this even if a spatial layer does not exist)
                        if (!(deltaTimeInMilliseconds > (spatLayerStartTime - previousDate).TotalMilliseconds) &&
                             !((spatLayerStartTime - previousDate).TotalMilliseconds < 0))
                        {
                            // The delta jumps to this block's offset from the first block only
                            // when that offset is not negative and not below the running delta.
                            // Example: a first block at 01:00:00 with five records leaves the
                            // delta at 5000; a next block at 01:00:10 sets it to 10000, while one
                            // at 01:00:03 (3000) leaves it at 5000.
                            deltaTimeInMilliseconds = (long)(spatLayerStartTime - previousDate).TotalMilliseconds;
                        }
                    }
                    isProcCompleted = false;
                    // From here on, SerialNumber and Date are ignored and no default feature is
                    // created again.
                    spatLayer = false;

                    // process the next line
                    BinaryRecord record = o as BinaryRecord;
                    // Latitude and longitude are found by column name in each record's own column
                    // set and converted with the invariant culture.
                    BinaryColumn column = record.BinaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.Latitude);
                    double latitude = Convert.ToDouble(record.Values[column.ValueIndex], CultureInfo.InvariantCulture);
                    column = record.BinaryColumns.GetColumnFromValueName(BinaryColumn.ValueNames.Longitude);
                    double longitude = Convert.ToDouble(record.Values[column.ValueIndex], CultureInfo.InvariantCulture);

                    // Points are stored as longitude then latitude; while no field feature is
                    // open, as after a flag ShapeType, the record adds no point here.
                    if ((null != fieldFeatures))
                    {
                        fieldFeatures.AddPoint(longitude, latitude);
                        // The layer's delta time is reset on every record to the running delta in
                        // milliseconds.
                        fieldFeatures.SpatialLayer.DeltaTime = new VariableNumber(_vrDeltaTime, new BaseNumber((double)deltaTimeInMilliseconds, _uomMs));
                    }
                    //Checking if flag
                    flagLayerMap.ProcessFlags(longitude, latitude, null, previousDate, deltaTimeInMilliseconds);

                    // Each record counts as one second after the previous one, so the delta grows
                    // by the fixed 1000 ms; ProcessFlags above received the value from before this
                    // increase.
                    deltaTimeInMilliseconds += logIntervalInMilliseconds;
                }
            }
        }

        #endregion

        #region IFileParserProcessor Members

        /// <summary>
        /// queues a binary record
        /// </summary>
        /// <param name="binaryRecord"></param>
        public void ProcessBinaryRecord(BinaryRecord binaryRecord)
        {
            // this may get called by the parser
            if (null != binaryRecord)
                ProcessorQueue.Enqueue(binaryRecord);
        }

        /// <summary>
        /// queues a keyword
        /// </summary>
        /// <param name="keyword"></param>
        public void ProcessKeyword(IKeyword keyword)
        {
            // Null keywords are dropped. Altitude, Diff, GPSTime and Satellites, matched in any
            // case, never reach the queue, so SetupDataModel never sees them.
            if (null != keyword)
            {
                // skip these keywords
                if ((0 == string.Compare(keyword.KeywordName, "Altitude", true, CultureInfo.InvariantCulture)) ||      
                    (0 == string.Compare(keyword.KeywordName, "Diff", true, CultureInfo.InvariantCulture)) ||
                    (0 == string.Compare(keyword.KeywordName, "GPSTime", true, CultureInfo.InvariantCulture)) ||
                    (0 == string.Compare(keyword.KeywordName, "Satellites", true, CultureInfo.InvariantCulture)))
                    return;

                // Kept keywords share one queue with binary records, so their order relative to
                // the records is preserved.
                ProcessorQueue.Enqueue(keyword);
            }
        }

        #endregion
    }
}
