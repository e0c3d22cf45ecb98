/*
 * Binds a layer geometry to one grid instance and checks whether a layer or element belongs to it
 * by reference identity, not by equal corners or dimensions. The constructor requires a grid, and
 * both checks throw on null input and otherwise return false for anything but that exact grid.
 */
using System;
using System.Globalization;
using RallaRia.EquipmentInterface;

using ExceptionManager = RallaRia.Exceptions.ExceptionManager;

namespace RallaRia.Spatial {
	/// <summary>
	/// Summary description for GridGeometry.
	/// </summary>
	public class GridGeometry: LayerGeometry {
		/// <summary>
		/// Set once in the constructor; both checks compare against this exact reference.
		/// </summary>
		private IGrid _geometryGrid;

		public GridGeometry(IGrid grid) {
			if ( grid == null ) {
				ExceptionManager.Throw(new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "grid")));
			}
			_geometryGrid = grid;
		}

		#region LayerGeometry Members
		public override bool VerifyLayerGeometry(IDataLayer layer) {
			if ( layer == null ) {
				ExceptionManager.Throw(new ArgumentNullException("layer",  string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "layer")));
			}
			// A separate grid with identical corners, width and height still gives false.
			return ((layer is IGridLayer)&&(object.ReferenceEquals(((IGridLayer)layer).Grid, _geometryGrid)));
		}

		public override bool VerifyGeometryElement(object element) {
			if ( element == null ) {
				ExceptionManager.Throw(new ArgumentNullException("element",  string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "element")));
			}
			return ((element is IGrid)&&(object.ReferenceEquals(element, _geometryGrid)));
		}

		#endregion


		#region Properties

		/// <summary>
		/// Gets the defined geometry of this layer with a <see cref="IGrid"/> instance.
		/// </summary>
		public IGrid Grid {
			get {
				return _geometryGrid;
			}
		}
		#endregion
	}
}
