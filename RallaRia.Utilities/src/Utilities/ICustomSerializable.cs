/*
 * Declares paired methods to write XML and read it back via XPath, each given a VersionInfo.
 */
using System.Xml;
using System.Xml.XPath;


namespace RallaRia.Utilities
{
    public interface ICustomSerializable
    {
        void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo);
        void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo);
    }
}
