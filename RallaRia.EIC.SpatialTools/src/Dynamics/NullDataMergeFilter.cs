namespace RallaRia.EIC.SpatialTools.Dynamics 
{
	/// <summary>
	/// Merge filter that never adds a value to the second statistics.
	/// </summary>
	public class NullDataMergeFilter : IDataMergeFilter
	{
		
		#region Private Members
		/// <summary>
		/// The data value is kept but never read by Filter.
		/// </summary>
		private DataValue _dataValue;
		private MultiVariableTimeShifter _parent = null;
		#endregion

		public NullDataMergeFilter(DataValue dataValue)
		{
			_dataValue = dataValue;
		}

		public DataValue DataValue
		{
			get{ return _dataValue;}
			set{_dataValue = value;}
		}

        /// <value>The time shifter.</value>
		public MultiVariableTimeShifter TimeShifter
		{
			get { return _parent; }
			set { _parent = value; }
		}

        ///<summary>
        /// Override the statement below inside your filter class and add
        /// Your custom filtering; return true to add value to 2 statistics
        /// return false to not add value to second statistics.
        ///<code>public  bool Filter(RallaRia.EIC.SpatialTools.Dynamics.DataValueInstance dviIncomming, RallaRia.EIC.SpatialTools.Dynamics.DataValueInstance dvi1, RallaRia.EIC.SpatialTools.Dynamics.DataValueInstance dvi2) {return true;}
        /// </code>
        ///</summary>
        public bool Filter(DataValueInstance dviIncomming, DataValueInstance dvi1, DataValueInstance dvi2)
        {
            // Always false, so an incoming value is never added to the second statistics.
            return false;
        }
	}
}
