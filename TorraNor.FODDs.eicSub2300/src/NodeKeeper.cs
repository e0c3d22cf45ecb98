/*
 * Finds ABLine and CurvedTrackLine elements under SpatialItems in a spatial catalog XML file and
 * copies them into another such file. Each method loads its file afresh and uses
 * BuildNameSpaceManager so that XPath can name the root's default namespace as ns. WriteLines
 * imports the nodes that ReadLines returned and saves the destination in place.
 */
using System.Xml;

namespace TorraNor.FODDs.eicSub2300
{
	internal static class NodeKeeper
	{
		public static XmlNamespaceManager BuildNameSpaceManager(XmlDocument xmlDoc)
		{
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            
			// Only the root element's declarations are read. XPath 1.0 has no default namespace,
			// so an unprefixed xmlns is registered as ns.
			foreach (XmlAttribute Att in xmlDoc.SelectSingleNode("/*").Attributes)
			{
				if (Att.Prefix == "xmlns")
					nsmgr.AddNamespace(Att.LocalName, Att.Value);
				else if (Att.LocalName == "xmlns")
					nsmgr.AddNamespace("ns", Att.Value);
			}

			return nsmgr;
		}

		public static bool LinesExist(string fileName)
		{
			// Parses the whole file just to count the matches.
			return ReadLines(fileName).Count > 0;
		}
		
		public static XmlNodeList ReadLines(string fileName)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XmlNamespaceManager nsManager = BuildNameSpaceManager(doc);
			// Matches ABLine with or without the default namespace.
			string xpath = "/ns:SpatialCatalog/ns:SpatialItems/ABLine | /ns:SpatialCatalog/ns:SpatialItems/ns:ABLine | /ns:SpatialCatalog/ns:SpatialItems/CurvedTrackLine | /ns:SpatialCatalog/ns:SpatialItems/ns:CurvedTrackLine";
			XmlNodeList lines = doc.SelectNodes(xpath, nsManager);
			return lines;
		}

		public static void WriteLines(string fileName, XmlNodeList lineNodes)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(fileName);
			XmlNamespaceManager nsManager = BuildNameSpaceManager(doc);
			XmlNode baseNode = doc.SelectSingleNode("/ns:SpatialCatalog/ns:SpatialItems", nsManager);
			XmlNode insertAfterNode = null;
			foreach (XmlNode lineNode in lineNodes)
			{
				// Nodes from another document must be imported first.
				XmlNode node = doc.ImportNode(lineNode, true);
				// First prepended, then each after the last, so copied lines keep source order
				// ahead of existing items.
				if (insertAfterNode == null)
					baseNode.PrependChild(node);
				else
					baseNode.InsertAfter(node, insertAfterNode);
				insertAfterNode = node;
			}
			// Overwrites the same file it loaded.
			doc.Save(fileName);
		}
	
	}
}
