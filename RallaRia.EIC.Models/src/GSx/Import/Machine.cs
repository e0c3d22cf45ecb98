/*
 * Plain data holder for a machine's name, model and two serial numbers. All are strings that
 * default to empty rather than null. Tag and parent come from TaggedEntity.
 */
namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>Describes a machine and its serial numbers.</summary>
    public class Machine : TaggedEntity
    {
        private string _model = string.Empty;
        private string _unitSerialNumber = string.Empty;
        /// <summary>
        /// Kept as a string here, unlike the long used for the same value in FieldFeatures.
        /// </summary>
        private string _mappingProcessorSerialNumber = string.Empty;
        private string _name = string.Empty;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string UnitSerialNumber
        {
            get { return _unitSerialNumber; }
            set { _unitSerialNumber = value; }
        }

        public string MappingProcessorSerialNumber
        {
            get { return _mappingProcessorSerialNumber; }
            set { _mappingProcessorSerialNumber = value; }
        }
    }
}
