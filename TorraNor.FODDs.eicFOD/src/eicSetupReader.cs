/*
 * Reads a setup file kept under an RCD folder and feeds its crops, clients, farms, fields, tasks,
 * operators, machines, implements, fertilizers and chemicals into a summary loader, as a
 * COM-visible import driver. ValidateFolder registers RCD\setup.fds for a chosen folder.
 * ReadFiles, or ReadSetupFile for a single path, then parses each file with ReadSetupIntoLoader,
 * which runs the per-entity readers in a fixed order over one XmlDocument. While fields are read,
 * each field's boundary becomes a WKT polygon built from its own folder's spatial catalog, and the
 * field folder is also handed to the shared _rxReaders. A separate group of helpers copies curved
 * guidance-line files and their catalog entries between two folders.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace TorraNor.FODDs.eicFOD
	{
	/// <summary>
	/// Exposed to COM under a fixed GUID and ProgId with late-bound dispatch; apart from Language
	/// and Context, the identity and capability values it reports have no setters and stay at the
	/// initialisers below.
	/// </summary>
	[Serializable,
	ClassInterface(ClassInterfaceType.AutoDispatch),
	Guid("54036FB3-DEB4-4454-9BC1-E0BB31A6C88A"),
	ProgId("eicFOD.eicSetupReader")]
	public class eicSetupReader: IfoFODD, _eicSetupReader
		{
		const string NAMESPACE_SETUP = "urn:schemas-rallaria-com:RCD:Setup";
		const string NAMESPACE_BASICTYPES = "urn:schemas-rallaria-com:BasicTypes";
		const string NAMESPACE_SCBASE = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base";
		const string NAMESPACE_RCDSETUP = "urn:schemas-rallaria-com:RCD:Setup";
		const string NAMESPACE_REPRESENTATION = "urn:schemas-rallaria-com:Representation";
		const string NAMESPACE_XSI = "http://www.w3.org/2001/XMLSchema-instance";
		const string NAMESPACE_UNITSYSTEM = "urn:schemas-rallaria-com:UnitSystem";
		const string NAMESPACE_SPATIALTYPES = "urn:schemas-rallaria-com:SpatialTypes";

		/// <summary>
		/// Unit factory that builds every rate and value unit the readers attach to products and
		/// field areas; it is created once, in the constructor.
		/// </summary>
		ImpsUOMFactory				_UOMFactory;

		/// <summary>
		/// Result of the most recent ValidateFolder call.
		/// </summary>
		bool						_isValid				= false;
		string						_name					= "GS2 Setup Reader";
		string						_version				= "1.0";
		string						_language				= "EN";
		string						_context				= "Setup";
		string						_syncName				= "GS2";
		bool						_multiSelect			= false;
		bool						_canAdvanced			= false;
		bool						_canSummarize			= false;
		bool						_canSelectProducts		= false;
		bool						_canSetSensors			= false;

		/// <summary>
		/// Guidance-line catalog readers; ReadFields passes them the folder of every field it
		/// reads, across all setup files read by this instance.
		/// </summary>
		eicRxReaders				_rxReaders				= null;

		/// <summary>
		/// Namespace prefixes for the document most recently loaded by ReadSetupIntoLoader; the
		/// field is replaced on each read.
		/// </summary>
		XmlNamespaceManager			_nsm					= null;

		/// <summary>
		/// Sets up the unit factory and the guidance readers that the private readers below share.
		/// </summary>
		public eicSetupReader()
			{
			_UOMFactory				= (ImpsUOMFactory)Common.CreateObject("mpsUOMEngine.mpsUOMFactory");
			_rxReaders				= new eicRxReaders();
			}
		#region IfoFODD Members
		public string Name
			{
			get
				{
				return _name;
				}
			}
		public string Version
			{
			get
				{
				// Reports the executing assembly's version, not a fixed string.
				System.Reflection.Assembly	assembly	= System.Reflection.Assembly.GetExecutingAssembly();
				System.Reflection.AssemblyName assemblyName	= assembly.GetName();
				System.Version				version		= assemblyName.Version;

				return version.ToString();
				}
			}
		public string Language
			{
			get
				{
				return _language;
				}
			set
				{
				_language = value;
				}
			}
		public bool MultiSelect
			{
			get
				{
				return _multiSelect;
				}
			}
		public bool CanSelectProducts
			{
			get
				{
				return _canSelectProducts;
				}
			}
		public bool CanSetSensors
			{
			get
				{
				return _canSetSensors;
				}
			}
		public bool CanAdvanced
			{
			get
				{
				return _canAdvanced;
				}
			}
		public bool CanSummarize
			{
			get
				{
				return _canSummarize;
				}
			}
		public string Context
			{
			get
				{
				return _context;
				}
			set
				{
				_context = value;
				}
			}
		public string SyncName
			{
			get
				{
				return _syncName;
				}
			}
		/// <summary>
		/// There is nothing to load for this reader, so it always reports success.
		/// </summary>
		public bool LoadDeviceProperties(IfoDeviceLoader loader)
			{
			return true;
			}
		public bool ValidateFolder(IfoDeviceLoader loader, string folder, IfoCallBack callback)
			{
			// The setup file is expected at RCD\setup.fds below the chosen folder. When it is
			// present, it is registered on the loader's device as a file named Setup.
			if (File.Exists(folder + @"\RCD\setup.fds"))
				{
				loader.Device.Files.Create("Setup", folder + @"\RCD\setup.fds", true, false, "");
				_isValid = true;
				}
			else
				{
				_isValid = false;
				}
			return _isValid;
			}
		public bool ReadFiles(IfoSummaryLoader summaryLoader, IfoFiles files, IfoCallBack callback)
			{
			// Works in two passes: the first counts selected files to size the progress range, the
			// second reads them. Example: 3 selected files give a range of 0 to 300, reported as
			// 100, 200 and 300 as each file starts.
			int				fileCount		= 0;
			int				currentFile		= 0;
			// The cast uses as, so loader is null when the caller's object does not implement
			// IfoSummaryLoader3.
			IfoSummaryLoader3	loader		= summaryLoader as IfoSummaryLoader3;

			foreach(IfoFile file in files)
				{
				if (file.Selected)
					fileCount++;
				}		
			
			if (callback != null)
				callback.StartProgress(FODM_ProgressTypes.fodmProgressTypePercent, 0, fileCount * 100);

			foreach(IfoFile file in files)
				{
				if (!file.Selected)
					continue;
				currentFile++;
				if (callback != null)
					callback.Progress((double)currentFile * 100);

				ReadSetupIntoLoader(loader, file.FullPath);
				}
			if (callback != null)
				callback.EndProgress();

			// The result depends only on whether any file was selected, not on whether each
			// ReadSetupIntoLoader call succeeded.
			return (fileCount > 0);
			}
		public bool ShowAdvanced()
			{
			return false;
			}
		public bool ShowSummary()
			{
			return false;
			}
		public IfoSummary3 ReadSetupFile(string filename)
			{
			// Creates a loader by name, fills it from the file and hands back its Summary; null
			// means the file was missing or could not be read.
			IfoSummaryLoader3	summaryLoader	= (IfoSummaryLoader3)Common.CreateObject("FODM.foSummaryLoader");

			if (ReadSetupIntoLoader(summaryLoader, filename))
				{
				return summaryLoader.Summary;
				}
			else
				return null;
			}
		/// <summary>
		/// Parses one setup file into the given loader; it returns true only if the file exists and
		/// every reader finished.
		/// </summary>
		public bool ReadSetupIntoLoader(IfoSummaryLoader3 loader, string filename)
			{
			// A missing file returns false without touching the loader.
			if (File.Exists(filename))
				{
				try
					{
					StreamReader	reader		= new StreamReader(filename);
					XmlDocument		xmlDoc		= new XmlDocument();
					// With no resolver, external DTDs and entities referenced by the file are not
					// fetched during loading.
					xmlDoc.XmlResolver			= null;
					xmlDoc.Load(reader);
					reader.Close();
					
					_nsm						= BuildNameSpaceManager(xmlDoc);

					// This order adds clients before the farms that name them through clientRef,
					// and farms before the fields that name them through farmRef. An exception in
					// any reader skips the remaining readers and returns false, while whatever
					// earlier readers added stays in the loader. For example, a repeated erid
					// among MachineType elements throws from Dictionary.Add, so fertilizers and
					// chemicals are never read.
					ReadCrops(loader, xmlDoc);
					ReadClients(loader, xmlDoc);
					ReadFarms(loader, xmlDoc);
					ReadFields(loader, xmlDoc, filename);
					ReadTasks(loader, xmlDoc);
					ReadOperators(loader, xmlDoc);
					ReadMachines(loader, xmlDoc);
					ReadFertilizers(loader, xmlDoc);
					ReadChemicals(loader, xmlDoc);

					return true;
					}
				catch(Exception ex)
					{
					Debug.WriteLine(ex.StackTrace.ToString());
					return false;
					}
				}
			return false;
			}
		public eicRxReaders RxReaders
			{
			get
				{
				return _rxReaders;
				}
			}
		public bool CopyGuidanceLines(string fromFolder, string toFolder)
			{
			bool ok = false;
			// Both folders must already hold a catalog. The curved-line nodes of the source
			// catalog are written into the destination catalog after their shape files are copied.
			string fromCatalog = fromFolder + @"\ImportExport.SpatialCatalog";
			string toCatalog = toFolder + @"\ImportExport.SpatialCatalog";
			if (File.Exists(fromCatalog) && File.Exists(toCatalog))
				{
				try
					{
					XmlNodeList curved = NodeKeeper.ReadLines(fromCatalog);
					if (curved != null && curved.Count > 0)
						{
						foreach (XmlNode node in curved)
							{
							string trackFileName = CurvedTrackFileName(node);
							if (trackFileName.Length > 0)
								{
								string fromFile = Path.Combine(fromFolder, trackFileName);
								string toFile = Path.Combine(toFolder, trackFileName);
								// Track names come from the catalog, and Path.Combine keeps a
								// rooted second argument as is, so a name with .. or a rooted path
								// could resolve outside a folder. Such entries are skipped, not
								// copied. Existing target files are overwritten.
								if (IsInsideFolder(fromFolder, fromFile) && IsInsideFolder(toFolder, toFile))
									File.Copy(fromFile, toFile, true);
								}
							}
						// Runs even when some files were skipped; ok becomes true only when the
						// source catalog listed at least one node.
						NodeKeeper.WriteLines(toCatalog, curved);
						ok = true;
						}
					}
				catch(Exception ex)
					{
					// Any read, copy or write failure ends the copy with false; files already
					// copied stay in place.
					Debug.WriteLine(ex.Message);
					Debug.WriteLine(ex.StackTrace.ToString());
					ok = false;
					}
				}
			return ok;
			}
		/// <summary>
		/// Unlike MapExists, this also requires NodeKeeper.LinesExist to find lines in the catalog.
		/// </summary>
		public bool GuidanceLinesExist(string folder)
			{
			bool exist= false;
			string fromCatalog = Path.Combine(folder, @"ImportExport.SpatialCatalog");
			if (File.Exists(fromCatalog))
				exist = NodeKeeper.LinesExist(fromCatalog);
			return exist;
			}
		/// <summary>
		/// True as soon as the catalog file exists, whatever it contains.
		/// </summary>
		public bool MapExists(string folder)
			{
			string fromCatalog = Path.Combine(folder, @"ImportExport.SpatialCatalog");
			return File.Exists(fromCatalog);
			}
		private static bool IsInsideFolder(string folder, string path)
			{
			// The base is normalised to end in exactly one separator, so a sibling that shares the
			// prefix does not match. With folder C:\data, C:\data\a.fdShape passes but
			// C:\database\a.fdShape fails. An empty folder means the current directory, and the
			// comparison ignores case.
			string baseFull = Path.GetFullPath(String.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(path);
			return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
			}
		string CurvedTrackFileName(XmlNode curvedTrackNode)
			{
			string	trackFileName	= String.Empty;
			
			// Only curvedtrackline elements, in any letter case, name a track file. Its fileName
			// gets the extension fdShape, so track1.xml becomes track1.fdShape. Any other node
			// yields an empty name, which CopyGuidanceLines skips.
			if (curvedTrackNode.Name.ToLower() == "curvedtrackline")
				{
				trackFileName = (string)Common.XML_ValueFromAttribute("fileName", curvedTrackNode,  "");
				if (trackFileName.Length > 0)
					trackFileName = Path.ChangeExtension(trackFileName, "fdShape");
				}
			return trackFileName;
			}

		private void ReadClients(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			// Each Client becomes a client domain keyed by its erid text, which is also stored as
			// its GUID; clients are given no parent key.
			XmlNodeList	xmlNodes	= xmlDoc.GetElementsByTagName("Client");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					IfoDomain client = loader.AddDomainEx(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""),
						FODM_DomainTypes.fodmDomainTypeClient,
						"", "", "");
					client.GUID = rcdID.ToString();
					}
				}
			}
		private void ReadFarms(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			XmlNodeList	xmlNodes	= xmlDoc.GetElementsByTagName("Farm");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					// The farm's parent key is the clientRef GUID text, which matches the key
					// ReadClients gave the client.
					Guid clientRef = (Guid)Common.XML_ValueFromAttribute("clientRef", node, new Guid());
					IfoDomain farm = loader.AddDomainEx(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""),
						FODM_DomainTypes.fodmDomainTypeFarm,
						clientRef.ToString(), "", "");
					farm.GUID = rcdID.ToString();
					}
				}
			}
		private void ReadFields(IfoSummaryLoader3 loader, XmlDocument xmlDoc, string filename)
			{
			XmlNodeList	xmlNodes	= xmlDoc.GetElementsByTagName("Field");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					// Same pattern with farmRef as the parent key. A field's folder sits beside
					// the setup file and is named by the field's erid: for X\RCD\setup.fds and
					// erid g, both the boundary catalog and the guidance catalog come from
					// X\RCD\g.
					Guid farmRef = (Guid)Common.XML_ValueFromAttribute("farmRef", node, new Guid());
					IfoDomain field = loader.AddDomainEx(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""),
						FODM_DomainTypes.fodmDomainTypeField,
						farmRef.ToString(), "", "");
					// An Area child, if present, supplies the reported area; without one, the area
					// stays as the loader created it.
					LoadUOMValue(field.ReportedArea, Common.XML_SearchForChild("Area", node));
					field.GUID = rcdID.ToString();

					//ReadBoundary to get boundary wkt
					field.BoundaryWKT = ReadBoundary(rcdID, filename);
					//Read the RCD for Guidance Lines.
					_rxReaders.ReadOneCatalog(Directory.GetParent(filename) + @"\" + rcdID.ToString());
					}
				}
			}

		/// <summary>
		/// Builds one WKT POLYGON from every part of every shape in the field's boundary shape
		/// file. It returns an empty string when the catalog names no file, when the layer has no
		/// shapes, or when any step throws.
		/// </summary>
		internal static string ReadBoundary(Guid erid, string filename)
			{
			try
				{
				// commaString is the separator written before the next point or part. It is empty
				// at the start of each ring and becomes a comma once a point is written, so the
				// next part begins with a comma. Example: one part with points (1,2),(3,4),(5,6)
				// gives POLYGON((1 2,3 4,5 6)); two parts give POLYGON((...),(...)).
				string				commaString			= "";
				//Instantiate the Model Factory to read the GS2 boundary: its card path is the RCD
				//folder that holds the setup file and the field folders.
				RallaRia.EIC.ModelsImpl.Factories.GS2ModelFactory factory = RallaRia.EIC.ModelsImpl.Factories.GS2ModelFactory.Create(Directory.GetParent(filename).ToString(), new Guid());

				//Create the Boundary from the Factory. NOTE: I have to create a MBR, odvy the MBR doesn't matter since we are goign to read from a shape.
				// The field's erid places the boundary's files in the field's folder.
				RallaRia.EIC.Models.RCD.Spatial.IBoundary shapeBoundary = factory.CreateBoundary(RallaRia.EIC.Models.RCD.Enums.BoundaryType.Exterior, 
					erid, CreateDefaultMBR(factory));
				//Get the fileName
				shapeBoundary.FileName = GetBoundaryFilename(erid, filename);
				if (shapeBoundary.FileName.Length > 0)
					{
					//Read the ShapeFile
					shapeBoundary.ImportSpatialLayer();
					System.Diagnostics.Debug.WriteLine("ShapeCount: " + shapeBoundary.ShapeLayer.ShapeCount);
					if (shapeBoundary.ShapeLayer.ShapeCount > 0)
						{
						StringBuilder		builder			= new StringBuilder("POLYGON(");

						shapeBoundary.ShapeLayer.ResetShapeCursor();
						while(shapeBoundary.ShapeLayer.MoveToNextShape())
							{
							RallaRia.GISGeneral.Interfaces.IShape shape = shapeBoundary.ShapeLayer.CurrentShape;
							shape.ResetPartCursor();
							while(shape.MoveToNextPart())
								{
								builder.Append(commaString);
								builder.Append("(");
								commaString = "";

								RallaRia.GISGeneral.Interfaces.IPart part = shape.CurrentPart;
								part.ResetPointCursor();
								while(part.MoveToNextPoint())
									{
									RallaRia.GISGeneral.Interfaces.IPoint boundpoint = part.CurrentPoint;

									builder.Append(commaString);
									// Invariant culture keeps a period as the decimal mark, so the
									// text reads as WKT under any locale.
									builder.Append(Convert.ToString(boundpoint.X.SourceValue, System.Globalization.CultureInfo.InvariantCulture));
									builder.Append(" ");
									builder.Append(Convert.ToString(boundpoint.Y.SourceValue, System.Globalization.CultureInfo.InvariantCulture));
									commaString = ",";
									}
								// Closes the ring of each part.
								builder.Append(")");
								}
							}
						builder.Append(")");
						return builder.ToString();
						}
					else
						return "";
					}
				else
					return "";
				}
			catch(Exception ex)
				{
				System.Diagnostics.Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
				return "";
				}
			}

		static private string GetBoundaryFilename(Guid erid, string filename)
			{
			// The catalog lives in a folder named by the field's erid, beside the setup file. Only
			// the first Boundary element's fileName is used; a missing catalog or element gives an
			// empty name.
			string catFile = Directory.GetParent(filename).ToString() + "\\" + erid.ToString() + @"\ImportExport.SpatialCatalog";
			if (File.Exists(catFile))
				{
				//Read the ImportExport.SpatialCatalog
				StreamReader		reader		= new StreamReader(catFile);
				XmlDocument			xmlDoc		= new XmlDocument();
				xmlDoc.XmlResolver				= null;
				xmlDoc.Load(reader);
				reader.Close();
				
				//Get the boundary FileName
				XmlNodeList		xmlNodes	= xmlDoc.GetElementsByTagName("Boundary");
				if (xmlNodes.Count > 0)
					{
					XmlNode boundgNode = xmlNodes[0];
					System.Diagnostics.Debug.WriteLine(boundgNode.InnerXml);
					System.Diagnostics.Debug.WriteLine(boundgNode.OuterXml);
					return (string)Common.XML_ValueFromAttribute("fileName", boundgNode, "");
					}
				else
					return "";
				}
			else
				return "";
			}

		private void ReadTasks(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			// Tasks, and operators below, take whatever key the loader assigns as their GUID, not
			// the erid text passed in.
			XmlNodeList	xmlNodes	= xmlDoc.GetElementsByTagName("Task");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					IfoTask task = loader.AddTask(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "");
					task.GUID = task.Key;
					}
				}
			}
		private void ReadOperators(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			XmlNodeList	xmlNodes	= xmlDoc.GetElementsByTagName("Operator");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					IfoOperator oper = loader.AddOperator(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "");
					oper.GUID = oper.Key;
					}
				}
			}
		private void ReadMachines(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			string									subType		= "";
			// Maps each type's erid to its name, so a machine's machineTypeRef becomes its
			// SubType. A ref with no matching type leaves SubType unset. Dictionary.Add throws on
			// a repeated type erid, and that aborts the whole read in ReadSetupIntoLoader.
			Dictionary<Guid, string>				machtyps	= new Dictionary<Guid,string>();

			XmlNodeList								xmlNodes	= xmlDoc.GetElementsByTagName("MachineType");
			foreach(XmlNode node in xmlNodes)
				{
				machtyps.Add((Guid)Common.XML_ValueFromAttribute("erid", node, new Guid()), 
							(string)Common.XML_ValueFromAttribute("name", node, ""));
				}
			xmlNodes	= xmlDoc.GetElementsByTagName("Machine");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					// The final argument is true for machines here and false for implements below;
					// both kinds go through AddMachine.
					IfoMachine machine = loader.AddMachine(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "", true);
					machine.GUID = machine.Key;
					subType = "";
					if (machtyps.TryGetValue((Guid)Common.XML_ValueFromAttribute("machineTypeRef", node, new Guid()), out subType))
						{
						machine.SubType = subType;
						}
					}
				}

			// The type table is rebuilt from the ImplementType elements, so implements resolve
			// implementTypeRef against it.
			machtyps.Clear();
			xmlNodes	= xmlDoc.GetElementsByTagName("ImplementType");
			foreach(XmlNode node in xmlNodes)
				{
				machtyps.Add((Guid)Common.XML_ValueFromAttribute("erid", node, new Guid()),
					(string)Common.XML_ValueFromAttribute("name", node, ""));
				}

			xmlNodes	= xmlDoc.GetElementsByTagName("Implement");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					IfoMachine implement = loader.AddMachine(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "", false);
					implement.GUID = implement.Key;
					subType = "";
					if (machtyps.TryGetValue((Guid)Common.XML_ValueFromAttribute("implementTypeRef", node, new Guid()), out subType))
						{
						implement.SubType = subType;
						}
					}
				}
			}
		private void ReadFertilizers(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			string									subType		= "";
			// Fertilizer type names by erid, used for SubType as in ReadMachines.
			Dictionary<Guid, string>				fertTyps	= new Dictionary<Guid,string>();

			XmlNodeList	xmlNodes		= xmlDoc.GetElementsByTagName("FertilizerType");
			foreach(XmlNode node in xmlNodes)
				{
				fertTyps.Add((Guid)Common.XML_ValueFromAttribute("erid", node, new Guid()), 
							(string)Common.XML_ValueFromAttribute("name", node, ""));
				}
			xmlNodes	= xmlDoc.GetElementsByTagName("Fertilizer");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					ImpsUOM uom = null;
					FODM_ProductForms prodForm = FODM_ProductForms.fodmProductFormNoData;
	
					// materialClassification must be exactly Liquid or Dry, matched with case.
					// Liquid gets gallons per acre and Dry gets pounds per acre. Any other value
					// leaves uom null, and the fertilizer is skipped without notice.
					string form = (string)Common.XML_ValueFromAttribute("materialClassification", node, "");
					if (form.Equals("Liquid"))
						{
						prodForm = FODM_ProductForms.fodmProductFormLiquid;
						uom = _UOMFactory.GetUOM(MPS_UOM_Units.MPS_UOM_Gallon_1, MPS_UOM_Units.MPS_UOM_Acre_1);
						}
					else if (form.Equals("Dry"))
						{
						prodForm = FODM_ProductForms.fodmProductFormSolid;
						uom = _UOMFactory.GetUOM(MPS_UOM_Units.MPS_UOM_Pound_1, MPS_UOM_Units.MPS_UOM_Acre_1);
						}
					
					if (uom != null)
						{
						IfoProduct product = loader.AddProductEx(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "", 
							uom, FODM_ProductTypes.fodmProductTypeFertilizer, prodForm, null);
						product.GUID = product.Key;
						subType = "";
						if (fertTyps.TryGetValue((Guid)Common.XML_ValueFromAttribute("fertilizerTypeRef", node, new Guid()), out subType))
							{
							product.SubType = subType;
							}
						}
					}
				}
			}
		private void ReadChemicals(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			string									subType		= "";
			Dictionary<Guid, string>				cheTyps		= new Dictionary<Guid,string>();

			XmlNodeList	xmlNodes		= xmlDoc.GetElementsByTagName("ChemicalType");
			foreach(XmlNode node in xmlNodes)
				{
				cheTyps.Add((Guid)Common.XML_ValueFromAttribute("erid", node, new Guid()), 
							(string)Common.XML_ValueFromAttribute("name", node, ""));
				}

			xmlNodes	= xmlDoc.GetElementsByTagName("Chemical");
			foreach(XmlNode node in xmlNodes)
				{
				Guid rcdID = (Guid)Common.XML_ValueFromAttribute("erid", node, new Guid());
				if (rcdID.ToString().Length > 2)
					{
					ImpsUOM uom = null;
					FODM_ProductForms prodForm = FODM_ProductForms.fodmProductFormNoData;
	
					string form = (string)Common.XML_ValueFromAttribute("materialClassification", node, "");
					if (form.Equals("Liquid"))
						{
						prodForm = FODM_ProductForms.fodmProductFormLiquid;
						uom = _UOMFactory.GetUOM(MPS_UOM_Units.MPS_UOM_Gallon_1, MPS_UOM_Units.MPS_UOM_Acre_1);
						}
					else if (form.Equals("Dry"))
						{
						prodForm = FODM_ProductForms.fodmProductFormSolid;
						uom = _UOMFactory.GetUOM(MPS_UOM_Units.MPS_UOM_Pound_1, MPS_UOM_Units.MPS_UOM_Acre_1);
						}
					else
						{
						// Unlike fertilizers, an unrecognised form opens a modal dialog that halts
						// the read until it is dismissed, once for each such chemical, and the
						// chemical is then skipped.
						MessageBox.Show("Unhandled Product Form: " + form, "Setup Reader", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					
					if (uom != null)
						{
						IfoProduct product = loader.AddProductEx(rcdID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "",
							uom, FODM_ProductTypes.fodmProductTypeChemial, prodForm , null);
						product.GUID = product.Key;
						subType = "";
						if (cheTyps.TryGetValue((Guid)Common.XML_ValueFromAttribute("chemicalTypeRef", node, new Guid()), out subType))
							{
							product.SubType = subType;
							}
						}
					}
				}
			}
		
		private void ReadCrops(IfoSummaryLoader3 loader, XmlDocument xmlDoc)
			{
			// Brand names are keyed by erid text, so a variety's brandRef must match that string
			// exactly to find its brand.
			XmlNodeList									xmlNodes	= xmlDoc.GetElementsByTagName("Brand");
			Dictionary<string, string>					brands		= new Dictionary<string, string>();
			foreach(XmlNode node in xmlNodes)
				{
				brands.Add((string)Common.XML_ValueFromAttribute("erid", node, ""), 
							(string)Common.XML_ValueFromAttribute("name", node, ""));
				}

			xmlNodes	= xmlDoc.GetElementsByTagName("Crop");
			foreach(XmlNode node in xmlNodes)
				{
				int comID = (int)Common.XML_ValueFromAttribute("id", node, 0);
				// Crops are keyed by their integer id, not an erid; an id of 0 or less, including
				// a missing id, is skipped.
				if (comID > 0)
					{
					// Each crop yields one commodity product P:id and one crop C:id, linked
					// together, so crop id 7 gives product P:7 attached to crop C:7.
					ImpsUOM uom = (_UOMFactory.GetCommodityUOM(MPS_UOM_Units.MPS_UOM_Pound_1, MPS_UOM_Units.MPS_UOM_Percent_1, 56, 15.5, true, false) as ImpsUOM);
					IfoProduct product = loader.AddProductEx("P:" + comID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "", uom
						, FODM_ProductTypes.fodmProductTypeCommodity, FODM_ProductForms.fodmProductFormSolid, null);
					IfoCrop crop = loader.AddCrop("C:" + comID.ToString(), (string)Common.XML_ValueFromAttribute("name", node, ""), "");
					// legacyId defaults to the text 0 when absent.
					crop.Properties.Create("DeereLegacyID", "Deere Legacy ID", (string)Common.XML_ValueFromAttribute("legacyId", node, "0"));
					loader.AddCommodityToCrop(crop.Key, product.Key);

					XmlNodeList childnodes = node.ChildNodes;
					System.Diagnostics.Debug.WriteLine("Varieties: "+ childnodes.Count);

					// Only direct children named CropVariety count; other children are ignored.
					foreach(XmlNode variety in childnodes)
						{
						if (variety.Name.Equals("CropVariety"))
							{
							Guid varRef = (Guid)Common.XML_ValueFromAttribute("erid", variety, new Guid());
							string brand = "";
							// A matching brand is followed by a space, so brand Acme and variety
							// X1 give the name Acme X1. Without a match, the name is the variety
							// name alone.
							if (brands.TryGetValue((string)Common.XML_ValueFromAttribute("brandRef", variety, ""), out brand))
								{
								brand += " ";
								}
							brand += (string)Common.XML_ValueFromAttribute("name", variety, "");

							// Each variety becomes a seed product keyed by its erid text.
							IfoProduct variant = loader.AddProductEx(varRef.ToString(), brand, "", 
								_UOMFactory.GetUOM2(MPS_UOM_Units.MPS_UOM_PT), FODM_ProductTypes.fodmProductTypeSeed, FODM_ProductForms.fodmProductFormOil, null);
							variant.GUID = variant.Key;
							variant.AssignUnits(_UOMFactory.GetUOM2(MPS_UOM_Units.MPS_UOM_Pound), _UOMFactory.GetUOMValueEx(MPS_UOM_Units.MPS_UOM_PT, MPS_UOM_Units.MPS_UOM_Pound, 80000), 
								_UOMFactory.GetUOM2(MPS_UOM_Units.MPS_UOM_Pound), _UOMFactory.GetUOMValueEx(MPS_UOM_Units.MPS_UOM_PT, MPS_UOM_Units.MPS_UOM_Pound, 80000));
							// SubType records the owning crop's key, such as C:7, which ties the
							// seed product back to its crop.
							variant.SubType	= crop.Key;
							}
						}
					}
				}
			}
		/// <summary>
		/// A zero-sized box in arc degrees, needed only to satisfy CreateBoundary.
		/// </summary>
		static private RallaRia.EIC.Models.RCD.Spatial.IMBR CreateDefaultMBR(RallaRia.EIC.ModelsImpl.Factories.GS2ModelFactory factory)
			{
			return factory.CreateMBR("arcdeg", "arcdeg", 0.0, 0.0, 0.0, 0.0);
			}
		/// <summary>
		/// Loads the node's value and sourceUOM into uomValue after the factory translates the unit
		/// code. A null node does nothing, and any exception is written to debug output and
		/// swallowed.
		/// </summary>
		private void LoadUOMValue(ImpsUOMValue uomValue, XmlNode node)
			{
			try
				{
				if (node != null)
					{
					string	uom			= (string)Common.XML_ValueFromAttribute("sourceUOM", node,  "");
					double	value		= (double)Common.XML_ValueFromAttribute("value", node, 0.0);
					
					uomValue.LoadValue(value, _UOMFactory.DeereUOMToTorraNor(uom), MPS_UOM_Units.MPS_UOM_NoUnit);
					}
				}
			catch(Exception ex)
				{
				System.Diagnostics.Debug.WriteLine(ex.Message + "\n" + ex.StackTrace);
				}
			}

		/// <summary>
		/// Binds fixed prefixes to the schema namespaces for XPath queries over xmlDoc; ns and
		/// rcdsetup map to the same URI.
		/// </summary>
		private XmlNamespaceManager BuildNameSpaceManager(XmlDocument xmlDoc)
		    {
			XmlNamespaceManager nsm = new XmlNamespaceManager(xmlDoc.NameTable);
			
			nsm.AddNamespace("ns", NAMESPACE_SETUP);
			nsm.AddNamespace("bt", NAMESPACE_BASICTYPES);
			nsm.AddNamespace("rcdscbase", NAMESPACE_SCBASE);
			nsm.AddNamespace("rcdsetup", NAMESPACE_RCDSETUP);
			nsm.AddNamespace("rep", NAMESPACE_REPRESENTATION);
			nsm.AddNamespace("spatial", NAMESPACE_SPATIALTYPES);
			nsm.AddNamespace("unit", NAMESPACE_UNITSYSTEM);
			nsm.AddNamespace("xsi", NAMESPACE_XSI);
		
			return nsm;
		    }
		#endregion
		}
	}
