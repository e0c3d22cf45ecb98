namespace RallaRia.SpatialII.DefaultImplementation
{
	/// <summary>
	/// Represents a bookmark for spatial value instances.
	/// </summary>
	public class DefSpatialValueBookmark
	{
		private int _currentRowIndex;
		private int _currentICValueIndex;
		#region Constructors

		public DefSpatialValueBookmark(int currentRowIndex)
		{
			_currentRowIndex = currentRowIndex;
			// -1 marks that there is no IC value position, as for row-per-cell values.
			_currentICValueIndex = -1;
		}

		public DefSpatialValueBookmark(int currentRowIndex,int currentICValueIndex)
		{
			_currentRowIndex = currentRowIndex;
			_currentICValueIndex = currentICValueIndex;
		}

		#endregion

		#region Properties

		/// <summary>
		/// index of the current row
		/// </summary>
		public int CurrentRowIndex
		{
			get {return _currentRowIndex;}
		}
		/// <summary>
		/// index of the current ICValue and only used for interleaved
		/// and columnwise spatial values, otherwise -1
		/// </summary>
		public int CurrentICValueIndex
		{
			get {return _currentICValueIndex;}
		}
				#endregion

	}
}
