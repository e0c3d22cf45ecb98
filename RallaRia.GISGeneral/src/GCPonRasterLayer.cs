using RallaRia.GISGeneral;

namespace RallaRia.GISGeneral
{
/// <summary>
/// This class represents a GCP ( Ground Control Points)
/// on raster layer. The host application will use this
/// class to correct moved raster layer
/// </summary>
public class GCPonRasterLayer
{
    #region Member Variable

    private string _name;
    private int _pixelX;
    private int _pixelY;

    private GCPOnVectorLayer _matchGcpOnVectorLayer;
    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="GCPonRasterLayer"/> class.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <param name="pixelX">The pixel X.</param>
    /// <param name="pixelY">The pixel Y.</param>
    public GCPonRasterLayer(string name, int pixelX, int pixelY)
    {
        _name = name;
        _pixelX = pixelX;
        _pixelY = pixelY;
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
    /// Gets or sets the pixel X.
    /// </summary>
    /// <value>The pixel X.</value>
    public int PixelX
    {
        get { return _pixelX; }
        set { _pixelX = value; }
    }


    /// <summary>
    /// Gets or sets the pixel Y.
    /// </summary>
    /// <value>The pixel Y.</value>
    public int PixelY
    {
        get { return _pixelY; }
        set { _pixelY = value; }
    }

    /// <summary>
    /// Gets or sets the matching GCPOnVectorLayer.
    /// </summary>
    /// <value>The matching GCPOnVectorLayer.</value>
    public GCPOnVectorLayer MatchingGcpOnVectorLayer
    {
        // The pairing is not kept symmetric; the caller must set MatchingGCPOnVectorLayer on the
        // other side as well.
        get { return _matchGcpOnVectorLayer; }
        set { _matchGcpOnVectorLayer = value; }
    }

        #endregion

        #region Override Method

        /// <summary>
        /// Returns Name, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
