/*
 * Holds a named, numbered set of optional crop limits (yield and moisture bounds, crop weight,
 * standard payable moisture), each an IVariableNumber, and converts it to and from XML. Serialize
 * writes a CropFilter element with id and name attributes, then one child element per limit that
 * is set, through WriteVRElement. DeSerialize reads the same attributes and walks the child
 * elements, rebuilding each limit through ReadVRElement, which resolves the unit by domain id from
 * UnitSystemManager.Instance. OverrideFrom merges another filter in, copying only the limits it
 * has set.
 */
using System;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;
using System.Xml;
using System.Xml.XPath;


namespace RallaRia.EquipmentInterface
{
	public class CropFilter
	{
		private int _id;

		public IVariableNumber MaximumYield
		{
			set { _maximumYield = value; }
			get { return _maximumYield; }
		}

		public IVariableNumber MinimumYield
		{
			set { _minimumYield = value; }
			get { return _minimumYield; }
		}

		public IVariableNumber MaximumMoisture
		{
			set { _maximumMoisture = value; }
			get { return _maximumMoisture; }
		}

		public IVariableNumber MinimumMoisture
		{
			set { _minimumMoisture = value; }
			get { return _minimumMoisture; }
		}

		public IVariableNumber CropWeight
		{
			set { _cropWeight = value; }
			get { return _cropWeight; }
		}

		public IVariableNumber StandardPayableMoisture
		{
			set { _standardPayableMoisture = value; }
			get { return _standardPayableMoisture; }
		}

		/// <summary>
		/// A null limit means "not set": Serialize leaves it out and OverrideFrom does not copy it,
		/// so an unset value stays absent after a round trip.
		/// </summary>
		private IVariableNumber _maximumYield = null;
		private IVariableNumber _minimumYield = null;
		private IVariableNumber _maximumMoisture = null;
		private IVariableNumber _minimumMoisture = null;
		private IVariableNumber _cropWeight = null;
		private IVariableNumber _standardPayableMoisture = null;
		private string _name = string.Empty;

		public CropFilter()
		{
		}

		public CropFilter(string name, 
											IVariableNumber maximumYield,
											IVariableNumber minimumYield,
											IVariableNumber maximumMoisture,
											IVariableNumber minimumMoisture,
											IVariableNumber cropWeight,
											IVariableNumber standardPayableMoisture)
		{
			Name = name;
			MaximumYield = maximumYield;
			MinimumYield = minimumYield;
			MaximumMoisture = maximumMoisture;
			MinimumMoisture = minimumMoisture;
			CropWeight = cropWeight;
			StandardPayableMoisture = standardPayableMoisture;
		}

		public string Name
		{
			set { _name = value; }
			get { return _name; }
		}

		public CropFilter(int id, 
											string name, 
											IVariableNumber maximumYield,
											IVariableNumber minimumYield,
											IVariableNumber maximumMoisture,
											IVariableNumber minimumMoisture,
											IVariableNumber cropWeight,
											IVariableNumber standardPayableMoisture)
		{
			Id = id;
			Name = name;
			MaximumYield = maximumYield;
			MinimumYield = minimumYield;
			MaximumMoisture = maximumMoisture;
			MinimumMoisture = minimumMoisture;
			CropWeight = cropWeight;
			StandardPayableMoisture = standardPayableMoisture;
		}

