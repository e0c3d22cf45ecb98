namespace RallaRia.Spatial {
	/// <summary>
	/// Defines a logistics data layer that contains a collection of logical locations, or a set of
	/// logical locations defined on a shape, or a grid of locations. Layers are basic data recorders
	/// that accompany every machine. The machine collects logistics data in a layer and transfers
	/// this layer to a data bank where it can be reviewed for accuracy and distributed to other
	/// farm implements for further management of the field.<br/>
	/// Layers are nothing but typed collections of logical locations. There are layers of single
	/// points with different data types, e.g. a layer can be of integers, floating point numbers,
	/// strings, or even generic objects. These are collections of <see cref="ILocation"/> and same 
	/// type locations can be seen as points in a layer. Points are just single type operation 
	/// locations. There can be multiple operations running in parallel and have different types or
	/// definitions of data collected spatially. Hence, there are layers for each kind of operations
	/// and each layer may contain points for different logical locations of the operation. Each point 
	/// is with a definition of data defined spatially within its layer, i.e. as a shape.
	/// Hence there are layers which can be seen as typed collections of logical locations defined 
	/// on a shape.<br/>
	/// There can also be multiple operations running that record data at consistent or fixed points.
	/// Examples of those operations include harvester trying to monitor yield together with the
	/// moisture content of grain or measuring fertilizer requirements of an agricultural field
	/// differentially based on the fertilizer's real time chlorophyll level. Hence, there are also
	/// layers that serve as historical data collectors which consist of grids of points.<br/>
	/// </summary>
	public interface IDataLayer {
		/// <summary>
		/// The geometry this layer's elements must match. It is checked through
		/// LayerGeometry.VerifyLayerGeometry.
		/// </summary>
		LayerGeometry Geometry {
			// A ShapeGeometry accepts a layer without checking its elements when this returns that
			// same geometry instance.
			get;
		}
	}
}
