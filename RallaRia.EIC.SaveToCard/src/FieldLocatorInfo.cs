/*
 * Immutable bounding box of a field, keyed by farm and field tags; SetupData.AddFieldLocator
 * writes it as a FieldLocator line with the longitudes before the latitudes.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// The bounds of a field, in degrees.
    /// </summary>
    public sealed class FieldLocatorInfo
    {
        private int _farmTagId;
        private int _fieldTagId;
        /// <summary>
        /// Nothing checks that each minimum is at most its maximum; the values go to the card as
        /// given, in the invariant culture.
        /// </summary>
        private double _minLongitude;
        private double _maxLongitude;
        private double _minLatitude;
        private double _maxLatitude;

        /// <summary>
        /// The argument order, minimum then maximum longitude and then latitude, matches the
        /// record's column order.
        /// </summary>
        public FieldLocatorInfo(int farmTagId, int fieldTagId, double minLongitude, double maxLongitude, double minLatitude, double maxLatitude)
        {
            _farmTagId = farmTagId;
            _fieldTagId = fieldTagId;
            _minLongitude = minLongitude;
            _maxLongitude = maxLongitude;
            _minLatitude = minLatitude;
            _maxLatitude = maxLatitude;
        }

        public int FarmTagId
        {
            get { return _farmTagId; }
        }

        public int FieldTagId
        {
            get { return _fieldTagId; }
        }

        public double MinLongitude
        {
            get { return _minLongitude; }
        }

        public double MaxLongitude
        {
            get { return _maxLongitude; }
        }

        public double MinLatitude
        {
            get { return _minLatitude; }
        }

        public double MaxLatitude
        {
            get { return _maxLatitude; }
        }
    }
}
