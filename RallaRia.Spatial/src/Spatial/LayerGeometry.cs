using System;

namespace RallaRia.Spatial {
	/// <summary>
	/// Summary description for LayerGeometry.
	/// </summary>
	public abstract class LayerGeometry {
		/// <summary>
		/// Checks whether a data layer's geometry matches this geometry. Subclasses define what
		/// counts as a match.
		/// </summary>
		protected LayerGeometry() {}
		public abstract bool VerifyLayerGeometry(IDataLayer layer);
		public abstract bool VerifyGeometryElement(Object element);
	}
}
