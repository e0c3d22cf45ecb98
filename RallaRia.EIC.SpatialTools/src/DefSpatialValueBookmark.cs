namespace RallaRia.VALVIDEX.SpatialTools
{
    /// <summary>
    /// Stores the current index of an IC spatial value, in addition to the row index of the parent ISpatialShapeLayer.
    /// </summary>
    public class DefSpatialValueBookmark
    {
	    /// <summary>
	    /// The current value of the row.
	    /// </summary>
	    private int _currentRowIndex;

        /// <summary>
        /// The current value of the spatial value implementation.
        /// </summary>
	    private int _currentICValueIndex;

	    /// <summary>
	    /// Sets the value of the current row, while setting the current value of the spatial value implementation to -1.
	    /// </summary>
	    /// <param name="currentRowIndex">The current value.</param>
	    public DefSpatialValueBookmark(int currentRowIndex)
	    {
		    _currentRowIndex = currentRowIndex;
		    // -1 means no IC entry is current yet, the same state a freshly reset value starts
		    // from.
		    _currentICValueIndex = -1;
	    }

	    /// <summary>
	    /// Set the current values of the rows and spatial value implementations i respective. 
	    /// </summary>
	    /// <param name="currentRowIndex">The current value that corresponds to the row within an Integrated Circuit. </param>
	    /// <param name="currentICValueIndex">The current value that correlates to the value within an Integrated Circuit. </param>
	    public DefSpatialValueBookmark(int currentRowIndex, int currentICValueIndex)
	    {
		    // Both indices are stored as given, with no range check; restoring a bookmark relies
		    // on them matching the value list at that time.
		    _currentRowIndex = currentRowIndex;
		    _currentICValueIndex = currentICValueIndex;
	    }

	    /// <summary>
	    /// Returns the value of the row.
	    /// </summary>
	    public int CurrentRowIndex
	    {
		    get
		    {
			    return _currentRowIndex;
		    }
	    }

	    /// <summary>
	    /// Returns the value of the sapatial value implementation. 
	    /// </summary>
	    public int CurrentICValueIndex
	    {
		    get
		    {
			    return _currentICValueIndex;
		    }
	    }
    }
}
