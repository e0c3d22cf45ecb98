/*
 * Immutable fertilizer record set only by its constructor; SetupData.AddFertilizerInfo writes type
 * tag, fertilizer tag, material class and registration number, in that order, as one Fertilizer
 * line.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// One fertilizer under its fertilizer type: material class and registration number.
    /// </summary>
    public sealed class FertilizerInfo
    {
        private int _fertilizerTypeTagId;
        private int _fertilizerTagId;
        /// <summary>
        /// Written as the enumeration's integer value.
        /// </summary>
        private MaterialClass _materialClass;
        /// <summary>
        /// A null number is written as an empty column, and no format is checked.
        /// </summary>
        private string _registrationNumber;

        public FertilizerInfo(int fertilizerTypeTagId, int fertilizerTagId, MaterialClass materialClass, string registrationNumber)
        {
            _fertilizerTypeTagId = fertilizerTypeTagId;
            _fertilizerTagId = fertilizerTagId;
            _materialClass = materialClass;
            _registrationNumber = registrationNumber;
        }

        public int FertilizerTypeTagId
        {
            get { return _fertilizerTypeTagId; }
        }

        public int FertilizerTagId
        {
            get { return _fertilizerTagId; }
        }

        public MaterialClass MaterialClass
        {
            get { return _materialClass; }
        }

        public string RegistrationNumber
        {
            get { return _registrationNumber; }
        }
    }
}
