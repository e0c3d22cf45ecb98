using RallaRia.EquipmentInterface;

namespace RallaRia.Spatial {
	// base type for all grid layer abstractions
	public interface IGridLayer {
		// default indexer for all location kinds
		bool this[int x, int y] {
			get;
			// Cell addressed by column x and row y.
			set;
		}
		IGrid Grid {
			get;
			// GridGeometry compares this by reference, so replacing it with a copy breaks the
			// geometry match.
			set;
		}
		AccessMethod AccessMethod {
			get;
			// Chooses whether segments are read by rows or by columns.
			set;
		}
	}
}
