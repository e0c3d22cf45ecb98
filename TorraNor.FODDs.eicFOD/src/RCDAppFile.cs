/*
 * Turns one logged data stream into records for a summary loader. The constructor works out the
 * file's identity and display properties from the stream. It marks the stream valid only when it
 * is not a harvest log, its alias has at least three '/' parts, and the last part mentions neither
 * Guidance nor Flag. Read imports the stream, totals the shape count over all log blocks, and
 * calls ReadAsApplied for each block that has no harvest operation. ReadAsApplied builds the
 * machine tree (components, containers, sensors), the operator and the region, then adds one site
 * per spatial shape. GetLoadedRegion reads back the Farm, Field and Task properties that only the
 * constructor's valid path creates, so reading depends on IsValid being true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.GISGeneral.Interfaces;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

using Enum = System.Enum;
using Guid = System.Guid;
using Runtime = System.Runtime;
using Diagnostics = System.Diagnostics;
using Activator = System.Activator;

namespace TorraNor.FODDs.eicFOD
{
    [Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [Runtime.InteropServices.Guid("0BAEAEFF-D515-46A8-9DEA-083AA4749EFA")]
    [Runtime.InteropServices.ProgId("eicFOD.RCDAppFile")]

    public class RCDAppFile : IfoFile, _RCDAppFile
    {
        /// <summary>
        /// Unit-of-measure factory, created by ProgID in the constructor; every unit value and unit
        /// conversion in the class goes through it.
        /// </summary>
        ImpsUOMFactory		_UOMFactory;

        /// <summary>
        /// The wrapped log stream; Read imports it and walks its log blocks, and the constructor
        /// reads its names, task, field and alias.
        /// </summary>
        ILogStream		_stream = null;
        
        /// <summary>
        /// Stored as given and exposed through Parameters; no method here reads it.
        /// </summary>
        System.Collections.Specialized.NameValueCollection _parameters = null;
        
        /// <summary>
        /// Display properties created by the constructor on its valid path (Task, Field, Farm,
        /// Date, Size); GetLoadedRegion reads Farm, Field and Task back by name.
        /// </summary>
        IfoProperties	_properties = null;
        
        /// <summary>
        /// Key and Name both hold the .fdd file name, while FullPath holds the stream name, which
        /// GetLoadedRegion passes to the boundary reader.
        /// </summary>
        string			_key = "";
        string			_fullPath = "";
		string			_name = "";
        string			_folder = "";
        string			_extension = "";

        /// <summary>
        /// Starts selected; only read and written through Selected.
        /// </summary>
        bool			_selected = true;
        
        /// <summary>
        /// Caller-owned value, stored and returned through Tag without use here.
        /// </summary>
        object			_tag = null;

        /// <summary>
        /// Points at "&lt;CardPath&gt;\&lt;Name&gt;.fdd"; supplies the name, folder, extension and
        /// size.
        /// </summary>
        System.IO.FileInfo	_fileInfo = null;
        /// <summary>
        /// Set to true at exactly one place in the constructor, after all of its filters pass.
        /// </summary>
        bool				_isValid = false;
        //======================================================================
        // Public
        //======================================================================        
        public RCDAppFile(ILogStream stream, System.Collections.Specialized.NameValueCollection parameters)
        {
            // Both COM objects come from ProgID strings, so construction fails if either is not
            // registered.
            _UOMFactory = (ImpsUOMFactory)Common.CreateObject("mpsUOMEngine.mpsUOMFactory");

            _stream = stream;
            _parameters = parameters;

            _properties = (IfoProperties)Common.CreateObject("FODM.foProperties");
            // For example, CardPath "C:\card" and Name "log1" give "C:\card\log1.fdd". FileInfo
            // does not need the file to exist, but the Length read further down throws
            // FileNotFoundException if it is missing.
            _fileInfo = new System.IO.FileInfo(stream.CardPath + "\\" + stream.Name + ".fdd");

            // Key and Name are the same string, so two streams with the same name on different
            // cards share a key.
            _key = _fileInfo.Name;            
            _name = _fileInfo.Name;
            _fullPath = stream.Name;
            _folder = _fileInfo.DirectoryName;

            // The extension is lowercased, so ".FDD" is stored as ".fdd".
            _extension = _fileInfo.Extension.ToLower();

            // Debug output only; it has no effect on the result.
            System.Diagnostics.Debug.WriteLine(stream.Name);
            // Harvest log streams create no properties and stay invalid.
            if (!Common.IsLogFileHarvest(stream.Name))
            {
                // The stream must also implement ITargetStream, or this cast throws. Splitting
                // "2008/Farm 1/Field A" on '/' gives three parts and passes the length check.
                string[] split = ((ITargetStream)stream).Alias.Split('/');
                if (split.Length >= 3)//e.g. 2008/Farm 1/Field A
                {
                    // Contains is case-sensitive, so a last part such as "guidance" (lowercase) is
                    // still accepted.
                    if (!(split[split.Length-1].Contains("Guidance") || split[split.Length - 1].Contains("Flag"))) //don't add these curdee to the list o' files
                    {
                        // Task, Field and Farm come from the stream's objects, not from the alias
                        // parts; a null Task or Field here would throw out of the constructor.
                        _properties.Create("Task", "Task", stream.Task.Name);
                        _properties.Create("Field", "Field", stream.Field.Name);
                        _properties.Create("Farm", "Farm", stream.Field.Farm.Name);
                        _properties.Create("Date", "Date", stream.CreatedDateTime.ToShortDateString());
                        // Rounds the byte size to the nearest kilobyte: 1536 bytes gives
                        // (1536+512)/1024 = 2.0, so 2; 1535 bytes gives 1.999, which truncates to
                        // 1.
                        long size = (long)((Convert.ToDouble(_fileInfo.Length, System.Globalization.NumberFormatInfo.InvariantInfo) + 512) / 1024);
                        _properties.Create("Size", "Size", size.ToString() + "kb");
                        // Only reached after every property above has been created, so a valid
                        // instance always has all five properties.
                        _isValid = true;
                    }
                }
            }
        }
        /// <summary>
        /// True only when the constructor's harvest, alias-depth and Guidance/Flag filters all
        /// passed.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
        }
        public ILogStream Stream
        {
            get { return _stream; }
        }

        public System.Collections.Specialized.NameValueCollection Parameters
        {
            get { return _parameters; }
        }

        //======================================================================
        //
        //======================================================================
        public bool Read(IfoSummaryLoader3 loader, IfoCallBack callback, int fileIdx)
        {
            // Stays true unless a callback cancels, a block returns false, or an exception is
            // thrown.
            bool retVal = true;
            
            try
            {
                ((IImport)_stream).Import();
                
                // Both EquipmentDynamicsInfo flags are false; the layers are processed once here
                // for all blocks.
                _stream.ProcessSpatialLayers(new EquipmentDynamicsInfo(false, false));
                System.Collections.SortedList outputRegions = new System.Collections.SortedList();
                ILogBlock logBlock;

                ILogTaskRegion lTaskRegion;
                ILogOperation lOperation;

                // This first pass over the blocks only writes operation classes to debug output.
                foreach (ILogBlock lblock in _stream.LogBlocks)
                {
                    logBlock = lblock;

                    lTaskRegion = logBlock.ConfigBlock.TaskRegion;
                    foreach (ILogOperation log in lTaskRegion.LogOperations)
                    {
                        lOperation = log;
                        System.Diagnostics.Debug.WriteLine(lOperation.OperationClass.ToString());
                    }
                }
                // The total is summed over every block, including harvest blocks that are skipped
                // later. It is the denominator for progress in ReadAsApplied, so progress is
                // measured against the whole stream.
                long recordCount = 0;
                foreach (ILogBlock lblock in _stream.LogBlocks)
                {
                    logBlock = lblock;

                    ILogTaskRegion taskRegion;

                    taskRegion = logBlock.ConfigBlock.TaskRegion;
                    ILogTaskRegionSpatialShapeLayer tSa = taskRegion.SpatialLayer;

                    // Each block adds its own spatial layer's ShapeCount, e.g. blocks of 400 and
                    // 600 shapes give a recordCount of 1000.
                    recordCount += logBlock.ConfigBlock.TaskRegion.SpatialLayer.ShapeCount;
                }
                // Third pass: this one does the reading.
                foreach(ILogBlock lblock in _stream.LogBlocks)
                {
                    logBlock = lblock;                

                    // Reset for each block, so one harvest block does not stop later blocks from
                    // being read.
                    bool isHarvestFile = false;

                    ILogTaskRegion taskRegion;
                    taskRegion = logBlock.ConfigBlock.TaskRegion;
                    foreach (ILogOperation log in taskRegion.LogOperations)
                    {
                        lOperation = log;
                        // A block counts as harvest if any of its operations has the class text
                        // "dtiHarvest"; the first match ends the search.
                        if (lOperation.OperationClass.ToString().Equals("dtiHarvest"))
                        {
                            isHarvestFile = true;
                            break;
                        }//if (harvest)
                    }//foreach operation

                    // Harvest blocks are skipped and leave retVal unchanged.
                    if (!isHarvestFile)
                    {
                        retVal = ReadAsApplied(callback, fileIdx, recordCount, loader, logBlock);
                    }
                    // A false result, for example from a cancelled progress callback, stops the
                    // remaining blocks.
                    if (!retVal)
                        break;

                }//end of one file (there may be more than one TaskRegion per file)
            }
            catch (System.Exception exc)
            {
                System.Diagnostics.Debug.WriteLine(exc.Message);
                retVal = false;
            }
            return retVal;
        }
        //======================================================================
        //
        //======================================================================
        bool ReadAsApplied(IfoCallBack callback, int fileIdx, long recordCount, 
            IfoSummaryLoader3 loader, ILogBlock logBlock
            )
        {
            // Becomes false only when the progress callback returns false; exceptions below leave
            // it unchanged.
            bool retVal = true;
            // Reset to spreading at the start of every shape and then reclassified.
            FODM_MappableStates mapState = FODM_MappableStates.MAP_STATE_SPREADING;
            // Nothing in this method changes it; it is passed to AddFCDSite for every site.
            bool guidanceState = true;
            // Declared outside the loop so that it still holds the last shape's time after the
            // loop ends.
            double utc = 0;
            double x = 0;
            double y = 0;
            short head = 0;

            long processedCount = 0;
            
            // These four values are created once per block and reloaded for each shape before
            // AddFCDSite receives them.
            ImpsUOMValue duration = _UOMFactory.GetUOMValue(MPS_UOM_Units.MPS_UOM_SPECIAL_1, MPS_UOM_Units.MPS_UOM_NONE);
            ImpsUOMValue speed = _UOMFactory.GetUOMValue(MPS_UOM_Units.MPS_UOM_SPECIAL_2, MPS_UOM_Units.MPS_UOM_NONE);
            ImpsUOMValue width = _UOMFactory.GetUOMValue(MPS_UOM_Units.MPS_UOM_SPECIAL_2, MPS_UOM_Units.MPS_UOM_NONE);
            ImpsUOMValue alt = _UOMFactory.GetUOMValue(MPS_UOM_Units.MPS_UOM_SPECIAL_3, MPS_UOM_Units.MPS_UOM_NONE);

            IfoDomain farmDomain = null;
            IfoDomain fieldDomain = null;

            // Shape times are turned into seconds since this date.
            System.DateTime epoch = new System.DateTime(1970, 1, 1);
            
            try
            {
                ILogTaskRegion taskRegion = logBlock.ConfigBlock.TaskRegion;
                // GetMachine and GetOperator return null after logging when they fail; a null
                // machine makes the first shape throw at MaxWidth, which the catch below absorbs.
                IfoMachine machine = GetMachine((IfoSummaryLoader)loader, logBlock);
                IfoOperator oper = GetOperator((IfoSummaryLoader)loader, logBlock);

                // Registers the farm and field domains and the device properties, and returns the
                // loader for this task region's region.
                IfoRegionLoader regionLoader = GetLoadedRegion(
                    loader, 
                    logBlock,
                    ref farmDomain,
                    ref fieldDomain,
                    taskRegion);

                //User properties
                //
                AddUserPropertiesToRegion(taskRegion, regionLoader);

                //Add the machine use
                //
                AddMachineToRegion(loader, machine, regionLoader);

                //Add the operator
                //
                AddOperatorToRegion(loader, oper, regionLoader);

                // LogInterval's source value is divided by 1000, e.g. 500 gives 0.5. This one
                // figure becomes the duration of every site in the block.
                double logInterval = taskRegion.LogInterval.SourceValue / 1000.0;
				// The source units of the distance and elevation columns are mapped once per block
				// and reused for every shape.
				MPS_UOM_Units distUOM = _UOMFactory.DeereUOMToTorraNor(taskRegion.SpatialLayer.DeltaDistance.SourceUnitOfMeasure.DomainID);
                MPS_UOM_Units altUOM = _UOMFactory.DeereUOMToTorraNor(taskRegion.SpatialLayer.Elevation.SourceUnitOfMeasure.DomainID);

                // The cursor is reset so that the walk starts at the first shape. The loop ends at
                // the last shape or as soon as the callback returns false.
                taskRegion.SpatialLayer.ResetShapeCursor();
                while (taskRegion.SpatialLayer.MoveToNextShape() && retVal)
                {
                    if (callback != null)
                    {
                        //hack to keep interface responsive
                        //
                        if (processedCount++ % 100 == 0)
                        {
                            // processedCount has already been incremented, so reports happen at
                            // the 1st, 101st, 201st… shape. The division is done on whole numbers
                            // before fileIdx is added, e.g. fileIdx 0, count 101 and recordCount
                            // 1000 give 10100/1000 = 10.
                            double percent = ((fileIdx)+processedCount*100 / recordCount);
                            System.Diagnostics.Debug.WriteLine("Progress: " + percent.ToString());
                            // A false return ends the shape loop, and this method then returns
                            // false to Read.
                            retVal = callback.Progress(percent);
                        }
                    }
                    // Every shape starts as spreading; the checks after the loads below may change
                    // this.
                    mapState = FODM_MappableStates.MAP_STATE_SPREADING;

                    double fullWidth = 0;
                    int componentEngagedCount = 0;
                    int componentCount = 0;
                    // Each sensor's XREF must be the SectionMeter that GetMachine attached; the
                    // sensor use takes the element's current spatial value for this shape.
                    foreach (IfoSensorUse3 sensor in regionLoader.Region.SensorUses)
                    {
                        componentCount++;
                        // A sensor whose XREF is not a SectionMeter makes this cast throw, ending
                        // the block through the catch.
                        IEquipmentElement element = ((SectionMeter)sensor.Sensor.XREF).Element;
                        ISpatialValueRepresentationNumber value = (ISpatialValueRepresentationNumber)element.VRSpatialColumn.Value;
                        sensor.Value.Value = value.Value.SourceValue;

                        // Sensors on meters with several sections carry a null section, so their
                        // engaged state is not set here; their slave sensors carry one section
                        // each.
                        ISection sec = ((SectionMeter)sensor.Sensor.XREF).Section;
                        if (sec != null)
                        {
                            // A component use counts as engaged only when its section's recording
                            // state is On; any other state disengages it.
                            if (sec.RecordingState == RallaRia.EIC.Models.RCD.Enums.RecordingState.On)
                            {
                                bool en = true;
                                regionLoader.SetComponentUseEngaged(sensor.ComponentUse.Key, en);

                                if (en)
                                    componentEngagedCount++;
                            }
                            else
                            {
                                regionLoader.SetComponentUseEngaged(sensor.ComponentUse.Key, false);
                            }
                        }
                    }//end foreach sensor

                    // Seconds since 1970-01-01, e.g. a shape at 1970-01-02 00:00 gives 86400.
                    TimeSpan ts = taskRegion.SpatialLayer.Time.Subtract(epoch);

                    utc = ts.TotalSeconds;

                    // The shape must be a point. X and Y use target values, while distance and
                    // elevation below use source values with their own unit mapping.
                    IPointShape tInfo = (IPointShape)taskRegion.SpatialLayer.CurrentShape;
                    x = tInfo.X.TargetValue;
                    y = tInfo.Y.TargetValue;
                    // The heading is truncated to a short, e.g. 359.7 becomes 359.
                    head = (short)taskRegion.SpatialLayer.Heading.Number.TargetValue;
                    // Every site gets the machine's full width, whichever sections are engaged.
                    double appliedWidth = (machine.MaxWidth.Value);

                    // The duration is reloaded with the same block interval for every shape.
                    duration.LoadValue(logInterval, MPS_UOM_Units.MPS_UOM_SPECIAL_1, MPS_UOM_Units.MPS_UOM_NONE);

                    // Speed is loaded with this shape's distance delta in the source distance
                    // unit.
                    speed.LoadValue(taskRegion.SpatialLayer.DeltaDistance.Value.SourceValue, distUOM, MPS_UOM_Units.MPS_UOM_NONE);
                    alt.LoadValue(taskRegion.SpatialLayer.Elevation.Value.SourceValue, altUOM, MPS_UOM_Units.MPS_UOM_NONE);
                    width.LoadValue(appliedWidth, MPS_UOM_Units.MPS_UOM_SPECIAL_2, MPS_UOM_Units.MPS_UOM_NONE);
                    // The first rule that matches wins. Duration 0 gives inconsistency; speed 10
                    // gives inconsistency; speed 700 with duration 1 gives 700 > 600, an outlier;
                    // speed 300 with duration 1 stays spreading.
                    if (!guidanceState)
                    {
                        mapState = FODM_MappableStates.MAP_STATE_GUIDANCE;
                    }
                    else if (duration.Value == 0)
                    {
                        mapState = FODM_MappableStates.MAP_STATE_DATA_INCONSISTENCY;
                    }
                    else if (speed.Value < 12 || width.Value < 12)
                    {
                        mapState = FODM_MappableStates.MAP_STATE_DATA_INCONSISTENCY;
                    }
                    else if (speed.Value / duration.Value > 600)
                    {
                        mapState = FODM_MappableStates.MAP_STATE_OUTLIER;
                    }
                    // One site per shape, followed by Update, so each site is committed before the
                    // cursor moves on.
                    regionLoader.AddFCDSite(x, y, utc, mapState, guidanceState, head, duration, speed, width, alt);
                    regionLoader.Update();
                }


                //Add the Extent times
                regionLoader.Region.Extent.AddUTC(utc);
            }
            catch (System.Exception exc)
            {
                System.Diagnostics.Debug.WriteLine(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                System.Diagnostics.Debug.WriteLine("Done with region");
            }
            return retVal;
        }
        //======================================================================
        //
        //======================================================================
        IfoRegionLoader GetLoadedRegion(
            IfoSummaryLoader3 loader,
            ILogBlock logBlock,
            ref IfoDomain foFarm,
            ref IfoDomain foField,
            ILogTaskRegion taskRegion
            )
        {
            // foField is cleared, but foFarm keeps whatever the caller passed in.
            foField = null;
            ISetup setup = logBlock.ConfigBlock.Setup;

            // The check is on Fields, yet the farm loop below also runs under it; with Fields
            // null, neither farms nor fields are added and foField stays null.
            if (setup.Fields != null)
            {
                //Add Farms
                //
                foreach (IFarm farm in setup.Farms)
                {
                    // Each farm is added under its ID; foFarm ends up as the last farm in the
                    // list.
                    foFarm = loader.AddDomain(farm.ID.ToString(), farm.Name, FODM_DomainTypes.DOMAIN_FARM, "", "");
                }

                //Add Fields
                //
                foreach (IField field in setup.Fields)
                {
                    // Each field domain names its farm's ID as the parent key.
                    foField = loader.AddDomain(
                        field.ID.ToString(),
                        field.Name,
                        FODM_DomainTypes.DOMAIN_FIELD,
                        field.Farm.ID.ToString (),
                        ""
                        );

                    if (foField != null)
                    {
                        // The boundary comes from the field ID plus the stream name held in
                        // _fullPath.
                        foField.BoundaryWKT = eicSetupReader.ReadBoundary(field.ID, _fullPath);
                    }
                }
                // foField is replaced by the summary's domain for the first field, so the region
                // hangs off the first field even when several are listed.
                if (setup.Fields.Count > 0)
                {
                    IField field = setup.Fields[0];
                    foField = loader.Summary.Domains[field.ID.ToString()];
                }
            }

            // These lookups need the properties the constructor adds only on its valid path.
            loader.UpdateDeviceProperty("Farm", Properties["Farm"].Value);
            loader.UpdateDeviceProperty("Field", Properties["Field"].Value);

            ILogOperation logOp;

            // Every operation that has a crop overwrites Commodity, so the last such operation
            // wins.
            foreach (ILogOperation tOp in taskRegion.LogOperations)
            {
                logOp = tOp;
                if (logOp.Crop != null)
                {
                    loader.UpdateDeviceProperty("Commodity", logOp.Crop.Name);
                }
            }
            // The region is keyed by task region ID and named by the Task property; foField may be
            // null when the setup lists no fields.
            IfoRegionLoader retLoader = loader.GetRegion(
                taskRegion.ID.ToString(), 
                1, 
                foField, 
                Properties["Task"].Value);

            Diagnostics.Debug.WriteLine(retLoader.Region.Key + "    " + loader.Summary.Regions.Count.ToString());
            // Notes and the extent's first time come from the task region; ReadAsApplied adds the
            // last shape's time afterwards.
            retLoader.Region.Notes = taskRegion.Comment;
            retLoader.Region.Extent.AddTime(taskRegion.UtcTimeStamp);

            return retLoader;
        }
        //======================================================================
        //
        //======================================================================
        static void AddUserPropertiesToRegion(ILogTaskRegion taskRegion, IfoRegionLoader regionLoader)
        {
            // Growth stage is added to every region before the measurement properties.
            regionLoader.Region.UserProperties.Create("GrowthStage", "Growth Stage", taskRegion.GrowthStage);
            IMeter m;
            IEquipmentElement equip;

            string domKey;
            string domName;
            string val;

            ISpatialValueRepresentationNumber spR;
            ISpatialValueUomNumber spU;
            ISpatialValueDefinedType spTyp;

            //for non-sensor values...
            foreach (ITaskMeasurement taskMeasure in taskRegion.TaskMeasurements)
            {
                // The element is chosen in the same measured, metered, target order as
                // GetBestMeterElement; measurements with no element are skipped.
                m = taskMeasure.Meter;
                equip = m.MeasuredElement;
                if (equip == null)
                    equip = m.MeteredElement;
                if (equip == null)
                    equip = m.TargetElement;
                if (equip != null)
                {
                    // The first two characters of the domain ID are dropped, e.g. "vrVehicleSpeed"
                    // becomes "VehicleSpeed", which becomes the property key.
                    domKey = equip.Representation.DomainID.Substring(2);
                    domName = equip.Representation.Name;
                    // "n/a" remains when no value branch below matches.
                    val = "n/a";
                    try
                    {
                        // When VRColumn is set, the spatial value is formatted according to which
                        // of the three value interfaces it implements.
                        if (equip.VRColumn != null)
                        {
                            if (equip.VRSpatialColumn.Value is ISpatialValueRepresentationNumber)
                            {
                                spR = (ISpatialValueRepresentationNumber)equip.VRSpatialColumn.Value;
                                val = spR.Value.ToString();
                            }
                            else if (equip.VRSpatialColumn.Value is ISpatialValueUomNumber)
                            {
                                spU = (ISpatialValueUomNumber)equip.VRSpatialColumn.Value;
                                val = spU.ToString();
                            }
                            else if (equip.VRSpatialColumn.Value is ISpatialValueDefinedType)
                            {
                                spTyp = (ISpatialValueDefinedType)equip.VRSpatialColumn.Value;
                                val = spTyp.Value.ToString();
                            }
                        }
                        else
                        {
                            // Without VRColumn, the value must be a defined type. Its text loses
                            // its first three characters and then a leading "WindDirection" (13
                            // characters), e.g. "abcWindDirectionX" gives "WindDirectionX" and
                            // then "X".
                            if (equip.VRSpatialColumn != null)
                            {
                                spTyp = (ISpatialValueDefinedType)equip.VRSpatialColumn.Value;
                                val = spTyp.Value.ToString().Substring(3);
                                if (val.StartsWith("WindDirection"))
                                    val = val.Substring(13);
                            }
                        }

                        // One user property per measurement, keyed by the shortened domain ID.
                        regionLoader.Region.UserProperties.Create(domKey, domName, val);
                    }
                    catch (System.Exception exc)
                    {
                        System.Diagnostics.Debug.WriteLine(exc.Message + "\r" + exc.StackTrace);
                    }
                }//if (IMeter != null)
            }//ITaskMeasurement
        }
        //======================================================================
        //
        //======================================================================
        private void AddOperatorToRegion(IfoSummaryLoader3 loader, IfoOperator regionOperator, IfoRegionLoader regionLoader )
        {
            // Only the first call for a region adds an operator use, with a new labor-hours value
            // from the factory; later blocks that reuse the region add none.
            if (regionLoader.Region.OperatorUses.Count == 0)
            {
                ImpsUOMValue laborHrs = _UOMFactory.GetUOMValue(MPS_UOM_Units.MPS_UOM_SPECIAL_1, MPS_UOM_Units.MPS_UOM_NONE);
                regionLoader.AddOperatorUse(regionOperator, laborHrs);
            }
        }
        //======================================================================
        //
        //======================================================================
        void AddMachineToRegion(IfoSummaryLoader3 loader, IfoMachine machine, IfoRegionLoader regionLoader)
        {
            // Products and container links are built only the first time a region gets a machine
            // use.
            if (regionLoader.Region.MachineUses.Count == 0)
            {
				regionLoader.AddMachineUse(machine, null, "", true);
				
				ImpsUOMValue quantity;
				

				// Runs over the container uses of the region, which come from the containers
				// GetMachine created.
				foreach (IfoContainerUse containerUse in regionLoader.Region.ContainerUses)
				{
					IfoProduct product = null;
					
                    quantity = null;
                    // When the container use has sensor uses, the one at index 1 supplies the
                    // quantity that sets the product units; otherwise units fall back to material
                    // class.
                    if (containerUse.SensorUses.Count > 0)
                    {
                        quantity = containerUse.SensorUses[1].Value;
                    }
                    

					ILogOperation logOperation = null;

					// A container with a null XREF (set when an operation has several rate meters)
					// takes its operation from its child container at index 1, whose XREF
					// GetSubParts set.
					if (containerUse.Container.XREF == null)
						logOperation = (ILogOperation)containerUse.Container.Containers[1].XREF;
					else
						logOperation = (ILogOperation)containerUse.Container.XREF;
					if (logOperation != null)
					{
						Diagnostics.Debug.WriteLine(logOperation.OperationClass.ToString ());
						// Product, mix and variety are checked in that order, and each later match
						// replaces product.
						if (logOperation.Product != null)
							product = AddProduct(loader, logOperation.Product, quantity);

						if (logOperation.ProductMixUse != null)
							product = AddProductMix(loader, logOperation.ProductMixUse, quantity);

						if (logOperation.CropVariety != null)
						{
							product = AddVariety(loader, logOperation.CropVariety, quantity);
							ICrop logCrop = logOperation.Crop;
							if (logCrop != null)
								loader.AddCrop("crp" + logCrop.ID.ToString (), logCrop.Name, logCrop.Name);
						}
						if (product != null)
						{
							// For a mix, the container's capacity is loaded as 0 in the mix
							// quantity's numerator unit, and each mix element is linked
							// separately.
							if (product.ProductType == FODM_ProductTypes.PRODUCT_TYPE_MIX)
							{
								containerUse.Container.Capacity.LoadValue(0, product.MixElements.MixQuantity.Numerator, MPS_UOM_Units.MPS_UOM_NONE);
								foreach (IfoMixElement mixElement in product.MixElements)
								{
									// The share is the element quantity in its product's
									// application unit divided by the mix quantity, plus 0.00001;
									// e.g. 2 over 10 gives 0.20001.
									double propRate = (mixElement.Quantity.Convert(mixElement.Product.AppUOM.Numerator, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE) / product.MixElements.MixQuantity.Value) + 0.00001;

									// A missing product use comes back null, and the code then
									// adds it, so each product has at most one use per region.
									IfoProductUse productUse = regionLoader.Region.ProductUses[mixElement.Product.Key];
									if (productUse == null)
									{
										productUse = regionLoader.AddProductUse(mixElement.Product);
									}
									if (productUse != null)
									{
										//add as much as the container needs.
										//prop of rate of mixElement (Rate / prodmix.Rate)
										IfoContainerProductUse containerProductUse = regionLoader.LinkProductToContainer(productUse, containerUse, propRate);
									}//if
								}//foreach
							}//PROD_MIX
							else
							{
								// A plain product is linked to its container at a factor of 1.0.
								IfoProductUse productUse = regionLoader.Region.ProductUses[product.Key];
								if (productUse == null)
								{
									productUse = regionLoader.AddProductUse(product);
								}
								if (productUse != null)
								{
									//add as much as the container needs.
									IfoContainerProductUse containerProductUse = regionLoader.LinkProductToContainer(productUse, containerUse, 1.0);
								}//if
							}//else
						}//if
					}
				}
            }//if MachineUses == 0
        }
        //======================================================================
        //
        //======================================================================
        IEquipmentElement GetBestMeterElement(IMeter meter)
        {
            // Falls back in order: measured, then metered, then target element; null when none is
            // set.
            IEquipmentElement element = meter.MeasuredElement;
            if (element == null)
                element = meter.MeteredElement;
            if (element == null)
                element = meter.TargetElement;

            return element;
        }
        //======================================================================
        //
        //======================================================================
        ImpsUOMValue GetBestMeterUOM(IMeter meter)
        {
            // Returns null when no element is found or the element has no VRColumn.
            IEquipmentElement element = GetBestMeterElement(meter);

            if (element != null)
            {
                return GetElementUOM(element);
            }
            return null;
        }
        //======================================================================
        //
        //======================================================================
        ImpsUOMValue GetElementUOM(IEquipmentElement element)
        {
            if ((element != null) && (element.VRColumn != null))
            {
                // The unit comes from the column's source unit domain ID, with value 0.
                return _UOMFactory.DeereUOMToTorraNorUOMValue(element.VRColumn.SourceUnitOfMeasureDomainId, 0);
            }
            return null;
        }
        //======================================================================
        //
        //======================================================================
        bool IsMeterRate(IMeter meter)
        {
            ImpsUOMValue uom = GetBestMeterUOM(meter);
            if (uom != null)
            {
                // A meter counts as a rate meter when its unit has a denominator; a null unit
                // counts as not a rate.
                return (uom.Denominator != MPS_UOM_Units.MPS_UOM_NONE);
            }
            return false;
        }
        //======================================================================
        //
        //======================================================================
        void GetComponentPosition(ILogOperation log,
            out double outWidth, out double outLatOff, out double outInlOff)
        {
            // The limits start at the extreme doubles. If no rate section is seen, the width below
            // is Double.MinValue − Double.MaxValue, which is −Infinity, and GetMachine replaces it
            // with the machine width.
            double minLatOff = Double.MaxValue;
            double maxLatOff = Double.MinValue;
            // All offsets and widths are converted to this "in" unit.
            ImpsUOM offsetUOM = _UOMFactory.DeereUOMToTorraNorUOM("in");

            foreach (IMeter meter in log.Meters)
            {
                if (IsMeterRate(meter)) //every section of this seeding operation.
                {
                    foreach (ISection section in meter.Sections)
                    {
                        // Each section is turned into a span: an offset of 30 and width of 20 give
                        // 20..40, and an offset of −30 gives −40..−20. Together they make a center
                        // of 0 and a width of 80.
                        double lOff = _UOMFactory.DeereUOMToTorraNorUOMValue(section.LateralOffset.SourceUnitOfMeasure.DomainID, section.LateralOffset.SourceValue).Convert(offsetUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
                        double lWidth = _UOMFactory.DeereUOMToTorraNorUOMValue(section.Width.SourceUnitOfMeasure.DomainID, section.Width.SourceValue).Convert(offsetUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);

                        double tOff = lOff - lWidth / 2.0;
                        if (tOff < minLatOff)
                            minLatOff = tOff;

                        tOff = lOff + lWidth / 2.0;
                        if (tOff > maxLatOff)
                            maxLatOff = tOff;
                    }//foreach section
                }//IsMeterRate
            }//foreach mter

            // The center is the midpoint of the outer edges of all rate sections across all of the
            // operation's meters.
            outLatOff = ((maxLatOff + minLatOff) / 2.0);
            outWidth = (maxLatOff - minLatOff);
            // No inline offset is computed here; it is always 0.
            outInlOff = 0;
        }//GetComponentPosition()

        //======================================================================
        //
        //======================================================================
        void GetMeterPosition(IMeter m,
            out double outWidth, out double outLatOff, out double outInlOff)
        {
            // Same span math as GetComponentPosition but over one meter's sections; GetSubParts
            // calls it only for rate meters.
            double minLatOff = Double.MaxValue;
            double maxLatOff = Double.MinValue;
            ImpsUOM offsetUOM = _UOMFactory.DeereUOMToTorraNorUOM("in");

            if (IsMeterRate(m)) //every section of this seeding operation.
            {
                foreach (ISection section in m.Sections)
                {
                    double lOff = _UOMFactory.DeereUOMToTorraNorUOMValue(section.LateralOffset.SourceUnitOfMeasure.DomainID, section.LateralOffset.SourceValue).Convert(offsetUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
                    double lWidth = _UOMFactory.DeereUOMToTorraNorUOMValue(section.Width.SourceUnitOfMeasure.DomainID, section.Width.SourceValue).Convert(offsetUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);

                    double tOff = lOff - lWidth / 2.0;
                    if (tOff < minLatOff)
                        minLatOff = tOff;

                    tOff = lOff + lWidth / 2.0;
                    if (tOff > maxLatOff)
                        maxLatOff = tOff;
                }//foreach section
            }//IsMeterRate

            // With a single section at offset 12 and width 24, the span is 0..24, giving a center
            // of 12 and a width of 24.
            outLatOff = ((maxLatOff + minLatOff) / 2.0);
            outWidth = (maxLatOff - minLatOff);
            outInlOff = 0;
        }
        //======================================================================
        // Get the operator in this file, adding it if it is not known yet.
        //======================================================================
        IfoOperator GetOperator(IfoSummaryLoader loader, ILogBlock logBlock)
        {
            try
            {
                ILogTaskRegion taskRegion = logBlock.ConfigBlock.TaskRegion;

                IfoOperator oper = null;
                IfoProperty licenseProp = null;

                // Existing operators are matched by name, and the first match is used.
                foreach (IfoOperator ifoOper in loader.Summary.Operators)// fd.app file
                {
                    if (ifoOper.Name == taskRegion.Operator.Name)
                    {
                        oper = ifoOper;
                        break;
                    }
                }
                if (oper == null)
                {
                    // A new operator is keyed by its ID and gets a LicenseID property under a new
                    // GUID key.
                    oper = loader.AddOperator(taskRegion.Operator.ID.ToString(), taskRegion.Operator.Name.ToString(), taskRegion.Operator.Name.ToString());
                    licenseProp = loader.Summary.Properties.Create(
                        System.Guid.NewGuid().ToString(),
                        "LicenseID",
                        "LicenseID"
                        );
                    oper.Properties.Add(licenseProp);
                }
                // Finds the LicenseID property by name; an existing operator with none leaves
                // licenseProp null, so the next line throws and the method returns null.
                foreach (IfoProperty prop in oper.Properties)
                {
                    if (prop.Name == "LicenseID")
                    {
                        licenseProp = prop;
                        break;
                    }
                }
                // The license number is written on every call, so the most recent block's value is
                // the one kept.
                oper.Properties[licenseProp.Key].Value = taskRegion.Operator.LicenseNumber;

                return oper;
            }
            catch (System.Exception exc)
            {
                Diagnostics.Debug.WriteLine(exc.Message + "\n" + exc.StackTrace);
                
            }
            return null;
        }
        //======================================================================
        // There's only one machine in EIC files.
        //======================================================================
        IfoMachine GetMachine(IfoSummaryLoader loader, ILogBlock logBlock)
        {
            try
            {
                ILogTaskRegion taskRegion = logBlock.ConfigBlock.TaskRegion;
                // The machine, its components and its sections all use this "in" unit for offsets.
                ImpsUOM offsetUOM = _UOMFactory.DeereUOMToTorraNorUOM("in");

                // The limits start at 0, so the span always takes in the reference point; sections
                // covering 10..50 give min 0 and max 50.
                double minLatOff = 0;
                double maxLatOff = 0;
                double inlineOff = 0;

                // Widens the limits over every section of every equipment configuration in the
                // block, and sets the inline offset.
                GetMachineLimits(logBlock, offsetUOM, ref minLatOff, ref maxLatOff, ref inlineOff);

                // The span from the limits sets the machine's maximum width, which ReadAsApplied
                // uses as every site's width.
                IfoMachine machine = GetBaseMachine(loader, offsetUOM, minLatOff, maxLatOff, inlineOff);

                //check if more than one seeding op exists
                int seedingOpsCount = GetSeedingOperationCount(taskRegion);

                IfoComponent seedingGroupComponent = null;

                IfoContainer seedingContainerHopper = null;

                // With more than one seeding operation, a seeding group component spanning the
                // full width and a hoppers container are added under the machine, and seeding
                // parts hang under them.
                if (seedingOpsCount > 1) //add a seeding group component and container
                {
                    seedingGroupComponent = loader.AddComponent(
                        (IfoComponentParent)machine,
                        "Seeding",
                        "Seeding",
                        "",
                        offsetUOM,
                        0,
                        maxLatOff - minLatOff,
                        0,
                        0,//RateScalar
                        FODM_SourceModes.FODM_SOURCE_ACTUAL,
                        FODM_SourceModes.FODM_SOURCE_CONSTANT
                        );
                    seedingContainerHopper = loader.AddContainer(
                        (IfoContainerParent)machine,
                        "Hoppers",
                        "Seed Hoppers",
                        "",
                        _UOMFactory.GetUOMValue2(MPS_UOM_Units.MPS_UOM_NONE)
                        );

                }//if more than one "seeding" operation

                int operCount = 0;
                // Each operation gets one component and one container, placed under the seeding
                // group when it is a seeding operation and one exists.
                foreach (ILogOperation log in taskRegion.LogOperations)
                {
                    operCount++;
                    System.Diagnostics.Debug.WriteLine(log.OperationClass.ToString());

                    double subWidth = 0;
                    double subLatOff = 0;
                    double subInlOff = 0;
                    // Width and center come from the operation's rate meters only.
                    GetComponentPosition(log, out subWidth, out subLatOff, out subInlOff);
                    IfoComponentParent groupComponent = null;
                    if (log.OperationClass.ToString() == "dtiSeeding")
                    {
                        groupComponent = (seedingGroupComponent == null ? (IfoComponentParent)machine : (IfoComponentParent)seedingGroupComponent);
                    }
                    else
                    {
                        groupComponent = (IfoComponentParent)machine;
                    }
                    FODM_SourceModes sourceModes = FODM_SourceModes.FODM_SOURCE_ACTUAL;
                    // An infinite width means no rate section was found; the machine width is used
                    // instead and the mode becomes sensored.
                    if (Double.IsInfinity(subWidth))
                    {
                        subWidth = machine.MaxWidth.Value;
                        sourceModes = FODM_SourceModes.FODM_SOURCE_SENSORED;
                    }
                    // Keyed as class plus ID; the name drops the class's first three characters,
                    // e.g. "dtiSeeding" becomes "Seeding".
                    IfoComponent component = loader.AddComponent(
                        groupComponent,
						log.OperationClass.ToString() + log.ID.ToString (),
                        log.OperationClass.ToString().Substring(3),
                        "",
                        offsetUOM,
                        subLatOff,
                        subWidth,
                        subInlOff,
                        0,//RateScalar
                        sourceModes,
                        FODM_SourceModes.FODM_SOURCE_CONSTANT//flowControlled
                        );
                    if (component != null)
                    {
                        IfoContainerParent containerGroupComponent = null;
                        if (log.OperationClass.ToString() == "dtiSeeding")
                        {
                            containerGroupComponent = (seedingContainerHopper == null ? (IfoContainerParent)machine : (IfoContainerParent)seedingContainerHopper);
                        }
                        else
                        {
                            containerGroupComponent = (IfoContainerParent)machine;
                        }
                        IfoContainer container = loader.AddContainer(
                            containerGroupComponent,
                            "Container" + log.ID.ToString (), 
							"Container" + log.ID.ToString (),
                            "",
                            _UOMFactory.GetUOMValue2(MPS_UOM_Units.MPS_UOM_NONE)
                            );

                        //translation to put a container in the meter as constant, or else sensor

                        int meters = 0;
                        // Counts the rate meters, which decides whether one container serves the
                        // operation or each meter gets its own.
                        foreach (IMeter m in log.Meters)
                        {
                            if (IsMeterRate(m))
                                meters++;
                        }
                        // With at most one rate meter the container points at the operation;
                        // otherwise it stays null, and AddMachineToRegion reaches the operation
                        // through the child container.
                        if (meters <= 1)
                        {
                            container.XREF = log;
                        }
                        else
                        {
                            container.XREF = null;
                        }
                        foreach (IMeter m in log.Meters)
                        {
                            if (IsMeterRate(m)) //every seeding operation.
                            {
								{
									IEquipmentElement bestElement = GetBestMeterElement(m);
									if (bestElement != null)
									{
										IfoComponent subComponent = null;
										IfoContainer subContainer = null;

										// With one rate meter the component and container are
										// reused; with several, each meter gets its own child
										// pair.
										GetSubParts(loader, offsetUOM, log, component, container,
											meters, m, out subComponent, out subContainer);
										if (bestElement.VRColumn != null)
										{
											Diagnostics.Debug.WriteLine(bestElement.Representation.DomainID);
											// Any domain ID starting with "vrSeedRate" (ignoring
											// case) becomes the attribute "SeedRate"; other IDs
											// are used as they are.
											var attributeName = bestElement.Representation.DomainID.StartsWith ("vrSeedRate", StringComparison.OrdinalIgnoreCase) ?
												"SeedRate" :
												bestElement.Representation.DomainID; //e.g. "vrVehicleSpeed"
											ImpsUOMValue sensorValue = GetElementUOM(bestElement);
											Diagnostics.Debug.WriteLine(sensorValue.Name);
											// One sensor per rate meter, keyed "Sensor" plus the
											// meter ID, measuring into that meter's container.
											var sensor = loader.AddSensor(
												subComponent,
												"Sensor" + m.ID.ToString(),
                                                "Sensor" + m.ID.ToString(),
												"",
												attributeName,
												sensorValue,
												false,
												true,
												null,
												subContainer
												);
											// A single-section meter's sensor carries that
											// section, so ReadAsApplied sets its engaged state
											// directly.
											if (m.Sections.Count == 1)
											{
												sensor.XREF = new SectionMeter(m.Sections[0], bestElement);
											}
											else
											{
												// With several sections the sensor carries no
												// section; each section instead gets its own
												// component and slave sensor.
												sensor.XREF = new SectionMeter(null, bestElement);
												AddSectionComponents(loader, offsetUOM, m, bestElement, subComponent, subContainer, sensor);
											}//if(m.Sections.Count
										}//if VR
									}//IMeterElement						
								}
							}//if IsMeterRate
						}//foreach (IMeter )
					}//if component != null
				}//foreach Operation

				return machine;
			}//try
			catch (System.Exception exc)
			{
				// Any failure while building the tree is logged, and the method returns null.
				System.Diagnostics.Debug.WriteLine(exc.Message + "\n" + exc.StackTrace);
			}

			return null;
		}
		//======================================================================
		//
		//======================================================================
		void AddSectionComponents(IfoSummaryLoader loader, ImpsUOM offUOM, IMeter meter, IEquipmentElement element, IfoComponent subComponent, IfoContainer subContainer, IfoSensor sensor)
		{
			double secLatOff, secWidth;

			foreach (ISection section in meter.Sections)
			{
				// Offset and width are converted from each section's source unit into the caller's
				// unit.
				secLatOff = _UOMFactory.Convert(section.LateralOffset.SourceValue, _UOMFactory.DeereUOMToTorraNorUOM(section.LateralOffset.SourceUnitOfMeasure.DomainID), offUOM);
				secWidth = _UOMFactory.Convert(section.Width.SourceValue, _UOMFactory.DeereUOMToTorraNorUOM(section.Width.SourceUnitOfMeasure.DomainID), offUOM);

				// The offset is made relative to the parent component's center, e.g. a section at
				// 40 under a parent centered at 30 gets 10.
				secLatOff -= subComponent.Offset.CenterLateralOffset.Value;

				IfoComponent secComponent = loader.AddComponent(
					(IfoComponentParent)subComponent,
					"Section" + section.ID.ToString(),
					"Section" + section.ID.ToString(),
					"",
					offUOM,
					secLatOff,
					secWidth,
					0,
					0,
					FODM_SourceModes.FODM_SOURCE_ACTUAL,
					FODM_SourceModes.FODM_SOURCE_CONSTANT				
					);
				if (secComponent != null)
				{
					// Each section's slave sensor follows the meter's sensor and carries its own
					// section, so ReadAsApplied can engage sections one by one.
					IfoSensor subSensor = loader.AddSlaveSensor(
						secComponent,
						"Sensor" + meter.ID + ":" + section.ID.ToString(),
						"Sensor" + meter.ID + ":" + section.ID.ToString(),
						"",
						sensor,
						subContainer
						);
					subSensor.XREF = new SectionMeter(section, element);
				}
			}//foreach section
		}
		//======================================================================
		//
		//======================================================================
		void GetSubParts(IfoSummaryLoader loader, ImpsUOM offUOM, ILogOperation logOperation,
			IfoComponent component, IfoContainer container, int meterCount, IMeter meter,
			out IfoComponent subComponent, out IfoContainer subContainer
            )
        {
            // Several rate meters give each meter a child component and container; one meter
            // reuses the parents.
            if (meterCount > 1) //create the sub component (one for each rate meter)
            {
                double width = 0;
                double latOff = 0;
                double inlOff = 0;
                GetMeterPosition(meter, out width, out latOff, out inlOff);
                // The meter's center is made relative to the operation component's center, e.g. 12
                // against 30 gives −18.
                latOff -= component.Offset.CenterLateralOffset.Value;

                subComponent = loader.AddComponent(
                    (IfoComponentParent)component,
					logOperation.OperationClass.ToString() + ":" + logOperation.ID.ToString() + ":" + meter.ID.ToString(),
					logOperation.OperationClass.ToString().Substring(3),
                    "",
                    offUOM,
                    latOff,
                    width,
                    inlOff,
                    0,//RateScalar
                    FODM_SourceModes.FODM_SOURCE_ACTUAL,
                    FODM_SourceModes.FODM_SOURCE_CONSTANT
                    );
                subContainer = loader.AddContainer(
                    (IfoContainerParent)container,
					"Container:" + logOperation.ID.ToString() + ":" + meter.ID.ToString(),
					"Container:" + logOperation.ID.ToString() + ":" + meter.ID.ToString(),
                    "",
                    _UOMFactory.GetUOMValue2(MPS_UOM_Units.MPS_UOM_NONE)
                    );
                // The child container points at the operation; AddMachineToRegion depends on this
                // when the parent container's XREF is null.
                subContainer.XREF = logOperation;
            }
            else
            {
                // With a single meter the outputs are the inputs themselves, so sensors attach
                // straight to the operation's parts.
                subComponent = component;
                subContainer = container;
            }
        }
        //======================================================================
        //
        //======================================================================
        IfoMachine GetBaseMachine(IfoSummaryLoader loader, ImpsUOM offUOM, double minLatOff, double maxLatOff, double inlineOff)
        {
            // Every call adds a machine under a new GUID key named "Unknown Machine", with zero
            // lateral offsets at creation.
            IfoMachine machine = loader.AddMachine(
                Guid.NewGuid().ToString(),
				"Unknown Machine",
				"Unknown Machine",
                true,
                _UOMFactory.GetUOMValue(MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE),	//maxWidthUOM	
                offUOM,
                0,
                0,
                inlineOff,
				0);

            // Width is max minus min, e.g. limits −40 and 40 give 80 in the offset unit.
            machine.MaxWidth.LoadValue(maxLatOff - minLatOff, offUOM.Unit, MPS_UOM_Units.MPS_UOM_NONE);
            // The offset is set to the inline offset and the full span, with lateral offset 0.
            machine.Offset.Initialize(offUOM.Unit, 0, inlineOff, 0, maxLatOff - minLatOff);
            return machine;
        }
        //======================================================================
        //
        //======================================================================
        void GetMachineLimits(ILogBlock logBlock, ImpsUOM offUOM, ref double minLatOff, ref double maxLatOff, ref double inlineOff)
        {
            double lOff;
            double lWidth;
            double tOff;
            foreach (IEquipmentConfiguration config in logBlock.ConfigBlock.EquipmentConfigurations)
            {
				Diagnostics.Debug.WriteLine ("EquipmentConfiguration");
                if (config.ActiveNavigationReference != null)
                {

                    // The inline offset comes from the active navigation reference, converted into
                    // the caller's unit and then negated and halved, e.g. 60 becomes −30. A later
                    // configuration overwrites an earlier one.
                    inlineOff = _UOMFactory.DeereUOMToTorraNorUOMValue(config.ActiveNavigationReference.InlineOffset.SourceUnitOfMeasure.DomainID, config.ActiveNavigationReference.InlineOffset.SourceValue).Convert(offUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
                    inlineOff = -inlineOff / 2.0;
                }
                foreach (ISection section in config.Sections)
                {
                    lOff = _UOMFactory.DeereUOMToTorraNorUOMValue(section.LateralOffset.SourceUnitOfMeasure.DomainID, section.LateralOffset.SourceValue).Convert(offUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);
                    lWidth = _UOMFactory.DeereUOMToTorraNorUOMValue(section.Width.SourceUnitOfMeasure.DomainID, section.Width.SourceValue).Convert(offUOM.Unit, 1, MPS_UOM_Units.MPS_UOM_NONE, MPS_UOM_Units.MPS_UOM_NONE);

                    // Each section's left and right edges only widen the running limits, which
                    // start from the caller's values.
                    tOff = lOff - lWidth / 2.0;
                    if (tOff < minLatOff)
                        minLatOff = tOff;

                    tOff = lOff + lWidth / 2.0;
                    if (tOff > maxLatOff)
                        maxLatOff = tOff;

                    Diagnostics.Debug.WriteLine(string.Format("{0:F2} {1:F2} -- {2:F2} {3:F2}", lOff, lWidth, minLatOff, maxLatOff));
                }
            }
        }
        //======================================================================
        //
        //======================================================================
        static int GetSeedingOperationCount(ILogTaskRegion taskRegion)
        {
            int count = 0;
            // Counts operations whose class text is "dtiSeeding"; the inner loops only write debug
            // output.
            foreach (ILogOperation logOperation in taskRegion.LogOperations)
            {
                if (logOperation.OperationClass.ToString() == "dtiSeeding")
                {
                    foreach (IMeter m in logOperation.Meters)
                    {
                        foreach (ISection section in m.Sections)
                        {
                            Diagnostics.Debug.WriteLine(section.ID +", "+ section.ReferringMeters.Count);
                        }
                    }
                    count++;
                }
            }
            return count;
        }
        //======================================================================
        //
        //======================================================================
        IfoProduct AddProduct(IfoSummaryLoader3 loader, IProduct cropInput, ImpsUOMValue sensorValue)
        {
            try
            {
                // Only chemicals and fertilizers are added; any other product type, or an
                // exception, gives null.
                if (cropInput is IChemical)
                {
                    return AddChemical(loader, cropInput, sensorValue);
                }
                else if (cropInput is IFertilizer)
                {
                    return AddFertilizer(loader, cropInput, sensorValue);
                }
            }
            catch (System.Exception exc)
            {
                Diagnostics.Debug.WriteLine(exc.Message);
            }
            return null;
        }
        //======================================================================
        //
        //======================================================================
        IfoProduct AddChemical(IfoSummaryLoader3 loader, IProduct cropInput, ImpsUOMValue sensorValue)
        {
            // An existing product with this ID is returned as it is, so units fixed by the first
            // call are kept.
            IfoProduct ifoProduct = loader.Summary.Products[cropInput.ID.ToString()];
            if (ifoProduct == null)
            {
                //IChemical
                IChemical chemical = (IChemical)cropInput;

                ifoProduct = loader.AddProductEx(
                    chemical.ID.ToString(),
                    chemical.Name,
                    "",
                    _UOMFactory.GetUOM2(GetUnits(chemical.MaterialClassification, sensorValue)),
                    FODM_ProductTypes.PRODUCT_TYPE_CHEMICAL,
                    GetForm(chemical.MaterialClassification),
                    null
                    );
                // The product's GUID is set to its key, which is the chemical ID.
                ifoProduct.GUID = ifoProduct.Key;

            }
            return ifoProduct;
        }
        //======================================================================
        //
        //======================================================================
        IfoProduct AddFertilizer(IfoSummaryLoader3 loader, IProduct cropInput, ImpsUOMValue sensorValue)
        {
            // Same reuse-by-ID rule as AddChemical, but typed as fertilizer.
            IfoProduct ifoProduct = loader.Summary.Products[cropInput.ID.ToString()];
            if (ifoProduct == null)
            {
                //IFertilizer
                IFertilizer fertilizer = (IFertilizer)cropInput;

                ifoProduct = loader.AddProductEx(
                    fertilizer.ID.ToString(),
                    fertilizer.Name,
                    "",
                    _UOMFactory.GetUOM2(GetUnits(fertilizer.MaterialClassification, sensorValue)),
                    FODM_ProductTypes.PRODUCT_TYPE_FERTILIZER,
                    GetForm(fertilizer.MaterialClassification),
                    null);
                ifoProduct.GUID = ifoProduct.Key;
            }
            return ifoProduct;
        }
        //======================================================================
        //
        //======================================================================
        MPS_UOM_Units GetUnits(MaterialClassification materialClass, ImpsUOMValue sensorValue)
        {
            // Without a sensor value the unit follows the material class; with one, the sensor's
            // numerator unit wins.
            if (sensorValue == null)
            {
                switch (materialClass)
                {
                    case MaterialClassification.Liquid:
                        return MPS_UOM_Units.MPS_UOM_SPECIAL_5;
                    case MaterialClassification.Dry:
                        return MPS_UOM_Units.MPS_UOM_SPECIAL_8;
                    case MaterialClassification.None:
                        return MPS_UOM_Units.MPS_UOM_NONE;
                    default:
                        return MPS_UOM_Units.MPS_UOM_NONE;
                }
            }
            return sensorValue.Numerator;
        }
        //======================================================================
        //
        //======================================================================
        FODM_ProductForms GetForm(MaterialClassification materialClass)
        {
            // Liquid maps to the liquid form, Dry to solid, and every other class to none.
            switch (materialClass)
            {
                case MaterialClassification.Liquid:
                    return FODM_ProductForms.PRODUCT_FORM_LIQUID;
                case MaterialClassification.Dry:
                    return FODM_ProductForms.PRODUCT_FORM_SOLID;
                default:
                    return FODM_ProductForms.PRODUCT_FORM_NONE;
            }
        }
        //======================================================================
        //
        //======================================================================
        IfoProduct AddProductMix(IfoSummaryLoader3 loader, IProductMixUse productMixUse, ImpsUOMValue sensorValue)
        {
            IfoProduct ifoProduct = null;
            string concatID = "";
            // The key joins the component names, each followed by "|", e.g. "A|B|". Mixes with the
            // same names in the same order share one product.
            foreach (IProductMixComponent comp in productMixUse.Components)
            {
                concatID += comp.Product.Name + "|";
            }
            ifoProduct = loader.Summary.Products[concatID];
            if (ifoProduct == null)
            {
                // An empty key (no components) gets the name "Product Mix"; the mix quantity comes
                // from the solution rate.
                ifoProduct = loader.AddProductEx(concatID, concatID.Length == 0 ? "Product Mix" : concatID, "",
                    _UOMFactory.GetUOM2(MPS_UOM_Units.MPS_UOM_SPECIAL_8),
                    FODM_ProductTypes.PRODUCT_TYPE_MIX,
                    FODM_ProductForms.PRODUCT_FORM_SOLID,
                    SolutionRateToQuantity(productMixUse.SolutionRate)
                    );
                ifoProduct.GUID = ifoProduct.Key;
                //plus add carrier to mix
                ImpsUOMValue qty = SolutionRateToQuantity(productMixUse.SolutionRate);
                // The carrier is added first and set as the mix's carrier element; then each
                // component follows with its own solution rate.
                IfoProduct carrier = AddProduct(loader, productMixUse.MixCarrier.Product, qty);
                IfoMixElement mixElement = ifoProduct.MixElements.Create(carrier, qty);
                ifoProduct.MixElements.Carrier = mixElement;

                foreach (IProductMixComponent comp in productMixUse.Components)
                {
                    Diagnostics.Debug.WriteLine("MixElement: " + comp.Product.Name + " in " + comp.SolutionRate.TargetValue.ToString("N2") + " " + comp.SolutionRate.TargetUnitLabel);
                    qty = SolutionRateToQuantity(comp.SolutionRate);
                    carrier = AddProduct(loader, comp.Product, qty);
                    mixElement = ifoProduct.MixElements.Create(carrier, qty);
                }
            }
            return ifoProduct;
        }
        //======================================================================
        //
        //======================================================================
        ImpsUOMValue SolutionRateToQuantity(VariableNumber rate)
        {
            // The numerator of the rate's source unit is used, with the rate's source value as the
            // quantity.
            MPS_UOM_Units ratUOM = _UOMFactory.DeereUOMToTorraNorUOM(rate.SourceUnitOfMeasure.DomainID).Numerator;
            ImpsUOMValue qty = _UOMFactory.GetUOMValue3(ratUOM, rate.SourceValue);

            return qty;
        }
        //======================================================================
        //
        //======================================================================
        IfoProduct AddVariety(IfoSummaryLoader3 loader, ICropVariety cropInput, ImpsUOMValue sensorValue)
        {
            IfoProduct ifoProduct = loader.Summary.Products[cropInput.ID.ToString()];
            if (ifoProduct == null)
            {
                ICropVariety cropVariety = cropInput;

                FODM_ProductTypes prodType = FODM_ProductTypes.PRODUCT_TYPE_CROP;
                FODM_ProductForms prodForm = FODM_ProductForms.PRODUCT_FORM_CROP;

                // The default is kernel units in crop form; a sensor value in the VolMass domain
                // switches it to liquid form.
                ImpsUOM um = _UOMFactory.GetUOM2(MPS_UOM_Units.MPS_UOM_KERNEL);
                if (sensorValue != null)
                {
                    if (sensorValue.Domain == MPS_UOM_Domains.MPS_DOMAIN_VolMass)
                    {
                        prodType = FODM_ProductTypes.PRODUCT_TYPE_CROP;
                        prodForm = FODM_ProductForms.PRODUCT_FORM_LIQUID;
                        um = _UOMFactory.GetUOM2(MPS_UOM_Units.MPS_UOM_SPECIAL_5);
                    }
                }
                ifoProduct = loader.AddProductEx(
                    cropVariety.ID.ToString(),
                    cropVariety.Name,
                    "",
                    um,
                    prodType,
                    prodForm,
                    null);
                ifoProduct.GUID = ifoProduct.Key;
            }
            return ifoProduct;
        }

        #region _RCDAppFile Members
        //======================================================================
        //
        //======================================================================
        public string Key
        {
            get { return _key; }
        }
        //======================================================================
        //
        //======================================================================
        public string FullPath
        {
            get { return _fullPath; }
        }
        //======================================================================
        //
        //======================================================================
        public string Folder
        {
            get { return _folder; }
        }
        //======================================================================
        //
        //======================================================================
        public string Name
        {
            get { return _name; }
        }
        //======================================================================
        //
        //======================================================================
        public string Extension
        {
            get { return _extension; }
        }
        //======================================================================
        //
        //======================================================================
        public bool Cartesian
        {
            // Always false; sites are added with the X and Y target values of the point shapes.
            get { return false; }
        }
        //======================================================================
        //
        //======================================================================
        public string ProjectionCode
        {
            // A fixed projection code string, the same for every file.
            get { return "4326"; }
        }
        //======================================================================
        //
        //======================================================================
        public IfoProperties Properties
        {
            get { return _properties; }
        }
        //======================================================================
        //
        //======================================================================
        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
            }
        }
        //======================================================================
        //
        //======================================================================
        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }
        #endregion
    }
}
