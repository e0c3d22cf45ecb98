/*
 * Collects entities one at a time, groups them by bucket type, and on Flush writes them through a
 * SetupData card writer in the fixed order of a GSS legacy setup-card export. Open must run first:
 * Initialize creates a new SetupData, empties and re-registers the per-type lists in domainTable,
 * and fills methodTable with the ordered writer-method names. WriteEntityStart only buffers
 * entities. Flush writes the client list, then, for each client, that client's farm and field
 * data, followed by every other bucket, each replayed by reflection. In multi-client mode with a
 * removable card path, output is staged beside the entry assembly and copied to the card
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using RallaRia.UnitSystem;
using RallaRia.EIC.SaveToCard;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.Exceptions;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Export;
using Client = RallaRia.EIC.Models.GSx.Export.Client;

namespace RallaRia.EIC.ModelsImpl.GSx.GSS
{
    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another application domain reach an instance
    /// by reference rather than by a serialized copy.
    /// </summary>
    public class GSSWriter : MarshalByRefObject, IWriter
    {
        #region Entity Method Info

        /// <summary>
        /// Pairs the name of a private writer method with the entity type whose bucket that method
        /// consumes. Flush looks the bucket up by Type and calls the method by Method through
        /// reflection, so the name must match a non-public instance method of GSSWriter exactly.
        /// </summary>
        internal class EntityMethodInfo
        {
            private string method = string.Empty;
            private Type type = null;

            public EntityMethodInfo( string methodName, Type type )
            {
                // An empty name is rejected just like a null one, and both cases go through
                // ExceptionManager.Throw before any field is assigned.
                if( string.IsNullOrEmpty( methodName ) )
                {
                    ExceptionManager.Throw( new ArgumentNullException( "methodName\t" ) );
                }
                if( type == null )
                {
                    ExceptionManager.Throw( new ArgumentNullException( "type" ) );
                }
                method = methodName;
                this.type = type;
            }

            public string Method
            {
                get
                {
                    return method;
                }
            }

            public Type Type
            {
                get
                {
                    return type;
                }
            }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Maps each registered bucket type to the list that collects its entities. The values are
        /// the same list objects as the typed fields below, so an entity added through domainTable
        /// lands in the matching field. Initialize rebuilds this map on every Open.
        /// </summary>
        Dictionary<Type, IList> domainTable = new Dictionary< Type, IList >( 25 );

        /// <summary>
        /// The position in this list is the write order used by Flush. Index 0 must be the Client
        /// entry, because Flush reads the client bucket from methodTable[0].Type and starts its
        /// per-client replay loop at index 1.
        /// </summary>
        List<EntityMethodInfo> methodTable = new List<EntityMethodInfo>( 25 );

        /// <summary>
        /// Supplies the CardFormat, CardPath, DebugLogging, TextLogging and LoggingFileName values
        /// read in Open; Flush reads CardPath again when copying staged output.
        /// </summary>
        Parameters parameters = null;

        /// <summary>
        /// One bucket per registered entity type. Initialize clears each list and registers it in
        /// domainTable under its type.
        /// </summary>
        List<Client> clientList = new List<Client>( );
        List<Crop> cropList = new List<Crop>( );
        List<Product> productList = new List<Product>( );
        List<PestType> pestTypeList = new List< PestType >( );
        List<Contractor> contractorList = new List<Contractor>( );
        List<Contract> contractList = new List<Contract>( );
        List<IdentityPreserved> identityPreservedList = new List<IdentityPreserved>( );
        List<Operator> operatorList = new List<Operator>( );
        List<MachineType> machineTypeList = new List<MachineType>( );
        List<ImplementType> implementTypeList = new List<ImplementType>( );
        List<Tillage> tillageList = new List<Tillage>( );
        List<TillagePractice> tillagePracticeList = new List<TillagePractice>( );
        List<OtherOperationType> otherOperationTypeList = new List<OtherOperationType>( );
        List<PesticideType> pesticideTypeList = new List<PesticideType>( );
        List<FertilizerType> fertilizerTypeList = new List<FertilizerType>( );
        List<Carrier> carrierList = new List<Carrier>( );
        List<Destination> destinationList = new List<Destination>( );
        List<SoilCondition> soilConditionList = new List<SoilCondition>( );
        List<Task> taskList = new List<Task>( );
        List<TaskTemplate> taskTemplateList = new List<TaskTemplate>( );
        List<UndefinedFlag> undefinedFlagList = new List<UndefinedFlag>( );
        List<ModuleID> moduleIDList = new List<ModuleID>( );

        /// <summary>
        /// Set by WriteProductEntity whenever a TankMix is written. Flush resets it to false at the
        /// start of each client's pass and reads it at the end of that pass.
        /// </summary>
        bool tankMixProcessed = false;

        /// <summary>
        /// Created only in Initialize, so it stays null until Open has run. Close, Flush and every
        /// writer method use it.
        /// </summary>
        SetupData cardWriter = null;

        /// <summary>
        /// multiClientMode is true when CardFormat equals "MultiClient", ignoring case.
        /// cardDriveSelected can only become true in that mode, when CardPath names a removable
        /// drive root. Flush copies staged output to the card only when both are true.
        /// </summary>
        bool multiClientMode = false;
        bool cardDriveSelected = false;

        #endregion

        #region Constructors
        /// <summary>
        /// Only keeps the parameters. No writer, bucket or method table exists until Open calls
        /// Initialize.
        /// </summary>
        public GSSWriter( Parameters parameters )
        {
            this.parameters = parameters;
        }
        #endregion

        /// <summary>
        /// Returns the same Parameters instance given to the constructor.
        /// </summary>
        public Parameters Parameters
        {
            get
            {
                return parameters;
            }
        }

        /// <summary>
        /// Accepts only IBucketItem instances; anything else, null included, is reported as an
        /// ArgumentNullException. Nothing is written here: the entity is just appended to its
        /// bucket for Flush to process.
        /// </summary>
        public void WriteEntityStart( object entity )
        {
            if( !( entity is IBucketItem ) )
            {
                ExceptionManager.Throw( new ArgumentNullException( "entity" ) );
            }

            IBucketItem bucketItem = (IBucketItem)entity;
            // The dictionary matches on exact Type equality, so the value from GetBucketType must
            // be one of the types registered in Initialize. An entity with any other bucket type
            // is dropped without error.
            if( domainTable.ContainsKey( bucketItem.GetBucketType( ) ) )
            {
                domainTable[ bucketItem.GetBucketType( ) ].Add( entity );
            }
        }

        /// <summary>
        /// Has nothing to close, because each entity is stored whole in WriteEntityStart.
        /// </summary>
        public void WriteEntityEnd()
        {
        }

        /// <summary>
        /// Returns false for every attribute name, since this writer takes whole entities and never
        /// writes individual attributes.
        /// </summary>
        public bool WriteEntityAttribute( string name )
        {
            return false;
        }

        /// <summary>
        /// Requires Open to have run first, because cardWriter is created only there.
        /// </summary>
        public void Close()
        {
            cardWriter.Close();
        }

        /// <summary>
        /// Resets all state through Initialize, then chooses where SetupData writes. There are
        /// three cases: single-client writes to CardPath; multi-client on a removable drive writes
        /// to a staging folder beside the entry assembly; multi-client on any other path writes to
        /// CardPath. The logging options are applied after the writer is opened.
        /// </summary>
        public void Open( GSxStream stream )
        {
            Initialize();
            
            // The compare is case-insensitive with the invariant culture, so "multiclient" also
            // enables the mode. The parameter value is cast to string, so CardFormat must hold a
            // string.
            multiClientMode = 0 == string.Compare( "MultiClient", (string)parameters[ "CardFormat" ].Value, true, CultureInfo.InvariantCulture );

            if( multiClientMode )
            {
                String path = (string)parameters[ "CardPath" ].Value;

                // Searches for a drive whose root name equals CardPath, ignoring case. For
                // example, CardPath "E:\" matches drive name "E:\", but "E:" or "E:\cards" match
                // nothing, which leaves findDrive as Unknown and selects direct writing.
                DriveInfo[] drives = DriveInfo.GetDrives();
                DriveType findDrive = DriveType.Unknown;

                foreach (DriveInfo foundDrive in drives)
                {
                    if (string.Compare(foundDrive.Name, path, true, CultureInfo.CurrentCulture) == 0)
                    {
                        findDrive = foundDrive.DriveType;
                    }
                }

                // Only a removable drive triggers staging. Fixed, network and unmatched paths are
                // written to directly.
                cardDriveSelected = findDrive == DriveType.Removable;

                if( cardDriveSelected )
                {
                    // Check if directory exist in app folder before creating it
                    string directory = Path.Combine(GetAppPath(), @"temp\LegacyExport");
                    // The staging path must equal the one Flush builds, because Flush copies from
                    // that same folder and then deletes it.
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    // Both context paths point at the staging folder. Flush later copies this
                    // folder's contents to CardPath.
                    cardWriter.Open(new SetupDataContext(directory, directory));
                }
                else
                {
                    // Multi-client output to a non-removable path goes straight to CardPath, with
                    // no staging and no later copy.
                    cardWriter.Open(new SetupDataContext((String)parameters["CardPath"].Value, (String)parameters["CardPath"].Value));
                }
            }
            else
            {
                // Single-client mode always writes directly to CardPath, whatever drive type it is
                // on.
                cardWriter.Open( new SetupDataContext( (string)parameters[ "CardPath" ].Value, (string)parameters[ "CardPath" ].Value ) );
            }
            
            // set logging options
            cardWriter.DebugLogging = Convert.ToBoolean(parameters["DebugLogging"].Value);
            // Convert.ToBoolean accepts a bool or the strings "True" and "False" in any case. It
            // returns false for null and throws FormatException for any other string.
            cardWriter.TextLogging = Convert.ToBoolean(parameters["TextLogging"].Value);
            cardWriter.LogFileName = (String)parameters["LoggingFileName"].Value;
            // Copies the mode onto the writer. WriteClientsFile reads it back from cardWriter to
            // choose each client's directory entry.
            cardWriter.MultiClientMode = multiClientMode;
        }

        /// <summary>
        /// Requires Open first. The clients file is written once. Then, for each client,
        /// WriteClientEntity sets cardWriter.ClientId and writes that client's tree, after which
        /// every methodTable entry from index 1 onward is replayed in order. As a result, the
        /// shared buckets (crops, products, flags and so on) are written again under each client:
        /// with three clients, every crop is written three times.
        /// </summary>
        public void Flush()
        {
            // In this method all the entities stored in the bucket brigade are
            // written to the file based on the order in which it needs to go in the
            // GSS legacy export style format.

            int index = 0;
            IList entities = null;

            // add client file 
            List<Client> clientList = (List<Client>) domainTable[ methodTable[ 0 ].Type ];

            // With no clients collected, WriteClientsFile only switches file types and the loop
            // below never runs, so no other bucket is written at all.
            WriteClientsFile( clientList );
                       
            // add remaining files
            foreach( Client client in clientList )
            {
                WriteClientEntity( client );
                // Resetting the flag here means the check after the inner loop reflects only the
                // products written for this client.
                tankMixProcessed = false;

                // Starts at 1 because the Client entry at index 0 was handled by the direct
                // WriteClientEntity call.
                for( index = 1; index < methodTable.Count; index++ )
                {
                    entities = domainTable[ methodTable[ index ].Type ];

                    if( entities.Count > 0 )
                    {
                        // Each entity is passed as the single argument to the named non-public
                        // instance method. If the name doesn't match a method, InvokeMember throws
                        // MissingMethodException. The entity's runtime type must also fit the
                        // method's parameter type.
                        foreach ( object entity in entities )
                        {
                            typeof( GSSWriter ).InvokeMember( methodTable[ index ].Method, BindingFlags.InvokeMethod |
                                                                BindingFlags.Instance | BindingFlags.NonPublic,
                                                                null, this, new Object[ ] { entity }
                                                                );
                        }
                    }
                    else
                    {
                        // An empty bucket still gets one call with null. Every writer in
                        // methodTable except WriteProductEntity sets its SetupFileType before its
                        // null check, so the file type is selected even with no rows.
                        // WritePestTypeEntity writes its six default flags for null, and
                        // WriteUndefinedFlagEntity sets its default string.
                        typeof(GSSWriter).InvokeMember(methodTable[index].Method, BindingFlags.InvokeMethod |
                            BindingFlags.Instance | BindingFlags.NonPublic,
                            null, this, new Object[] { null }
                        );
                    }
                }

                // When this client's pass wrote no TankMix, the writer is switched to
                // TankProductsSetup before the switch to ProductSetup. When a TankMix was written,
                // only the switch to ProductSetup happens. Either way, each client pass ends with
                // ProductSetup selected.
                if( !tankMixProcessed )
                {
                    cardWriter.SetupFileType = SetupFileType.TankProductsSetup;
                }
                cardWriter.SetupFileType = SetupFileType.ProductSetup;
            }
        
            // Staged output exists only in this combination, so only then is it copied to CardPath
            // and the staging folder removed.
            if( multiClientMode && cardDriveSelected )
            {
                string outputPath = Path.Combine( GetAppPath( ), @"temp\LegacyExport" );
                string exportPath = (string) parameters[ "CardPath" ].Value;
                CopyDirectoryContents(outputPath, exportPath);
            
                if (Directory.Exists(outputPath))
                {
                    // The recursive delete empties the staging folder, so a later export starts
                    // with no files from this one.
                    Directory.Delete(outputPath, true);
                }
            }
        }
        /// <summary>
        /// Copies every file and subfolder under sourcePath into destinationPath, overwriting files
        /// that already exist. For example, a source holding a.txt and CL00001A\x.dat, copied to
        /// "E:\", produces E:\a.txt and E:\CL00001A\x.dat. destinationPath must be non-empty, since
        /// its last character is read.
        /// </summary>
        private static void CopyDirectoryContents(string sourcePath, string destinationPath)
        {
            // This method recursively copies content from the orignal path, sourcePath,
            // to a new intended path, destinationPath. All files under the root path
            // sourcePath are copied, as well as any child folders and their child files.

            // This is done to copy all files from LegacyExport to the micro card.

            string[] sourceFolder = null;

            // The separator is appended so that file names can be joined by plain concatenation:
            // "E:\cards" becomes "E:\cards\" before "a.txt" is added.
            if (destinationPath[destinationPath.Length - 1] != Path.DirectorySeparatorChar)
            {
                destinationPath += Path.DirectorySeparatorChar;
            }
            // Creates the destination folder, including any missing parents, before entries are
            // copied into it.
            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(destinationPath);
            }
            // GetFileSystemEntries returns both files and subfolders as full paths; the loop below
            // tells them apart.
            sourceFolder = Directory.GetFileSystemEntries( sourcePath );
            for( int source = 0; source < sourceFolder.Length; source++ )
            {
                // Subfolders recurse with their own name appended to the destination. Everything
                // else is copied as a file.
                if( Directory.Exists( sourceFolder[ source ] ) )
                {
                    CopyDirectoryContents( sourceFolder[ source ],
                                           destinationPath + Path.GetFileName( sourceFolder[ source ] )
                                         );
                }
                else
                {
                    // The overwrite flag replaces any same-named file already at the destination.
                    File.Copy( sourceFolder[ source ],
                               destinationPath + Path.GetFileName( sourceFolder[ source ] ), true
                             );                    
                }
            }
        }
        #region Client Methods
        
        /// <summary>
        /// Writes one description row and one ClientInfo row per client under ClientSetup. In
        /// multi-client mode, the directory is "\CL" followed by the tag as six uppercase hex
        /// digits, so tag 26 becomes "\CL00001A". In single-client mode, every client maps to "\".
        /// The method ends with ProductSetup selected.
        /// </summary>
        private void WriteClientsFile( List<Client> entities )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.ClientSetup;

            foreach( Client client in entities )
            {
                // Each client's description row is keyed by its tag and carries its display name.
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( client.Tag, client.DisplayName ) );
                if( cardWriter.MultiClientMode )
                {
                    // The X6 format zero-pads to six hex digits. Tags above 0xFFFFFF produce more
                    // digits rather than being cut short.
                    cardWriter.AddClientInfo( new ClientInfo( client.Tag, string.Format( "\\CL{0:X6}", client.Tag ) ) );
                }
                else
                {
                    // In single-client mode, all clients share the root directory entry.
                    cardWriter.AddClientInfo( new ClientInfo( client.Tag, "\\" ) );
                }
            }

            // Leaves ProductSetup selected, so the state after this call is the same as at the end
            // of each client pass in Flush.
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.ProductSetup;
        }

        /// <summary>
        /// Sets ClientId first, so every later row belongs to this client. It then walks the farm
        /// and field tree three times: FarmSetup for descriptions and areas, FieldLocator for
        /// bounding boxes, and FieldPlan for planned tasks. A null collection at any level skips
        /// that branch.
        /// </summary>
        private void WriteClientEntity( Client client )
        {
            // Required for Client Setup file
            cardWriter.ClientId = client.Tag;
            // Farm setup file with field areas
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.FarmSetup;
            // A client without a farm collection writes no farm rows, but the three setup file
            // types are still selected in turn.
            if( client.FarmCollection != null )
            {
                foreach( Farm farm in client.FarmCollection )
                {
                    cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( farm.Tag, farm.DisplayName ) );
                    if( farm.FieldCollection != null )
                    {
                        foreach( Field field in farm.FieldCollection )
                        {
                            // Fields are secondary descriptions keyed by the owning farm's tag
                            // plus the field's own tag.
                            cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( farm.Tag, field.Tag, field.DisplayName ) );

                            // The target unit is set before TargetValue is read, so the card
                            // always receives hectares whatever the source unit; a 10 acre field,
                            // for example, is written as about 4.05.
                            field.FieldArea.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "ha" ];

                            cardWriter.AddFieldArea( new FieldAreaInfo( farm.Tag, field.Tag, field.FieldArea.TargetValue ) );
                        }
                    }
                }
            }
            //Field locator file
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.FieldLocator;
            // This second pass repeats the same farm and field walk, this time for locator rows
            // only.
            if( client.FarmCollection != null )
            {
                foreach( Farm farm in client.FarmCollection )
                {
                    if( farm.FieldCollection != null )
                    {
                        foreach( Field field in farm.FieldCollection )
                        {
                            // Fields without a locator are skipped. All four bounds are converted
                            // to the same unit before their values are read.
                            if( field.FieldLocator != null )
                            {
                                // Looked up once per field; the same unit object is used for all
                                // four bounds.
                                RallaRia.UnitSystem.UnitOfMeasure targetUnit = UnitSystemManager.Instance.UnitOfMeasures[ "arcdeg" ];

                                field.FieldLocator.MinLongitude.TargetUnitOfMeasure = targetUnit;
                                field.FieldLocator.MaxLongitude.TargetUnitOfMeasure = targetUnit;
                                field.FieldLocator.MinLatitude.TargetUnitOfMeasure = targetUnit;
                                field.FieldLocator.MaxLatitude.TargetUnitOfMeasure = targetUnit;

                                // The arguments run min and max longitude, then min and max
                                // latitude, each as a converted target value.
                                cardWriter.AddFieldLocator( new FieldLocatorInfo( farm.Tag, field.Tag,
                                                                                  field.FieldLocator.MinLongitude.TargetValue,
                                                                                  field.FieldLocator.MaxLongitude.TargetValue,
                                                                                  field.FieldLocator.MinLatitude.TargetValue,
                                                                                  field.FieldLocator.MaxLatitude.TargetValue
                                                                                )
                                                          );
                            }
                        }
                    }
                }
            }
            //Field plan file.
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.FieldPlan;

            // This third pass writes one plan row per task, plus that task's description and
            // resource rows, all under FieldPlan.
            if( client.FarmCollection != null )
            {
                foreach( Farm farm in client.FarmCollection )
                {
                    if( farm.FieldCollection != null )
                    {
                        foreach( Field field in farm.FieldCollection )
                        {
                            // Plans and tasks are skipped when their collection is null or empty.
                            if( field.FieldPlanCollection != null && field.FieldPlanCollection.Count > 0 )
                            {
                                foreach( FieldPlan fieldPlan in field.FieldPlanCollection )
                                {
                                    if( fieldPlan.TaskCollection != null && fieldPlan.TaskCollection.Count > 0 )
                                    {
                                        foreach( Task task in fieldPlan.TaskCollection )
                                        {
                                            // Links the task tag to its farm and field. A task
                                            // listed in two plans, or on two fields, is written
                                            // once for each occurrence.
                                            cardWriter.AddFieldPlanInfo( new RallaRia.EIC.SaveToCard.FieldPlanInfo( task.Tag,
                                                                                                                     farm.Tag,
                                                                                                                     field.Tag
                                                                                                                    )
                                                                        );
                                            // The description must come before the resource and
                                            // plan rows written next, all under the FieldPlan file
                                            // type selected above.
                                            WriteTaskDescription( task );
                                            WriteTaskResourceInfo( task );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Crop Entity

        /// <summary>
        /// For a null crop, only CropDescription is selected. Otherwise the method writes the
        /// crop's description and CropInfo, then each variety with its lots, then switches to
        /// CropGrowthStage for the growth-stage rows.
        /// </summary>
        private void WriteCropEntity( Crop crop )
        {
            // Crop setup file.
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.CropDescription;

            // Everything below depends on the crop, including the growth-stage switch, so a null
            // crop leaves CropDescription selected.
            if( crop != null )
            {
                // --- Start Crop Setup file ---
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( crop.Tag, crop.DisplayName ) );

                // These defaults of 0 are written when the crop has no standard weight or no
                // standard moisture.
                double targetCropWeightValue = 0;
                double targetStdMoistureValue = 0;

                // The weight's source unit type decides the output unit: a per-bale weight becomes
                // lb/bale, and any other unit type is converted to lb/bu before TargetValue is
                // read.
                if( crop.StdCropWeight != null )
                {
                    // This block of code will handle the different cases of 
                    // Bale crops vs Non Bale crops.
                    if( crop.StdCropWeight.SourceUnitOfMeasure.UnitType == UnitSystemManager.Instance.UnitTypes[ "utMassPerBale" ] )
                    {
                        // Desired Target unit for Bale Crops is lb/bale.
                        crop.StdCropWeight.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "lb1bale-1" ];
                    }
                    else
                    {
                        // Desired Target unit for non bale crops is lb/bu.
                        crop.StdCropWeight.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "lb1bu-1" ];
                    }
                    // extract target value after conversion from provided source
                    targetCropWeightValue = crop.StdCropWeight.TargetValue;
                }

                // Moisture is converted to percent before its value is read.
                if( crop.StdMoisture != null )
                {
                    crop.StdMoisture.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "prcnt" ];
                    targetStdMoistureValue = crop.StdMoisture.TargetValue;
                }

                cardWriter.AddCropInfo( new CropInfo( crop.Tag, CropCategory.Crop,
                                                      targetCropWeightValue,
                                                      targetStdMoistureValue
                                                    )
                                      );

                // Varieties are secondary descriptions keyed by the crop tag, each followed by its
                // VarietyInfo and lot rows.
                if( crop.CropVarietyCollection != null && crop.CropVarietyCollection.Count > 0 )
                {
                    foreach( CropVariety cropVariety in crop.CropVarietyCollection )
                    {
                        cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( crop.Tag, cropVariety.Tag, cropVariety.DisplayName ) );

                        // Default values for this file.
                        double seedWeight = 0;

                        // Seed weight is converted to kg per thousand seeds, and stays 0 when the
                        // variety has no value.
                        if( cropVariety.WeightPer1000Seed != null )
                        {
                            RallaRia.UnitSystem.UnitOfMeasure targetSeedWeight = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "kg1thndSeeds-1" ];
                            cropVariety.WeightPer1000Seed.TargetUnitOfMeasure = targetSeedWeight;
                            seedWeight = cropVariety.WeightPer1000Seed.TargetValue;
                        }

                        cardWriter.AddVarietyInfo( new VarietyInfo( crop.Tag, cropVariety.Tag, 0, cropVariety.Brand, seedWeight, 1000, cropVariety.SeedSize ) );

                        // Writes one lot row per VarietyLot, keyed by the crop and variety tags.
                        if( cropVariety.VarietyLotCollection != null && cropVariety.VarietyLotCollection.Count > 0 )
                        {
                            foreach( VarietyLot varietyLot in cropVariety.VarietyLotCollection )
                            {
                                cardWriter.AddVarietyLots( new VarietyLotsInfo( crop.Tag, cropVariety.Tag, varietyLot.Lot ) );
                            }
                        }
                    }
                }
                else
                {
                    cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.CropDescription;
                }
                // --- End of Crop Setup file --- 

                // ---- Crop growth stage file ----
                cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.CropGrowthStage;

                // Writes a description row for the crop, then one secondary row per stage keyed by
                // the crop tag. A crop with no stage collection writes nothing in this file.
                if( crop.CropGrowthStage != null )
                {
                    cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( crop.Tag, crop.DisplayName ) );
                    foreach( CropGrowthStage cropGrowthStage in crop.CropGrowthStage )
                    {
                        cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( crop.Tag, cropGrowthStage.Tag, cropGrowthStage.DisplayName ) );
                    }
                }
            }
        }
        #endregion

        #region Product Methods

        /// <summary>
        /// Chooses rows by runtime type, testing TankMix first. A product that is none of the three
        /// types, or is null, writes nothing and leaves the current file type unchanged, unlike the
        /// other writers.
        /// </summary>
        private void WriteProductEntity( Product product )
        {
            // TankMix is tested first, so a tank mix is never handled by the Fertilizer or
            // Pesticide branches.
            if( product is TankMix )
            {
                TankMix tankMix = product as TankMix;

                // Flush reads tankMixProcessed after the client's pass to decide which file types
                // to select.
                cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.TankProductsSetup;
                tankMixProcessed = true;

                // Tank Product Description
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( tankMix.Tag, tankMix.DisplayName ) );

                // Tank Product Setup
                cardWriter.AddTankSolutionInfo( new TankSolutionInfo(
                                                                        tankMix.Tag,
                                                                        tankMix.SolutionRate.Rate,
                                                                        tankMix.SolutionRate.RateUnit,
                                                                        tankMix.SolutionRate.TargetUnit,
                                                                        tankMix.Carrier == null ? 0 : tankMix.Carrier.Tag
                                                                    )
                                              );

                // Each component becomes a TankProductInfo keyed by the mix tag, carrying the
                // component's type tag and product tag. Rates pass through unconverted, with their
                // own rate and target units. Components that are neither Fertilizer nor Pesticide
                // are skipped.
                foreach( TankMixComponent tmc in tankMix.TankMixComponentCollection )
                {
                    // Tank Product setup
                    if( tmc.Product is Fertilizer )
                    {
                        Fertilizer fertilizer = (Fertilizer) tmc.Product;

                        // FertilizerType must be set, since its tag forms part of the row key.
                        cardWriter.AddTankProductInfo( new TankProductInfo( tankMix.Tag, ProductCategory.Fertilizer,
                                                                            fertilizer.FertilizerType.Tag,
                                                                            fertilizer.Tag,
                                                                            tmc.ProductRate.Rate,
                                                                            tmc.ProductRate.RateUnit,
                                                                            tmc.ProductRate.TargetUnit
                                                                           )
                                                     );
                    }
                    else if( tmc.Product is Pesticide )
                    {
                        Pesticide pesticide = (Pesticide) tmc.Product;

                        cardWriter.AddTankProductInfo( new TankProductInfo( tankMix.Tag, ProductCategory.Pesticide,
                                                                            pesticide.PesticideType.Tag,
                                                                            pesticide.Tag,
                                                                            tmc.ProductRate.Rate,
                                                                            tmc.ProductRate.RateUnit,
                                                                            tmc.ProductRate.TargetUnit
                                                                          )
                                                     );
                    }
                }
            }
            else if( product is Fertilizer )
            {
                Fertilizer fertilizer = product as Fertilizer;

                // Fertilizer rows share FertilizerProductsSetup with the type descriptions from
                // WriteFertilizerTypeEntity. methodTable places the type writers before
                // WriteProductEntity, so the type rows come first.
                cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.FertilizerProductsSetup;

                // The product is a secondary description under its fertilizer type's tag.
                cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( fertilizer.FertilizerType.Tag, fertilizer.Tag, fertilizer.DisplayName ) );

                MaterialClass materialClass = fertilizer.MaterialClass;

                // Carries the material class and EPA registration number alongside the type and
                // product tags.
                cardWriter.AddFertilizerInfo( new FertilizerInfo( fertilizer.FertilizerType.Tag, fertilizer.Tag, materialClass,
                                                                  fertilizer.EPARegNumber ) );
            }
            else if( product is Pesticide )
            {
                Pesticide pesticide = product as Pesticide;

                // Pesticide rows share PesticideProductsSetup with the type descriptions from
                // WritePesticideTypeEntity, which run earlier in the same client pass.
                cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.PesticideProductsSetup;

                cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( pesticide.PesticideType.Tag, pesticide.Tag, pesticide.DisplayName ) );

                MaterialClass materialClass = pesticide.MaterialClass;

                // Compared with fertilizer rows, this one also carries the restricted-use flag.
                cardWriter.AddPesticideInfo( new PesticideInfo( pesticide.PesticideType.Tag, pesticide.Tag, materialClass,
                                                                pesticide.EPARegNumber, pesticide.IsRestricted ) );
            }
        }
        #endregion

        #region Undefined Flag Methods

        /// <summary>
        /// Only sets a string on the writer. With several entities, the last one called sets the
        /// final value; with an empty bucket, Flush calls with null and "Undefined Flag" is used.
        /// </summary>
        private void WriteUndefinedFlagEntity( UndefinedFlag undefinedFlag )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Description;

            if( undefinedFlag != null )
            {
                cardWriter.UndefinedFlagString = undefinedFlag.UndefinedFlagString;
            }
            else
            {
                cardWriter.UndefinedFlagString = "Undefined Flag";
            }
        }
        #endregion

        #region Pest Types

        /// <summary>
        /// Writes a description for every flag and a FlagInfo row for pest flags. Flags named
        /// "Undefined Flag 1" to "Undefined Flag 6", ignoring case, are retagged to 1055–1060
        /// first. Any of those six slots not seen afterwards gets a default description and a
        /// FlagInfo marked as a pest. The slot flags are local, so each call, including the null
        /// call for an empty bucket, adds defaults on its own.
        /// </summary>
        private void WritePestTypeEntity( PestType pestTypes )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Description;

            // 6 undefined flags exist
            // required entries (if Pestype exist) for:
            //   undefinedflag1 -> TagValue 1055
            //   undefinedflag2 -> TagValue 1056
            //   undefinedflag3 -> TagValue 1057
            //   undefinedflag4 -> TagValue 1058
            //   undefinedflag5 -> TagValue 1059
            //   undefinedflag6 -> TagValue 1060

            // track that a flag has been added for description mapping
            bool flag1 = false;
            // Each slot flag starts false on every call, so two PestType entities that both lack
            // slot 3 each write a 1057 default.
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;

            // A null PestType skips straight to the defaults, writing all six slot entries.
            if( pestTypes != null )
            {
                // The collection is iterated without a null check, so every non-null PestType must
                // have one.
                foreach( Flag flag in pestTypes.FlagCollection )
                {
                    // rename description and always include for flags 1-6
                    if( string.Compare( "Undefined Flag 1", flag.Name, true, CultureInfo.InvariantCulture ) == 0 )
                    {
                        // Retagging assigns to the Flag object itself, so the new tag stays on the
                        // entity after the export.
                        flag1 = true;
                        // rename tag from user-defined tag to Tag specific to undefined flag 1
                        flag.Tag = 1055;
                    }
                    else if( string.Compare( "Undefined Flag 2", flag.Name, true, CultureInfo.InvariantCulture ) == 0 )
                    {
                        flag2 = true;
                        flag.Tag = 1056;
                    }
                    else if( string.Compare( "Undefined Flag 3", flag.Name, true, CultureInfo.InvariantCulture ) == 0 )
                    {
                        flag3 = true;
                        flag.Tag = 1057;
                    }
                    else if( string.Compare( "Undefined Flag 4", flag.Name, true, CultureInfo.InvariantCulture ) == 0 )
                    {
                        flag4 = true;
                        flag.Tag = 1058;
                    }
                    else if( string.Compare( "Undefined Flag 5", flag.Name, true, CultureInfo.InvariantCulture ) == 0 )
                    {
                        flag5 = true;
                        flag.Tag = 1059;
                    }
                    else if( string.Compare( "Undefined Flag 6", flag.Name, true, CultureInfo.InvariantCulture ) == 0 )
                    {
                        flag6 = true;
                        flag.Tag = 1060;
                    }

                    // Every flag gets a description row, whether or not its name matched a slot.
                    // Unmatched flags keep their own tag.
                    cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( flag.Tag, flag.Name ) );
                    // FlagInfo is written only for pest flags, so a matched slot flag that is not
                    // a pest gets a description but no FlagInfo.
                    if( flag.IsPest )
                    {
                        cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( flag.Tag, flag.IsPest ) );
                    }
                }
            }

            // write default description and flag for missing entries

            if( !flag1 )
            {
                // Default slot entries are always written with IsPest true.
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( 1055, "Undefined Flag 1" ) );
                cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( 1055, true ) );
            }
            if( !flag2 )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( 1056, "Undefined Flag 2" ) );
                cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( 1056, true ) );
            }
            if( !flag3 )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( 1057, "Undefined Flag 3" ) );
                cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( 1057, true ) );
            }
            if( !flag4 )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( 1058, "Undefined Flag 4" ) );
                cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( 1058, true ) );
            }
            if( !flag5 )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( 1059, "Undefined Flag 5" ) );
                cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( 1059, true ) );
            }
            if( !flag6 )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( 1060, "Undefined Flag 6" ) );
                cardWriter.AddFlagInfo( new RallaRia.EIC.SaveToCard.FlagInfo( 1060, true ) );
            }
        }
        #endregion

        #region Contractor Methods

        /// <summary>
        /// Writes one description per contractor under ContractsSetup.
        /// </summary>
        private void WriteContractorEntity( Contractor contractor )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.ContractsSetup;

            if( contractor != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( contractor.Tag, contractor.DisplayName ) );
            }
        }
        #endregion

        #region Contract Methods

        /// <summary>
        /// Writes one ContractInfo row per contract under ContractDescription. The contract's
        /// Contractor must be set, because its tag is part of the row.
        /// </summary>
        private void WriteContractEntity( Contract contract )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.ContractDescription;

            if( contract != null )
            {
                // The row combines season year, farm and field tags, contractor tag, the
                // contract's own tag and its contract number.
                cardWriter.AddContractInfo( new ContractInfo(
                                            contract.SeasonYear, contract.FarmTag,
                                            contract.FieldTag, contract.Contractor.Tag,
                                            contract.Tag, contract.ContractNumber
                                            )
                                      );
            }
        }
        #endregion

        #region Identity Preserved Methods

        /// <summary>
        /// Writes the farm, field, crop and variety tag ids of each identity-preserved entry as one
        /// row under IdentityPreservedSetup.
        /// </summary>
        private void WriteIdentityPreservedEntity( IdentityPreserved ipVerify )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.IdentityPreservedSetup;

            if( ipVerify != null )
            {
                cardWriter.AddIPVerifyInfo( new RallaRia.EIC.SaveToCard.IdentityPreservedInfo(
                                            ipVerify.FarmTagId, ipVerify.FieldTagId,
                                            ipVerify.CropTagId, ipVerify.VarietyTagId
                                            )
                                       );
            }
        }
        #endregion

        #region Operator Methods

        /// <summary>
        /// Writes one description per operator under OperatorSetup.
        /// </summary>
        private void WriteOperatorEntity( Operator operatorEntity )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.OperatorSetup;
            // create a new description entry for operator
            if( operatorEntity != null )
            {
                cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.OperatorSetup;
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( operatorEntity.Tag, operatorEntity.DisplayName ) );
            }
        }
        #endregion

        #region Machine Methods

        /// <summary>
        /// Writes each machine type as a description, then each of its machines as a secondary
        /// description keyed by the type tag.
        /// </summary>
        private void WriteMachineTypeEntity( MachineType machineType )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Machine;
            if( machineType != null )
            {
                // Create an new entry for machine type.
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( machineType.Tag, machineType.DisplayName ) );
                // A machine type without a machine collection writes only its own description.
                if( !object.Equals( machineType.MachineCollection, null ) )
                {
                    foreach( Machine machine in machineType.MachineCollection )
                    {
                        cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( machineType.Tag, machine.Tag, machine.DisplayName ) );
                    }
                }
            }
        }
        #endregion

        #region Implement Methods

        /// <summary>
        /// Writes each implement type as a description, then each of its implements as a secondary
        /// description keyed by the type tag.
        /// </summary>
        private void WriteImplementTypeEntity( ImplementType implementType )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Implement;

            if( implementType != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( implementType.Tag, implementType.DisplayName ) );

                if( !object.Equals( implementType.ImplementCollection, null ) )
                {
                    foreach( Implement implement in implementType.ImplementCollection )
                    {
                        cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( implementType.Tag, implement.Tag, implement.DisplayName ) );
                    }
                }
            }
        }
        #endregion

        #region Tillage Methods

        /// <summary>
        /// Writes one description per tillage entry under the Tillage file type.
        /// </summary>
        private void WriteTillageEntity( Tillage tillage )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Tillage;

            if( tillage != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( tillage.Tag, tillage.DisplayName ) );
            }
        }
        #endregion

        #region Tillage Practices Methods

        /// <summary>
        /// Writes one description per tillage practice under TillagePracticeSetup.
        /// </summary>
        private void WriteTillagePracticeEntity( TillagePractice tillagePractice )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.TillagePracticeSetup;

            if( tillagePractice != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( tillagePractice.Tag, tillagePractice.DisplayName ) );
            }
        }
        #endregion

        #region OtherOperationType Methods

        /// <summary>
        /// Writes the type's description, then each OtherOperation as a secondary description keyed
        /// by the type tag.
        /// </summary>
        private void WriteOtherOperationTypeEntity( OtherOperationType otherOperationType )
        {

            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.OtherOperationSetup;

            if( otherOperationType != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( otherOperationType.Tag, otherOperationType.DisplayName ) );
                // Unlike the machine and implement writers, this loop has no null check, so every
                // non-null type must carry its OtherOperation collection.
                foreach( OtherOperation otherOperation in otherOperationType.OtherOperation )
                {
                    cardWriter.AddSecondaryDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( otherOperationType.Tag, otherOperation.Tag, otherOperation.DisplayName ) );
                }
            }
        }
        #endregion

        #region Carrier Methods

        /// <summary>
        /// Writes one description per carrier. TankMix rows refer to a carrier by its tag, or by 0
        /// when there is none.
        /// </summary>
        private void WriteCarrierEntity( Carrier carrier )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Carrier;

            if( carrier != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( carrier.Tag, carrier.DisplayName ) );
            }
        }

        /// <summary>
        /// Writes one description per destination under the Destination file type.
        /// </summary>
        private void WriteDestinationEntity( Destination destination )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Destination;

            if( destination != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( destination.Tag, destination.DisplayName ) );

            }
        }
        #endregion

        #region ModuleID Entity Method
        /// <summary>
        /// Writes one description per module id under ModuleDescription. Its methodTable entry is
        /// last, so these rows close each client's pass.
        /// </summary>
        private void WriteModuleIDEntity( ModuleID module )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.ModuleDescription;

            if( module != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( module.Tag, module.DisplayName ) );
            }
        }
        #endregion
        #region SoilCondition Entity Method

        /// <summary>
        /// Writes one description per soil condition under the SoilCondition file type.
        /// </summary>
        private void WriteSoilConditionEntity( SoilCondition soilCondition )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.SoilCondition;

            if( soilCondition != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( soilCondition.Tag, soilCondition.DisplayName ) );
            }

        }
        #endregion

        #region Fertilizer Type Methods

        /// <summary>
        /// Type descriptions go into FertilizerProductsSetup under the type's tag; fertilizer
        /// product rows are later written as secondary descriptions under that same tag.
        /// </summary>
        private void WriteFertilizerTypeEntity( FertilizerType fertilizerType )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.FertilizerProductsSetup;

            if( fertilizerType != null )
            {
                cardWriter.AddDescription( new DescriptionInfo( fertilizerType.Tag, fertilizerType.DisplayName ) );
            }

        }
        #endregion

        #region Pesticide Type Methods

        /// <summary>
        /// Type descriptions go into PesticideProductsSetup; pesticide product rows are later keyed
        /// by this same type tag.
        /// </summary>
        private void WritePesticideTypeEntity( PesticideType pesticideType )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.PesticideProductsSetup;

            if( pesticideType != null )
            {
                cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( pesticideType.Tag, pesticideType.DisplayName ) );
            }
        }
        #endregion

        #region Task Template Methods

        /// <summary>
        /// Under TaskSetup, only templates whose task has at least one operation are written, as a
        /// task description followed by resource and plan rows. A template with no task, or with an
        /// empty or null operation list, writes nothing.
        /// </summary>
        private void WriteTaskTemplateEntity( TaskTemplate taskTemplate )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.TaskSetup;

            if( taskTemplate != null )
            {
                // Each level is checked separately, so a missing task or operation list skips the
                // template without error.
                if( taskTemplate.Task != null )
                {
                    if( taskTemplate.Task.TaskOperationCollection != null )
                    {
                        if( taskTemplate.Task.TaskOperationCollection.Count > 0 )
                        {                            
                            WriteTaskDescription( taskTemplate.Task );
                            WriteTaskResourceInfo( taskTemplate.Task );
                        }
                    }
                }
            }
        }
        #endregion

        #region Task Methods

        /// <summary>
        /// In this Prescription pass, a task that has operations contributes nothing. Plan rows are
        /// produced only by WriteTaskResourceInfo, which field plans and task templates call.
        /// </summary>
        private void WriteTaskEntity( Task task )
        {
            cardWriter.SetupFileType = RallaRia.EIC.SaveToCard.SetupFileType.Prescription;

            if( task != null )
            {
                // description item is only written when no task operations exist
                if( ( task.TaskOperationCollection == null ) ||
                    ( task.TaskOperationCollection.Count == 0 ) )
                {
                    WriteTaskDescription( task );
                }
            }
        }
        #endregion

        #region Task Helpers

        /// <summary>
        /// Shared by field plans, task templates and operation-less tasks. Each caller selects its
        /// own file type first, so the same row shape lands in different files.
        /// </summary>
        private void WriteTaskDescription( Task task )
        {
            // generic header for task setup
            cardWriter.AddDescription( new RallaRia.EIC.SaveToCard.DescriptionInfo( task.Tag, task.DisplayName ) );
        }

        /// <summary>
        /// Writes a resource row with operator, machine-type and machine tags, each 0 when absent.
        /// It then writes a crop tracer row set to None, followed by one TaskPlanInfo row per
        /// operation, chosen by the operation's category. Any other category is reported as
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void WriteTaskResourceInfo( Task task )
        {
            int operatorTag = 0;
            int machineTag = 0;
            int machineTypeTag = 0;

            // With no operator, the row carries tag 0.
            if( task.Operator != null )
            {
                // as stored in entity
                operatorTag = task.Operator.Tag; 
            }

            // The machine-type tag is taken from the machine itself, so a task's Machine must have
            // its MachineType set. Without a machine, both tags stay 0.
            if( task.Machine != null )
            {
                // as stored in entity
                machineTag = task.Machine.Tag;
                machineTypeTag = task.Machine.MachineType.Tag;
            }

            // The argument order is task, operator, machine type, then machine.
            cardWriter.AddTaskResourceInfo( new TaskResourceInfo(
                                            task.Tag, operatorTag, machineTypeTag, machineTag
                                        )
                                    );

            // add crop tracer info
            cardWriter.AddCropTracerInfo( new CropTracerInfo( task.Tag, CropTracer.None ) );

            // The operation collection may be null, in which case no plan rows are written.
            if( task.TaskOperationCollection != null )
            foreach( TaskOperation taskOperation in task.TaskOperationCollection )
            {
                OperType operationType = taskOperation.OperationCategory;

                // Each handled category produces exactly one TaskPlanInfo row for its operation.
                switch( operationType )
                {
                    case OperType.SeedingOnlyOperation:
                        WriteSeedingOperation( taskOperation );
                        break;
                    case OperType.ProductApplicationOperation:
                        WriteProductApplication( taskOperation );
                        break;
                    case OperType.TillageOnlyOperation:
                        WriteTillageOperation( taskOperation );
                        break;
                    case OperType.HarvestOperation:
                        WriteHarvestOperation( taskOperation );
                        break;
                    case OperType.OtherOperation:
                        WriteOtherOperation( taskOperation );
                        break;
                    default:
                        // An unknown category is reported instead of being skipped, so one bad
                        // operation stops the rest of that task's rows.
                        ExceptionManager.Throw( new ArgumentOutOfRangeException( "TaskOperaton's operation category" ) );
                        break;
                }
            }
        }
        #endregion

        #region Task Operations Methods
        /// <summary>
        /// Builds one plan row from the operation. Product tags come from the crop and variety, the
        /// rate is converted through the GSx rate unit, depth is given in mm and area in ha, and up
        /// to three implements are included.
        /// </summary>
        private void WriteSeedingOperation( TaskOperation taskOperation )
        {
            TaskPlanInfo taskPlan = new TaskPlanInfo( );

            taskPlan.TaskTagId = taskOperation.Task.Tag;
            taskPlan.OperationCategory = taskOperation.OperationCategory;
            taskPlan.PrescriptionName = string.Empty;
            taskPlan.ProductCategory = ProductCategory.None;

            // ProductTagId is the variety tag, or 0 without a variety.
            taskPlan.ProductTagId = taskOperation.CropVariety == null ?
                                    0 : taskOperation.CropVariety.Tag;
            // The type tag prefers the operation's Crop, then the variety's crop, then 0. For
            // example, no Crop and a variety tagged 12 belonging to crop 4 gives ProductTagId 12
            // and ProductTypeTagId 4.
            taskPlan.ProductTypeTagId = taskOperation.Crop != null ?
                                    taskOperation.Crop.Tag : taskOperation.CropVariety != null ?
                                    taskOperation.CropVariety.Crop.Tag : 0;

            // Without a rate, the rate fields keep their TaskPlanInfo defaults.
            if( taskOperation.ApplicationRate != null )
            {
                // GSx rate unit must be set to rate unit based on extracted source unit of measure.
                taskPlan.RateUnits = GSxUtilities.RateUnitFromSourceUnitOfMeasure( taskOperation.ApplicationRate.SourceUnitOfMeasure );

                // GSx target units must be set based on the target unit of measure.
                taskPlan.RateTargetUnits = GSxUtilities.TargetUnitFromTargetUnitOfMeasure( taskOperation.ApplicationRate.TargetUnitOfMeasure );

                // create an appropriate source target to ensure correct target extraction value can be provided.
                RallaRia.UnitSystem.BaseNumber sourceRate = new RallaRia.UnitSystem.BaseNumber( taskOperation.ApplicationRate.SourceValue, taskOperation.ApplicationRate.SourceUnitOfMeasure );
                // The converted value is expressed in exactly the unit that RateUnits names. The
                // separate BaseNumber leaves ApplicationRate's own target unit untouched.
                sourceRate.TargetUnitOfMeasure = GSxUtilities.SourceUnitOfMeasureFromRateUnit( taskPlan.RateUnits );
                // extract target value after conversion from provided source
                taskPlan.Rate = sourceRate.TargetValue;
            }

            // DepthTargetUnits is 1 when the depth's current target unit belongs to the English
            // system, and 0 otherwise.
            if( taskOperation.TaskDepth != null )
            {
                // This check has to read the target unit before the next step replaces it with mm;
                // otherwise it would test mm instead of the unit the depth arrived with.
                if( taskOperation.TaskDepth.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.DepthTargetUnits = 1;
                }
                else
                {
                    taskPlan.DepthTargetUnits = 0;
                }

                // Depth is always written in millimetres, with DepthUnits set to 0. Setting
                // TargetUnitOfMeasure changes the operation's TaskDepth itself.
                taskOperation.TaskDepth.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["mm"];
                taskPlan.Depth = taskOperation.TaskDepth.TargetValue;
                taskPlan.DepthUnits = 0;
            }

            // Area follows the same pattern as depth: the English flag is taken from the current
            // target unit, then the value is read in hectares with AreaUnits set to 0.
            if( taskOperation.TaskArea != null )
            {
                if( taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlan.AreaTargetUnits = 0;
                }
                // Like the depth step, this changes the operation's TaskArea target unit to
                // hectares before the value is read.
                taskOperation.TaskArea.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "ha" ];
                taskPlan.Area = taskOperation.TaskArea.TargetValue;
                taskPlan.AreaUnits = 0;
            }

            // Implements are taken by position, up to three. Extra implements are ignored, and
            // unused slots keep their defaults.
            if( taskOperation.TaskImplementCollection != null )
            {
                if( taskOperation.TaskImplementCollection.Count >= 1 )
                {
                    taskPlan.Implement1 = new ImplementInfo( taskOperation.TaskImplementCollection[ 0 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 0 ].Tag
                                                                );
                }
                // Each implement slot is filled from that implement's type tag and its own tag.
                if( taskOperation.TaskImplementCollection.Count >= 2 )
                {
                    taskPlan.Implement2 = new ImplementInfo( taskOperation.TaskImplementCollection[ 1 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 1 ].Tag
                                                                );
                }
                // The third slot is the last one TaskPlanInfo receives; a fourth implement has no
                // slot.
                if( taskOperation.TaskImplementCollection.Count >= 3 )
                {
                    taskPlan.Implement3 = new ImplementInfo( taskOperation.TaskImplementCollection[ 2 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 2 ].Tag
                                                                );
                }
            }
            // Exactly one plan row is added for each seeding operation.
            cardWriter.AddTaskPlanInfo( taskPlan );
        }

        /// <summary>
        /// Uses the same rate, depth, area and implement handling as seeding. The product fields
        /// come from the product's runtime type instead of from a crop.
        /// </summary>
        private void WriteProductApplication( TaskOperation taskOperation )
        {
            TaskPlanInfo taskPlan = new TaskPlanInfo( );

            taskPlan.TaskTagId = taskOperation.Task.Tag;
            taskPlan.OperationCategory = taskOperation.OperationCategory;
            taskPlan.PrescriptionName = string.Empty;

            // The rate is derived from the source unit, then re-expressed in the unit named by
            // RateUnits, just as for seeding.
            if( taskOperation.ApplicationRate != null )
            {
                // GSx rate unit must be set to rate unit based on extracted source unit of measure.
                taskPlan.RateUnits = GSxUtilities.RateUnitFromSourceUnitOfMeasure( taskOperation.ApplicationRate.SourceUnitOfMeasure );

                // GSx target units must be set based on the target unit of measure.
                taskPlan.RateTargetUnits = GSxUtilities.TargetUnitFromTargetUnitOfMeasure( taskOperation.ApplicationRate.TargetUnitOfMeasure );

                // create an appropriate source target to ensure correct target extraction value can be provided.
                RallaRia.UnitSystem.BaseNumber sourceRate = new RallaRia.UnitSystem.BaseNumber( taskOperation.ApplicationRate.SourceValue, taskOperation.ApplicationRate.SourceUnitOfMeasure );
                sourceRate.TargetUnitOfMeasure = GSxUtilities.SourceUnitOfMeasureFromRateUnit( taskPlan.RateUnits );
                // extract target value after conversion from provided source
                taskPlan.Rate = sourceRate.TargetValue;
            }

            // Fertilizer and Pesticide rows carry both the product tag and its type tag.
            if( taskOperation.Product is Fertilizer )
            {
                taskPlan.ProductCategory = ProductCategory.Fertilizer;
                taskPlan.ProductTagId = taskOperation.Product.Tag;
                taskPlan.ProductTypeTagId = ( (Fertilizer) taskOperation.Product ).FertilizerType.Tag;
            }
            else if( taskOperation.Product is Pesticide )
            {
                taskPlan.ProductCategory = ProductCategory.Pesticide;
                taskPlan.ProductTagId = taskOperation.Product.Tag;
                taskPlan.ProductTypeTagId = ( (Pesticide) taskOperation.Product ).PesticideType.Tag;

            }
            else if( taskOperation.Product is TankMix )
            {
                // A TankMix has no type, so its type tag is 0.
                taskPlan.ProductCategory = ProductCategory.TankMix;
                taskPlan.ProductTagId = taskOperation.Product.Tag;
                taskPlan.ProductTypeTagId = 0;
            }
            else
            {
                // A missing or unrecognised product writes category None with both tags set to 0.
                taskPlan.ProductCategory = ProductCategory.None;
                taskPlan.ProductTagId = 0;
                taskPlan.ProductTypeTagId = 0;
            }

            // Depth handling is the same as for seeding: the English flag is read first, then the
            // value in mm.
            if( taskOperation.TaskDepth != null )
            {
                if( taskOperation.TaskDepth.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.DepthTargetUnits = 1;
                }
                else
                {
                    taskPlan.DepthTargetUnits = 0;
                }


                taskOperation.TaskDepth.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["mm"];
                taskPlan.Depth = taskOperation.TaskDepth.TargetValue;
                taskPlan.DepthUnits = 0;
            }

            if( taskOperation.TaskArea != null )
            {
                if( taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlan.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlan.Area = taskOperation.TaskArea.TargetValue;
                taskPlan.AreaUnits = 0;
            }

            if( taskOperation.TaskImplementCollection != null )
            {
                if( taskOperation.TaskImplementCollection.Count >= 1 )
                {
                    taskPlan.Implement1 = new ImplementInfo( taskOperation.TaskImplementCollection[ 0 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 0 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 2 )
                {
                    taskPlan.Implement2 = new ImplementInfo( taskOperation.TaskImplementCollection[ 1 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 1 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 3 )
                {
                    taskPlan.Implement3 = new ImplementInfo( taskOperation.TaskImplementCollection[ 2 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 2 ].Tag
                                                                );
                }
            }
            cardWriter.AddTaskPlanInfo( taskPlan );
        }

        /// <summary>
        /// A harvest row carries crop and variety tags like seeding, but its rate and depth fields
        /// are explicitly zeroed. Only area and implements are taken from the operation.
        /// </summary>
        private void WriteHarvestOperation( TaskOperation taskOperation )
        {
            TaskPlanInfo taskPlan = new TaskPlanInfo( );

            taskPlan.TaskTagId = taskOperation.Task.Tag;
            taskPlan.OperationCategory = taskOperation.OperationCategory;
            taskPlan.PrescriptionName = string.Empty;
            taskPlan.ProductCategory = ProductCategory.None;

            taskPlan.ProductTagId = taskOperation.CropVariety == null ?
                                    0 : taskOperation.CropVariety.Tag;
            taskPlan.ProductTypeTagId = taskOperation.Crop != null ?
                                    taskOperation.Crop.Tag : taskOperation.CropVariety != null ?
                                    taskOperation.CropVariety.Crop.Tag : 0;
            // Rate and depth are always 0 for harvest, even when the operation carries values for
            // them.
            taskPlan.Rate = 0;
            taskPlan.RateUnits = 0;
            taskPlan.RateTargetUnits = 0;
            taskPlan.Depth = 0;
            taskPlan.DepthUnits = 0;
            taskPlan.DepthTargetUnits = 0;

            // Area is converted to hectares, with the English flag taken from the current target
            // unit.
            if( taskOperation.TaskArea != null )
            {
                if( taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlan.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures["ha"];
                taskPlan.Area = taskOperation.TaskArea.TargetValue;
                taskPlan.AreaUnits = 0;
            }

            if( taskOperation.TaskImplementCollection != null )
            {
                if( taskOperation.TaskImplementCollection.Count >= 1 )
                {
                    taskPlan.Implement1 = new ImplementInfo( taskOperation.TaskImplementCollection[ 0 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 0 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 2 )
                {
                    taskPlan.Implement2 = new ImplementInfo( taskOperation.TaskImplementCollection[ 1 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 1 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 3 )
                {
                    taskPlan.Implement3 = new ImplementInfo( taskOperation.TaskImplementCollection[ 2 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 2 ].Tag
                                                                );
                }
            }
            cardWriter.AddTaskPlanInfo( taskPlan );
        }

        /// <summary>
        /// A tillage row uses the Tillage entry's tag as its product tag, zeroes the rate, and
        /// converts depth and area as the other writers do.
        /// </summary>
        private void WriteTillageOperation( TaskOperation taskOperation )
        {
            TaskPlanInfo taskPlan = new TaskPlanInfo( );

            taskPlan.TaskTagId = taskOperation.Task.Tag;
            taskPlan.OperationCategory = taskOperation.OperationCategory;
            taskPlan.PrescriptionName = string.Empty;
            taskPlan.ProductCategory = ProductCategory.None;

            // Without a Tillage entry, the product tag is 0.
            taskPlan.ProductTagId = taskOperation.Tillage == null ?
                                    0 : taskOperation.Tillage.Tag;
            taskPlan.ProductTypeTagId = 0;
            taskPlan.Rate = 0;
            taskPlan.RateUnits = 0;
            taskPlan.RateTargetUnits = 0;

            // Depth is read in mm after the English flag is taken from the current target unit.
            if( taskOperation.TaskDepth != null )
            {
                if( taskOperation.TaskDepth.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.DepthTargetUnits = 1;
                }
                else
                {
                    taskPlan.DepthTargetUnits = 0;
                }

                taskOperation.TaskDepth.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "mm" ];
                taskPlan.Depth = taskOperation.TaskDepth.TargetValue;
                taskPlan.DepthUnits = 0;
            }

            if( taskOperation.TaskArea != null )
            {
                if( taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlan.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "ha" ];
                taskPlan.Area = taskOperation.TaskArea.TargetValue;
                taskPlan.AreaUnits = 0;
            }

            if( taskOperation.TaskImplementCollection != null )
            {
                if( taskOperation.TaskImplementCollection.Count >= 1 )
                {
                    taskPlan.Implement1 = new ImplementInfo( taskOperation.TaskImplementCollection[ 0 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 0 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 2 )
                {
                    taskPlan.Implement2 = new ImplementInfo( taskOperation.TaskImplementCollection[ 1 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 1 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 3 )
                {
                    taskPlan.Implement3 = new ImplementInfo( taskOperation.TaskImplementCollection[ 2 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 2 ].Tag
                                                                );
                }
            }
            cardWriter.AddTaskPlanInfo( taskPlan );
        }

        /// <summary>
        /// An other-operation row zeroes rate and depth and keeps only area and implements from the
        /// operation.
        /// </summary>
        private void WriteOtherOperation( TaskOperation taskOperation )
        {
            TaskPlanInfo taskPlan = new TaskPlanInfo( );

            taskPlan.TaskTagId = taskOperation.Task.Tag;
            taskPlan.OperationCategory = taskOperation.OperationCategory;
            taskPlan.PrescriptionName = string.Empty;
            taskPlan.ProductCategory = ProductCategory.None;

            // ProductTagId is the tag of the operation's OtherOperationType, not of the
            // OtherOperation itself, and is 0 when there is none.
            taskPlan.ProductTagId = taskOperation.OtherOperation == null ?
                                    0 : taskOperation.OtherOperation.OtherOperationType.Tag;
            taskPlan.ProductTypeTagId = 0;
            taskPlan.Rate = 0;
            taskPlan.RateUnits = 0;
            taskPlan.RateTargetUnits = 0;
            taskPlan.Depth = 0;
            taskPlan.DepthUnits = 0;
            taskPlan.DepthTargetUnits = 0;

            // Area is converted to hectares, with the English flag taken first.
            if( taskOperation.TaskArea != null )
            {
                if( taskOperation.TaskArea.TargetUnitOfMeasure.UnitOfMeasureSystems.Contains( UnitSystemManager.Instance.UnitOfMeasureSystems[ "umsEnglish" ] ) )
                {
                    taskPlan.AreaTargetUnits = 1;
                }
                else
                {
                    taskPlan.AreaTargetUnits = 0;
                }
                taskOperation.TaskArea.TargetUnitOfMeasure = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[ "ha" ];
                taskPlan.Area = taskOperation.TaskArea.TargetValue;
                taskPlan.AreaUnits = 0;
            }

            if( taskOperation.TaskImplementCollection != null )
            {
                if( taskOperation.TaskImplementCollection.Count >= 1 )
                {
                    taskPlan.Implement1 = new ImplementInfo( taskOperation.TaskImplementCollection[ 0 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 0 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 2 )
                {
                    taskPlan.Implement2 = new ImplementInfo( taskOperation.TaskImplementCollection[ 1 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 1 ].Tag
                                                                );
                }
                if( taskOperation.TaskImplementCollection.Count >= 3 )
                {
                    taskPlan.Implement3 = new ImplementInfo( taskOperation.TaskImplementCollection[ 2 ].ImplementType.Tag,
                                                                 taskOperation.TaskImplementCollection[ 2 ].Tag
                                                                );
                }
            }
            cardWriter.AddTaskPlanInfo( taskPlan );
        }
        #endregion
        #region Initialize Method
        /// <summary>
        /// Runs at every Open. It creates a new SetupData, empties every bucket and rebuilds both
        /// tables, so a writer opened again starts with no entities from an earlier export.
        /// </summary>
        private void Initialize()
        {
            // Create new file writer.
            cardWriter = new SetupData();
            // Clear all lists.
            clientList.Clear();
            cropList.Clear();
            productList.Clear();
            pestTypeList.Clear();
            contractorList.Clear();
            contractList.Clear();
            identityPreservedList.Clear();
            operatorList.Clear();
            machineTypeList.Clear();
            implementTypeList.Clear();
            tillageList.Clear();
            tillagePracticeList.Clear();
            otherOperationTypeList.Clear();
            pesticideTypeList.Clear();
            fertilizerTypeList.Clear();
            carrierList.Clear();
            destinationList.Clear();
            soilConditionList.Clear();
            taskList.Clear();
            taskTemplateList.Clear();
            undefinedFlagList.Clear();
            moduleIDList.Clear();
            // Associate table to store all entities
            domainTable.Clear();

            // Keys are exact types. An entity reaches a bucket only if GetBucketType returns one
            // of these types.
            domainTable.Add( typeof( Client ), clientList );
            domainTable.Add( typeof( Crop ), cropList );
            domainTable.Add( typeof( Product ), productList );
            domainTable.Add( typeof( PestType ), pestTypeList );
            domainTable.Add( typeof( Contractor ), contractorList );
            domainTable.Add( typeof( Contract ), contractList );
            domainTable.Add( typeof( IdentityPreserved ), identityPreservedList );
            domainTable.Add( typeof( Operator ), operatorList );
            domainTable.Add( typeof( MachineType ), machineTypeList );
            domainTable.Add( typeof( ImplementType ), implementTypeList );
            domainTable.Add( typeof( Tillage ), tillageList );
            domainTable.Add( typeof( TillagePractice ), tillagePracticeList );
            domainTable.Add( typeof( OtherOperationType ), otherOperationTypeList );
            domainTable.Add( typeof( PesticideType ), pesticideTypeList );
            domainTable.Add( typeof( FertilizerType ), fertilizerTypeList );
            domainTable.Add( typeof( Carrier ), carrierList );
            domainTable.Add( typeof( Destination ), destinationList );
            domainTable.Add( typeof( SoilCondition ), soilConditionList );
            domainTable.Add( typeof( Task ), taskList );
            domainTable.Add( typeof( TaskTemplate ), taskTemplateList );
            domainTable.Add( typeof( UndefinedFlag ), undefinedFlagList );
            domainTable.Add( typeof( ModuleID ), moduleIDList );
            // Add reflection methods to export.
            methodTable.Clear();
            // The insertion order is the Flush write order. Carriers and product types come before
            // products, task templates before tasks, and module ids last. WriteClientEntity at
            // index 0 is never called through reflection; the entry only tells Flush where the
            // client bucket is.
            methodTable.Insert( 0, new EntityMethodInfo( "WriteClientEntity", typeof( Client ) ) );
            methodTable.Insert( 1, new EntityMethodInfo( "WriteCropEntity", typeof( Crop ) ) );
            methodTable.Insert( 2, new EntityMethodInfo( "WriteCarrierEntity", typeof( Carrier ) ) );
            methodTable.Insert( 3, new EntityMethodInfo( "WriteFertilizerTypeEntity", typeof( FertilizerType ) ) );
            methodTable.Insert( 4, new EntityMethodInfo( "WritePesticideTypeEntity", typeof( PesticideType ) ) );
            methodTable.Insert( 5, new EntityMethodInfo( "WriteProductEntity", typeof( Product ) ) );
            methodTable.Insert( 6, new EntityMethodInfo( "WriteUndefinedFlagEntity", typeof( RallaRia.EIC.Models.GSx.Export.UndefinedFlag ) ) );
            methodTable.Insert( 7, new EntityMethodInfo( "WritePestTypeEntity", typeof( PestType ) ) );
            methodTable.Insert( 8, new EntityMethodInfo( "WriteContractorEntity", typeof( Contractor ) ) );
            methodTable.Insert( 9, new EntityMethodInfo( "WriteContractEntity", typeof( Contract ) ) );
            methodTable.Insert( 10, new EntityMethodInfo( "WriteIdentityPreservedEntity", typeof( IdentityPreserved ) ) );
            methodTable.Insert( 11, new EntityMethodInfo( "WriteOperatorEntity", typeof( Operator ) ) );
            methodTable.Insert( 12, new EntityMethodInfo( "WriteMachineTypeEntity", typeof( MachineType ) ) );
            methodTable.Insert( 13, new EntityMethodInfo( "WriteImplementTypeEntity", typeof( ImplementType ) ) );
            methodTable.Insert( 14, new EntityMethodInfo( "WriteTillageEntity", typeof( Tillage ) ) );
            methodTable.Insert( 15, new EntityMethodInfo( "WriteTillagePracticeEntity", typeof( TillagePractice ) ) );
            methodTable.Insert( 16, new EntityMethodInfo( "WriteOtherOperationTypeEntity", typeof( OtherOperationType ) ) );
            methodTable.Insert( 17, new EntityMethodInfo( "WriteDestinationEntity", typeof( Destination ) ) );
            methodTable.Insert( 18, new EntityMethodInfo( "WriteSoilConditionEntity", typeof( SoilCondition ) ) );
            methodTable.Insert( 19, new EntityMethodInfo( "WriteTaskTemplateEntity", typeof( TaskTemplate ) ) );
            methodTable.Insert( 20, new EntityMethodInfo( "WriteTaskEntity", typeof( Task ) ) );
            methodTable.Insert( 21, new EntityMethodInfo( "WriteModuleIDEntity", typeof( ModuleID ) ) );
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Returns the folder of the entry assembly. Both Open and Flush build the LegacyExport
        /// staging path from it.
        /// </summary>
        private static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }
        #endregion
    }
}
