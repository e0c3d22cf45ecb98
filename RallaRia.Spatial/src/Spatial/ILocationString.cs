using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// The string indexers hide the bool ones from ILocation.
	/// </summary>
	public interface ILocationString : ILocation {
		string this[int index] {
			get;
			set;
		}
		string this[string name] {
			get;
			set;
		}
		/// <summary>
		/// Returns the array of values for each datafield
		/// </summary>
		string[] this[bool sparseData] {
			get;
			set;
		}
	}
}
