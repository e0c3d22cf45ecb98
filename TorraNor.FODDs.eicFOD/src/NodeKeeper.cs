/*
 * Reads and writes the ABLine and CurvedTrackLine elements under /SpatialCatalog/SpatialItems of
 * an XML file. SectionMeter is a small holder that pairs a section with an equipment element. Each
 * NodeKeeper method loads the file again and builds a namespace manager from the root element's
 * declarations. ReadLines and WriteLines then query with XPath that uses the "ns" prefix, and
 * WriteLines puts copies of the given nodes at the front of SpatialItems and saves over the same
 * file.
 */
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using TorraNor.COM.UOM;

using RallaRia.EIC.Models.RCD.Log;

namespace TorraNor.FODDs.eicFOD
{
    static class NodeKeeper
    {
        public static XmlNamespaceManager BuildNameSpaceManager(XmlDocument xmlDoc)
        {
            // Only declarations on the root element are registered, so a prefix declared deeper in
            // the document cannot be used in the XPath queries below.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            foreach (XmlAttribute attr in xmlDoc.SelectSingleNode("/*").Attributes)
            {
                // A prefixed declaration keeps its own prefix, and the default namespace is
                // registered as "ns". If the root has no default namespace, "ns" is undefined and
                // the later XPath queries throw.
                if (attr.Prefix == "xmlns")
                    nsmgr.AddNamespace(attr.LocalName, attr.Value);
                else if (attr.LocalName == "xmlns") // default namespace
                    nsmgr.AddNamespace("ns", attr.Value);
            }
            return nsmgr;
        }

        public static bool LinesExist(string fileName)
        {
            // Loads and parses the whole file just to count matches.
            return ReadLines(fileName).Count > 0;
        }

        public static XmlNodeList ReadLines(string fileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fileName);
            XmlNamespaceManager nsmgr = BuildNameSpaceManager(xmlDoc);
            // Matches ABLine and CurvedTrackLine with and without the default namespace.
            string xpath = "/ns:SpatialCatalog/ns:SpatialItems/ABLine | " +
                "/ns:SpatialCatalog/ns:SpatialItems/ns:ABLine | " +
                "/ns:SpatialCatalog/ns:SpatialItems/CurvedTrackLine | " +
                "/ns:SpatialCatalog/ns:SpatialItems/ns:CurvedTrackLine";
            // The union returns matches in document order, whether the element has no namespace or
            // the default namespace.
            XmlNodeList nodes = xmlDoc.SelectNodes(xpath,nsmgr);
            return nodes;
        }

        public static void WriteLines(string fileName, XmlNodeList lineNodes)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fileName);
            XmlNamespaceManager nsmgr = BuildNameSpaceManager(xmlDoc);
            // If SpatialItems is not found this is null, and the first inserted node throws.
            XmlNode alAddressTable = xmlDoc.SelectSingleNode("/ns:SpatialCatalog/ns:SpatialItems", nsmgr);
            XmlNode alnode = null;
            // Example: existing children [X, Y] and lines [A, B] give [A, B, X, Y]. A is
            // prepended, then B goes after A, which keeps the incoming order. ImportNode makes a
            // deep copy, so the nodes may come from another document.
            foreach (XmlNode node in lineNodes)
            {
                XmlNode importedNode = xmlDoc.ImportNode(node, true);
                if (alnode == null) alAddressTable.PrependChild(importedNode);
                else
                {
                    alAddressTable.InsertAfter(importedNode, alnode);
                }
                alnode = importedNode;
            }
            xmlDoc.Save(fileName);
        }
    }

    class SectionMeter
    {
        public ISection Section;
        public IEquipmentElement Element;
        public SectionMeter(ISection section, IEquipmentElement element)
        {
            Section = section;
            Element = element;
        }

    }
}
