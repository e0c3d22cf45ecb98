/*
 * Names one seed lot for a variety, keyed by the crop and variety tags.
 */
namespace RallaRia.EIC.SaveToCard
{
    public sealed class VarietyLotsInfo
    {
        private int _cropTagId;
        private int _varietyTagId;
        private string _lot = string.Empty;

        public VarietyLotsInfo()
        {
        }

        /// <summary>
        /// Stores the lot string as given, so null replaces the empty default; the crop and variety
        /// tags are both ints and must not be swapped.
        /// </summary>
        public VarietyLotsInfo(int cropTagId, int varietyTagId, string lot)
        {
            _cropTagId = cropTagId;
            _varietyTagId = varietyTagId;
            _lot = lot;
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

        public string Lot
        {
            get { return _lot; }
            set { _lot = value; }
        }
    }
}
