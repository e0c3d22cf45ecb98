using RallaRia.EquipmentInterface.RCD.Common;
using System.Xml.XPath;
using System.Xml;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Class for serializing/deserializing Spatial Item Data Plane from RCD
    /// </summary>
    public class SpatialItemDataPlane : ICustomSerializable
    {
        /// <summary>
        /// Starts as an empty string rather than null, so Serialize has a value to write before
        /// anything is read or set.
        /// </summary>
        private string _dataPlaneID = string.Empty;
        private ISpatialValue _spatialValue;

        /// <summary>
        /// Property for the data plane ID of the Spatial Item Data Plane
        /// </summary>
        public string DataPlaneID
        {
            get { return _dataPlaneID; }
            set { _dataPlaneID = value; }
        }
        /// <summary>
        /// Property for the spatial value of the item Data Plane
        /// </summary>
        public ISpatialValue SpatialValue
        {
            get { return _spatialValue; }
            set { _spatialValue = value; }
        }

        /// <summary>
        /// Empty constructor for SpatialItemDataPlane
        /// </summary>
        public SpatialItemDataPlane()
        {
        }
        /// <summary>
        /// Constructor that sets up the DataPlane ID
        /// </summary>
        /// <param name="dataPlaneID"></param>
        public SpatialItemDataPlane(string dataPlaneID)
        {
            DataPlaneID = dataPlaneID;
        }

        /// <summary>
        /// Serializer for Spatial Item Data Plane
        /// </summary>
        /// <param name="xmlWriter">file to write to</param>
        /// <param name="versionInfo">Version of RCD file schema</param>
        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // Only the identifier is written, under the same attribute name that DeSerialize
            // reads.
            RcdSerialize.WriteAttribute(xmlWriter, "dataPlaneID", _dataPlaneID);
        }

        /// <summary>
        /// Deserializer for Spatial Item Data Plane
        /// </summary>
        /// <param name="xpathNavigator">Node from file to read</param>
        /// <param name="versionInfo">Version of RCD file schema</param>
        public void DeSerialize(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // An absent attribute gives an empty string, not null, so the ID is never null after
            // reading.
            _dataPlaneID = xpathNavigator.GetAttribute("dataPlaneID", string.Empty);
        }
    }
}
