//------------------------------------------------------------------------------
// Strongly typed resource class for Models.resx (manifest name RallaRia.EIC.Models.Models.resources).
//------------------------------------------------------------------------------

namespace RallaRia.EIC.Models
{
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Models
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Models()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RallaRia.EIC.Models.Models", typeof(Models).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to ABLine.
        /// </summary>
        internal static string ABLine
        {
            get { return ResourceManager.GetString("ABLine", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to AirTemp.
        /// </summary>
        internal static string AirTemp
        {
            get { return ResourceManager.GetString("AirTemp", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ApplicationMethod.
        /// </summary>
        internal static string ApplicationMethod
        {
            get { return ResourceManager.GetString("ApplicationMethod", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Destination array is not long enough to copy all the items in the collection. Check array index and length..
        /// </summary>
        internal static string argumentArrayLength
        {
            get { return ResourceManager.GetString("argumentArrayLength", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Count must be positive and count must refer to a location within the string/array/collection..
        /// </summary>
        internal static string argumentCount
        {
            get { return ResourceManager.GetString("argumentCount", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset and length were out of bounds for the array or count is greater than the number of elements from index to the end of the source collection..
        /// </summary>
        internal static string argumentInvalidRange
        {
            get { return ResourceManager.GetString("argumentInvalidRange", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Array is multidimensional.
        /// </summary>
        internal static string argumentMultidimensional
        {
            get { return ResourceManager.GetString("argumentMultidimensional", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Non-negative number required.
        /// </summary>
        internal static string argumentNegative
        {
            get { return ResourceManager.GetString("argumentNegative", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Destination array was not long enough. Check index and length, starting at arrayIndex..
        /// </summary>
        internal static string argumentSectionCollection
        {
            get { return ResourceManager.GetString("argumentSectionCollection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to array.
        /// </summary>
        internal static string array
        {
            get { return ResourceManager.GetString("array", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to arrayIndex.
        /// </summary>
        internal static string arrayIndex
        {
            get { return ResourceManager.GetString("arrayIndex", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Assign.
        /// </summary>
        internal static string Assign
        {
            get { return ResourceManager.GetString("Assign", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file does not have the expected format..
        /// </summary>
        internal static string BadFileFormat
        {
            get { return ResourceManager.GetString("BadFileFormat", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Brand.
        /// </summary>
        internal static string Brand
        {
            get { return ResourceManager.GetString("Brand", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to '{0}' can not be changed once initialized..
        /// </summary>
        internal static string CantChangeOnceInitialized
        {
            get { return ResourceManager.GetString("CantChangeOnceInitialized", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to capacity.
        /// </summary>
        internal static string capacity
        {
            get { return ResourceManager.GetString("capacity", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CircleTrack.
        /// </summary>
        internal static string CircleTrack
        {
            get { return ResourceManager.GetString("CircleTrack", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Client.
        /// </summary>
        internal static string Client
        {
            get { return ResourceManager.GetString("Client", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to collection.
        /// </summary>
        internal static string collection
        {
            get { return ResourceManager.GetString("collection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Component.
        /// </summary>
        internal static string Component
        {
            get { return ResourceManager.GetString("Component", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solution Rate.
        /// </summary>
        internal static string ComponentRate
        {
            get { return ResourceManager.GetString("ComponentRate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contract Number.
        /// </summary>
        internal static string ContractNumber
        {
            get { return ResourceManager.GetString("ContractNumber", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Contractor.
        /// </summary>
        internal static string Contractor
        {
            get { return ResourceManager.GetString("Contractor", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to count.
        /// </summary>
        internal static string count
        {
            get { return ResourceManager.GetString("count", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Crop.
        /// </summary>
        internal static string Crop
        {
            get { return ResourceManager.GetString("Crop", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Crop Variety.
        /// </summary>
        internal static string CropVariety
        {
            get { return ResourceManager.GetString("CropVariety", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Depth.
        /// </summary>
        internal static string Depth
        {
            get { return ResourceManager.GetString("Depth", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DepthUnitOfMeasure.
        /// </summary>
        internal static string DepthUnitOfMeasure
        {
            get { return ResourceManager.GetString("DepthUnitOfMeasure", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Display Name.
        /// </summary>
        internal static string DisplayName
        {
            get { return ResourceManager.GetString("DisplayName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to East Distance.
        /// </summary>
        internal static string EastDistance
        {
            get { return ResourceManager.GetString("EastDistance", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enumeration has either not started or has already finished..
        /// </summary>
        internal static string enumeratorCollectionElement
        {
            get { return ResourceManager.GetString("enumeratorCollectionElement", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Collection that the enumerator was created for has been modified since that time..
        /// </summary>
        internal static string enumeratorInvalidated
        {
            get { return ResourceManager.GetString("enumeratorInvalidated", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Farm.
        /// </summary>
        internal static string Farm
        {
            get { return ResourceManager.GetString("Farm", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fertilizer Type.
        /// </summary>
        internal static string FertilizerType
        {
            get { return ResourceManager.GetString("FertilizerType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field.
        /// </summary>
        internal static string Field
        {
            get { return ResourceManager.GetString("Field", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field Area.
        /// </summary>
        internal static string FieldArea
        {
            get { return ResourceManager.GetString("FieldArea", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Flags.
        /// </summary>
        internal static string FieldFeatures
        {
            get { return ResourceManager.GetString("FieldFeatures", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Field Locator.
        /// </summary>
        internal static string FieldLocator
        {
            get { return ResourceManager.GetString("FieldLocator", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to File Name.
        /// </summary>
        internal static string FileName
        {
            get { return ResourceManager.GetString("FileName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Flag.
        /// </summary>
        internal static string Flag
        {
            get { return ResourceManager.GetString("Flag", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Humidity.
        /// </summary>
        internal static string Humidity
        {
            get { return ResourceManager.GetString("Humidity", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Implement.
        /// </summary>
        internal static string Implement
        {
            get { return ResourceManager.GetString("Implement", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ImplementType.
        /// </summary>
        internal static string ImplementType
        {
            get { return ResourceManager.GetString("ImplementType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to index.
        /// </summary>
        internal static string index
        {
            get { return ResourceManager.GetString("index", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid argument value.
        /// </summary>
        internal static string InvalidArgument
        {
            get { return ResourceManager.GetString("InvalidArgument", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid call of CreatePerAreaFilter on a non-acreage task.
        /// </summary>
        internal static string InvalidCallOfCreatePerAreaFilter
        {
            get { return ResourceManager.GetString("InvalidCallOfCreatePerAreaFilter", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid field shape type '{0}'..
        /// </summary>
        internal static string InvalidFieldShapeType
        {
            get { return ResourceManager.GetString("InvalidFieldShapeType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The property cannot be null..
        /// </summary>
        internal static string InvalidParameterNull
        {
            get { return ResourceManager.GetString("InvalidParameterNull", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The unit of measure is not valid for {0}..
        /// </summary>
        internal static string invalidUnitType
        {
            get { return ResourceManager.GetString("invalidUnitType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Only the predefined value names can be looked up; rate columns are found by rate id..
        /// </summary>
        internal static string InvalidValueNameArgument
        {
            get { return ResourceManager.GetString("InvalidValueNameArgument", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Long Name.
        /// </summary>
        internal static string LongName
        {
            get { return ResourceManager.GetString("LongName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to lot.
        /// </summary>
        internal static string lot
        {
            get { return ResourceManager.GetString("lot", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Machine.
        /// </summary>
        internal static string Machine
        {
            get { return ResourceManager.GetString("Machine", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to MachineType.
        /// </summary>
        internal static string MachineType
        {
            get { return ResourceManager.GetString("MachineType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to maxLatitude.
        /// </summary>
        internal static string maxLatitude
        {
            get { return ResourceManager.GetString("maxLatitude", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The maximum latitude has an unexpected representation..
        /// </summary>
        internal static string maxLatRep
        {
            get { return ResourceManager.GetString("maxLatRep", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to maxLongitude.
        /// </summary>
        internal static string maxLongitude
        {
            get { return ResourceManager.GetString("maxLongitude", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The maximum longitude has an unexpected representation..
        /// </summary>
        internal static string maxLonRep
        {
            get { return ResourceManager.GetString("maxLonRep", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to minLatitude.
        /// </summary>
        internal static string minLatitude
        {
            get { return ResourceManager.GetString("minLatitude", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The minimum latitude has an unexpected representation..
        /// </summary>
        internal static string minLatRep
        {
            get { return ResourceManager.GetString("minLatRep", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to minLongitude.
        /// </summary>
        internal static string minLongitude
        {
            get { return ResourceManager.GetString("minLongitude", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The minimum longitude has an unexpected representation..
        /// </summary>
        internal static string minLonRep
        {
            get { return ResourceManager.GetString("minLonRep", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate need to be initialized before addining section data..
        /// </summary>
        internal static string MustInitializeRate
        {
            get { return ResourceManager.GetString("MustInitializeRate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name
        {
            get { return ResourceManager.GetString("Name", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to North Distance.
        /// </summary>
        internal static string NorthDistance
        {
            get { return ResourceManager.GetString("NorthDistance", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The line does not hold enough parameters..
        /// </summary>
        internal static string NotEnoughParameters
        {
            get { return ResourceManager.GetString("NotEnoughParameters", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Argument cannot be null..
        /// </summary>
        internal static string NullArgument
        {
            get { return ResourceManager.GetString("NullArgument", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Operation.
        /// </summary>
        internal static string Operation
        {
            get { return ResourceManager.GetString("Operation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to An operation with OperID='{0}' already exists..
        /// </summary>
        internal static string OperationAlreadyExists
        {
            get { return ResourceManager.GetString("OperationAlreadyExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Other Operation Type.
        /// </summary>
        internal static string OtherOperationType
        {
            get { return ResourceManager.GetString("OtherOperationType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The parameter {0} has already been added..
        /// </summary>
        internal static string ParameterAlreadyAdded
        {
            get { return ResourceManager.GetString("ParameterAlreadyAdded", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parent not a task '{0}'..
        /// </summary>
        internal static string ParentNotTask
        {
            get { return ResourceManager.GetString("ParentNotTask", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pest.
        /// </summary>
        internal static string Pest
        {
            get { return ResourceManager.GetString("Pest", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Pesticide Type.
        /// </summary>
        internal static string PesticideType
        {
            get { return ResourceManager.GetString("PesticideType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProcSeason.
        /// </summary>
        internal static string ProcSeason
        {
            get { return ResourceManager.GetString("ProcSeason", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product.
        /// </summary>
        internal static string Product
        {
            get { return ResourceManager.GetString("Product", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product Name.
        /// </summary>
        internal static string ProductName
        {
            get { return ResourceManager.GetString("ProductName", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Product Rate.
        /// </summary>
        internal static string ProductRate
        {
            get { return ResourceManager.GetString("ProductRate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Radius Offset.
        /// </summary>
        internal static string RadiusOffset
        {
            get { return ResourceManager.GetString("RadiusOffset", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The rate has an unexpected representation..
        /// </summary>
        internal static string rateRep
        {
            get { return ResourceManager.GetString("rateRep", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Rate.
        /// </summary>
        internal static string RateType
        {
            get { return ResourceManager.GetString("RateType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attempt to obtain a rate past the end of collection..
        /// </summary>
        internal static string ReadPastEndOfCollection
        {
            get { return ResourceManager.GetString("ReadPastEndOfCollection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Representation.
        /// </summary>
        internal static string Representation
        {
            get { return ResourceManager.GetString("Representation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to RF Block.
        /// </summary>
        internal static string RFBlock
        {
            get { return ResourceManager.GetString("RFBlock", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section.
        /// </summary>
        internal static string Section
        {
            get { return ResourceManager.GetString("Section", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A section with SectionID='{0}' already exists..
        /// </summary>
        internal static string SectionAlreadyExists
        {
            get { return ResourceManager.GetString("SectionAlreadyExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Section Rate.
        /// </summary>
        internal static string SectionRate
        {
            get { return ResourceManager.GetString("SectionRate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to A section rate with RateID='{0}' already exists..
        /// </summary>
        internal static string SectionRateAlreadyExists
        {
            get { return ResourceManager.GetString("SectionRateAlreadyExists", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Seed Size.
        /// </summary>
        internal static string SeedSize
        {
            get { return ResourceManager.GetString("SeedSize", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Shape Type need to be set before adding shape..
        /// </summary>
        internal static string ShapeTypeNotSet
        {
            get { return ResourceManager.GetString("ShapeTypeNotSet", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Sky.
        /// </summary>
        internal static string Sky
        {
            get { return ResourceManager.GetString("Sky", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SoilMoisture.
        /// </summary>
        internal static string SoilMoisture
        {
            get { return ResourceManager.GetString("SoilMoisture", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SoilTemp.
        /// </summary>
        internal static string SoilTemp
        {
            get { return ResourceManager.GetString("SoilTemp", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Solution Rate.
        /// </summary>
        internal static string SolutionRate
        {
            get { return ResourceManager.GetString("SolutionRate", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to SourceUnitOfMeasure.
        /// </summary>
        internal static string SourceUnitOfMeasure
        {
            get { return ResourceManager.GetString("SourceUnitOfMeasure", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        internal static string Status
        {
            get { return ResourceManager.GetString("Status", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to No stream named '{0}' was found on the card..
        /// </summary>
        internal static string StreamNotFoundErrorFmt
        {
            get { return ResourceManager.GetString("StreamNotFoundErrorFmt", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The tag is out of range..
        /// </summary>
        internal static string TagOutOfRange
        {
            get { return ResourceManager.GetString("TagOutOfRange", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tank Mix.
        /// </summary>
        internal static string TankMix
        {
            get { return ResourceManager.GetString("TankMix", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        internal static string Task
        {
            get { return ResourceManager.GetString("Task", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Task Area.
        /// </summary>
        internal static string TaskArea
        {
            get { return ResourceManager.GetString("TaskArea", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to TaskRegion.
        /// </summary>
        internal static string TaskRegion
        {
            get { return ResourceManager.GetString("TaskRegion", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The task region polygons must not contain sections..
        /// </summary>
        internal static string TaskRegionContainsSection
        {
            get { return ResourceManager.GetString("TaskRegionContainsSection", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to TillageType.
        /// </summary>
        internal static string TillageTypeInvalid
        {
            get { return ResourceManager.GetString("TillageTypeInvalid", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The variety locator holds too many varieties..
        /// </summary>
        internal static string TooManyVarieties
        {
            get { return ResourceManager.GetString("TooManyVarieties", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to {0} --&gt; {1}.
        /// </summary>
        internal static string ToStringParameter
        {
            get { return ResourceManager.GetString("ToStringParameter", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Type of object provided ({0}) does not match that expected by the hosting system ({1})..
        /// </summary>
        internal static string TypeMismatch
        {
            get { return ResourceManager.GetString("TypeMismatch", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected representation (or RepresentationManager initialization) encountered while initializing a ComponentRate with '{0}'.
        /// </summary>
        internal static string UnexpectedComponentRateRepresentation
        {
            get { return ResourceManager.GetString("UnexpectedComponentRateRepresentation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected representation (or RepresentationManager initialization) encountered while initializing a sensor status with '{0}'.
        /// </summary>
        internal static string UnexpectedSensorStatusRepresentation
        {
            get { return ResourceManager.GetString("UnexpectedSensorStatusRepresentation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected representation (or RepresentationManager initialization) encountered while initializing a SolutionRate with '{0}'.
        /// </summary>
        internal static string UnexpectedSolutionRateRepresentation
        {
            get { return ResourceManager.GetString("UnexpectedSolutionRateRepresentation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Unexpected representation (or RepresentationManager initialization) encountered while initializing a status with '{0}'.
        /// </summary>
        internal static string UnexpectedStatusRepresentation
        {
            get { return ResourceManager.GetString("UnexpectedStatusRepresentation", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string Value
        {
            get { return ResourceManager.GetString("Value", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to The capacity cannot be less than the number of items in the collection..
        /// </summary>
        internal static string valueCount
        {
            get { return ResourceManager.GetString("valueCount", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to WindDir.
        /// </summary>
        internal static string WindDir
        {
            get { return ResourceManager.GetString("WindDir", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to WindSpeed.
        /// </summary>
        internal static string WindSpeed
        {
            get { return ResourceManager.GetString("WindSpeed", resourceCulture); }
        }
    }
}
