using System.Collections;
using System.Xml;
using System.Xml.XPath;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Class for the HeadlandSequence in an object
    /// </summary>
    public class HeadlandSequence : BoundarySequence, ICustomSerializable, IValidate
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public HeadlandSequence() : base() {}

        /// <summary>
        /// Constructor
        /// </summary>
        public HeadlandSequence(Sequence enterSequence, VariableNumber enterSequenceDistanceOffset, Sequence exitSequence, VariableNumber exitSequenceDistanceOffset)
        : base (enterSequence, enterSequenceDistanceOffset, exitSequence, exitSequenceDistanceOffset){ }

        /// <summary>
        /// Serialization of this class
        /// </summary>
        /// <param name="xmlWriter">
        /// Reference to XML write object
        /// </param>
        /// <param name="versionInfo">
        /// Reference to informational function that contains useful version dependent
        /// information
        /// </param>
        public new void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // Because these methods hide rather than override, the Headland wrapper is written
            // only when called through a HeadlandSequence reference; a BoundarySequence reference
            // runs the base version.
            xmlWriter.WriteStartElement("Headland", "urn:schemas-rallaria-com:RCD:Setup");

            // The base content must be written between the start and end calls so it nests inside
            // the Headland element.
            base.Serialize(xmlWriter, versionInfo);

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialization of this class
        /// </summary>
        /// <param name="xpathNavigator">
        /// Reference to XML navigator object
        /// </param>
        /// <param name="versionInfo">
        /// Reference to informational function that contains useful version dependent
        /// information
        /// </param>
        public new void DeSerialize(System.Xml.XPath.XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // The navigator is passed on unchanged; no Headland element is read or stepped into
            // here.
            base.DeSerialize(xpathNavigator, versionInfo);
        }

        /// <summary>
        /// Validation of this class
        /// </summary>
        /// <returns>
        /// Collection of ValidationMessages for this class
        /// </returns>
        public new ArrayList Validate()
        {
            // Returns null rather than an empty list, so callers must check for null.
            return null;
        }

        /// <summary>
        /// Slightly different signature from the method above, so that the return value of Validate is used and not passed
        /// Mostly used by super classes
        /// </summary>
        /// <param name="validationMessages"></param>
        public new void Validate(ArrayList validationMessages)
        {
            ArrayList messages = Validate();
            // With null from Validate, nothing is added to the caller's list.
            if (messages != null)
            {
                validationMessages.AddRange(messages);
            }
        }
    }
}
