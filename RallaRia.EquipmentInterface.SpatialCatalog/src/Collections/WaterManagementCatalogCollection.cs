/*
 * A named list type for WaterManagementCatalog items, with all behaviour taken from List<T>.
 */
using System.Xml.XPath;
using System.Collections.Generic;

namespace RallaRia.EquipmentInterface.SpatialCatalog.Collections
{
	/// <summary>
	/// Summary description for WaterManagementCatalogCollection.
	/// </summary>
	public class WaterManagementCatalogCollection : List<WaterManagementCatalog>
	{
		public WaterManagementCatalogCollection()
		{
		}
	}
}
