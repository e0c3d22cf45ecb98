namespace RallaRia.GISGeneral
{
    /// <summary>
    /// Basic type "Coordinate" allows comparing features, analysis, and displaying.
    /// </summary>
    // DO NOT CHANGE THE STRUCT ACCESS MODIFIER!
    public struct Coordinate
    {
        /// <summary>
        /// X and Y can be set freely after construction, but setting them never clears or changes
        /// the empty flag.
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }
        public double Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }

        // This constructor is necessary to allow include comparing against new points
        public Coordinate(double x, double y)
        {
            // Only this constructor marks the holder as holding values; a default-constructed
            // Coordinate leaves the flag at false, so IsEmpty is true for it.
            _hasValues = true;
            _x = x;
            _y = y;
        }

        // Boolean flag indicates holder contains no values.
        public bool IsEmpty { get { return !_hasValues; } }

        // Specific comparison method.
        public bool Equals(Coordinate point)
        {
            bool retVal = false;

            // Exact double comparison, with no tolerance, so values that differ only by rounding
            // compare unequal.
            if ((point.X == X) && (point.Y == Y))
            {
                retVal = true;
            }

            return retVal;
        }

        // Private variable to set/get X value.
        private double _x;
        // Private variable to set/get Y value.
        private double _y;
        // Readonly Boolean to prevent modified outside of struct constructor.
        private readonly bool _hasValues;
        // Simplification to convert between degrees and radians
        public static double DegreeRadianFactor = (System.Math.PI) / 180.0;
  }
}
