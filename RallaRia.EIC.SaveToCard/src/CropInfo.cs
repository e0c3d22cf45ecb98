/*
 * Immutable crop record set only by its constructor; SetupData.AddCropInfo writes it as a Crop
 * line of tag, category, weight and moisture.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Crop details: category, standard weight (lb per bushel or bale) and standard moisture (percent).
    /// </summary>
    public sealed class CropInfo
    {
        private int _cropTagId;
        /// <summary>
        /// Written to the card as the enumeration's integer value, not its name.
        /// </summary>
        private CropCategory _category;
        private double _standardWeight;
        private double _standardMoisture;

        /// <summary>
        /// Weight and moisture are stored unchecked; AddRecord prints them in the invariant
        /// culture, so 56.5 stays 56.5 on any machine.
        /// </summary>
        public CropInfo(int cropTagId, CropCategory category, double standardWeight, double standardMoisture)
        {
            _cropTagId = cropTagId;
            _category = category;
            _standardWeight = standardWeight;
            _standardMoisture = standardMoisture;
        }

        public int CropTagId
        {
            get { return _cropTagId; }
        }

        public CropCategory Category
        {
            get { return _category; }
        }

        public double StandardWeight
        {
            get { return _standardWeight; }
        }

        public double StandardMoisture
        {
            get { return _standardMoisture; }
        }
    }
}
