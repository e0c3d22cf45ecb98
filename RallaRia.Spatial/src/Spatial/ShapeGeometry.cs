using System;
using System.Collections;
using System.Globalization;
using RallaRia.Collections;
using RallaRia.EquipmentInterface;

using ExceptionManager = RallaRia.Exceptions.ExceptionManager;

namespace RallaRia.Spatial {
	/// <summary>
	/// Summary description for ShapeGeometry.
	/// </summary>
	public class ShapeGeometry: LayerGeometry, ICollection {
		private ArrayList _geometryShapes = new ArrayList();

		/// <summary>
		/// Initializes a new instance of <see cref="ShapeGeometry"/> class.
		/// </summary>
		public ShapeGeometry() {}

		/// <summary>
		/// Initializes a new instance of <see cref="ShapeGeometry"/> class with
		/// the specified shapes.
		/// </summary>
		public ShapeGeometry(ICollection shapes) {
			AddShapes(shapes);
		}


		#region LayerGeometry Members
		/// <summary>
		/// Verifies a specified <see cref="IDataLayer">layer</see>'s element geometry with
		/// this layer.
		/// </summary>
		/// <param name="layer">Layer for which geometry needs to be verified</param>
		public override bool VerifyLayerGeometry(IDataLayer layer) {
			if ( layer == null ) {
				ExceptionManager.Throw(new ArgumentNullException("layer",  string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "layer")));
			}

			if ( !(layer is IShapeLayer) ) {
				return false;
			}

			// A layer that already uses this geometry object matches without checking its
			// elements.
			if ( object.ReferenceEquals(layer.Geometry, this) ) {
				return true;
			}

			// evaluate each data instance
			IShape shape;
			// Every element must be a shape known to this geometry. Any element that is not a
			// shape makes the cast throw, and an empty layer returns true.
			foreach(object element in new ShapesCollection((ICollection)layer)) {
				shape = (IShape)element;
				if ( !this.VerifyGeometryElement(shape) ) {
					return false;
				}
			}
			
			return (true);
		}
		/// <summary>
		/// Verifies a specified element's geometry with this layer.
		/// </summary>
		/// <param name="element">Element for which geometry needs to be verified</param>
		public override bool VerifyGeometryElement(object element) {
			if ( element == null ) {
				ExceptionManager.Throw(new ArgumentNullException("element",  string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "element")));
			}

			// Uses ArrayList.Contains, which compares with Equals, not reference identity.
			return ((element is IShape)&&(_geometryShapes.Contains(element)));
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Adds a shape to the geometry of this shape layer.
		/// </summary>
		public void AddShape(IShape shape) {
			if ( shape == null ) {
				ExceptionManager.Throw(new ArgumentNullException("shape",  string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "shape")));
			}
			// Duplicates are refused here, unlike AddShapes.
			if ( _geometryShapes.Contains(shape) ) {
				ExceptionManager.Throw(new ArgumentException(Strings.DuplicateGeometryShape, "shape"));
			}

			_geometryShapes.Add(shape);
		}

		/// <summary>
		/// Adds multiple shapes to the geometry of this shape layer.
		/// </summary>
		public void AddShapes(ICollection shapes) {
			if ( shapes == null ) {
				ExceptionManager.Throw(new ArgumentNullException("shapes",  string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "shapes")));
			}
			// Added in bulk with no null or duplicate checks.
			_geometryShapes.AddRange(shapes);
		}

		#endregion


		#region ICollection Members

		public bool IsSynchronized {
			get {
				return _geometryShapes.IsSynchronized;
			}
		}

		public int Count {
			get {
				return _geometryShapes.Count;
			}
		}

		public void CopyTo(Array array, int index) {
			_geometryShapes.CopyTo(array, index);
		}

		public object SyncRoot {
			get {
				return _geometryShapes.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator() {
			return _geometryShapes.GetEnumerator();
		}

		#endregion

	}
}
