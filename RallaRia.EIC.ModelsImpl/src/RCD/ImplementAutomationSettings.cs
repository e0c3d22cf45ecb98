/*
 * Declares the XML-serializable settings that describe how an implement is driven along a field: a
 * skip pattern, turn radius, headland and passable coverage settings, boundary sequences, an
 * end-turn offset and a count of skipped tracks. Each public field maps to one XML element or
 * attribute in the RCD Setup namespace.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing.Design;
using Microsoft.Win32;
using System.ComponentModel;
using System.Xml.XPath;
using System.CodeDom.Compiler;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsImpl.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools;
using RallaRia.EIC.Tools.UI;
using RallaRia.EIC.Tools.Util;
using RallaRia.EIC.Tools.UI.TypeEditors;
using RallaRia.EIC.Tools.UI.ValueEditors;
using RallaRia.EIC.Tools.Util.Delegates;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.SaveToCard;
using RCDFileSchemaVersion = RallaRia.EIC.ModelsImpl.RCD.FileSchemaContentVersionInfoType;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	#region ImplementAutomationSettings Class

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
	[Serializable, DesignerCategory("code"), GeneratedCode("xsd", "2.0.50727.42")]
	public class ImplementAutomationSettings
	{
		[System.Xml.Serialization.XmlElementAttribute]
		public DefinedTypeRepresentationValue dtSkipPattern;
		[System.Xml.Serialization.XmlElementAttribute]
		public VariableRepresentationValueType vrTurnRadius;
		[System.Xml.Serialization.XmlElementAttribute]
		public DefinedTypeRepresentationValue dtHeadlandCoverageSetting;
		[System.Xml.Serialization.XmlElementAttribute]
		public DefinedTypeRepresentationValue dtPassableCoverageSetting;
		/// <summary>
		/// Serialized under the element name BoundarySequences instead of the field name.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("BoundarySequences")]
		public ImplementAutomationSettingsBoundarySequences _BoundarySequences;
		[System.Xml.Serialization.XmlElementAttribute]
		public VariableRepresentationValueType vrEndTurnOffset;
		/// <summary>
		/// Written as an XML attribute, and only when numberOfSkippedTracksSpecified is true. This
		/// follows the XmlSerializer convention for a field named with a Specified suffix.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute]
		public byte numberOfSkippedTracks;
		/// <summary>
		/// Not serialized itself. Set it to true so that numberOfSkippedTracks is written; a value
		/// of 0 is then kept instead of being dropped.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public bool numberOfSkippedTracksSpecified;
	}
    #endregion
}
