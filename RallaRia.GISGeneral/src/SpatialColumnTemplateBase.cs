/*
 * Adds a strongly typed row indexer to the untyped column contract.
 */
namespace RallaRia.GISGeneral
{
	public abstract class SpatialColumnTemplateBase<T> : SpatialColumnBase
	{
		public abstract T this[int i] { get; set; }
	}
}
