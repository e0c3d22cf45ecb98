using System;

namespace RallaRia.Spatial {
	/// <summary>
	/// This is an interface implemented on the Layer implementations for indicating
	/// that the Layer is sorted by an timestamp of an ILocation inserted.
	/// Which kind of Layer is the same based on if the ILocation objects stored in it
	/// have timestamps appended to them or not.
	/// </summary>
	public interface IShapeLayer {
		/// <summary>
		/// Gets the number of <see cref="ILocation"/>'s defined in this layer.
		/// </summary>
		int Count {
			// Number of locations in the layer.
			get;
		}

		/// <summary>
		/// Gets the <see cref="ILocation"/> defined in this layer at the specified index.
		/// </summary>
		ILocation this[int index] {
			// Locations are in timestamp order only when OrderedByTimestamp is true.
			get;
		}

		/// <summary>
		/// Determines if this layer auto orders the <see cref="ILocation"/>'s added to it based
		/// on the timestamps of the <see cref="ILocation"/>'s. A layer may not be ordered 
		/// automatically based on the timestamps for reasons such as database indexing, performance
		/// and rendering optimizations, etc.
		/// </summary>
		bool OrderedByTimestamp {
			// When false, queries that depend on the order of locations cannot assume sorted
			// timestamps.
			get;
		}

		/// <summary>
		/// Gets all the <see cref="ILocation">location</see> instances that were recorded at the 
		/// specified point(s). This method returns all the locations whose shape to
		/// evaluate for logical location intersection is of type <see cref="IPoint"/>.
		/// </summary>
		ILocation[] this[IPoint point] {
			get;
		}
		/// <summary>
		/// Gets all the <see cref="ILocation">location</see> instances that were recorded at the 
		/// specified <see cref="IRectangle"/>.
		/// </summary>
		ILocation[] this[IRectangle rectangle] {
			// Locations recorded within the rectangle.
			get;
		}
		/// <summary>
		/// Gets all the <see cref="ILocation">location</see> instances that were recorded within the 
		/// specified radius of the point. This method returns all the <see cref="ILocation"/>'s whose shape 
		/// to evaluate for logical location intersection is of type <see cref="IPoint"/>.
		/// </summary>
		ILocation[] this[IPoint point, double radius] {
			// Only locations whose shape is a point are considered.
			get;
		}
		/// <summary>
		/// Gets all the <see cref="ILocation">location</see> instances that were recorded within the specified
		/// period of time. The time lapse must include both start and end dates to get the locations.
		/// </summary>
		ILocation[] this[DateTime start, DateTime end] {
			// Both start and end are included in the range.
			get;
		}
		/// <summary>
		/// Gets all the <see cref="ILocation">location</see> instances that were recorded within the specified
		/// period of time. The time lapse must include both start and end dates to get the locations.
		/// </summary>
		ILocation[] this[DateTime start, TimeSpan duration] {
			// The range runs from start to start plus duration, with both ends included.
			get;
		}
		/// <summary>
		/// Gets the <see cref="ILocation"/> that shares the specified shape with this <see cref="IShape"/>,
		/// e.g. that specific <see cref="IShape"/> instance is returned.
		/// </summary>
		ILocation this[IShape shape] {
			// Looks a location up by the shape instance it holds.
			get;
		}
	}
}
