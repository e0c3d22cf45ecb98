namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a two dimensional point in space. Points are the basic building blocks for all types 
	/// of shapes, e.g. lines, parts, complex shapes, composite shapes, etc. Points are also used in 
	/// defining grids. Points are described in terms of two dimensional cartesian coordinates. 
	/// The model requires each <see cref="IPoint"/> instance to be geographically sound and uses 
	/// geodegree values rather than dealing with fixed measurement system. This allows
	/// machines and human beings to be aware of global spatial context of each point. Implementations
	/// may choose what is the global reference system for projecting their local metric
	/// coordinates into waypoint prior to computing longitute and latitude for them.
	/// </summary>
	public interface IPoint : IShape {
		/// <summary>
		/// Geographical longitudal position.
		/// </summary>
		double Longitude {
			// Given in degrees, not in a local metric unit.
			get;
		}
		/// <summary>
		/// Geographical latitudal position.
		/// </summary>
		double Latitude {
			// Given in degrees.
			get;
		}
	}
}
