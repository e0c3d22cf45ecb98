/*
 * Immutable pesticide record set only by its constructor; SetupData.AddPesticideInfo writes type
 * tag, pesticide tag, material class, registration number and restriction flag, in that order, as
 * one Pesticide line.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// One pesticide under its pesticide type: material class, registration number and whether its use is restricted.
    /// </summary>
    public sealed class PesticideInfo
    {
        private int _pesticideTypeTagId;
        private int _pesticideTagId;
        /// <summary>
        /// Written as the enumeration's integer value.
        /// </summary>
        private MaterialClass _materialClass;
        /// <summary>
        /// A null number becomes an empty column.
        /// </summary>
        private string _registrationNumber;
        /// <summary>
        /// Written as 1 when true and 0 when false.
        /// </summary>
        private bool _restricted;

        public PesticideInfo(int pesticideTypeTagId, int pesticideTagId, MaterialClass materialClass, string registrationNumber, bool restricted)
        {
            _pesticideTypeTagId = pesticideTypeTagId;
            _pesticideTagId = pesticideTagId;
            _materialClass = materialClass;
            _registrationNumber = registrationNumber;
            _restricted = restricted;
        }

        public int PesticideTypeTagId
        {
            get { return _pesticideTypeTagId; }
        }

        public int PesticideTagId
        {
            get { return _pesticideTagId; }
        }

        public MaterialClass MaterialClass
        {
            get { return _materialClass; }
        }

        public string RegistrationNumber
        {
            get { return _registrationNumber; }
        }

        public bool Restricted
        {
            get { return _restricted; }
        }
    }
}
