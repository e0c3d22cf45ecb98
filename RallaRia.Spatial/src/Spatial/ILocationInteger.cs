using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// The integer indexers hide the bool ones from ILocation.
	/// </summary>
	public interface ILocationInteger : ILocation {
		int this[int index] {
			get;
			set;
		}
		int this[string name] {
			get;
			set;
		}
		/// <summary>
		/// Returns values in an array form
		/// </summary>
		int[] this[bool sparseData] {
			get;
			set;
		}
	}
}
