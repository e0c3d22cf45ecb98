namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    using System.Xml;
    using System.Xml.XPath;
    using RallaRia.Utilities;

    /// <summary>
    /// This type adds no fields of its own. It only wraps the base data plane's XML in a
    /// ReferenceDataValue element.
    /// </summary>
    public class ReferenceDataValue :SpatialItemDataPlane, ICustomSerializable
    {
        #region ICustomSerializable Members

        /// <summary>
        /// Serialize the object using the supplied XmlWriter.
        /// </summary>
        /// <param name="xmlWriter">Xml writer to use for serialization.</param>
        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("ReferenceDataValue", string.Empty);
            // The base content is written inside the ReferenceDataValue element, so the end
            // element must come after it.
            base.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Fill the object from the supplied XPathNavigator
        /// </summary>
        /// <param name="xpathNavigator">Supplies context for the De-serializer to access.
        /// The XPathNavigator should be pointing to the root object element that was
        /// serialized.</param>
        public void DeSerialize(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// The navigator must be on the ReferenceDataValue element itself, because the base
			// class reads from that position.
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion
    }
}
