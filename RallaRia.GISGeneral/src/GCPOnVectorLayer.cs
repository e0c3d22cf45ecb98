using RallaRia.GISGeneral;

namespace RallaRia.GISGeneral
{
    /// <summary>
    /// This class represents a GCP ( Ground Control Points)
    /// on vector layer. The host application will use this
    /// class to correct moved raster layer
    /// </summary>
    public class GCPOnVectorLayer
    {
        #region Member Variable

        private string _name;
        private double _lat;
        private double _lon;
        private double _easting;
        private double _northing;

        private GCPonRasterLayer _matchGCPonRasterLayer;
        #endregion

        #region Constructor
     
        /// <summary>
        /// Initializes a new instance of the <see cref="GCPOnVectorLayer"/> class.
        /// </summary>
        /// <param name="easting">The easting.</param>
        /// <param name="northing">The northing.</param>
        /// <param name="zone">The zone.</param>
        /// <param name="name">The name.</param>
        /// <remarks>
        /// Initializes a new instance of the <see cref="GCPOnVectorLayer"/> class., the coordinate values must be latitude and logtitude
        /// If UTM is provided, then zone must be passed in
        /// </remarks>
        public GCPOnVectorLayer(double easting,double northing , int zone,
            string name)
        {
            _name = name;
            _easting = easting;
            _northing = northing;
           
            // Any zone above -100 means easting and northing are UTM metres and are converted to
            // WGS 84 latitude and longitude; -100 or below means the two values are already
            // longitude and latitude.
            if (zone > -100) // -100 is used as dummy
            {
                 CoordinateProjection cp = new CoordinateProjection();
                // The converted coordinate comes back with longitude in X and latitude in Y.
                Coordinate coord = cp.UTMtoLL(
                    new Coordinate(_easting, _northing),zone,Ellipsoid.WGS_84);

                _lon = coord.X;
                _lat = coord.Y;
            }
            else // lat, lon is provided
            {
                // In this branch Easting and Northing keep the raw longitude and latitude, so they
                // are not projected values.
                _lon = easting;
                _lat = northing;

            }
                  
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets or sets the lat.
        /// </summary>
        /// <value>The lat.</value>
        public double Lat
        {
            // Setting Lat or Lon does not update Easting or Northing, so the two pairs can drift
            // apart after construction.
            get { return _lat; }
            set { _lat = value; }
        }

        /// <summary>
        /// Gets or sets the lon.
        /// </summary>
        /// <value>The lon.</value>
        public double Lon
        {
            get { return _lon; }
            set { _lon = value; }
        }


        /// <summary>
        /// Gets the easting.
        /// </summary>
        /// <value>The easting.</value>
        public double Easting
        {
            get { return _easting; }
        }

        /// <summary>
        /// Gets the northing.
        /// </summary>
        /// <value>The northing.</value>
        public double Northing
        {
            get { return _northing; }
        }

        /// <summary>
        /// Gets or sets the matching GCPonRasterLayer.
        /// </summary>
        /// <value>The matching GCPonRasterLayer.</value>
        public GCPonRasterLayer MatchingGCPonRasterLayer
        {
            // The link is one-way; setting it here does not set the reverse link on the raster
            // point.
            get { return _matchGCPonRasterLayer; }
            set { _matchGCPonRasterLayer = value; }
        }
        #endregion

        #region Override Method
        /// <summary>
        /// Returns Name, so a null name yields a null string in lists that display this object.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion

      
    }    
}
