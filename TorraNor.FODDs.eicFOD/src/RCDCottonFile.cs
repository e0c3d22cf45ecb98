/*
 * Wraps one logged data stream as a file entry that the host can list and import as cotton harvest
 * data. The constructor locates the stream's .fdd file on the card and fills the display
 * properties (task, field, farm, date, size). It marks the file valid only when a block has a
 * harvest operation and the stream alias is not a guidance log. Read imports the stream, totals
 * the spatial shapes across all log blocks for progress, and passes each harvest block to
 * ReadHarvest. ReadHarvest registers the picker machine through GetMachine, sets up domains and a
 * region, and writes one coverage site per point shape.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;


using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;

using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace TorraNor.FODDs.eicFOD
{
	/// <summary>
	/// Exposed to COM under a fixed ProgId and Guid; AutoDispatch gives late-bound IDispatch
	/// access, so callers bind members by name at run time.
	/// </summary>
	[ProgId("eicFOD.RCDCottonFile")]
	[Guid("9D6607C2-1BED-4FED-A970-4DC398A4B176")]

	[ClassInterface(ClassInterfaceType.AutoDispatch)]		
	public class RCDCottonFile : _RCDCottonFile, IfoFile
	{
		/// <summary>
		/// UOM factory, created once in the constructor and reused for every unit value made in
		/// ReadHarvest and GetMachine.
		/// </summary>
		private ImpsUOMFactory _UOMFactory;

		/// <summary>
		/// The logged stream that this entry wraps; Read imports it and ReadHarvest walks its
		/// spatial layers.
		/// </summary>
		private ILogStream _stream=null;
		/// <summary>
		/// Option strings read by ReadHarvest; IgnoreLoads and MergeRegions are looked up by name
		/// there.
		/// </summary>
		private NameValueCollection _parameters=null;
		private IfoProperties _properties=null;
		private string _key="";
		private string _fullPath="";
		private string _name="";
		private string _folder="";
		private string _extension="";
		private bool _selected=true;
		private object _tag=null;

		private FileInfo _fileInfo=null;
		/// <summary>
		/// Stays false unless the constructor finds a harvest operation and a non-guidance alias
		/// with at least three segments.
		/// </summary>
		private bool _isValid=false;

		internal RCDCottonFile(ILogStream stream,NameValueCollection parameters )
		{
			// The factory and the property collection are created by name through
			// Common.CreateObject; every later UOM call depends on this factory.
			_UOMFactory=(ImpsUOMFactory)Common.CreateObject("mpsUOMEngine.mpsUOMFactory");

			_stream=stream;
			_parameters=parameters;
			_properties=(IfoProperties)Common.CreateObject("FODM.foProperties");

			//Get the fileInfo for the RCD file
			_fileInfo= new FileInfo(stream.CardPath + "\\" + stream.Name + ".fdd");

			//Now set the properties for the file object.
			_key=_fileInfo.Name;
			// Key and Name both hold the file name with its extension, for example "North.fdd".
			_name=_fileInfo.Name;
			_fullPath=stream.CardPath + stream.Name + ".fdd";
			_folder=_fileInfo.DirectoryName;
			// The extension is lowercased, so comparisons against it need no case handling.
			_extension=_fileInfo.Extension.ToLower();

			//Determine if the file is valid. Valid files are harvest files or files which
			//have a harvest configBlock. Put another way, configBlocks that do not
			//have a harvest operation (such as a configBlock used with the Basket Leveling
			//system) are not valid, and will not be
			//displayed to the user. In addition, specialty .fdd files such as guidance
			//log files will not be valid. We will use the stream alias to determine this.
			Debug.WriteLine(stream.Name);

			// Set when any operation in any block is of class "dtiHarvest"; the break leaves only
			// the inner loop, and the outer loop keeps going, which does not change the result.
			bool found=false;
			ILogTaskRegion tr;
			foreach(ILogBlock lb in _stream.LogBlocks)
			{
				tr=lb.ConfigBlock.TaskRegion;
				foreach(ILogOperation op in tr.LogOperations)
				{
					if(op.OperationClass.ToString().Equals("dtiHarvest"))
					{
						found=true;
						break;
					}
				}
			}

			//Is it a harvest file?
			if(found)
			{
				//Next, determine if it is a "Guidance" file, which doesn't have FieldID and FarmID attributes.
				string[] tokens=stream.Alias.Split(new char[]{'/'});
				// The alias must split on '/' into at least three parts; for "a/b/c" the last part
				// "c" is then checked for "Guidance".
				if(tokens.Length>=3)
				{
					if(!tokens[tokens.Length-1].Contains ("Guidance"))
					{	
						// These properties are read back by key in ReadHarvest ("Farm", "Field",
						// "Task"), so the names must stay in step.
						_properties.Create("Task","Task",stream.Task.Name);
						_properties.Create("Field","Field",stream.Field.Name);
						_properties.Create("Farm","Farm",stream.Field.Farm.Name);
						_properties.Create("Date","Date",stream.CreatedDateTime.ToShortDateString());
						// Rounds the byte count to the nearest kilobyte: 1536 bytes gives
						// (1536+512)/1024 = 2, while 1535 bytes gives 2047/1024 ≈ 1.999, which the
						// cast truncates to 1.
						long fSize=(long)((Convert.ToDouble(_fileInfo.Length,NumberFormatInfo.InvariantInfo)+512)/1024);
						_properties.Create("Size","Size",fSize.ToString() + "kb");

						_isValid=true;
					}
				}
			}
		}
		#region RCDCottonFile Properties and Methods not in IfoFile
		public bool IsValid {get {return _isValid;}}
		public ILogStream Stream {get {return _stream;}}
		public NameValueCollection Parameters {get {return _parameters;}}
		public bool Cartesian {get {return false;}}
		#endregion

		#region IfoFile Properties and Methods

		/// <summary>
		/// Returns false if the callback cancels, if ReadHarvest fails, or if any exception is
		/// raised during import; otherwise true.
		/// </summary>
		public bool Read(IfoSummaryLoader3 loader,IfoCallBack callback,int fileIdx)
		{
			bool cont=true;
			try
			{
				// Import and ProcessSpatialLayers must run before the spatial layers are read,
				// because the shape counts and cursors below come from them.
				_stream.Import();

				EquipmentDynamicsInfo dynamicsInfo=new EquipmentDynamicsInfo(false, false);
				_stream.ProcessSpatialLayers(dynamicsInfo);

				// Shared across every block in this call, so with MergeRegions, blocks that have
				// the same farm, field, product, variety and load reuse the first block's region
				// ID.
				SortedList regionKeys=new SortedList();

				//First, we will get the total record count
				ILogBlock logBlock;
				ILogTaskRegion taskRegion;
				foreach(ILogBlock lb in _stream.LogBlocks)
				{
					logBlock=lb;
					taskRegion=logBlock.ConfigBlock.TaskRegion;
					foreach(ILogOperation op in taskRegion.LogOperations)
					{
						Debug.WriteLine(op.OperationClass.ToString());
					}
				}
				// The total shape count over all blocks, used as the denominator for progress in
				// ReadHarvest, so progress spans the whole file and not one block.
				long recordCount=0;
				foreach(ILogBlock lb in _stream.LogBlocks)
				{
					logBlock=lb;
					taskRegion=logBlock.ConfigBlock.TaskRegion;
					ILogTaskRegionSpatialShapeLayer sl=taskRegion.SpatialLayer;
					recordCount +=logBlock.ConfigBlock.TaskRegion.SpatialLayer.ShapeCount;
				}

				//Now read the task regions
				bool harvestInfo=false;
				foreach(ILogBlock lb in _stream.LogBlocks)
				{
					logBlock=lb;
					harvestInfo=false;
					taskRegion=logBlock.ConfigBlock.TaskRegion;
					foreach(ILogOperation op in taskRegion.LogOperations)
					{
						//Currently only Harvest operations are supported

						if(op.OperationClass.ToString().Equals("dtiHarvest"))
						{
							// Only blocks that contain a harvest operation are read; other blocks
							// are skipped without changing cont.
							harvestInfo=true;
							break;
						}
					}
					if(harvestInfo)
					{
						cont=ReadHarvest(callback,fileIdx,recordCount,loader,logBlock,regionKeys);
					}

					// A false result from ReadHarvest, such as a cancel from the callback, stops
					// the remaining blocks.
					if(!cont)
						break;
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.Message);
				cont=false;
			}
			return cont;
		}

		/// <summary>
		/// Writes one block's harvest data into the loader. It returns false on cancel or on any
		/// exception, which the catch turns into false.
		/// </summary>
		private bool ReadHarvest(IfoCallBack callback,int fileIdx,long recordCount,IfoSummaryLoader3 loader,ILogBlock logBlock,SortedList regionKeys)
		{
			bool cont=true;
			FODM_MappableStates mState=FODM_MappableStates.mbsValidCoverage;
			bool cState=true;
			double seconds=0;
			double easting=0;
			double northing=0;
			double heading=0;
			long sCount=0;

			//prepare UOM values for use
			ImpsUOMValue sUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsFEETPERSECOND,MPS_UOM_Units.umsONE);
			ImpsUOMValue dbUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsFEET,MPS_UOM_Units.umsONE); //Distance behind value
			ImpsUOMValue widthUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsFEET,MPS_UOM_Units.umsONE); //Width value
			ImpsUOMValue zUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsELEVATIONINMETERS,MPS_UOM_Units.umsONE); //Elevation value
			ImpsUOMValue yieldUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsFEETPERSECOND);
			ImpsUOMValue product_turnout_uom=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsPOUNDSPERBUSHEL,MPS_UOM_Units.umsONE);
			string sProduct="";
			string sVariety="";
			string sLoad="";
			string sModule="";
			IfoDomain farmDomain=null;
			IfoDomain fieldDomain=null;
			ICrop crop=null;
			ICropVariety variety=null;
			IfoProduct FODProduct=null;
			// Epoch used to turn each shape's time into seconds since 1 January 1970.
			DateTime dt1970 = new DateTime(1970,1,1);

			try
			{
				//Now get machine, and get the corresponding setup block
				IfoMachine machine=GetMachine((IfoSummaryLoader)loader);
				ISetup setup=logBlock.ConfigBlock.Setup;
				ILogTaskRegion taskRegion=logBlock.ConfigBlock.TaskRegion;
				Debug.WriteLine("FieldCount: " + setup.Fields.Count);

				//Get calibration, and turnout
				double calibration=0;
				double turnout=0;
				// Uses the first machine's serial number, falls back to its name when the serial
				// is empty, and stays "N/A" when the setup lists no machines.
				string sn="N/A";
				if(setup.Machines.Count>0)
					sn=setup.Machines[0].SerialNumber.Length>0?setup.Machines[0].SerialNumber:setup.Machines[0].Name;
				// Each operation overwrites module, load, product and variety, so the last
				// matching operation wins.
				foreach(ILogOperation op in taskRegion.LogOperations)
				{
					if(!cont)
						break;

					sModule=op.ModuleID;
					if(op.Load!=null)
						sLoad=op.Load.Number.ToString();

					if(op.Product is IChemical)
					{
						//Chemical products are not mapped
					}
					else if(op.Product is IFertilizer)
					{
						//Fertilizer products are not mapped
					}
					else if(op.CropVariety != null)
					{
						variety=op.CropVariety;
						if(variety!=null)
							sVariety=variety.Name;
						crop=op.Crop;
						sProduct=(crop).Name;
						// Products are keyed "com" plus the crop ID; the product is created only
						// when that key is missing, so repeated blocks of one crop share a single
						// product.
						FODProduct=loader.Summary.Products["com" + crop.ID.ToString()];
						if(FODProduct==null)
						{
							ImpsCommodityUOM commodityUOM=_UOMFactory.GetCommodityUOM(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsMOISTUREINPERCENT,
								_UOMFactory.Convert(crop.Weight.SourceValue,_UOMFactory.GetUOM(_UOMFactory.DeereUOMToTorraNor(crop.Weight.SourceUnitOfMeasure.DomainID),MPS_UOM_Units.umsONE),_UOMFactory.GetUOM(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsMOISTUREINPERCENT)),
								crop.StandardPayableMoisture.SourceValue,false,false);

							// The commodity's bushel weight comes from the crop's source weight,
							// converted to bushels at the crop's standard payable moisture.
							commodityUOM.CalcAsTurnout=true;
							FODProduct=loader.AddProductEx("com" + crop.ID.ToString(),crop.Name,"",(ImpsUOM)commodityUOM,FODM_ProductTypes.ptComm,FODM_ProductForms.pfLoose,null);
						}
					}
					
					foreach(IMeter m in op.Meters)
					{
						if(m.MeasuredElement !=null)
						{
							//Get calibration
							if(m.MeasuredElement.VRColumn.RepresentationDomainId=="vrYieldMass")
							{
								// Calibration and turnout come from the meter whose element has
								// the domain "vrYieldMass"; a later matching meter overwrites an
								// earlier one.
								calibration=m.MeasuredElement.Calibration;
								turnout=m.MeasuredElement.Turnout.SourceValue;
							}
						}
					}
					if(calibration<0) calibration=0;
					// A negative turnout is replaced with 37 and a negative calibration with 0
					// before they are shown or stored.
					if(turnout<0) turnout=37;
				}	
				fieldDomain=null;
				if(logBlock.ConfigBlock.Setup.Fields!=null)
				{
					foreach(IFarm farm in logBlock.ConfigBlock.Setup.Farms)
					{
						// Farms are added as parent domains; each field is added as a child keyed
						// to its farm's ID, so the farm has to exist for the link.
						farmDomain=loader.AddDomain(farm.ID.ToString(),farm.Name,FODM_DomainTypes.dtParent,"","");
					}
					foreach(IField field in logBlock.ConfigBlock.Setup.Fields)
					{
						IField f=field;
						fieldDomain=loader.AddDomain(f.ID.ToString(),f.Name,FODM_DomainTypes.dtChild,f.Farm.ID.ToString(),"");
					}
					if(logBlock.ConfigBlock.Setup.Fields.Count>0)
					{
						IField f=logBlock.ConfigBlock.Setup.Fields[0];
						// The region is tied to the first field of the setup, read back from the
						// summary's domains by ID.
						fieldDomain=loader.Summary.Domains[f.ID.ToString()];
					}
				}

				if(sLoad.Length==0)
					sLoad=sVariety; //set the load to the same as the variety since the load number was not set
				// Device properties take the load before IgnoreLoads clears it, so the Load
				// property still shows the real number.
				loader.UpdateDeviceProperty("SerialNumber",sn);
				loader.UpdateDeviceProperty("Farm",Properties["Farm"].Value);
				loader.UpdateDeviceProperty("Field",Properties["Field"].Value);
				loader.UpdateDeviceProperty("Commodity",sProduct);
				loader.UpdateDeviceProperty("Variety",sVariety);
				loader.UpdateDeviceProperty("Calibration",calibration.ToString("N0"));
				loader.UpdateDeviceProperty("TurnOut",turnout.ToString("N0"));
				loader.UpdateDeviceProperty("Module",sModule);
				loader.UpdateDeviceProperty("Load",sLoad);
				loader.UpdateDeviceProperty("LoadVar",sVariety.Length>0?sVariety:sLoad);
				// IgnoreLoads drops the load number so loads of one variety merge into a single
				// key. Get returns null when the parameter is missing, which throws here, and the
				// catch below ends the read.
				if (_parameters.Get("IgnoreLoads").Equals("true", StringComparison.OrdinalIgnoreCase))
				{
					sLoad="";

				}
				// After IgnoreLoads, the load falls back to the variety again, for example variety
				// "V1" gives key "S|Farm|Field|Cotton|V1|V1".
				if(sLoad.Length==0)
					sLoad=sVariety; //set the load to the same as the variety since the load number was not set
					
				//Get the Mappable Value key.
				string key=_stream.Name + "|" +
					Properties["Farm"].Value  + "|" +
					Properties["Field"].Value + "|" +
					sProduct + "|" + sVariety + "|" + sLoad;
				string regionKey="";
				// With MergeRegions, the first task region seen for a key names the region, and
				// later blocks with that key add to it; otherwise each task region gets its own
				// region.
				if(_parameters.Get("MergeRegions").Equals("true",StringComparison.OrdinalIgnoreCase))
				{
					regionKey=(string) regionKeys[key];
					if(regionKey==null)
					{
						//If keys do not have the mappable value for the key, we will add it into the list.
						regionKey=taskRegion.ID.ToString();
						regionKeys.Add(key,regionKey);
					}
				}
				else
				{
					regionKey=taskRegion.ID.ToString();

				}
				Debug.WriteLine(key);
				IfoRegionLoader region=loader.GetRegion(regionKey,(int)FODM_StateTypes.stTimeMappable,fieldDomain,Properties["Task"].Value);
				Debug.WriteLine(loader.Summary.Regions.Count.ToString());
				// The machine use, product use and basket link are set up only on the region's
				// first use.
				if(region.Region.MachineUses.Count == 0)
				{
					// Make sure we only add one machine use, otherwise the picker basket gets duplicated
					// when merging files with FODM5
					region.AddMachineUse(machine,null,"",true);

					// The keys join the machine key "GS2Picker" with the sensor paths added in
					// GetMachine. The values returned here are written in place for each site.
					yieldUOM=region.Region.SensorUses["GS2Picker/CottonFlow"].Value;
					product_turnout_uom=region.Region.SensorUses["GS2Picker/Turnout"].Value;

					IfoProductUse productUse=region.AddProductUse(FODProduct);
					// Container use index 1 is treated as the basket, and the product is linked to
					// it.
					IfoContainerUse basketUse=region.Region.ContainerUses[1]; //Basket
					region.LinkProductToContainer(productUse,basketUse,1);
				}
				else
				{
					yieldUOM=region.Region.SensorUses["GS2Picker/CottonFlow"].Value;
					product_turnout_uom=region.Region.SensorUses["GS2Picker/Turnout"].Value;
				}

				//Turnout
				product_turnout_uom.Value=turnout;

				//Read spatial and create fcdSites
				taskRegion.SpatialLayer.ResetShapeCursor();

				// The loop stops when the shapes run out or when the callback returns false.
				while(taskRegion.SpatialLayer.MoveToNextShape() && cont)
				{
					if(callback!=null)
					{
						//Update progress every n records
						if(sCount++%100==0)
						{
							// Checked before the increment, so it runs at counts 0, 100, 200 and
							// so on; the division is integer, so with 1000 records and sCount 101
							// it adds 101*100/1000 = 10 to fileIdx.
							double currProgress=(double)fileIdx + (double)(sCount*100/recordCount);
							Debug.WriteLine("Progress: " + currProgress);
							cont=callback.Progress(currProgress);
						}
					}

					mState=FODM_MappableStates.mbsValidCoverage;
					double swath=0;
					foreach(ILogOperation op in taskRegion.LogOperations)
					{
						foreach(IMeter m in op.Meters)
						{
							// Only yield-mass meters with rates change the site. The defined-type
							// branch reads a value but does not use it.
							if(m.HasRates)
							{
								if(m.MeasuredElement.VRColumn !=null && m.MeasuredElement.VRSpatialColumn.Value!=null)
								{
									VariableRepresentationColumn sVrr=m.MeasuredElement.VRSpatialColumn;
									ISpatialValueRepresentationNumber VR_sVrr = (ISpatialValueRepresentationNumber)m.MeasuredElement.VRSpatialColumn.Value;

									if(sVrr.RepresentationDomainId.Equals("vrYieldMass"))
									{
										foreach(ISection s in m.Sections)
										{
											if(s.RecordingState==RecordingState.On)
											{
												cState=true;
												// Width is summed over the sections that are
												// recording and divided by 10, then loaded as
												// centimeters below; cState ends up with the state
												// of the last section checked.
												swath+=s.Width.SourceValue / 10.0;
											}
											else
												cState=false;
										}
										if(VR_sVrr.Value != null)
										{
											yieldUOM.LoadValue(VR_sVrr.Value.SourceValue,MPS_UOM_Units.umsPOUNDSPERSECOND,MPS_UOM_Units.umsFEETPERSECOND);
										}
										else
										{
											yieldUOM.LoadValue(0,MPS_UOM_Units.umsPOUNDSPERSECOND,MPS_UOM_Units.umsFEETPERSECOND);
											// A missing yield value loads zero and marks the site
											// invalid; a false cState below then replaces that
											// with no coverage.
											mState=FODM_MappableStates.mbsInvalid;
										}
									}
								}
								else if(m.MeasuredElement.DTColumn != null && m.MeasuredElement.DTSpatialColumn.Value != null)
								{
									ISpatialValueDefinedType DF_sDti = (ISpatialValueDefinedType)m.MeasuredElement.DTSpatialColumn.Value;
								}
							}
						}
					}
						
					TimeSpan timespan=taskRegion.SpatialLayer.Time.Subtract(dt1970);
					seconds=timespan.TotalSeconds;

					IPointShape pShape=(IPointShape)taskRegion.SpatialLayer.CurrentShape;
					
					easting=pShape.X.TargetValue;
					northing=pShape.Y.TargetValue;

					// The cast to short drops the fraction, so a heading of 123.9 becomes 123.
					heading=(short)taskRegion.SpatialLayer.Heading.Number.TargetValue;
					
					//Speed
					sUOM.LoadValue(1,MPS_UOM_Units.umsFEETPERSECOND,MPS_UOM_Units.umsONE);
					//Distance behind
					dbUOM.LoadValue(taskRegion.SpatialLayer.DeltaDistance.Number.TargetValue,MPS_UOM_Units.umsMETERS,MPS_UOM_Units.umsONE);
					//Elevation
					zUOM.LoadValue(taskRegion.SpatialLayer.Elevation.Number.TargetValue,MPS_UOM_Units.umsMETERS,MPS_UOM_Units.umsONE);
					//Swath width
					widthUOM.LoadValue(swath,MPS_UOM_Units.umsCENTIMETERS,MPS_UOM_Units.umsONE);
					if(!cState)
						mState=FODM_MappableStates.mbsNoCoverage;

					// Each site uses the shared UOM objects just loaded, and Update then commits
					// it before the next shape overwrites them.
					region.AddFCDSite(easting,northing,seconds,mState,cState,heading,sUOM,dbUOM,widthUOM,zUOM);

					region.Update();
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
				cont=false;
			}

			return cont;
		}

		/// <summary>
		/// Adds the picker machine with its basket container, picker component, and flow and
		/// turnout sensors. When AddMachine returns null, the existing "GS2Picker" machine is taken
		/// from the summary, and nothing is added.
		/// </summary>
		private IfoMachine GetMachine(IfoSummaryLoader loader)
		{
			
			IfoMachine machine=loader.AddMachine("GS2Picker","GS2 Picker","GS2 Picker",true,null,_UOMFactory.GetUOM(MPS_UOM_Units.umsELEVATIONINMETERS,MPS_UOM_Units.umsONE),0,0,-7,-12);
			if(machine != null)
			{
				//Add the container
				IfoContainer basket=loader.AddContainer((IfoContainerParent)machine,"/Basket","Basket","Basket", 
					_UOMFactory.GetUOMValue(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsONE));

				//Add the picker unit
				IfoComponent picker=loader.AddComponent((IfoComponentParent)machine,"/Picker","Picker","Picker",_UOMFactory.GetUOM(MPS_UOM_Units.umsELEVATIONINMETERS,MPS_UOM_Units.umsONE),
					0,0,-5,0,FODM_SourceModes.smAbsolute,FODM_SourceModes.smAbsolute);

				//Add the sensors
				IfoSensor yieldSns=loader.AddSensor(picker,"/CottonFlow","CottonFlow","Mass Flow Rate","CottonFlow",
					_UOMFactory.GetUOMValue(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsFEETPERSECOND),false,true,null,basket);

				// Has no container, unlike the flow sensor, which is tied to the basket.
				IfoSensor turnoutSns=loader.AddSensor(picker,"/Turnout","Turnout","Turnout sensor","Turnout",
					_UOMFactory.GetUOMValue(MPS_UOM_Units.umsPOUNDSPERBUSHEL,MPS_UOM_Units.umsONE),false,true,null,null);
				return machine;
			}
			else
			{
				machine=loader.Summary.Machines["GS2Picker"];
				return machine;
			}			
		}
		public string Key {get {return _key;}}
		public string FullPath {get {return _fullPath;}}
		public string Folder {get {return _folder;}}
		public string Name {get {return _name;}}
		public string Extension {get{ return _extension;}}
		/// <summary>
		/// EPSG 4326 is geographic WGS 84, which matches Cartesian returning false.
		/// </summary>
		public string ProjectionCode {get {return "4326";}}
		public IfoProperties Properties {get {return _properties;}}
		public bool Selected {get {return _selected;}set{_selected=value;}}
		public object Tag {get {return _tag;}set {_tag=value;}}


		#endregion
	}
}
