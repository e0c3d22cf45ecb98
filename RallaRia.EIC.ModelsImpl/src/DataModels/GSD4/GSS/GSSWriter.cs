/*
 * Exports collected farm-management entities into the setup data set of a card writer, one client
 * at a time. Open comes first: it clears the per-type lists, builds the table from bucket type to
 * list and the table of writer methods, and opens the SetupData target. WriteEntityStart then
 * files each incoming entity into the list for its bucket type. Flush writes the clients list,
 * then for each client its farms, fields and field plans, followed by every shared entity list in
 * a fixed order, calling private Write methods by reflection; Close ends the session. Each Write
 * method first assigns SetupFileType, which chooses the section that its following Add calls fill.
 * In multi-client mode with a removable drive root as the card path, output is staged in a folder
 * beside the entry executable and copied onto the drive at the end of Flush.
 */
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSS
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using RallaRia.Core;
    using RallaRia.EIC.Models.GSx.Common;
    using RallaRia.EIC.Models.GSx.Enums;
    using RallaRia.EIC.Models.GSx.Export;
    using RallaRia.EIC.SaveToCard;
    using RallaRia.UnitSystem;
    using Client = RallaRia.EIC.Models.GSx.Export.Client;
    using Flag = RallaRia.EIC.Models.GSx.Export.Flag;
    using Tillage = RallaRia.EIC.Models.GSx.Export.Tillage;
    // The card writer's enums; 010's GSx.Enums holds older copies of the same names.
    using CropCategory = RallaRia.EIC.SaveToCard.CropCategory;
    using CropTracer = RallaRia.EIC.SaveToCard.CropTracer;
    using SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType;

    /// <summary>
    /// Implements IWriter on top of a single SetupData instance. Deriving from MarshalByRefObject
    /// lets instances be called by reference across application-domain boundaries. All working
    /// state lives in instance fields that each Open rebuilds, so one instance handles one export
    /// session at a time: Open, any number of WriteEntityStart calls, Flush, then Close.
    /// </summary>
    public class GSSWriter : MarshalByRefObject, IWriter
    {
        #region EntityMethodInfo class
        /// <summary>
        /// Pairs the name of a private writer method with the bucket type whose list that method
        /// consumes. Flush looks the method up by this name at run time, so renaming a Write method
        /// without changing its entry in Initialize makes the reflective call fail only when Flush
        /// reaches it, not at compile time.
        /// </summary>
        internal class EntityMethodInfo
        {
            private string method = string.Empty;
            private Type type;

            public EntityMethodInfo(string methodName, Type type)
            {
                // Null and empty names are both rejected; a name made only of spaces passes this
                // check and would fail later, at lookup in Flush.
                if (methodName == string.Empty || methodName == null)
                {
                    throw new ArgumentNullException  ("methodName\t");
                }

                if (type == null)
                {
                    throw new ArgumentNullException("type");
                }

                method = methodName;
                this.type = type;
            }

            public string Method
            {
                get { return method; }
            }

            public Type Type
            {
                get { return type; }
            }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Keyed settings read in Open: CardFormat, CardPath, DebugLogging, TextLogging and
        /// LoggingFileName. CardPath is read again in Flush, so it must not change between Open and
        /// Flush.
        /// </summary>
        private Parameters     _parameters;
        /// <summary>
        /// Reset to false before each client's shared entities are written and set to true by
        /// WriteProductEntity when a TankMix passes through, so that Flush can tell whether that
        /// client's tank mix section was ever selected.
        /// </summary>
        private bool           _tankMixProcessed;
        /// <summary>
        /// Created anew by Initialize on every Open and null until the first Open, so calling Flush
        /// or Close before Open throws a NullReferenceException.
        /// </summary>
        private SetupData      _cardWriter;
        /// <summary>
        /// True when the CardFormat parameter equals MultiClient, ignoring case; it decides the
        /// per-client folder paths written by WriteClientsFile and whether staging on a removable
        /// drive can happen.
        /// </summary>
        private bool           _multiClientMode;
		/// <summary>
		/// Set only in multi-client mode, when the card path names the root of a removable drive.
		/// Together with _multiClientMode it makes Flush copy the staging folder to the card and
		/// then delete it.
		/// </summary>
		private bool _cardDriveSelected;
        /// <summary>
        /// Maps each bucket type to the list that collects its entities. It stays empty until Open
        /// fills it, and WriteEntityStart drops entities whose bucket type is not a key, so
        /// entities written before Open are lost without any error.
        /// </summary>
        private Dictionary<Type, IList> _domainTable = new Dictionary<Type, IList>(25);
        /// <summary>
        /// Writer dispatch table in output order. Index 0 must be the Client entry because Flush
        /// writes clients separately and starts its per-client loop at index 1.
        /// </summary>
        private List<EntityMethodInfo> _methodTable = new List<EntityMethodInfo>(25);
        /// <summary>
        /// The typed lists below are the same objects that _domainTable holds as IList values.
        /// Flush reads them through the dictionary, and the Client list is cast back to its generic
        /// type there.
        /// </summary>
        private List<RallaRia.EIC.Models.GSx.Export.Client>            _clientList = new List<RallaRia.EIC.Models.GSx.Export.Client>();
        private List<Crop>              _cropList = new List<Crop>();
        private List<Product>           _productList = new List<Product>();
        private List<PestType>          _pestTypeList = new List<PestType>();
        private List<Contractor>        _contractorList = new List<Contractor>();
        private List<Contract>          _contractList = new List<Contract>();
        private List<IdentityPreserved> _identityPreservedList = new List<IdentityPreserved>();
        private List<Operator>          _operatorList = new List<Operator>();
        private List<MachineType>       _machineTypeList = new List<MachineType>();
        private List<ImplementType>     _implementTypeList = new List<ImplementType>();
        private List<Tillage>           _tillageList = new List<Tillage>();
        private List<TillagePractice>   _tillagePracticeList = new List<TillagePractice>();
        private List<OtherOperationType> _otherOperationTypeList = new List<OtherOperationType>();
        private List<PesticideType>     _pesticideTypeList = new List<PesticideType>();
        private List<FertilizerType>    _fertilizerTypeList = new List<FertilizerType>();
        private List<Carrier>           _carrierList = new List<Carrier>();
        private List<Destination>       _destinationList = new List<Destination>();
        private List<SoilCondition>     _soilConditionList = new List<SoilCondition>();
        private List<Task>              _taskList = new List<Task>();
        private List<TaskTemplate>      _taskTemplateList = new List<TaskTemplate>();
        private List<UndefinedFlag>     _undefinedFlagList = new List<UndefinedFlag>();
        private List<ModuleID>          _moduleIDList = new List<ModuleID>();
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GSSWriter"/> class.
        /// </summary>
        /// <param name="parameters"></param>
        public GSSWriter(Parameters parameters)
        {
            // Only stores the parameters; neither the tables nor the card writer exist until Open
            // runs.
            _parameters = parameters;
        }

        /// <summary>
        /// Read-only accessor for the associated parameters.
        /// </summary>
        public Parameters Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Adds the entity to the list of its bucket type.
        /// </summary>
        /// <param name="entity"></param>
        public void WriteEntityStart(object entity)
        {
            // An is test is false for null as well, so null and any object that is not a bucket
            // item are rejected with the same ArgumentNullException.
            if (!(entity is IBucketItem))
            {
                throw new ArgumentNullException("entity");
            }

            // The cast cannot fail here because the type test above has already passed.
            IBucketItem item = (IBucketItem) entity;
            // Entities are grouped by what GetBucketType reports rather than by their runtime
            // type, so several concrete types can share one list, as Fertilizer, Pesticide and
            // TankMix do when they report Product. Bucket types that Initialize did not register
            // are ignored.
            if (_domainTable.ContainsKey(item.GetBucketType()))
            {
                _domainTable[item.GetBucketType()].Add(entity);
            }
        }

        /// <summary>
        /// Write entity end info, may be a noop.
        /// </summary>
        public void WriteEntityEnd()
        {
        }

        /// <summary>
        /// Writes entity property info. If this method is declared, value must be also.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool WriteEntityAttribute(string name)
        {
            //no attributes required. 
            return false;
        }

        /// <summary>
        /// All data has been written.  Close the file or target.
        /// </summary>
        public void Close()
        {
            // Flush must come before this, since every Add call during the export goes through
            // this same SetupData instance.
            _cardWriter.Close();
        }

        /// <summary>
        /// Prepares the internal tables and opens the card target for writing.
        /// </summary>
        /// <param name="stream"></param>
        public void Open(GSxStream stream)
        {
            // Initialize must run first: it creates the SetupData that the calls below open and
            // configure, and it empties the lists left from any earlier export.
            Initialize();

            // The comparison is case-insensitive and culture-invariant, so multiclient or
            // MULTICLIENT also turns the mode on; any other value means single-client. The Value
            // is cast to string, so a parameter that holds another type throws
            // InvalidCastException.
            _multiClientMode = (0 == String.Compare("MultiClient", (string) _parameters["CardFormat"].Value, true, CultureInfo.InvariantCulture));
			if(_multiClientMode)
			{

				string cardPath = (string)_parameters["CardPath"].Value;
				// The card path is compared with each drive's Name, which is a drive root such as
				// E:\, so only a path naming the root exactly matches. For example E:\ or e:\
				// matches, while E: or E:\Export does not and leaves driveType Unknown.
				DriveInfo[] drives = DriveInfo.GetDrives();
				DriveType driveType = DriveType.Unknown;
				//iterate through the drives
				foreach (DriveInfo d in drives)
				{
					//match it with the cardPath 
					if (String.Compare(d.Name, cardPath, true, CultureInfo.CurrentCulture) == 0)
					{
						// Each drive has a distinct root name, so at most one iteration assigns
						// this.
						driveType = d.DriveType;
					}
				}
				//check if the drivetype is a removable drive. In this mode this variable is used (eventually) for copying 
				//the temp folder to removable media
				_cardDriveSelected = driveType == DriveType.Removable;

				// A removable target is not written in place: output goes to a staging folder
				// under the entry executable's directory, and Flush later copies that folder onto
				// the card path.
				if (_cardDriveSelected)
				{
					// Must name the same folder that Flush copies from and deletes; the two paths
					// are built separately, so a change here has to be repeated there.
					string toFolder = Path.Combine(GetAppPath(), "temp\\LegacyExport");
					//check if the setup folder exists. If not, create it.
					if (!FileSystem.Current.DirectoryExists(toFolder)) 
					{
						// An existing folder is reused as it is, with any files already in it, and
						// all of its contents are copied to the card later.
						FileSystem.Current.CreateDirectory(toFolder);
						
					}
					// Both arguments of the context receive the same staging folder.
					_cardWriter.Open(new SetupDataContext(toFolder, toFolder));        
				}
				else
				{
					// A card path that is not a removable drive root, such as a fixed disk or a
					// network folder, is written to directly even in multi-client mode, and Flush
					// copies nothing.
					string toPath = (string)_parameters["CardPath"].Value;
					_cardWriter.Open(new SetupDataContext(toPath, toPath));    
				}
			}
			else //if not multiclient mode
			{
				// Single-client mode never stages; CardPath is always the output folder, and
				// _cardDriveSelected is not consulted.
				string toPath = (string)_parameters["CardPath"].Value;
				_cardWriter.Open(new SetupDataContext(toPath, toPath));    
			}

            // Logging options are applied after the target is opened; the two switches go through
            // Convert.ToBoolean and the file name is cast to string.
            _cardWriter.DebugLogging = Convert.ToBoolean(this._parameters["DebugLogging"].Value);
            _cardWriter.TextLogging = Convert.ToBoolean(this._parameters["TextLogging"].Value);
            _cardWriter.LogFileName = (string) this._parameters["LoggingFileName"].Value;
            // WriteClientsFile reads MultiClientMode back from the card writer to choose client
            // folders, so this assignment must stay ahead of any Flush.
            _cardWriter.MultiClientMode = _multiClientMode;
        }

        /// <summary>
        /// Called when all data is written and there is some remaining output that needs to be flushed.
        /// </summary>
        public void Flush()
        {
            // Index 0 of the method table is the Client entry, and its list is cast back to List
            // of Client, which holds because Initialize registers _clientList under that type.
            // With no clients the per-client loop never runs, so none of the shared entities are
            // written either.
            List<RallaRia.EIC.Models.GSx.Export.Client> clients = (List<RallaRia.EIC.Models.GSx.Export.Client>)_domainTable[_methodTable[0].Type];

            // Generate Clients File (Client.txt)
            WriteClientsFile(clients);

            // The shared lists are not filtered per client: every client's setup receives all
            // crops, products, flags and other entities collected during the export.
            foreach (RallaRia.EIC.Models.GSx.Export.Client client in clients)
            {
                // Generate Client setup file(Setup.txt)
                WriteClientEntity(client);
                // Cleared per client because the tank mix section has to be selected once in each
                // client's own setup.
                _tankMixProcessed = false;

                // Starts at 1 to skip the Client entry handled above; the table order is the order
                // in which sections are written for each client.
                for (int i = 1; i < this._methodTable.Count; i++)
                {
                    IList entities = _domainTable[_methodTable[i].Type];
                    // When a list has entities, its writer runs once for each of them, in the
                    // order they were added.
                    if (entities.Count > 0)
                    {
                        foreach (object entity in entities)
                        {
                           // InvokeMember finds the private instance method by its name and passes
                           // the entity as its single argument; an exception thrown inside the
                           // writer reaches the caller wrapped in a TargetInvocationException.
                           this.GetType().InvokeMember(this._methodTable[i].Method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, this, new object[] { entity});
                        }
                    }
                    else
                    {
                        // An empty list still gets one call with a null argument so that its
                        // writer selects its section. Every writer except WriteProductEntity
                        // assigns SetupFileType before its null check, and
                        // WriteUndefinedFlagEntity and WritePestTypeEntity also write default
                        // content in this case.
                        this.GetType().InvokeMember(this._methodTable[i].Method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, this, new object[] { null });
                    }

                }
                // If no TankMix product was written for this client, WriteProductEntity never
                // selected the TankMix section, so it is selected here with nothing added to it.
                // The assignment is replaced on the very next line and has effect only through the
                // SetupFileType setter itself.
                if (!_tankMixProcessed) //Force tank mix processing - ugly but works in any file format
                    _cardWriter.SetupFileType = SetupFileType.TankMix;
                // Returning to Description after each client leaves the card writer in the same
                // section WriteClientsFile ends in, before the next client's ClientId is set.
                _cardWriter.SetupFileType = SetupFileType.Description; //will move to next file
            }

            //finally, if in multi client mode, copy the temp folder to the removable media and delete the folder.
            if (this._multiClientMode && this._cardDriveSelected)
            {
                // Rebuilds the staging path from Open in two steps; the result names the same
                // folder as temp\LegacyExport under the entry executable's directory.
                string sourcePath = Path.Combine(GetAppPath(), "temp");
                sourcePath = Path.Combine(sourcePath, "LegacyExport");
                string destinationPath = (string)_parameters["CardPath"].Value; ;
				// Copies everything staged for all clients onto the card path, overwriting
				// existing files, and only then removes the staging folder together with its
				// contents.
				CopyDirectoryContents(sourcePath, destinationPath);

                //delete the directory
                if (FileSystem.Current.DirectoryExists(sourcePath))
                    FileSystem.Current.DeleteDirectory(sourcePath, true);
            }
        }

		/// <summary>
		/// Helper method to copy directory contents
		/// </summary>
		/// <param name="sourcePath"></param>
		/// <param name="destinationPath"></param>
		private static void CopyDirectoryContents(string sourcePath, string destinationPath)
		{
			//check if the directory paths end with path separator. If not, add the path separator
			if (destinationPath[destinationPath.Length - 1] != Path.DirectorySeparatorChar)
				destinationPath += Path.DirectorySeparatorChar;

			//check if the destination directory exists. If not create it.
			if (!FileSystem.Current.DirectoryExists(destinationPath))
				FileSystem.Current.CreateDirectory(destinationPath);

			//get all files/directories
			string[] fileSystemEntries = FileSystem.Current.GetFileSystemEntries(sourcePath);

			// A trailing separator has been ensured above, so each child path is the destination
			// plus the entry's own name; for example the entry LegacyExport\CL0003E8 copied to E:\
			// becomes E:\CL0003E8. An empty destination string fails the last-character index
			// before any of this runs.
			for(int i = 0; i < fileSystemEntries.Length; i++)
			{
				//check if the entry is a directory
				if (FileSystem.Current.DirectoryExists(fileSystemEntries[i]))
				{
					// Subdirectories recurse with a destination that lacks the trailing separator;
					// the recursive call adds it and creates the folder before copying into it.
					CopyDirectoryContents(fileSystemEntries[i], destinationPath + Path.GetFileName(fileSystemEntries[i]));
				}
				else
				{

					//in this mode we can always use multiable directories - this is done because the xml's save funcitons require us to set the destination. The copy at the end removes the directory.
					FileSystem.Current.CopyFile(fileSystemEntries[i], destinationPath + Path.GetFileName(fileSystemEntries[i]), true);
				}
			}
		}

        /// <summary>
        /// Writes the Client clients file (Clients.txt)
        /// </summary>
        /// <param name="entities"></param>
        private void WriteClientsFile(List<RallaRia.EIC.Models.GSx.Export.Client> entities)
        {
            // Selects the clients list section; every client gets a description line with its tag
            // and display name plus a ClientInfo naming its folder.
            _cardWriter.SetupFileType = SetupFileType.ClientsDescription;
            foreach(RallaRia.EIC.Models.GSx.Export.Client client in entities)
            {
                _cardWriter.AddDescription(new DescriptionInfo(client.Tag, client.DisplayName));
                // In multi-client mode each client's folder is the separator, CL and its tag as at
                // least six uppercase hex digits: tag 1000 gives \CL0003E8 and tag 255 gives
                // \CL0000FF on Windows, while tags above 0xFFFFFF produce more digits. Otherwise
                // every client maps to the card root.
                if (_cardWriter.MultiClientMode)
                {
                    // If Multi client mode then user expects each client
                    // to have its own folder off of card root
                    _cardWriter.AddClientInfo(new ClientInfo(client.Tag, string.Format("{0}CL{1:X6}", Path.DirectorySeparatorChar, client.Tag)));
                }
                else
                {
                    _cardWriter.AddClientInfo(new ClientInfo(client.Tag, Path.DirectorySeparatorChar.ToString()));
                }
            }
            // Ends in the Description section, the same state that Flush restores after each
            // client.
            _cardWriter.SetupFileType = SetupFileType.Description;
        }

        /// <summary>
        /// Writes the Client setup file (Setup.txt)
        /// </summary>
        /// <param name="client"></param>
        private void WriteClientEntity(RallaRia.EIC.Models.GSx.Export.Client client)
        {
            // Set first so that every Add call below, and in all the shared writers that Flush
            // runs next, goes into this client's setup.
            _cardWriter.ClientId = client.Tag;
            // Farms and fields are walked three times because each pass fills one section:
            // descriptions and areas here, then locators, then field plans.
            _cardWriter.SetupFileType = SetupFileType.FarmDescription;
            if (client.FarmCollection != null)
            {
                foreach (Farm farm in client.FarmCollection)
                {
                    _cardWriter.AddDescription(new DescriptionInfo(farm.Tag, farm.DisplayName));
                    if (farm.FieldCollection != null)
                    {
                        foreach (Field field in farm.FieldCollection)
                        {
                            // Fields are written as secondary descriptions linked to their farm by
                            // the farm tag.
                            _cardWriter.AddSecondaryDescription(new DescriptionInfo(farm.Tag, field.Tag, field.DisplayName));
                            // Setting the target unit changes the field's own area object, so the
                            // model stays converted to hectares after the export. FieldArea is
                            // used without a null check, so every field must have one. For example
                            // 10 acres is written as about 4.047.
                            field.FieldArea.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ha"];
                            _cardWriter.AddFieldArea(new FieldAreaInfo(farm.Tag, field.Tag, field.FieldArea.TargetValue));
                        }
                    }
                }
            }

            // Second pass: only fields with a locator produce a line in this section.
            _cardWriter.SetupFileType = SetupFileType.FieldLocator;
            if (client.FarmCollection != null)
            {
                foreach (Farm farm in client.FarmCollection)
                {
                    if (farm.FieldCollection != null)
                    {
                        foreach (Field field in farm.FieldCollection)
                        {
                            if (field.FieldLocator != null)
                            {
                                // All four bounds are switched to arc degrees on the model objects
                                // before the box is written as minimum and maximum longitude, then
                                // minimum and maximum latitude.
                                UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];
                                field.FieldLocator.MinLongitude.TargetUnitOfMeasure = uom;
                                field.FieldLocator.MaxLongitude.TargetUnitOfMeasure = uom;
                                field.FieldLocator.MinLatitude.TargetUnitOfMeasure  = uom;
                                field.FieldLocator.MaxLatitude.TargetUnitOfMeasure  = uom;
                                _cardWriter.AddFieldLocator(new FieldLocatorInfo(farm.Tag, field.Tag, 
                                                                                 field.FieldLocator.MinLongitude.TargetValue, 
                                                                                 field.FieldLocator.MaxLongitude.TargetValue ,
                                                                                 field.FieldLocator.MinLatitude.TargetValue , 
                                                                                 field.FieldLocator.MaxLatitude.TargetValue  ));
                            }
                        }
                    }
                }
            }

            // Third pass: field plans link each task to a farm and field, and the tasks reached
            // this way are written here with their description, resources and operations.
            _cardWriter.SetupFileType = SetupFileType.FieldPlan;
            if (client.FarmCollection != null)
            {
                foreach (Farm farm in client.FarmCollection)
                {
                    if (farm.FieldCollection != null)
                    {
                        foreach (Field field in farm.FieldCollection)
                        {
                            // Null or empty plan collections, and null or empty task collections
                            // below, are skipped quietly.
                            if (field.FieldPlanCollection != null && field.FieldPlanCollection.Count > 0)
                            {
                                foreach (FieldPlan fieldPlan in field.FieldPlanCollection)
                                {
                                    if (fieldPlan.TaskCollection != null && fieldPlan.TaskCollection.Count > 0)
                                    {
                                        foreach (Task task in fieldPlan.TaskCollection)
                                        {
                                            // The FieldPlanInfo line comes before the task's own
                                            // description and plan lines. WriteTaskResourceInfo
                                            // iterates the task's TaskOperationCollection without
                                            // a null check, so each task reached here needs one.
                                            _cardWriter.AddFieldPlanInfo(new FieldPlanInfo(task.Tag, farm.Tag, field.Tag));
                                            WriteTaskDescription(task);
                                            WriteTaskResourceInfo(task);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void WriteCropEntity(Crop crop)
        {
            // Selected even for the null call from Flush, so the crop section is still chosen when
            // there are no crops.
            _cardWriter.SetupFileType = SetupFileType.CropDescription;
            if (crop != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(crop.Tag, crop.DisplayName));

                // Both standard values are written as 0 when the crop lacks them.
                double stdCropWeight = 0;
                double stdCropPctMst = 0;
                if (crop.StdCropWeight != null)
                {
                    // The choice goes by the unit type of the weight's source unit: a
                    // mass-per-bale source is written in pounds per bale, any other in pounds per
                    // bushel.
                    if (crop.StdCropWeight.SourceUnitOfMeasure.UnitType == UnitSystemManager.Instance.UnitTypes["utMassPerBale"])
                    {
                        crop.StdCropWeight.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                    }
                    else
                    {
                        crop.StdCropWeight.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                    }
                    // TargetValue is read after the target unit is set, so the value is in the
                    // unit chosen above.
                    stdCropWeight = crop.StdCropWeight.TargetValue;
                }
                if (crop.StdMoisture != null)
                {
                    // Moisture is written as a percentage.
                    crop.StdMoisture.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];
                    stdCropPctMst = crop.StdMoisture.TargetValue;
                }


               // Every crop is written with category Variety, followed by its varieties as
               // secondary lines keyed by the crop tag.
               _cardWriter.AddCropInfo(new CropInfo(crop.Tag, CropCategory.Variety, stdCropWeight, stdCropPctMst));
                if (crop.CropVarietyCollection != null && crop.CropVarietyCollection.Count > 0)
                {
                    foreach (CropVariety cropVariety in crop.CropVarietyCollection)
                    {
                        _cardWriter.AddSecondaryDescription(new DescriptionInfo(crop.Tag, cropVariety.Tag, cropVariety.DisplayName));

                        // Holds the variety's weight of a thousand seeds in kilograms, or 0 when
                        // the variety has none.
                        double test = 0;
                        if (cropVariety.WeightPer1000Seed != null)
                        {
                            cropVariety.WeightPer1000Seed.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["kg1thndSeeds-1"];
                            test = cropVariety.WeightPer1000Seed.TargetValue;
                        }
                        
                        _cardWriter.AddVarietyInfo(new VarietyInfo(crop.Tag, cropVariety.Tag, 0,
                                                                            cropVariety.Brand, 
                                                                            test, 
                                                                            1000, 
                                                                            cropVariety.SeedSize));

                        // Each lot becomes a line keyed by both the crop tag and the variety tag.
                        if (cropVariety.VarietyLotCollection != null && cropVariety.VarietyLotCollection.Count > 0)
                        {
                            foreach (VarietyLot varietyLot in cropVariety.VarietyLotCollection)
                            {
                                _cardWriter.AddVarietyLots(new VarietyLotsInfo(crop.Tag, cropVariety.Tag, varietyLot.Lot));
                            }
                        }
                    }
                }
                else
                {
                    _cardWriter.SetupFileType = SetupFileType.CropDescription;
                }
                // The stage section repeats the crop's description as the header line for its
                // growth stages.
                _cardWriter.SetupFileType = SetupFileType.StageDescription;

                if (crop.CropGrowthStage != null)
                {
                    _cardWriter.AddDescription(new DescriptionInfo(crop.Tag, crop.DisplayName));
                    // Each stage in the crop's CropGrowthStage collection becomes a secondary
                    // description keyed by the crop tag.
                    foreach (CropGrowthStage cropGrowthStage in crop.CropGrowthStage)
                    {
                        _cardWriter.AddSecondaryDescription(new DescriptionInfo(crop.Tag, cropGrowthStage.Tag, cropGrowthStage.DisplayName));
                    }
                }
            }
        }

        private void WriteProductEntity(Product product)
        {
            // A null call from Flush writes nothing and selects no section. Otherwise each product
            // picks its section from its concrete type, and anything that is not a Fertilizer,
            // Pesticide or TankMix is skipped.
            if (product != null)
            {
                if (product is Fertilizer)
                {
                    Fertilizer f = product as Fertilizer;
                    // Fertilizers go in under their FertilizerType's description, which
                    // WriteFertilizerTypeEntity writes earlier into the same section because the
                    // method table runs it before this writer.
                    _cardWriter.SetupFileType = SetupFileType.FertilizerDescription;
                    _cardWriter.AddSecondaryDescription(new DescriptionInfo(f.FertilizerType.Tag, f.Tag, f.DisplayName));
                    // The cast converts the model's material class by numeric value, so both enums
                    // must keep matching values.
                    MaterialClass materialClass = (MaterialClass)f.MaterialClass;
                    _cardWriter.AddFertilizerInfo(new FertilizerInfo(f.FertilizerType.Tag, f.Tag, materialClass, f.EPARegNumber));
                }
                else if (product is Pesticide)
                {
                    Pesticide p = product as Pesticide;
                    // Pesticides mirror fertilizers in their own section and also carry the
                    // restricted-use flag.
                    _cardWriter.SetupFileType = SetupFileType.PesticideDescription;
                    _cardWriter.AddSecondaryDescription(new DescriptionInfo(p.PesticideType.Tag, p.Tag, p.DisplayName));
                    MaterialClass materialClass = (MaterialClass)p.MaterialClass;
                    _cardWriter.AddPesticideInfo(new PesticideInfo(p.PesticideType.Tag, p.Tag, materialClass, p.EPARegNumber, p.IsRestricted));
                }
                else if (product is TankMix)
                {
                    TankMix tankMix = product as TankMix;
                    // Selecting TankMix here and setting _tankMixProcessed tells Flush not to
                    // force the section again for this client.
                    this._cardWriter.SetupFileType = SetupFileType.TankMix;
                    this._tankMixProcessed = true;

                    _cardWriter.AddDescription(new DescriptionInfo(tankMix.Tag, tankMix.DisplayName));
                    // SolutionRate is used without a null check; the carrier is written as its
                    // tag, or 0 when the mix has no carrier.
                    _cardWriter.AddTankSolutionInfo(new TankSolutionInfo(tankMix.Tag,
                        tankMix.SolutionRate.Rate,
                        tankMix.SolutionRate.RateUnit,
                        tankMix.SolutionRate.TargetUnit,
                        tankMix.Carrier == null ? 0 : tankMix.Carrier.Tag));

                    // Each component is written with its product's category, type tag and tag plus
                    // its own rate. Components whose product is neither a Fertilizer nor a
                    // Pesticide are left out, and the component collection must not be null.
                    foreach (TankMixComponent tankComponent in tankMix.TankMixComponentCollection)
                    {
                        if (tankComponent.Product is Fertilizer)
                        {
                            Fertilizer fertilizerProduct = (Fertilizer)tankComponent.Product;
                            _cardWriter.AddTankProductInfo(new TankProductInfo(tankMix.Tag, ProductCategory.Fertilizer, fertilizerProduct.FertilizerType.Tag, fertilizerProduct.Tag, tankComponent.ProductRate.Rate, tankComponent.ProductRate.RateUnit, tankComponent.ProductRate.TargetUnit));
                        }
                        else if (tankComponent.Product is Pesticide)
                        {
                            Pesticide pesticideProduct = (Pesticide)tankComponent.Product;
                            _cardWriter.AddTankProductInfo(new TankProductInfo(tankMix.Tag, ProductCategory.Pesticide, pesticideProduct.PesticideType.Tag, pesticideProduct.Tag, tankComponent.ProductRate.Rate, tankComponent.ProductRate.RateUnit, tankComponent.ProductRate.TargetUnit));
                        }
                    }
                }
            }
        }

        private void WriteUndefinedFlagEntity(UndefinedFlag undefinedFlag)
        {
            // Each UndefinedFlag entity assigns its string in turn; with none, Flush passes null
            // and the fixed default text is assigned instead.
            _cardWriter.SetupFileType = SetupFileType.UndefinedFlag;
            
            if (undefinedFlag != null)
            {
                _cardWriter.UndefinedFlagString = undefinedFlag.UndefinedFlagString;
            }
            else
            {
                _cardWriter.UndefinedFlagString = "Undefined Flag";
            }
        }

        private void WritePestTypeEntity(PestType pestTypes)
        {
            // Pest flags share the UndefinedFlag section with the string written by
            // WriteUndefinedFlagEntity, which runs just before this writer in the method table.
            this._cardWriter.SetupFileType = SetupFileType.UndefinedFlag;

            // Track which of the six reserved flag names appeared. These are locals, so each
            // PestType entity is checked on its own and each call adds its own missing reserved
            // flags.
            bool undefinedFlag1HasBeenProcessed = false;
            bool undefinedFlag2HasBeenProcessed = false;
            bool undefinedFlag3HasBeenProcessed = false;
            bool undefinedFlag4HasBeenProcessed = false;
            bool undefinedFlag5HasBeenProcessed = false;
            bool undefinedFlag6HasBeenProcessed = false;

            if (pestTypes != null)
            {
                foreach (Flag flag in pestTypes.FlagCollection)
                {
                    // Names are matched ignoring case, and a match overwrites the flag's own Tag
                    // on the model with the fixed tag for that slot; for example a flag named
                    // undefined flag 2 gets tag 1056 whatever tag it had before.
                    if (String.Compare("Undefined Flag 1", flag.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        undefinedFlag1HasBeenProcessed = true;
                        flag.Tag = 1055;
                    }
                    else if (String.Compare("Undefined Flag 2", flag.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        undefinedFlag2HasBeenProcessed = true;
                        flag.Tag = 1056;
                    }
                    else if (String.Compare("Undefined Flag 3", flag.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        undefinedFlag3HasBeenProcessed = true;
                        flag.Tag = 1057;
                    }
                    else if (String.Compare("Undefined Flag 4", flag.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        undefinedFlag4HasBeenProcessed = true;
                        flag.Tag = 1058;
                    }
                    else if (String.Compare("Undefined Flag 5", flag.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        undefinedFlag5HasBeenProcessed = true;
                        flag.Tag = 1059;
                    }
                    else if (String.Compare("Undefined Flag 6", flag.Name, true, CultureInfo.InvariantCulture) == 0)
                    {
                        undefinedFlag6HasBeenProcessed = true;
                        flag.Tag = 1060;
                    }
                    // Every flag gets a description line with its possibly replaced tag, but only
                    // pest flags get a FlagInfo line.
                    this._cardWriter.AddDescription(new DescriptionInfo(flag.Tag, flag.Name));
                    if (flag.IsPest) this._cardWriter.AddFlagInfo(new FlagInfo(flag.Tag, flag.IsPest));
                }                
            }

            // Any reserved name not seen is added with its fixed tag and marked as a pest. With a
            // null PestType, which Flush passes when there are none, all six are written; with
            // flags named Undefined Flag 2 and one other name, slots 1 and 3 through 6 are added
            // here.
            if (!undefinedFlag1HasBeenProcessed)
            {
                this._cardWriter.AddDescription(new DescriptionInfo(1055, "Undefined Flag 1"));
                this._cardWriter.AddFlagInfo(new FlagInfo(1055, true));
            }
            if (!undefinedFlag2HasBeenProcessed)
            {
                this._cardWriter.AddDescription(new DescriptionInfo(1056, "Undefined Flag 2"));
                this._cardWriter.AddFlagInfo(new FlagInfo(1056, true));
            }
            if (!undefinedFlag3HasBeenProcessed)
            {
                this._cardWriter.AddDescription(new DescriptionInfo(1057, "Undefined Flag 3"));
                this._cardWriter.AddFlagInfo(new FlagInfo(1057, true));
            }
            if (!undefinedFlag4HasBeenProcessed)
            {
                this._cardWriter.AddDescription(new DescriptionInfo(1058, "Undefined Flag 4"));
                this._cardWriter.AddFlagInfo(new FlagInfo(1058, true));
            }
            if (!undefinedFlag5HasBeenProcessed)
            {
                this._cardWriter.AddDescription(new DescriptionInfo(1059, "Undefined Flag 5"));
                this._cardWriter.AddFlagInfo(new FlagInfo(1059, true));
            }
            if (!undefinedFlag6HasBeenProcessed)
            {
                this._cardWriter.AddDescription(new DescriptionInfo(1060, "Undefined Flag 6"));
                this._cardWriter.AddFlagInfo(new FlagInfo(1060, true));
            }
        }

        private void WriteContractorEntity(Contractor contractor)
        {
            // Contractors are written as plain descriptions.
            _cardWriter.SetupFileType = SetupFileType.ContractorDesc;
            if (contractor != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(contractor.Tag, contractor.DisplayName));
            }
        }

        private void WriteContractEntity(Contract contract)
        {
            // Contracts go into the VariantApp section, one line each with season year, farm and
            // field tags, contractor tag, contract tag and number; Contractor is used without a
            // null check, so every contract must have one.
            _cardWriter.SetupFileType = SetupFileType.VariantApp;
            if (contract != null)
            {
                _cardWriter.AddContractInfo(new ContractInfo(contract.SeasonYear, contract.FarmTag, contract.FieldTag, contract.Contractor.Tag, contract.Tag, contract.ContractNumber));
            }
        }

        private void WriteIdentityPreservedEntity(IdentityPreserved ipVerify)
        {
            // Identity-preserved entries link farm, field, crop and variety by their tags only.
            _cardWriter.SetupFileType = SetupFileType.IPVerify;
            if (ipVerify != null)
            {
                _cardWriter.AddIPVerifyInfo(new IdentityPreservedInfo(ipVerify.FarmTagId, ipVerify.FieldTagId, ipVerify.CropTagId, ipVerify.VarietyTagId));
            }
        }

        private void WriteOperatorEntity(Operator operatorEntity)
        {
            _cardWriter.SetupFileType = SetupFileType.OperatorDescription;

            if (operatorEntity != null)
            {
                _cardWriter.SetupFileType = SetupFileType.OperatorDescription;
                _cardWriter.AddDescription(new DescriptionInfo(operatorEntity.Tag, operatorEntity.DisplayName));
            }
        }

        private void WriteMachineTypeEntity(MachineType machineType)
        {
            // Machine types are primary descriptions and their machines secondary ones keyed by
            // the type tag; Object.Equals with null here acts as a plain null check.
            this._cardWriter.SetupFileType = SetupFileType.MachineDescription;

            if (machineType != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(machineType.Tag, machineType.DisplayName));

                if (!Object.Equals(machineType.MachineCollection, null))
                {
                    foreach (Machine machine in machineType.MachineCollection)
                    {
                        _cardWriter.AddSecondaryDescription(new DescriptionInfo(machineType.Tag, machine.Tag, machine.DisplayName));
                    }
                }
            }
        }

        private void WriteImplementTypeEntity(ImplementType implementType)
        {
            // Implement types follow the same pattern as machine types, with each implement keyed
            // by its type tag.
            _cardWriter.SetupFileType = SetupFileType.ImplementDescription;
            if (implementType != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(implementType.Tag, implementType.DisplayName));

                if (!Object.Equals(implementType.ImplementCollection, null))
                {
                    foreach (Implement implement in implementType.ImplementCollection)
                    {
                        _cardWriter.AddSecondaryDescription(new DescriptionInfo(implementType.Tag, implement.Tag, implement.DisplayName));
                    }
                }
            }
        }

        private void WriteTillageEntity(Tillage tillage)
        {
            // Tillage kinds are plain descriptions; WriteTillageOperation later refers to them by
            // tag.
            _cardWriter.SetupFileType = SetupFileType.TillageDescription;
            if (tillage != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(tillage.Tag, tillage.DisplayName));
            }
        }

        private void WriteTillagePracticeEntity(TillagePractice tillagePractice)
        {
            // Tillage practices are plain descriptions in their own section.
            _cardWriter.SetupFileType = SetupFileType.TillagePracticeDescription;
            if (tillagePractice != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(tillagePractice.Tag, tillagePractice.DisplayName));
            }
        }

        private void WriteOtherOperationTypeEntity(OtherOperationType otherOperationType)
        {
            // Other operation types list their operations as secondary descriptions; the
            // OtherOperation collection is iterated without a null check.
            _cardWriter.SetupFileType = SetupFileType.OtherDescription;
            if (otherOperationType != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(otherOperationType.Tag, otherOperationType.DisplayName));
                foreach (OtherOperation oper in otherOperationType.OtherOperation)
                {
                    _cardWriter.AddSecondaryDescription(new DescriptionInfo(otherOperationType.Tag, oper.Tag, oper.DisplayName));
                }
            }
        }

        private void WriteCarrierEntity(Carrier carrier)
        {
            // Carriers come before products in the method table, so a tank mix's carrier tag
            // refers to an entry already in the setup.
            _cardWriter.SetupFileType = SetupFileType.CarrierDescription;
            if (carrier != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(carrier.Tag, carrier.DisplayName));
            }
        }

        private void WriteDestinationEntity(Destination destination)
        {
            // Destinations are plain descriptions in their own section.
            _cardWriter.SetupFileType = SetupFileType.DestinationDescription;
            if (destination != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(destination.Tag, destination.DisplayName));
            }
        }

        private void WriteModuleIDEntity(ModuleID module)
        {
            // Module IDs are plain descriptions and form the last section written for each client.
            _cardWriter.SetupFileType = SetupFileType.ModuleDescription;
            if (module != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(module.Tag, module.DisplayName));
            }
        }

        private void WriteSoilConditionEntity(SoilCondition soilCondition)
        {
            // Soil conditions are plain descriptions in their own section.
            _cardWriter.SetupFileType = SetupFileType.SoilDescription;
            if (soilCondition != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(soilCondition.Tag, soilCondition.DisplayName));
            }
        }

        private void WriteFertilizerTypeEntity(FertilizerType fertilizerType)
        {
            // The type description opens the fertilizer section that WriteProductEntity later
            // fills with fertilizers as secondary lines.
            this._cardWriter.SetupFileType = SetupFileType.FertilizerDescription;
            if (fertilizerType != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(fertilizerType.Tag, fertilizerType.DisplayName));
            }
        }

        private void WritePesticideTypeEntity(PesticideType pesticideType)
        {
            // Same pattern as fertilizer types, for the pesticide section.
            this._cardWriter.SetupFileType = SetupFileType.PesticideDescription;
            if (pesticideType != null)
            {
                _cardWriter.AddDescription(new DescriptionInfo(pesticideType.Tag, pesticideType.DisplayName));
            }
        }

        private void WriteTaskTemplateEntity(TaskTemplate taskTemplate)
        {
            // Templates reuse the field-plan task output but into the TaskTemplate section,
            // without a FieldPlanInfo line; only templates whose task has at least one operation
            // are written.
            this._cardWriter.SetupFileType = SetupFileType.TaskTemplate;
            if (taskTemplate != null)
            {
                if (taskTemplate.Task != null && taskTemplate.Task.TaskOperationCollection != null && taskTemplate.Task.TaskOperationCollection.Count > 0)
                {
                    WriteTaskDescription(taskTemplate.Task);
                    WriteTaskResourceInfo(taskTemplate.Task);
                }
            }
        }

        private void WriteTaskEntity(Task task)
        {
            // Tasks with operations are not written by this writer; WriteClientEntity and
            // WriteTaskTemplateEntity write operations for tasks reached through field plans and
            // templates. An operation-less task gets only a bare description line here.
            _cardWriter.SetupFileType = SetupFileType.TaskDescription;
            if (task != null)
            {
                if(task.TaskOperationCollection == null || task.TaskOperationCollection.Count == 0)
                {
                    WriteTaskDescription(task);
                }
                //Consumer tasks will go into the FieldPlan.txt file
            }
        }

        /// <summary>
        /// Common function to write Task desription line
        /// </summary>
        /// <param name="task"></param>
        private void WriteTaskDescription(Task task)
        {
            // Writes into whichever section the caller selected last, so the same line serves the
            // TaskDescription, FieldPlan and TaskTemplate sections.
            _cardWriter.AddDescription(new DescriptionInfo(task.Tag, task.DisplayName));
        }

        /// <summary>
        /// Common function to write task line
        /// </summary>
        /// <param name="task"></param>
        private void WriteTaskResourceInfo(Task task)
        {
            // 0 is written for each of these when the task has no operator or machine.
            int operatorTag = 0;
            int machineTag = 0;
            int machineTypeTag = 0;

            if (task.Machine != null)
            {
                machineTag = task.Machine.Tag;
                // The machine type comes from the machine itself, so a machine without a
                // MachineType fails here.
                machineTypeTag = task.Machine.MachineType.Tag;    
            }

            if (task.Operator != null)
            {
                operatorTag = task.Operator.Tag;
            }
            
            //Always use Spatial Advanced
            _cardWriter.AddTaskResourceInfo(new TaskResourceInfo(task.Tag, operatorTag, machineTypeTag, machineTag));
            _cardWriter.AddCropTracerInfo(new CropTracerInfo(task.Tag, CropTracer.SpatialAdvanced));

            // Each operation becomes one task plan line through the writer for its category, in
            // collection order.
            foreach (TaskOperation taskOperation in task.TaskOperationCollection)
            {
                switch (taskOperation.OperationCategory)
                {
                    case OperType.Seeding:
                        this.WriteSeedingOperation(taskOperation);
                        break;
                    case OperType.ProductApplication:
                        this.WriteProductApplication(taskOperation);
                        break;
                    case OperType.Harvest:
                        this.WriteHarvestOperation(taskOperation);
                        break;
                    case OperType.Tillage:
                        this.WriteTillageOperation(taskOperation);
                        break;
                    case OperType.Consumer:
                        this.WriteOtherOperation(taskOperation);
                        break;
                    default:
                        // Any other category stops the export with ArgumentOutOfRangeException;
                        // when reached from a reflective call in Flush it arrives wrapped in
                        // TargetInvocationException.
                        throw new ArgumentOutOfRangeException("TaskOperaton's operation category");
                }
            }
        }

        private void WriteSeedingOperation(TaskOperation taskOperation)
        {
            // Builds one task plan line for a seeding operation, with the variety as product and
            // the crop as product type.
            TaskPlanInfo taskPlanInfo = new TaskPlanInfo();
            taskPlanInfo.TaskTagId = taskOperation.Task.Tag;
            taskPlanInfo.OperationCategory = taskOperation.OperationCategory;
            taskPlanInfo.PrescriptionName = String.Empty;
            taskPlanInfo.ProductCategory = ProductCategory.Variety;
            // Without a variety the product tag is 0.
            taskPlanInfo.ProductTagId = taskOperation.CropVariety == null ? 0 : taskOperation.CropVariety.Tag;
            // The crop tag comes from the operation's Crop when set, otherwise from the variety's
            // crop, otherwise 0.
            taskPlanInfo.ProductTypeTagId = taskOperation.Crop != null ? taskOperation.Crop.Tag : (taskOperation.CropVariety != null ? taskOperation.CropVariety.Crop.Tag : 0);
            // RateUnits comes from the rate's source unit and RateTargetUnits from its target
            // unit. The value is converted through a new BaseNumber built from the source value
            // and unit, so the entity's ApplicationRate keeps its own target unit, and Rate ends
            // up in the unit of measure that RateUnits maps back to.
            if (taskOperation.ApplicationRate != null)
            {
                taskPlanInfo.RateUnits = GSxUtilities.RateUnitFromSourceUnitOfMeasure(taskOperation.ApplicationRate.SourceUnitOfMeasure);
                taskPlanInfo.RateTargetUnits = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(taskOperation.ApplicationRate.TargetUnitOfMeasure);
                BaseNumber rate = new BaseNumber(taskOperation.ApplicationRate.SourceValue, taskOperation.ApplicationRate.SourceUnitOfMeasure);
                rate.TargetUnitOfMeasure = GSxUtilities.SourceUnitOfMeasureFromRateUnit(taskPlanInfo.RateUnits);
                taskPlanInfo.Rate = rate.TargetValue;
            }
            // The English-or-metric test reads the depth's target unit before it is reset to
            // millimetres below; after that reset it would always see a metric unit. For example a
            // depth of 2 in targeted in inches gives DepthTargetUnits 1, Depth 50.8 and DepthUnits
            // 0.
            if (taskOperation.TaskDepth != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskDepth.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.DepthTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.DepthTargetUnits = 0;
                }
                taskOperation.TaskDepth.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["mm"];
                taskPlanInfo.Depth = taskOperation.TaskDepth.TargetValue;
                taskPlanInfo.DepthUnits = 0;
            }
            // Area follows the same pattern in hectares: 10 acres targeted in acres gives
            // AreaTargetUnits 1 and an Area of about 4.047.
            if (taskOperation.TaskArea != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlanInfo.Area = taskOperation.TaskArea.TargetValue;
                taskPlanInfo.AreaUnits = 0;
            }
            // Only the first three implements are considered.
            if (taskOperation.TaskImplementCollection != null)
            {
                // Each implement is written with its ImplementType tag and its own tag; slots
                // beyond the list's length stay unset.
                if (taskOperation.TaskImplementCollection.Count >= 1)
                {
                    taskPlanInfo.Implement1 = new ImplementInfo(taskOperation.TaskImplementCollection[0].ImplementType.Tag, taskOperation.TaskImplementCollection[0].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 2)
                {
                    taskPlanInfo.Implement2 = new ImplementInfo(taskOperation.TaskImplementCollection[1].ImplementType.Tag, taskOperation.TaskImplementCollection[1].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 3)
                {
                    taskPlanInfo.Implement3 = new ImplementInfo(taskOperation.TaskImplementCollection[2].ImplementType.Tag, taskOperation.TaskImplementCollection[2].Tag);
                }
            }
            // One line per operation; a task with several operations gets several lines with the
            // same task tag.
            this._cardWriter.AddTaskPlanInfo(taskPlanInfo);
        }

        private void WriteProductApplication(TaskOperation taskOperation)
        {
            TaskPlanInfo taskPlanInfo = new TaskPlanInfo();
            taskPlanInfo.TaskTagId = taskOperation.Task.Tag;
            taskPlanInfo.OperationCategory = taskOperation.OperationCategory;
            taskPlanInfo.PrescriptionName = String.Empty;
            // Product category and tags follow the product's concrete type, with the fertilizer or
            // pesticide type as product type.
            if (taskOperation.Product is Fertilizer)
            {
                taskPlanInfo.ProductCategory = ProductCategory.Fertilizer;
                taskPlanInfo.ProductTagId = taskOperation.Product.Tag;
                taskPlanInfo.ProductTypeTagId = ((Fertilizer)taskOperation.Product).FertilizerType.Tag;
            }
            else if (taskOperation.Product is Pesticide)
            {
                taskPlanInfo.ProductCategory = ProductCategory.Pesticide;
                taskPlanInfo.ProductTagId = taskOperation.Product.Tag;
                taskPlanInfo.ProductTypeTagId = ((Pesticide)taskOperation.Product).PesticideType.Tag;
            }
            else if (taskOperation.Product is TankMix)
            {
                taskPlanInfo.ProductCategory = ProductCategory.TankMix;
                taskPlanInfo.ProductTagId = taskOperation.Product.Tag;
                // A tank mix is written with product type tag 0.
                taskPlanInfo.ProductTypeTagId = 0; //Not used
            }
            else
            {
                // A missing product, or any other kind, is written as category Variety with both
                // tags 0.
                taskPlanInfo.ProductCategory = ProductCategory.Variety;
                taskPlanInfo.ProductTagId = 0;
                taskPlanInfo.ProductTypeTagId = 0;
            }
            // Rate, depth and area follow the same rules as in WriteSeedingOperation, including
            // reading each target unit before depth and area are reset to millimetres and
            // hectares.
            if (taskOperation.ApplicationRate != null)
            {
                taskPlanInfo.RateUnits = GSxUtilities.RateUnitFromSourceUnitOfMeasure(taskOperation.ApplicationRate.SourceUnitOfMeasure);
                taskPlanInfo.RateTargetUnits = GSxUtilities.TargetUnitFromTargetUnitOfMeasure(taskOperation.ApplicationRate.TargetUnitOfMeasure);
                BaseNumber rate = new BaseNumber(taskOperation.ApplicationRate.SourceValue, taskOperation.ApplicationRate.SourceUnitOfMeasure);
                rate.TargetUnitOfMeasure = GSxUtilities.SourceUnitOfMeasureFromRateUnit(taskPlanInfo.RateUnits);
                taskPlanInfo.Rate = rate.TargetValue;
            }
            if (taskOperation.TaskDepth != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskDepth.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.DepthTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.DepthTargetUnits = 0;
                }
                taskOperation.TaskDepth.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["mm"];
                taskPlanInfo.Depth = taskOperation.TaskDepth.TargetValue;
                taskPlanInfo.DepthUnits = 0;
            }
            if (taskOperation.TaskArea != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlanInfo.Area = taskOperation.TaskArea.TargetValue;
                taskPlanInfo.AreaUnits = 0;
            }
            // Up to three implements, handled exactly as in seeding.
            if (taskOperation.TaskImplementCollection != null)
            {
                if (taskOperation.TaskImplementCollection.Count >= 1)
                {
                    taskPlanInfo.Implement1 = new ImplementInfo(taskOperation.TaskImplementCollection[0].ImplementType.Tag, taskOperation.TaskImplementCollection[0].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 2)
                {
                    taskPlanInfo.Implement2 = new ImplementInfo(taskOperation.TaskImplementCollection[1].ImplementType.Tag, taskOperation.TaskImplementCollection[1].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 3)
                {
                    taskPlanInfo.Implement3 = new ImplementInfo(taskOperation.TaskImplementCollection[2].ImplementType.Tag, taskOperation.TaskImplementCollection[2].Tag);
                }
            }
            this._cardWriter.AddTaskPlanInfo(taskPlanInfo);
        }

        private void WriteHarvestOperation(TaskOperation taskOperation)
        {
            TaskPlanInfo taskPlanInfo = new TaskPlanInfo();
            taskPlanInfo.TaskTagId = taskOperation.Task.Tag;
            taskPlanInfo.OperationCategory = taskOperation.OperationCategory;
            taskPlanInfo.PrescriptionName = String.Empty;
            // Harvest lines carry the crop and variety as seeding does, but rate and depth are
            // always written as zero with default units; only area and implements come from the
            // operation.
            taskPlanInfo.ProductCategory = ProductCategory.Variety;
            taskPlanInfo.ProductTagId = taskOperation.CropVariety == null ? 0 : taskOperation.CropVariety.Tag;
            taskPlanInfo.ProductTypeTagId = taskOperation.Crop != null ? taskOperation.Crop.Tag : (taskOperation.CropVariety != null ? taskOperation.CropVariety.Crop.Tag : 0);
            taskPlanInfo.Rate = 0;
            taskPlanInfo.RateUnits = RateUnit.Default;
            taskPlanInfo.RateTargetUnits = TargetUnit.Default;
            taskPlanInfo.Depth = 0;
            taskPlanInfo.DepthUnits = 0;
            taskPlanInfo.DepthTargetUnits = 0;
            // Area is recorded and converted to hectares as in seeding.
            if (taskOperation.TaskArea != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlanInfo.Area = taskOperation.TaskArea.TargetValue;
                taskPlanInfo.AreaUnits = 0;
            }
            if (taskOperation.TaskImplementCollection != null)
            {
                if (taskOperation.TaskImplementCollection.Count >= 1)
                {
                    taskPlanInfo.Implement1 = new ImplementInfo(taskOperation.TaskImplementCollection[0].ImplementType.Tag, taskOperation.TaskImplementCollection[0].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 2)
                {
                    taskPlanInfo.Implement2 = new ImplementInfo(taskOperation.TaskImplementCollection[1].ImplementType.Tag, taskOperation.TaskImplementCollection[1].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 3)
                {
                    taskPlanInfo.Implement3 = new ImplementInfo(taskOperation.TaskImplementCollection[2].ImplementType.Tag, taskOperation.TaskImplementCollection[2].Tag);
                }
            }
            this._cardWriter.AddTaskPlanInfo(taskPlanInfo);
        }

        private void WriteTillageOperation(TaskOperation taskOperation)
        {
            TaskPlanInfo taskPlanInfo = new TaskPlanInfo();
            taskPlanInfo.TaskTagId = taskOperation.Task.Tag;
            taskPlanInfo.OperationCategory = taskOperation.OperationCategory;
            taskPlanInfo.PrescriptionName = String.Empty;
            taskPlanInfo.ProductCategory = ProductCategory.Variety;
            // The tillage tag takes the product slot with no product type; rate is zero, while
            // depth and area come from the operation as in seeding.
            taskPlanInfo.ProductTagId = taskOperation.Tillage == null ? 0 : taskOperation.Tillage.Tag;
            taskPlanInfo.ProductTypeTagId = 0;
            taskPlanInfo.Rate = 0;
            taskPlanInfo.RateUnits = RateUnit.Default;
            taskPlanInfo.RateTargetUnits = TargetUnit.Default;
            if (taskOperation.TaskDepth != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskDepth.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.DepthTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.DepthTargetUnits = 0;
                }
                taskOperation.TaskDepth.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["mm"];
                taskPlanInfo.Depth = taskOperation.TaskDepth.TargetValue;
                taskPlanInfo.DepthUnits = 0;
            }
            if (taskOperation.TaskArea != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlanInfo.Area = taskOperation.TaskArea.TargetValue;
                taskPlanInfo.AreaUnits = 0;
            }
            if (taskOperation.TaskImplementCollection != null)
            {
                if (taskOperation.TaskImplementCollection.Count >= 1)
                {
                    taskPlanInfo.Implement1 = new ImplementInfo(taskOperation.TaskImplementCollection[0].ImplementType.Tag, taskOperation.TaskImplementCollection[0].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 2)
                {
                    taskPlanInfo.Implement2 = new ImplementInfo(taskOperation.TaskImplementCollection[1].ImplementType.Tag, taskOperation.TaskImplementCollection[1].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 3)
                {
                    taskPlanInfo.Implement3 = new ImplementInfo(taskOperation.TaskImplementCollection[2].ImplementType.Tag, taskOperation.TaskImplementCollection[2].Tag);
                }
            }
            this._cardWriter.AddTaskPlanInfo(taskPlanInfo);
        }

        private void WriteOtherOperation(TaskOperation taskOperation)
        {
            TaskPlanInfo taskPlanInfo = new TaskPlanInfo();
            taskPlanInfo.TaskTagId = taskOperation.Task.Tag;
            taskPlanInfo.OperationCategory = taskOperation.OperationCategory;
            taskPlanInfo.PrescriptionName = String.Empty;
            taskPlanInfo.ProductCategory = ProductCategory.Variety;
            // The product slot holds the tag of the other operation's type rather than of the
            // operation itself, so OtherOperationType must be set whenever OtherOperation is.
            taskPlanInfo.ProductTagId = taskOperation.OtherOperation == null ? 0 : taskOperation.OtherOperation.OtherOperationType.Tag;
            taskPlanInfo.ProductTypeTagId = 0;
            // Rate and depth are zero with default units; only area and implements vary.
            taskPlanInfo.Rate = 0;
            taskPlanInfo.RateUnits = RateUnit.Default;
            taskPlanInfo.RateTargetUnits = TargetUnit.Default;
            taskPlanInfo.Depth = 0;
            taskPlanInfo.DepthUnits = 0;
            taskPlanInfo.DepthTargetUnits = 0;
            if (taskOperation.TaskArea != null)
            {
                //Ignoring source value/source unit until the conversion System is available
                if (taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(UnitSystemManager.Instance.UnitOfMeasureSystems["umsEnglish"]))
                {
                    taskPlanInfo.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlanInfo.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlanInfo.Area = taskOperation.TaskArea.TargetValue;
                taskPlanInfo.AreaUnits = 0;
            }
            if (taskOperation.TaskImplementCollection != null)
            {
                if (taskOperation.TaskImplementCollection.Count >= 1)
                {
                    taskPlanInfo.Implement1 = new ImplementInfo(taskOperation.TaskImplementCollection[0].ImplementType.Tag, taskOperation.TaskImplementCollection[0].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 2)
                {
                    taskPlanInfo.Implement2 = new ImplementInfo(taskOperation.TaskImplementCollection[1].ImplementType.Tag, taskOperation.TaskImplementCollection[1].Tag);
                }
                if (taskOperation.TaskImplementCollection.Count >= 3)
                {
                    taskPlanInfo.Implement3 = new ImplementInfo(taskOperation.TaskImplementCollection[2].ImplementType.Tag, taskOperation.TaskImplementCollection[2].Tag);
                }
            }
            this._cardWriter.AddTaskPlanInfo(taskPlanInfo);
        }

        #region Helper Methods
        /// <summary>
        /// Create the Dictionary and array of product broken up to smaller lists
        /// </summary>
        private void Initialize()
        {
            // A new SetupData on every Open, so nothing written by an earlier export carries over
            // into this one.
            _cardWriter = new SetupData();

            // Lists are cleared rather than replaced, keeping the same instances that _domainTable
            // receives below.
            _clientList.Clear();
            _cropList.Clear();
            _productList.Clear();
            _pestTypeList.Clear();
            _contractorList.Clear();
            _contractList.Clear();
            _identityPreservedList.Clear();
            _operatorList.Clear();
            _machineTypeList.Clear();
            _implementTypeList.Clear();
            _tillageList.Clear();
            _tillagePracticeList.Clear();
            _otherOperationTypeList.Clear();
            _pesticideTypeList.Clear();
            _fertilizerTypeList.Clear();
            _carrierList.Clear();
            _destinationList.Clear();
            _soilConditionList.Clear();
            _taskList.Clear();
            _taskTemplateList.Clear();
            _undefinedFlagList.Clear();
            _moduleIDList.Clear();

            // Every bucket type that a writer handles is registered here, and WriteEntityStart
            // ignores all other types. Each type in the method table below is also a key here, so
            // every lookup in Flush finds a list.
            _domainTable.Clear();
            _domainTable.Add(typeof(RallaRia.EIC.Models.GSx.Export.Client), _clientList);
            _domainTable.Add(typeof(RallaRia.EIC.Models.GSx.Export.Crop), _cropList);
            _domainTable.Add(typeof(RallaRia.EIC.Models.GSx.Export.Product), _productList);
            _domainTable.Add(typeof(RallaRia.EIC.Models.GSx.Export.PestType), _pestTypeList);
            _domainTable.Add(typeof(Contractor), _contractorList);
            _domainTable.Add(typeof(Contract), _contractList);
            _domainTable.Add(typeof(IdentityPreserved), _identityPreservedList);
            _domainTable.Add(typeof(Operator), _operatorList);
            _domainTable.Add(typeof(MachineType), _machineTypeList);
            _domainTable.Add(typeof(ImplementType), _implementTypeList);
            _domainTable.Add(typeof(Tillage), _tillageList);
            _domainTable.Add(typeof(TillagePractice), _tillagePracticeList);
            _domainTable.Add(typeof(OtherOperationType), _otherOperationTypeList);
            _domainTable.Add(typeof(PesticideType), _pesticideTypeList);
            _domainTable.Add(typeof(FertilizerType), _fertilizerTypeList);
            _domainTable.Add(typeof(Carrier), _carrierList);
            _domainTable.Add(typeof(Destination), _destinationList);
            _domainTable.Add(typeof(SoilCondition), _soilConditionList);
            _domainTable.Add(typeof(RallaRia.EIC.Models.GSx.Export.Task), _taskList);
            _domainTable.Add(typeof(TaskTemplate), _taskTemplateList);
            _domainTable.Add(typeof(UndefinedFlag), _undefinedFlagList);
            _domainTable.Add(typeof(ModuleID), _moduleIDList);

            // Table positions are significant, don't modify!
            _methodTable.Clear();
            // Inserting at consecutive indexes into the cleared list builds it in this order.
            // Client must stay at index 0; after it, carriers and the fertilizer and pesticide
            // types come before the products that refer to them, UndefinedFlag comes before
            // PestType in their shared section, and operators, machines and implements come before
            // the templates and tasks that name them.
            _methodTable.Insert(0, new EntityMethodInfo("WriteClientEntity", typeof(RallaRia.EIC.Models.GSx.Export.Client)));
            _methodTable.Insert(1, new EntityMethodInfo("WriteCropEntity", typeof(Crop)));
            _methodTable.Insert(2, new EntityMethodInfo("WriteCarrierEntity", typeof(Carrier)));
            _methodTable.Insert(3, new EntityMethodInfo("WriteFertilizerTypeEntity", typeof(FertilizerType)));
            _methodTable.Insert(4, new EntityMethodInfo("WritePesticideTypeEntity", typeof(PesticideType)));
            _methodTable.Insert(5, new EntityMethodInfo("WriteProductEntity", typeof(Product)));
            _methodTable.Insert(6, new EntityMethodInfo("WriteUndefinedFlagEntity", typeof(UndefinedFlag)));
            _methodTable.Insert(7, new EntityMethodInfo("WritePestTypeEntity", typeof(PestType)));
            _methodTable.Insert(8, new EntityMethodInfo("WriteContractorEntity", typeof(Contractor)));
            _methodTable.Insert(9, new EntityMethodInfo("WriteContractEntity", typeof(Contract)));
            _methodTable.Insert(10, new EntityMethodInfo("WriteIdentityPreservedEntity", typeof(IdentityPreserved)));
            _methodTable.Insert(11, new EntityMethodInfo("WriteOperatorEntity", typeof(Operator)));
            _methodTable.Insert(12, new EntityMethodInfo("WriteMachineTypeEntity", typeof(MachineType)));
            _methodTable.Insert(13, new EntityMethodInfo("WriteImplementTypeEntity", typeof(ImplementType)));
            _methodTable.Insert(14, new EntityMethodInfo("WriteTillageEntity", typeof(RallaRia.EIC.Models.GSx.Export.Tillage)));
            _methodTable.Insert(15, new EntityMethodInfo("WriteTillagePracticeEntity", typeof(TillagePractice)));
            _methodTable.Insert(16, new EntityMethodInfo("WriteOtherOperationTypeEntity", typeof(OtherOperationType)));
            _methodTable.Insert(17, new EntityMethodInfo("WriteDestinationEntity", typeof(Destination)));
            _methodTable.Insert(18, new EntityMethodInfo("WriteSoilConditionEntity", typeof(SoilCondition)));
            _methodTable.Insert(19, new EntityMethodInfo("WriteTaskTemplateEntity", typeof(TaskTemplate)));
            _methodTable.Insert(20, new EntityMethodInfo("WriteTaskEntity", typeof(RallaRia.EIC.Models.GSx.Export.Task)));
            _methodTable.Insert(21, new EntityMethodInfo("WriteModuleIDEntity", typeof(ModuleID)));
        }

        private static string GetAppPath()
        {
            // Uses the directory of the process's entry executable, not of this library, so the
            // staging folder sits beside whatever program hosts the export.
            return System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
        #endregion
    }
}
