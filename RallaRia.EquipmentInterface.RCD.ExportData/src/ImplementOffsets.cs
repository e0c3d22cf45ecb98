/*
 * Holds up to six optional implement offsets, three ReferencePoint values and three VariableNumber
 * values, and moves them to and from an Offsets element in the RCD setup namespace. Serialize
 * writes only the fields that are not null, in a fixed order. DeSerialize reads child elements in
 * any order by local name, so a round trip keeps whichever offsets were present. Validation
 * reports nothing.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System.Xml;
	using System.Xml.XPath;
	using System.Collections;

	using RallaRia.RepresentationSystem;
	using RallaRia.EquipmentInterface.RCD.Common;
	using RallaRia.Utilities;

	public class ImplementOffsets : ICustomSerializable, IValidate
	{
		/// <summary>
		/// Any of these fields may be null; Serialize skips the null ones.
		/// </summary>
		private ReferencePoint _controlPoint;
		private VariableNumber _implementFrontOffset;
		private VariableNumber _implementLength;
		private ReferencePoint _receiverPoint;
		private ReferencePoint _rearConnectionPointOffset;
		private VariableNumber _implementVerticalCuttingEdgeToGroundOffset;

		public ImplementOffsets()
		{
		}

		/// <summary>
		/// The overloads set the first three, five or all six offsets; the rest stay null and are
		/// left out when serialized.
		/// </summary>
		public ImplementOffsets( ReferencePoint controlPoint, VariableNumber implementFrontOffset, VariableNumber implementLength )
		{
			_controlPoint = controlPoint;
			_implementFrontOffset = implementFrontOffset;
			_implementLength = implementLength;
		}

		public ImplementOffsets( ReferencePoint controlPoint, VariableNumber implementFrontOffset, VariableNumber implementLength, ReferencePoint receiverPoint, ReferencePoint rearConnectionPointOffset )
		{
			_controlPoint = controlPoint;
			_implementFrontOffset = implementFrontOffset;
			_implementLength = implementLength;
			_receiverPoint = receiverPoint;
			_rearConnectionPointOffset = rearConnectionPointOffset;
		}

		public ImplementOffsets( ReferencePoint controlPoint, VariableNumber implementFrontOffset, VariableNumber implementLength, ReferencePoint receiverPoint, ReferencePoint rearConnectionPointOffset, VariableNumber implementVerticalCuttingEdgeToGroundOffset )
		{
			_controlPoint = controlPoint;
			_implementFrontOffset = implementFrontOffset;
			_implementLength = implementLength;
			_receiverPoint = receiverPoint;
			_rearConnectionPointOffset = rearConnectionPointOffset;
			_implementVerticalCuttingEdgeToGroundOffset = implementVerticalCuttingEdgeToGroundOffset;
		}

		#region ICustomSerializable Members

		/// <summary>
		/// Reads the children of the navigator's current node. Unknown element names are ignored,
		/// fields with no matching child keep their previous values, and if a name appears twice
		/// the later element wins.
		/// </summary>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Iterate through this element's children and read the offsets
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					// Matching uses LocalName only, so the element's namespace is not checked.
					switch (xpathNavigator.LocalName)
					{
						case "vrImplementLength":
							this._implementLength = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "ControlPoint":
							// Each reference point is created fresh and filled by its own
							// DeSerialize at the child element; the property read here returns the
							// instance just assigned.
							this._controlPoint = new ReferencePoint();
							this.ControlPoint.DeSerialize(xpathNavigator, versionInfo);
							break;
						case "vrImplementFrontOffset":
							this._implementFrontOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
						case "ReceiverPoint":
							this._receiverPoint = new ReferencePoint();
							this.ReceiverPoint.DeSerialize(xpathNavigator, versionInfo);
							break;
						case "RearConnectionPointOffset":
							this._rearConnectionPointOffset = new ReferencePoint();
							this.RearConnectionPointOffset.DeSerialize(xpathNavigator, versionInfo);
							break;
						case "vrImplementVerticalCuttingEdgeToGroundOffset":
							this._implementVerticalCuttingEdgeToGroundOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
							break;
					}
				}
				while (xpathNavigator.MoveToNext());
				// Returns the navigator to the element it started on, so the caller's position is
				// unchanged; without children the navigator never moved.
				xpathNavigator.MoveToParent();
			}
		}

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{

			// Everything below is written inside this Offsets element, which the final
			// WriteEndElement closes, so the start and end must stay paired.
			xmlWriter.WriteStartElement("Offsets", "urn:schemas-rallaria-com:RCD:Setup");

			if (_implementLength != null)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrImplementLength", this._implementLength);
			}

			if (_controlPoint != null)
			{
				// Each reference point is wrapped in an element named for its role, and its own
				// Serialize writes inside that element; these wrapper names must match the names
				// DeSerialize switches on.
				xmlWriter.WriteStartElement("ControlPoint", "urn:schemas-rallaria-com:RCD:Setup");
				this._controlPoint.Serialize(xmlWriter, versionInfo);
				xmlWriter.WriteEndElement();
			}

			if (_implementFrontOffset != null)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrImplementFrontOffset", this._implementFrontOffset);
			}

			if (_receiverPoint != null)
			{
				xmlWriter.WriteStartElement("ReceiverPoint", "urn:schemas-rallaria-com:RCD:Setup");
				this._receiverPoint.Serialize(xmlWriter, versionInfo);
				xmlWriter.WriteEndElement();
			}

			if (_rearConnectionPointOffset != null)
			{
				xmlWriter.WriteStartElement("RearConnectionPointOffset", "urn:schemas-rallaria-com:RCD:Setup");
				this._rearConnectionPointOffset.Serialize(xmlWriter, versionInfo);
				xmlWriter.WriteEndElement();
			}

			if (_implementVerticalCuttingEdgeToGroundOffset != null)
			{
				RcdSerialize.WriteVRElement(xmlWriter, "vrImplementVerticalCuttingEdgeToGroundOffset", this._implementVerticalCuttingEdgeToGroundOffset);
			}

			xmlWriter.WriteEndElement();
		}

        /// <summary>
        /// Applies no checks, so it always returns an empty list and the overload below adds
        /// nothing.
        /// </summary>
        public ArrayList Validate()
        {
            ArrayList msgs = new ArrayList();

            return msgs;
        }

        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(this.Validate());
        }
		#endregion

		// **********************************************************
		//
		//			Public interface
		//
		// **********************************************************

		//
		//  Public Properties (read/write)
		//
		public ReferencePoint ControlPoint
		{
			get
			{
				return this._controlPoint;
			}
			set
			{
				this._controlPoint = value;
			}
		}

		public VariableNumber ImplementFrontOffset
		{
			get
			{
				return this._implementFrontOffset;
			}
			set
			{
				this._implementFrontOffset = value;
			}
		}

		public VariableNumber ImplementVerticalCuttingEdgeToGroundOffset
		{
			get
			{
				return this._implementVerticalCuttingEdgeToGroundOffset;
			}
			set
			{
				this._implementVerticalCuttingEdgeToGroundOffset = value;
			}
		}

		public VariableNumber ImplementLength
		{
			get
			{
				return this._implementLength;
			}
			set
			{
				this._implementLength = value;
			}
		}

		public ReferencePoint ReceiverPoint
		{
			get
			{
				return this._receiverPoint;
			}
			set
			{
				this._receiverPoint = value;
			}
		}

		public ReferencePoint RearConnectionPointOffset
		{
			get
			{
				return this._rearConnectionPointOffset;
			}
			set
			{
				this._rearConnectionPointOffset = value;
			}
		}
	}
}