		/// <summary>
		/// The limits stay null here, so a filter built this way serializes with only its id and
		/// name attributes.
		/// </summary>
		public CropFilter(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public CropFilter(int id)
		{
			Id = id;
		}

		public int Id
		{
			set { _id = value; }
			get { return _id; }
		}

		/// <summary>
		/// Children are written in a fixed order (crop weight, payable moisture, moisture bounds,
		/// yield bounds), but DeSerialize matches them by name, so the order does not matter when
		/// reading.
		/// </summary>
		public void Serialize(System.Xml.XmlWriter xmlWriter, RallaRia.Utilities.Version versionInfo)
		{
			xmlWriter.WriteStartElement("CropFilter");
			// The invariant culture keeps the digits and sign of the id the same whatever the
			// current culture is; XmlConvert.ToInt32 reads them back.
			xmlWriter.WriteAttributeString("id", Id.ToString(CultureInfo.InvariantCulture));
			xmlWriter.WriteAttributeString("name", Name);

			if (_cropWeight != null)
			{
				WriteVRElement(xmlWriter, "CropWeight", _cropWeight);
			}

			if (_standardPayableMoisture != null)
			{
				WriteVRElement(xmlWriter, "StandardPayableMoisture", _standardPayableMoisture);
			}

			if (_minimumMoisture != null)
			{
				WriteVRElement(xmlWriter, "MinimumMoisture", _minimumMoisture);
			}

			if (_maximumMoisture != null)
			{
				WriteVRElement(xmlWriter, "MaximumMoisture", _maximumMoisture);
			}

			if (_minimumYield != null)
			{
				WriteVRElement(xmlWriter, "MinimumYield", _minimumYield);
			}

			if (_maximumYield != null)
			{
				WriteVRElement(xmlWriter, "MaximumYield", _maximumYield);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Each limit becomes an empty element with three attributes: the numeric value, and the
		/// domain ids of its source unit and its representation. ReadVRElement reads back exactly
		/// these three.
		/// </summary>
		private static void WriteVRElement(XmlWriter xmlWriter, string elementName, IVariableNumber vrValue)
		{
			ParamUtils.AuditObjectNull("XmlWriter", xmlWriter);
			ParamUtils.AuditStringEmpty("elementName", elementName);
			ParamUtils.AuditObjectNull("VariableNumber", vrValue);

			xmlWriter.WriteStartElement(elementName);
			xmlWriter.WriteAttributeString("value", vrValue.SourceValue.ToString(CultureInfo.InvariantCulture));
			xmlWriter.WriteAttributeString("sourceUOM", vrValue.SourceUnitOfMeasure.DomainID);
			xmlWriter.WriteAttributeString("variableRepresentation", vrValue.Representation.DomainID);
			xmlWriter.WriteEndElement();
		}

		private static VariableNumber ReadVRElement(XPathNavigator xpathNavigator, RallaRia.Utilities.Version version)
		{
			double value = XmlConvert.ToDouble(xpathNavigator.GetAttribute("value", string.Empty));
			string uom = xpathNavigator.GetAttribute("sourceUOM", string.Empty);
			string representation = xpathNavigator.GetAttribute("variableRepresentation", string.Empty);
			return new VariableNumber(representation, new BaseNumber(value, UnitSystemManager.Instance.UnitOfMeasures[uom]));
		}

		public void DeSerialize(XPathNavigator xpathNavigator, RallaRia.Utilities.Version version)
		{
			// A missing id attribute comes back as an empty string, so the current Id is kept
			// instead of failing the parse.
			string id = xpathNavigator.GetAttribute("id", string.Empty);
			if (id != string.Empty)
			{
				Id = XmlConvert.ToInt32(id);
			}

			// Name
			Name = xpathNavigator.GetAttribute("name", string.Empty);

			// Get Value Nodes
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					// Unknown element names are skipped. If a name repeats, the last element read
					// wins.
					switch (xpathNavigator.LocalName)
					{
						case "MaximumYield":
							_maximumYield = ReadVRElement(xpathNavigator, version);
							break;
						case "MinimumYield":
							_minimumYield = ReadVRElement(xpathNavigator, version);
							break;
						case "MaximumMoisture":
							_maximumMoisture = ReadVRElement(xpathNavigator, version);
							break;
						case "MinimumMoisture":
							_minimumMoisture = ReadVRElement(xpathNavigator, version);
							break;
						case "CropWeight":
							_cropWeight = ReadVRElement(xpathNavigator, version);
							break;
						case "StandardPayableMoisture":
							_standardPayableMoisture = ReadVRElement(xpathNavigator, version);
							break;
						default:
							break;
					}
				} while (xpathNavigator.MoveToNext());

				// Returns the navigator to the CropFilter element, so the caller's position is
				// unchanged. This is only needed when MoveToFirstChild succeeded; otherwise the
				// navigator never moved.
				xpathNavigator.MoveToParent();
			}
		}
		
		/// <summary>
		/// A null override changes nothing. A nonzero Id must match the override's Id: with Id 5
		/// and an override Id of 7, the mismatch goes to ExceptionManager.Throw. An Id of 0 adopts
		/// the override's Id, for example 7.
		/// </summary>
		public void OverrideFrom(CropFilter cropFilterOverride)
		{
			if (cropFilterOverride != null)
			{
				if (Id!=0)
				{
					if (Id != cropFilterOverride.Id)
					{
						ExceptionManager.Throw(new ApplicationException(string.Format("Id's do not match {0} and {1}", Id, cropFilterOverride.Id)));
					}
				}
				else
				{
					Id = cropFilterOverride.Id;
				}
				
				// An empty name still counts as non-null. A DeSerialize'd override without a name
				// attribute has Name "", so it clears this filter's name.
				if (cropFilterOverride.Name != null)
				{
						Name = cropFilterOverride.Name;
				}
				
				// Each copied value is cloned so the two filters do not share IVariableNumber
				// instances. A null value in the override leaves the existing one in place.
				if (cropFilterOverride.CropWeight != null)    
				{
					CropWeight = (IVariableNumber) cropFilterOverride.CropWeight.Clone();
				}
				
				if (cropFilterOverride.StandardPayableMoisture != null)
				{
					StandardPayableMoisture = (IVariableNumber) cropFilterOverride.StandardPayableMoisture.Clone();
				}

				if (cropFilterOverride.MaximumMoisture != null)
				{
					MaximumMoisture = (IVariableNumber) cropFilterOverride.MaximumMoisture.Clone();
				}

				if (cropFilterOverride.MinimumMoisture != null)
				{
					MinimumMoisture = (IVariableNumber) cropFilterOverride.MinimumMoisture.Clone();
				}

				if (cropFilterOverride.MaximumYield != null)
				{
					MaximumYield = (IVariableNumber) cropFilterOverride.MaximumYield.Clone();
				}

				if (cropFilterOverride.MinimumYield != null)
				{
					MinimumYield = (IVariableNumber) cropFilterOverride.MinimumYield.Clone();
				}
			}
		}
	}
}
