using System;

namespace RallaRia.Spatial {
	/// <summary>
	/// An <see cref="ILocation"/> is a pair of a shape and some data defined on that shape.
	/// Each location is defined with a shape, e.g. a point such as a specific location,
	/// a line e.g. where an operation took place, a part e.g. an area such as where the
	/// operation was carried out an approximate area, etc. Each shape has data defined
	/// on it, e.g. at which location in the shape what kind of operation was active.
	/// <see cref="ILocation"/> is a basic datatype in logistical locations. It exposes
	/// logistics data collected spatially in an in-memory data structure for logistics
	/// locations.
	/// </summary>
	/// <remarks>
	/// Locations in a <see cref="IDataLayer"/> may have a time-stamp which may or may 
	/// not make the layer the <see cref="ILocation"/> is a part of ordered by time stamp.
	/// </remarks>
	public interface ILocation {
		/// <summary>
		/// The shape where this location is; such as a point, line, part, or complex shape.
		/// </summary>
		IShape Shape {
			// A layer's ShapeGeometry checks this shape against its own list of shapes.
			get;
		}

		/// <summary>
		/// Gets the <see cref="IDataLayer"/> this location belongs to.
		/// </summary>
		object Layer {
			// Typed as object, so callers must cast to IDataLayer themselves.
			get;
		}
		/// <summary>
		/// Gets the time stamp when this <see cref="ILocation"/> was added to the <see cref="IDataLayer"/>
		/// this location belongs to.
		/// </summary>
		DateTime Timestamp {
			// Layers that order by timestamp sort on this value.
			get;
		}

		/// <summary>
		/// Gets the value at the index in this <see cref="ILocation"/>. Data is defined as inner
		/// indices in a location, e.g. a large number of pixels in images captured for crop
		/// inspection need each pixel location to define R, G, and B values. In this case there 
		/// would be three fields defined in the layer the data was captured for. The index in that
		/// example is a number from [0,2] for each location's <see cref="ILocation"/> data.
		/// </summary>
		bool this[int index] {
			get;
			// Read by field position, for example 0 to 2 for three fields.
			set;
		}
		/// <summary>
		/// Gets the value at the index in this <see cref="ILocation"/>. Data is defined as inner
		/// indices in a location, e.g. a large number of pixels in images captured for crop
		/// inspection need each pixel location to define R, G, and B values. In this case there 
		/// would be three fields, e.g. "r", "g", and "b" defined in the layer the data was captured for. 
		/// The index in that example is one of the three names defined for each location's 
		/// <see cref="ILocation"/> data.
		/// </summary>
		bool this[string name] {
			get;
			// Read by field name as defined in the layer.
			set;
		}

		/// <summary>
		/// Gets the type of data in this <see cref="ILocation"/>. An example is harvesting yield
		/// and moisture measurements. Yield for harvesting is an object of data type floating point
		/// number and the moisture is a string of "HIGH", "MEDIUM", "LOW" type.
		/// </summary>
		Type DataType {
			// The type of value stored, which tells callers which typed interface to cast to.
			get;
		}
	}

}
