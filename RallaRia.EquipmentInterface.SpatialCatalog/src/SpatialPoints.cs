using RallaRia.EquipmentInterface.RCD.Common;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Class for serializing/deserializing Spatial Points RCD Type
    /// </summary>
    public class SpatialPoints : IValidate,
                                             ICustomSerializable
    {
        private VariableNumber _latitude;
        private VariableNumber _longitude;
        /// <summary>
        /// User specified latitude
        /// </summary>
        public VariableNumber Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }
        /// <summary>
        /// User specified longitude
        /// </summary>
        public VariableNumber Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SpatialPoints()
        {

        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Latitude"></param>
        /// <param name="Longitude"></param>
        public SpatialPoints(VariableNumber Latitude, VariableNumber Longitude)
        {
            _latitude = Latitude;
            _longitude = Longitude;
        }

        /// <summary>
        /// Reads xml node for Spatial Items and sets up locals for them
        /// </summary>
        /// <param name="xpathNavigator">xml node</param>
        /// <param name="versionInfo">schema version info</param>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // When the node has no children, the navigator is not moved and both values keep their
            // previous contents.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    // Unknown child elements are skipped. If a name repeats, the last occurrence
                    // wins.
                    switch (xpathNavigator.LocalName)
                    {
                        case "vrLatitude":
                            _latitude = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;

                        case "vrLongitude":
                            _longitude = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        default:
                            break;
                    }
                } while (xpathNavigator.MoveToNext());
                // Returns the navigator to the node it was on when called, so the caller can go on
                // from there.
                xpathNavigator.MoveToParent();
            }
        }

        /// <summary>
        /// Writes data in Spatial catalog into xml node to save to file
        /// </summary>
        /// <param name="xmlWriter">xml node</param>
        /// <param name="versionInfo">schema version info</param>
        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // Latitude is written before longitude, both in the SpatialTypes namespace.
            // DeSerialize matches by local name, so it does not rely on this order.
            RcdSerialize.WriteVRElement(xmlWriter, "vrLatitude", _latitude, "urn:schemas-rallaria-com:SpatialTypes");
            RcdSerialize.WriteVRElement(xmlWriter, "vrLongitude", _longitude, "urn:schemas-rallaria-com:SpatialTypes");
        }

        /// <summary>
        /// Checks object for valid data
        /// </summary>
        /// <returns>collection of strings that explains why the file is not valid</returns>
        public System.Collections.ArrayList Validate()
        {
            return null;
        }

        /// <summary>
        /// Checks object for valid data
        /// </summary>
        /// <param name="validationMessages">collection of strings that explains why the file is not valid</param>
        public void Validate(ArrayList validationMessages)
        {
            ArrayList messages = Validate();
            if (messages != null)
                validationMessages.AddRange(messages);
        }
    }

}
