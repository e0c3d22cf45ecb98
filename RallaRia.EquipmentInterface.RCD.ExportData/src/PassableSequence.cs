using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// Primary class holding all data concerning a passable direction of a Boundary.
	/// This class subclasses the Sequence object.  It can define and effect and an exit.
	/// </summary>
	public class PassableSequence: BoundarySequence
	{
		/// <summary>
		/// Create a PassableSequence
		/// </summary>
		public PassableSequence()
		{
		}

		/// <summary>
		/// Create a PassableSequence
		/// </summary>
		/// <param name="enterSequence">Enter Sequence object.</param>
		/// <param name="enterSequenceDistanceOffset">Distance along the passable sequence where the passable sequence is entered.</param>
		/// <param name="exitSequence">Exit Sequence object.</param>
		/// <param name="exitSequenceDistanceOffset">Distance along the passable sequence where the passable sequence is exited.</param>
		public PassableSequence(Sequence enterSequence, VariableNumber enterSequenceDistanceOffset, Sequence exitSequence, VariableNumber exitSequenceDistanceOffset) : base(enterSequence, enterSequenceDistanceOffset, exitSequence, exitSequenceDistanceOffset)
		{
		}

		/// <summary>
		/// Serialize the PassableSequence to the xmlTextWriter.
		/// </summary>
		/// <param name="xmlWriter">The xmlTextWriter to use for the serialization.</param>
		/// <param name="versionInfo">The Version of the RCD providers.</param>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("Passable", "urn:schemas-rallaria-com:RCD:Setup");
			// The base content must be written between the start and end calls so it nests inside
			// the Passable element.
			base.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}
		
		/// <summary>
		/// Deserialize the PassableSequence from the XPathNavigator.
		/// </summary>
		/// <param name="xpathNavigator">The XPathNavigator to use for the deserialization.</param>
		/// <param name="versionInfo">The Version of the RCD providers.</param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Only base data is read, matching Serialize, which adds nothing beyond the Passable
			// wrapper.
			base.DeSerialize(xpathNavigator, versionInfo);
		}

		/// <summary>
		/// Validate the Boundary
		/// </summary>
		/// <returns>An ArrayList of ValidationMessage objects.</returns>
		public ArrayList Validate()
		{
			// Returns null rather than an empty list, so callers must treat null as no messages.
			ArrayList validationMessages = null;
			return validationMessages;
		}
		
		/// <summary>
		/// Validate the Boundary
		/// </summary>
		/// <param name="validationMessages">The existing validationMessages to add to.</param>
		public void Validate(ArrayList validationMessages)
		{
			ArrayList messages = this.Validate();
			// Validate() returns null when there is nothing to report, so this check keeps
			// AddRange, which rejects a null collection, from being called.
			if (messages != null)
			{
				validationMessages.AddRange(messages);
			}
		}
	}
}
