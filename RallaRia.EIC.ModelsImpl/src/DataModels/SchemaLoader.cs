/*
 * Chooses which embedded resource set to read from the display described by a DisplayInfo, and
 * exposes a fixed set of named strings from it. The constructor stores the DisplayInfo and calls
 * GetResxFile, which both assigns and returns the ResourceManager. Each property then looks up the
 * resource whose key matches its own name. GetVersion reads the major part of the display's global
 * version.
 */
using System.Resources;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.GS2_2600.Current;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.GS3_2630.Current;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    public class SchemaLoader
    {
        /// <summary>
        /// Decides in GetResxFile which resource set is used, and stays fixed for the object's
        /// lifetime.
        /// </summary>
        private readonly Models.DisplayInfo displayInfo;

        /// <summary>
        /// Public and writable; GetResxFile also assigns it, so calling that method again or
        /// setting this field changes what every property below returns.
        /// </summary>
        public ResourceManager resourceManager;
        #region Resource Strings

        /// <summary>
        /// Each property in this region reads the resource with the same key from resourceManager
        /// on every access; ResourceManager.GetString returns null for a key the chosen set does
        /// not contain.
        /// </summary>
        public string RCDSpatialCatalogFieldWaterManagement
        {
            get { return resourceManager.GetString("RCDSpatialCatalogFieldWaterManagement"); }
        }
        public string RCDSpatialCatalogFlagItems
        {
            get { return resourceManager.GetString("RCDSpatialCatalogFlagItems"); }
        }
        public string RCDSpatialCatalogFieldIEItems
        {
            get { return resourceManager.GetString("RCDSpatialCatalogFieldIEItems"); }
        }
        public string RCDSpatialCatalog
        {
            get { return resourceManager.GetString("RCDSpatialCatalog"); }
        }
        public string RCDFieldDocFuelDiary
        {
            get { return resourceManager.GetString("RCDFieldDocFuelDiary"); }
        }
        public string RCDFieldDocLoadFile
        {
            get { return resourceManager.GetString("RCDFieldDocLoadFile"); }
        }
        public string RCDFieldDocTankFillCalculator
        {
            get { return resourceManager.GetString("RCDFieldDocTankFillCalculator"); }
        }
        public string RCDFieldDocTransport
        {
            get { return resourceManager.GetString("RCDFieldDocTransport"); }
        }
        public string SpatialTypes
        {
            get { return resourceManager.GetString("SpatialTypes"); }
        }
        public string RCDSpatialCatalogABCurves
        {
            get { return resourceManager.GetString("RCDSpatialCatalogABCurves"); }
        }
        public string RCDSpatialCatalogFieldABCurves
        {
            get { return resourceManager.GetString("RCDSpatialCatalogFieldABCurves"); }
        }
        public string RCDSpatialCatalogFieldItems
        {
            get { return resourceManager.GetString("RCDSpatialCatalogFieldItems"); }
        }
 
        public string RCDSpatialCatalogBase
        {
            get { return resourceManager.GetString("RCDSpatialCatalogBase"); }
        }

        public string jdtypes
        {
            get { return resourceManager.GetString("jdtypes"); }
        }
        public string RCDFieldDocLogFile
        {
            get { return resourceManager.GetString("RCDFieldDocLogFile"); }
        }
        public string RCDFieldDocSetup
        {
            get { return resourceManager.GetString("RCDFieldDocSetup"); }
        }
        #endregion
        public SchemaLoader(Models.DisplayInfo displayInfo)
        {
            this.displayInfo = displayInfo;
            // GetResxFile has already stored the manager in the field, so this assignment stores
            // the same value again.
            resourceManager = GetResxFile();
        }
        
        public int GetVersion()
        {
            // For a global version of 3.2 this returns 3; the minor and later parts are dropped.
            return displayInfo.GlobalVersion.Major;
        }

        /// <summary>
        /// Gets the specific Function strings for GS2 or GS3 based 
        /// on displayInfo
        /// </summary>
        public ResourceManager GetResxFile()
        {
            switch (displayInfo.DisplayName)
            {
                case Models.DisplayName.GreenStar_2600:           // fall through
                case Models.DisplayName.GreenStar_2600_Cooperator:// fall through
                    // Both 2600 display names read the GS2 2600 resources, whatever DisplayInfo
                    // instance carries them.
                    resourceManager = new ResourceManager(typeof(Current_GS2_2600));
                    break;

                case Models.DisplayName.Command_Center:
                    // The Command Center has its own displayInfo object, but
                    // its models factory share that of GS2_2600.
                    if (displayInfo == Models.DisplayInfo.Current_Command_Center)
                    {
                        // Only a DisplayInfo equal to the current Command Center reads the GS3
                        // 2630 resources; any other Command Center DisplayInfo falls through to
                        // the GS2 2600 set.
                        resourceManager = new ResourceManager(typeof(Current_GS3_2630));
                    }
                    else
                    {
                        resourceManager = new ResourceManager(typeof(Current_GS2_2600));
                    }
                    break;
                case Models.DisplayName.GreenStar_2630:           // fall through
                case Models.DisplayName.GreenStar_2630_Cooperator: // fall through
                    if (displayInfo == Models.DisplayInfo.Current_GS3_2630 ||
                        displayInfo == Models.DisplayInfo.Current_GS3_2630_Cooperator)
                    {
                        resourceManager = new ResourceManager(typeof(Current_GS3_2630));
                    }
                    else if (displayInfo == Models.DisplayInfo.Previous_GS3_2630)
                    {
                        // The previous GS3 2630 display reads the same resource set as the current
                        // one.
                        resourceManager = new ResourceManager(typeof(Current_GS3_2630));
                    }
                    // A 2630 DisplayInfo that matches none of the three checks leaves
                    // resourceManager as it was, which on the constructor's call is still null, so
                    // later property reads find no manager.
                    break;
                default:
                    // Any other display name raises NotSupportedException, which then escapes from
                    // the constructor.
                    throw new System.NotSupportedException();
            }

            // Returns the field itself, so the chosen manager is visible both through the return
            // value and through resourceManager.
            return resourceManager;
        }
    }
}
