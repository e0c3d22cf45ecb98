using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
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
	/// A grain harvest log of the card as a file the host lists: the grain twin of RCDCottonFile.
	/// Read puts the log's harvest blocks into the summary as regions of sites of the machine
	/// "GS2Combine" with its grain flow and moisture sensors. The grain parameters of
	/// RCDGrainImport steer it: the status transition filter and its delays and the yield and
	/// moisture delays go to the spatial processing of the log, MergeRegions and IgnoreLoads to
	/// the region keys.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class RCDGrainFile : IfoFile
	{
		private ImpsUOMFactory _UOMFactory;

		private ILogStream _stream=null;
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
		private bool _isValid=false;

		internal RCDGrainFile(ILogStream stream,NameValueCollection parameters)
		{
			_UOMFactory=(ImpsUOMFactory)Common.CreateObject("mpsUOMEngine.mpsUOMFactory");

			_stream=stream;
			_parameters=parameters;
			_properties=(IfoProperties)Common.CreateObject("FODM.foProperties");

			//Get the fileInfo for the RCD file
			_fileInfo= new FileInfo(stream.CardPath + "\\" + stream.Name + ".fdd");

			_key=_fileInfo.Name;
			_name=_fileInfo.Name;
			_fullPath=_fileInfo.FullName;
			_folder=_fileInfo.DirectoryName;
			_extension=_fileInfo.Extension.ToLower();

			// As for cotton: a file is valid when a block has a harvest operation and the stream
			// alias names a task, not a guidance log.
			string crop="";
			bool found=false;
			foreach(ILogBlock lb in _stream.LogBlocks)
			{
				foreach(ILogOperation op in lb.ConfigBlock.TaskRegion.LogOperations)
				{
					if(op.OperationClass.ToString().Equals("dtiHarvest"))
					{
						found=true;
						if(op.Crop!=null && crop.Length==0)
							crop=op.Crop.Name;
					}
				}
			}

			if(found)
			{
				string[] tokens=stream.Alias.Split(new char[]{'/'});
				if(tokens.Length>=3)
				{
					if(!tokens[tokens.Length-1].Contains ("Guidance"))
					{
						_properties.Create("Task","Task",stream.Task.Name);
						_properties.Create("Field","Field",stream.Field.Name);
						_properties.Create("Farm","Farm",stream.Field.Farm.Name);
						_properties.Create("Crop","Crop",crop);
						_properties.Create("Date","Date",stream.CreatedDateTime.ToShortDateString());
						long fSize=(long)((Convert.ToDouble(_fileInfo.Exists?_fileInfo.Length:0,NumberFormatInfo.InvariantInfo)+512)/1024);
						_properties.Create("Size","Size",fSize.ToString() + "kb");

						_isValid=true;
					}
				}
			}
		}
		#region RCDGrainFile Properties and Methods not in IfoFile
		public bool IsValid {get {return _isValid;}}
		public ILogStream Stream {get {return _stream;}}
		public NameValueCollection Parameters {get {return _parameters;}}
		public bool Cartesian {get {return false;}}
		#endregion

		#region IfoFile Properties and Methods

		/// <summary>
		/// Reads the harvest blocks into the loader; fileIdx is this file's progress offset (100
		/// units a file). Returns false when the callback asks to stop or the read fails.
		/// </summary>
		public bool Read(IfoSummaryLoader3 loader,IfoCallBack callback,int fileIdx)
		{
			bool cont=true;
			try
			{
				_stream.Import();
				_stream.ProcessSpatialLayers(GetDynamicsInfo());

				SortedList regionKeys=new SortedList();

				long recordCount=0;
				foreach(ILogBlock lb in _stream.LogBlocks)
				{
					recordCount +=lb.ConfigBlock.TaskRegion.SpatialLayer.ShapeCount;
				}

				foreach(ILogBlock lb in _stream.LogBlocks)
				{
					bool harvestInfo=false;
					foreach(ILogOperation op in lb.ConfigBlock.TaskRegion.LogOperations)
					{
						if(op.OperationClass.ToString().Equals("dtiHarvest"))
						{
							harvestInfo=true;
							break;
						}
					}
					if(harvestInfo)
					{
						cont=ReadHarvest(callback,fileIdx,recordCount,loader,lb,regionKeys);
					}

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
		/// The grain parameters as the spatial processing takes them; the harvest filter is always
		/// on for grain. A delay that is no number throws, and Read then reads nothing.
		/// </summary>
		private EquipmentDynamicsInfo GetDynamicsInfo()
		{
			IFormatProvider ifp=NumberFormatInfo.InvariantInfo;
			return new EquipmentDynamicsInfo(
				_parameters.Get("UseStatusTransitionFilter").Equals("true",StringComparison.OrdinalIgnoreCase),
				true,
				Convert.ToInt32(_parameters.Get("StatusOnTransitionDelay"),ifp),
				Convert.ToInt32(_parameters.Get("StatusOffTransitionDelay"),ifp),
				Convert.ToDouble(_parameters.Get("OverrideYieldDelay"),ifp),
				Convert.ToDouble(_parameters.Get("OverrideMoistureDelay"),ifp));
		}

		private bool ReadHarvest(IfoCallBack callback,int fileIdx,long recordCount,IfoSummaryLoader3 loader,ILogBlock logBlock,SortedList regionKeys)
		{
			bool cont=true;
			FODM_MappableStates mState=FODM_MappableStates.mbsValidCoverage;
			bool cState=true;
			long sCount=0;
			UnitOfMeasure meters=UnitSystemManager.Instance.UnitOfMeasures["m"];

			ImpsUOMValue sUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsFEETPERSECOND,MPS_UOM_Units.umsONE);
			ImpsUOMValue dbUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsFEET,MPS_UOM_Units.umsONE); //Distance behind value
			ImpsUOMValue widthUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsFEET,MPS_UOM_Units.umsONE); //Width value
			ImpsUOMValue zUOM=_UOMFactory.GetUOMValue(MPS_UOM_Units.umsELEVATIONINMETERS,MPS_UOM_Units.umsONE); //Elevation value
			ImpsUOMValue yieldUOM=null;
			ImpsUOMValue moistureUOM=null;
			string sProduct="";
			string sVariety="";
			string sLoad="";
			string sGrower="";
			IfoDomain fieldDomain=null;
			IfoProduct FODProduct=null;
			DateTime dt1970 = new DateTime(1970,1,1);

			try
			{
				IfoMachine machine=GetMachine((IfoSummaryLoader)loader);
				ISetup setup=logBlock.ConfigBlock.Setup;
				ILogTaskRegion taskRegion=logBlock.ConfigBlock.TaskRegion;

				double grainCalibration=0;
				double moistureCalibration=0;
				string sn="N/A";
				if(setup.Machines.Count>0)
					sn=setup.Machines[0].SerialNumber.Length>0?setup.Machines[0].SerialNumber:setup.Machines[0].Name;
				foreach(ILogOperation op in taskRegion.LogOperations)
				{
					if(op.Load!=null)
						sLoad=op.Load.Number.ToString();

					if(op.CropVariety != null)
					{
						sVariety=op.CropVariety.Name;
						ICrop crop=op.Crop;
						sProduct=crop.Name;
						// Keyed like the cotton products, so a crop is added once per summary.
						FODProduct=loader.Summary.Products["com" + crop.ID.ToString()];
						if(FODProduct==null)
						{
							ImpsCommodityUOM commodityUOM=_UOMFactory.GetCommodityUOM(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsMOISTUREINPERCENT,
								_UOMFactory.Convert(crop.Weight.SourceValue,_UOMFactory.GetUOM(_UOMFactory.DeereUOMToTorraNor(crop.Weight.SourceUnitOfMeasure.DomainID),MPS_UOM_Units.umsONE),_UOMFactory.GetUOM(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsMOISTUREINPERCENT)),
								crop.StandardPayableMoisture.SourceValue,false,false);
							FODProduct=loader.AddProductEx("com" + crop.ID.ToString(),crop.Name,"",(ImpsUOM)commodityUOM,FODM_ProductTypes.ptComm,FODM_ProductForms.pfLoose,null);
						}
					}

					foreach(IMeter m in op.Meters)
					{
						if(m.MeasuredElement !=null && m.MeasuredElement.VRColumn !=null)
						{
							switch(m.MeasuredElement.VRColumn.RepresentationDomainId)
							{
								case "vrYieldWetMass":
								case "vrYieldMass":
									grainCalibration=m.MeasuredElement.Calibration;
									break;
								case "vrHarvestMoisture":
									moistureCalibration=m.MeasuredElement.Calibration;
									break;
							}
						}
					}
				}
				fieldDomain=null;
				if(setup.Fields!=null)
				{
					foreach(IFarm farm in setup.Farms)
					{
						loader.AddDomain(farm.ID.ToString(),farm.Name,FODM_DomainTypes.dtParent,"","");
					}
					foreach(IField f in setup.Fields)
					{
						loader.AddDomain(f.ID.ToString(),f.Name,FODM_DomainTypes.dtChild,f.Farm.ID.ToString(),"");
					}
					if(setup.Fields.Count>0)
					{
						IField f=setup.Fields[0];
						fieldDomain=loader.Summary.Domains[f.ID.ToString()];
						if(f.Farm.Client!=null)
							sGrower=f.Farm.Client.Name;
					}
				}

				if(sLoad.Length==0)
					sLoad=sVariety; //set the load to the same as the variety since the load number was not set
				loader.UpdateDeviceProperty("SerialNumber",sn);
				loader.UpdateDeviceProperty("Grower",sGrower);
				loader.UpdateDeviceProperty("Farm",Properties["Farm"].Value);
				loader.UpdateDeviceProperty("Field",Properties["Field"].Value);
				loader.UpdateDeviceProperty("Commodity",sProduct);
				loader.UpdateDeviceProperty("Variety",sVariety);
				loader.UpdateDeviceProperty("GrainCalibration",grainCalibration.ToString("N2"));
				loader.UpdateDeviceProperty("MoistureCalibration",moistureCalibration.ToString("N2"));
				loader.UpdateDeviceProperty("Load",sLoad);
				loader.UpdateDeviceProperty("LoadVar",sVariety.Length>0?sVariety:sLoad);
				loader.UpdateDeviceProperty("Filename",_name);
				// IgnoreLoads drops the load number so that the loads of one variety share a key.
				if (_parameters.Get("IgnoreLoads").Equals("true", StringComparison.OrdinalIgnoreCase))
				{
					sLoad="";
				}
				if(sLoad.Length==0)
					sLoad=sVariety;

				string key=_stream.Name + "|" +
					Properties["Farm"].Value  + "|" +
					Properties["Field"].Value + "|" +
					sProduct + "|" + sVariety + "|" + sLoad;
				string regionKey="";
				// MergeRegions puts every block of one key into the region of the first.
				if(_parameters.Get("MergeRegions").Equals("true",StringComparison.OrdinalIgnoreCase))
				{
					regionKey=(string) regionKeys[key];
					if(regionKey==null)
					{
						regionKey=taskRegion.ID.ToString();
						regionKeys.Add(key,regionKey);
					}
				}
				else
				{
					regionKey=taskRegion.ID.ToString();
				}
				IfoRegionLoader region=loader.GetRegion(regionKey,(int)FODM_StateTypes.stTimeMappable,fieldDomain,Properties["Task"].Value);
				// The machine use is added once a region, so merged blocks share the tank.
				if(region.Region.MachineUses.Count == 0)
				{
					region.AddMachineUse(machine,null,"",true);

					IfoProductUse productUse=region.AddProductUse(FODProduct);
					IfoContainerUse tankUse=region.Region.ContainerUses[1]; //Tank
					region.LinkProductToContainer(productUse,tankUse,1);
				}
				yieldUOM=region.Region.SensorUses["GS2Combine/GrainFlow"].Value;
				moistureUOM=region.Region.SensorUses["GS2Combine/Moisture"].Value;

				taskRegion.SpatialLayer.ResetShapeCursor();

				while(taskRegion.SpatialLayer.MoveToNextShape() && cont)
				{
					if(callback!=null)
					{
						// Progress is fileIdx plus this file's percent, as for cotton.
						if(sCount++%100==0)
						{
							double currProgress=(double)fileIdx + (double)(sCount*100/recordCount);
							cont=callback.Progress(currProgress);
						}
					}

					mState=FODM_MappableStates.mbsValidCoverage;
					double swath=0;
					foreach(ILogOperation op in taskRegion.LogOperations)
					{
						foreach(IMeter m in op.Meters)
						{
							if(!m.HasRates || m.MeasuredElement==null || m.MeasuredElement.VRColumn==null || m.MeasuredElement.VRSpatialColumn.Value==null)
								continue;
							ISpatialValueRepresentationNumber value=(ISpatialValueRepresentationNumber)m.MeasuredElement.VRSpatialColumn.Value;
							switch(m.MeasuredElement.VRSpatialColumn.RepresentationDomainId)
							{
								case "vrYieldWetMass":
								case "vrYieldMass":
									// The swath is the width of the recording sections; the point
									// is covered when any section records.
									cState=false;
									foreach(ISection s in m.Sections)
									{
										if(s.RecordingState==RecordingState.On)
										{
											cState=true;
											swath+=s.Width.SourceUnitOfMeasure.ConvertTo(meters,s.Width.SourceValue);
										}
									}
									if(value.Value != null)
									{
										yieldUOM.LoadValue(value.Value.SourceValue,MPS_UOM_Units.umsPOUNDSPERSECOND,MPS_UOM_Units.umsONE);
									}
									else
									{
										yieldUOM.LoadValue(0,MPS_UOM_Units.umsPOUNDSPERSECOND,MPS_UOM_Units.umsONE);
										mState=FODM_MappableStates.mbsInvalid;
									}
									break;
								case "vrHarvestMoisture":
									moistureUOM.LoadValue(value.Value != null?value.Value.SourceValue:0,MPS_UOM_Units.umsMOISTUREINPERCENT,MPS_UOM_Units.umsONE);
									break;
							}
						}
					}

					TimeSpan timespan=taskRegion.SpatialLayer.Time.Subtract(dt1970);
					double seconds=timespan.TotalSeconds;

					IPointShape pShape=(IPointShape)taskRegion.SpatialLayer.CurrentShape;
					double easting=pShape.X.TargetValue;
					double northing=pShape.Y.TargetValue;
					double heading=(short)taskRegion.SpatialLayer.Heading.Number.TargetValue;

					//Speed
					sUOM.LoadValue(1,MPS_UOM_Units.umsFEETPERSECOND,MPS_UOM_Units.umsONE);
					//Distance behind
					dbUOM.LoadValue(taskRegion.SpatialLayer.DeltaDistance.Number.TargetValue,MPS_UOM_Units.umsMETERS,MPS_UOM_Units.umsONE);
					//Elevation
					zUOM.LoadValue(taskRegion.SpatialLayer.Elevation.Number.TargetValue,MPS_UOM_Units.umsMETERS,MPS_UOM_Units.umsONE);
					//Swath width
					widthUOM.LoadValue(swath,MPS_UOM_Units.umsMETERS,MPS_UOM_Units.umsONE);
					if(!cState)
						mState=FODM_MappableStates.mbsNoCoverage;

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
		/// Adds the combine with its tank, header and sensors the first time; later files find it in
		/// the summary.
		/// </summary>
		private IfoMachine GetMachine(IfoSummaryLoader loader)
		{
			IfoMachine machine=loader.AddMachine("GS2Combine","GS2 Combine","GS2 Combine",true,null,_UOMFactory.GetUOM(MPS_UOM_Units.umsELEVATIONINMETERS,MPS_UOM_Units.umsONE),0,0,-7,-12);
			if(machine != null)
			{
				IfoContainer tank=loader.AddContainer((IfoContainerParent)machine,"/Tank","Tank","Grain Tank",
					_UOMFactory.GetUOMValue(MPS_UOM_Units.umsBUSHELS,MPS_UOM_Units.umsONE));

				IfoComponent header=loader.AddComponent((IfoComponentParent)machine,"/Header","Header","Header",_UOMFactory.GetUOM(MPS_UOM_Units.umsELEVATIONINMETERS,MPS_UOM_Units.umsONE),
					0,0,-5,0,FODM_SourceModes.smAbsolute,FODM_SourceModes.smAbsolute);

				loader.AddSensor(header,"/GrainFlow","GrainFlow","Mass Flow Rate","GrainFlow",
					_UOMFactory.GetUOMValue(MPS_UOM_Units.umsPOUNDSPERSECOND,MPS_UOM_Units.umsONE),false,true,null,tank);

				loader.AddSensor(header,"/Moisture","Moisture","Grain Moisture","Moisture",
					_UOMFactory.GetUOMValue(MPS_UOM_Units.umsMOISTUREINPERCENT,MPS_UOM_Units.umsONE),false,true,null,null);
				return machine;
			}
			else
			{
				return loader.Summary.Machines["GS2Combine"];
			}
		}
		public string Key {get {return _key;}}
		public string FullPath {get {return _fullPath;}}
		public string Folder {get {return _folder;}}
		public string Name {get {return _name;}}
		public string Extension {get{ return _extension;}}
		/// <summary>
		/// Coordinates are given as EPSG 4326.
		/// </summary>
		public string ProjectionCode {get {return "4326";}}
		public IfoProperties Properties {get {return _properties;}}
		public bool Selected {get {return _selected;}set{_selected=value;}}
		public object Tag {get {return _tag;}set {_tag=value;}}

		#endregion
	}
}
