/*
 * Records one crop variety: the crop and variety tags, a material form code, a brand, a weight
 * with a per-count, and a seed size, all as mutable properties.
 */
namespace RallaRia.EIC.SaveToCard
{
    public sealed class VarietyInfo
    {
        private int _cropTagId;
        private int _varietyTagId;
        /// <summary>
        /// Kept as a plain int; nothing here limits its range.
        /// </summary>
        private int _materialForm;
        /// <summary>
        /// Brand and seed size start empty, but the constructor and setters store null if given it.
        /// </summary>
        private string _brand = string.Empty;
        private double _weight;
        private int _perCount;
        private string _seedSize = string.Empty;

        public VarietyInfo()
        {
        }

        /// <summary>
        /// The first three arguments are all ints, so crop tag, variety tag and material form must
        /// be passed in that order.
        /// </summary>
        public VarietyInfo(int cropTagId, int varietyTagId, int materialForm, string brand, double weight, int perCount, string seedSize)
        {
            _cropTagId = cropTagId;
            _varietyTagId = varietyTagId;
            _materialForm = materialForm;
            _brand = brand;
            _weight = weight;
            _perCount = perCount;
            _seedSize = seedSize;
        }

        public int CropTagId
        {
            get { return _cropTagId; }
            set { _cropTagId = value; }
        }

        public int VarietyTagId
        {
            get { return _varietyTagId; }
            set { _varietyTagId = value; }
        }

        public int MaterialForm
        {
            get { return _materialForm; }
            set { _materialForm = value; }
        }

        public string Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }

        public double Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        public int PerCount
        {
            get { return _perCount; }
            set { _perCount = value; }
        }

        public string SeedSize
        {
            get { return _seedSize; }
            set { _seedSize = value; }
        }
    }
}
