/*
 * Holds the settings for automatic implement control and converts them to and from XML.
 * DeSerialize reads the numberOfSkippedTracks attribute, then walks the child elements by local
 * name, passing typed values to RcdSerialize and the boundary sequences to their own DeSerialize.
 * Serialize writes the same names under a namespaced ImplementAutomationSettings element and
 * leaves out unset values. A skipped-track count of -1 means the count is unset. Validation
 * returns no messages.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	/// <summary>
	/// The parameters used for automated control of implements.
	/// </summary>
	public class ImplementAutomationSettings : ICustomSerializable, IValidate
	{
		BoundarySequences	_boundarySequences;
		DefinedTypeValue	_skipPattern;
		DefinedTypeValue	_headlandCoverageSetting;
		DefinedTypeValue	_passableCoverageSetting;
		VariableNumber		_turnRadius;
		VariableNumber		_endTurnOffset;

		/// <summary>
		/// -1 marks the count as unset, so Serialize leaves out the numberOfSkippedTracks
		/// attribute; a count from the constructor or the XML is a byte, 0 to 255.
		/// </summary>
		int					_numSkippedTracks = -1;

		/// <summary>
		/// Nothing in this class sets or reads this link.
		/// </summary>
		ImplementDefinition _schemaParent;

		public ImplementAutomationSettings()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ImplementAutomationSettings(DefinedTypeValue skipPattern, DefinedTypeValue headlandCoverageSetting, byte numSkippedTracks,
			DefinedTypeValue passableCoverageSetting, VariableNumber turnRadius, VariableNumber endTurnOffset)
		{
			// Boundary sequences are not passed in; they stay null until the property sets them or
			// DeSerialize reads them.
			_skipPattern = skipPattern;
			_headlandCoverageSetting = headlandCoverageSetting;
			_numSkippedTracks = numSkippedTracks;
			_passableCoverageSetting = passableCoverageSetting;
			_turnRadius = turnRadius;
			_endTurnOffset = endTurnOffset;

		}

		public BoundarySequences BoundarySequences
		{
			get { return _boundarySequences; }
			set { _boundarySequences = value; }
		}

		public DefinedTypeValue SkipPattern
		{
			get { return _skipPattern; }
			set { _skipPattern = value; }
		}

		public DefinedTypeValue HeadlandCoverageSetting
		{
			get { return _headlandCoverageSetting; }
			set { _headlandCoverageSetting = value; }
		}

		public int NumSkippedTracks
		{
			get { return _numSkippedTracks; }
			set { _numSkippedTracks = value; }
		}

		public DefinedTypeValue PassableCoverageSetting
		{
			get { return _passableCoverageSetting; }
			set { _passableCoverageSetting = value; }
		}

		public VariableNumber TurnRadius
		{
			get { return _turnRadius; }
			set { _turnRadius = value; }
		}

		public VariableNumber EndTurnOffset
		{
			get { return _endTurnOffset; }
			set { _endTurnOffset = value; }
		}

		public ImplementDefinition SchemaParent
		{
			get { return _schemaParent; }
			set { _schemaParent = value; }
		}

		#region ICustomSerializable Members

		/// <summary>
		/// Reads the values from the stream into the object.
		/// </summary>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// GetAttribute returns an empty string when the attribute is absent, so the count
			// stays -1 in that case.
			string numberOfSkippedTracks = xpathNavigator.GetAttribute("numberOfSkippedTracks", string.Empty);

			if (numberOfSkippedTracks != string.Empty)
			{
				// XmlConvert.ToByte throws on text that is not a whole number from 0 to 255.
				_numSkippedTracks = XmlConvert.ToByte(numberOfSkippedTracks);
			}

			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					// Children may come in any order, and unknown names are skipped. If a name
					// appears twice, the later element overwrites the earlier value.
					switch (xpathNavigator.LocalName)
					{
						case "dtSkipPattern":
							_skipPattern = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
							break;

						case "vrTurnRadius":
							_turnRadius = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;

						case "dtHeadlandCoverageSetting":
							_headlandCoverageSetting = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
							break;

						case "dtPassableCoverageSetting":
							_passableCoverageSetting = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
							break;

						case "BoundarySequences":
							_boundarySequences = new BoundarySequences();
							// The child gets its back-reference before it reads its own content.
							_boundarySequences.SchemaParent = this;
							_boundarySequences.DeSerialize(xpathNavigator, versionInfo);
							break;

						case "vrEndTurnOffset":
							_endTurnOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
					}
				} while (xpathNavigator.MoveToNext());

				// This returns the navigator to the settings element, so the caller continues from
				// where it started. If there are no children, the navigator never moved.
				xpathNavigator.MoveToParent();
			}
		}

		/// <summary>
		/// Writes the values into the stream.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("ImplementAutomationSettings", "urn:schemas-rallaria-com:RCD:Setup");

			// XmlWriter needs attributes before any child element, so the count is written first.
			if (_numSkippedTracks != -1)
			{
				RcdSerialize.WriteAttribute(xmlWriter, "numberOfSkippedTracks", _numSkippedTracks.ToString(CultureInfo.InvariantCulture));
			}

			// Children are written in a fixed order, and null values are left out. A round trip
			// therefore keeps only the values that were set.
			if (_skipPattern != null)
			{
				RcdSerialize.WriteDTElement(xmlWriter, "dtSkipPattern", _skipPattern);
			}

			if (_turnRadius != null)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrTurnRadius", _turnRadius);
			}

			if (_headlandCoverageSetting != null)
			{
				RcdSerialize.WriteDTElement(xmlWriter, "dtHeadlandCoverageSetting", _headlandCoverageSetting);
			}

			if (_passableCoverageSetting != null)
			{
				RcdSerialize.WriteDTElement(xmlWriter, "dtPassableCoverageSetting", _passableCoverageSetting);
			}

			if (_boundarySequences != null)
			{
				_boundarySequences.Serialize(xmlWriter, versionInfo);
			}

			if (_endTurnOffset != null)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrEndTurnOffset", _endTurnOffset);
			}

			xmlWriter.WriteEndElement();
		}

		#endregion

		#region IValidate Members

		/// <summary>
		/// Always returns an empty list because no checks are made.
		/// </summary>
		public ArrayList Validate()
		{
			ArrayList validationMessages = new ArrayList();

			return validationMessages;
		}

		public void Validate(ArrayList validationMessages)
		{
			// Merges this object's messages into a shared list; here that adds nothing.
			validationMessages.AddRange(Validate());
		}

		#endregion
	}
}
