/*
 * Immutable record of one contract, built once through the constructor and read through get-only
 * properties. SetupData.AddContractInfo writes its values as a Contract line in the order season,
 * farm, field, contractor, contract tag, number.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// One contract: season, farm and field, contractor, contract tag and number.
    /// </summary>
    public sealed class ContractInfo
    {
        private int _seasonYear;
        private int _farmTagId;
        private int _fieldTagId;
        private int _contractorTagId;
        private int _contractTagId;
        /// <summary>
        /// Kept as given; a null number becomes an empty column because AddRecord converts it with
        /// Convert.ToString.
        /// </summary>
        private string _contractNumber;

        /// <summary>
        /// No value is checked, so zero or negative tags pass through to the card unchanged.
        /// </summary>
        public ContractInfo(int seasonYear, int farmTagId, int fieldTagId, int contractorTagId, int contractTagId, string contractNumber)
        {
            _seasonYear = seasonYear;
            _farmTagId = farmTagId;
            _fieldTagId = fieldTagId;
            _contractorTagId = contractorTagId;
            _contractTagId = contractTagId;
            _contractNumber = contractNumber;
        }

        public int SeasonYear
        {
            get { return _seasonYear; }
        }

        public int FarmTagId
        {
            get { return _farmTagId; }
        }

        public int FieldTagId
        {
            get { return _fieldTagId; }
        }

        public int ContractorTagId
        {
            get { return _contractorTagId; }
        }

        public int ContractTagId
        {
            get { return _contractTagId; }
        }

        public string ContractNumber
        {
            get { return _contractNumber; }
        }
    }
}
