/*
 * Immutable record passed to SetupData.AddIPVerifyInfo, which writes it as an IPVerify line of
 * farm, field, crop and variety tags in that order.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// An identity-preserved crop and variety of a farm's field, by tags.
    /// </summary>
    public sealed class IdentityPreservedInfo
    {
        private int _farmTagId;
        private int _fieldTagId;
        private int _cropTagId;
        private int _varietyTagId;

        /// <summary>
        /// All four tags are stored unchecked, so the record holds whatever pairing the caller
        /// supplies.
        /// </summary>
        public IdentityPreservedInfo(int farmTagId, int fieldTagId, int cropTagId, int varietyTagId)
        {
            _farmTagId = farmTagId;
            _fieldTagId = fieldTagId;
            _cropTagId = cropTagId;
            _varietyTagId = varietyTagId;
        }

        public int FarmTagId
        {
            get { return _farmTagId; }
        }

        public int FieldTagId
        {
            get { return _fieldTagId; }
        }

        public int CropTagId
        {
            get { return _cropTagId; }
        }

        public int VarietyTagId
        {
            get { return _varietyTagId; }
        }
    }
}
