using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	/// <summary>
	/// The object indexers hide the bool ones from ILocation.
	/// </summary>
	public interface ILocationObject : ILocation {
		object this[int index] {
			get;
			set;
		}
		object this[string name] {
			get;
			set;
		}
		/// <summary>
		/// Returns values in an array type instance
		/// </summary>
		object[] this[bool sparseData] {
			get;
			set;
		}
	}
}
