using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// Grid layer whose cell values are strings. Cells can hold several named or indexed fields.
	/// </summary>
	public interface IGridLayerString : IGridLayer {
		/// <summary>
		/// Returns all the values contained
		/// </summary>
		string[,,] this[bool sparseData] {
			get;
			set;
		}

		/// <summary>
		/// returns all the data in either i,j based arrays
		/// </summary>
		string[,] this[AccessMethod order, int segmentIndex, bool sparseData] {
			// segmentIndex picks a row or a column, depending on order.
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the array of data from all x, y's with given name, otherwise empty values<br/> 
		/// zero-onebased indexbased (ith column, jth row or jth column, ith row of the array) for the field with the given name
		/// </summary>
		string[] this[AccessMethod order, int segmentIndex, int index] {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the array of data from all x, y's with given name, otherwise empty values<br/> 
		/// zero-onebased indexbased (ith column, jth row or jth column, ith row of the array) for the field with the given name
		/// </summary>
		string[] this[AccessMethod order, int segmentIndex, string index] {
			get;
			set;
		}

		/// <summary>
		/// All cells for one field, chosen by its position.
		/// </summary>
		string[,] this[int index] {
			get;
			set;
		}
		
		/// <summary>
		/// All cells for one field, chosen by its name.
		/// </summary>
		string[,] this[string index] {
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the data in this grid set at the specified data-bank based x and y locations
		/// </summary>
		string[] this[int x, int y, bool sparseData] {
			get;
			set;
		}
		
		/// <summary>
		/// Gets or sets the value in this grid set at the specified datafield with the innerIndex, 
		/// and x and y data storing locations
		/// </summary>
		string this[int x, int y, int index] {
			// x and y pick the cell, and index picks the field within it.
			get;
			set;
		}

		string this[int x, int y, string index] {
			get;
			set;
		}
	}
}
