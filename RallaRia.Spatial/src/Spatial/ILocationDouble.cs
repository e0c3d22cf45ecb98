using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// The double indexers hide the bool ones from ILocation.
	/// </summary>
	public interface ILocationDouble : ILocation {
		double this[int index] {
			get;
			set;
		}
		double this[string name] {
			get;
			set;
		}
		/// <summary>
		/// Returns all the data values in an array
		/// </summary>
		double[] this[bool sparseData] {
			get;
			set;
		}
	}
}
