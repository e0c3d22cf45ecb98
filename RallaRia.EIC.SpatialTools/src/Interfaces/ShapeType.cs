namespace RallaRia.GISGeneral.Interfaces
{
   /// <summary>
   /// These values are not consecutive, so do not use them as array indexes.
   /// </summary>
   public enum ShapeType
    {
		Point = 0,
		Line = 1,
		Polygon = 5,
		MultiPointM = 6
    };

	/// <summary>
	/// Indicates the type of layer being read/written. The SHAPE type denotes
	/// a collection of shapes as defined above while the RASTER_GRID type
	/// denote raster layer data where the data is evenly spaced over a grid.
	/// </summary>
	public enum SpatialLayerType
	{
		/// <summary>
		/// Another SpatialLayerType exists in the Processor namespace with the same values but
		/// different names.
		/// </summary>
		Shape = 0,
		Raster = 1
	}

	/// <summary>
	/// Indicates the type of shapes being read/written.
	/// </summary>
	public enum SpatialShapeLayerType{
		/// <summary>
		/// The numbering differs from ShapeType, where polygon is 5, so a cast between the two
		/// enums does not map polygon correctly.
		/// </summary>
		Point       = 0,
		Line        = 1,
		Polygon     = 2,
		// Other names of Line that the RCD spatial items use (flag and drain lines, levee and
		// survey coordinate lists).
		Polyline    = Line,
		eCSList     = Line
	}
}
