/*
 * Registry of logical layers that adds, removes and tests membership, and finds a layer by owner
 * and layer type or by name.
 */
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.GISGeneral
{	
	public interface IGisLayerCollector
	{
		IGisLogicalLayer[] LogicalLayers {get;}
		int Count{get;}
		void AddLayer(IGisLogicalLayer logLayer);
		void RemoveLayer(IGisLogicalLayer logLayer);
		IGisLogicalLayer GetLayer(ILayerOwner layerOwner, LogicalLayerType logicalLayerType);
		IGisLogicalLayer GetLayer(string logicalLayerName);
		bool ContainsLayer(IGisLogicalLayer logicalLayer);
	}
}
